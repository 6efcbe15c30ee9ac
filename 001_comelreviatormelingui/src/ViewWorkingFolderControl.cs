/*
 * Wizard page for choosing a working folder. The folder box is prefilled from the parent view's
 * root folder path and can be filled from a folder browser dialog. canProceed requires an absolute
 * path and asks for confirmation when the folder does not exist. Unless setReadOnly(true) was
 * called, it then compares the path case-insensitively with the parent folder, which setParentView
 * or setParentFolder must supply first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.view;
using com.elrevia.tormelin.gui;
using com.tormelin;
using Label = System.Windows.Forms.Label;

namespace com.elrevia.tormelin.gui
{
	public class ViewWorkingFolderControl : WizardControl
	{
		private const string INITIALIZE_COMMAND = "initialize";
		private const string WORKING_FOLDER = "Working Folder";
		private const string EMPTY_STRING = "";
		
		/// <summary>
		/// When true, canProceed skips the comparison with the parent folder.
		/// </summary>
		private bool m_isReadOnly = false;
		private com.tormelin.View m_parentView;
		private com.tormelin.Folder m_parentFolder;
		private TormeLinRichTextBox m_folder;
		
		private WizardInitListener m_initListener = null;

		//
		// Constructors
		//

		public ViewWorkingFolderControl() : base()
		{
			InitializeComponent();
			engine.SetEnabled(this, true);
			engine.setConstraints(
				"select.left=form.left+6, select.top=form.top+6, " +
				"label.left=form.left+6, label.top=select.bottom+6, " +
				"m_folder.left=form.left+6, m_folder.top=label.bottom+1, m_folder.right=form.right-6, " +
				"browse.right=form.right-6, browse.top=m_folder.bottom+6");

			TabOrder.setTabOrder(
				"select, label, m_folder, browse", this);
		}

		//
		// InitializeComponent function
		//

		public virtual void InitializeComponent() 
		{
			this.SuspendLayout();

			TextBox select = ButtonFactory.createTextBoxNote(this);
			select.Text = Res.getString(ResIDs.SELECT_WORKING_FOLDER_NOTE);
			select.Name = "select";
			select.BackColor = background;
			
			Label label = new Label();
			{
				ActionInfo info = Res.getActionInfo(ResIDs.VIEW_WORKING_FOLDER_LABEL_ACTION);
				label.Text = info.getText();
			}
			label.Name = "label";
			label.BackColor = background;
			label.Location = new Point(0, 0);
			label.Size = new Size(80, 16);
			
			m_folder = new TormeLinRichTextBox();
			m_folder.Name = "m_folder";
			m_folder.Size = new Size(80, 20);
			
			Button browse = new Button();
			{
				ActionInfo info = Res.getActionInfo(ResIDs.BROWSE_BUTTON_ACTION);
				browse.Text = info.getText();
			}
			browse.Name = "browse";
			browse.Location = new Point(0, 0);
			browse.Size = new Size(80, 20);
			browse.Click +=new EventHandler(browse_Click);
			
			this.Controls.AddRange(new Control[] {
				select,
				label,
				m_folder,
				browse});
			
			this.Size = new Size(500, 350);
			this.ResumeLayout(false);
		}

		//
		// Member functions
		//

		public virtual void setParentView(com.tormelin.View view)
		{
			m_parentView = view;
			m_parentFolder = view.getRootFolder();
			// The box starts out with the root folder's path.
			m_folder.Text = m_parentFolder.getPath();
		}
		
		public virtual void browse_Click(System.Object obj, System.EventArgs args)
		{
			FolderBrowserDialog folderDlg = new FolderBrowserDialog();

			// The dialog opens at the typed path when there is one.
			if(m_folder.Text.Length > 0)
				folderDlg.SelectedPath = m_folder.Text;

			// Cancelling leaves the typed path unchanged.
			if(folderDlg.ShowDialog(this).Equals(DialogResult.OK))
				m_folder.Text = folderDlg.SelectedPath;

			folderDlg.Dispose();
		}
		
		public virtual string getWorkingFolder()
		{
			return m_folder.Text.Trim();
		}

		public virtual void setWorkingPath(string text)
		{
			m_folder.Text = text;
		}

		public virtual void setParentFolder(com.tormelin.Folder fold)
		{
			m_parentFolder = fold;
		}

		public virtual void setReadOnly(bool only)
		{
			m_isReadOnly = only;
		}

		public virtual void setInitializeListener(WizardInitListener listener)
		{
			m_initListener = listener;
		}

		//
		// Virtual methods
		//

		public override void initialize()
		{
			if (this.m_initListener != null)
				this.m_initListener.initialize(this);

			m_folder.Focus();
		}

		public override bool isSelectionEnabled()
		{
			if (m_folder.Text.Trim().Equals(""))
				return false;
			
			return true;
		}

		public override bool canProceed()
		{
			String folder = getWorkingFolder();
			// Creating the File object does not touch the disk; isAbsolute and exists only inspect
			// the path.
			java.io.File tmpFile = new java.io.File(folder);
			if(!tmpFile.isAbsolute())
			{
				UserInput.showWarning(m_handler, Res.getString(ResIDs.WORKING_FOLDER_NOT_ABSOLUTE_ERROR_MSG));
				m_folder.Focus();
				return false;
			}
			if(!tmpFile.exists())
			{
				// Answering no keeps the user on this page. Answering yes continues to the
				// parent-folder check.
				if(!UserInput.yesNoWarn(m_handler, Res.getString(ResIDs.WORKING_FOLDER_NON_EXISTANT_ERROR_MSG)))
				{
					m_folder.Focus();
					return false;
				}
			}

			if(m_isReadOnly)
				return true;

			// Both sides are lowercased, so "C:\Work" equals "c:\work", but "C:\Work\" does not
			// equal "C:\Work".
			String parentDir = m_parentFolder.getPath().ToLower();
			String workingDir = m_folder.Text.Trim().ToLower();
			if(parentDir.Equals(workingDir))
			{
				if(UserInput.yesNoWarn(m_handler, Res.getString(ResIDs.WORKING_FOLDER_SAME_AS_PARENT_VIEW_ERROR_MSG)))
				{
					m_folder.Focus();
					return false;
				}
			}
			return true;
		}
	}
}
