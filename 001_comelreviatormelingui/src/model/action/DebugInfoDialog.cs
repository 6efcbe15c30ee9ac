/*
 * Shows an exception's full text in a modal, read-only text box; showException builds the dialog,
 * shows it modally and then disposes of it.
 */
using System;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Shows an exception with its full details (type, message, stack trace and inner exceptions)
	/// in a read-only text box the user can select and copy from.
	/// </summary>
	public class DebugInfoDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox m_details;
		private System.Windows.Forms.Button m_closeBtn;

		public DebugInfoDialog(Exception e)
		{
			InitializeComponent();
			this.Text = com.elrevia.tormelin.gui.view.ApplicationName.getName();
			// Line breaks are first made LF and then CRLF, so "a\r\nb\nc" becomes "a\r\nb\r\nc"
			// and every line shows apart in the multiline box; a null exception gives empty text.
			m_details.Text = (e == null) ? "" : e.ToString().Replace("\r\n", "\n").Replace("\n", "\r\n");
			m_details.Select(0, 0);
		}

		/// <summary>
		/// Shows the details of the exception in a modal dialog.
		/// </summary>
		public static void showException(Exception e)
		{
			DebugInfoDialog dlg = new DebugInfoDialog(e);
			try
			{
				dlg.ShowDialog();
			}
			finally
			{
				// A form shown with ShowDialog is not disposed when it closes, so it is disposed
				// here, even if showing it throws.
				dlg.Dispose();
			}
		}

		private void InitializeComponent()
		{
			m_details = new System.Windows.Forms.TextBox();
			m_closeBtn = new System.Windows.Forms.Button();
			Panel buttons = new Panel();
			this.SuspendLayout();

			m_details.Multiline = true;
			m_details.ReadOnly = true;
			m_details.WordWrap = false;
			m_details.ScrollBars = ScrollBars.Both;
			m_details.Dock = DockStyle.Fill;
			m_details.Name = "m_details";

			m_closeBtn.Text = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.CLOSE_BUTTON_ACTION).getText();
			m_closeBtn.DialogResult = DialogResult.OK;
			m_closeBtn.Size = new System.Drawing.Size(75, 23);
			m_closeBtn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			m_closeBtn.Location = new System.Drawing.Point(buttons.Width - 81, 6);
			m_closeBtn.Name = "m_closeBtn";

			buttons.Dock = DockStyle.Bottom;
			buttons.Height = 35;
			buttons.Controls.Add(m_closeBtn);

			this.Controls.Add(m_details);
			this.Controls.Add(buttons);
			this.AcceptButton = m_closeBtn;
			this.CancelButton = m_closeBtn;
			this.ClientSize = new System.Drawing.Size(560, 360);
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
