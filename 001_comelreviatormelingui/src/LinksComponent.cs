/*
 * Shows the links of one item in a read-only grid, with a combo box that keeps a back/forward
 * history of the items visited. setItem starts a fresh history, and pushLinkedItem adds to it like
 * a browser. Any change of combo selection runs through waitAndRun and reloads the table model for
 * the chosen item. During a reload the model reports each searched server back through
 * LinksUpdater, and the server label is updated later on the UI thread. The table's mouse handlers
 * and the combo's drag handlers share m_dragLink and m_dragRect to move a single link onto the
 * combo. m_showEnhancedRadioButtons must be set before InitializeComponent, which must run before
 * constraints, tab order and enablement are applied.
 */
using System;
using System.Drawing;
using System.Collections;
using java.lang;
using Runnable = java.lang.Runnable;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.view;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui
{
	/// <summary> A component providing a full, read-only view of the links for an item
	/// user interface.  Users may select links and that selection will be made
	/// available via the IPropertyConsumer interface.
	/// </summary>
	public partial class LinksComponent : FormLayoutControl
	{
		public partial class DropComboBox:ComboBoxEx2
		{
			/// <summary>
			/// Enclosing LinksComponent, used to reach the combo items, the link table's model and
			/// the shared drag state.
			/// </summary>
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            private LinksComponent outerInstance;
			
			/// <summary>
			/// Enter and Over both call canAcceptDrop, so the drop effect is worked out again as
			/// the pointer moves over the box.
			/// </summary>
			public DropComboBox(LinksComponent enclosingInstance)
			{
                outerInstance = enclosingInstance;
				
				AllowDrop = true;
				DragEnter += new DragEventHandler(this.drag_Enter); 
				DragDrop += new DragEventHandler(this.drag_Drop);
				DragOver += new DragEventHandler(this.drag_Over);
			}
			
			/// <summary>
			/// Only ItemDisplay entries get an icon, taken from the link model's type icon for that
			/// item with null as the first argument; any other entry shows no image. The index must
			/// be within Items.
			/// </summary>
			public override Image getImage(int index)
			{
				System.Object item = outerInstance.m_linkedItemBox.Items[index];
				if (item != null && item is ItemDisplay)
				{
					com.tormelin.ViewMember itemMember = ((ItemDisplay) item).getItem();
					return IconCache.getIcon(outerInstance.m_linkTable.getLinksTableModel().getTypeIcon(null, itemMember));
				}
				return null;
			}
			
			
			/// <summary>
			/// Fixed width of 250 matches the designer size; only the height follows
			/// PreferredHeight.
			/// </summary>
			public override System.Drawing.Size getPreferredSize()
			{
				return new System.Drawing.Size(250, PreferredHeight);
			}
			
			// drag-drop-support
			public virtual void  drag_Enter(System.Object obj, DragEventArgs args)
			{
				canAcceptDrop(args);
			}
			public virtual void  drag_Over(System.Object obj, DragEventArgs args)
			{
				canAcceptDrop(args);
			}
			/// <summary>
			/// A drop is offered only while a drag started in the link table is pending, that is
			/// while m_dragLink is set. A standard link is refused when its child endpoint's type
			/// is a change package by SDKTypeUtils. A non-standard wrapper is always accepted. The
			/// result is either Move or None.
			/// </summary>
			private void  canAcceptDrop(DragEventArgs args)
			{
				bool acceptDrop = false;
				if (outerInstance.m_dragLink != null)
				{
					if (outerInstance.m_dragLink.isStandardLink())
					{
						com.tormelin.Link link = (com.tormelin.Link) outerInstance.m_dragLink.getLinkObject();
						com.tormelin.Link.Endpoint child = link.getChildEndpoint();
						com.tormelin.ViewMember.Type childType = child.getType();
						if (!SDKTypeUtils.isChangePackage(childType))
						{
							acceptDrop = true;
						}
					}
					else
					{
						acceptDrop = true;
					}
				}
				
				args.Effect = acceptDrop?DragDropEffects.Move:DragDropEffects.None;
			}
		}

        /// <summary>
        /// Note if making a change here, consider whether the change also needs to be made in some analogous existing code:
        /// 
        /// SubItemLinksComponent, DetailLinksComponent
        /// </summary>
        public class LinkComponent : Table,ILinkContainer
		{
            /// <summary>
            /// Enclosing LinksComponent; gives access to the combo box, the server label and the
            /// drag state.
            /// </summary>
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            private LinksComponent outerInstance;
			
			/// <summary>
			/// Filled by gatherSelection between startSelection calls; holds LinkWrapper objects
			/// only.
			/// </summary>
			private com.elrevia.tormelin.gui.util.ObjectList m_selection;
			private ItemLinksTableModel m_model;
			/// <summary>
			/// Error handler shared by the context menu builder and the operations fired from this
			/// table.
			/// </summary>
			private ErrorHandler m_handler;
			
			/// <summary>
			/// The grid is made read-only. Its EndSorting event pushes the chosen sort into the
			/// model, and its mouse events drive the drag of a link.
			/// </summary>
			public LinkComponent(LinksComponent enclosingInstance)
			{
                outerInstance = enclosingInstance;
				
				m_selection = new com.elrevia.tormelin.gui.util.ObjectList();
				m_model = new ItemLinksTableModel();
				m_handler = new ErrorHandlerImpl(this);
				
				this.setModel(m_model);
				((DevExpress.XtraGrid.Views.Grid.GridView)m_grid.MainView).OptionsBehavior.Editable = false;
				((DevExpress.XtraGrid.Views.Grid.GridView)m_grid.MainView).EndSorting += new System.EventHandler(this.gv_EndSorting);
				
				setContextMenu();

				m_grid.MainView.MouseDown += new MouseEventHandler(this.mouse_Down);
				m_grid.MainView.MouseMove += new MouseEventHandler(this.mouse_Move);
				m_grid.MainView.MouseUp += new MouseEventHandler(this.mouse_Up);
			}
			
			public virtual ItemLinksTableModel getLinksTableModel()
			{
				return m_model;
			}
			
            private void setContextMenu()
            {
                ContextMenu oldMenu = ContextMenu;

                // Currently, the only DotNetMenuBuilder that we use is created here.
                // We can create a method on DNMB like "getContextMenu()", which 
                // exposes a ContextMenu that can be added to various UI components.
                //
                // As we find more instances where we need a popup menu, we should
                // use this method, and build a member variable on DNMB.
                //
                // We can dispose the old menu if we replace a DNMB with a new one.
                DotNetMenuBuilder mnu = new DotNetMenuBuilder(this, m_handler);
                // Each time the menu pops up, fixContextMenu recomputes which items are enabled
                // for the current selection.
                System.Windows.Forms.ContextMenu menu = mnu.startContextMenu();
                menu.Popup += new System.EventHandler(this.fixContextMenu);
                DefaultMenus.buildLinksMenu(mnu);
                ContextMenu = menu;

                // Not strictly necessary, but we can do it for the sake of
                // completeness.  Dispose the old ContextMenu when it is replaced
                // by a new one.
                if (oldMenu != null) oldMenu.Dispose();
            }
						
			/// <summary>
			/// Acts only when the event source is a Menu; any other sender is ignored.
			/// </summary>
			private void  fixContextMenu(System.Object source, System.EventArgs e)
			{
				if (source is System.Windows.Forms.Menu)
				{
					OpMenuItem.fixEnablement((Menu) source);
				}
			}
			
			/// <summary> Add the specified item to the Linked Items in this component.</summary>
			public virtual void  viewLinksForItem(com.tormelin.ViewMember item)
			{
				pushLinkedItem(item);
			}
			
			/// <summary> Move to the specified item, first checking if it's already in the
			/// combo box.  If it isn't, push it onto the end of the combo box.
			/// </summary>
			public virtual void  pushLinkedItem(com.tormelin.ViewMember item)
			{
				// A null item is passed to setItem, which clears the history and the model if an
				// item was being shown.
				if (item == null)
				{
					setItem(item);
					return;
				}
				// Linear search by Equals. An item already in the history is selected instead of
				// added twice. Changing the selection raises SelectedIndexChanged, which reloads
				// the table.
				for (int i = 0; i < outerInstance.m_linkedItemBox.Items.Count; i++)
				{
					object obj = outerInstance.m_linkedItemBox.Items[i];
					com.tormelin.ViewMember compare = null;
					if (obj is ItemDisplay)
					{
						compare = ((ItemDisplay) obj).getItem();
					}
					if (item.Equals(compare))
					{
						outerInstance.m_linkedItemBox.SelectedItem = obj;
						return ;
					}
				}
				
				// Forward history is cut off before appending. Example: entries A,B,C,D with B
				// selected (index 1); pushing E removes C and D, leaving A,B,E with E selected.
				// The loop never increments because RemoveAt shifts later items down. With nothing
				// selected (-1), nothing is removed.
				int selIndex = outerInstance.m_linkedItemBox.SelectedIndex;
				if (selIndex >= 0)
				{
					for (int i = selIndex + 1; outerInstance.m_linkedItemBox.Items.Count > i; )
					{
						outerInstance.m_linkedItemBox.Items.RemoveAt(i);
					}
				}
				ItemDisplay newItem = new ItemDisplay(outerInstance, item);
				
				outerInstance.m_linkedItemBox.Items.Add(newItem);
				outerInstance.m_linkedItemBox.SelectedItem = newItem;
			}
			
			public virtual com.tormelin.ViewMember getItem()
			{
				return m_model.getItem();
			}
			
			
			/// <summary> Set the item for this component.  It must be a item containing links.
			/// Additionally, it should have been retrieved from a view
			/// in order for the item operations to work properly.
			/// </summary>
			public virtual void  setItem(com.tormelin.ViewMember item)
			{
				// Replaces the whole history with this single item; passing the item already shown
				// does nothing. Selecting the new entry fires comboSelectionChanged, but
				// updateModel then finds the model already holds it.
				if (m_model.getItem() != item)
				{
					updateModel(item);
					outerInstance.m_linkedItemBox.Items.Clear();
					if (item != null)
					{
						ItemDisplay newItem = new ItemDisplay(outerInstance, item);
						outerInstance.m_linkedItemBox.Items.Add(newItem);
						
						outerInstance.m_linkedItemBox.SelectedItem = newItem;
					}
					outerInstance.fixEnablement();
				}
			}
			
			/// <summary>
			/// Names are joined with ", " after a leading space: ["a","b"] gives " a, b", and an
			/// empty array gives " ". The label write is posted with invokeLater rather than made
			/// directly.
			/// </summary>
			private void updateSearchedServers()
			{
				System.String servers = " ";
				System.String[] names = m_model.getSearchedServers();
				for (int i = 0; i < names.Length; i++)
				{
					if (i > 0)
						servers = servers + ", ";
					servers = servers + names[i];
				}
				
				System.String finalServers = servers;
				java.lang.Runnable runnable = new ServerListRunnable(this, finalServers);
				UIUtils.invokeLater(this, runnable);
			}
			
			/// <summary>
			/// The wait cursor is shown only when the top form is modal. The finally block restores
			/// the earlier cursor even if the model update throws. LinksUpdater lets the model
			/// report each server it searches.
			/// </summary>
			public virtual void  updateModel()
			{
			    com.elrevia.tormelin.gui.model.ItemLinksTableModel.IUpdate updateInterest = new LinksUpdater(this);
			    Form form = UIUtils.findTopForm(this);
			    Cursor prevCursor = null;
			    if (form != null && form.Modal)
			    {
			        prevCursor = form.Cursor;
			        form.Cursor = Cursors.WaitCursor;
			    }
			    try
			    {
			        m_model.update(updateInterest);
			    }
			    finally
			    {
			        if (prevCursor != null)
			            form.Cursor = prevCursor;
			    }
			}
			
			/// <summary>
			/// After the model loads the new item, the model is set again and a structure change is
			/// fired so the grid picks up new rows and columns. Enablement is refreshed last, once
			/// the model is current.
			/// </summary>
			private void  updateModel(com.tormelin.ViewMember item)
			{
				if (m_model.getItem() != item)
				{
					int oldColCount = m_model.getColumnCount();
					m_model.setItem(item);
					updateModel();
					setModel(m_model);
					fireStructureChanged();
					outerInstance.fixEnablement();
				}
			}
			
			/// <summary>
			/// value is an offset from the current combo selection: -1 for back, +1 for forward.
			/// </summary>
			public virtual void  updateComboSelection(int value)
			{
				java.lang.Runnable runnable = new ComboSelectionRunnable(this, value);
				UIUtils.waitAndRun(outerInstance, runnable);
			}
			
			
			/// <summary>
			/// Reloads the table for whatever the combo now has selected, through waitAndRun.
			/// </summary>
			public virtual void  updateLinkedItemSelection()
			{
				java.lang.Runnable runnable = new LinkedItemSelectionRunnable(this);
				UIUtils.waitAndRun(outerInstance, runnable);
			}
			
			// ===  slick table  === //
			public override void  startSelection()
			{
				// Clear our memory
				m_selection.clear();
			}
			
			/// <summary> Gather information about an object that has been selected.</summary>
			public override void  gatherSelection(System.Object o)
			{
				// Rows that are not LinkWrapper are skipped, so getSelectedWrappedLinks returns
				// wrappers only.
				if (o is LinkWrapper)
				{
					// All our objects should be wrapped
					m_selection.add(o);
				}
			}

            /// <summary>
            /// Nothing to finish; gatherSelection has already collected the selection.
            /// </summary>
            public override void endSelection()
            {
            }
			
			/// <summary> Get the selected links</summary>
			public virtual com.tormelin.Link[] getSelectedLinks()
			{
				// Only standard links are kept, so the result can be shorter than the wrapped
				// selection or empty.
				LinkWrapper[] selectedWrappedLinks = getSelectedWrappedLinks();
				com.elrevia.tormelin.gui.util.ObjectList links = new com.elrevia.tormelin.gui.util.ObjectList();
				for (int i = 0; i < selectedWrappedLinks.Length; i++)
				{
					if (selectedWrappedLinks[i].isStandardLink())
						links.add((com.tormelin.Link) selectedWrappedLinks[i].getLinkObject());
				}
                
                int count = links.size();
                com.tormelin.Link[] returnValue = new com.tormelin.Link[count];
				links.toArray(returnValue);
				return returnValue;
			}
			
			/// <summary> Gets all of the links which are currently selected in the component.</summary>
			/// <returns> a ELinkWrapper[].  These values should probably be used
			/// to call back into the component, to handle any operations that 
			/// the user cares to do.
			/// </returns>
			public virtual LinkWrapper[] getSelectedWrappedLinks()
			{
				// Array copy of the current selection; length zero when nothing is selected.
				int count = m_selection.size();
                LinkWrapper[] returnValue = new LinkWrapper[count];
				m_selection.toArray(returnValue);
				return returnValue;
			}
			
			/// <summary>
			/// setItem ignores the item already shown, so clearing it first forces a full reload.
			/// As a side effect the history is reset to this one item.
			/// </summary>
			public virtual void  refresh()
			{
				com.tormelin.ViewMember lastItem = getItem();
				setItem(null);
				setItem(lastItem);
			}

			/// <summary>
			/// The context menu is detached from the control before it is disposed.
			/// </summary>
			protected override void  Dispose(bool disposing)
			{
                if (disposing)
                {
                    System.Windows.Forms.ContextMenu tempUnmanaged = this.ContextMenu;

                    this.ContextMenu = null;

                    if (tempUnmanaged != null)
                        tempUnmanaged.Dispose();
                }

				base.Dispose(disposing);
			}
			
			/// <summary>
			/// Double-click does the same as pressing Enter.
			/// </summary>
			public override void  handleDoubleClick()
			{
				handleEnterPressed();
			}
			
			/// <summary>
			/// Opens link properties only when that operation is enabled for the current selection.
			/// Any exception is shown to the user. Always reports the key as handled.
			/// </summary>
			public override bool handleEnterPressed()
			{
				try
				{
					// Fire the link properties operation
					LinkItemPropertiesOp op = new LinkItemPropertiesOp();
					if (op.isEnabled(this, m_handler))
						op.performAction(this, m_handler, new DefaultOperationLoggingContext());
				}
				catch (System.Exception t)
				{
					UserInput.showError(m_handler, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(t));
				}
				return true;
			}


            // As it stands, we can only do single-column sorting on grids.  This method
            // wants to detect the column to sort on, but does not bother about ascending/
            // descending.
            //
            // This method is called on all column header clicks, not just ones that result
            // in a change of sort.
            private void gv_EndSorting(System.Object sender, EventArgs ea)
            {
                // sortIndex stays -1, so every sorted column matches and the last sorted one in
                // column order wins; with single-column sorting that is the one sorted column. Its
                // position in the Columns collection is passed to the model as the column index.
                // When no column is sorted, the model is left as it is.
                DevExpress.XtraGrid.Views.Grid.GridView gv = (DevExpress.XtraGrid.Views.Grid.GridView)m_grid.MainView;
                DevExpress.XtraGrid.Columns.GridColumnCollection gcc = gv.Columns;

                int sortIndex = -1;
                int modelIndex = -1;
                int currIndex = 0;
                bool ascending = true;

                System.Collections.IEnumerator gcce = gcc.GetEnumerator();
                while (gcce.MoveNext())
                {
                    DevExpress.XtraGrid.Columns.GridColumn gc = (DevExpress.XtraGrid.Columns.GridColumn)gcce.Current;
                    if ((gc.SortIndex >= 0) && (gc.SortIndex > sortIndex))
                    {
                        modelIndex = currIndex;
                        ascending = gc.SortOrder.Equals(DevExpress.Data.ColumnSortOrder.Ascending);
                    }
                    currIndex++;
                }

                if (modelIndex != -1)
                {
                    m_model.sort(modelIndex, ascending);
                }
            }


            /*
             * Drag-drop handling (for LinkedListDisplay)
             */
            virtual public void mouse_Down(System.Object obj, MouseEventArgs args)
            {
                // Click a link to drag that link
                LinkWrapper[] links = outerInstance.m_linkTable.getSelectedWrappedLinks();
                // A drag is prepared only when exactly one link is selected; otherwise any earlier
                // drag state is cleared.
                if (links != null && links.Length == 1)
                {
                    outerInstance.m_dragLink = links[0];

                    // Value obtained from .NET SDK.  We are figuring out when the mouse has
                    // moved far enough to begin a "drag".
                    Size dragSize = SystemInformation.DragSize;

                    // Rectangle of DragSize centred on the press point. Example: DragSize 4x4 and
                    // a press at (100,50) give the rectangle (98,48,4,4). Moving outside it starts
                    // the drag.
                    outerInstance.m_dragRect = new Rectangle(new Point(
                        args.X - (dragSize.Width / 2),
                        args.Y - (dragSize.Height / 2)),
                        dragSize);
                }
                else
                {
                    // If we are not dragging, make sure that we have cleared our data.
                    outerInstance.m_dragRect = System.Drawing.Rectangle.Empty;
                    outerInstance.m_dragLink = null;
                }
            }
            /// <summary>
            /// Releasing the button without having dragged far enough cancels the pending drag.
            /// </summary>
            virtual public void mouse_Up(System.Object obj, MouseEventArgs args)
            {
                // When we stop dragging, make sure that we have cleared our data.
                outerInstance.m_dragRect = System.Drawing.Rectangle.Empty;
                outerInstance.m_dragLink = null;
            }
            /// <summary>
            /// A drag starts only when the pointer leaves m_dragRect while a link is pending.
            /// </summary>
            virtual public void mouse_Move(System.Object obj, MouseEventArgs args)
            {
                // This occurs when moving the mouse WITH the mouse button held down
                if (
                    // If our drag rect is still initialized AND...
                    !outerInstance.m_dragRect.Equals(Rectangle.Empty) &&

                    // ...we have moved far enough away from that rect AND...
                    (!outerInstance.m_dragRect.Contains(args.X, args.Y)) &&

                    // ...we have some data to drag
                    outerInstance.m_dragLink != null)
                {
                    // DoDragDrop blocks until the drop ends. Only the link's text is carried as
                    // data, so m_dragLink stays set for DropComboBox's checks until it is cleared
                    // below.
                    DragDropEffects dde = DoDragDrop(outerInstance.m_dragLink.ToString(), DragDropEffects.Move);
                    outerInstance.m_dragRect = System.Drawing.Rectangle.Empty;
                    outerInstance.m_dragLink = null;
                }
            }

			/// <summary>
			/// Carries the text built in updateSearchedServers; run writes it to the server list
			/// label of the outer LinksComponent.
			/// </summary>
			public class ServerListRunnable : java.lang.Runnable
			{
				[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
				private LinkComponent outerInstance;
				public readonly System.String servers;

				public ServerListRunnable(LinkComponent enclosingInstance, System.String servers)
				{
					outerInstance = enclosingInstance;
					this.servers = servers;
				}

				public virtual void run()
				{
					outerInstance.outerInstance.m_serverListLabel.Text = servers;
				}
			}

			/// <summary>
			/// Callback given to the model's update. Each serverSearched rebuilds the whole server
			/// list text from the model.
			/// </summary>
			public class LinksUpdater : com.elrevia.tormelin.gui.model.ItemLinksTableModel.IUpdate
			{
				[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
				private LinkComponent outerInstance;

				public LinksUpdater(LinkComponent enclosingInstance)
				{
					outerInstance = enclosingInstance;
				}

				public virtual void serverSearched()
				{
					outerInstance.updateSearchedServers();
				}
			}

			/// <summary>
			/// Moves the combo selection by offset, ignoring moves outside the history.
			/// </summary>
			public class ComboSelectionRunnable : java.lang.Runnable
			{
				[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
				private LinkComponent outerInstance;
				public readonly int offset;

				public ComboSelectionRunnable(LinkComponent enclosingInstance, int offset)
				{
					outerInstance = enclosingInstance;
					this.offset = offset;
				}

				public virtual void run()
				{
					// Sets MessageFilterImpl's running-task flag before changing the selection.
					MessageFilterImpl.setIsRunningTask(true);
					int value = outerInstance.outerInstance.m_linkedItemBox.SelectedIndex;
					// Example: 3 entries with index 2 selected. An offset of +1 gives 3, which is
					// out of range, so nothing changes. An offset of -1 selects index 1, and
					// SelectedIndexChanged then reloads the table.
					int newIndex = value + offset;
					if (newIndex >= 0 && newIndex < outerInstance.outerInstance.m_linkedItemBox.Items.Count)
						outerInstance.outerInstance.m_linkedItemBox.SelectedIndex = newIndex;
				}
			}

			/// <summary>
			/// Loads the table for the combo's selected ItemDisplay; does nothing when no such
			/// entry is selected.
			/// </summary>
			public class LinkedItemSelectionRunnable : java.lang.Runnable
			{
				[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
				private LinkComponent outerInstance;

				public LinkedItemSelectionRunnable(LinkComponent enclosingInstance)
				{
					outerInstance = enclosingInstance;
				}

				public virtual void run()
				{
					// Sets MessageFilterImpl's running-task flag before reloading.
					MessageFilterImpl.setIsRunningTask(true);
					object obj = outerInstance.outerInstance.m_linkedItemBox.SelectedItem;
					if (obj is ItemDisplay)
					{
						com.tormelin.ViewMember selectedItem = ((ItemDisplay) obj).getItem();
						outerInstance.updateModel(selectedItem);
					}
				}
			}

		}
		
		// instance variables
		private LinkComponent m_linkTable;
		/// <summary>
		/// Holds ItemDisplay entries forming the visited-item history; created as a DropComboBox.
		/// </summary>
		private System.Windows.Forms.ComboBox m_linkedItemBox;
		private System.Windows.Forms.RadioButton m_allLinksButton;
		private System.Windows.Forms.RadioButton m_enhancedLinksButton;
		private System.Windows.Forms.Button m_backLinkButton;
		private System.Windows.Forms.Button m_forwardLinkButton;
		private System.Windows.Forms.CheckBox m_includeExternalLinks;
		private System.Windows.Forms.Label m_serversSearchedLabel;
		private System.Windows.Forms.Label m_serverListLabel;
		private System.ComponentModel.IContainer components;
		
        /// <summary>
        /// Combo entry for one item. ToString supplies the text from the link model, or an empty
        /// string for a null item.
        /// </summary>
        public class ItemDisplay
		{
			private const System.String EMPTY = "";
			
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			private LinksComponent outerInstance;
			
			private com.tormelin.ViewMember m_item;

			public ItemDisplay(LinksComponent enclosingInstance, com.tormelin.ViewMember item)
			{
				outerInstance = enclosingInstance;
				m_item = null;
				m_item = item;
			}
			
			public virtual com.tormelin.ViewMember getItem()
			{
				return m_item;
			}
			
			public override System.String ToString()
			{
				if (m_item != null)
					return outerInstance.m_linkTable.getLinksTableModel().getLinkedItemDisplayValue(m_item);
				return EMPTY;
			}
		}
		
		/// <summary>
		/// Reloads the model with the current filter settings, tells the grid its structure
		/// changed, then refreshes enablement, in that order.
		/// </summary>
		public class LinksUIRunnable : java.lang.Runnable
		{
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			private LinksComponent outerInstance;

			public LinksUIRunnable(LinksComponent enclosingInstance)
			{
				outerInstance = enclosingInstance;
			}

			public virtual void run()
			{
				outerInstance.m_linkTable.updateModel();
				outerInstance.m_linkTable.fireStructureChanged();
				outerInstance.fixEnablement();
			}
		}
		
		// member variables
		private bool m_showEnhancedRadioButtons;
		
		/// <summary>
		/// Link being dragged; set by the table's mouse-down on a single selection and cleared on
		/// mouse-up or when the drag ends. Read by DropComboBox.
		/// </summary>
		private LinkWrapper m_dragLink;
		/// <summary>
		/// Rectangle.Empty means no drag is pending.
		/// </summary>
		private Rectangle m_dragRect;
		
		public LinksComponent() : this(false)
		{
		}
		
		/// <summary>
		/// m_showEnhancedRadioButtons must be set before InitializeComponent, which decides whether
		/// the radio buttons are added.
		/// </summary>
		public LinksComponent(bool showEnhancedRadioButtons)
		{
			m_dragLink = null;
			m_dragRect = Rectangle.Empty;
			
            m_showEnhancedRadioButtons = showEnhancedRadioButtons;

            InitializeComponent();
			
			// The radio buttons get layout constraints and tab stops only when they are shown.
			System.String enhancedButtonLayout = "";
			if (m_showEnhancedRadioButtons)
			{
				enhancedButtonLayout = "enhancedLinksButton.top=linkLabel.top, " + "enhancedLinksButton.right=form.right-6, " + "allLinksButton.top=linkLabel.top, " + "allLinksButton.right=enhancedLinksButton.left-6, ";
			}
			
			// Constraint names refer to the Name values set in InitializeComponent, so renaming a
			// control there requires matching changes here and in the tab order.
			System.String constraints = "linkLabel.left=form.left+6, " + "linkLabel.top=form.top+10, " + "linkedItemBox.top=form.top+6, " + "linkedItemBox.left=linkLabel.right+6" + "," + "backLinkButton.top=linkedItemBox.top-2, " + "backLinkButton.left=linkedItemBox.right+6" + "," + "forwardLinkButton.top=linkedItemBox.top-2, " + "forwardLinkButton.left=backLinkButton.right+6" + "," + enhancedButtonLayout + "" + "linkTable.top=backLinkButton.bottom+6, " + "linkTable.left=form.left+6," + "" + "linkTable.bottom=form.bottom-24, " + "linkTable.right=form.right-6," + "" + "serversSearchedLabel.top=linkTable.bottom+4, " + "serversSearchedLabel.left=form.left+6," + "" + "includeExternalLinks.top=linkTable.bottom, " + "includeExternalLinks.right=form.right-6," + "" + "serverListLabel.top=linkTable.bottom+4, " + "serverListLabel.left=serversSearchedLabel.right," + "" + "serverListLabel.right=includeExternalLinks.left-2";
			
			this.setConstraints(constraints);
			
			System.String enhancedTabstop = "";
			if (m_showEnhancedRadioButtons)
			{
				enhancedTabstop = "allLinksButton, enhancedLinksButton, ";
			}
			
			TabOrder.setTabOrder("linkLabel, linkedItemBox, backLinkButton, " + "forwardLinkButton, " + enhancedTabstop + "linkTable", this);

			// With the combo still empty, this disables navigation, the radios and the server
			// controls.
			fixEnablement();
		}
		
		/// <summary> Add the specified item to the Linked Items in this component.</summary>
		public virtual void  setItem(com.tormelin.ViewMember item)
		{
			// Replaces the history with this item; see LinkComponent.setItem.
			m_linkTable.setItem(item);
		}
		
		public virtual com.tormelin.ViewMember getItem()
		{
			return m_linkTable.getItem();
		}
		
		/// <summary>
		/// Disposes the designer container before the base control.
		/// </summary>
		protected override void  Dispose(bool disposing)
		{
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}

        /// <summary>
        /// linkLabel is a local variable, reachable only through Controls. The radios are left out
        /// of Controls when not shown. Checked values are set before their CheckedChanged handlers
        /// are attached, so construction fires no reload.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_linkTable = new LinkComponent(this);
            this.m_linkedItemBox = new DropComboBox(this);
            this.m_allLinksButton = new System.Windows.Forms.RadioButton();
            this.m_enhancedLinksButton = new System.Windows.Forms.RadioButton();
            this.m_backLinkButton = new System.Windows.Forms.Button();
            this.m_forwardLinkButton = new System.Windows.Forms.Button();
            System.Windows.Forms.Label linkLabel = new System.Windows.Forms.Label();
            this.m_includeExternalLinks = new System.Windows.Forms.CheckBox();
            this.m_serversSearchedLabel = new System.Windows.Forms.Label();
            this.m_serverListLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // linkLabel
            // 
            linkLabel.Location = new System.Drawing.Point(6, 6);
            linkLabel.Name = "linkLabel";
            linkLabel.Size = new System.Drawing.Size(48, 16);
            linkLabel.TabIndex = 0;
            linkLabel.Text = Res.getActionInfo(ResIDs.LINKS_COMPONENT_LINKED_ITEM_ACTION).getText();
            // 
            // m_linkedItemBox
            // 
            this.m_linkedItemBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_linkedItemBox.Location = new System.Drawing.Point(60, 6);
            this.m_linkedItemBox.Name = "linkedItemBox";
            this.m_linkedItemBox.Size = new System.Drawing.Size(250, 16);
            this.m_linkedItemBox.TabIndex = 1;
            this.m_linkedItemBox.SelectedIndexChanged += new System.EventHandler(this.comboSelectionChanged);
            // 
            // m_backLinkButton
            // 
            this.m_backLinkButton.Location = new System.Drawing.Point(316, 6);
            this.m_backLinkButton.Name = "backLinkButton";
            this.m_backLinkButton.Size = new System.Drawing.Size(24, 16);
            this.m_backLinkButton.TabIndex = 2;
            ButtonFactory.configureButton(this.m_backLinkButton, Res.getActionInfo(ResIDs.LINKS_COMPONENT_BACK_BUTTON));
			com.elrevia.tormelin.gui.view.IconInfo previousIcon = new com.elrevia.tormelin.gui.view.IconInfo("PreviousIcon.gif");
			this.m_backLinkButton.Image = IconCache.getIcon(previousIcon);
            this.m_backLinkButton.Click += new System.EventHandler(this.backClick);
            // 
            // m_forwardLinkButton
            // 
            this.m_forwardLinkButton.Location = new System.Drawing.Point(354, 6);
            this.m_forwardLinkButton.Name = "forwardLinkButton";
            this.m_forwardLinkButton.Size = new System.Drawing.Size(24, 16);
            this.m_forwardLinkButton.TabIndex = 3;
            ButtonFactory.configureButton(this.m_forwardLinkButton, Res.getActionInfo(ResIDs.LINKS_COMPONENT_FORWARD_BUTTON));
			com.elrevia.tormelin.gui.view.IconInfo nextIcon = new com.elrevia.tormelin.gui.view.IconInfo("NextIcon.gif");
			this.m_forwardLinkButton.Image = IconCache.getIcon(nextIcon);
			this.m_forwardLinkButton.Click += new System.EventHandler(this.forwardClick);
            // 
            // m_allLinksButton
            // 
            this.m_allLinksButton.Location = new System.Drawing.Point(460, 6);
            this.m_allLinksButton.Name = "allLinksButton";
            this.m_allLinksButton.Size = new System.Drawing.Size(48, 16);
            this.m_allLinksButton.TabIndex = 4;
            this.m_allLinksButton.Text = Res.getActionInfo(ResIDs.LINKS_COMPONENT_ALL_LINKS_RADIO_ACTION).getText();
            this.m_allLinksButton.Checked = true;
            this.m_allLinksButton.CheckedChanged += new System.EventHandler(this.allLinksChanged);
            // 
            // m_enhancedLinksButton
            // 
            this.m_enhancedLinksButton.Location = new System.Drawing.Point(514, 6);
            this.m_enhancedLinksButton.Name = "enhancedLinksButton";
            this.m_enhancedLinksButton.Size = new System.Drawing.Size(48, 16);
            this.m_enhancedLinksButton.TabIndex = 5;
            this.m_enhancedLinksButton.Text = Res.getActionInfo(ResIDs.LINKS_COMPONENT_ENHANCED_LINKS_RADIO_ACTION).getText();
            this.m_enhancedLinksButton.CheckedChanged += new System.EventHandler(this.enhancedLinksChanged);
            // 
            // m_linkTable
            // 
            this.m_linkTable.Location = new System.Drawing.Point(6, 30);
            this.m_linkTable.Name = "linkTable";
            this.m_linkTable.Size = new System.Drawing.Size(400, 150);
            this.m_linkTable.TabIndex = 6;
            // 
            // m_serversSearchedLabel
            // 
            this.m_serversSearchedLabel.Location = new System.Drawing.Point(6, 186);
            this.m_serversSearchedLabel.Name = "serversSearchedLabel";
            this.m_serversSearchedLabel.Size = new System.Drawing.Size(48, 16);
            this.m_serversSearchedLabel.TabIndex = 7;
            this.m_serversSearchedLabel.Text = Res.getActionInfo(ResIDs.LINKS_COMPONENT_SEARCHED_SERVERS).getText();
            // 
            // m_serverListLabel
            // 
            this.m_serverListLabel.Location = new System.Drawing.Point(56, 186);
            this.m_serverListLabel.Name = "serverListLabel";
            this.m_serverListLabel.Size = new System.Drawing.Size(54, 16);
            this.m_serverListLabel.TabIndex = 8;
            // 
            // m_includeExternalLinks
            // 
            this.m_includeExternalLinks.Location = new System.Drawing.Point(514, 186);
            this.m_includeExternalLinks.Name = "includeExternalLinks";
            this.m_includeExternalLinks.Size = new System.Drawing.Size(48, 16);
            this.m_includeExternalLinks.TabIndex = 9;
            this.m_includeExternalLinks.Text = Res.getActionInfo(ResIDs.LINKS_COMPONENT_EXTERNAL_BUTTON).getText();
            this.m_includeExternalLinks.Checked = this.m_linkTable.getLinksTableModel().getIncludeExternalLinks();
            this.m_includeExternalLinks.CheckedChanged += new System.EventHandler(this.includeExternalLinksChanged);
            // 
            System.Windows.Forms.Control[] arrayControl = 
            {
                linkLabel,
                this.m_linkedItemBox,
                this.m_backLinkButton,
                this.m_forwardLinkButton,
                this.m_allLinksButton,
                this.m_enhancedLinksButton,
                this.m_linkTable,
                this.m_serversSearchedLabel,
                this.m_serverListLabel,
                this.m_includeExternalLinks
            };

            if (!this.m_showEnhancedRadioButtons)
            {
                arrayControl = new System.Windows.Forms.Control[]
        {
        linkLabel,
        this.m_linkedItemBox,
        this.m_backLinkButton,
        this.m_forwardLinkButton,
        this.m_linkTable,
        this.m_serversSearchedLabel,
        this.m_serverListLabel,
        this.m_includeExternalLinks
        };
            }

            this.Controls.AddRange(arrayControl);
            this.Name = "LinksComponent";
            this.Size = new System.Drawing.Size(500, 200);
            this.ResumeLayout(false);

        }

		/// <summary>
		/// Example with 3 entries: index 0 enables forward only (0 &lt;= 1), and index 2 enables
		/// back only. The server controls are enabled only while All Links is checked and the
		/// history is not empty.
		/// </summary>
		public virtual void  fixEnablement()
		{
			bool m_itemSelected = m_linkedItemBox.Items.Count > 0;
			
			if (!m_itemSelected)
			{
				m_backLinkButton.Enabled = false;
				m_forwardLinkButton.Enabled = false;
			}
			else
			{
				m_backLinkButton.Enabled = m_linkedItemBox.SelectedIndex >= 1;
				m_forwardLinkButton.Enabled = m_linkedItemBox.SelectedIndex <= (m_linkedItemBox.Items.Count - 2);
			}

			m_allLinksButton.Enabled = m_itemSelected;
			m_enhancedLinksButton.Enabled = m_itemSelected;
			bool serversEnabled = m_itemSelected && m_allLinksButton.Checked;
			m_includeExternalLinks.Enabled = serversEnabled;
			m_serversSearchedLabel.Enabled = serversEnabled;
			m_serverListLabel.Enabled = serversEnabled;
		}

		/// <summary>
		/// Every change of combo selection, from the user or from code, reloads the table for the
		/// newly selected item.
		/// </summary>
		private void  comboSelectionChanged(System.Object sender, System.EventArgs e)
		{
			m_linkTable.updateLinkedItemSelection();
		}
		
		/// <summary>
		/// Steps one entry back in the history.
		/// </summary>
		private void  backClick(System.Object sender, System.EventArgs e)
		{
			m_linkTable.updateComboSelection(-1);
		}
		
		/// <summary>
		/// Steps one entry forward in the history.
		/// </summary>
		private void  forwardClick(System.Object sender, System.EventArgs e)
		{
			m_linkTable.updateComboSelection(+ 1);
		}
		
		/// <summary>
		/// Switching radios fires CheckedChanged on both buttons. Both handlers set the same filter
		/// value, so one switch reloads the table twice.
		/// </summary>
		private void  enhancedLinksChanged(System.Object sender, System.EventArgs e)
		{
			m_linkTable.getLinksTableModel().showEnhancedLinksOnly(m_enhancedLinksButton.Checked);
			updateLinksUI();
			
		}
		
		/// <summary>
		/// Gets the filter from the All Links button's state, the inverse of the enhanced setting.
		/// </summary>
		private void  allLinksChanged(System.Object sender, System.EventArgs e)
		{
			m_linkTable.getLinksTableModel().showEnhancedLinksOnly(!m_allLinksButton.Checked);
			updateLinksUI();
		}
		
		/// <summary>
		/// Changes whether external links are included, then reloads the table.
		/// </summary>
		private void  includeExternalLinksChanged(System.Object sender, System.EventArgs e)
		{
			m_linkTable.getLinksTableModel().setIncludeExternalLinks(m_includeExternalLinks.Checked);
			updateLinksUI();
		}

		/// <summary>
		/// Runs LinksUIRunnable through waitAndRun with this component as the control.
		/// </summary>
		private void updateLinksUI()
		{
			Runnable runner = new LinksUIRunnable(this);
            UIUtils.waitAndRun(this, runner);
		}
	}
}
