using System;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui.model
{
	/// <summary>
	/// The content of a project window: the view's folder tree on the left, one item list per
	/// component type in tabs on the right, and the details of the selected item below them.
	/// Selecting a folder shows its items in the selected type's list, and selecting a single item
	/// shows its details. A type's list is filled the first time its tab is shown.
	/// </summary>
	public class ViewComponent : System.Windows.Forms.UserControl, ItemTransferListener
	{
		/// <summary>
		/// The perspective this component shows.
		/// </summary>
		private const System.String CONTENT_PERSPECTIVE = "Content";

		private com.tormelin.View m_view = null;
		private System.String m_perspective = CONTENT_PERSPECTIVE;
		private IProcessItemContext m_processItemContext = null;
		private java.util.Vector m_desktopListeners = new java.util.Vector();
		private java.util.Vector m_statusBarListeners = new java.util.Vector();

		/// <summary>
		/// One entry per tab, in tab order: the component type, its item list and whether the list
		/// has been given its type yet.
		/// </summary>
		private java.util.Vector m_types = new java.util.Vector();
		private java.util.Vector m_panes = new java.util.Vector();
		private java.util.Vector m_initialized = new java.util.Vector();

		private FolderTree m_folderTree;
		private System.Windows.Forms.TabControl m_componentTabs;
		private ItemDetailsPane m_details;
		private System.Windows.Forms.Panel m_itemsPanel;
		private System.Windows.Forms.Splitter m_vertSplitter;
		private System.Windows.Forms.Splitter m_horzSplitter;

		public ViewComponent()
		{
			InitializeComponent();
			m_folderTree.enableDragAndDrop();
			m_folderTree.addItemTransferListener(this);
			m_folderTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.folder_Selected);
			m_componentTabs.SelectedIndexChanged += new System.EventHandler(this.tab_Changed);
		}

		private void InitializeComponent()
		{
			this.m_folderTree = new FolderTree();
			this.m_componentTabs = new System.Windows.Forms.TabControl();
			this.m_details = new ItemDetailsPane();
			this.m_itemsPanel = new System.Windows.Forms.Panel();
			this.m_vertSplitter = new System.Windows.Forms.Splitter();
			this.m_horzSplitter = new System.Windows.Forms.Splitter();
			this.SuspendLayout();
			this.m_itemsPanel.SuspendLayout();
			// 
			// m_folderTree
			// 
			this.m_folderTree.Name = "m_folderTree";
			this.m_folderTree.Dock = System.Windows.Forms.DockStyle.Left;
			this.m_folderTree.Width = 200;
			this.m_folderTree.HideSelection = false;
			// 
			// m_vertSplitter
			// 
			this.m_vertSplitter.Name = "m_vertSplitter";
			this.m_vertSplitter.Dock = System.Windows.Forms.DockStyle.Left;
			// 
			// m_componentTabs
			// 
			this.m_componentTabs.Name = "m_componentTabs";
			this.m_componentTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// m_horzSplitter
			// 
			this.m_horzSplitter.Name = "m_horzSplitter";
			this.m_horzSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			// 
			// m_details
			// 
			this.m_details.Name = "m_details";
			this.m_details.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_details.Height = 200;
			// 
			// m_itemsPanel
			// 
			this.m_itemsPanel.Name = "m_itemsPanel";
			this.m_itemsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_itemsPanel.Controls.Add(this.m_componentTabs);
			this.m_itemsPanel.Controls.Add(this.m_horzSplitter);
			this.m_itemsPanel.Controls.Add(this.m_details);
			// 
			// ViewComponent
			// 
			this.Controls.Add(this.m_itemsPanel);
			this.Controls.Add(this.m_vertSplitter);
			this.Controls.Add(this.m_folderTree);
			this.Name = "ViewComponent";
			this.Size = new System.Drawing.Size(740, 520);
			this.m_itemsPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Returns the view component that holds the source, or the active one when the source is
		/// the desktop; null when there is none.
		/// </summary>
		public static ViewComponent getViewComponent(System.Object source)
		{
			for (System.Object parent = source; parent != null; parent = DialogUtils.getComponentParent(parent))
			{
				if (parent is ViewComponent)
					return (ViewComponent) parent;
				if (parent is TormeLinDesktop)
					return ((TormeLinDesktop) parent).getActiveViewComponent();
			}
			return null;
		}

		/// <summary>
		/// Shows the view: the folder tree is rooted at its root folder, which is selected, and
		/// one tab is made for each component type in the user's order. Called again, the window
		/// is rebuilt for the new view.
		/// </summary>
		public virtual void setView(com.tormelin.View view)
		{
			m_view = view;
			// A compare/merge session's window opens on merging its differences, or on comparing
			// them when the session can't change.
			m_perspective = CONTENT_PERSPECTIVE;
			if (view is com.tormelin.viewcomparemerge.MergePreview)
			{
				com.tormelin.viewcomparemerge.Session session = ((com.tormelin.viewcomparemerge.MergePreview) view).getSession();
				bool compare = session.isReadOnly() || com.tormelin.viewcomparemerge.MergeType.COMPARE.Equals(session.getMergeType());
				m_perspective = compare ? com.elrevia.tormelin.gui.model.action.VCMSessionData.COMPARE : com.elrevia.tormelin.gui.model.action.VCMSessionData.MERGE;
			}
			this.SuspendLayout();
			try
			{
				m_componentTabs.SelectedIndexChanged -= new System.EventHandler(this.tab_Changed);
				for (int i = 0; i < m_panes.size(); i++)
					((ItemsPane) m_panes.elementAt(i)).Dispose();
				m_componentTabs.TabPages.Clear();
				m_types.removeAllElements();
				m_panes.removeAllElements();
				m_initialized.removeAllElements();
				m_details.setItem(null);

				// The tree first, while no tab is shown: its selection events must not reach a
				// list that has no type yet.
				com.tormelin.Folder root = view.getRootFolder();
				m_folderTree.setRootFolder(root, ExtraPersonalOptions.getShowNIVFolders(view));
				m_folderTree.setSelectedFolder(root);

				com.tormelin.Type[] types = ComponentOrderModel.getComponentOrder(view.getServer());
				for (int i = 0; i < types.Length; i++)
					addComponentTab(types[i]);
				m_componentTabs.SelectedIndexChanged += new System.EventHandler(this.tab_Changed);
			}
			finally
			{
				this.ResumeLayout(true);
			}
			if (m_panes.size() > 0)
			{
				m_componentTabs.SelectedIndex = 0;
				showSelectedComponent();
			}
		}

		public virtual com.tormelin.View getView()
		{
			return m_view;
		}

		/// <summary>
		/// The perspective shown by this component.
		/// </summary>
		public virtual System.String getID()
		{
			return m_perspective;
		}

		/// <summary>
		/// Shows the perspective; the desktop then builds the menus and toolbar that go with it.
		/// </summary>
		public virtual void showPerspective(System.String perspectiveID)
		{
			m_perspective = perspectiveID;
			for (int i = 0; i < m_desktopListeners.size(); i++)
				((DesktopOperationListener) m_desktopListeners.elementAt(i)).activeViewChanged();
		}

		private void addComponentTab(com.tormelin.Type type)
		{
			ItemsPane pane = new ItemsPane();
			pane.Name = "pane";
			pane.Dock = System.Windows.Forms.DockStyle.Fill;
			pane.setProcessItemContext(m_processItemContext);
			for (int i = 0; i < m_desktopListeners.size(); i++)
				pane.addDesktopOperationListener((DesktopOperationListener) m_desktopListeners.elementAt(i));
			for (int i = 0; i < m_statusBarListeners.size(); i++)
				pane.addStatusBarListener((StatusBarListener) m_statusBarListeners.elementAt(i));
			pane.addItemTransferListener(this);
			pane.OnItemSelectionChanged += new ItemSelectionChangedHandler(this.items_Changed);

			System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage();
			page.Name = type.getName();
			page.Text = SDKDisplayNames.getTypeDisplayName(type);
			page.Controls.Add(pane);
			m_componentTabs.TabPages.Add(page);

			m_types.addElement(type);
			m_panes.addElement(pane);
			m_initialized.addElement(java.lang.Boolean.FALSE);
		}

		/// <summary>
		/// Gives the list at index its type the first time, then points it at the current folder.
		/// </summary>
		private ItemsPane initPane(int index)
		{
			ItemsPane pane = (ItemsPane) m_panes.elementAt(index);
			if (!((java.lang.Boolean) m_initialized.elementAt(index)).booleanValue())
			{
				m_initialized.setElementAt(java.lang.Boolean.TRUE, index);
				// A session's lists show the merge filter: each item's merge status, grouped by it.
				bool merge = m_view is com.tormelin.viewcomparemerge.MergePreview;
				pane.getFilterAndQueryManager().setVCMMerge(merge);
				pane.setType(m_view, (com.tormelin.Type) m_types.elementAt(index));
				if (merge)
					pane.setFilter(SDKTypeUtils.createDefaultFilter((com.tormelin.Type) m_types.elementAt(index), true));
			}
			com.tormelin.Folder folder = m_folderTree.getSelectedFolder();
			if (folder != null)
				pane.setFolder(folder, m_folderTree.getFolderTreeModel(), m_folderTree.isDoingFullRefresh(), m_folderTree.getShowNIVFolders());
			return pane;
		}

		private int indexOfType(com.tormelin.Type type)
		{
			if (type == null)
				return -1;
			for (int i = 0; i < m_types.size(); i++)
			{
				if (((com.tormelin.Type) m_types.elementAt(i)).getName().Equals(type.getName()))
					return i;
			}
			return -1;
		}

		/// <summary>
		/// The list for the type, filled and pointed at the current folder; null when the window
		/// has no tab for it.
		/// </summary>
		private ItemsPane getPane(com.tormelin.Type type)
		{
			int index = indexOfType(type);
			return (index < 0) ? null : initPane(index);
		}

		private void showSelectedComponent()
		{
			int index = m_componentTabs.SelectedIndex;
			if (index >= 0)
				initPane(index);
			updateDetails();
		}

		/// <summary>
		/// Shows the single selected item of the selected list, with that list's columns as the
		/// detail properties; nothing when no or several items are selected.
		/// </summary>
		private void updateDetails()
		{
			ItemsPane pane = getSelectedTypeViewer();
			com.tormelin.ViewMember item = null;
			if (pane != null)
			{
				IViewMembers selection = pane.getSelectedItems();
				if (selection != null && selection.size() == 1)
					item = selection.getAt(0);
				m_details.setProperties(pane.getDisplayProperties());
			}
			m_details.setItem(item);
		}

		private void folder_Selected(System.Object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if (m_componentTabs.SelectedIndex >= 0)
				initPane(m_componentTabs.SelectedIndex);
		}

		private void tab_Changed(System.Object sender, System.EventArgs e)
		{
			showSelectedComponent();
			for (int i = 0; i < m_desktopListeners.size(); i++)
				((DesktopOperationListener) m_desktopListeners.elementAt(i)).activeTypeChanged();
		}

		private void items_Changed(System.Object source, ItemSelectionChangedEventArgs e)
		{
			if (source == getSelectedTypeViewer())
				updateDetails();
		}

		/// <summary>
		/// Items moved by drag and drop leave the list they were shown in, so it is read again.
		/// </summary>
		public virtual void itemsTransferred(TransferableObject to)
		{
			componentRefresh(false, false);
		}

		public virtual void setProcessItemContext(IProcessItemContext ctx)
		{
			m_processItemContext = ctx;
			for (int i = 0; i < m_panes.size(); i++)
				((ItemsPane) m_panes.elementAt(i)).setProcessItemContext(ctx);
		}

		public virtual void addDesktopOperationListener(DesktopOperationListener l)
		{
			m_desktopListeners.addElement(l);
			m_folderTree.addDesktopOperationListener(l);
			for (int i = 0; i < m_panes.size(); i++)
				((ItemsPane) m_panes.elementAt(i)).addDesktopOperationListener(l);
		}

		public virtual void addStatusBarListener(StatusBarListener l)
		{
			m_statusBarListeners.addElement(l);
			for (int i = 0; i < m_panes.size(); i++)
				((ItemsPane) m_panes.elementAt(i)).addStatusBarListener(l);
		}

		public virtual FolderTree getFolderTree()
		{
			return m_folderTree;
		}

		public virtual ItemsPane getSelectedTypeViewer()
		{
			int index = m_componentTabs.SelectedIndex;
			return (index < 0) ? null : (ItemsPane) m_panes.elementAt(index);
		}

		public virtual com.tormelin.Type getSelectedType()
		{
			int index = m_componentTabs.SelectedIndex;
			return (index < 0) ? null : (com.tormelin.Type) m_types.elementAt(index);
		}

		/// <summary>
		/// The list of the type, whether or not its tab has been shown; null without such a tab.
		/// </summary>
		public virtual ItemsPane getComponentForType(com.tormelin.Type type)
		{
			int index = indexOfType(type);
			return (index < 0) ? null : (ItemsPane) m_panes.elementAt(index);
		}

		public virtual ItemContainer[] getAllTypeViewers()
		{
			ItemContainer[] viewers = new ItemContainer[m_panes.size()];
			m_panes.copyInto(viewers);
			return viewers;
		}

		public virtual void selectComponentTab(com.tormelin.Type type)
		{
			int index = indexOfType(type);
			if (index >= 0)
				m_componentTabs.SelectedIndex = index;
		}

		public virtual com.tormelin.Folder getCurrentFolder()
		{
			return m_folderTree.getSelectedFolder();
		}

		public virtual void setCurrentFolder(com.tormelin.Folder folder)
		{
			m_folderTree.setSelectedFolder(folder);
		}

		public virtual int getComponentViewType(com.tormelin.Type type)
		{
			ItemsPane pane = getPane(type);
			return (pane == null) ? 0 : pane.getViewType();
		}

		public virtual void setComponentViewType(com.tormelin.Type type, int viewType)
		{
			ItemsPane pane = getPane(type);
			if (pane != null)
				pane.showViewType(viewType);
		}

		public virtual void setFullScope(com.tormelin.Type type, bool fullScope)
		{
			ItemsPane pane = getPane(type);
			if (pane != null)
				pane.setFullScope(fullScope);
		}

		public virtual com.tormelin.Filter getCurrentFilter(com.tormelin.Type type)
		{
			ItemsPane pane = getPane(type);
			return (pane == null) ? null : pane.getFilter();
		}

		public virtual void setCurrentFilter(com.tormelin.Type type, com.tormelin.Filter filter)
		{
			ItemsPane pane = getPane(type);
			if (pane != null)
				pane.setFilter(filter);
		}

		public virtual bool showAllItems(com.tormelin.Type type)
		{
			ItemsPane pane = getPane(type);
			return (pane != null) && pane.showAllItems();
		}

		public virtual IViewMembers getSelectedItems(com.tormelin.Type type)
		{
			ItemsPane pane = getPane(type);
			return (pane == null) ? (IViewMembers) new ViewMemberList() : pane.getSelectedItems();
		}

		/// <summary>
		/// Selects just the items in the list of their type.
		/// </summary>
		public virtual void selectItems(IViewMembers items)
		{
			if (items == null || items.size() == 0)
				return;
			ItemsPane pane = getPane(items.getAt(0).getType());
			if (pane != null)
				pane.setSelectedItems(items);
		}

		/// <summary>
		/// Adds the items to the selection of the list of their type.
		/// </summary>
		public virtual void addSelectedItems(IViewMembers items)
		{
			if (items == null || items.size() == 0)
				return;
			ItemsPane pane = getPane(items.getAt(0).getType());
			if (pane != null)
				pane.addSelectedItems(items);
		}

		public virtual com.tormelin.Item getActiveProcessItem()
		{
			return ProcessItem.getProcessItem(m_view);
		}

		public virtual System.String getSelectedDetailsPane()
		{
			return m_details.getSelectedTabName();
		}

		public virtual void setSelectedDetailsPane(System.String name)
		{
			m_details.setSelectedTab(name);
		}

		public virtual void refreshDetailsPane(System.String name)
		{
			m_details.refreshDetails(name);
		}

		/// <summary>
		/// No embedded item editors are hosted here; items are edited in dialogs.
		/// </summary>
		public virtual EmbeddedEditorContext getEmbeddedEditor()
		{
			return null;
		}

		/// <summary>
		/// Reads the view and its folders again; every list is read again when it is next shown.
		/// </summary>
		public virtual void fullRefresh()
		{
			m_view.refresh();
			for (int i = 0; i < m_panes.size(); i++)
				((ItemsPane) m_panes.elementAt(i)).forceRefreshOnSetFolder();
			m_folderTree.setIsDoingFullRefresh(true);
			try
			{
				m_folderTree.refreshFolderHierarchy();
				showSelectedComponent();
			}
			finally
			{
				m_folderTree.setIsDoingFullRefresh(false);
			}
			m_details.refreshDetails();
		}

		/// <summary>
		/// Reads the selected list again; the others are read again when next shown.
		/// </summary>
		public virtual void componentRefresh(bool collapse, bool scrollToItem)
		{
			int index = m_componentTabs.SelectedIndex;
			for (int i = 0; i < m_panes.size(); i++)
			{
				if (i != index)
					((ItemsPane) m_panes.elementAt(i)).forceRefreshOnSetFolder();
			}
			if (index >= 0)
				initPane(index).refresh(collapse, scrollToItem);
			m_details.refreshDetails();
		}

		public virtual void recreatePopupMenus()
		{
			m_folderTree.setContextMenu();
			for (int i = 0; i < m_panes.size(); i++)
			{
				if (((java.lang.Boolean) m_initialized.elementAt(i)).booleanValue())
					((ItemsPane) m_panes.elementAt(i)).setContextMenu();
			}
		}

		/// <summary>
		/// Remembers the filter each shown list uses, so the view opens with it next time.
		/// </summary>
		public virtual void saveUserSettings()
		{
			for (int i = 0; i < m_panes.size(); i++)
			{
				if (((java.lang.Boolean) m_initialized.elementAt(i)).booleanValue())
					ExtraPersonalOptions.setLastFilter(m_view, (com.tormelin.Type) m_types.elementAt(i), ((ItemsPane) m_panes.elementAt(i)).getFilter(), false);
			}
		}
	}
}
