/*
 * Item-level entry to the view compare/merge wizard. It decides from the selected items whether
 * the command is available and, when run, gathers the selections that scope the comparison.
 * performItemsAction builds a list of item lists. That list holds either a single process item
 * taken from a change-package grouping, or the container's selection plus those of the other
 * initialized, non-restricted type viewers. It turns the list into VCMOptions and shows the
 * wizard, and a story scope may redirect the wizard to another view. A new VCM view is created
 * only when the wizard returns true. Only isEnabled rejects MergePreview views.
 */
using System;
using com.elrevia.tormelin.gui.model;
using ViewComponent = com.elrevia.tormelin.gui.model.ViewComponent;
using ViewMember = com.tormelin.ViewMember;
using Property = com.tormelin.Property;
using ChangePackage = com.tormelin.ChangePackage;
using Audit = com.tormelin.Audit;
using ObjectList = com.elrevia.tormelin.gui.util.ObjectList;
using Folder = com.tormelin.Folder;
using Item = com.tormelin.Item;
using Type = com.tormelin.Type;
using TormeLinDesktop = com.elrevia.tormelin.gui.model.TormeLinDesktop;
using View = com.tormelin.View;
using com.elrevia.tormelin.gui;

namespace com.elrevia.tormelin.gui.model.action {
	using TormeLinDesktop = com.elrevia.tormelin.gui.model.TormeLinDesktop;
	using ViewComponent = com.elrevia.tormelin.gui.model.ViewComponent;
	
	using Audit = com.tormelin.Audit;
	using ChangePackage = com.tormelin.ChangePackage;
	
	using Folder = com.tormelin.Folder;
	using Item = com.tormelin.Item;
	using Property = com.tormelin.Property;
	using Type = com.tormelin.Type;
	using View = com.tormelin.View;
	using ViewMember = com.tormelin.ViewMember;
	using ObjectList = com.elrevia.tormelin.gui.util.ObjectList;
	
	/// <summary>Operation that shows the View Compare Merge Wizard.</summary>
	public class ViewCompareMergeItemOp:com.elrevia.tormelin.gui.model.action.ItemOperation
	{
		/// <summary>Returns the id of this operation.</summary>
        public override System.String getID()
        {
            return "tormelin.item.comparemerge";
        }
		
		/// <summary>Returns true if operation is enabled, false otherwise.</summary>
        public override bool isEnabled(ItemContainer container, com.elrevia.tormelin.gui.model.ErrorHandler h)
		{
			// Disabled without a desktop or an active view, or when the active view is a
			// MergePreview.
			TormeLinDesktop desktop = com.elrevia.tormelin.gui.DialogUtils.getDesktop(container);
			
			if (desktop != null)
			{
				View view = desktop.getActiveView();
				
                if (view != null && !(view is com.tormelin.viewcomparemerge.MergePreview))
				{
                    // Every selected change package must be committed, and at least one must be
                    // selected. The cast requires every selected item to be a ChangePackage.
                    if (isChangePackage(container))
                    {
                        IViewMembers items = container.getSelectedItems();

                        for (int i = 0; i < items.size(); i++)
                        {
                            ChangePackage cp = (ChangePackage)items.get(i);

                            if (!cp.isCommitted())
                                return false;
                        }

                        return items.size() > 0 ? true : false == true;

                    }

                    if (isVCMType(container.getItemType()))
					{
						// Sprints and stories allow exactly one selected item. Other item or
						// folder types need getValid(false) to return at least one item.
						if (SDKTypeUtils.isSprint(container.getItemType()) || SDKTypeUtils.isStory(container.getItemType()))
							return (container.getSelectedItems().size() == 1)? true: false == true;

						return getNonNewItems(container) != null? true:false != false;
					}
				}
			}
			
			return false;
		}
		
		/// <summary>Clean up resources.</summary>
        public override void cleanup()
        {
        }

        /// <summary>Performs the action for this operation.</summary>
        /// <param name="container">the invocation source.
        /// </param>
        public override void performItemsAction(ItemContainer container, ErrorHandler handler)
        {
            TormeLinDesktop desktop = DialogUtils.getDesktop(container);

            if (desktop != null)
            {
                ViewComponent activeViewComponent = desktop.getActiveViewComponent();
                
                if (activeViewComponent != null)
                {
                    ObjectList master = new com.elrevia.tormelin.gui.util.ObjectList();
                    bool memberScope = false;

                    // A single process item from a grouping takes precedence and sets member
                    // scope; the other viewers' selections are then ignored.
                    ViewMember member = this.getSelectedProcessItemFromGrouping(container);

                    if (member != null)
                    {
                        memberScope = true;
                        master.add(new com.elrevia.tormelin.gui.model.ViewMemberList(member));
                    }
                    else
                    {
                        master.add(this.getNonNewItems(container));
                        int containerIndex = -1;

                        // Change-package containers contribute only their own selection.
                        if (!this.isChangePackage(container))
                        {
                            ItemContainer[] viewers = activeViewComponent.getAllTypeViewers();

                            // Scans backward for the container among all type viewers.
                            // containerIndex ends at -1 when the container is not one of them, and
                            // then no other viewer is added.
                            for (containerIndex = viewers.Length - 1; containerIndex >= 0 && viewers[containerIndex] != container; containerIndex--)
                            {

                            }

                            if (containerIndex >= 0)
                            {
                                for (int i = 0; i < viewers.Length; i++)
                                {
                                    // The invoking container is skipped because its items were
                                    // added first. Uninitialized viewers and restricted types
                                    // contribute nothing.
                                    if (viewers[i] != container && viewers[i].isInitialized())
                                    {
                                        ItemContainer viewer = viewers[i];
                                        com.tormelin.Type type = viewer.getItemType();
                                        if (SDKTypeUtils.isRestrictedType(type))
                                        {
                                            continue;
                                        }

                                        master.add(this.getNonNewItems(viewers[i]));
                                    }
                                }
                            }
                        }
                    }

                    if (master.size() > 0)
                    {
                        IViewMembers[] selectedItems = new IViewMembers[master.size()];

                        master.toArray(selectedItems);

                        View view = desktop.getActiveView();
                        VCMOptions options = new com.elrevia.tormelin.gui.model.action.VCMOptions(view.getServer(), selectedItems, master.size() > 0, memberScope);

                        // Only when the first scope entry is a process item type of story kind can
                        // the wizard view be redirected.
                        if (options.typeScope[0] is VCMOptions.ProcessItemType)
                        {
                            VCMOptions.ProcessItemType itemType = (VCMOptions.ProcessItemType)options.typeScope[0];

                            if (SDKTypeUtils.isStory(itemType.m_type))
                            {
                                // The source is set to the active view only while associated items
                                // are looked up, then restored to its saved value, so the wizard
                                // receives the original source.
                                View savedSource = options.source;

                                if (options.source == null)
                                {
                                    options.source = view;
                                }

                                // The first item of the story scope is taken as the story.
                                Item storyItem = (Item)itemType.m_items.toElreviaItems().getAt(0);
                                Item[] assocItems = itemType.getAssociatedItems(storyItem);

                                // Each associated Task is resolved to its cross-view process
                                // items. The first item in a view other than the story's becomes
                                // the wizard view, and the outer check then ends the loop at the
                                // next associated item.
                                for (int i = 0; i < assocItems.Length; i++)
                                {
                                    if (options.bCrossProjectStory)
                                    {
                                        break;
                                    }

                                    ViewMember assocItem = assocItems[i];

                                    if (assocItem is com.tormelin.Task)
                                    {
                                        com.tormelin.Task task = (com.tormelin.Task)assocItem;
                                        ViewMember[] associatedProcesses = task.resolveAsCrossViewProcessItem();

                                        for (int j = 0; j < associatedProcesses.Length; j++)
                                        {
                                            ViewMember associatedProcess = associatedProcesses[j];

                                            if (!associatedProcess.getView().Equals(((ViewMember)storyItem).getView()))
                                            {
                                                view = associatedProcess.getView();
                                                options.bCrossProjectStory = true;
                                                break;
                                            }
                                        }
                                    }
                                }

                                options.source = savedSource;
                            }
                        }

                        // view may now be another project's view rather than the active one.
                        if (m_context.showVCMWizard(desktop, view, options))
                            com.elrevia.tormelin.gui.DialogUtils.createVCMView(options, null, desktop, handler);
                    }
                }
            }
        }
		
        /// <summary>
        /// Item types qualify except audits, folder types qualify, and anything else does not.
        /// </summary>
        private bool isVCMType(Type type)
        {
            bool valid = false;

            if (type is Item.Type)
            {
                valid = !(type is Audit.Type);
            }
            else if (type is Folder.Type)
            {
                valid = true;
            }

            return valid;
        }

        private bool isChangePackage(ItemContainer container)
        {
            return container.getItemType() is ChangePackage.Type;
        }

        /// <summary>
        /// Returns null rather than an empty list when getValid(false) finds nothing, which
        /// isEnabled treats as disabled.
        /// </summary>
        private IViewMembers getNonNewItems(ItemContainer container)
        {
            IViewMembers objs = container.getSelectedItems().getValid(false);

            return objs.size() > 0 ? objs : null;
        }

        /// <summary>
        /// A member is returned only when exactly one grouping property is selected and it is the
        /// change package's process item property. The member is read from the first selected
        /// change package.
        /// </summary>
        private ViewMember getSelectedProcessItemFromGrouping(ItemContainer container)
        {
            if (container is IGroupPropertiesSupport)
            {
                Property[] props = ((IGroupPropertiesSupport)container).getSelectedGroupProperties();

                if (props.Length == 1 && props[0] is ChangePackage.Type.ProcessItemProperty)
                {
                    ChangePackage cp = (ChangePackage)container.getSelectedItems().get(0);

                    return cp.getProcessItem();
                }
            }

            return null;
        }
	}
}
