using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
	using com.tormelin;
	using com.elrevia.tormelin;
	using com.elrevia.tormelin.gui.model;
	using com.elrevia.tormelin.gui.model.action;
	using ProcessItem = com.elrevia.tormelin.gui.model.ProcessItem;
	
	//<summary>
	//class AddFileComponent
	//</summary>////////////////////////////////////////////////////////////////
	public class AddFileComponent : FormLayoutControl, AddFileContext, InputValidator
	{
		/*
		 * Section: Members
		 */
		
		private const string EMPTY_STRING = "";

		private const string REQ_DISABLED = "Disabled";

		private System.Windows.Forms.Label lblDesc;
		private TormeLinRichTextBox txtDesc;
		private System.Windows.Forms.CheckBox chkPrompt;
		private System.Windows.Forms.Label lblLock;
		private System.Windows.Forms.RadioButton unlockedRadio;
		private System.Windows.Forms.RadioButton exclusiveRadio;
		private System.Windows.Forms.RadioButton nonExclusiveRadio;
		private System.Windows.Forms.CheckBox chkLinkAndPin;
		private TormeLinRichTextBox txtProcess;
		private System.Windows.Forms.ToolTip m_processToolTip;
		private System.Windows.Forms.Button selectProcessBtn;
		private System.Windows.Forms.Button advancedBtn;
		private System.Windows.Forms.CheckBox chkFinish;
		private System.Windows.Forms.CheckBox chkShowEditor;
		private System.ComponentModel.Container components = null;

		private bool m_updateStatus = true;

		private bool m_convertEOL = true;

		private bool m_markUnlockedFilesRO = false;

		private bool m_processRO = false;

		private IViewMembers m_items = null;

		private Server m_server = null;

		private Project m_project = null;

		private View m_view = null;

		private Item m_processItem = null;

		private com.tormelin.Label[] m_nonFrozenRevisionLabels = null;

		private com.tormelin.Label m_revisionLabel = null;

		private bool m_processRules = false;

		private bool m_requiresComment = false;

		private ErrorHandlerImpl m_handler = null;

		private bool m_descShowing = true;

		private string[] m_comments = null;

		private System.Windows.Forms.CheckBox chkDeleteWorking;
		private System.Windows.Forms.CheckBox chkPerformEOL;
		private ComboPropertyEditor cmbEOLCharacter;
		private System.Windows.Forms.CheckBox chkCharacterSet;
		private ComboPropertyEditor cmbCharacterSet;
		private System.Windows.Forms.Label lblRevision;
		private System.Windows.Forms.ComboBox cmbRevision;
		private System.Windows.Forms.Label lblEncoding;
		private EncodingChooser cmbEncoding;
		private OkCancelDialog advancedDialog;

		/*
		 * Section: Constructors
		 */
		
		//<summary>
		//Creates a new AddFileComponent
		//
		//@param view The view
		//</summary>
		public AddFileComponent(View view)
		{
			// The read-only flag is set if either the project or the client asks for it. If the
			// lookup fails, it falls back to false.
			try 
			{
				m_markUnlockedFilesRO = FileUtils.getProjectMarkUnlockedFilesReadOnly(view.getProject()) 
					|| FileUtils.getClientMarkUnlockedFilesReadOnly();
			}
			catch (Exception) {}

			m_view = view;

			// This must run before InitializeComponent, but it only stores a flag, so it does not
			// depend on the controls existing.
			setRequiresComment(FileUtils.requiresCheckinComment(view.getProject()));

			m_server = view.getServer();

			m_project = view.getProject();

			m_handler = new ErrorHandlerImpl(this);

			InitializeComponent();
			// The advanced controls must exist before initDefaults, because setConvertEOL sets
			// chkPerformEOL.Checked.
			InitializeAdvanced();

			String constraints =
				"lblDesc.left=form.left, lblDesc.top=form.top,"
					+ "txtDesc.left=lblDesc.left+12,txtDesc.top=lblDesc.bottom,txtDesc.bottom=form.25%,txtDesc.right=form.right,"
					+ "chkPrompt.left=txtDesc.left,chkPrompt.top=txtDesc.bottom,"
					+ "lblLock.left=form.left,lblLock.top=chkPrompt.bottom+12,"
					+ "unlockedRadio.left=form.left+12,unlockedRadio.top=lblLock.bottom+6,"
					+ "exclusiveRadio.left=unlockedRadio.right,exclusiveRadio.top=unlockedRadio.top,"
					+ "nonExclusiveRadio.left=exclusiveRadio.right,nonExclusiveRadio.top=exclusiveRadio.top,"
					+ "chkDeleteWorking.left=form.left, chkDeleteWorking.top=nonExclusiveRadio.bottom+12, "
					+ "chkLinkAndPin.left=form.left,chkLinkAndPin.top=chkDeleteWorking.bottom+12,"
					+ "selectProcessBtn.right=form.right,selectProcessBtn.top=chkLinkAndPin.bottom+6,"
					+ "txtProcess.left=chkLinkAndPin.left+12,txtProcess.top=selectProcessBtn.top,txtProcess.right=selectProcessBtn.left-6,selectProcessBtn.bottom=txtProcess.bottom,"
					+ "chkFinish.left=txtProcess.left,chkFinish.top=txtProcess.bottom,"
					+ "chkShowEditor.left=txtProcess.left,chkShowEditor.top=chkFinish.bottom,"
					+ "lblRevision.left=form.left, lblRevision.top=chkShowEditor.bottom+12, cmbRevision.left=lblRevision.right+6, cmbRevision.top=chkShowEditor.bottom+12, cmbRevision.right=form.right-6,"								  
					+ "advancedBtn.left=form.left,advancedBtn.top=cmbRevision.bottom+12";
					
					
			setConstraints(constraints);
			
			String tabOrder =
				"lblDesc, txtDesc, chkPrompt, lblLock, "
					+ "unlockedRadio, exclusiveRadio, nonExclusiveRadio, chkDeleteWorking, chkLinkAndPin, "
					+ "selectProcessBtn, txtProcess, chkFinish, chkShowEditor, "
					+ "lblRevision, cmbRevision, advancedBtn";
			
			TabOrder.setTabOrder(tabOrder, this);
			
			initLabelInfo();
			
			// At this point m_processRules is still false and no process item is set, so the link
			// options start off. initDefaults then applies the project settings.
			chkLinkAndPin.Checked = m_processRules;
			selectProcessBtn.Enabled = m_processRules;
			chkFinish.Enabled = chkLinkAndPin.Checked && getProcessItem() != null;
			chkShowEditor.Enabled = chkLinkAndPin.Checked && getProcessItem() != null;
			unlockedRadio.Checked = true;
			
			Property prop =
				((Item.Type) m_server.getTypes().FILE).getProperties().find("Description");
			// The description field is limited to the server's maximum length for the file
			// Description property.
			txtDesc.MaxLength = ((VectorProperty) prop).getMaxLength();
			// m_convertEOL is still true here, so the checkbox is enabled. initDefaults then
			// unchecks it, and setItems disables it when every file is binary.
			chkPerformEOL.Enabled = m_convertEOL;
			initDefaults();
		}

		/*
		 * Section: Interface implementations
		 */

		//<summary>
		//Sets whether the user must enter a description when they submit a change
		//request for a file.
		//</summary>
		public virtual void setRequiresComment(bool required)
		{
			m_requiresComment = required;
		}

		//<summary>
		//Initializes the default settings
		//</summary>
		private void initDefaults()
		{
			// Failures while loading the project's process settings are swallowed, so the panel
			// keeps its earlier defaults.
			try
			{
				Project p = m_view.getProject();
				bool reqProcessRules = ProcessItem.requiresProcessRules(p);
				Item prItem = ProcessItem.getProcessItem(m_view);
				setProcessItem(prItem);
				setProcessRules(reqProcessRules);
				setUpdateStatus(true);
				setConvertEOL(false);
			}
			catch (Exception)
			{
			}
		}

		//<summary>
		//Removes the description panel.
		//</summary>
		public virtual void removeDescriptionPanel()
		{
			m_descShowing = false;
			lblDesc.Visible = false;
			txtDesc.Visible = false;
			chkPrompt.Visible = false;

			String constraints =
				"lblLock.left=form.left,lblLock.top=form.top+6,"
					+ "unlockedRadio.left=form.left+12,unlockedRadio.top=lblLock.bottom+6,"
					+ "exclusiveRadio.left=unlockedRadio.right,exclusiveRadio.top=unlockedRadio.top,"
					+ "nonExclusiveRadio.left=exclusiveRadio.right,nonExclusiveRadio.top=exclusiveRadio.top,"
					+ "chkDeleteWorking.left=form.left, chkDeleteWorking.top=nonExclusiveRadio.bottom+12, "
					+ "chkLinkAndPin.left=form.left,chkLinkAndPin.top=chkDeleteWorking.bottom+12,"
					+ "selectProcessBtn.right=form.right,selectProcessBtn.top=chkLinkAndPin.bottom+6,"
					+ "txtProcess.left=chkLinkAndPin.left+12,txtProcess.top=selectProcessBtn.top,txtProcess.right=selectProcessBtn.left-6,selectProcessBtn.bottom=txtProcess.bottom,"
					+ "chkFinish.left=txtProcess.left,chkFinish.top=txtProcess.bottom,"
					+ "chkShowEditor.left=txtProcess.left,chkShowEditor.top=chkFinish.bottom,"
					+ "lblRevision.left=form.left, lblRevision.top=chkShowEditor.bottom+12, cmbRevision.left=lblRevision.right+6, cmbRevision.top=chkShowEditor.bottom+12, cmbRevision.right=form.right-6,"
					+ "advancedBtn.left=form.left,advancedBtn.top=cmbRevision.bottom+12";

			setConstraints(constraints);

			String tabOrder =
				"lblLock, "
					+ "unlockedRadio, exclusiveRadio, nonExclusiveRadio, chkDeleteWorking, chkLinkAndPin, "
					+ "selectProcessBtn, txtProcess, chkFinish, chkShowEditor, "
					+ "lblRevision, cmbRevision, advancedBtn";

			TabOrder.setTabOrder(tabOrder, this);
		}

		//<summary>
		//Sets the process item
		//
		//@param processItem The process item
		//</summary>
		public virtual void setProcessItem(Item processItem)
		{
			m_processItem = processItem;
			// Only requirement items carry the Disabled property that makes the process item
			// read-only. Other item types leave m_processRO unchanged.
			if ((processItem != null) && (processItem.getType() is Requirement.Type)) {
				m_processRO = isRequirementDisabled(processItem);
				if (m_processRO) {
					chkFinish.Enabled = false;
					chkShowEditor.Enabled = false;
				}
			}
			txtProcess.Text = ProcessItem.getProcessItemDisplay(processItem, m_view);
			m_processToolTip.SetToolTip(txtProcess, ProcessItem.getFullProcessToolTip(processItem, false));
		}

		//<summary>
		//Sets the information about the items the user indicates they want to
		// check in
		//
		//@param items The user items
		//</summary>
		public virtual void setItems(IViewMembers items)
		{
			// EOL conversion is offered unless every File in the list is binary. The scan stops at
			// the first text file, and an empty list counts as all binary, which disables
			// conversion.
			m_items = items;
			int numItems = m_items.size();
			bool binary = true;
			for (int i = 0; binary && i < numItems; i++) {
				ViewMember vm = m_items.getAt(i);
				if (vm is File) {
					File f = (File) vm;
					binary = FileDiffUtils.isBinary(f);
				}
			}
			chkPerformEOL.Enabled = !binary;
		}

		//<summary>
		//Sets the setting of process to manage
		//
		//@param processRules
		//</summary>
		public virtual void setProcessRules(bool processRules)
		{
			m_processRules = processRules;
			// A process item already chosen keeps linking on even when process rules are not
			// required.
			chkLinkAndPin.Checked = processRules || getProcessItem() != null;
			chkFinish.Enabled = chkLinkAndPin.Checked && !m_processRO && getProcessItem() != null;
			chkShowEditor.Enabled = chkLinkAndPin.Checked && !m_processRO && getProcessItem() != null;	
		}

		//<summary>
		//Gets whether the process rules will be processed when the files are
		//added.
		//
		//@return process rules
		//</summary>
		public virtual bool getProcessRules()
		{
			return m_processRules;
		}

		//<summary>
		//Sets the comments pre-filled into the properties of the files to be added.
		//
		//@param comments the comments pre-filled into the properties of the 
		//		files to be added.
		//</summary>
		public virtual void setComments(String[] comments)
		{
			m_comments = comments;
		}

		//<summary>
		//Gets whether the user must enter a description when they checkin a file.
		//
		//@return requires comment
		//</summary>
		public virtual bool getRequiresComment()
		{
			return m_requiresComment;
		}

		//<summary>
		//Sets whether the status of the file in the working folder is updated to
		//indicate that the file in the view is now the same as the file in the
		//working folder.
		//
		//@param updateStatus
		//</summary>
		public virtual void setUpdateStatus(bool updateStatus)
		{
			m_updateStatus = updateStatus;
		}

		//<summary>
		//Sets whether new files will have their end-of-line characters converted
		//to the server-defined setting.
		//
		//@param convertEOL
		//</summary>
		public virtual void setConvertEOL(bool convertEOL)
		{
			m_convertEOL = convertEOL;
			chkPerformEOL.Checked = convertEOL;
		}

		//<summary>
		//Gets the description to associate with this creation.  The
		//description is entered with the new file and is sent to the
		//server along with the other new file attributes.
		//May be null if a prompt should be displayed to ask for a
		//description.
		//
		//@return the description to associate with this check-in
		//</summary>
		public virtual String getDescription()
		{
			// Null means the user is to be prompted for a description later; an empty string means
			// a description was given and is blank.
			if(m_descShowing)
			{
				if(chkPrompt.Checked)
					return null;
				else
					return txtDesc.Text;
			}
			else if (m_comments != null)
			{
				if (m_comments.Length == 0)
					return EMPTY_STRING;
				for (int n = 0; n < m_comments.Length; n++)
				{
					String c = m_comments[n];
					if (c == null || c.Length == 0)
						return EMPTY_STRING;
				}
				return m_comments[0];
			}
			else
				return null;
		}

		//<summary>
		//Gets the reason the files are being modified.
		//
		//@return the reason
		//</summary>
		public virtual String getReason()
		{
			return null;
		}

		//<summary>
		//Gets the name of the change package associated with the creation.
		//
		//@return the name of the change package
		//</summary>
		public virtual String getChangePackageName()
		{
			return EMPTY_STRING;
		}

		//<summary>
		//Gets the lock status to apply to the new file.  The lock status
		//will be either ViewMember.LockType.UNLOCKED.getID() or
		//ViewMember.LockType.EXCLUSIVE.getID() or
		//ViewMember.LockType.NON_EXCLUSIVE.getID()
		//
		//@return one of the lock statuses
		//</summary>
		public virtual int getLockStatus()
		{
			// If no radio button is checked, the lock status is UNCHANGED. The constructor checks
			// unlockedRadio, so the default is UNLOCKED.
			if (unlockedRadio.Checked)
			{
				return (ViewMember.LockType.UNLOCKED.getID());
			}
			else if (exclusiveRadio.Checked)
			{
				return (ViewMember.LockType.EXCLUSIVE.getID());
			}
			else if (nonExclusiveRadio.Checked)
			{
				return (ViewMember.LockType.NON_EXCLUSIVE.getID());
			}
			else
			{
				return (ViewMember.LockType.UNCHANGED.getID());
			}
		}

		//<summary>
		//Gets a Label to apply to the revision of the file once it has been created.
		//Note, only one of getRevisionLabel() and getBuildLabel() can return
		//non null, both can't be set.
		//
		//@return the revision Label
		//</summary>
		public virtual com.tormelin.Label getRevisionLabel()
		{
			return m_revisionLabel;
		}

		//<summary>
		//Gets a Label to apply to the revision of the file once it has been created.
		//Note, only one of getRevisionLabel() and getBuildLabel() can return
		//non null, both can't be set.
		//
		//@return null
		//</summary>
		public virtual com.tormelin.Label getBuildLabel()
		{
			return null;
		}

		//<summary>
		//Gets whether current working copies should be deleted prior to creation.
		//@return whether to delete working files
		//</summary>
		public virtual bool getDeleteWorkingFiles()
		{
			return chkDeleteWorking.Checked;
		}

		//<summary>
		//Gets whether the server is supposed to automatically convert the files
		//end-of-line so they are appropriate for the client platform.
		//
		//@return convert flag
		//</summary>
		public virtual bool getConvertEOL()
		{
			return chkPerformEOL.Checked;
		}

		//<summary>
		//Gets the end-of-line character format for the file.  Only valid if getConvertEOL() returns true.
		//
		//@return the file eol format
		//</summary>
		public virtual File.EOLFormat getEOLFormat()
		{
			// Null means EOL conversion is off. A selected value that matches no fixed format maps
			// to CLIENT_DEFINED.
			if (!chkPerformEOL.Checked)
				return null;
			else
			{
				int val = cmbEOLCharacter.getSelectedValue();
				File.EOLFormat eol = null;
				if (val == File.EOLFormat.FIXED_CR.getID())
					eol = File.EOLFormat.FIXED_CR;
				else if (val == File.EOLFormat.FIXED_CRLF.getID())
					eol = File.EOLFormat.FIXED_CRLF;
				else if (val == File.EOLFormat.FIXED_LF.getID())
					eol = File.EOLFormat.FIXED_LF;
				else
					eol = File.EOLFormat.CLIENT_DEFINED;

				return eol;
			}
		}

		//<summary>
		//Gets the character set which should be assumed for this file, or null if it should not be
		//changed.
		//
		//@return The character set, or null.
		//</summary>
		public virtual com.tormelin.File.CharacterSet getCharacterSet()
		{
			if(!chkCharacterSet.Checked)
				return null;
			else
			{
				com.tormelin.File.CharacterSet  cSet = null;
				int val = cmbCharacterSet.getSelectedValue();
				// An unknown value gives null, which callers treat as "do not change", the same as
				// an unchecked box.
				if (val == com.tormelin.File.CharacterSet.BINARY.getID())
					cSet = com.tormelin.File.CharacterSet.BINARY;
				else if (val == com.tormelin.File.CharacterSet.ASCII.getID())
					cSet = com.tormelin.File.CharacterSet.ASCII;
				else if (val == com.tormelin.File.CharacterSet.UNICODE.getID())
					cSet = com.tormelin.File.CharacterSet.UNICODE;
				else
					cSet = null;
		
				return cSet;
			}
		}

		//<summary>
		//Gets the flag indicating whether to update the status
		//of the file in the working folder.  This is updated
		//to indicate that the file in the view is now the same
		//as the file in the working folder.
		//</summary>
		public virtual bool getUpdateStatus()
		{
			return m_updateStatus;
		}

		//<summary>
		//Gets the process item
		//
		//@return the process item
		//</summary>
		public virtual Item getProcessItem()
		{
			return m_processItem;
		}

		//<summary>
		//Gets whether the selected items should be linked to the process item.
		//
		//@return link items
		//</summary>
		public virtual bool getLinkProcessItem()
		{
			return chkLinkAndPin.Checked;
		}

		//<summary>
		//Gets whether the process should be marked as fixed
		//
		//@return mark item fixed
		//</summary>
		public virtual bool getMarkProcessItemFixed()
		{
			return chkFinish.Checked ;
		}

		//<summary>
		//Gets whether to open the editor when those editors exist
		//
		//@return show editor
		//</summary>
		public virtual bool getShowEditor()
		{
			return chkShowEditor.Checked;
		}
		
		//<summary>
		//Gets file encoding
		//
		//@return file encoding
		//</summary>
		public virtual com.tormelin.util.Encoding getFileEncoding()
		{
			return cmbEncoding.getSelectedEncoding();
		}

		//<summary>
		//Gets whether to mark new unlocked files to be read-only or not
		//
		//@return whether to mark unlocked files as read-only or not
		//</summary>
		public virtual bool getMarkUnlockedFilesReadOnly()
		{
			return m_markUnlockedFilesRO;
		}

		/*
		 * Section: Base class override methods
		 */

		//<summary>
		//Clean up any resources being used.
		//</summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				// advancedDialog is not in components, so it is disposed explicitly.
				advancedDialog.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		
		//<summary>
		//This method is required for Win Form designer support.
		//Do not change the contents of this method with the code editor.
		//</summary>
		private void InitializeComponent()
		{
			lblDesc = new System.Windows.Forms.Label();
			txtDesc = new TormeLinRichTextBox();
			chkPrompt = new System.Windows.Forms.CheckBox();
			lblLock = new System.Windows.Forms.Label();
			unlockedRadio = new System.Windows.Forms.RadioButton();
			exclusiveRadio = new System.Windows.Forms.RadioButton();
			nonExclusiveRadio = new System.Windows.Forms.RadioButton();
			chkLinkAndPin = new System.Windows.Forms.CheckBox();
			txtProcess = new TormeLinRichTextBox();
			selectProcessBtn = new System.Windows.Forms.Button();
			chkFinish = new System.Windows.Forms.CheckBox();
			chkShowEditor = new System.Windows.Forms.CheckBox();
			advancedBtn = new System.Windows.Forms.Button();
			SuspendLayout();
			// 
			// lblDesc
			// 
			lblDesc.Location = new System.Drawing.Point(8, 8);
			lblDesc.Name = "lblDesc";
			lblDesc.Size = new System.Drawing.Size(88, 16);
			lblDesc.TabIndex = 0;
			lblDesc.Text = Res.getActionInfo(ResIDs.ADDFILE_CONTEXT_FILE_DESCRIPTION_BORDER).getText();
			// 
			// txtDesc
			// 
			txtDesc.Location = new System.Drawing.Point(24, 32);
			txtDesc.Multiline = true;
			txtDesc.Name = "txtDesc";
			txtDesc.Size = new System.Drawing.Size(304, 64);
			txtDesc.TabIndex = 1;
			txtDesc.Text = "";
			// 
			// chkPrompt
			// 
			chkPrompt.Location = new System.Drawing.Point(24, 104);
			chkPrompt.Name = "chkPrompt";
			chkPrompt.Size = new System.Drawing.Size(208, 16);
			chkPrompt.TabIndex = 2;
			chkPrompt.Text = Res.getActionInfo(ResIDs.ADDFILE_CONTEXT_PROMPT_FOR_DESCRIPTION_CHECKBOX_ACTION).getText();
			chkPrompt.CheckedChanged += new System.EventHandler(chkPrompt_CheckedChanged);
			// 
			// lblLock
			// 
			lblLock.Location = new System.Drawing.Point(24, 136);
			lblLock.Name = "lblLock";
			lblLock.Size = new System.Drawing.Size(88, 16);
			lblLock.TabIndex = 3;
			lblLock.Text = Res.getString(ResIDs.ADDFILE_CONTEXT_MY_LOCK_STATUS_BORDER);
			// 
			// unlockedRadio
			// 
			unlockedRadio.Location = new System.Drawing.Point(40, 160);
			unlockedRadio.Name = "unlockedRadio";
			unlockedRadio.Size = new System.Drawing.Size(72, 16);
			unlockedRadio.TabIndex = 4;
			unlockedRadio.Text = Res.getActionInfo(ResIDs.ADDFILE_CONTEXT_UNLOCKED_RADIO_ACTION).getText();
			// 
			// exclusiveRadio
			// 
			exclusiveRadio.Location = new System.Drawing.Point(120, 160);
			exclusiveRadio.Name = "exclusiveRadio";
			exclusiveRadio.Size = new System.Drawing.Size(72, 16);
			exclusiveRadio.TabIndex = 5;
			exclusiveRadio.Text = Res.getActionInfo(ResIDs.ADDFILE_CONTEXT_EXCLUSIVE_RADIO_ACTION).getText();
			// 
			// nonExclusiveRadio
			// 
			nonExclusiveRadio.Location = new System.Drawing.Point(200, 160);
			nonExclusiveRadio.Name = "nonExclusiveRadio";
			nonExclusiveRadio.Size = new System.Drawing.Size(96, 16);
			nonExclusiveRadio.TabIndex = 6;
			nonExclusiveRadio.Text = Res.getActionInfo(ResIDs.ADDFILE_CONTEXT_NON_EXCLUSIVE_RADIO_ACTION).getText();
			// 
			// chkLinkAndPin
			// 
			chkLinkAndPin.Location = new System.Drawing.Point(24, 184);
			chkLinkAndPin.Name = "chkLinkAndPin";
			chkLinkAndPin.Size = new System.Drawing.Size(160, 16);
			chkLinkAndPin.TabIndex = 7;
			chkLinkAndPin.Text = Res.getActionInfo(ResIDs.ADDFILE_CONTEXT_LINK_AND_PIN_PROCESS_CHECKBOX_ACTION).getText();
			chkLinkAndPin.CheckedChanged += new System.EventHandler(chkLinkAndPin_CheckedChanged);
			// 
			// txtProcess
			// 
			txtProcess.BackColor = System.Drawing.SystemColors.Control;
			txtProcess.ReadOnly = true;
			txtProcess.Location = new System.Drawing.Point(40, 208);
			txtProcess.Name = "txtProcess";
			txtProcess.Size = new System.Drawing.Size(224, 20);
			txtProcess.TabIndex = 8;
			txtProcess.Text = "";
			m_processToolTip = new ToolTip();
			m_processToolTip.SetToolTip(txtProcess, "");

			// 
			// selectProcessBtn
			// 
			selectProcessBtn.Location = new System.Drawing.Point(280, 208);
			selectProcessBtn.Name = "selectProcessBtn";
			selectProcessBtn.Size = new System.Drawing.Size(56, 24);
			selectProcessBtn.TabIndex = 9;
			selectProcessBtn.Text = Res.getActionInfo(ResIDs.ADDFILE_CONTEXT_SELECT_BUTTON_ACTION).getText();
			selectProcessBtn.Click += new System.EventHandler(selectProcessBtn_Click);
			// 
			// chkFinish
			// 
			chkFinish.Location = new System.Drawing.Point(40, 232);
			chkFinish.Name = "chkFinish";
			chkFinish.Size = new System.Drawing.Size(296, 16);
			chkFinish.TabIndex = 10;
			chkFinish.Text = Res.getActionInfo(ResIDs.ADDFILE_CONTEXT_MARK_PROCESS_FINISHED_CHECKBOX_ACTION).getText();

			chkShowEditor.Location = new System.Drawing.Point(40, 232);
			chkShowEditor.Name = "chkShowEditor";
			chkShowEditor.Size = new System.Drawing.Size(296, 16);
			chkShowEditor.TabIndex = 11;
			chkShowEditor.Text = Res.getActionInfo(ResIDs.CHECKIN_CONTEXT_SHOW_PROPERTIES_CHECKBOX_ACTION).getText();

			// 
			// chkDeleteWorking
			// 
			this.chkDeleteWorking = new System.Windows.Forms.CheckBox();
			this.chkDeleteWorking.Name = "chkDeleteWorking";
			this.chkDeleteWorking.Text = Res.getActionInfo(ResIDs.ADDFILE_CONTEXT_DELETE_WORKING_FILES_CHECKBOX_ACTION).getText();
			//
			// lblRevision
			//
			this.lblRevision = new System.Windows.Forms.Label();
			this.lblRevision.Name = "lblRevision";
			this.lblRevision.Text = Res.getActionInfo(ResIDs.ADVANCED_REVISION_LABEL_ACTION).getText();
			this.lblRevision.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// cmbRevision
			//
			this.cmbRevision = new System.Windows.Forms.ComboBox();
			this.cmbRevision.Name = "cmbRevision";
			this.cmbRevision.MaxLength = 64;

			// 
			// advancedBtn
			// 
			advancedBtn.Location = new System.Drawing.Point(24, 256);
			advancedBtn.Name = "advancedBtn";
			advancedBtn.Size = new System.Drawing.Size(80, 24);
			advancedBtn.TabIndex = 11;
			advancedBtn.Text = Res.getActionInfo(ResIDs.ADVANCED_BUTTON_ACTION).getText();
			advancedBtn.Click += new System.EventHandler(advancedBtn_Click);
			// 
			// AddFileComponent
			// 
			Controls.Add(advancedBtn);
			Controls.Add(chkFinish);
			Controls.Add(chkShowEditor);
			Controls.Add(selectProcessBtn);
			Controls.Add(txtProcess);
			Controls.Add(chkLinkAndPin);
			Controls.Add(nonExclusiveRadio);
			Controls.Add(exclusiveRadio);
			Controls.Add(unlockedRadio);
			Controls.Add(lblLock);
			Controls.Add(chkDeleteWorking);
			Controls.Add(lblRevision);
			Controls.Add(cmbRevision);
			Controls.Add(chkPrompt);
			Controls.Add(txtDesc);
			Controls.Add(lblDesc);
			Name = "AddFileComponent";
			Size = new System.Drawing.Size(470, 375);
			ResumeLayout(false);

		}
		
		//<summary>
		//Builds the advanced options dialog.
		//</summary>
		private void InitializeAdvanced()
		{
			chkPerformEOL = new System.Windows.Forms.CheckBox();
			chkPerformEOL.Name = "chkPerformEOL";
			chkPerformEOL.Text = Res.getActionInfo(ResIDs.ADDFILE_CONTEXT_EOL_CHARACTER_CHECKBOX_ACTION).getText();
			chkPerformEOL.CheckedChanged += new System.EventHandler(chkPerformEOL_CheckedChanged);

			com.tormelin.Type fileType = m_server.getTypes().FILE;
			Property prop = fileType.getProperties().find("EOL");
			cmbEOLCharacter = new ComboPropertyEditor();
			// The EOL combo defaults to the CRLF format and stays disabled until chkPerformEOL is
			// checked.
			cmbEOLCharacter.setModel(new EnumPropertyEditorModel(prop, File.EOLFormat.FIXED_CRLF.getID()));
			cmbEOLCharacter.Name = "cmbEOLCharacter";
			cmbEOLCharacter.Enabled = false;

			chkCharacterSet = new System.Windows.Forms.CheckBox();
			chkCharacterSet.Name = "chkCharacterSet";
			chkCharacterSet.Text = Res.getActionInfo(ResIDs.SET_FILE_TYPE_ACTION).getText();
			chkCharacterSet.CheckedChanged += new System.EventHandler(chkCharacterSet_CheckedChanged);


			prop = fileType.getProperties().find("Charset");
			cmbCharacterSet = new ComboPropertyEditor();
			// The character set combo defaults to ASCII and stays disabled until chkCharacterSet
			// is checked.
			cmbCharacterSet.setModel(new EnumPropertyEditorModel(prop, File.CharacterSet.ASCII.getID()));
			cmbCharacterSet.Name = "cmbCharacterSet";
			cmbCharacterSet.Enabled = false;

			lblEncoding = new System.Windows.Forms.Label();
			lblEncoding.Name = "lblEncoding";
			lblEncoding.Text = Res.getActionInfo(ResIDs.CHECKOUT_FILE_ENCODING_LABEL).getText();
			lblEncoding.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			cmbEncoding = new EncodingChooser();
			cmbEncoding.setEncodings(com.tormelin.util.Encoding.getSupportedEncodings());
			cmbEncoding.setSelectedEncoding(com.tormelin.util.Encoding.getDefaultTormeLinEncoding());
			cmbEncoding.Name = "cmbEncoding";

			FormLayoutControl ctrl = new FormLayoutControl();
			ctrl.Controls.Add(chkPerformEOL);
			ctrl.Controls.Add(cmbEOLCharacter);
			ctrl.Controls.Add(chkCharacterSet);
			ctrl.Controls.Add(cmbCharacterSet);
			ctrl.Controls.Add(lblEncoding);
			ctrl.Controls.Add(cmbEncoding);
			ctrl.Size = new System.Drawing.Size(425, 105);

			String constraints =
				"chkPerformEOL.top=form.top,chkPerformEOL.left=form.left,"+
				"cmbEOLCharacter.top=chkPerformEOL.top,cmbEOLCharacter.left=chkPerformEOL.right+6,"+
				"chkCharacterSet.top=chkPerformEOL.bottom+12,chkCharacterSet.left=form.left,"+
				"cmbCharacterSet.top=chkCharacterSet.top,cmbCharacterSet.left=chkCharacterSet.right+6,"+
				"lblEncoding.top=chkCharacterSet.bottom+12,lblEncoding.left=form.left,"+
				"cmbEncoding.top=lblEncoding.top,cmbEncoding.left=lblEncoding.right+6";

			ctrl.setConstraints(constraints);

			String tabOrder = "chkPerformEOL, cmbEOLCharacter, "+
				"chkCharacterSet, cmbCharacterSet, "+ 
				"cmbEncoding";
				
			TabOrder.setTabOrder(tabOrder, ctrl);

			advancedDialog = new OkCancelDialog(Res.getString(ResIDs.ADVANCED_OPTIONS_DIALOG_TITLE));
			advancedDialog.addCenterControl(ctrl);
		}

		#endregion

		/*
		 * Section: Private methods
		 */

		private void initLabelInfo()
		{	
			m_nonFrozenRevisionLabels = FileUtils.getNonFrozenRevisionLabels(m_view);
			
			// Slot 0 is the blank entry, so label i sits at combo index i+1. For example, with 2
			// labels the combo holds 3 items.
			String[] names = new String[m_nonFrozenRevisionLabels.Length + 1];

			//Add a blank as first element to allow users the option
			//of not choosing a label for any particular revision
			//
			names[0] = EMPTY_STRING;
			cmbRevision.Items.Add(names[0]);

			for (int i = 0; i < m_nonFrozenRevisionLabels.Length; i++)
			{	
				names[i + 1] = m_nonFrozenRevisionLabels[i].getName();
				cmbRevision.Items.Add(names[i + 1]);
			}
		}

		//<summary>
		//Checks that the current selections are valid for when this user 
		//clicks on ok.
		//
		//@return whether the input is valid.
		//</summary>
		public virtual bool isValidInput()
		{
			if (m_requiresComment)
			{
				String desc = getDescription();
				// A null description is accepted here, because it means the user will be asked for
				// one later; only an explicit empty string fails the check.
				if (desc != null && desc.Length == 0)
				{
					m_handler.handleMessage(
						null, 
						Res.getString(ResIDs.CHECKIN_CONTEXT_REASON_REQUIRED_WARNING_MSG),
						null, 0, 0, 0);
					return false;
				}
			}
			
			Item item = getProcessItem();
			// The process item is verified only when rules are required or linking is requested.
			if (m_processRules || getLinkProcessItem())
				if (!FileUtils.verifyProcessItem(item, m_view.getProject(), getLinkProcessItem(), m_processRules, m_handler))
					return false;

			// SelectedItem is null when the user typed a name instead of picking one, so the typed
			// text is used and a revision label is created for that new name.
			Object selObj = cmbRevision.SelectedItem;
			if(selObj == null) selObj = cmbRevision.Text;

			//create revision label if new name entered in the combo box
			//
			if(selObj != null && !selObj.ToString().Equals(EMPTY_STRING))
				m_revisionLabel = FileUtils.createRevisionLabel(selObj.ToString(), m_view);
		
			return true;
		}

		//<summary>
		//Gets whether the disabled property on the requirement is true or false
		//
		//@param item the process rule
		//@return whether the process rule should be read-only.
		//</summary>
		private bool isRequirementDisabled(Item item)
		{
			int val = item.getIntegerValue(item.getType().getProperties().find(REQ_DISABLED));
			// The item counts as disabled only when the value is exactly 1.
			return val == 1 ? true : false;
		}

		private void advancedBtn_Click(object sender, System.EventArgs e)
		{
			// The EOL checkbox lives in the advanced dialog, so it is restored if the dialog is
			// cancelled. The character set and encoding choices are not restored.
			bool oldConvertEOL = chkPerformEOL.Checked;

			advancedDialog.ShowDialog(this);
			if (!advancedDialog.getIsOK())
				chkPerformEOL.Checked = oldConvertEOL;
		}

		private void chkPrompt_CheckedChanged(object sender, System.EventArgs e)
		{
			bool cNot = true;
			// This XOR with true negates the flag, so the description box is enabled only while
			// prompting is off.
			txtDesc.Enabled = chkPrompt.Checked ^ cNot;
		}

		private void chkPerformEOL_CheckedChanged(object sender, System.EventArgs e)
		{
			cmbEOLCharacter.Enabled = chkPerformEOL.Checked;
		}

		private void chkCharacterSet_CheckedChanged(object sender, System.EventArgs e)
		{
			cmbCharacterSet.Enabled = chkCharacterSet.Checked;
		}

		private void chkLinkAndPin_CheckedChanged(object sender, System.EventArgs e)
		{
			bool cEnable = chkLinkAndPin.Checked;
			selectProcessBtn.Enabled = cEnable;
			// A disabled requirement keeps the finish and editor options off. Clearing the checks
			// stops a hidden or disabled choice from still being reported by the getters.
			chkFinish.Enabled = cEnable && !m_processRO && getProcessItem() != null;
			if (!chkFinish.Enabled) chkFinish.Checked = false;
			chkShowEditor.Enabled = cEnable && !m_processRO && getProcessItem() != null;
			if (!chkShowEditor.Enabled) chkShowEditor.Checked = false;
		}

		private void selectProcessBtn_Click(object sender, System.EventArgs e)
		{
			ProcessItemComponent pic = new ProcessItemComponent();

			// We cannot link the process items since we don't know yet what to.
			//
			pic.setAllowLinkItems(false);
			pic.setProject(m_project);
			pic.setItems(m_items);
			
			OkCancelDialog dialog = new OkCancelDialog(Res.getString(ResIDs.SELECT_PROCESS_ITEM_TITLE));
			dialog.addCenterControl(pic);
			dialog.setInputValidator(pic);
			
			dialog.ShowDialog(this);
			if (dialog.getIsOK())
				try {
					Item item = pic.getProcessItem();
					// The chosen item is stored through ProcessItem before the panel updates. If
					// that call throws, m_processItem and the display keep their earlier values.
					ProcessItem.setProcessItem(item, m_view);
					m_processItem = item;
					m_processRO = (item != null) && (item.getType() is Requirement.Type) && isRequirementDisabled(item);
					txtProcess.Text = ProcessItem.getProcessItemDisplay(m_processItem, m_view);
					m_processToolTip.SetToolTip(
						txtProcess, ProcessItem.getFullProcessToolTip(m_processItem, false));
					// As in the link checkbox handler, a disabled requirement keeps the finish and
					// editor options off.
					chkFinish.Enabled = chkLinkAndPin.Checked && !m_processRO && getProcessItem() != null;
					if (!chkFinish.Enabled) chkFinish.Checked = false;
					chkShowEditor.Enabled = chkLinkAndPin.Checked && !m_processRO && getProcessItem() != null;
					if (!chkShowEditor.Enabled) chkShowEditor.Checked = false;
				}
				catch (Exception t) {
					m_handler.handleError(null, null, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(t), null, null, 0, 0, 1);
				}
			// The dialog is disposed whether the user pressed OK or cancelled.
			dialog.Dispose();
		}
	}
}
