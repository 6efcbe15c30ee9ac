/*
 * Builds a locking-options page for one item kind. It holds two lock check boxes in a group, the
 * shared URL settings and a show-NIV check box, positioned by constraint strings. Option keys and
 * label text are derived from the virtual getComponentOptionName and getTypeDisplayName.
 * InitializeComponent calls both from the constructor, so an override runs before a derived
 * constructor's body.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui
{
	public class PersonalOptionsFolder : FormLayoutPanel
	{

		public PersonalOptionsFolder()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Runs after InitializeComponent, because the constraints name controls created there.
			setConstraints("lockGB.left=form.left+6,lockGB.right=form.right-6,lockGB.top=form.top+6," +
				"urlSettings.left=lockGB.left,urlSettings.right=lockGB.right,urlSettings.top=lockGB.bottom+10," +
				"showNIVByDefault.left=lockGB.left,showNIVByDefault.top=urlSettings.bottom+6,");
			lockGB.setConstraints("lockBtn.top=form.top+20,lockBtn.left=form.left+12," +
				"clearLockBtn.top=lockBtn.bottom,clearLockBtn.left=lockBtn.left");
			TabOrder.setTabOrder("lockBtn, clearLockBtn", lockGB);
		}

		private PersonalOptionsManager m_manager = null;

		private FormLayoutGroup lockGB;
		private PersonalOptionCheckBox lockBtn;
		private PersonalOptionCheckBox clearLockBtn;
		private PersonalOptionCheckBox showNIVByDefault;
		private PersonalOptionsURL urlSettings;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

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
			this.urlSettings = new PersonalOptionsURL(getComponentOptionName());
			urlSettings.Name = "urlSettings";
			lockGB = new FormLayoutGroup();
			this.lockGB.SuspendLayout();
			this.SuspendLayout();
			this.lockBtn = new PersonalOptionCheckBox("lockBtn", this.formatAction(Res.getActionInfo(ResIDs.WORKSTATION_ITEM_EXCLUSIVE_LOCK_CHECK)),
				createKey("Lock Item On Edit"), false);
			this.lockBtn.TabIndex = 0;

			this.clearLockBtn = new PersonalOptionCheckBox("clearLockBtn", this.formatAction(Res.getActionInfo(ResIDs.WORKSTATION_ITEM_CLEAR_LOCKS_CHECK)),
				createKey("Clear Item Lock After Edit"), false);
			this.clearLockBtn.TabIndex = 1;

			this.showNIVByDefault = new PersonalOptionCheckBox("showNIVByDefault", this.formatAction(Res.getActionInfo(ResIDs.WORKSTATION_SHOW_NIV_BY_DEFAULT)),
				ExtraPersonalOptions.FOLDER_SHOW_NIV_FOLDERS_BY_DEFAULT, false);
			this.showNIVByDefault.TabIndex = 2;

			this.lockGB.Controls.Add(this.clearLockBtn);
			this.lockGB.Controls.Add(this.lockBtn);
			this.lockGB.Location = new System.Drawing.Point(16, 144);
			this.lockGB.Name = "lockGB";
			this.lockGB.Size = new System.Drawing.Size(248, 104);
			this.lockGB.TabIndex = 1;
			this.lockGB.TabStop = false;
			this.lockGB.Text = Res.getString(ResIDs.LOCKING_OPTIONS_TITLE_BORDER);
			this.Controls.Add(this.lockGB);
			this.Controls.Add(this.urlSettings);
			this.Controls.Add(this.showNIVByDefault);
			this.Name = "PersonalOptionsFolder";
			this.Size = new System.Drawing.Size(384, 280);
			this.lockGB.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Registers the three check boxes and passes the manager on to urlSettings; a null manager
		/// registers nothing.
		/// </summary>
		public virtual void setManager(PersonalOptionsManager manager)
		{
			m_manager = manager;
			if (m_manager != null)
			{
				m_manager.addControl(this.lockBtn);
				m_manager.addControl(this.clearLockBtn);
				m_manager.addControl(this.showNIVByDefault);
				urlSettings.setManager(manager);
			}
		}

		private void fixEnablement(System.Object source, System.EventArgs args)
		{
			fixEnablement();
		}

		public virtual void fixEnablement()
		{

		}
		/// <summary>
		/// With the default component name, "Lock Item On Edit" becomes "Folder Component::Lock
		/// Item On Edit".
		/// </summary>
		private System.String createKey(System.String opt)
		{
			return (getComponentOptionName() + " Component::" + opt);
		}

		/// <summary>
		/// Formats the action text with MessageFormat, filling placeholder {0} with the type
		/// display name. The tooltip is passed through unchanged.
		/// </summary>
		private ActionInfo formatAction(ActionInfo info)
		{
			String text = info.getText();
			return new ActionInfo(java.text.MessageFormat.format(text, new Object[] { getTypeDisplayName()}), info.getToolTip());
		}

		public virtual System.String getTypeDisplayName()
		{
			return Res.getString(ResIDs.FOLDER_DISPLAY_NAME_LOWER_CASE);
		}

		public virtual System.String getComponentOptionName()
		{
			return "Folder";
		}
		#endregion
	}
}
