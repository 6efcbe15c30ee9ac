/*
 * Builds a tabbed editor for a folder: a name tab always, and exclude, history and link tabs only
 * when the folder is neither new nor disembodied. InitializeComponent creates each tab's control,
 * adds it to m_customList and binds it to m_itemModel. layoutTabs then stretches each control to
 * its tab with a six-pixel margin, testing the same condition.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.tormelin.gui
{
	/**
	 * The Folder NSE.
	 */
	public partial class FolderItemEditor : com.elrevia.tormelin.gui.AbstractItemEditor
	{
		public FolderItemEditor()
		{
			this.Name = "FolderItemEditor";
			this.Size = new System.Drawing.Size(600, 500);
		}

		private com.tormelin.Folder getFolder()
		{
			// Casting through object throws InvalidCastException if the model's item is not a
			// Folder.
			return (com.tormelin.Folder)(object)this.m_itemModel.getItem();
		}

		[JavaFlags(4)]
		public override void layoutTabs()
		{
			this.nameTab.setConstraints("nameControl.left=form.left+6, nameControl.right=form.right-6, " + "nameControl.top=form.top+6, nameControl.bottom=form.bottom-6");
			com.tormelin.Folder folder = this.getFolder();
			// The extra tabs get controls only under this condition in InitializeComponent, so
			// their constraints are set only here.
			if (!((com.tormelin.TypedResource)folder).isNew() && !((com.tormelin.ViewMember)folder).isDisembodied())
			{
				this.excludeTab.setConstraints("excludeControl.left=form.left+6, excludeControl.right=form.right-6, " + "excludeControl.top=form.top+6, excludeControl.bottom=form.bottom-6");
				this.historyTab.setConstraints("historyControl.left=form.left+6, historyControl.right=form.right-6, " + "historyControl.top=form.top+6, historyControl.bottom=form.bottom-6");
				this.linkTab.setConstraints("linkControl.left=form.left+6, linkControl.right=form.right-6, " + "linkControl.top=form.top+6, linkControl.bottom=form.bottom-6");
			}

			this.setConstraints("tabs.left=form.left, tabs.top=form.top, " + "tabs.bottom=form.bottom, tabs.right=form.right");
		}

		/**
		 * This method is called from within the constructor to
		 * initialize the form.
		 */
		[JavaFlags(4)]
		public override void InitializeComponent()
		{
			this.tabs = new System.Windows.Forms.TabControl();
			this.nameTab = new com.elrevia.tormelin.gui.FormLayoutTabPage();
			this.excludeTab = new com.elrevia.tormelin.gui.FormLayoutTabPage();
			this.historyTab = new com.elrevia.tormelin.gui.FormLayoutTabPage();
			this.linkTab = new com.elrevia.tormelin.gui.FormLayoutTabPage();
			this.tabs.SuspendLayout();
			this.nameTab.SuspendLayout();
			this.excludeTab.SuspendLayout();
			this.historyTab.SuspendLayout();
			this.linkTab.SuspendLayout();
			this.SuspendLayout();
			com.tormelin.Folder folder = this.getFolder();
			if (((com.tormelin.ViewMember)folder).isDisembodied() || ((com.tormelin.TypedResource)folder).isNew())
			{
				this.tabs.Controls.AddRange(new System.Windows.Forms.Control[]{ this.nameTab });
			}
			else
			{
				this.tabs.Controls.AddRange(new System.Windows.Forms.Control[]{ this.nameTab, this.excludeTab, this.historyTab, this.linkTab });
			}

			// 
			// tabs
			// 
			this.tabs.Name = "tabs";
			this.tabs.SelectedIndex = 0;
			this.tabs.TabIndex = 0;
			CustomControl customControl = new FolderNameControl(folder);
			this.m_customList.addElement((object)customControl);
			this.m_itemModel.addItemBinding(customControl);
			this.nameControl = customControl.getControl();
			//  
			// nameControl
			// 
			this.nameControl.Location = new System.Drawing.Point(0, 0);
			this.nameControl.Name = "nameControl";
			this.nameControl.TabIndex = 0;
			this.nameControl.Size = new System.Drawing.Size(200, 500);
			//  
			// nameTab
			// 
			this.nameTab.Controls.AddRange(new System.Windows.Forms.Control[]{ this.nameControl });
			this.nameTab.Location = new System.Drawing.Point(4, 22);
			this.nameTab.Name = "nameTab";
			this.nameTab.Size = new System.Drawing.Size(656, 500);
			this.nameTab.TabIndex = 2;
			((System.Windows.Forms.TabPage)this.nameTab).Text = com.elrevia.tormelin.gui.Res.getString(ResIDs.NAME_TAB_NAME);
			if (!((com.tormelin.TypedResource)folder).isNew() && !((com.tormelin.ViewMember)folder).isDisembodied())
			{
				customControl = new FolderExcludeControl((com.tormelin.Folder)(object)this.m_itemModel.getItem());
				this.m_customList.addElement((object)customControl);
				this.m_itemModel.addItemBinding(customControl);
				this.excludeControl = customControl.getControl();
				//  
				// excludeControl
				// 
				this.excludeControl.Location = new System.Drawing.Point(0, 0);
				this.excludeControl.Name = "excludeControl";
				this.excludeControl.TabIndex = 0;
				this.excludeControl.Size = new System.Drawing.Size(200, 150);
				//  
				// excludeTab
				// 
				this.excludeTab.Controls.AddRange(new System.Windows.Forms.Control[]{ this.excludeControl });
				this.excludeTab.Location = new System.Drawing.Point(4, 22);
				this.excludeTab.Name = "excludeTab";
				this.excludeTab.Size = new System.Drawing.Size(656, 374);
				this.excludeTab.TabIndex = 2;
				((System.Windows.Forms.TabPage)this.excludeTab).Text = com.elrevia.tormelin.gui.Res.getString(ResIDs.EXCLUDE_TAB_NAME);

				customControl = new CustomHistoryControl(this.m_itemModel.getItem());
				this.m_customList.addElement((object)customControl);
				this.m_itemModel.addItemBinding(customControl);
				this.historyControl = customControl.getControl();
				//  
				// historyControl
				// 
				this.historyControl.Location = new System.Drawing.Point(0, 0);
				this.historyControl.Name = "historyControl";
				this.historyControl.TabIndex = 0;
				this.historyControl.Size = new System.Drawing.Size(200, 150);
				//  
				// historyTab
				// 
				this.historyTab.Controls.AddRange(new System.Windows.Forms.Control[]{ this.historyControl });
				this.historyTab.Location = new System.Drawing.Point(4, 22);
				this.historyTab.Name = "historyTab";
				this.historyTab.Size = new System.Drawing.Size(656, 374);
				this.historyTab.TabIndex = 2;
				((System.Windows.Forms.TabPage)this.historyTab).Text = com.elrevia.tormelin.gui.Res.getString(ResIDs.HISTORY_TAB_NAME);

				customControl = new CustomLinksControl();
				this.m_customList.addElement((object)customControl);
				this.m_itemModel.addItemBinding(customControl);
				this.linkControl = customControl.getControl();
				//  
				// linkControl
				// 
				this.linkControl.Location = new System.Drawing.Point(0, 0);
				this.linkControl.Name = "linkControl";
				this.linkControl.TabIndex = 0;
				this.linkControl.Size = new System.Drawing.Size(200, 150);
				//  
				// linkTab
				// 
				this.linkTab.Controls.AddRange(new System.Windows.Forms.Control[]{ this.linkControl });
				this.linkTab.Location = new System.Drawing.Point(4, 22);
				this.linkTab.Name = "linkTab";
				this.linkTab.Size = new System.Drawing.Size(656, 374);
				this.linkTab.TabIndex = 3;
				((System.Windows.Forms.TabPage)this.linkTab).Text = com.elrevia.tormelin.gui.Res.getString(ResIDs.LINK_TAB_NAME);
			}

			// 
			// FolderItemEditor
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[]{ this.tabs });
			this.tabs.ResumeLayout(false);
			this.nameTab.ResumeLayout(false);
			this.excludeTab.ResumeLayout(false);
			this.historyTab.ResumeLayout(false);
			this.linkTab.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
