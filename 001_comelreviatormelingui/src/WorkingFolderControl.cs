/*
 * Lets the user choose between a default path fragment and, optionally, an absolute alternate
 * path, with an optional read-only field showing the resulting complete path. setFolder loads the
 * values, and radio and text changes keep enablement and the complete path in step. isValidInput
 * checks the choice and, if setModelForUpdate was called beforehand, applies it to the view's
 * workstation settings. The alternate and complete controls are always created but are added to
 * the group only when asked for, so code that reads them checks the include flags.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// Edits the working folder of a folder or view: the default path fragment, or an alternate
	/// path that replaces it on this workstation. With a ViewModel set, valid input is applied to
	/// the view through the model.
	/// </summary>
	public class WorkingFolderControl : System.Windows.Forms.UserControl, IWorkingFolderPanel
	{
		private const String EMPTY = "";

		/// <summary>
		/// Fixed at construction; together with m_includeAlternate it decides which rows
		/// InitializeComponent builds.
		/// </summary>
		private bool m_includeComp;
		private bool m_includeAlternate;
		/// <summary>
		/// Cleared by enableChildren(false), which disables the whole default row.
		/// </summary>
		private bool m_enableDefault = true;
		private com.tormelin.Folder m_folder;
		private ViewModel m_model;
		private ErrorHandlerImpl m_handler;

		private System.Windows.Forms.GroupBox m_group;
		private System.Windows.Forms.RadioButton m_defaultRadio;
		private System.Windows.Forms.TextBox m_default;
		private System.Windows.Forms.Button m_browseDefault;
		private System.Windows.Forms.RadioButton m_alternateRadio;
		private System.Windows.Forms.TextBox m_alternate;
		private System.Windows.Forms.Button m_browseAlternate;
		private System.Windows.Forms.Label m_completeLabel;
		private System.Windows.Forms.TextBox m_complete;

		/// <summary>
		/// includeComp adds the read-only complete path of the folder; includeAlternate adds the
		/// alternate path choice.
		/// </summary>
		public WorkingFolderControl(bool includeComp, bool includeAlternate) : base()
		{
			m_handler = new ErrorHandlerImpl(this);
			m_includeComp = includeComp;
			m_includeAlternate = includeAlternate;
			InitializeComponent();
			// Must follow InitializeComponent so the alternate row starts disabled while the
			// default radio is checked.
			updateEnablement();
		}

		/// <summary>
		/// Rows are stacked 28 pixels apart from y = 20, and the height is the final y plus 6. With
		/// both optional rows y ends at 104, giving a height of 110; with neither it ends at 48,
		/// giving 54.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_group = new System.Windows.Forms.GroupBox();
			this.m_defaultRadio = new System.Windows.Forms.RadioButton();
			this.m_default = new System.Windows.Forms.TextBox();
			this.m_browseDefault = new System.Windows.Forms.Button();
			this.m_alternateRadio = new System.Windows.Forms.RadioButton();
			this.m_alternate = new System.Windows.Forms.TextBox();
			this.m_browseAlternate = new System.Windows.Forms.Button();
			this.m_completeLabel = new System.Windows.Forms.Label();
			this.m_complete = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			this.m_group.SuspendLayout();
			AnchorStyles across = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			AnchorStyles right = AnchorStyles.Top | AnchorStyles.Right;
			int y = 20;
			// 
			// m_defaultRadio, m_default, m_browseDefault
			// 
			this.m_defaultRadio.Name = "m_defaultRadio";
			this.m_defaultRadio.Text = Res.getActionInfo(ResIDs.WORKING_FOLDER_DEFAULT_RADIO_ACTION).getText();
			this.m_defaultRadio.Location = new Point(8, y);
			this.m_defaultRadio.Size = new Size(110, 20);
			this.m_defaultRadio.Checked = true;
			this.m_defaultRadio.CheckedChanged += new EventHandler(this.radio_Changed);
			this.m_default.Name = "m_default";
			this.m_default.Location = new Point(120, y);
			this.m_default.Size = new Size(184, 20);
			this.m_default.Anchor = across;
			this.m_default.TextChanged += new EventHandler(this.path_Changed);
			this.m_browseDefault.Name = "m_browseDefault";
			this.m_browseDefault.Text = Res.getActionInfo(ResIDs.WORKING_FOLDER_BROWSE_DEFAULT_BUTTON_ACTION).getText();
			this.m_browseDefault.Location = new Point(310, y - 1);
			this.m_browseDefault.Size = new Size(80, 22);
			this.m_browseDefault.Anchor = right;
			this.m_browseDefault.Click += new EventHandler(this.browse_Click);
			this.m_group.Controls.AddRange(new Control[] { m_defaultRadio, m_default, m_browseDefault });
			y += 28;
			// 
			// m_alternateRadio, m_alternate, m_browseAlternate
			// 
			if (m_includeAlternate)
			{
				this.m_alternateRadio.Name = "m_alternateRadio";
				this.m_alternateRadio.Text = Res.getActionInfo(ResIDs.WORKING_FOLDER_ALTERNATE_RADIO_ACTION).getText();
				this.m_alternateRadio.Location = new Point(8, y);
				this.m_alternateRadio.Size = new Size(110, 20);
				this.m_alternateRadio.CheckedChanged += new EventHandler(this.radio_Changed);
				this.m_alternate.Name = "m_alternate";
				this.m_alternate.Location = new Point(120, y);
				this.m_alternate.Size = new Size(184, 20);
				this.m_alternate.Anchor = across;
				this.m_alternate.TextChanged += new EventHandler(this.path_Changed);
				this.m_browseAlternate.Name = "m_browseAlternate";
				this.m_browseAlternate.Text = Res.getActionInfo(ResIDs.WORKING_FOLDER_BROWSE_ALTERNATE_BUTTON_ACTION).getText();
				this.m_browseAlternate.Location = new Point(310, y - 1);
				this.m_browseAlternate.Size = new Size(80, 22);
				this.m_browseAlternate.Anchor = right;
				this.m_browseAlternate.Click += new EventHandler(this.browse_Click);
				this.m_group.Controls.AddRange(new Control[] { m_alternateRadio, m_alternate, m_browseAlternate });
				y += 28;
			}
			// 
			// m_completeLabel, m_complete
			// 
			if (m_includeComp)
			{
				this.m_completeLabel.Name = "m_completeLabel";
				this.m_completeLabel.Text = Res.getActionInfo(ResIDs.WORKING_FOLDER_COMPLETE_PATH_LABEL_ACTION).getText();
				this.m_completeLabel.Location = new Point(8, y + 3);
				this.m_completeLabel.Size = new Size(110, 16);
				this.m_complete.Name = "m_complete";
				this.m_complete.ReadOnly = true;
				this.m_complete.Location = new Point(120, y);
				this.m_complete.Size = new Size(270, 20);
				this.m_complete.Anchor = across;
				this.m_group.Controls.AddRange(new Control[] { m_completeLabel, m_complete });
				y += 28;
			}
			// 
			// m_group
			// 
			this.m_group.Name = "m_group";
			this.m_group.Text = Res.getString(ResIDs.WORKING_FOLDER_TITLE_BORDER);
			this.m_group.Dock = DockStyle.Fill;
			// 
			// WorkingFolderControl
			// 
			this.Controls.Add(this.m_group);
			this.Name = "WorkingFolderControl";
			this.Size = new Size(400, y + 6);
			this.m_group.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Shows the folder's default path fragment and, when it has one, its alternate path.
		/// </summary>
		public virtual void setFolder(com.tormelin.Folder folder)
		{
			m_folder = folder;
			String def = (folder != null) ? folder.getDefaultPathFragment() : null;
			// A null folder or a missing fragment shows as empty text.
			m_default.Text = (def != null) ? def : EMPTY;
			String alt = (folder != null) ? folder.getAlternatePathFragment() : null;
			m_alternate.Text = (alt != null) ? alt : EMPTY;
			// Checking a radio fires radio_Changed, but no event fires when the default radio was
			// already checked.
			if (m_includeAlternate && alt != null)
				m_alternateRadio.Checked = true;
			else
				m_defaultRadio.Checked = true;
			// Still needed for the case above, where no radio event refreshes the complete path.
			updateCompletePath();
		}

		public virtual void setModelForUpdate(ViewModel model)
		{
			m_model = model;
		}

		public virtual bool isAlternateSelected()
		{
			// Without the alternate row, the alternate choice never counts, whatever its radio
			// holds.
			return m_includeAlternate && m_alternateRadio.Checked;
		}

		public virtual String getAlternate()
		{
			return m_alternate.Text.Trim();
		}

		public virtual String getDefaultPath()
		{
			return m_default.Text.Trim();
		}

		public virtual void enableChildren(bool enableDefault)
		{
			m_enableDefault = enableDefault;
			updateEnablement();
		}

		/// <summary>
		/// The chosen path must not be blank and an alternate path must be absolute. With a model
		/// set, the values are then applied to its view; a failure there is shown and refused.
		/// </summary>
		public virtual bool isValidInput()
		{
			if (isAlternateSelected())
			{
				if (getAlternate().Equals(EMPTY))
				{
					UserInput.showWarning(m_handler, Res.getString(ResIDs.WORKING_FOLDER_WARNING_MESSAGE));
					m_alternate.Focus();
					return false;
				}
				// For example, "C:\work" passes on Windows, but "work\src" is refused.
				if (!new java.io.File(getAlternate()).isAbsolute())
				{
					UserInput.showWarning(m_handler, Res.getString(ResIDs.WORKING_FOLDER_ABS_PATH_WARNING_MESSAGE));
					m_alternate.Focus();
					return false;
				}
			}
			else if (getDefaultPath().Equals(EMPTY))
			{
				UserInput.showWarning(m_handler, Res.getString(ResIDs.WORKING_FOLDER_WARNING_MESSAGE));
				m_default.Focus();
				return false;
			}
			// Reached only after the field checks pass. A failure from the model is reported
			// through the handler and keeps the input invalid.
			if (m_model != null)
			{
				try
				{
					m_model.updateViewWorkstation(null, isAlternateSelected(), getAlternate(), getDefaultPath(), true);
				}
				catch (System.Exception e)
				{
					UserInput.showError(m_handler, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e));
					return false;
				}
			}
			return true;
		}

		private void updateEnablement()
		{
			bool alternate = isAlternateSelected();
			m_defaultRadio.Enabled = m_enableDefault;
			// The alternate controls follow only the radio, not m_enableDefault.
			m_default.Enabled = m_enableDefault && !alternate;
			m_browseDefault.Enabled = m_enableDefault && !alternate;
			m_alternate.Enabled = alternate;
			m_browseAlternate.Enabled = alternate;
		}

		/// <summary>
		/// The complete path is the parent folder's path joined with the default fragment, or the
		/// alternate path when that is chosen.
		/// </summary>
		private void updateCompletePath()
		{
			if (!m_includeComp)
				return;
			if (isAlternateSelected())
				m_complete.Text = getAlternate();
			else if (m_folder != null && m_folder.getParentFolder() != null)
				m_complete.Text = new java.io.File(m_folder.getParentFolder().getPath(), getDefaultPath()).getPath();
			else
				m_complete.Text = getDefaultPath();
		}

		private void radio_Changed(System.Object sender, System.EventArgs e)
		{
			updateEnablement();
			updateCompletePath();
		}

		private void path_Changed(System.Object sender, System.EventArgs e)
		{
			updateCompletePath();
		}

		private void browse_Click(System.Object sender, System.EventArgs e)
		{
			// Both browse buttons share this handler; the sender decides which text box is filled.
			TextBox target = (sender == m_browseAlternate) ? m_alternate : m_default;
			FolderBrowserDialog folderDlg = new FolderBrowserDialog();
			// Starts the dialog in the current path only when the box is not empty.
			if (target.Text.Length > 0)
				folderDlg.SelectedPath = target.Text;
			// A cancelled dialog leaves the text unchanged.
			if (folderDlg.ShowDialog(this).Equals(DialogResult.OK))
				target.Text = folderDlg.SelectedPath;
			folderDlg.Dispose();
		}
	}
}
