/*
 * Edits a folder's exclude flag and its local exclude spec, and shows the parent folder's
 * effective exclude list for reference. The constructor builds the controls inside a
 * FormLayoutPanel that is registered with setControl. It then checks one of three radio buttons
 * from the folder's ExcludeFlags value. Each radio change updates which fields are editable and
 * reports getFlag to the workflow listener. doUpdateOfValue uses sameValues to detect changes and
 * writes both properties back to a Folder. setControlValue reloads the controls from a folder.
 */
using System;
using System.Drawing;

namespace com.elrevia.tormelin.gui
{

	using Folder = com.tormelin.Folder;
	using ViewMember = com.tormelin.ViewMember;
	using ActionInfo = com.elrevia.tormelin.gui.model.action.ActionInfo;

	/// <summary>
	/// A component to prompt a user to select the exclude settings, as well as
	/// the exclude files in the local and shared project.
	/// </summary>
	public partial class FolderExcludeControl : CustomControl
	{
		/// <summary>
		/// Shown verbatim in the "example" label under the "here" label as a sample exclude pattern
		/// list.
		/// </summary>
		private const string FOLDER_EXCLUDE_EXAMPLE = "*.exe, *.dll*.clw;p*z.doc,*obj*.t?t \"test.*.*\";doc/;Ce*/";
		private const string EMPTY = "";

		// radio buttons
		private System.Windows.Forms.RadioButton m_inherit;
		private System.Windows.Forms.RadioButton m_local;
		private System.Windows.Forms.RadioButton m_exclude;
		private TormeLinRichTextBox m_localList;
		private TormeLinRichTextBox m_inheritList;

		/// <summary>
		/// Labels for the fields added.
		/// </summary>
		private System.Windows.Forms.Label m_localLabel;
		private System.Windows.Forms.Label m_inheritLabel;

		/// <summary>
		/// Text boxes for notes
		/// </summary>
		private System.Windows.Forms.TextBox first;
		private System.Windows.Forms.TextBox second;

		/// <summary>
		/// Group boxes for exclude flags.
		/// </summary>
		private FormLayoutGroup excludeBox;
		private FormLayoutPanel folderControl;

		private Folder m_folder;

		/// <summary>
		/// Constructs the control and performs initialization
		/// </summary>
		public FolderExcludeControl(Folder folder)
		{
			// This must be assigned before InitializeComponent runs, because that method reads
			// ExcludeSpec and the parent folder through m_folder.
			m_folder = folder;
			folderControl = new FormLayoutPanel();
			setControl(folderControl);

			// For a disembodied folder, no child controls are created and folderControl stays
			// empty.
			if (!folder.isDisembodied())
			{
				InitializeComponent();

				excludeBox.setConstraints("m_inherit.left=form.left+6, m_inherit.top=form.top+24, " +
					"m_local.left=m_inherit.right+12, m_local.top=m_inherit.top, " +
					"m_exclude.left=m_local.right+12, m_exclude.top=m_local.top");

				TabOrder.setTabOrder("m_inherit, m_local, m_exclude", excludeBox);

				folderControl.setConstraints(
					"excludeBox.left=form.left, excludeBox.top=form.top, " +
					"excludeBox.right=form.right, " +

					"first.left=form.left, first.top=excludeBox.bottom+12, " +
					"first.right=form.right, " +

					"second.left=form.left, second.top=first.bottom+12, second.right=form.right, " +
					"here.left=form.left, here.top=second.bottom+12, " +
					"example.left=form.left+24, example.top=here.bottom+1, " +

					"m_localLabel.left=form.left, m_localLabel.top=example.bottom+12, " +
					"m_localList.left=form.left, m_localList.top=m_localLabel.bottom+1, " +
					"m_localList.right=form.right, " +

					"m_inheritLabel.left=form.left, m_inheritLabel.top=m_localList.bottom+12, " +
					"m_inheritList.left=form.left, m_inheritList.top=m_inheritLabel.bottom+1, " +
					"m_inheritList.right=form.right");

				// forcing this one because the inherited list is a terminal connection in the layout!
				TabOrder.setTabOrder("excludeBox, first, second, here, example, m_localLabel, m_localList, m_inheritLabel, m_inheritList", folderControl);

				// A flag equal to the INHERIT ID checks m_inherit and the LOCAL ID checks m_local.
				// Any other Integer checks m_exclude. A value that is not an Integer disables all
				// three buttons and leaves them all unchecked.
				object flagvalue = folder.getValue(folder.getType().getProperties().find("ExcludeFlags"));
				bool inheritflagset = false;
				bool localflagset = false;
				bool otherflagset = false;
				if (flagvalue is java.lang.Integer)
				{
					if (((java.lang.Integer)flagvalue).intValue() == Folder.ExcludeFlags.INHERIT.getID())
					{
						inheritflagset = true;
					}
					else if (((java.lang.Integer)flagvalue).intValue() == Folder.ExcludeFlags.LOCAL.getID())
					{
						localflagset = true;
					}
					else
					{
						otherflagset = true;
					}
				}
				else
				{
					m_inherit.Enabled = false;
					m_local.Enabled = false;
					m_exclude.Enabled = false;
				}

				// Each button whose Checked state changes raises radio_Checked, so the label and
				// list editability follow the loaded flag.
				m_inherit.Checked = inheritflagset;
				m_local.Checked = localflagset;
				m_exclude.Checked = otherflagset;
			}
		}

		/// <summary>
		/// Initializes the GUI layout.
		/// </summary>
		public virtual void InitializeComponent()
		{
			this.excludeBox = new FormLayoutGroup();
			this.excludeBox.SuspendLayout();
			this.folderControl.SuspendLayout();

			this.m_inherit = new System.Windows.Forms.RadioButton();

			ActionInfo action = Res.getActionInfo(ResIDs.FOLDER_EXCLUDE_INHERIT_RADIO_ACTION);
			this.m_inherit.Text = action.getText();
			this.m_inherit.Name = "m_inherit";
			this.m_inherit.Location = new System.Drawing.Point(0, 0);
			this.m_inherit.Size = new System.Drawing.Size(80, 16);
			this.m_inherit.CheckedChanged +=
				new System.EventHandler(radio_Checked);

			this.m_local = new System.Windows.Forms.RadioButton();

			action = Res.getActionInfo(ResIDs.FOLDER_EXCLUDE_USE_LOCAL_RADIO_ACTION);
			this.m_local.Text = action.getText();
			this.m_local.Name = "m_local";
			this.m_local.Location = new System.Drawing.Point(0, 0);
			this.m_local.Size = new System.Drawing.Size(80, 16);
			this.m_local.CheckedChanged +=
				new System.EventHandler(radio_Checked);

			this.m_exclude = new System.Windows.Forms.RadioButton();

			action = Res.getActionInfo(ResIDs.FOLDER_EXCLUDE_NO_LIST_RADIO_ACTION);
			this.m_exclude.Text = action.getText();
			this.m_exclude.Name = "m_exclude";
			this.m_exclude.Location = new System.Drawing.Point(0, 0);
			this.m_exclude.Size = new System.Drawing.Size(80, 16);
			this.m_exclude.CheckedChanged +=
				new System.EventHandler(radio_Checked);

			this.excludeBox.Controls.AddRange(new System.Windows.Forms.Control[] { this.m_inherit,
				this.m_local, this.m_exclude});
			this.excludeBox.Location = new System.Drawing.Point(40, 40);
			this.excludeBox.Name = "excludeBox";
			this.excludeBox.Size = new System.Drawing.Size(200, 75);
			((System.Windows.Forms.GroupBox)this.excludeBox).Text = Res.getString(ResIDs.EXCLUDED_FILES_TITLE_BORDER);

			this.first = ButtonFactory.createTextBoxNote(folderControl);
			this.first.Text = Res.getString(ResIDs.FILE_EXCLUSION_NOTE);
			this.first.ReadOnly = true;
			this.first.Multiline = true;
			this.first.AcceptsTab = false;
			this.first.WordWrap = true;
			this.first.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.first.Name = "first";
			this.first.Location = new System.Drawing.Point(0, 0);
			this.first.Size = new System.Drawing.Size(200, 32);

			this.second = ButtonFactory.createTextBoxNote(folderControl);
			this.second.Text = Res.getString(ResIDs.PROJECT_EXPANSION_NOTES);
			this.second.ReadOnly = true;
			this.second.Multiline = true;
			this.second.AcceptsTab = false;
			this.second.WordWrap = true;
			this.second.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.second.Name = "second";
			this.second.Location = new System.Drawing.Point(0, 0);
			this.second.Size = new System.Drawing.Size(200, 48);

			System.Windows.Forms.Label here = new System.Windows.Forms.Label();
			action = Res.getActionInfo(ResIDs.FOLDER_EXCLUDE_EXAMPLE_LABEL_ACTION);
			here.Text = action.getText();
			here.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			here.Name = "here";
			here.Location = new System.Drawing.Point(0, 0);
			here.Size = new System.Drawing.Size(80, 16);

			System.Windows.Forms.Label example = new System.Windows.Forms.Label();
			example.Text = FOLDER_EXCLUDE_EXAMPLE;
			example.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			example.Name = "example";
			example.Location = new System.Drawing.Point(0, 0);
			example.Size = new System.Drawing.Size(80, 16);

			this.m_localLabel = new System.Windows.Forms.Label();
			action = Res.getActionInfo(ResIDs.FOLDER_EXCLUDE_LOCAL_EXCLUDE_LIST_LABEL_ACTION);
			this.m_localLabel.Text = action.getText();
			this.m_localLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_localLabel.Name = "m_localLabel";
			this.m_localLabel.Location = new System.Drawing.Point(0, 0);
			this.m_localLabel.Size = new System.Drawing.Size(80, 16);

			object excludelist = m_folder.getValue(m_folder.getType().getProperties().find("ExcludeSpec"));
			this.m_localList = new TormeLinRichTextBox();
			if (excludelist is string)
			{
				((System.Windows.Forms.RichTextBox)this.m_localList).Text = (string)excludelist;
			}
			else
			{
				this.m_localList.set_ReadOnly(true, this.getControl());
			}
			this.m_localList.Name = "m_localList";
			this.m_localList.Location = new System.Drawing.Point(0, 0);
			this.m_localList.Size = new System.Drawing.Size(80, 20);
			this.m_localList.LostFocus += new System.EventHandler(
				this.local_focusLost);

			this.m_inheritLabel = new System.Windows.Forms.Label();
			action = Res.getActionInfo(ResIDs.FOLDER_EXCLUDE_INHERITED_EXCLUDE_LIST_LABEL_ACTION);
			this.m_inheritLabel.Text = action.getText();
			this.m_inheritLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.m_inheritLabel.Name = "m_inheritLabel";
			this.m_inheritLabel.Location = new System.Drawing.Point(0, 0);
			this.m_inheritLabel.Size = new System.Drawing.Size(80, 16);

			this.m_inheritList = new TormeLinRichTextBox();
			string parentlist = "";
			if (m_folder != null && m_folder.getParentFolder() != null)
				parentlist = m_folder.getParentFolder().getEffectiveExcludeList();
			((System.Windows.Forms.RichTextBox)this.m_inheritList).Text = parentlist;
			this.m_inheritList.Name = "m_inheritList";
			this.m_inheritList.set_ReadOnly(true, this.getControl());
			this.m_inheritList.Location = new System.Drawing.Point(0, 0);
			this.m_inheritList.Size = new System.Drawing.Size(80, 20);

			this.folderControl.Controls.AddRange(new System.Windows.Forms.Control[] { excludeBox,
				first, second, here, example, m_localLabel, m_localList,
				m_inheritLabel, m_inheritList});
			this.folderControl.Name = "FolderExcludeControl";

			this.excludeBox.ResumeLayout(false);
			this.folderControl.ResumeLayout(false);
		}

		/// <summary>
		/// Converts the checked button to a boxed flag ID. With nothing checked, for example after
		/// a non-Integer flag was loaded, the result is NONE.
		/// </summary>
		public virtual object getFlag()
		{
			if (this.m_inherit.Checked)
			{
				return new java.lang.Integer(Folder.ExcludeFlags.INHERIT.getID());
			}
			else if (this.m_local.Checked)
			{
				return new java.lang.Integer(Folder.ExcludeFlags.LOCAL.getID());
			}
			else
			{
				return new java.lang.Integer(Folder.ExcludeFlags.NONE.getID());
			}
		}

		/// <summary>
		/// Returns the raw local list text. It is compared with ExcludeSpec in sameValues and
		/// written back to it in doUpdateOfValue.
		/// </summary>
		public virtual object getLocal()
		{
			return this.m_localList.get_Text();
		}

		/// <summary>
		/// Handles on check events for the radio buttons
		/// </summary>
		public virtual void radio_Checked(object sender, System.EventArgs ea)
		{
			// Inherit and local both keep the local list editable and differ only in the inherited
			// label's enabled state. Exclude makes the local list read-only. The inherited list is
			// always read-only.
			if (this.m_inherit.Checked)
			{
				this.m_localLabel.Enabled = true;
				this.m_localList.set_ReadOnly(false, this.getControl());
				this.m_inheritLabel.Enabled = true;
			}
			else if (this.m_local.Checked)
			{
				this.m_localLabel.Enabled = true;
				this.m_localList.set_ReadOnly(false, this.getControl());
				this.m_inheritLabel.Enabled = false;
			}
			else if (this.m_exclude.Checked)
			{
				this.m_localLabel.Enabled = false;
				this.m_localList.set_ReadOnly(true, this.getControl());
				this.m_inheritLabel.Enabled = false;
			}

			// When the selection moves, both the old and the new button raise CheckedChanged, so
			// the listener can be called twice with the same final flag.
			if (m_workflowListener != null)
				m_workflowListener.propertyChanged(m_folder.getType().getProperties().find("ExcludeFlags"), getFlag());
		}

		/// <summary>
		/// Returns true whenever the values differ, even when doChange is false or the item is not
		/// a Folder. Only a Folder with doChange set is actually modified.
		/// </summary>
		public override bool doUpdateOfValue(ViewMember item, bool doChange)
		{
			if (!sameValues(item))
			{
				if (item is Folder)
				{
					if (doChange)
					{
						Folder f = (Folder)item;
						f.setValue(f.getType().getProperties().find("ExcludeFlags"), getFlag());
						f.setValue(f.getType().getProperties().find("ExcludeSpec"), getLocal());
					}
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// With init true nothing is reloaded. Otherwise the spec text and radio state are
		/// refreshed using the same flag mapping as the constructor.
		/// </summary>
		public override void setControlValue(ViewMember item, bool init)
		{
			if (!init)
			{
				if (item is Folder)
				{
					Folder f = (Folder)item;
					object flagvalue = f.getValue(f.getType().getProperties().find("ExcludeFlags"));
					object excludeSpec = f.getValue(f.getType().getProperties().find("ExcludeSpec"));

					((System.Windows.Forms.RichTextBox)this.m_localList).Text = (string)excludeSpec;

					bool inheritflagset = false;
					bool localflagset = false;
					bool otherflagset = false;
					if (flagvalue is java.lang.Integer)
					{
						if (((java.lang.Integer)flagvalue).intValue() == Folder.ExcludeFlags.INHERIT.getID())
						{
							inheritflagset = true;
						}
						else if (((java.lang.Integer)flagvalue).intValue() == Folder.ExcludeFlags.LOCAL.getID())
						{
							localflagset = true;
						}
						else
						{
							otherflagset = true;
						}
					}
					else
					{
						m_inherit.Enabled = false;
						m_local.Enabled = false;
						m_exclude.Enabled = false;
					}

					m_inherit.Checked = inheritflagset;
					m_local.Checked = localflagset;
					m_exclude.Checked = otherflagset;
				}
			}
		}

		/// <summary>
		/// Any item that is not a Folder is reported as different.
		/// </summary>
		public virtual bool sameValues(ViewMember item)
		{
			if (item is Folder)
			{
				Folder f = (Folder)item;
				object flag = f.getValue(f.getType().getProperties().find("ExcludeFlags"));
				object excludeSpec = f.getValue(f.getType().getProperties().find("ExcludeSpec"));
				// A null folder value counts as different from the control, and the
				// flag must equal a freshly boxed Integer by value.
				if (object.Equals(flag, getFlag()) && object.Equals(excludeSpec, getLocal()))
				{
					return true;
				}
			}
			return false;
		}

	} // end of class FolderExcludeControl
} // end of namespace com.elrevia.tormelin.gui
