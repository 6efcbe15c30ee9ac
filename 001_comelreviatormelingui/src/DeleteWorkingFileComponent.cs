/*
 * Shows a deletion message for a view member and, when the model allows it, a check box asking
 * whether the working file should also be deleted. The constructor builds the controls and takes
 * the box's label and the message text from DeleteWorkingResourcePrompt. It then picks one of two
 * layouts depending on whether the box is shown. getDeleteWorkingFile reports the user's choice.
 */
namespace com.elrevia.tormelin.gui
{
	using System;
	using Resources = System.Resources.ResourceManager;

	public class DeleteWorkingFileComponent : FormLayoutControl
	{
		/// <summary>Displays the current option for whether the file should be deleted </summary>
		private System.Windows.Forms.CheckBox deleteWorkingFile;

		/// <summary>Displays the message to the used about the deletion</summary>
		private TextArea m_textBox;

		/// <summary>Required designer variable.</summary>
		private System.ComponentModel.Container components = null;

		private com.tormelin.ViewMember m_item;
		private bool m_localOnly = false;
		private com.elrevia.tormelin.gui.model.DeleteWorkingResourcePrompt m_model = new com.elrevia.tormelin.gui.model.DeleteWorkingResourcePrompt();

		public DeleteWorkingFileComponent(com.tormelin.ViewMember item, bool deleteLocalOnly) : base()
		{
			DeleteWorkingFileComponent enclosingInstance = this;
			m_item = item;
			m_localOnly = deleteLocalOnly;
			// The controls must exist before the lines below configure them.
			enclosingInstance.InitializeComponent();
			
			// set up 
			ButtonFactory.configureButton(deleteWorkingFile, m_model.getConfirmationActionInfo(m_item));
			deleteWorkingFile.Checked = false;
			
			System.String msg = m_model.getConfirmationMessage(m_item, m_localOnly);
			m_textBox.setAlwaysWrap(true);
			m_textBox.Text = msg;
			
			// The box is hidden for local-only deletes or when the model declines to offer it.
			if (!m_model.showDeleteLocalConfirmation(m_item) || m_localOnly == true)
				enclosingInstance.deleteWorkingFile.Visible = false;
			else
				enclosingInstance.deleteWorkingFile.Visible = true;
			
			if (enclosingInstance.deleteWorkingFile.Visible == false)
			{
				// With the box hidden, the text fills the panel inside 6-pixel margins, and the
				// box is pinned to zero size at the top-left corner.
				setConstraints("m_textBox.top=form.top+6,m_textBox.left=form.left+6,m_textBox.right=form.right-6,m_textBox.bottom=form.bottom-6,deleteWorkingFile.top=form.top,deleteWorkingFile.bottom=form.top,deleteWorkingFile.left=form.left,deleteWorkingFile.right=form.left");
				TabOrder.setTabOrder("m_textBox, deleteWorkingFile", this);
			}
			else
			{
				// With the box shown, it sits at the bottom-left and the text ends at the box's
				// top edge.
				setConstraints("deleteWorkingFile.left=form.left+6,deleteWorkingFile.bottom=form.bottom-6,m_textBox.top=form.top+6,m_textBox.left=form.left+6,m_textBox.right=form.right-6,m_textBox.bottom=deleteWorkingFile.top");
				TabOrder.setTabOrder("m_textBox, deleteWorkingFile", this);
			}
		}

		/// <summary>
		/// Height is the check box's preferred height, if a box is given, plus the text's preferred
		/// height, plus 12 for the top and bottom margins. A 24-pixel box and 40-pixel text give
		/// 76. Width stays at the panel's current width.
		/// </summary>
		private System.Drawing.Size guessSize(System.Windows.Forms.Control checkBox)
		{
			DeleteWorkingFileComponent enclosingInstance = this;
			int lGuessWidth = enclosingInstance.Width;
			System.Drawing.Size textBoxPrefSize = m_textBox.getPreferredSize();
			int lGuessHeight = 0;
			if (checkBox != null)
				lGuessHeight = UIUtils.getPreferredSize(checkBox).Height;
			lGuessHeight += (textBoxPrefSize.Height + 12);
			return new System.Drawing.Size(lGuessWidth, lGuessHeight);
		}

		/// <summary>
		/// Starts false, and while the box is hidden the user cannot change it.
		/// </summary>
		public virtual bool getDeleteWorkingFile()
		{
			return deleteWorkingFile.Checked;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0x4)]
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

		private void  InitializeComponent()
		{
			DeleteWorkingFileComponent enclosingInstance = this;
			this.deleteWorkingFile = new System.Windows.Forms.CheckBox();
			this.m_textBox = new TextArea();
			enclosingInstance.SuspendLayout();
			// 
			// deleteWorkingFile
			// 
			this.deleteWorkingFile.Location = new System.Drawing.Point(8, 8);
			this.deleteWorkingFile.Name = "deleteWorkingFile";
			this.deleteWorkingFile.Size = new System.Drawing.Size(152, 24);
			this.deleteWorkingFile.TabIndex = 0;
			// m_textBox
			m_textBox.AutoSize = false;
			m_textBox.BackColor = System.Drawing.SystemColors.Control;
			m_textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			m_textBox.Location = new System.Drawing.Point(0, 0);
			m_textBox.Name = "m_textBox";
			m_textBox.Size = new System.Drawing.Size(100, 225);
			m_textBox.TabIndex = 1;
			m_textBox.BackColor = this.BackColor;
			// 
			// DeleteWorkingFileComponent
			// 
			enclosingInstance.Controls.Add(this.deleteWorkingFile);
			enclosingInstance.Controls.Add(this.m_textBox);
			enclosingInstance.Name = "DeleteWorkingFileComponent";
			enclosingInstance.Size = new System.Drawing.Size(192, 64);
			enclosingInstance.ResumeLayout(false);
		}
	}
}
