/*
 * A WinForms panel for choosing one process item: a tree of the server's views and folders on the
 * left, and on the right a tab control with one item grid per process-item type. setProject builds
 * a tab page, a LinkedItemGrid and a ProcessItemInfo for each qualifying type and stores the grid
 * and info in two hashtables keyed by the type's display name, which is also the tab text;
 * getSelectedType reads that text back to find the pair for the visible tab. Tree selection, the
 * recurse toggle, tab changes and the linked, permitted and assigned radio buttons push state into
 * the infos and then reload the visible grid. isValidInput, the InputValidator method, stores the
 * chosen item in m_processItem when it passes the process item check; otherwise it shows a warning
 * through m_handler.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;

using com.elrevia.tormelin.gui.util;
using com.elrevia.tormelin.gui.model;

using TormeLinCollection = com.tormelin.TormeLinCollection;
using Iterator = java.util.Iterator;
using Enumeration = java.util.Enumeration;

using com.elrevia.tormelin.gui;

namespace com.elrevia.tormelin.gui
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/InputValidator;")]
	public class ProcessItemComponent : System.Windows.Forms.Panel, com.elrevia.tormelin.gui.model.InputValidator
	{
		/*+++++++++++++++++++
		 * Public Methods
		 *+++++++++++++++++++*/

		/**
		 * Constructor
		 */
		public ProcessItemComponent() : base()
		{
			m_handler = new ErrorHandlerImpl(this);
			
			// InitializeComponent checks m_assigned, which raises assignedChecked; no tab pages
			// exist yet, so getSelectedType returns null and that handler does nothing.
			InitializeComponent();
			
			// The constraint strings refer to controls by the Name values given in
			// InitializeComponent. The three radios sit in a row at the top, the tabs fill the
			// space from 12 pixels below the radios down to the bottom, and the recurse button is
			// right-aligned 5 pixels above the top of the tabs.
			layoutControl(m_rightPanel, "m_permitted.left=form.left,m_permitted.top=form.top," +
				"m_assigned.left=m_permitted.right,m_assigned.top=form.top," +
				"m_linked.left=m_assigned.right,m_linked.top=form.top," +
				"m_itemsTab.left=form.left,m_itemsTab.right=form.right,m_itemsTab.top=m_permitted.bottom+12," +
				"m_itemsTab.bottom=form.bottom," +
				"m_recurseBtn.top=m_itemsTab.top-5,m_recurseBtn.right=form.right");
			
			// Keyboard order puts the linked radio first, even though it is laid out to the right
			// of the other two.
			com.elrevia.tormelin.gui.TabOrder.setTabOrder(
				"m_linked, m_permitted, m_assigned, m_itemsTab",	m_rightPanel);
			
			// Stacks the server label and tree label at the top, and the tree fills the rest of
			// the left panel.
			layoutControl(m_leftPanel, "m_serverLabel.left=form.left,m_serverLabel.top=form.top," +
				"m_treeLabel.left=form.left,m_treeLabel.top=m_serverLabel.bottom," +
				"m_tree.left=form.left,m_tree.top=m_treeLabel.bottom,m_tree.right=form.right,m_tree.bottom=form.bottom");
			
			//Make sure these are on top if the right panel overlaps the left.
			m_recurseBtn.BringToFront();
		}
		
		/// <summary>
		/// Rebuilds the whole right side for the project's server, then refreshes the tree and
		/// selects the first tab with assigned items shown. If no server type qualifies, there are
		/// no pages, and every handler that needs a selected type does nothing.
		/// </summary>
		public virtual void  setProject(com.tormelin.Project project)
		{
			m_server = project.getServer();
			m_project = project;
			
			setDescription(m_server);
			// Old pages and their grids are dropped together with the two tables, which are
			// replaced on the next lines, so no lookup can reach a grid from an earlier project.
			m_itemsTab.Controls.Clear();
			m_processInfo = new com.elrevia.tormelin.gui.util.Hashtable();
			m_tables = new com.elrevia.tormelin.gui.util.Hashtable();
			
			com.tormelin.Type type = null;
			
			for (Iterator typeItr = m_server.getTypes().iterator(); typeItr.hasNext(); )
			{
				type = (com.tormelin.Type) typeItr.next();
				// Only types accepted by ProcessItem.isProcessItemType get a page.
				if (com.elrevia.tormelin.gui.model.ProcessItem.isProcessItemType(m_project, type))
				{
					this.addPage(type);
				}
			}
			
			if (m_items != null)
			{
				for (Enumeration typeEnum = m_processInfo.keys(); typeEnum.hasMoreElements(); )
				{
					((com.elrevia.tormelin.gui.model.ProcessItemInfo)m_processInfo.get(typeEnum.nextElement()))
						.setItems(m_items);
				}
			}
			
			m_tree.updateServer(m_server);
			
			// Selecting the first tab can raise SelectedIndexChanged, which reloads that grid
			// through updateTable before initialSelect switches it to assigned items.
			m_itemsTab.SelectedIndex = 0;
			
			initialSelect();
		}
		
		/// <summary>
		/// Creates one tab for a type. The new info gets the current items and link flag, so a page
		/// built now matches the panel's existing state.
		/// </summary>
		private void  addPage(com.tormelin.Type type)
		{
			
			LinkedItemGrid grid = new LinkedItemGrid();
			
			com.elrevia.tormelin.gui.model.ProcessItemInfo processInfo = 
				new com.elrevia.tormelin.gui.model.ProcessItemInfo(m_project);
			
			processInfo.initFromType(type);
			processInfo.setItems(m_items);
			processInfo.setLinked(m_linkItems);
			
			grid.setInfo(processInfo);
			grid.setColumnInfo(processInfo.getColumns());
			grid.updateGrid();
			
			// This name must match the "table" in the constraint string below. Each page holds
			// only this one grid, so the name is unique within its page.
			grid.Name = "table";
			
			System.String typeDisplay = SDKDisplayNames.getTypeDisplayName(type);
			
			System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage();
			page.Name = "page"; //NOI18N
			page.Text = typeDisplay;
			page.Controls.Add(grid);
			
			m_itemsTab.Controls.Add(page);
			
			layoutControl(page, "table.left=form.left+6,table.right=form.right+6," +
				"table.top=form.top+12,table.bottom=form.bottom-6");
			
			// Both entries use the same key as the tab text, which lets getSelectedType locate
			// this grid and info later.
			m_tables.put(typeDisplay, grid);
			m_processInfo.put(typeDisplay, processInfo);
		}

		public virtual com.tormelin.Server getServer()
		{
			return m_server;
		}

		/// <summary>
		/// On the first call that has items and no server yet, the UI is built from the project of
		/// the first item. The items are then passed to every info, and the tree selects the first
		/// item's view, or initialSelect runs when the list is empty or null.
		/// </summary>
		public virtual void  setItems(com.elrevia.tormelin.gui.model.IViewMembers items)
		{
			// if we have a a view member and our project is null, get the project from the item
			if (items != null && items.size() > 0)
				m_project = ((com.tormelin.ViewMember) items.get(0)).getView().getProject();
			
			// if we don't have a project, this is the first time this has happened, setup the UI.
			if ((System.Object) m_server == null && items != null && items.size() > 0)
			{
				// Cleared so that setProject does not pass an earlier item list to the infos it
				// creates. The new list is stored just below.
				m_items = null;
				setProject(items.getAt(0).getView().getProject());
			}

			m_items = items;
			if ((System.Object) m_processInfo != null)
			{
				for (Enumeration typeEnum = m_processInfo.keys(); typeEnum.hasMoreElements(); )
				{
					((com.elrevia.tormelin.gui.model.ProcessItemInfo)m_processInfo.get(typeEnum.nextElement()))
						.setItems(items);
				}
				if (m_items != null && m_items.size() > 0)
					setView(m_items.getAt(0).getView());
				else
					initialSelect();
			}
		}
		
		public virtual com.elrevia.tormelin.gui.model.IViewMembers getItems()
		{
			return m_items;
		}

		/// <summary>
		/// Enables or disables the linked radio and resets every info to neither linked nor
		/// assigned. initialSelect then puts the visible tab back on assigned items, but only when
		/// items are set.
		/// </summary>
		public virtual void  setAllowLinkItems(bool linkItems)
		{
			m_linkItems = linkItems;
			m_linked.Enabled = linkItems;
			if ((System.Object) m_processInfo != null)
			{
				for (Enumeration typeEnum = m_processInfo.keys(); typeEnum.hasMoreElements(); )
				{
					com.elrevia.tormelin.gui.model.ProcessItemInfo info = 
						(com.elrevia.tormelin.gui.model.ProcessItemInfo) m_processInfo.get(typeEnum.nextElement());
					info.setLinked(linkItems);
					info.setAssigned(false);
				}
				initialSelect();
			}
		}
		
		public virtual bool isAllowLinkItems()
		{
			return m_linkItems;
		}

		public virtual com.tormelin.Item getProcessItem()
		{
			return m_processItem;
		}
		
		/// <summary>
		/// Stored for isRestrictStatus and passed to each info that exists when this is called.
		/// </summary>
		public virtual void  restrictStatus(bool restrictStatus)
		{
			m_restrictStatus = restrictStatus;
			if ((System.Object) m_processInfo != null)
			{
				for (Enumeration typeEnum = m_processInfo.keys(); typeEnum.hasMoreElements(); )
				{
					((com.elrevia.tormelin.gui.model.ProcessItemInfo)
						m_processInfo.get(typeEnum.nextElement())).restrictStatus(restrictStatus);
				}
			}
		}
		
		public virtual bool isRestrictStatus()
		{
			return m_restrictStatus;
		}
		
		public virtual void  setInitialTypeFilter(com.tormelin.Filter filter)
		{
			//not implemented - not needed
		}

		public virtual void  setView(com.tormelin.View view)
		{
			m_tree.selectView(view);
		}
		
		public virtual void  setFolder(com.tormelin.Folder folder)
		{
			m_tree.selectFolder(folder);
		}
		
		public virtual System.Object getSelectedObject()
		{
			return m_tree.getSelectedUserObject();
		}
		
		/// <summary>
		/// Assigns only on a change, so recurseChanged runs only when the value really differs.
		/// </summary>
		public virtual void  setRecurse(bool recurse)
		{
			if (recurse != m_recurseBtn.Checked)
				m_recurseBtn.Checked = recurse;
		}
		
		/// <summary>
		/// The label falls back step by step: the server info's description, then the description
		/// held by the default connections model, then the server address. With no server, the
		/// label is empty.
		/// </summary>
		private void  setDescription(com.tormelin.Server server)
		{
			System.String desc = EMPTY;
			if ((System.Object) server != null)
			{
				desc = server.getServerInfo().getDescription();
				if ((System.Object) desc == null)
				{
					ServerConnectionsModel scm = ServerConnectionsModel.getDefault();
					desc = scm.findDescriptionForServer(server);
					if ((System.Object) desc == null)
						desc = server.getAddress();
				}
			}
			m_serverLabel.Text = desc;
		}
		
		/// <summary>
		/// Shows assigned items in the visible tab when items are set; other tabs are refreshed by
		/// updateTable when the user selects them. The info flags and linked values are reset here
		/// as well, because checking m_assigned raises no event when it is already checked.
		/// </summary>
		private void  initialSelect()
		{
			System.String type = this.getSelectedType();
			if ((System.Object) type != null && m_items != null)
			{
				m_assigned.Checked = true;
				
				com.elrevia.tormelin.gui.model.ProcessItemInfo info = 
					(com.elrevia.tormelin.gui.model.ProcessItemInfo) m_processInfo.get(type);
				
				info.setLinked(false);
				info.setAssigned(true);
				
				LinkedItemGrid grid = (LinkedItemGrid) m_tables.get(type);
				grid.setLinkedValues(null);
				grid.setColumnInfo(info.getColumns());
				grid.setItemList(info.getAssignedItems());
				grid.updateGrid();
			}
		}

		/// <summary>
		/// Checks the first selected item of the visible grid. Every failure path shows an OKCancel
		/// warning and returns false, and m_processItem keeps its earlier value in that case.
		/// </summary>
		public virtual bool isValidInput()
		{
			System.String type = this.getSelectedType();
			
			if ((System.Object) type != null)
			{
				LinkedItemGrid grid = (LinkedItemGrid) m_tables.get(type);
				
				com.tormelin.Item item = (com.tormelin.Item) grid.getSelectedItems().getAt(0);
				if ((System.Object) item != null)
				{
					if (com.elrevia.tormelin.gui.model.ProcessItem.getValidProcessItemState(item, m_project, false))
					{
						m_processItem = item;
						return true;
					}
					else
					{
						m_handler.handleMessage(null,
							com.elrevia.tormelin.gui.model.ProcessItem.getProcessItemErrorMsg(),
							null, 0, 0, (int) MessageBoxButtons.OKCancel);
					}
				}
				else
				{
					m_handler.handleMessage(null, Res.getString(ResIDs.SELECT_PROCESS_ITEM_WARNING_MESSAGE),
						null, 0, 0, (int) MessageBoxButtons.OKCancel);
				}
			}
			else
			{
				m_handler.handleMessage(null, Res.getString(ResIDs.NO_VALID_TYPES_WARNING_MESSAGE),
					null, 0, 0,	(int) MessageBoxButtons.OKCancel);
			}
			return false;
		}
		
		/// <summary>
		/// Returns the visible tab's text, which is the key into m_tables and m_processInfo, or
		/// null when there is no tab.
		/// </summary>
		private System.String getSelectedType()
		{
			
			System.Windows.Forms.TabPage page = m_itemsTab.SelectedTab;
			if (page != null)
			{
				return page.Text;
			}
			
			return null;
		}

		/*----------------------
		 * Private Member Data
		 *----------------------*/

		private const System.String EMPTY = "";
		
		private System.Windows.Forms.TabControl m_itemsTab;
		private System.Windows.Forms.RadioButton m_linked;
		private System.Windows.Forms.RadioButton m_permitted;
		private System.Windows.Forms.RadioButton m_assigned;
		private ToggleOpToolbarButton m_recurseBtn;
		
		private System.Windows.Forms.Label m_serverLabel;
		private System.Windows.Forms.Label m_treeLabel;
		
		private System.Windows.Forms.Panel m_leftPanel;
		private System.Windows.Forms.Panel m_rightPanel;
		private System.Windows.Forms.Splitter m_vertSplitter;
		
		private ProjectViewFolderTree m_tree;
		
		/// <summary>
		/// Both tables are null until setProject creates them, and the null checks in setItems,
		/// setAllowLinkItems and restrictStatus test for that.
		/// </summary>
		private com.elrevia.tormelin.gui.util.Hashtable m_processInfo;
		private com.elrevia.tormelin.gui.util.Hashtable m_tables;
		
		private com.tormelin.Server m_server;
		private com.tormelin.Project m_project;
		
		private com.elrevia.tormelin.gui.model.IViewMembers m_items;
		private com.tormelin.Item m_processItem;
		
		/// <summary>
		/// Starts false, so the linked radio stays disabled until setAllowLinkItems(true) is
		/// called.
		/// </summary>
		private bool m_linkItems = false;
		
		private ErrorHandlerImpl m_handler;
		private bool m_restrictStatus = true;

		/// <summary>
		/// Uses a new engine for each control, giving it the constraints before it is enabled on
		/// that control.
		/// </summary>
		private void  layoutControl(System.Windows.Forms.Control control, System.String constraints)
		{
			
			com.elrevia.tormelin.gui.FormLayoutEngine engine = new com.elrevia.tormelin.gui.FormLayoutEngine();
			engine.setConstraints(constraints);
			engine.SetEnabled(control, true);
		}

		private void  InitializeComponent()
		{
			this.m_linked = new System.Windows.Forms.RadioButton();
			this.m_permitted = new System.Windows.Forms.RadioButton();
			this.m_assigned = new System.Windows.Forms.RadioButton();
			this.m_itemsTab = new System.Windows.Forms.TabControl();
			this.m_tree = new ProjectViewFolderTree();
			this.m_serverLabel = new System.Windows.Forms.Label();
			this.m_treeLabel = new System.Windows.Forms.Label();
			this.m_recurseBtn = new ToggleOpToolbarButton(
				Res.getActionInfo(ResIDs.ALL_DESCENDANTS_TOGGLE_BUTTON_ACTION), null,
				com.elrevia.tormelin.gui.view.ToolbarIcons.getItemAllDescendantsIcon(), 
				null, null, null);
			this.m_leftPanel = new System.Windows.Forms.Panel();
			this.m_rightPanel = new System.Windows.Forms.Panel();
			this.m_vertSplitter = new System.Windows.Forms.Splitter();
			this.SuspendLayout();
			this.m_leftPanel.SuspendLayout();
			this.m_rightPanel.SuspendLayout();
			// 
			// m_serverLabel
			// 
			this.m_serverLabel.Name = "m_serverLabel";
			this.m_serverLabel.Text = EMPTY;
			// 
			// m_treeLabel
			// 
			this.m_treeLabel.Name = "m_treeLabel";
			this.m_treeLabel.Text = Res.getActionInfo(ResIDs.PROCESS_ITEM_DIALOG_TREE_LABEL_ACTION).getText();
			// 
			// m_tree
			// 
			this.m_tree.Name = "m_tree";
			this.m_tree.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.beforeTreeSelect);
			this.m_tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.afterTreeSelect);
			// 
			// m_recurseBtn
			// 
			this.m_recurseBtn.Name = "m_recurseBtn";
			this.m_recurseBtn.CheckedChanged += new System.EventHandler(this.recurseChanged);
			// 
			// m_linked
			// 
			this.m_linked.Name = "m_linked";
			this.m_linked.Text = Res.getActionInfo(ResIDs.PROCESS_ITEM_DIALOG_LIST_LINKED_ITEMS_RADIO_ACTION).getText();
			this.m_linked.CheckedChanged += new System.EventHandler(this.linkChecked);
			this.m_linked.Enabled = m_linkItems;
			// 
			// m_permitted
			// 
			this.m_permitted.Name = "m_permitted";
			this.m_permitted.Text = Res.getActionInfo(ResIDs.PROCESS_ITEM_DIALOG_LIST_PERMITTED_RADIO_ACTION).getText();
			this.m_permitted.CheckedChanged += new System.EventHandler(this.permittedChecked);
			// 
			// m_assigned
			// 
			this.m_assigned.Name = "m_assigned";
			this.m_assigned.Text = Res.getActionInfo(ResIDs.PROCESS_ITEM_DIALOG_LIST_ASSIGNED_TO_ME_RADIO_ACTION).getText();
			this.m_assigned.CheckedChanged += new System.EventHandler(this.assignedChecked);
			this.m_assigned.Checked = true;
			// 
			// m_itemsTab
			// 
			this.m_itemsTab.Name = "m_itemsTab";
			this.m_itemsTab.SelectedIndexChanged += new System.EventHandler(this.tabChanged);
			// 
			// m_vertSplitter
			// 
			this.m_vertSplitter.Name = "m_vertSplitter";
			// 
			// m_leftPanel
			// 
			this.m_leftPanel.Name = "m_leftPanel";
			this.m_leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
			// 
			// m_rightPanel
			// 
			this.m_rightPanel.Name = "m_rightPanel";
			this.m_rightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// m_leftPanel
			// 
			this.m_leftPanel.Controls.Add(this.m_serverLabel);
			this.m_leftPanel.Controls.Add(this.m_treeLabel);
			this.m_leftPanel.Controls.Add(this.m_tree);
			// 
			// m_rightPanel
			// 
			this.m_rightPanel.Controls.Add(this.m_linked);
			this.m_rightPanel.Controls.Add(this.m_permitted);
			this.m_rightPanel.Controls.Add(this.m_assigned);
			this.m_rightPanel.Controls.Add(this.m_itemsTab);
			this.m_rightPanel.Controls.Add(this.m_recurseBtn);
			// 
			// ProcessItemComponent
			// 
			this.Controls.Add(this.m_rightPanel);//NOI18N
			this.Controls.Add(this.m_vertSplitter);
			this.Controls.Add(this.m_leftPanel);//NOI18N
			this.Name = "ProcessItemComponent";//NOI18N
			this.Size = new System.Drawing.Size(825, 350);
			this.m_leftPanel.ResumeLayout(false);
			this.m_rightPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/*+++++++++++++++++++
		 * Event Handling
		 *+++++++++++++++++++*/

		/**
		 * Handler for the beforeSelect event on the tree.  This disallows selection of projects
		 * or null nodes from the tree.
		 */
		private void  beforeTreeSelect(Object sender, TreeViewCancelEventArgs e)
		{
			TreeNode n = e.Node;
			Object o = null;
			
			if (n != null)
			{
				o = n.Tag;
			}
			
			// A null Tag is refused along with a Project, so afterTreeSelect only receives objects
			// attached to the node, such as views and folders.
			if (o == null || o is com.tormelin.Project)
			{
				e.Cancel = true;
			}
		}

		/** 
		 * Handler for the afterSelect event on the tree.  This sets the view or folder in the
		 * ProcessItemInfo for all of the individual item types.
		 */
 		private void  afterTreeSelect(Object sender, TreeViewEventArgs e)
		{
			// Passes the selection to every info, not just the visible one; a folder goes with the
			// current recurse flag, and any other object type is ignored. Only the visible grid is
			// reloaded.
			Object selectVal = m_tree.getSelectedUserObject();
			
			for (Enumeration typeEnum = m_processInfo.keys(); typeEnum.hasMoreElements(); )
			{
				
				com.elrevia.tormelin.gui.model.ProcessItemInfo info = 
					(com.elrevia.tormelin.gui.model.ProcessItemInfo) m_processInfo.get(typeEnum.nextElement());
				
				if (selectVal is com.tormelin.View)
					info.setView((com.tormelin.View) selectVal);
				else if (selectVal is com.tormelin.Folder)
					info.setFolder((com.tormelin.Folder) selectVal, m_recurseBtn.Checked);
			}
			
			this.updateTable();
		}

		private void  recurseChanged(Object sender, System.EventArgs e)
		{
			Object selectVal = m_tree.getSelectedUserObject();
			// Recursion only changes a folder selection, so the toggle does nothing while a view
			// is selected.
			if (selectVal != null && selectVal is com.tormelin.Folder)
			{
				for (Enumeration typeEnum = m_processInfo.keys(); typeEnum.hasMoreElements(); )
				{
					com.elrevia.tormelin.gui.model.ProcessItemInfo info = 
						(com.elrevia.tormelin.gui.model.ProcessItemInfo) m_processInfo.get(typeEnum.nextElement());
					info.setFolder((com.tormelin.Folder) selectVal, m_recurseBtn.Checked);
				}
				
				this.updateTable();
			}
		}

		/**
		 * Handler for selection changes of the tabs.  This refreshes the table of the
		 * selected type.
		 */
		private void  tabChanged(Object sender, System.EventArgs e)
		{
			this.updateTable();
		}

		/**
		 * Handler for the stateChanged events for the link radio button.  This sets the 
		 * ProcessItemInfo to show linked items instead of assigned items.  If the 
		 * ProcessItemInfo is already showing linked items, then this method does nothing.
		 */
		private void  linkChecked(Object sender, System.EventArgs e)
		{
			// Linked mode needs an item list, so nothing changes while m_items is null.
			if (m_items != null)
			{
				System.String type = this.getSelectedType();
				if ((System.Object) type != null)
				{
					LinkedItemGrid grid = (LinkedItemGrid) m_tables.get(type);
					
					com.elrevia.tormelin.gui.model.ProcessItemInfo info = 
						(com.elrevia.tormelin.gui.model.ProcessItemInfo) m_processInfo.get(type);
					
					// Entering linked mode clears any sort, loads the info's columns after the
					// flag change, sorts, and supplies the linked values along with the linked
					// items.
					if (!info.isLinked())
					{
						info.setLinked(true);
						info.setAssigned(false);
						
						grid.clearSorting();
						grid.setColumnInfo(info.getColumns());
						grid.sort(false);
						grid.setLinkedValues(info.getLinkedInfo());
						grid.setItemList(info.getLinkedItems());
						
						grid.updateGrid();
					}
				}
			}
		}

		/**
		 * Handler for the stateChanged events for the permitted radio button.  This sets the
		 * ProcessItemInfo to show permitted items.  If the ProcessItemInfo is already showing
		 * permitted items, then this method does nothing.
		 */
		private void  permittedChecked(Object sender, System.EventArgs e)
		{
			System.String type = this.getSelectedType();
			if ((System.Object) type != null)
			{
				LinkedItemGrid grid = (LinkedItemGrid) m_tables.get(type);
				
				com.elrevia.tormelin.gui.model.ProcessItemInfo info = 
					(com.elrevia.tormelin.gui.model.ProcessItemInfo) m_processInfo.get(type);
				
				// Acts only when the info is in linked or assigned mode; a switch from permitted
				// to permitted is ignored.
				if (info.isLinked() || info.isAssigned())
				{
					// Leaving linked mode needs the columns reloaded and the linked values
					// removed, in addition to the list change that every switch makes.
					if(info.isLinked())
					{
						info.setLinked(false);
						
						grid.clearSorting();
						grid.setColumnInfo(info.getColumns());
						grid.setLinkedValues(null);
					}
					
					info.setAssigned(false);
					grid.setItemList(info.getPermittedItems());
					grid.updateGrid();
				}
			}
		}

		/**
		 * Handler for the stateChanged events for the assigned radio button.  This sets the 
		 * ProcessItemInfo to show assigned items.  If the ProcessItemInfo is already showing
		 * assigned items, then this method does nothing.
		 */
		private void  assignedChecked(Object sender, System.EventArgs e)
		{
			System.String type = this.getSelectedType();
			if ((System.Object) type != null)
			{
				LinkedItemGrid grid = (LinkedItemGrid) m_tables.get(type);
				
				com.elrevia.tormelin.gui.model.ProcessItemInfo info = 
					(com.elrevia.tormelin.gui.model.ProcessItemInfo) m_processInfo.get(type);
				
				// Acts only when the info is not already in assigned mode; a linked info is first
				// taken out of linked mode as in permittedChecked.
				if (!info.isAssigned())
				{
					if (info.isLinked())
					{
						info.setLinked(false);
						
						grid.clearSorting();
						grid.setColumnInfo(info.getColumns());
						grid.setLinkedValues(null);
					}
					
					info.setAssigned(true);
					
					grid.setItemList(info.getAssignedItems());
					grid.updateGrid();
				}
			}
		}

		/**
		 * A helper method to set the correct item list into the grid
		 */
		private void  updateTable()
		{
			System.String type = this.getSelectedType();
			
			if ((System.Object) type != null)
			{
				LinkedItemGrid grid = (LinkedItemGrid) m_tables.get(type);
				
				com.elrevia.tormelin.gui.model.ProcessItemInfo info = 
					(com.elrevia.tormelin.gui.model.ProcessItemInfo) m_processInfo.get(type);
				
				// The radio states decide the mode, and the info flags are brought into line with
				// them. In every branch getColumns is read after the flags are set. Example:
				// linked checked with m_items null matches no branch, so the grid is only
				// refreshed with its current list.
				if (m_linked.Checked && m_items != null)
				{
					if (!info.isLinked())
					{
						info.setLinked(true);
						grid.clearSorting();
					}
					
					info.setAssigned(false);
					grid.setColumnInfo(info.getColumns());
					grid.setItemList(info.getLinkedItems());
					grid.setLinkedValues(info.getLinkedInfo());
				}
				else if (m_permitted.Checked)
				{
					if (info.isLinked())
					{
						info.setLinked(false);
						
						grid.clearSorting();
						grid.setLinkedValues(null);
					}
					
					info.setAssigned(false);
					grid.setColumnInfo(info.getColumns());
					grid.setItemList(info.getPermittedItems());
				}
				else if(m_assigned.Checked)
				{
					if (info.isLinked())
					{
						info.setLinked(false);
						
						grid.clearSorting();
						grid.setLinkedValues(null);
					}
					
					info.setAssigned(true);
					grid.setColumnInfo(info.getColumns());
					grid.setItemList(info.getAssignedItems());
				}
				
				// Runs in every case once a tab exists, including when no branch matched.
				grid.updateGrid();
			}
		}
		#region Appended by J600ENT v2.4.6
		/// <summary>
		/// Calls the runtime's clone hook on this instance, then returns the shallow copy made by
		/// the base MemberwiseClone; the attribute declares that CloneNotSupportedException may be
		/// thrown.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0x408005)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		#endregion
	}
}
