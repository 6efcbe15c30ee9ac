/*
 * Builds a status bar of nine panels: view configuration, process item, selection, query, current
 * user, MPX refresh, MPX status, server release and locale. InitializeComponent creates the panels
 * in that order, and the public setters fill in their text and tooltips, mostly through
 * StatusBarModel. clear resets every panel except the locale panel by calling each setter.
 * setProcessItem also keeps the process item, so that double-clicking its panel opens the item in
 * the editor. The MPX icons are built when first needed and then kept in fields.
 */
namespace com.elrevia.tormelin.gui
{
	using Item = com.tormelin.Item;
	using View = com.tormelin.View;
	using SDKDisplayNames = com.elrevia.tormelin.gui.model.SDKDisplayNames;
	using com.elrevia.tormelin.gui.view;
	using com.elrevia.tormelin.gui.model;
	using System;
	using System.Resources;
	using System.Drawing;
	using System.Windows.Forms;
	
	public class TormeLinStatusBar:StatusBar
	{
		private const string EMPTY_STRING = "";
		private const string TOKENS = ". \t\n\r\u000C";
		/// <summary>
		/// A single space, the same blank that clear passes to setCurrentUser.
		/// </summary>
		private const string EMPTY = " ";
		private const string PERIOD = ".";
		
		public TormeLinStatusBar()
		{
			TormeLinStatusBar thisObj = this;
			InitializeComponent();
		}
		
		public virtual void  setViewConfig(View view)
		{
			System.String info = StatusBarModel.getViewConfigText(view);
			
			m_viewConfig.Text = info;
			m_viewConfig.ToolTipText = info;
		}
		
		public virtual void  setProcessItem(View view)
		{
			m_processItem.Text = StatusBarModel.getProcessItemText(view);
			m_processItem.ToolTipText = StatusBarModel.getProcessItemToolTip(view);
			m_pItem = StatusBarModel.getProcessItem(view);
		}
		
		public virtual void  setSelectionInfo(System.String info)
		{
			m_selection.Text = info;
			m_selection.ToolTipText = info;
		}
		
		public virtual void  setQuery(bool hasquery, System.String toolTip)
		{
			// Without a query, the panel shows a single space and has no tooltip.
			if (hasquery)
			{
				m_query.Text = Res.getString(ResIDs.STATUS_BAR_QUERY);
				m_query.ToolTipText = toolTip;
			}
			else
			{
				m_query.Text = " ";
				m_query.ToolTipText = null;
			}
		}
		
		public virtual void setCurrentUser(System.String user)
		{
			// user must not be null. A single space, as passed by clear, blanks the panel; any
			// other value is formatted with STATUS_BAR_USER_DISPLAY and shown in full as the
			// tooltip.
			if (user.Equals(EMPTY))
			{
				m_currentUser.Text = " ";
				m_currentUser.ToolTipText = null;
			}
			else
			{
				m_currentUser.Text = Res.formatKey(ResIDs.STATUS_BAR_USER_DISPLAY,
					new System.Object[]{user});
				m_currentUser.ToolTipText = user;
			}
		}
		
		public virtual void setServerRelease(com.tormelin.Server server)
		{
			m_serverRelease.Text = StatusBarModel.getFormattedServerRelease(server);
			m_serverRelease.ToolTipText = StatusBarModel.getServerReleaseToolTip(server);
		}
		
		public virtual void  setMPXStatus(com.tormelin.Server server)
		{
			// With no server, or with MPX unavailable, the panel has no icon. Otherwise the
			// enabled icon is shown when MPX is both enabled and responding, and the disabled icon
			// in every other case.
			if (server != null && server.isMPXAvailable())
			{
				if (server.isMPXEnabled() && server.isMPXResponding())
				{
				    // Built once from the icon cache and reused on later calls.
				    if (m_mpxEnabledIcon == null)
				        m_mpxEnabledIcon = System.Drawing.Icon.FromHandle(new System.Drawing.Bitmap(IconCache.getIcon(com.elrevia.tormelin.gui.view.StatusBarIcons.getMPXEnabledStatusBarIcon())).GetHicon());
				    m_mpxStatus.Icon = m_mpxEnabledIcon;
				}
				else
				{
				    if (m_mpxDisabledIcon == null)
				        m_mpxDisabledIcon = System.Drawing.Icon.FromHandle(new System.Drawing.Bitmap(IconCache.getIcon(com.elrevia.tormelin.gui.view.StatusBarIcons.getMPXDisabledStatusBarIcon())).GetHicon());
				    m_mpxStatus.Icon = m_mpxDisabledIcon;
				}
			}
			else
			{
				m_mpxStatus.Icon = null;
			}
		}
		
		public virtual void setMPXRefresh(System.String refreshType)
		{
			m_mpxRefresh.Text = refreshType;
		}
		
		public virtual void  clear()
		{
			setViewConfig(null);
			setProcessItem(null);
			setSelectionInfo(" ");
			setQuery(false, null);
			setCurrentUser(" ");
			setServerRelease(null);
			setMPXStatus(null);
			setMPXRefresh(" ");
		}
		
		/// <summary>
		/// Any failure while building the icon returns null, and InitializeComponent then leaves
		/// the locale panel without an icon.
		/// </summary>
		private Icon getLocaleIcon()
		{
			Icon icon = null;
			try
			{
				icon = System.Drawing.Icon.FromHandle(new System.Drawing.Bitmap(IconCache.getIcon(com.elrevia.tormelin.gui.view.StatusBarIcons.getDefaultLocaleStatusBarIcon())).GetHicon());
				return icon;
			}
			catch (System.Exception exc)
			{
				return null;
			}
		}

        /// <summary>
        /// Panels are added in their left-to-right display order. The process panel's icon and the
        /// PanelClick handler are also set up here.
        /// </summary>
        private void InitializeComponent()
		{
			TormeLinStatusBar thisObj = this;
			this.m_viewConfig = new System.Windows.Forms.StatusBarPanel();
			this.m_processItem = new System.Windows.Forms.StatusBarPanel();
			this.m_selection = new System.Windows.Forms.StatusBarPanel();
			this.m_query = new System.Windows.Forms.StatusBarPanel();
			this.m_currentUser = new System.Windows.Forms.StatusBarPanel();
			this.m_mpxRefresh = new System.Windows.Forms.StatusBarPanel();
			this.m_mpxStatus = new System.Windows.Forms.StatusBarPanel();
			this.m_serverRelease = new System.Windows.Forms.StatusBarPanel();
			this.m_localeLbl = new System.Windows.Forms.StatusBarPanel();
			this.SuspendLayout();
			
			// m_viewConfig
			this.m_viewConfig.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.m_viewConfig.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Sunken;
			
			// m_processItem
			this.m_processItem.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.m_processItem.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Sunken;
			this.m_processItem.Icon = System.Drawing.Icon.FromHandle(new System.Drawing.Bitmap(IconCache.getIcon(com.elrevia.tormelin.gui.view.StatusBarIcons.getProcessStatusBarIcon())).GetHicon());
			this.PanelClick += new System.Windows.Forms.StatusBarPanelClickEventHandler(this.panelClicked);
			
			// m_selection
			this.m_selection.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.m_selection.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Sunken;
			
			// m_query
			this.m_query.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.m_query.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Sunken;
			this.m_query.Width = 50;
			
			// m_currentUser
			this.m_currentUser.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.m_currentUser.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Sunken;

			// m_mpxRefresh
			this.m_mpxRefresh.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.m_mpxRefresh.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Sunken;
			this.m_mpxRefresh.MinWidth = 40;
			
			// m_mpxStatus
			this.m_mpxStatus.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.m_mpxStatus.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Sunken;
			this.m_mpxStatus.MinWidth = 20;
			
			// m_serverRelease
			this.m_serverRelease.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.m_serverRelease.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Sunken;
			
			// m_localeLbl
			this.m_localeLbl.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.m_localeLbl.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.Sunken;
			this.m_localeLbl.Text = StatusBarModel.getLocaleText();
			this.m_localeLbl.ToolTipText = StatusBarModel.getLocaleToolTip();
			this.m_localeLbl.Alignment = HorizontalAlignment.Left;
			
			Icon usrIcon = getLocaleIcon();
			if (usrIcon != null)
				this.m_localeLbl.Icon = usrIcon;
			
			// TormeLinStatusBar
			this.Panels.Add(m_viewConfig);
			this.Panels.Add(m_processItem);
			this.Panels.Add(m_selection);
			this.Panels.Add(m_query);
			this.Panels.Add(m_currentUser);
			this.Panels.Add(m_mpxRefresh);
			this.Panels.Add(m_mpxStatus);
			this.Panels.Add(m_serverRelease);
			this.Panels.Add(m_localeLbl);
			this.ShowPanels = true;
			this.Name = "TormeLinStatusBar";
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Holds the item from the last setProcessItem call; while it is null, double-clicking the
		/// process panel does nothing.
		/// </summary>
		private com.tormelin.Item m_pItem = null;
		private StatusBarPanel m_viewConfig;
		private StatusBarPanel m_processItem;
		private StatusBarPanel m_selection;
		private StatusBarPanel m_query;
		private StatusBarPanel m_currentUser;
		private StatusBarPanel m_mpxRefresh;
		private StatusBarPanel m_mpxStatus;
		private StatusBarPanel m_serverRelease;
		private StatusBarPanel m_localeLbl;
		private Icon m_mpxEnabledIcon = null;
		private Icon m_mpxDisabledIcon = null;

		private void panelClicked(object sender, StatusBarPanelClickEventArgs e)
		{
			// Reacts only to a double-click on the process panel, and only when an item is stored.
			if((2 == e.Clicks) && (e.StatusBarPanel == m_processItem) && (m_pItem != null))
				ItemEditorManager.editItem(this, m_pItem);
		}
		
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
