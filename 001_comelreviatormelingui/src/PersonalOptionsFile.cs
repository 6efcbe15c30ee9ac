/*
 * Builds an options page whose check boxes, radio buttons, text box and encoding control are each
 * bound to a "File Component::" option key with a default value. The page and its nested panels
 * are then arranged by constraint strings that refer to controls by the names given at creation.
 * The constructor creates every control in initComponents, then applies the constraints and tab
 * order. setManager hands the bound controls to a PersonalOptionsManager, which editAlternateApps
 * also reads, so it must receive a non-null manager before that button is used. The remaining
 * handlers rewrite the repository path text box, open a nested alternate-applications page, or
 * toggle the EOL radio buttons.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
	public class PersonalOptionsFile : FormLayoutPanel
	{
		/// <summary>
		/// Stays null until setManager runs; editAlternateApps copies its client options into a
		/// second manager.
		/// </summary>
		private PersonalOptionsManager m_manager = null;
		/// <summary>
		/// Bound to this page and used by defaultLoc_Click to report an IOException from the
		/// default-directory lookup.
		/// </summary>
		private ErrorHandler m_handler;
		private System.Windows.Forms.Label checkoutTitle;
		private PersonalOptionCheckBox lastMod;
		private System.Windows.Forms.Label mergeTitle;
		private System.Windows.Forms.Label lockTitle;
		private System.Windows.Forms.Label eolTitle;
		private System.Windows.Forms.Label generalTitle;
		private PersonalOptionCheckBox lockOnCO;
		private PersonalOptionCheckBox clearOnCI;
		private PersonalOptionCheckBox useNELocks;
		private PersonalOptionCheckBox markUnlockedRO;
		private PersonalOptionCheckBox eolOnCO;
		private FormLayoutGroup statusGB;
		private System.Windows.Forms.Label statusLbl;
		private PersonalOptionRadioButton statusCentral;
		private PersonalOptionRadioButton statusPerFolder;
		private System.Windows.Forms.Label locLbl;
		private PersonalOptionTextBox repoPath;
		private System.Windows.Forms.Button pickLoc;
		private System.Windows.Forms.Button defaultLoc;
		private System.Windows.Forms.Button purge;
		private System.Windows.Forms.Button alternateApps;
		private PersonalOptionRadioButton eolCR;
		private PersonalOptionRadioButton eolLF;
		private PersonalOptionRadioButton eolCRLF;
		private PersonalOptionRadioButton mergeConflicts;
		private PersonalOptionRadioButton mergeAlways;
		private FormLayoutPanel eolPanel;
		private FormLayoutPanel mergePanel;
		private System.Windows.Forms.FolderBrowserDialog saveLocDialog;
		private System.Windows.Forms.Label encLbl;
		private PersonalOptionEncoding encoding;
		private PersonalOptionCheckBox md5status;
		private PersonalOptionsURL urlSettings;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Stored values of the shared DefaultStatusMethod option. Both status radio buttons pass
		/// STATUS_METHOD_CENTRAL as their last argument, the same position eolDefault takes for the
		/// EOL buttons.
		/// </summary>
		private const System.String STATUS_METHOD_CENTRAL = "1";
		private const System.String STATUS_METHOD_PERFOLDER = "2";

		public PersonalOptionsFile()
		{
			m_handler = new ErrorHandlerImpl(this);
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// All fields are created here, so this must run before the constraint strings below.
			// Those strings match controls by the names set in initComponents, so renaming a
			// control means editing both places.
			initComponents();

			// The returned string is spliced into "mergeTitle.left=" + constraintStr + ".right+6"
			// as a control name. The right-hand column therefore starts 6 pixels after whichever
			// left-column check box UIUtils picks.
			String constraintStr = UIUtils.largestLength(new Control[]
			{
				this.lastMod,
				this.lockOnCO,
				this.clearOnCI,
				this.useNELocks,
				this.markUnlockedRO,
				this.md5status
			});

			// EOL buttons sit in one row, CRLF first, each 6 pixels after the previous one. The
			// tab order follows that row rather than the TabIndex values set in initComponents.
			eolPanel.setConstraints("eolCRLF.top=form.top,eolCRLF.left=form.left,eolLF.top=form.top,eolLF.left=eolCRLF.right+6,eolCR.top=form.top,eolCR.left=eolLF.right+6,");
			TabOrder.setTabOrder("eolCRLF, eolLF, eolCR", this.eolPanel);
			// The two merge buttons are stacked: "always" on top, "conflicts only" directly below
			// it.
			mergePanel.setConstraints("mergeAlways.top=form.top,mergeAlways.left=form.left,mergeConflicts.top=mergeAlways.bottom,mergeConflicts.left=form.left,");
			TabOrder.setTabOrder("mergeAlways, mergeConflicts", this.mergePanel);
			// statusLbl starts 20 pixels down, below the group caption, and the radio buttons are
			// aligned to its centre. repoPath stretches between locLbl and pickLoc, which is
			// pinned 6 pixels from the right edge. defaultLoc and purge form a right-aligned row 6
			// pixels below pickLoc.
			statusGB.setConstraints(
				"statusLbl.top=form.top+20,statusLbl.left=form.left+6," +
				"statusCentral.left=statusLbl.right+6,statusCentral.top=statusLbl.center," +
				"statusPerFolder.left=statusCentral.right+6,statusPerFolder.top=statusLbl.center," +
				"locLbl.left=form.left+6,locLbl.top=repoPath.center,repoPath.top=statusCentral.bottom," +
				"repoPath.left=locLbl.right+6,pickLoc.right=form.right-6,pickLoc.top=locLbl.center," +
				"repoPath.right=pickLoc.left-6,defaultLoc.right=form.right-6,defaultLoc.top=pickLoc.bottom+6," +
				"purge.right=defaultLoc.left-6,purge.top=pickLoc.bottom+6,");
			TabOrder.setTabOrder("statusLbl, statusCentral, statusPerFolder, locLbl, repoPath, pickLoc, purge, defaultLoc", this.statusGB);
			// Page layout in two columns. Checkout, locking and general options run down the left.
			// Merge and EOL options sit in the right column at the same heights, because
			// mergeTitle.top and eolTitle.top reuse checkoutTitle's and lockTitle's offsets. The
			// encoding row shares md5status's top. Below that, statusGB, urlSettings and
			// alternateApps span the width in sequence. mergePanel's bottom is tied to
			// lockTitle.top, so its height follows the left column.
			setConstraints(
				"statusGB.top=md5status.bottom+12,statusGB.left=form.left+12,statusGB.right=form.right-12," +
				"urlSettings.left=form.left+12,urlSettings.top=statusGB.bottom+12,urlSettings.right=form.right-12," +
				"alternateApps.left=form.left+12,alternateApps.bottom=urlSettings.bottom+30," +
				"checkoutTitle.left=form.left+12,checkoutTitle.top=form.top+6,lastMod.left=checkoutTitle.left+12,lastMod.top=checkoutTitle.bottom," +
				"mergeTitle.left=" + constraintStr + ".right+6," +
				"mergeTitle.top=form.top+6," +
				"mergePanel.left=mergeTitle.left+12," +
				"mergePanel.top=mergeTitle.bottom," +
				"mergePanel.bottom=lockTitle.top," +
				"mergePanel.right=form.right," +
				"lockTitle.left=checkoutTitle.left,lockTitle.top=lastMod.bottom+30," +
				"lockOnCO.left=lockTitle.left+12,lockOnCO.top=lockTitle.bottom," +
				"clearOnCI.left=lockTitle.left+12,clearOnCI.top=lockOnCO.bottom," +
				"useNELocks.left=lockTitle.left+12,useNELocks.top=clearOnCI.bottom," +
				"markUnlockedRO.left=lockTitle.left+12,markUnlockedRO.top=useNELocks.bottom," +
				"eolTitle.left=mergeTitle.left,eolTitle.top=lockTitle.top," +
				"eolOnCO.left=eolTitle.left+12,eolOnCO.top=eolTitle.bottom," +
				"eolPanel.left=eolOnCO.left+12,eolPanel.top=eolOnCO.bottom,eolPanel.right=form.right," +
				"generalTitle.left=lockTitle.left, " +
				"generalTitle.top=markUnlockedRO.bottom+12, " +
				"md5status.left=generalTitle.left+12, " +
				"md5status.top=generalTitle.bottom, " +
				"encLbl.top=encoding.top," +
				"encLbl.left=eolPanel.left," +
				"encoding.top=md5status.top," +
				"encoding.left=encLbl.right+12," +
				"encoding.right=form.right-12," +
				"");
			// Tab order is defined here by name and spans nested containers as single stops.
			TabOrder.setTabOrder("checkoutTitle, lastMod, mergeTitle, mergePanel, " +
				"lockTitle, lockOnCO, clearOnCI, useNELocks, markUnlockedRO, " +
				"eolTitle, eolOnCO, eolPanel, " +
				"generalTitle, md5status, encLbl, encoding, " +
				"statusGB, urlSettings, alternateApps",
				this);

			// The purge button keeps its constraints and tab-order entry; it is only hidden.
			this.purge.Visible = false;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			
		}
		#endregion

		/// <summary>
		/// Creates every control. The Location and Size values are initial only; the constructor's
		/// constraints position the controls afterwards. Layout is suspended on the page and its
		/// three containers while children are added, and resumed with false so no layout pass runs
		/// before the constraints exist.
		/// </summary>
		private void initComponents()
		{
			//
			//urlSettings
			//
			this.urlSettings = new PersonalOptionsURL("File");
			urlSettings.Name = "urlSettings";
			this.statusGB = new FormLayoutGroup();
			this.eolPanel = new FormLayoutPanel();
			this.mergePanel = new FormLayoutPanel();
			this.statusGB.SuspendLayout();
			this.eolPanel.SuspendLayout();
			this.mergePanel.SuspendLayout();
			this.SuspendLayout();
			//
			// checkoutTitle
			//
			this.checkoutTitle = new System.Windows.Forms.Label();
			// This position, like generalTitle's identical (32, 24), is replaced by the constraint
			// layout.
			this.checkoutTitle.Location = new System.Drawing.Point(32, 24);
			this.checkoutTitle.Name = "checkoutTitle";
			this.checkoutTitle.Size = new System.Drawing.Size(96, 16);
			this.checkoutTitle.TabIndex = 0;
			this.checkoutTitle.Text = Res.getString(ResIDs.CHECK_OUT_OPTIONS_TITLE_BORDER);
			//
			// lastMod
			//
			this.lastMod = new PersonalOptionCheckBox("lastMod", Res.getActionInfo(ResIDs.WORKSTATION_FILE_USE_LAST_MODIFICATION_CHECKBOX_ACTION),
				"File Component::Use Modified Time Stamp", false);
			this.lastMod.TabIndex = 1;
			//
			// mergeTitle
			//
			this.mergeTitle = new System.Windows.Forms.Label();
			this.mergeTitle.Location = new System.Drawing.Point(304, 24);
			this.mergeTitle.Name = "mergeTitle";
			this.mergeTitle.Size = new System.Drawing.Size(112, 16);
			this.mergeTitle.TabIndex = 3;
			this.mergeTitle.Text = Res.getString(ResIDs.MERGING_OPTIONS_TITLE_BORDER);
			//
			// lockTitle
			//
			this.lockTitle = new System.Windows.Forms.Label();
			this.lockTitle.Location = new System.Drawing.Point(32, 144);
			this.lockTitle.Name = "lockTitle";
			this.lockTitle.Size = new System.Drawing.Size(128, 16);
			this.lockTitle.TabIndex = 6;
			this.lockTitle.Text = Res.getString(ResIDs.LOCKING_OPTIONS_TITLE_BORDER);
			//
			// eolTitle
			//
			this.eolTitle = new System.Windows.Forms.Label();
			this.eolTitle.Location = new System.Drawing.Point(336, 144);
			this.eolTitle.Name = "eolTitle";
			this.eolTitle.Size = new System.Drawing.Size(88, 16);
			this.eolTitle.TabIndex = 7;
			this.eolTitle.Text = Res.getString(ResIDs.EOL_OPTIONS_TITLE_BORDER);
			//
			// lockOnCO
			//
			this.lockOnCO = new PersonalOptionCheckBox("lockOnCO", Res.getActionInfo(ResIDs.WORKSTATION_FILE_EXCLUSIVELY_LOCK_FILES_CHECKBOX_ACTION),
				"File Component::Lock Files Exclusively On Check-Out", false);
			this.lockOnCO.TabIndex = 8;
			//
			// clearOnCI
			//
			this.clearOnCI = new PersonalOptionCheckBox("clearOnCI", Res.getActionInfo(ResIDs.WORKSTATION_FILE_CLEAR_FILE_LOCKS_CHECKBOX_ACTION),
				"File Component::Clear Locks On Check-In", false);
			this.clearOnCI.TabIndex = 9;
			//
			// useNELocks
			//
			this.useNELocks = new PersonalOptionCheckBox("useNELocks", Res.getActionInfo(ResIDs.WORKSTATION_FILE_USE_NON_EXCLUSIVE_LOCKS_CHECKBOX_ACTION),
				"File Component::Use Non-Exclusive Locks In Integrations", false);
			this.useNELocks.TabIndex = 10;
			//
			// markUnlockedRO
			//
			this.markUnlockedRO = new PersonalOptionCheckBox("markUnlockedRO", Res.getActionInfo(ResIDs.WORKSTATION_FILE_MARK_READONLY_CHECKBOX_ACTION),
				"File Component::Mark Unlocked Files Read Only", false);
			this.markUnlockedRO.TabIndex = 11;
			//
			// eolOnCO
			//
			this.eolOnCO = new PersonalOptionCheckBox("eolOnCO", Res.getActionInfo(ResIDs.WORKSTATION_FILE_EOL_FOR_CHECKOUT_CHECKBOX_ACTION),
				"File Component::Perform EOL Conversion", true);
			this.eolOnCO.TabIndex = 13;
			// Wired to Click rather than CheckedChanged, so a change to Checked made in code does
			// not re-enable the EOL buttons. After settings are loaded, fixEnablement has to be
			// called directly.
			this.eolOnCO.Click += new System.EventHandler(this.fixEnablement);

			//
			// generalTitle
			//
			this.generalTitle = new System.Windows.Forms.Label();
			this.generalTitle.Location = new System.Drawing.Point(32, 24);
			this.generalTitle.Name = "generalTitle";
			this.generalTitle.Size = new System.Drawing.Size(96, 16);
			this.generalTitle.TabIndex = 14;
			this.generalTitle.Text = Res.getString(ResIDs.GENERAL_OPTIONS_TITLE_BORDER);
			//
			// md5status
			//
			this.md5status = new PersonalOptionCheckBox("md5status", Res.getActionInfo(ResIDs.WORKSTATION_FILE_USE_FILE_CHECKSUMS_CHECKSUMS_ACTION),
				"File Component::Use MD5 To Calculate Status", false);
			this.md5status.TabIndex = 15;
			//
			// statusGB
			//
			this.statusLbl = new System.Windows.Forms.Label();
			ButtonFactory.configureLabel(this.statusLbl, Res.getActionInfo(ResIDs.WORKSTATION_FILE_DEFAULT_LABEL_ACTION));
			this.statusLbl.Name = "statusLbl";
			this.statusLbl.TabIndex = 0;
			// Both status buttons write the same key. Each has its own value, "1" or "2", and the
			// selected one supplies the stored value.
			this.statusCentral = new PersonalOptionRadioButton("statusCentral", Res.getActionInfo(ResIDs.WORKSTATION_FILE_CENTRAL_RADIO_ACTION),
				"File Component::DefaultStatusMethod", STATUS_METHOD_CENTRAL, STATUS_METHOD_CENTRAL);
			this.statusCentral.TabIndex = 1;
			this.statusPerFolder = new PersonalOptionRadioButton("statusPerFolder", Res.getActionInfo(ResIDs.WORKSTATION_FILE_PER_FOLDER_RADIO_ACTION),
				"File Component::DefaultStatusMethod", STATUS_METHOD_PERFOLDER, STATUS_METHOD_CENTRAL);
			this.statusPerFolder.TabIndex = 2;
			this.locLbl = new System.Windows.Forms.Label();
			ButtonFactory.configureLabel(this.locLbl, Res.getActionInfo(ResIDs.WORKSTATION_FILE_CENTRAL_REPOSITORY_LOCATION_LABEL_ACTION));
			this.locLbl.Name = "locLbl";
			this.locLbl.TabIndex = 3;
			// The text box's default is the current central status directory reported by
			// StatusMethod.
			this.repoPath = new PersonalOptionTextBox("repoPath", "File Component::CentralStatusDir", com.tormelin.StatusMethod.getCentralStatusDirectory());
			this.repoPath.TabIndex = 4;
			this.pickLoc = new System.Windows.Forms.Button();
			ButtonFactory.configureButton(this.pickLoc, Res.getActionInfo(ResIDs.WORKSTATION_FILE_BROWSE_SYNC_BUTTON_ACTION));
			this.pickLoc.Name = "pickLoc";
			this.pickLoc.TabIndex = 5;
			this.pickLoc.Click += new System.EventHandler(this.pickLoc_Click);
			this.defaultLoc = new System.Windows.Forms.Button();
			ButtonFactory.configureButton(this.defaultLoc, Res.getActionInfo(ResIDs.WORKSTATION_FILE_DEFAULT_SYNC_BUTTON_ACTION));
			this.defaultLoc.Name = "defaultLoc";
			this.defaultLoc.TabIndex = 6;
			this.defaultLoc.Click += new System.EventHandler(this.defaultLoc_Click);
			this.purge = new System.Windows.Forms.Button();
			ButtonFactory.configureButton(this.purge, Res.getActionInfo(ResIDs.WORKSTATION_FILE_PURGE_BUTTON_ACTION));
			this.purge.Name = "purge";
			this.purge.TabIndex = 7;
			//
			// alternateApps
			//
			this.alternateApps = new System.Windows.Forms.Button();
			ButtonFactory.configureButton(this.alternateApps, Res.getActionInfo(ResIDs.ALTERNATE_APPLICATIONS_BUTTON_ACTION));
			alternateApps.Name = "alternateApps";
			alternateApps.TabIndex = 18;
			alternateApps.Click += new System.EventHandler(this.editAlternateApps);
			//
			// eolPanel
			//
			String eolDefault = "crlf";
			this.eolCR = new PersonalOptionRadioButton("eolCR", Res.getActionInfo(ResIDs.WORKSTATION_FILE_EOL_MAC_RADIO_ACTION),
				"File Component::Default EOL", "cr", eolDefault);
			this.eolCR.TabIndex = 19;
			this.eolLF = new PersonalOptionRadioButton("eolLF", Res.getActionInfo(ResIDs.WORKSTATION_FILE_EOL_UNIX_RADIO_ACTION),
				"File Component::Default EOL", "lf", eolDefault);
			this.eolLF.TabIndex = 18;
			this.eolCRLF = new PersonalOptionRadioButton("eolCRLF", Res.getActionInfo(ResIDs.WORKSTATION_FILE_EOL_WINDOWS_RADIO_ACTION),
				"File Component::Default EOL", "crlf", eolDefault);
			this.eolCRLF.TabIndex = 17;
			this.eolPanel.Controls.Add(this.eolCR);
			this.eolPanel.Controls.Add(this.eolLF);
			this.eolPanel.Controls.Add(this.eolCRLF);
			this.eolPanel.Location = new System.Drawing.Point(360, 248);
			this.eolPanel.Name = "eolPanel";
			this.eolPanel.Size = new System.Drawing.Size(352, 48);
			this.eolPanel.TabIndex = 19;
			//
			//mergePanel
			//
			this.mergeConflicts = new PersonalOptionRadioButton("mergeConflicts", Res.getActionInfo(ResIDs.WORKSTATION_FILE_POP_UP_MERGE_RADIO_ACTION),
				"File Component::Popup VisMerge Always", "0", "1");
			this.mergeConflicts.TabIndex = 7;
			this.mergeAlways = new PersonalOptionRadioButton("mergeAlways", Res.getActionInfo(ResIDs.WORKSTATION_FILE_ALWAYS_POP_UP_RADIO_ACTION),
				"File Component::Popup VisMerge Always", "1", "1");
			this.mergeAlways.TabIndex = 6;
			this.mergePanel.Controls.Add(this.mergeConflicts);
			this.mergePanel.Controls.Add(this.mergeAlways);
			this.mergePanel.Location = new System.Drawing.Point(320, 48);
			this.mergePanel.Name = "mergePanel";
			this.mergePanel.Size = new System.Drawing.Size(200, 88);
			this.mergePanel.TabIndex = 20;
			// Adding children to statusGB here makes them resolvable by name in statusGB's
			// constraint string.
			this.statusGB.Controls.Add(this.purge);
			this.statusGB.Controls.Add(this.defaultLoc);
			this.statusGB.Controls.Add(this.pickLoc);
			this.statusGB.Controls.Add(this.repoPath);
			this.statusGB.Controls.Add(this.locLbl);
			this.statusGB.Controls.Add(this.statusPerFolder);
			this.statusGB.Controls.Add(this.statusCentral);
			this.statusGB.Controls.Add(this.statusLbl);
			this.statusGB.Location = new System.Drawing.Point(32, 296);
			this.statusGB.Name = "statusGB";
			this.statusGB.Size = new System.Drawing.Size(632, 144);
			this.statusGB.TabIndex = 17;
			this.statusGB.TabStop = false;
			this.statusGB.Text = Res.getString(ResIDs.FILE_STATUS_REPOSITORY_TITLE_BORDER);
			//
			// encLbl
			//
			this.encLbl = new System.Windows.Forms.Label();
			this.encLbl.Name = "encLbl";
			ButtonFactory.configureLabel(this.encLbl, Res.getActionInfo(ResIDs.WORKSTATION_FILE_DEFAULT_ENCODING_LABEL));
			// No TabIndex is set; the encoding control's tab position comes only from the
			// constructor's setTabOrder call.
			this.encoding = new PersonalOptionEncoding("encoding", "File Component::Default Encoding");
			//
			// PersonalOptionsFile
			//
			this.Controls.Add(this.mergePanel);
			this.Controls.Add(this.alternateApps);
			this.Controls.Add(this.statusGB);
			this.Controls.Add(this.eolOnCO);
			this.Controls.Add(this.markUnlockedRO);
			this.Controls.Add(this.useNELocks);
			this.Controls.Add(this.clearOnCI);
			this.Controls.Add(this.lockOnCO);
			this.Controls.Add(this.eolTitle);
			this.Controls.Add(this.lockTitle);
			this.Controls.Add(this.mergeTitle);
			this.Controls.Add(this.generalTitle);
			this.Controls.Add(this.md5status);
			this.Controls.Add(this.lastMod);
			this.Controls.Add(this.checkoutTitle);
			this.Controls.Add(this.eolPanel);
			this.Controls.Add(this.encLbl);
			this.Controls.Add(this.encoding);
			this.Controls.Add(this.urlSettings);
			this.Name = "PersonalOptionsFile";
			this.Size = new System.Drawing.Size(816, 504);
			this.statusGB.ResumeLayout(false);
			this.eolPanel.ResumeLayout(false);
			this.mergePanel.ResumeLayout(false);
			this.ResumeLayout(false);
			// Created after layout resumes and kept for reuse; pickLoc_Click preloads it with the
			// current path each time.
			this.saveLocDialog = new System.Windows.Forms.FolderBrowserDialog();
		}

		/// <summary>
		/// Registers only the option-bound controls with the manager; labels, buttons and panels
		/// are not passed. urlSettings receives the same manager. With a null manager the field is
		/// cleared and nothing is registered.
		/// </summary>
		public virtual void setManager(PersonalOptionsManager manager)
		{
			this.m_manager = manager;
			if (this.m_manager != null)
			{
				m_manager.addControl(this.lastMod);
				m_manager.addControl(this.lockOnCO);
				m_manager.addControl(this.clearOnCI);
				m_manager.addControl(this.useNELocks);
				m_manager.addControl(this.markUnlockedRO);
				m_manager.addControl(this.eolOnCO);
				m_manager.addControl(this.statusCentral);
				m_manager.addControl(this.statusPerFolder);
				m_manager.addControl(this.repoPath);
				m_manager.addControl(this.eolCR);
				m_manager.addControl(this.eolLF);
				m_manager.addControl(this.eolCRLF);
				m_manager.addControl(this.mergeConflicts);
				m_manager.addControl(this.mergeAlways);
				m_manager.addControl(this.encoding);
				m_manager.addControl(this.md5status);
				urlSettings.setManager(manager);
			}
		}

		/// <summary>
		/// Replaces the path text with the default central status directory. If the lookup throws
		/// an IOException, the error is shown through m_handler and the text box keeps its old
		/// value.
		/// </summary>
		private void defaultLoc_Click(System.Object source, System.EventArgs args)
		{
			try
			{
				this.repoPath.Text = com.tormelin.ConfigFiles.getDefaultCentralStatusDirectory().getPath();
			}
			catch (java.io.IOException ioe)
			{
				UserInput.showError(this.m_handler, ioe);
			}
		}

		/// <summary>
		/// An empty path leaves the dialog's SelectedPath as it was. Only an OK result replaces the
		/// text, so Cancel changes nothing.
		/// </summary>
		private void pickLoc_Click(System.Object sender, System.EventArgs e)
		{
			if( this.repoPath.Text.Length > 0 )
				this.saveLocDialog.SelectedPath = this.repoPath.Text;
			DialogResult button = this.saveLocDialog.ShowDialog(this);
			if (button.Equals(DialogResult.OK))
			{
				this.repoPath.Text = this.saveLocDialog.SelectedPath;
			}
		}

		/// <summary>
		/// The nested page gets a new manager sharing this page's client options. configureControls
		/// runs before fixEnablement so enablement reflects the loaded values. saveControlSettings
		/// is called only when the dialog reports OK.
		/// </summary>
		private void editAlternateApps(System.Object source, System.EventArgs args)
		{
			PersonalOptionsAltApps page = new PersonalOptionsAltApps();
			PersonalOptionsManager manager = new PersonalOptionsManager();
			manager.setClientOptions(this.m_manager.getClientOptions());
			page.setManager(manager);
			manager.configureControls();
			page.fixEnablement();
			if (DialogUtils.showOKCancel(page, this, Res.getString(ResIDs.USE_ALTERNATE_APP_TITLE_BORDER), page))
				manager.saveControlSettings();
			//else we selected cancel don't save.
		}

		/// <summary>
		/// Adapts the Click event signature to the public fixEnablement.
		/// </summary>
		private void fixEnablement(System.Object source, System.EventArgs args)
		{
			fixEnablement();
		}

		/// <summary>
		/// The three EOL radio buttons are enabled only while eolOnCO is checked. The method is
		/// public so it can be re-run after option values are loaded into the controls.
		/// </summary>
		public virtual void fixEnablement()
		{
			bool enabled = this.eolOnCO.Checked;
			this.eolCR.Enabled = enabled;
			this.eolLF.Enabled = enabled;
			this.eolCRLF.Enabled = enabled;
		}
	}
}
