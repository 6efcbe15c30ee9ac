using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using java.io;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui
{
	public class CheckoutFileComponent : FormLayoutControl, CheckoutProcessContext, InputValidator
	{
		#region Class Constants
		private const String EMPTY_STRING = "";
		private const String REQ_DISABLED =  "Disabled";
		private const String LF = "\n";
		private const String CR = "\r";
		private const String CRLF = "\r\n";
		#endregion

		#region Variables
		//Checkout options
		private System.Windows.Forms.CheckBox chkStats;
		private System.Windows.Forms.CheckBox chkForce;

		private System.Windows.Forms.Label lblLock;
		private System.Windows.Forms.RadioButton unlockedRadio;
		private System.Windows.Forms.RadioButton exclusiveRadio;
		private System.Windows.Forms.RadioButton nonExclusiveRadio;
		private System.Windows.Forms.RadioButton keepRadio;
		private System.Windows.Forms.Button advancedBtn;

		private ErrorHandlerImpl m_handler = null;

		private ViewConfigComponent viewConfig = null;

		private bool m_timeStampNow = true;
		private bool m_updateStatus = true;
		private String m_eol = null;
		private bool m_markUnlockedFilesRO = false;
		private bool m_readOnlyView = false;
		private bool m_showConfig = true;
		private com.tormelin.View m_view = null;

		//Advanced group
		private FormLayoutGroup locationGrp = null;
		private System.Windows.Forms.RadioButton workingRadio = null;
		private System.Windows.Forms.RadioButton otherRadio = null;
		private SizableTextBox overrideText = null;
		private System.Windows.Forms.Button browseBtn = null;

		private FormLayoutGroup eolGrp = null;
		private System.Windows.Forms.RadioButton noneRadio = null;
		private System.Windows.Forms.RadioButton crlfRadio = null;
		private System.Windows.Forms.RadioButton lfRadio = null;
		private System.Windows.Forms.RadioButton crRadio = null;
	
		//Encoding Option
		private System.Windows.Forms.Label lblEncoding = null;
		private EncodingChooser cmbEncoding = null;

		//Check out all option
		private System.Windows.Forms.CheckBox chkIncludeInvisibleFiles = null;

		private OkCancelDialog advancedDialog = null;

		private bool m_checkoutProcessEnabled = false;
		private System.Windows.Forms.CheckBox m_chkLinkAndPin;
		private TormeLinRichTextBox m_txtProcess;
		private System.Windows.Forms.Button m_selectProcessBtn;
		private System.Windows.Forms.CheckBox m_chkOpen;
		private com.tormelin.Item m_processItem = null;
		private bool m_processRO = false;
		private com.tormelin.Server m_server = null;
		private com.tormelin.Project m_project = null;
		private IViewMembers m_items = null;

		private com.tormelin.Label[] m_revisionLabels = null;
		private com.tormelin.Label m_revisionLabel = null;
		private System.Windows.Forms.Label lblRevision;
		private System.Windows.Forms.ComboBox cmbRevision;
		private System.Windows.Forms.CheckBox chkMoveRev;
		private System.Windows.Forms.ToolTip m_processToolTip;
		#endregion

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public CheckoutFileComponent(com.tormelin.View view) : this(view, true, false)	
		{}
		
		public CheckoutFileComponent(com.tormelin.View view, bool showConfig, bool isCheckoutAll)
		{
			m_handler = new ErrorHandlerImpl(this);
			m_view = view;
			m_showConfig = showConfig;
			m_readOnlyView = view.isReadOnly() || !view.getConfiguration().isTip();
			m_server = view.getServer();
			m_project = view.getProject();
			this.m_checkoutProcessEnabled = FileUtils.verifyCheckoutProcess();
			
			//set markaround locks based on settings
			try
			{
				this.m_markUnlockedFilesRO = (FileUtils.getProjectMarkUnlockedFilesReadOnly(view.getProject()) || FileUtils.getClientMarkUnlockedFilesReadOnly());
			}
			catch (System.Exception)
			{
			}

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// InitializeAdvanced must run before initLabelInfo and the default setup below, since
			// initDefaults and setEOL touch the radio buttons it creates.
			InitializeAdvanced(isCheckoutAll);
			initLabelInfo();

			// Move-label starts checked but disabled; selectionChanged enables it only when the
			// typed text matches an existing label name.
			this.chkMoveRev.Checked = true;
			this.chkMoveRev.Enabled = false;
			
			m_chkLinkAndPin.Visible = m_checkoutProcessEnabled;
			m_txtProcess.Visible = m_checkoutProcessEnabled;
			m_selectProcessBtn.Visible = m_checkoutProcessEnabled;
			m_chkOpen.Visible = m_checkoutProcessEnabled;
			this.chkMoveRev.Visible = m_checkoutProcessEnabled;
			this.cmbRevision.Visible = m_checkoutProcessEnabled;
			this.lblRevision.Visible = m_checkoutProcessEnabled;

			// The layout strings are built from control names, so renaming a control breaks the
			// constraint and tab order lookups that refer to it.
			System.String extraTabStops = EMPTY_STRING;
			System.String extraLayout = EMPTY_STRING;
			// The advanced button is anchored below whichever control is lowest: the lock radios
			// normally, or chkMoveRev when the process and revision controls are shown.
			System.String bottomItem = "unlockedRadio";
			if (m_checkoutProcessEnabled)
			{
				// Each entry ends with a comma because it is spliced into the middle of the
				// constraint string before the advancedBtn.top entry.
				extraLayout = "m_chkLinkAndPin.left=form.left,"
					+ "m_chkLinkAndPin.top=unlockedRadio.bottom+12,"
					+ "m_selectProcessBtn.right=form.right,"
					+ "m_selectProcessBtn.top=m_chkLinkAndPin.bottom+6,"
					+ "m_txtProcess.left=m_chkLinkAndPin.left+12,"
					+ "m_txtProcess.top=m_selectProcessBtn.top,"
					+ "m_txtProcess.right=m_selectProcessBtn.left-6,"
					+ "m_selectProcessBtn.bottom=m_txtProcess.bottom,"
					+ "m_chkOpen.left=m_txtProcess.left,"
					+ "m_chkOpen.top=m_txtProcess.bottom,"

					+ "lblRevision.left=form.left,"
					+ "lblRevision.top=m_chkOpen.bottom+12, "

					+ "cmbRevision.left=lblRevision.right+6,"
					+ "cmbRevision.top=m_chkOpen.bottom+12, "

					+ "chkMoveRev.left=form.left+12,"
					+ "chkMoveRev.top=cmbRevision.bottom,"
					;

				bottomItem = "chkMoveRev";
				// Trailing comma and space are required because "advancedBtn" is appended directly
				// after this list.
				extraTabStops = "m_chkLinkAndPin, m_selectProcessBtn, "
					+ "m_chkOpen, cmbRevision, chkMoveRev, ";
			}

			if (m_showConfig)
			{
				// With the configuration panel shown, the lock group sits under viewConfig instead
				// of directly under the check boxes.
				setConstraints("chkForce.left=form.left,chkForce.top=form.top,"
					+ "chkStats.left=chkForce.right+6, chkStats.top=form.top, "

					+ "viewConfig.left=form.left,"
					+ "viewConfig.top=chkForce.bottom+12,"
					+ "viewConfig.right=form.right,"

					+ "advancedBtn.left=form.left,"					
					+ extraLayout
					+ "advancedBtn.top=" + bottomItem + ".bottom+12,"

					+ "unlockedRadio.left=lblLock.left+12,"
					+ "exclusiveRadio.left=unlockedRadio.right,exclusiveRadio.top=unlockedRadio.top,"
					+ "nonExclusiveRadio.left=exclusiveRadio.right,nonExclusiveRadio.top=unlockedRadio.top,"
					+ "keepRadio.left=nonExclusiveRadio.right,keepRadio.top=unlockedRadio.top,"

					+ "lblLock.left=form.left,lblLock.top=viewConfig.bottom+12,"
					+ "unlockedRadio.top=lblLock.bottom+6");
				
				TabOrder.setTabOrder("chkForce, chkStats, viewConfig, "
					+ "lblLock, unlockedRadio, exclusiveRadio, "
					+ "nonExclusiveRadio, keepRadio, " 
					+ extraTabStops
					+ "advancedBtn", this);
			}
			else //not showing config
			{
				setConstraints("chkForce.left=form.left,chkForce.top=form.top,"
					+ "chkStats.left=chkForce.right+6, chkStats.top=form.top, "

					+ "lblLock.left=form.left, lblLock.top=chkForce.bottom+6, "
					+ "unlockedRadio.left=lblLock.left+12,unlockedRadio.top=lblLock.bottom+6,"
					+ "exclusiveRadio.left=unlockedRadio.right,exclusiveRadio.top=unlockedRadio.top,"
					+ "nonExclusiveRadio.left=exclusiveRadio.right,nonExclusiveRadio.top=unlockedRadio.top,"
					+ "keepRadio.left=nonExclusiveRadio.right,keepRadio.top=unlockedRadio.top, "

					+ extraLayout
					+ "advancedBtn.left=form.left, advancedBtn.top="
					+ bottomItem + ".bottom+12");

				TabOrder.setTabOrder("chkForce, chkStats, "
					+ "lblLock, unlockedRadio, exclusiveRadio, "
					+ "nonExclusiveRadio, keepRadio, " 
					+ extraTabStops
					+ "advancedBtn", this);
			}			

			// The view configuration model includes revisions, so labels are offered as well as
			// the current configuration.
			com.elrevia.tormelin.gui.model.ViewConfigModel vcm = new com.elrevia.tormelin.gui.model.ViewConfigModel();
			vcm.setView(view);
			vcm.setIncludeRevisions(true);
			viewConfig.setModel(vcm);
			viewConfig.Text = Res.getString(ResIDs.CHECKOUT_CONTEXT_REFERENCE_BY_BORDER);
			// These defaults are set first and then overridden by initDefaults, so if initDefaults
			// throws part way the dialog still has Keep, working folder and CRLF selected.
			keepRadio.Checked = true;
			workingRadio.Checked = true;
			overrideText.Enabled = false;
			browseBtn.Enabled = false;
			crlfRadio.Checked= true;
			initDefaults();
			// Lock choices are frozen for read-only or non-tip views; setLockStatus also ignores
			// calls in that case, so Keep stays selected.
			if (m_readOnlyView)
			{
				unlockedRadio.Enabled = false;
				exclusiveRadio.Enabled = false;
				nonExclusiveRadio.Enabled = false;
				keepRadio.Enabled = false;
			}
		}

		private void initDefaults()
		{
			// Any failure loading the saved defaults is swallowed so the panel still opens with
			// the hard-coded defaults set by the constructor.
			try
			{
				com.tormelin.Item processItem = com.elrevia.tormelin.gui
						.model.ProcessItem.getProcessItem(m_view);
				int lockStatus = FileUtils.getDefaultCheckoutLock();
				String eol = FileUtils.getClientAutoEOL();
				bool timestampNow = FileUtils.getClientTimestampNow();
				com.tormelin.Project project = m_view.getProject();

				setProcessItem(processItem);
				setTimeStampNow(timestampNow);
				setUpdateStatus(true);
				setEOL(eol);
				setLockStatus(lockStatus);
			}
			catch (System.Exception) 
			{
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// The advanced dialog is not in the control tree, so it has to be disposed here
				// explicitly.
				if (advancedDialog != null)
					advancedDialog.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.chkForce = new System.Windows.Forms.CheckBox();
			this.chkStats = new System.Windows.Forms.CheckBox();
			this.lblLock = new System.Windows.Forms.Label();
			this.unlockedRadio = new System.Windows.Forms.RadioButton();
			this.exclusiveRadio = new System.Windows.Forms.RadioButton();
			this.nonExclusiveRadio = new System.Windows.Forms.RadioButton();
			this.keepRadio = new System.Windows.Forms.RadioButton();
			this.advancedBtn = new System.Windows.Forms.Button();
			this.viewConfig = new ViewConfigComponent();
			this.SuspendLayout();

			this.chkForce.Location = new System.Drawing.Point(8, 16);
			this.chkForce.Name = "chkForce";
			this.chkForce.Size = new System.Drawing.Size(112, 16);
			this.chkForce.TabIndex = 0;
			this.chkForce.Text = Res.getActionInfo(ResIDs.CHECKOUT_CONTEXT_FORCE_CHECKOUT_CHECKBOX_ACTION).getText();

			this.chkStats.Location = new System.Drawing.Point(8, 16);
			this.chkStats.Name = "chkStats";
			this.chkStats.Size = new System.Drawing.Size(112, 16);
			this.chkStats.TabIndex = 1;
			this.chkStats.Text = Res.getActionInfo(ResIDs.SHOW_CHECKOUT_STATS_CHECKBOX).getText();

			this.lblLock.Location = new System.Drawing.Point(16, 272);
			this.lblLock.Name = "lblLock";
			this.lblLock.Size = new System.Drawing.Size(72, 16);
			this.lblLock.TabIndex = 2;
			this.lblLock.Text = Res.getString(ResIDs.CHECKOUT_CONTEXT_LOCK_STATUS_LABEL);

			this.unlockedRadio.Location = new System.Drawing.Point(24, 296);
			this.unlockedRadio.Name = "unlockedRadio";
			this.unlockedRadio.Size = new System.Drawing.Size(72, 16);
			this.unlockedRadio.TabIndex = 3;
			this.unlockedRadio.Text = Res.getActionInfo(ResIDs.CHECKOUT_CONTEXT_UNLOCKED_RADIO_ACTION).getText();

			this.exclusiveRadio.Location = new System.Drawing.Point(96, 296);
			this.exclusiveRadio.Name = "exclusiveRadio";
			this.exclusiveRadio.Size = new System.Drawing.Size(72, 16);
			this.exclusiveRadio.TabIndex = 4;
			this.exclusiveRadio.Text = Res.getActionInfo(ResIDs.CHECKOUT_CONTEXT_EXCLUSIVE_RADIO_ACTION).getText();
			exclusiveRadio.CheckedChanged += new System.EventHandler(lockChanged);
			
			this.nonExclusiveRadio.Location = new System.Drawing.Point(176, 296);
			this.nonExclusiveRadio.Name = "nonExclusiveRadio";
			this.nonExclusiveRadio.Size = new System.Drawing.Size(96, 16);
			this.nonExclusiveRadio.TabIndex = 5;
			this.nonExclusiveRadio.Text = Res.getActionInfo(ResIDs.CHECKOUT_CONTEXT_NON_EXCLUSIVE_RADIO_ACTION).getText();
			nonExclusiveRadio.CheckedChanged += new System.EventHandler(lockChanged);

			this.keepRadio.Location = new System.Drawing.Point(272, 296);
			this.keepRadio.Name = "keepRadio";
			this.keepRadio.Size = new System.Drawing.Size(96, 16);
			this.keepRadio.TabIndex = 6;
			this.keepRadio.Text = Res.getActionInfo(ResIDs.CHECKOUT_CONTEXT_KEEP_CURRENT_RADIO_ACTION).getText();
		
			this.advancedBtn.Location = new System.Drawing.Point(8, 328);
			this.advancedBtn.Name = "advancedBtn";
			this.advancedBtn.Size = new System.Drawing.Size(80, 24);
			this.advancedBtn.TabIndex = 7;
			this.advancedBtn.Text = Res.getActionInfo(ResIDs.ADVANCED_BUTTON_ACTION).getText();
			this.advancedBtn.Click+=new System.EventHandler(advancedBtn_Click);
			
			this.viewConfig.Name = "viewConfig";
			this.viewConfig.Size = new System.Drawing.Size(384, 224);

			//New Process Link and Pin
			this.m_chkLinkAndPin = new System.Windows.Forms.CheckBox();
			this.m_chkLinkAndPin.Name = "m_chkLinkAndPin";
			this.m_chkLinkAndPin.Text = Res.getActionInfo(ResIDs.ADDFILE_CONTEXT_LINK_AND_PIN_PROCESS_CHECKBOX_ACTION).getText();
			m_chkLinkAndPin.CheckedChanged += new System.EventHandler(m_chkLinkAndPin_CheckedChanged);

			//Process Text Control
			this.m_txtProcess = new TormeLinRichTextBox();
			this.m_txtProcess.BackColor = System.Drawing.SystemColors.Control;
			this.m_txtProcess.ReadOnly = true;
			this.m_txtProcess.Name = "m_txtProcess";
			this.m_txtProcess.Text = EMPTY_STRING;
			m_processToolTip = new System.Windows.Forms.ToolTip();
			m_processToolTip.SetToolTip(m_txtProcess, EMPTY_STRING);

			//New Select Button
			this.m_selectProcessBtn = new System.Windows.Forms.Button();
			this.m_selectProcessBtn.Name = "m_selectProcessBtn";
			this.m_selectProcessBtn.Text = Res.getActionInfo(ResIDs.ADDFILE_CONTEXT_SELECT_BUTTON_ACTION).getText();
			m_selectProcessBtn.Click += new System.EventHandler(m_selectProcessBtn_Click);
			m_selectProcessBtn.Enabled = false;

			//Mark Process Open Checkbox
			m_chkOpen = new System.Windows.Forms.CheckBox();
			m_chkOpen.Name = "m_chkOpen";
			m_chkOpen.Text = Res.getActionInfo(ResIDs.CHECKOUT_CONTEXT_MARK_PROCESS_OPEN_CHECKBOX_ACTION).getText();
			m_chkOpen.Enabled = false;

			//Labels for the revision combobox
			this.lblRevision = new System.Windows.Forms.Label();
			this.lblRevision.Name = "lblRevision";
			this.lblRevision.Text = Res.getActionInfo(ResIDs.ADVANCED_REVISION_LABEL_ACTION).getText();
			this.lblRevision.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			//New combo box for the labels
			this.cmbRevision = new System.Windows.Forms.ComboBox();
			this.cmbRevision.Name = "cmbRevision";
			this.cmbRevision.MaxLength = 64;
			this.cmbRevision.SelectionChangeCommitted += new System.EventHandler(selectionChanged);
			this.cmbRevision.TextChanged += new System.EventHandler(selectionChanged);

			//New Checkbox for the labels
			this.chkMoveRev = new System.Windows.Forms.CheckBox();
			this.chkMoveRev.Name = "chkMoveRev";
			this.chkMoveRev.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_MOVE_LABEL_CHECKBOX_ACTION).getText();
						
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  lblRevision, cmbRevision, this.chkMoveRev,
																		  this.advancedBtn,
																		  this.keepRadio, this.nonExclusiveRadio,
																		  this.exclusiveRadio, this.unlockedRadio, 
																		  this.lblLock, this.chkForce,
																		  this.chkStats, m_chkLinkAndPin,
																		  m_txtProcess, this.m_selectProcessBtn,
																		  m_chkOpen});
			
			if (this.m_showConfig)
				this.Controls.Add(viewConfig);
			this.Name = "CheckoutFileComponent";
			this.Size = new System.Drawing.Size(470, 350);	
			this.ResumeLayout(false);
		}

		private void InitializeAdvanced(bool isCheckoutAll)
		{
			//Location
			this.locationGrp = new FormLayoutGroup();

			locationGrp.Name = "locationGrp";
			this.locationGrp.Text = Res.getString(ResIDs.CHECKOUT_CONTEXT_TO_LOCATION_BORDER);
			this.workingRadio = new System.Windows.Forms.RadioButton();

			workingRadio.Name = "workingRadio";
			this.workingRadio.Text = Res.getActionInfo(ResIDs.CHECKOUT_CONTEXT_DEFAULT_CHECKBOX_ACTION).getText();
			this.workingRadio.CheckedChanged+=new System.EventHandler(changeWorking);

			this.otherRadio = new System.Windows.Forms.RadioButton();
			otherRadio.Name = "otherRadio";
			this.otherRadio.Text =  Res.getActionInfo(ResIDs.CHECKOUT_CONTEXT_TO_CHECKBOX_ACTION).getText();
			this.otherRadio.CheckedChanged+=new System.EventHandler(changeWorking);

			this.overrideText = new SizableTextBox();
			overrideText.Name = "overrideText";
			this.overrideText.Text = EMPTY_STRING;
			
			this.browseBtn = new System.Windows.Forms.Button();
			browseBtn.Name = "browseBtn";
			this.browseBtn.Text = Res.getActionInfo(ResIDs.CHECKOUT_CONTEXT_BROWSE_BUTTON_ACTION).getText();
			this.browseBtn.Click+=new System.EventHandler(browseBtn_Click);


			this.eolGrp = new FormLayoutGroup();
			eolGrp.Name = "eolGrp";
			this.eolGrp.Text = Res.getString(ResIDs.CHECKOUT_CONTEXT_EOL_CONVERSION_BORDER);
			this.noneRadio = new System.Windows.Forms.RadioButton();

			noneRadio.Name = "noneRadio";
			this.noneRadio.Text = Res.getActionInfo(ResIDs.CHECKOUT_CONTEXT_NONE_RADIO_ACTION).getText();

			this.crlfRadio = new System.Windows.Forms.RadioButton();
			crlfRadio.Name = "crlfRadio";
			this.crlfRadio.Text =  Res.getActionInfo(ResIDs.CHECKOUT_CONTEXT_CRLF_RADIO_ACTION).getText();

			this.lfRadio = new System.Windows.Forms.RadioButton();
			lfRadio.Name = "lfRadio";
			this.lfRadio.Text =  Res.getActionInfo(ResIDs.CHECKOUT_CONTEXT_LF_RADIO_ACTION).getText();

			this.crRadio = new System.Windows.Forms.RadioButton();
			crRadio.Name = "crRadio";
			this.crRadio.Text = Res.getActionInfo(ResIDs.CHECKOUT_CONTEXT_CR_RADIO_ACTION).getText();
			
			//	  encoding box
			this.lblEncoding = new System.Windows.Forms.Label();
			this.lblEncoding.Name = "lblEncoding";
			this.lblEncoding.Text =
				Res.getActionInfo(ResIDs.CHECKOUT_FILE_ENCODING_LABEL).getText();
			this.lblEncoding.TextAlign = ContentAlignment.MiddleLeft;

			this.cmbEncoding = new EncodingChooser();
			this.cmbEncoding.Name = "cmbEncoding";


			//check out all files option
			if (isCheckoutAll)
			{
				this.chkIncludeInvisibleFiles = new System.Windows.Forms.CheckBox();
				this.chkIncludeInvisibleFiles.Name = "chkIncludeInvisibleFiles";
				this.chkIncludeInvisibleFiles.Text = Res.getActionInfo(ResIDs.CHECKOUT_CONTEXT_INCLUDE_INVISIBLE_FILES_ACTION).getText();
			}

			FormLayoutControl advancedControl = new FormLayoutControl();
			locationGrp.Controls.Add(workingRadio);
			locationGrp.Controls.Add(otherRadio);
			locationGrp.Controls.Add(overrideText);
			locationGrp.Controls.Add(browseBtn);
			eolGrp.Controls.Add(noneRadio);
			eolGrp.Controls.Add(crlfRadio);
			eolGrp.Controls.Add(lfRadio);
			eolGrp.Controls.Add(crRadio);
			advancedControl.Controls.Add(locationGrp);
			advancedControl.Controls.Add(eolGrp);
			advancedControl.Controls.Add(lblEncoding);
			advancedControl.Controls.Add(cmbEncoding);
			if (isCheckoutAll)
				advancedControl.Controls.Add(chkIncludeInvisibleFiles);

			// Controls are placed 18 pixels below the group top to clear the group's caption.
			locationGrp.setConstraints("workingRadio.top=form.top+18,workingRadio.left=form.left+6,"
				+ "otherRadio.top=workingRadio.bottom+6,otherRadio.left=form.left+6,"
				+ "overrideText.left=otherRadio.left+6,overrideText.top=otherRadio.bottom,overrideText.right=browseBtn.left-6,"
				+ "browseBtn.top=overrideText.center,browseBtn.right=form.right-6");
			
			TabOrder.setTabOrder("workingRadio, otherRadio, overrideText, browseBtn", locationGrp);

			eolGrp.setConstraints("noneRadio.top=form.top+18,noneRadio.left=form.left+6,"
				+ "crlfRadio.top=noneRadio.bottom,crlfRadio.left=form.left+6,"
				+ "lfRadio.top=crlfRadio.bottom,lfRadio.left=form.left+6,"
				+ "crRadio.top=lfRadio.bottom,crRadio.left=form.left+6");
			
			TabOrder.setTabOrder("noneRadio, crlfRadio, lfRadio, crRadio", eolGrp);

			advancedControl.setConstraints("locationGrp.left=form.left,locationGrp.top=form.top,locationGrp.right=form.right,"
				+ "eolGrp.left=form.left,eolGrp.top=locationGrp.bottom+12,eolGrp.right=form.right,"
				+ "cmbEncoding.top=eolGrp.bottom+12,cmbEncoding.right=form.80%,"
				+ "lblEncoding.top=cmbEncoding.top,lblEncoding.bottom=cmbEncoding.bottom,"
				+ "lblEncoding.left=form.left,"
				+ "cmbEncoding.left=lblEncoding.right+6,cmbEncoding.right=form.right-6"
				+ (isCheckoutAll != true? EMPTY_STRING:
				",chkIncludeInvisibleFiles.top=lblEncoding.bottom+12,chkIncludeInvisibleFiles.left=form.left"));

			TabOrder.setTabOrder("locationGrp, eolGrp, lblEncoding, cmbEncoding", advancedControl);

			// The dialog is created once and reused; advancedBtn_Click restores the prior values
			// on cancel, so it is never rebuilt.
			advancedDialog = new OkCancelDialog((Res.getString(ResIDs.ADVANCED_OPTIONS_DIALOG_TITLE)));
			advancedDialog.addCenterControl(advancedControl);
		}
		#endregion

		#region CheckoutProcessContext interface methods
		/// <summary>Returns true if checkout statistics should be shown.
		///
		/// @return true if checkout statistics should be shown.**/
		public virtual bool showStatistics()
		{
			return chkStats.Checked; 
		}

		/// <summary>
		/// Returns true if this component is in a state that represents a force-checkout operation.
		/// </summary>
		public virtual bool isForceCheckout()
		{
			return (chkForce.Checked);
		}

		/// <summary>
		/// Gets the view configuration chosen for this checkout operation, or null if the operation is hot.
		/// </summary>
		public virtual com.tormelin.ViewConfiguration getViewConfiguration()
		{
			// Returns null whenever the configuration panel is hidden, even though viewConfig
			// still holds a model.
			return ((m_showConfig) ? viewConfig.getModel().getViewConfiguration() : null); 
		}
	
		/// <summary>Converts a com.tormelin.ViewMember.LockType (defined as an integer constant) 
		///				to a lock status radio button</summary>
		/// <param name="lockStatus">lock status to be set </param>
		public virtual void setLockStatus(int lockStatus)
		{
			// On a read-only view the call is ignored. Any unrecognised lock ID falls through to
			// Keep, the same as UNCHANGED.
			if (!m_readOnlyView)
			{
				if (lockStatus == com.tormelin.ViewMember.LockType.UNLOCKED.getID())
					unlockedRadio.Checked = true;
				else if (lockStatus == com.tormelin.ViewMember.LockType.EXCLUSIVE.getID())
					exclusiveRadio.Checked = true;
				else if (lockStatus == com.tormelin.ViewMember.LockType.NON_EXCLUSIVE.getID())
					nonExclusiveRadio.Checked = true;
				else if (lockStatus == com.tormelin.ViewMember.LockType.UNCHANGED.getID())
					keepRadio.Checked = true;
				else
					keepRadio.Checked = true;
			}
		}

		/// <summary>Gets Lock status as interger, as defined in ViewMember.java
		/// OR returns special status UNCHANGED</summary>
		/// <returns> lock status </returns>
		public virtual int getLockStatus()
		{
			if (unlockedRadio.Checked)
				return com.tormelin.ViewMember.LockType.UNLOCKED.getID();
			if (exclusiveRadio.Checked)
				return (com.tormelin.ViewMember.LockType.EXCLUSIVE.getID());
			if (nonExclusiveRadio.Checked)
				return com.tormelin.ViewMember.LockType.NON_EXCLUSIVE.getID();

			// Keep current is reported as UNCHANGED, not as a real lock type.
			return com.tormelin.ViewMember.LockType.UNCHANGED.getID();
		}

		/// <summary>Gets  Alternate location of checkout </summary>
		/// <returns> File referencing alternate location of checkout if user supplied location, NULL if checkout to the working folder for each file (possibly different).
		///		MUST NEVER RETURN AN EMPTY FILE OBJECT! </returns>
		public virtual java.io.File getAlternateLocation()
		{
			// An empty path is treated as no override and yields null, so callers never get a File
			// for an empty string.
			if (isOverride())
				if (!overrideText.Text.Equals(EMPTY_STRING))
					return new java.io.File(overrideText.Text); 
			return null;
		}

		/// <summary>Returns true if directory hiearchy should be maintained during checkout</summary>
		/// <returns>returns true if directory hiearchy should be maintained during checkout</returns>
		public virtual bool getRetainDirStructureOnCheckOut()
		{
			return false;
		}

		/// <summary>Called to determine whether to override working folder </summary>
		/// <returns> true if Override Folder should be checked </returns>
		public virtual bool isOverride()
		{
			// Null check keeps this usable before InitializeAdvanced has created the radio button.
			return (otherRadio != null ? otherRadio.Checked : false);
		}

		/// <summary>Indicates whether checkout files with Invisible (hidden) status should be included in the masscheckout opeartion. False, if operation is singlecheckout opeartion</summary>
		/// <returns>true if files with "Invisible" indicator should be included as part of the masscheckout opeartion</returns>
		public virtual bool getIncludeInvisibleFiles()
		{
			// The check box only exists for check-out-all, so a single-file checkout always
			// reports false.
			return chkIncludeInvisibleFiles != null? chkIncludeInvisibleFiles.Checked: false;
		}

		/// <summary>Sets Update Status </summary>
		/// <param name="updateStatus">update status </param>
		public virtual void setUpdateStatus(bool updateStatus)
		{
			m_updateStatus = updateStatus;
		}

		/// <summary>Gets  Update Status </summary>
		/// <returns>update status </returns>
		public virtual bool getUpdateStatus()
		{
			return m_updateStatus;
		}
       
		/// <summary>Sets  Time Stamp value </summary>
		/// <param name="value">Sets time stamp value</param>
		public virtual void setTimeStampNow(bool val)
		{
			m_timeStampNow = val;
		}

		/// <summary>Gets  Time Stamp value </summary>
		/// <returns>time stamp value </returns>
		public virtual bool getTimeStampNow()
		{
			return m_timeStampNow ;
		}

		/// <summary>Sets EOL (format conversion) value </summary>
		/// <param name="value">EOL value</param>
		public virtual void setEOL(String eol)
		{
			m_eol= eol;
			// The EOL string is matched through its display name; anything that maps to none of
			// CRLF, CR or LF selects None.
			String display = com.elrevia.tormelin.gui.model.SDKDisplayNames.getEOLDisplay(m_eol);

			if (display.Equals(com.elrevia.tormelin.gui.model.SDKDisplayNames.getCRLFName()))
				crlfRadio.Checked = true;
			else if (display.Equals(com.elrevia.tormelin.gui.model.SDKDisplayNames.getCRName()))
				crRadio.Checked = true;
			else if (display.Equals(com.elrevia.tormelin.gui.model.SDKDisplayNames.getLFName()))
				lfRadio.Checked = true;
			else 
				noneRadio.Checked = true;
		}

		/// <summary>Gets EOL (format conversion) value </summary>
		/// <returns>EOL (format conversion) value </returns>
		public virtual String getEOL()
		{
			if (crRadio.Checked)
				return (CR);
            if (lfRadio.Checked)
				return LF; 
			if (crlfRadio.Checked)
				return (CRLF);
			// Null means no end-of-line conversion (the None radio).
			return null;
		}

		/// <summary>Gets Whether the local files should be marked as read only based on the lock status, current lock and user
		/// </summary>
		/// <returns>true if file should be "Markaround Locked"</returns>
		public virtual bool getMarkUnlockedFilesReadOnly()
		{
			return m_markUnlockedFilesRO;
		}

		/// <summary>Gets  Encoding value to use, null if conversion not specified </summary>
		/// <returns> encoding</returns>
		public virtual String getDefaultMergeEncoding()
		{
			return null;
		}

		/// <summary>Returns true if user should be prompted for encoding, when merging file happens</summary>
		/// <returns>true if user should be propmted for encoding when file is being merged</returns>
		public virtual bool getPromptForMergeEncoding()
		{
			return false;
		}

		/// <summary>Gets Encoding story for this file or null if operation will not ensure encoding conversion</summary>
		/// <returns>file encoding being chosen</returns>
		public virtual com.tormelin.util.Encoding getFileEncoding()
		{
			return cmbEncoding.getSelectedEncoding();
		}
		#endregion

		
		#region UI event handlers
		private void advancedBtn_Click(object sender, System.EventArgs e)
		{
			// Snapshot of the advanced settings so a Cancel can restore them; the encoding choice
			// is not included and stays as changed.
			bool noneChecked = noneRadio.Checked;
			bool crlfChecked = crlfRadio.Checked;
			bool crChecked = crRadio.Checked;
			bool lfChecked = lfRadio.Checked;
			bool workingChecked = workingRadio.Checked;
			bool otherChecked = otherRadio.Checked;
			bool checkoutAllChecked = ((chkIncludeInvisibleFiles != null && chkIncludeInvisibleFiles.Checked) ? true : false);
			String textValue = overrideText.Text;
			Size initialSize = overrideText.Size;
            // Widen the path box before showing so long folder paths fit in the dialog.
            overrideText.setPreferredSize(new Size(300, initialSize.Height));
			advancedDialog.ShowDialog(this);

			if (!advancedDialog.getIsOK())
			{
				// cancelled so restore params
				noneRadio.Checked = noneChecked;
				crlfRadio.Checked = crlfChecked;
				crRadio.Checked = crChecked;
				lfRadio.Checked = lfChecked;
				workingRadio.Checked = workingChecked;
				otherRadio.Checked = otherChecked;
				if(chkIncludeInvisibleFiles != null)
					chkIncludeInvisibleFiles.Checked = checkoutAllChecked;
				overrideText.Text = textValue;
			}
		}
		
		private void browseBtn_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog folderDlg = new FolderBrowserDialog();
			folderDlg.Description = Res.getString(ResIDs.CHECKOUT_CONTEXT_SELECT_DIRECTORY_TITLE);
			folderDlg.RootFolder = Environment.SpecialFolder.Desktop;
			DialogResult result = folderDlg.ShowDialog(this);
			if (result.Equals(System.Windows.Forms.DialogResult.OK))
				overrideText.Text = folderDlg.SelectedPath;
			folderDlg.Dispose();
		}
		#endregion

		#region InputValidator interface methods
		/// <summary>Determines if all required fields have valid data</summary>
		/// <returns>true if all required fields have valid data </returns>
		public virtual bool isValidInput() 
		{
			// the PI isn't set and the Link Process Item selection is checked
			if(m_chkLinkAndPin.Checked && m_processItem == null)
			{
				m_handler.handleMessage(null, Res.getString(ResIDs.FILE_METHOD_SELECT_PROCESS_ITEM_MSG), null, 0, 0, 1);
				return false;
			}

			try 
			{
				Object selectedItem = cmbRevision.SelectedItem;

				// When nothing is picked from the list, the typed text is used, so a new label
				// name can be entered.
				if(selectedItem == null)
					selectedItem = cmbRevision.Text;

				// An empty entry means no revision label; any other text is passed to
				// createRevisionLabel, and its failure fails validation via the catch below.
				if(selectedItem != null && !(EMPTY_STRING.Equals(selectedItem.ToString())))
					m_revisionLabel = FileUtils.createRevisionLabel(selectedItem.ToString(), m_view);
				else
					m_revisionLabel = null;
    
				return true;
			} 
			catch (System.Exception e) 
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				this.m_handler.handleError(null, null, t, null, null, 0, 0, 1);
				return false;
			}
		}
        #endregion
		
		#region Revision handling logic
        /// <summary> Sets the Labels </summary>
		private void initLabelInfo() 
		{
			this.m_revisionLabels = FileUtils.getRevisionLabels(m_view);

			// Slot 0 is an empty entry so the user can choose no label; names follow at index i +
			// 1.
			String[] labels = new String[m_revisionLabels.Length + 1];
			labels[0] = EMPTY_STRING;
			cmbRevision.Items.Add(labels[0]);

			for(int i = 0; i < m_revisionLabels.Length; i++) 
			{
				labels[i + 1] = m_revisionLabels[i].getName();
				cmbRevision.Items.Add(labels[i + 1]);
			}
		}

		private void selectionChanged(Object sender, System.EventArgs e) 
		{
			String text     = cmbRevision.Text;
			bool textExists = false;
			System.Collections.IEnumerator enumerator = (cmbRevision.Items.GetEnumerator());    
			while(enumerator.MoveNext()) 
			{
				// Empty text never counts as an existing label, even though the list contains an
				// empty item.
				if(!text.Equals(EMPTY_STRING))
				if(text.Equals(enumerator.Current.ToString())) 
				{
					textExists = true;
					break;
				}
			}

			// Moving a label only makes sense for one that already exists, so the box is enabled
			// only on an exact name match.
			chkMoveRev.Enabled = textExists;
	   }

		/// <summary> gets the revision lable </summary>
		///  <returns> revision label </returns>
		public virtual com.tormelin.Label getRevisionLabel() 
		{
			return m_revisionLabel;
		}

		/// <summary> gets the move label if assigned</summary>
		///  <returns> move label </returns>
		public virtual bool getMoveLabelIfAssigned() 
		{
			return chkMoveRev.Checked;
		}
		#endregion


		/// <summary>Called to determine whether to set items for this component, used for PI validation</summary>
		/// <param name="items"> the items that represent this operation. Cannot be null.</param>
		public virtual void setItems(IViewMembers items)
		{
			m_items = items;
		}

		/// <summary>Gets the items that represent this operation, used for PI validation</summary>
		/// <returns>the items that represent this operation</returns>
		public virtual IViewMembers getItems()
		{
			return m_items;
		}

		/// <summary>Enables end of line options</summary>
		/// <param name="enabled">If true will enabled end of line options</param>
		public virtual void enableEOLOptions(bool enabled)
		{
			noneRadio.Enabled = enabled;
			crlfRadio.Enabled = enabled;
			crRadio.Enabled = enabled;
			lfRadio.Enabled = enabled;
		}

		/// <summary>Sets which Process item to use with this operation.</summary>
		public virtual void setProcessItem(com.tormelin.Item processItem)
		{
			// When the process feature is off the item is ignored entirely, and getProcessItem
			// returns null.
			if(m_checkoutProcessEnabled)
			{
				m_processItem = processItem;
				//Find out if item is a disabled Requirement
				if(processItem != null)
					if(processItem.getType() is com.tormelin.Requirement.Type)
					{
						// A disabled requirement cannot be marked open, so the open option is
						// locked off.
						m_processRO = isRequirementDisabled(processItem);
						if(m_processRO)
							m_chkOpen.Enabled = false;
					}
				m_txtProcess.Text = com.elrevia.tormelin.gui
						.model.ProcessItem.getProcessItemDisplay(processItem, m_view);
				this.m_processToolTip.SetToolTip(this.m_txtProcess, com.elrevia.tormelin.gui
						.model.ProcessItem.getFullProcessToolTip(processItem, false));
			}
		}		

		/// <summary>Gets the selected process item or null if the focus item should be used if is a process item, or prompt the user of the works is requested</summary>
		public virtual com.tormelin.Item getProcessItem()
		{
			if(m_checkoutProcessEnabled)
				return m_processItem;
			return null;
		}

		/// <summary>Gets whether the process item should be linked to the files being checked in</summary>
		/// <returns>true if the process item should be linked to the files being checked in</returns>
		public virtual bool getLinkProcessItem()
		{
			return m_chkLinkAndPin.Checked;
		}

		/// <summary>Gets whether the process item should be marked as open after linking/pinning the process item to the files being checked in</summary>
		/// <returns>true if the process item should be marked as open after connecting it to the files being checked in</returns>
		public virtual bool getMarkProcessItemOpen()
		{
			return m_chkOpen.Checked;
		}

		/// <summary>Determines if the Requirement is Disabled</summary>
		/// <returns>true if requirement disabled</returns>
		private bool isRequirementDisabled(com.tormelin.Item item)
		{
			// The "Disabled" property is read as an integer; only the value 1 counts as disabled.
			int disabled = item.getIntegerValue(item.getType().getProperties().find(REQ_DISABLED));
			return (disabled == 1 ? true : false);
		}

		private void m_chkLinkAndPin_CheckedChanged(object sender, System.EventArgs e)
		{
			bool enabled = m_chkLinkAndPin.Checked;
			m_selectProcessBtn.Enabled = enabled;
			// Open stays off for a disabled requirement, and is cleared whenever it becomes
			// unavailable so a hidden choice is not submitted.
			m_chkOpen.Enabled = (enabled && !m_processRO);
			if(!(m_chkOpen.Enabled))
				m_chkOpen.Checked = false;
		}

		private void m_selectProcessBtn_Click(object sender, System.EventArgs e)
		{
			ProcessItemComponent processComp = new ProcessItemComponent();
			processComp.setAllowLinkItems(false);
			processComp.setProject(m_project);
			processComp.setItems(m_items);
			processComp.restrictStatus(false);
			OkCancelDialog popupDialog = new OkCancelDialog(Res.getString(ResIDs.SELECT_PROCESS_ITEM_TITLE));
			popupDialog.addCenterControl(processComp);
			popupDialog.setInputValidator(processComp);
			popupDialog.ShowDialog(this);
			
			if(popupDialog.getIsOK())
			{
				try
				{
					com.tormelin.Item artifact = processComp.getProcessItem();
					//set the Process Item preference for future actions
					com.elrevia.tormelin.gui.model.ProcessItem.setProcessItem(artifact, m_view);
					m_processItem = artifact;
					m_processRO = artifact != null && artifact.getType() is com.tormelin.Requirement.Type && isRequirementDisabled(artifact);
					m_chkOpen.Enabled = (m_chkLinkAndPin.Checked && !m_processRO);
					if(!(m_chkOpen.Enabled))
						m_chkOpen.Checked = false;
					m_txtProcess.Text = com.elrevia.tormelin.gui
							.model.ProcessItem.getProcessItemDisplay(m_processItem, m_view);
					m_processToolTip.SetToolTip(m_txtProcess, com.elrevia.tormelin.gui
							.model.ProcessItem.getFullProcessToolTip(m_processItem, false));
				}
				catch (System.Exception err)
				{
					java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(err);
					m_handler.handleError(null, null, t, null, null, 0, 0, 1);
				}
			}
			// The popup is built per click, so it is disposed each time, whether the user
			// confirmed or cancelled.
			popupDialog.Dispose();
		}

		private void changeWorking(object sender, System.EventArgs e)
		{
			overrideText.Enabled = otherRadio.Checked;
			browseBtn.Enabled = otherRadio.Checked;
		}

		/// <summary>
		/// Checks the Process link check box whenever
		/// an exclusive or non-exclusive lock radio button is selected.
		/// </summary>
		private void lockChanged(object sender, System.EventArgs e)
		{
			// Only the exclusive and non-exclusive radios are wired here, so picking a lock turns
			// on linking; clearing the lock does not turn it off.
			if(m_checkoutProcessEnabled)
				if(sender != null)
					if(sender is RadioButton)
						if(((RadioButton)sender).Checked == true)
							m_chkLinkAndPin.Checked = true;
		}
	}
}
