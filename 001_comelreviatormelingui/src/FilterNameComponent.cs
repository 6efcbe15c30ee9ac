using System.Drawing;
using System.ComponentModel;

namespace com.elrevia.tormelin.gui
{
	/// <summary>Title bar label for the filter components.
	/// </summary>
	public class FilterNameComponent : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label nameLbl;
		private TormeLinRichTextBox filterName;
		private System.Windows.Forms.CheckBox publicCheckBox;

		private string m_setName;
		private System.ComponentModel.Container components;

		/// <summary>Builds a title bar for the filter dialog
		/// </summary>
		public FilterNameComponent()
		{
			// Both fields start null; components stays null, so Dispose never has a container to
			// release.
			m_setName = null;
			components = null;

			InitializeComponent();

			FormLayoutEngine.layoutControl(this, "nameLbl.top=form.top+6,nameLbl.left=form.left+6,nameLbl.right=form." + "right-6,filterName.top=nameLbl.bottom+6,filterName.left=form.left+6," + "filterName.right=form.right-6,publicCheckBox.top=filterName.bottom+6," + "publicCheckBox.left=form.left+6,publicCheckBox.right=form.right-6,");

			// Tab order runs label, name field, then the public check box, by control name.
			TabOrder.setTabOrder("nameLbl, filterName, publicCheckBox", this);
		}

		/// <summary>Clean up any resources being used.
		/// </summary>

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>Sets up the GUI for the filter action dialog.
		/// </summary>
		private void InitializeComponent()
		{
			nameLbl = new System.Windows.Forms.Label();
			filterName = new TormeLinRichTextBox();
			publicCheckBox = new System.Windows.Forms.CheckBox();

			this.SuspendLayout();

			nameLbl.Location = new System.Drawing.Point(8, 16);
			nameLbl.Name = "nameLbl";
			nameLbl.Size = new System.Drawing.Size(120, 16);
			nameLbl.TabIndex = 0;
			nameLbl.Text = Res.getActionInfo(ResIDs.FILTER_NAME_LABEL_ACTION).getText();

			filterName.Location = new System.Drawing.Point(8, 48);
			filterName.Name = "filterName";
			filterName.Size = new System.Drawing.Size(264, 20);
			filterName.TabIndex = 1;
			((System.Windows.Forms.RichTextBox)filterName).Text = "";

			publicCheckBox.Location = new System.Drawing.Point(16, 88);
			publicCheckBox.Name = "publicCheckBox";
			publicCheckBox.Size = new System.Drawing.Size(88, 16);
			publicCheckBox.TabIndex = 2;
			publicCheckBox.Text = Res.getActionInfo(ResIDs.FILTER_DIALOG_PUBLIC_CHECKBOX_ACTION).getText();

			this.Controls.Add(publicCheckBox);
			this.Controls.Add(filterName);
			this.Controls.Add(nameLbl);

			this.Name = "FilterNameComponent";
			this.Size = new System.Drawing.Size(320, 80);

			this.ResumeLayout(false);
		}

		/// <summary>Sets the name of the component
		/// </summary>
		/// <param name="name">the name</param>
		public virtual void setName(string name)
		{
			((System.Windows.Forms.RichTextBox)filterName).Text = name;
		}

		/// <summary>Returns the text currently in the text field.
		/// </summary>
		public virtual string getName()
		{
			// Returns the text untrimmed, unlike FindComponent.getFindText.
			return filterName.get_Text();
		}

		/// <summary>Sets whether or not the component should be public
		/// </summary>
		/// <param name="pub">true to be public, false otherwise</param>
		public virtual void setPublic(bool pub)
		{
			publicCheckBox.Checked = pub;
		}

		/// <summary>Returns true if the component is public, false otherwise.
		/// </summary>
		public virtual bool isPublic()
		{
			return publicCheckBox.Checked;
		}

		/// <summary>Sends the focus to the filter name text field.
		/// </summary>
		public virtual void focusName()
		{
			// Lets the owning dialog put the caret in the name field, for example after rejecting
			// an empty name.
			filterName.Focus();
		}
	} // end of class FilterNameComponent
} // end of namespace com.elrevia.tormelin.gui
