/*
 * Builds an options page for one item type: mark-as-read, tray notification and locking groups
 * stacked above URL settings, with the subclass supplying the tray icon, display name and key
 * prefix. Controls are created first, then placed by constraint strings and tab orders that refer
 * to them by name. setManager registers the stored controls with the manager. fixEnablement and
 * two CheckedChanged handlers set each number field's Enabled from its checkbox or radio button.
 * updateOpts stores the manual mark-as-read choice, which has no key of its own.
 */
using System;
using com.elrevia.tormelin.gui.model.action;
using System.Windows.Forms;
using System.Drawing;
using java.lang;
using com.elrevia.tormelin.gui.view;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
	
	public abstract class PersonalOptionsItem : FormLayoutPanel
	{
		/// <summary>
		/// Null until setManager is given a manager, which updateOpts needs whenever the manual
		/// choice is selected.
		/// </summary>
		private com.elrevia.tormelin.gui.model.PersonalOptionsManager m_manager = null;
		private FormLayoutGroup systrayGB;
		private FormLayoutGroup lockGB;
		private FormLayoutGroup markGB;
		private System.Windows.Forms.Label intervalLbl;
		private System.Windows.Forms.Label iconLbl;
		private System.Windows.Forms.PictureBox icon;
		private PersonalOptionCheckBox lockBtn;
		private PersonalOptionCheckBox clearLockBtn;
		private PersonalOptionCheckBox systrayCheck;
		private PersonalOptionIntegerField interval;
		private PersonalOptionRadioButton markSelectBtn;
		private PersonalOptionRadioButton markIntervalBtn;
		/// <summary>
		/// A plain radio button with no option key, never handed to the manager and checked at
		/// construction; updateOpts turns its selected state into stored values.
		/// </summary>
		private System.Windows.Forms.RadioButton markManualBtn;
		private PersonalOptionIntegerField markInterval;
		private System.Windows.Forms.Label secondsLbl;
		private PersonalOptionsURL urlSettings;
		private System.ComponentModel.Container components = null;
		
		public abstract System.Drawing.Image getSysTrayImage();
		
		public abstract System.String getTypeDisplayName();
		
		/// <summary>
		/// Prefix for every option key on this page, e.g. "Task" gives "Task Component::Lock Item On Edit",
		/// so it must differ between subclasses.
		/// </summary>
		public abstract System.String getComponentOptionName();
		
		public PersonalOptionsItem() : base()
		{
			// InitializeComponent calls getComponentOptionName, getSysTrayImage and
			// getTypeDisplayName, so subclass overrides run inside the base constructor, before
			// the subclass constructor body, and must not depend on state that body sets.
			InitializeComponent();
			// All four blocks share markGB's left and right edges, 6 in from the form, and each
			// later block starts 10 below the one before: markGB, then systrayGB, lockGB and
			// urlSettings.
			setConstraints("markGB.top=form.top+6," + "markGB.left=form.left+6," + "markGB.right=form.right-6," + "systrayGB.top=markGB.bottom+10," + "systrayGB.left=markGB.left," + "systrayGB.right=markGB.right," + "lockGB.left=systrayGB.left," + "lockGB.right=systrayGB.right," + "lockGB.top=systrayGB.bottom+10," + "urlSettings.left=lockGB.left," + "urlSettings.right=lockGB.right," + "urlSettings.top=lockGB.bottom+10,");
			TabOrder.setTabOrder("markGB, systrayGB, lockGB", this);
			lockGB.setConstraints("lockBtn.top=form.top+20," + "lockBtn.left=form.left+12," + "clearLockBtn.top=lockBtn.bottom," + "clearLockBtn.left=lockBtn.left");
			TabOrder.setTabOrder("lockBtn, clearLockBtn", lockGB);
			systrayGB.setConstraints("systrayCheck.top=form.top+20," + "systrayCheck.left=form.left+12," + "interval.top=systrayCheck.bottom," + "interval.left=intervalLbl.right+10," + "intervalLbl.top=interval.center," + "intervalLbl.left=systrayCheck.left+20," + "iconLbl.top=interval.bottom+10," + "iconLbl.left=intervalLbl.left," + "icon.top=iconLbl.top," + "icon.left=iconLbl.right,");
			TabOrder.setTabOrder("systrayCheck, intervalLbl, interval, iconLbl, icon", systrayGB);
			markGB.setConstraints("markSelectBtn.top=form.top+20," + "markSelectBtn.left=form.left+12," + "markIntervalBtn.top=markSelectBtn.bottom," + "markIntervalBtn.left=markSelectBtn.left," + "markInterval.top=markIntervalBtn.bottom," + "markInterval.left=markSelectBtn.left+24," + "secondsLbl.left=markInterval.right+6," + "secondsLbl.top=markInterval.center," + "markManualBtn.top=markInterval.bottom," + "markManualBtn.left=markSelectBtn.left");
			TabOrder.setTabOrder("markSelectBtn, markIntervalBtn, markInterval, markManualBtn", markGB);
		}
		
		/// <summary> Clean up all resources being used.
		/// </summary>
		protected override void  Dispose(bool disposing)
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
		
		/// <summary> Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void  InitializeComponent()
		{
			urlSettings = new PersonalOptionsURL(getComponentOptionName());
			urlSettings.Name = "urlSettings";
			systrayGB = new FormLayoutGroup();
			lockGB = new FormLayoutGroup();
			markGB = new FormLayoutGroup();
			intervalLbl = new System.Windows.Forms.Label();
			iconLbl = new System.Windows.Forms.Label();
			icon = new System.Windows.Forms.PictureBox();
			systrayGB.SuspendLayout();
			lockGB.SuspendLayout();
			markGB.SuspendLayout();
			SuspendLayout();
			systrayGB.Location = new System.Drawing.Point(16, 8);
			systrayGB.Name = "systrayGB";
			systrayGB.Size = new System.Drawing.Size(288, 120);
			systrayGB.TabIndex = 0;
			systrayGB.TabStop = false;
			systrayGB.Text = Res.getString(ResIDs.SYSTEM_TRAY_NOTIFICATION_TITLE_BORDER);
			interval = new PersonalOptionIntegerField("interval", createKey("Check New Item Interval"), 1, 1440, 10, 60);
			systrayCheck = new PersonalOptionCheckBox("systrayCheck", formatAction(Res.getActionInfo(ResIDs.WORKSTATION_ITEM_SYSTEM_NOTIFICATION_CHECK)), createKey("Check New Item Activated"), true);
			systrayCheck.TabIndex = 0;
			systrayCheck.CheckedChanged += new System.EventHandler(this.systrayCheck_CheckedChanged);
			ButtonFactory.configureLabel(intervalLbl, Res.getActionInfo(ResIDs.WORKSTATION_ITEM_SYSTEM_TRAY_INTERVAL_LABEL));
			intervalLbl.Name = "intervalLbl";
			intervalLbl.TabIndex = 1;
			Image trayImage = getSysTrayImage();
			if (trayImage != null)
			{
				this.icon.Image = trayImage;
			}
			this.icon.Name = "icon";
			iconLbl.Name = "iconLbl";
			iconLbl.TabIndex = 2;
			iconLbl.Text = Res.getString(ResIDs.WORKSTATION_ITEM_SYSTEM_TRAY_ICON_LABEL);
			lockBtn = new PersonalOptionCheckBox("lockBtn", formatAction(Res.getActionInfo(ResIDs.WORKSTATION_ITEM_EXCLUSIVE_LOCK_CHECK)), createKey("Lock Item On Edit"), false);
			lockBtn.TabIndex = 0;
			clearLockBtn = new PersonalOptionCheckBox("clearLockBtn", formatAction(Res.getActionInfo(ResIDs.WORKSTATION_ITEM_CLEAR_LOCKS_CHECK)), createKey("Clear Item Lock After Edit"), false);
			clearLockBtn.TabIndex = 1;
			markSelectBtn = new PersonalOptionRadioButton("markSelectBtn", formatAction(Res.getActionInfo(ResIDs.WORKSTATION_ITEM_MARK_READ_WHEN_SELECTED)), createKey("Read On Select Change Activated"), "1", "0");
			markIntervalBtn = new PersonalOptionRadioButton("markIntervalBtn", Res.getActionInfo(ResIDs.WORKSTATION_ITEM_MARK_READ_WHEN_SELECTED_FOR), createKey("Selected Item Timer Activated"), "1", "0");
			markIntervalBtn.CheckedChanged += new System.EventHandler(this.markIntervalBtn_CheckedChanged);
			markManualBtn = new RadioButton();
			markManualBtn.Name = "markManualBtn";
			markManualBtn.Text = Res.getActionInfo(ResIDs.WORKSTATION_ITEM_MARK_READ_MANUALLY).getText();
			markManualBtn.Checked = true;
			markInterval = new PersonalOptionIntegerField("markInterval", createKey("Selected Item Timer Interval"), 15, 9999, 15, 1);
			secondsLbl = new System.Windows.Forms.Label();
			secondsLbl.Name = "secondsLbl";
			secondsLbl.Text = Res.getActionInfo(ResIDs.WORKSTATION_ITEM_MARK_READ_SECONDS).getText();
			markGB.Name = "markGB";
			markGB.Text = Res.getString(ResIDs.MARK_AS_READ_TITLE_BORDER);
			lockGB.Controls.Add(clearLockBtn);
			lockGB.Controls.Add(lockBtn);
			lockGB.Location = new System.Drawing.Point(16, 144);
			lockGB.Name = "lockGB";
			lockGB.Size = new System.Drawing.Size(248, 104);
			lockGB.TabIndex = 1;
			lockGB.TabStop = false;
			lockGB.Text = Res.getString(ResIDs.LOCKING_OPTIONS_TITLE_BORDER);
			systrayGB.Controls.Add(iconLbl);
			systrayGB.Controls.Add(icon);
			systrayGB.Controls.Add(interval);
			systrayGB.Controls.Add(intervalLbl);
			systrayGB.Controls.Add(systrayCheck);
			markGB.Controls.Add(markSelectBtn);
			markGB.Controls.Add(markIntervalBtn);
			markGB.Controls.Add(markManualBtn);
			markGB.Controls.Add(markInterval);
			markGB.Controls.Add(secondsLbl);
			Controls.Add(lockGB);
			Controls.Add(systrayGB);
			Controls.Add(markGB);
			Controls.Add(urlSettings);
			Name = "PersonalOptionsItem";
			Size = new System.Drawing.Size(384, 280);
			systrayGB.ResumeLayout(false);
			lockGB.ResumeLayout(false);
			markGB.ResumeLayout(false);
			ResumeLayout(false);
		}
		
		/// <summary>
		/// A null manager is stored but registers nothing. markManualBtn is left out, and
		/// urlSettings registers its own controls with the same manager.
		/// </summary>
		public  virtual void  setManager(PersonalOptionsManager manager)
		{
			m_manager = manager;
			
			if (m_manager != null)
			{
				m_manager.addControl(lockBtn);
				m_manager.addControl(clearLockBtn);
				m_manager.addControl(systrayCheck);
				m_manager.addControl(interval);
				m_manager.addControl(markSelectBtn);
				m_manager.addControl(markIntervalBtn);
				m_manager.addControl(markInterval);
				urlSettings.setManager(manager);
			}
		}
		
		private void  systrayCheck_CheckedChanged(System.Object source, System.EventArgs e)
		{
			interval.Enabled = systrayCheck.Checked;
		}
		
		private void  markIntervalBtn_CheckedChanged(System.Object source, System.EventArgs e)
		{
			markInterval.Enabled = markIntervalBtn.Checked;
		}
		
		private void  fixEnablement(System.Object source, System.EventArgs args)
		{
			fixEnablement();
		}
		
		/// <summary>
		/// Sets both enabled states from the current checks at once, where each CheckedChanged
		/// handler covers only its own pair when a check changes; e.g. tray off and timer radio on
		/// give interval disabled and markInterval enabled.
		/// </summary>
		public  virtual void  fixEnablement()
		{
			bool iconState = systrayCheck.Checked;
			interval.Enabled = iconState;
			markInterval.Enabled = markIntervalBtn.Checked;
		}
		
		/// <exception cref="System.IO.IOException">
		/// </exception>
		public virtual void  updateOpts()
		{
			// Manual mode is stored as both mark-as-read keys set to "0", the same value passed
			// last to both radio buttons, followed by a save; with another choice selected,
			// nothing is written here.
			if (markManualBtn.Checked)
			{
				m_manager.getClientOptions().setOption(createKey("Read On Select Change Activated"), "0");
				m_manager.getClientOptions().setOption(createKey("Selected Item Timer Activated"), "0");
				m_manager.getClientOptions().save();
			}
		}
		
		private System.String createKey(System.String opt)
		{
			// Joins prefix and option with " Component::", so "Topic" and "Selected Item Timer
			// Interval" give "Topic Component::Selected Item Timer Interval", the key
			// ExtraPersonalOptions reads.
			return (new System.Text.StringBuilder()).Append(getComponentOptionName()).Append(" Component::").Append(opt).ToString();
		}
		
		/// <summary>
		/// Puts the type display name into the resource text's {0} through MessageFormat, e.g.
		/// "Lock {0} on edit" with "task" gives "Lock task on edit"; the tooltip is kept unchanged.
		/// </summary>
		private ActionInfo formatAction(ActionInfo info)
		{
			System.String rawName = info.getText();
			System.Object[] format_params = new System.Object[1];
			format_params[0] = getTypeDisplayName();
			return new ActionInfo(java.text.MessageFormat.format(rawName, format_params), info.getToolTip());
		}
	}
}
