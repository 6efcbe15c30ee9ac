/*
 * Builds the body of a copy-item prompt: a wrapped message naming the item and a checkbox asking
 * whether to create a link. When the item's server does not support traces, the checkbox is hidden
 * and collapsed so the message fills the control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// Summary description for CopyItemComponent.
	/// </summary>
	public class CopyItemComponent : com.elrevia.tormelin.gui.FormLayoutControl
	{
		private System.Windows.Forms.CheckBox m_linkItems;
		private TextArea m_textBox;

		private com.tormelin.Item m_item;

		private System.ComponentModel.Container components = null;

		public CopyItemComponent(com.tormelin.Item item, bool external)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			m_item = item;

			// The external flag selects which resource text the checkbox gets; the checkbox starts
			// checked.
			ButtonFactory.configureButton(m_linkItems,
				Res.getActionInfo(external ? ResIDs.CREATE_EXTERNAL_LINK_CHECKBOX : ResIDs.CREATE_LINK_CHECKBOX));

			m_linkItems.Checked = true;

			System.String source = ResIDs.COPY_ITEM_FORMAT;
			System.String replaced;
			System.String[] temp_object_array;
			temp_object_array = new System.String[1];
			temp_object_array[0]= com.elrevia.tormelin.gui.model.SDKDisplayNames.getItemPrimaryDisplay(m_item);
			// COPY_ITEM_FORMAT is filled with the item's primary display name as its only
			// argument.
			replaced = Res.formatKey(source, temp_object_array);

		    m_textBox.setAlwaysWrap(true);
			m_textBox.Text = replaced;
			if (!com.elrevia.tormelin.gui.model.LinkSupport.supportsTraces(((com.tormelin.TypedResource)m_item).getServer()))
			{
				m_linkItems.Visible = false;
				// Pins all edges of the checkbox to the form's top-left corner, giving it no area,
				// while the text takes the whole control less 6-pixel margins. The checkbox stays
				// Checked, so getLinkSelection still returns true.
				setConstraints("m_textBox.top=form.top+6,m_textBox.left=form.left+6,"
					+"m_textBox.right=form.right-6,m_textBox.bottom=form.bottom-6,"
					+"m_linkItems.top=form.top,m_linkItems.bottom=form.top,"
					+"m_linkItems.left=form.left,m_linkItems.right=form.left");
				TabOrder.setTabOrder("m_textBox, m_linkItems", this);
			}
			else
			{
				m_linkItems.Visible=true;
				// The checkbox sits on the bottom-left margin, and the text ends at the checkbox's
				// top.
				setConstraints("m_linkItems.left=form.left+6,"
					+"m_linkItems.bottom=form.bottom-6,"
					+"m_textBox.top=form.top+6,m_textBox.left=form.left+6,"
					+"m_textBox.right=form.right-6,m_textBox.bottom=m_linkItems.top");
				TabOrder.setTabOrder("m_textBox, m_linkItems", this);
			}
		}

		private System.Drawing.Size guessSize(Control checkBox)
		{
			int width = this.Width;
			System.Drawing.Size textPref = m_textBox.getPreferredSize();
			int checkBoxHeight = 0;
			if (checkBox != null)
				checkBoxHeight = UIUtils.getPreferredSize((System.Windows.Forms.Control) checkBox).Height;
			// Height is the text's preferred height plus the checkbox's preferred height plus 12
			// pixels of margin; a 40-pixel text and a 24-pixel checkbox give 76. A null checkbox
			// adds nothing.
			return new System.Drawing.Size(width, textPref.Height + checkBoxHeight + 12);
		}

		public virtual bool getLinkSelection()
		{
			return m_linkItems.Checked;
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
		private void InitializeComponent()
		{
			this.m_linkItems = new System.Windows.Forms.CheckBox();
			this.m_textBox = new TextArea();
			this.SuspendLayout();
			//
			// m_linkItems
			//
			this.m_linkItems.Location = new System.Drawing.Point(8, 8);
			this.m_linkItems.Name = "m_linkItems";
			this.m_linkItems.Size = new System.Drawing.Size(152, 24);
			this.m_linkItems.TabIndex = 0;
			//
			// m_textBox
			//
			this.m_textBox.AutoSize = false;
			this.m_textBox.BackColor = System.Drawing.SystemColors.Control;
			this.m_textBox.BorderStyle = BorderStyle.None;
			this.m_textBox.Location = new System.Drawing.Point(0, 0);
			this.m_textBox.Name = "m_textBox";
			this.m_textBox.Size = new System.Drawing.Size(100, 225);
			this.m_textBox.TabIndex = 1;
			this.m_textBox.BackColor = this.BackColor;
			//
			// CopyItemComponent
			//
			this.Controls.Add(m_linkItems);
			this.Controls.Add(m_textBox);
			this.Name = "CopyItemComponent";
			this.Size = new System.Drawing.Size(192, 64);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
