using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// Summary description for CommentComponent.
	/// </summary>
	public class CommentComponent : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Fills the whole control as a multi-line box that scrolls both ways, so hosts size the
		/// comment area by sizing this control.
		/// </summary>
		private TormeLinRichTextBox m_text;

		private System.ComponentModel.Container components = null;

		public CommentComponent()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
    public virtual System.String getText() {
      return m_text.get_Text();
    }

    /// <summary>
    /// Replaces whatever the user has typed.
    /// </summary>
    public virtual void setText(System.String text) {
      ((System.Windows.Forms.RichTextBox)m_text).Text=text;
    }

    /// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_text = new TormeLinRichTextBox();
			this.SuspendLayout();
			//
			// m_text
			//
			this.m_text.Dock = DockStyle.Fill;
			this.m_text.Location = new System.Drawing.Point(0, 0);
			this.m_text.set_Multiline(true);
			this.m_text.Name = "m_text";
			this.m_text.ScrollBars = RichTextBoxScrollBars.Both;
			this.m_text.Size = new System.Drawing.Size(312, 152);
			this.m_text.TabIndex = 0;
			((System.Windows.Forms.RichTextBox)this.m_text).Text = "";
			//
			// CommentComponent
			//
			this.Controls.Add(m_text);
			this.Name = "CommentComponent";
			this.Size = new System.Drawing.Size(312, 152);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
