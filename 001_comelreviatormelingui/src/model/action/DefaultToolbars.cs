/*
 * Builds the desktop's toolbar sub-bars for projects, items, change packages, change-package
 * details, charts, embedded editors and view perspectives, each with one static method that works
 * on a ToolbarBuilder. Each method sets the builder's context, starts a named sub-bar, and adds
 * buttons. A button pairs an ActionInfo from Res, an optional shortcut, an icon and an Operation.
 * The method then ends the sub-bar and resets the context to null in a finally block, so the
 * context is cleared even when a step throws. Which item buttons appear depends on the view
 * perspective, the item type and whether the VCM session is read-only. The perspective bar can add
 * a search field when the server supports it.
 */
using com.elrevia.tormelin.gui.view;
using com.tormelin;
using com.tormelin.viewcomparemerge;

namespace com.elrevia.tormelin.gui.model.action
{
	/**
	 * Builds the default toolbars.
	 */
	public class DefaultToolbars
	{
		/**
		 * Configures the project identifier toolbar.
		 * @param builder The builder to operate on.
		 * @param desktop The desktop.
		 */
		public static void configureProjectToolbar(ToolbarBuilder builder, TormeLinDesktop desktop)
		{
			// Removing a sub-bar of the same name first means a repeat call rebuilds it instead of
			// adding a second "ProjectIdentifier" sub-bar.
			if (builder.containsSubBar("ProjectIdentifier"))
			{
				builder.removeSubBar("ProjectIdentifier");
			}
			// The context is set before any button is added and reset to null in the finally
			// block, even if startSubBar or an add call throws.
			builder.setContext(desktop);
			try
			{
				builder.startSubBar("ProjectIdentifier");
				builder.addButton(Res.getActionInfo(ResIDs.NEW_PROJECT_ACTION), null, ToolbarIcons.getProjectNewIcon(), new ProjectNewOp());
				builder.addButton(Res.getActionInfo(ResIDs.OPEN_PROJECT_ACTION), null, ToolbarIcons.getProjectOpenIcon(), new ProjectOpenOp());
				object activeView = desktop.getActiveView();
				// The save shortcut is left out only while a MergePreview is the active view; a
				// null active view is not a MergePreview, so the button is added.
				if (!((activeView is MergePreview)))
				{
					builder.addButton(Res.getActionInfo(ResIDs.SAVE_ACTION), null, ToolbarIcons.getProjectSaveShortcutIcon(), new ProjectSaveShortcutOp());
				}
				builder.addSeparator();
				builder.endSubBar();
			}
			finally
			{
				builder.setContext(null);
			}
		}

		/**
		* Returns the action info of a view compare/merge perspective.
		* @param perspectiveID The perspective ID.
		* @return The action info, or null if the ID is not a view compare/merge perspective.
		*/
		public static ActionInfo getVCMPerspectiveAction(string perspectiveID)
		{
			// The literal comes first in each comparison, so a null perspectiveID falls through
			// every branch to the final null instead of throwing.
			if ("VCMMerge".Equals(perspectiveID))
			{
				return Res.getActionInfo(ResIDs.ITEM_ACTIONS_VCM_MERGE_PERSPECTIVE_ACTION);
			}
			else if ("VCMCompare".Equals(perspectiveID))
			{
				return Res.getActionInfo(ResIDs.ITEM_ACTIONS_VCM_COMPARE_PERSPECTIVE_ACTION);
			}
			else if ("VCMTest".Equals(perspectiveID))
			{
				return Res.getActionInfo(ResIDs.ITEM_ACTIONS_VCM_TEST_PERSPECTIVE_ACTION);
			}
			return null;
		}


		/**
		 * Configures the item identifier toolbar.
		 * @param builder The builder to operate on.
		 * @param container The item container.
		 */
		public static void configureItemToolbar(ToolbarBuilder builder, ItemContainer container)
		{
			// The old sub-bar is removed before the null check, so a null container leaves no item
			// sub-bar at all.
			if (builder.containsSubBar("ItemIdentifier"))
			{
				builder.removeSubBar("ItemIdentifier");
			}
			if (container != null)
			{
				builder.setContext(container);
				try
				{
					builder.startSubBar("ItemIdentifier");

					Type itemType = container.getItemType();
					// isVCM covers any ID VCMSessionData recognises, while freezeActions is true
					// only for "VCMTest" and isChange only for "Change".
					string viewPerspective = DialogUtils.getViewPerspective(container);
					bool isVCM = VCMSessionData.isID(viewPerspective);
					bool freezeActions = "VCMTest".Equals(viewPerspective);


					bool isChange = "Change".Equals(viewPerspective);
					bool configureTooltips = false;
					bool isRestricted = SDKTypeUtils.isRestrictedType(itemType);

					if (isChange)
					{
						builder.addToggleButton(Res.getActionInfo(ResIDs.LAYOUT_VERTICAL_ACTION), null, ToolbarIcons.getVerticalLayout(), new ViewerLayoutOp());
						ILayout vertical = ViewerLayoutOp.getLayout(container);
						// configureTooltips is true only when a layout exists and is vertical; a
						// null layout gives false. Despite its name, it decides whether the Change
						// perspective gets the properties group and the filter chooser.
						configureTooltips = ((vertical != null) ? (vertical.isLayoutVertical() ? true : false) : false);
					}

					if (isVCM)
					{
						//add vcm save toolbar
						MergePreview vcmView = DialogUtils.getVCMView(container);
						// The VCM branch replaces all the ordinary item buttons with session save,
						// commit and change navigation.
						builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_VCM_SAVE_SESSION_ACTION), null, ToolbarIcons.getProjectSaveShortcutIcon(), new VCMSessionUpdateOp());
						if (freezeActions)
						{
							// In "VCMTest" the dialog/embedded-editor toggle is added here,
							// because the non-VCM branch that normally adds it is skipped.
							builder.addToggleButton(Res.getActionInfo(ResIDs.USE_DIALOG_OR_EMBEDDED_EDITOR_TOGGLE_BUTTON_ACTION), null, ToolbarIcons.getUseDialogOrEmbeddedEditorItem(), new UseDialogOrEmbeddedEditorOp());
							builder.addSeparator();
						}
						// For a read-only session only save, the VCMTest toggle and previous/next
						// changed remain; commit and the unresolved and locked navigation are
						// omitted.
						bool isReadonly = vcmView.getSession().isReadOnly();
						if (!isReadonly)
						{
							builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_VCM_COMMIT_CHANGES_ACTION), null, ToolbarIcons.getVCMCommitChanges(), new VCMSessionCommitOp());
							builder.addSeparator();
						}
						// In each navigation pair, false goes with the "previous" action and true
						// with the "next" action.
						builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_VCM_PREVIOUS_CHANGED_ACTION), null, ToolbarIcons.getVCMPreviousChanged(), new VCMItemFindChangedOp(false));
						builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_VCM_NEXT_CHANGED_ACTION), null, ToolbarIcons.getVCMNextChanged(), new VCMItemFindChangedOp(true));
						if (!isReadonly)
						{
							builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_VCM_PREVIOUS_UNRESOLVED_ACTION), null, ToolbarIcons.getVCMPreviousUnresolved(), new VCMItemFindUnresolvedOp(false));
							builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_VCM_NEXT_UNRESOLVED_ACTION), null, ToolbarIcons.getVCMNextUnresolved(), new VCMItemFindUnresolvedOp(true));
							builder.addSeparator();
							builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_VCM_PREVIOUS_LOCKED_ACTION), null, ToolbarIcons.getVCMPreviousLocked(), new VCMItemFindLockedOp(false));
							builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_VCM_NEXT_LOCKED_ACTION), null, ToolbarIcons.getVCMNextLocked(), new VCMItemFindLockedOp(true));
						}
					}
					else
					{
						// Item toggle
						if (!SDKTypeUtils.isAudit(itemType))
						{
							// Audit item types get no dialog/embedded-editor toggle.
							builder.addToggleButton(Res.getActionInfo(ResIDs.USE_DIALOG_OR_EMBEDDED_EDITOR_TOGGLE_BUTTON_ACTION), null, ToolbarIcons.getUseDialogOrEmbeddedEditorItem(), new UseDialogOrEmbeddedEditorOp());
							builder.addSeparator();
						}

						// Properties
						// Change items are edited in the view
						if (!isRestricted && !SDKTypeUtils.isAudit(itemType))
						{

							// Outside Change this group always appears. In Change it appears only
							// with a vertical layout. For example, a file in a vertical Change
							// view gets properties, compare properties and file diff, but no
							// add-files button.
							if (!isChange || configureTooltips)
							{
								builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_PROPERTIES_TOOLBAR_ACTION), null, ToolbarIcons.getItemPropertiesIcon(), new ItemEditOp());
								builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_COMPARE_PROPERTIES_TOOLBAR_ACTION), null, ToolbarIcons.getItemComparePropertiesIcon(), new ItemComparePropsOp());

								// The file test comes before the isChange test, so a file in the
								// Change perspective gets the diff button rather than StartVCM.
								if ( SDKTypeUtils.isFile(itemType) )
								{
									builder.addButton(Res.getActionInfo(ResIDs.FILE_ACTION_COMPARE_CONTENTS_TOOLBAR_ACTION), null, ToolbarIcons.getFileDiffIcon(), new FileDiffOp());
									if ( !isChange )
									{
										builder.addButton(Res.getActionInfo(ResIDs.FILE_ACTION_ADD_FILES_TOOLBAR_ACTION), null, ToolbarIcons.getFileAddIcon(), new FileAddOp(false));
									}
								}
								else if (isChange)
								{
									builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_STARTVCM_TOOLBAR_ACTION), null, ToolbarIcons.getStartVCMIcon(), new StartVCMOp(StartVCMOp.READ_ONLY_OR_WRITABLE));
								}
								// Item Add
								else
								{
									// A task gets the add-work button in addition to the New
									// button added below it.
									if (SDKTypeUtils.isTask(itemType))
									{
										builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_ADD_WORK_TOOLBAR_ACTION), null, ToolbarIcons.getTaskAddWorkIcon(), new TaskAddWorkOp());
									}
									// Folders and other types share the same New action info but
									// use different operations: FolderNewOp or ItemNewOp.
									if (SDKTypeUtils.isFolder(itemType))
									{
										builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_NEW_TOOLBAR_ACTION), null, ToolbarIcons.getItemNewIcon(), new FolderNewOp());
									}
									else
									{
										builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_NEW_TOOLBAR_ACTION), null, ToolbarIcons.getItemNewIcon(), new ItemNewOp());
									}
								}
								builder.addSeparator();
							}
						}


						// Send via email
						if (!isChange)
						{
							// Email is offered outside the Change perspective only, for every item
							// type.
							builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_SEND_VIA_MAIL_TOOLBAR_ACTION), null, ToolbarIcons.getItemSendMailIcon(), new ItemEmailOp());
						}


						// File check-in and check-out
						if (!isChange && SDKTypeUtils.isFile(itemType))
						{
							builder.addSeparator();
							// The check-in pair differs only in lock type: UNCHANGED keeps the
							// current lock and UNLOCKED releases it. Each button carries its own
							// quick shortcut.
							builder.addButton(Res.getActionInfo(ResIDs.FILE_ACTION_CHECKIN_TOOLBAR_ACTION), ShortcutAssignments.FILE_QUICK_CHECKIN, ToolbarIcons.getFileCheckinIcon(), new FileCheckinOp(false, ViewMember.LockType.UNCHANGED.getID()));
							builder.addButton(Res.getActionInfo(ResIDs.FILE_ACTION_CHECKIN_UNLOCK_TOOLBAR_ACTION), ShortcutAssignments.FILE_QUICK_CHECKIN_UNLOCK, ToolbarIcons.getFileCheckinUnlockIcon(), new FileCheckinOp(false, ViewMember.LockType.UNLOCKED.getID()));
							builder.addSeparator();
							builder.addButton(Res.getActionInfo(ResIDs.FILE_ACTION_CHECKOUT_TOOLBAR_ACTION), ShortcutAssignments.FILE_QUICK_CHECKOUT, ToolbarIcons.getFileCheckoutIcon(),
								new FileCheckoutOp(false, ViewMember.LockType.UNCHANGED.getID()));
							// The locking checkout uses EXCLUSIVE and passes an extra false
							// argument that the plain checkout does not.
							builder.addButton(Res.getActionInfo(ResIDs.FILE_ACTION_CHECKOUT_LOCK_TOOLBAR_ACTION), ShortcutAssignments.FILE_QUICK_CHECKOUT_LOCK, ToolbarIcons.getFileCheckoutLockIcon(),
								new FileCheckoutOp(false, ViewMember.LockType.EXCLUSIVE.getID(), false));
						}
						// Lock/Unlock
						// We also check the item type here because we don't want to
						// allow any locking/unlocking on Historical/Restricted files.
						if (!isRestricted && !isChange && !SDKTypeUtils.isAudit(itemType))
						{

							// Lock requests an EXCLUSIVE lock and unlock requests UNLOCKED, both
							// with the same false first argument as the file operations.
							builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_LOCK_TOOLBAR_ACTION), null, ToolbarIcons.getItemLockIcon(), new ItemLockOp(false, ViewMember.LockType.EXCLUSIVE.getID()));
							builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_UNLOCK_TOOLBAR_ACTION), null, ToolbarIcons.getItemUnlockIcon(), new ItemLockOp(false, ViewMember.LockType.UNLOCKED.getID()));

							if (isChange && !configureTooltips)
							{
								builder.addSeparator();
							}
						}
					}




					// Item filter chooser
					if (!isChange || configureTooltips)
					{
						// The filter chooser follows the same rule as the properties group: always
						// outside Change, and inside Change only with a vertical layout.
						builder.addFilterChooser();
					}


					// Change scope
					if (!isChange)
					{
						// The scope toggle is dropped only when isVCM holds and the perspective is
						// "VCMCompare"; every other non-Change case gets it.
						if ( !isVCM ||  !"VCMCompare".Equals(viewPerspective) )
						{
							builder.addToggleButton(Res.getActionInfo(ResIDs.ALL_DESCENDANTS_TOGGLE_BUTTON_ACTION), null, ToolbarIcons.getItemAllDescendantsIcon(), new ChangeScopeOp());
							builder.addSeparator();
						}
					}


					// List / Tree toggle
					if (!SDKTypeUtils.isAudit(itemType))
					{
						if (!isChange)
						{
							// List/tree toggles appear for tree types outside VCM, or in
							// "VCMTest", where freezeActions brings back the ordinary view
							// toggles.
							if ( !isVCM ||  freezeActions )
							{
								if (SDKTypeUtils.isTreeType(itemType))
								{
									builder.addToggleButton(Res.getActionInfo(ResIDs.LIST_DISPLAY_TOGGLE_BUTTON_ACTION), null, ToolbarIcons.getItemListViewIcon(), new ChangeListViewOp());
									builder.addToggleButton(Res.getActionInfo(ResIDs.TREE_DISPLAY_TOGGLE_BUTTON_ACTION), null, ToolbarIcons.getItemTreeViewIcon(), new ChangeTreeViewOp());
									builder.addSeparator();
								}
							}
						}

						// Link toggle
						if (!isVCM)
						{
							// One toggle button carries two operations, LinkCreateOp and
							// LinkCompleteOp.
							builder.addLinkToggleButton(Res.getActionInfo(ResIDs.CREATE_COMPLETE_LINK_TOGGLE_BUTTON_ACTION), null, ToolbarIcons.getItemLinkIcon(), new LinkCreateOp(), new LinkCompleteOp());
							builder.addSeparator();
						}

						// Details / Editors toggle
						if ( !isVCM ||  freezeActions )
						{
							// Details/embedded-editors toggles follow the same VCM rule as the
							// list/tree toggles, but they also appear in the Change perspective.
							builder.addToggleButton(Res.getActionInfo(ResIDs.DETAILS_DISPLAY_TOGGLE_BUTTON_ACTION), null, ToolbarIcons.getDetailsViewIcon(), new ChangeDetailsViewOp());
							builder.addToggleButton(Res.getActionInfo(ResIDs.EMBEDDED_EDITOR_DISPLAY_TOGGLE_BUTTON_ACTION), null, ToolbarIcons.getEmbeddedEditorsViewIcon(), new ChangeEmbeddedEditorsViewOp());
							builder.addSeparator();
						}


						// Process item
						if ( !isChange &&  !isVCM && ProcessItem.isPotentialProcessItemType(itemType))
						{
							// Set active process item menu
							ItemContainer finalContainer = container;
							// The menu context keeps the container, so the menu built later on a
							// click lists views for this container.
							IToolbarMenuContext menu = new ProcessItemMenuContext(finalContainer);

							// Build process item menu button
							builder.addMenuButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_SET_ACTIVE_PROCESS_ITEM_TOOLBAR_ACTION), null, new ProcessItemSet(), menu);
							builder.addSeparator();
						}
					}

					// endSubBar is reached only on the normal path; the finally block still resets
					// the context if an earlier add throws.
					builder.endSubBar();
				}
				finally
				{
					builder.setContext(null);
				}
			}
		}

		/**
		 * Configures the change package identifier toolbar.
		 * @param builder The builder to operate on.
		 * @param container The item container.
		 */
		public static void configureChangePackageToolbar(ToolbarBuilder builder, ItemContainer container)
		{
			// A null container adds nothing. Unlike the item toolbar, no existing
			// "ChangePackageIdentifier" sub-bar is removed first.
			if (container != null)
			{
				builder.setContext(container);
				try
				{
					builder.startSubBar("ChangePackageIdentifier");
					builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_PROPERTIES_TOOLBAR_ACTION), null, ToolbarIcons.getItemPropertiesIcon(), new ItemEditOp());
					builder.addButton(Res.getActionInfo(ResIDs.ITEM_ACTIONS_STARTVCM_TOOLBAR_ACTION), null, ToolbarIcons.getStartVCMIcon(), new StartVCMOp(StartVCMOp.READ_ONLY_OR_WRITABLE));
					builder.addFilterChooser();
					builder.endSubBar();
				}
				finally
				{
					builder.setContext(null);
				}
			}
		}


		/**
		 * Configures the Details toolbar context.
		 * @param builder The builder to operate on.
		 * @param cxt The context.
		 */
		public static void configureCPDetailsToolbar(ToolbarBuilder builder, CPDetailsContext cxt)
		{
			if (cxt != null)
			{
				builder.setContext(cxt);
				try
				{
					builder.startSubBar("CPDetailsIdentifier");
					// Each details panel adds one toggle, in array order, with CPDetailsOp keyed
					// by the panel's ID; an empty array leaves an empty sub-bar.
					CPDetailsContext.DetailsPanel[] panels = cxt.getDetailsPanels();
					for( int i = 0; i < panels.Length; i++ )
					{
						CPDetailsContext.DetailsPanel p = panels[i];
						builder.addToggleButton(p.getActionInfo(), null, p.getToolbarIcon(), new CPDetailsOp(p.getID()));
					}
					builder.endSubBar();
				}
				finally
				{
					builder.setContext(null);
				}
			}
		}

		/**
		 * Configures the chart toolbar.
		 * @param builder The builder to operate on.
		 * @param chart The chart context.
		 */
		public static void configureChartToolbar(ToolbarBuilder builder, ChartContext chart)
		{
			builder.setContext(chart);
			try
			{
				builder.startSubBar("ChartIdentifier");
				// One-shot actions use ChartOperation and on/off settings use
				// ChartToggleOperation; each receives its own integer code.
				builder.addButton(Res.getActionInfo(ResIDs.SAVE_CHART_AS_BUTTON_ACTION), null, ChartIcons.getSaveAsIcon(), new ChartOperation(0));
				// The chart's own component sits between the save-as and edit-colors buttons, in
				// the order the calls are made.
				builder.addCustomComponent(chart.getToolbarChartComponent());
				builder.addButton(Res.getActionInfo(ResIDs.EDIT_COLORS_BUTTON_ACTION), null, ChartIcons.getEditColorsIcon(), new ChartOperation(7));
				builder.addToggleButton(Res.getActionInfo(ResIDs.TOGGLE_3D_VIEW_BUTTON_ACTION), null, ChartIcons.get3DViewIcon(), new ChartToggleOperation(1));
				builder.addToggleButton(Res.getActionInfo(ResIDs.SHOW_LEGEND_BUTTON_ACTION), null, ChartIcons.getShowLegendIcon(), new ChartToggleOperation(2));
				builder.addToggleButton(Res.getActionInfo(ResIDs.SHOW_VERTICAL_LINES_BUTTON_ACTION), null, ChartIcons.getShowVerticalLinesIcon(), new ChartToggleOperation(3));
				builder.addToggleButton(Res.getActionInfo(ResIDs.SHOW_HORIZONTAL_LINES_BUTTON_ACTION), null, ChartIcons.getShowHorizontalLinesIcon(), new ChartToggleOperation(4));
				builder.addButton(Res.getActionInfo(ResIDs.EDIT_TITLES_BUTTON_ACTION), null, ChartIcons.getEditTitlesIcon(), new ChartOperation(5));
				builder.addToggleButton(Res.getActionInfo(ResIDs.TABLE_VIEW_BUTTON_ACTION), null, ChartIcons.getTableViewIcon(), new ChartToggleOperation(6));
				builder.endSubBar();
			}
			finally
			{
				builder.setContext(null);
			}
		}

		/**
		 * Configures the Embedded Editor toolbar.
		 * @param builder The builder to operate on.
		 * @param cxt The context.
		 */
		public static void configureEmbeddedEditorToolbar(ToolbarBuilder builder, EmbeddedEditorContext cxt)
		{
			// The context is cleared in the finally block and the sub-bar is ended, as in the
			// other configure methods.
			builder.setContext(cxt);
			try
			{
			builder.startSubBar("EmbeddedEditorIdentifier");
			// Each button pairs an EmbeddedEditorOp built with its own operation ID string with a
			// matching ShortcutAssignments entry.
			builder.addButton(Res.getActionInfo(ResIDs.EMBEDDED_EDITOR_COMPARE_PROPERTIES_ACTION), ShortcutAssignments.EMBEDDED_PROPERTIES_COMPARE, EmbeddedEditorIcons.getCompareIcon(), new EmbeddedEditorOp("tormelin.embeddededitor.compareproperties"));
			builder.addButton(Res.getActionInfo(ResIDs.EMBEDDED_EDITOR_OK_ACTION), ShortcutAssignments.EMBEDDED_PROPERTIES_OK, EmbeddedEditorIcons.getOkIcon(), new EmbeddedEditorOp("tormelin.embeddededitor.ok"));
			builder.addButton(Res.getActionInfo(ResIDs.EMBEDDED_EDITOR_APPLY_ACTION), ShortcutAssignments.EMBEDDED_PROPERTIES_SAVE, EmbeddedEditorIcons.getApplyIcon(), new EmbeddedEditorOp("tormelin.embeddededitor.apply"));
			builder.addButton(Res.getActionInfo(ResIDs.EMBEDDED_EDITOR_RESET_ACTION), ShortcutAssignments.EMBEDDED_PROPERTIES_RESET, EmbeddedEditorIcons.getResetIcon(), new EmbeddedEditorOp("tormelin.embeddededitor.reset"));
			builder.addButton(Res.getActionInfo(ResIDs.EMBEDDED_EDITOR_CANCEL_ACTION), ShortcutAssignments.EMBEDDED_PROPERTIES_CLOSE, EmbeddedEditorIcons.getCancelIcon(), new EmbeddedEditorOp("tormelin.embeddededitor.cancel"));
			builder.addButton(Res.getActionInfo(ResIDs.EMBEDDED_EDITOR_CLOSE_ALL_ACTION), ShortcutAssignments.EMBEDDED_PROPERTIES_CLOSE_ALL, EmbeddedEditorIcons.getCloseAllIcon(), new EmbeddedEditorOp("tormelin.embeddededitor.closeall"));
			builder.endSubBar();
			}
			finally
			{
				builder.setContext(null);
			}
		}

		/**
		 * Configures the Perspective toolbar.
		 * @param builder The builder to operate on.
		 * @param cxt The context.
		 * @param server The server.
		 */
		public static void configurePerspectiveToolbar(ToolbarBuilder builder, ViewPerspectiveContext cxt, Server server)
		{
			if (builder.containsSubBar("PerspectiveIdentifier"))
			{
				builder.removeSubBar("PerspectiveIdentifier");
			}
			builder.setContext(cxt);
			try
			{
				ViewPerspectiveContext.Perspective[] p = cxt.getPerspectives();
				// The bar is built only when there are at least two perspectives. With one or
				// none, the old sub-bar is still removed and nothing replaces it.
				if (p.Length > 1)
				{
					builder.startSubBar("PerspectiveIdentifier");
					// The search field, when present, is added before the perspective toggles, so
					// it comes first in the sub-bar.
					if (shouldShowSearch(server))
						addSearchBoxIfNotSearchPerspective(builder, cxt);
					for( int i = 0; i < p.Length; i++ )
					{
						ViewPerspectiveContext.Perspective pe = p[i];
						// Each perspective gets one toggle whose ViewPerspectiveOp is keyed by
						// that perspective's ID.
						builder.addToggleButton(pe.getActionInfo(), null, pe.getToolbarIcon(),
								new ViewPerspectiveOp(pe.getID()));
					}
					builder.endSubBar();

				}
			}
			finally
			{
				builder.setContext(null);
			}
		}
	    private static bool shouldShowSearch(Server server)
	    {
	    	// Without a server there is no feature check, so no search field is offered.
	    	if (server == null)
	    		return false;
	        bool hasFeature = server.getSupportedFeatures().supportsReleaseFourteenZeroUpdateThreeFeatures();
	        return hasFeature;
	    }

	    private static void addSearchBoxIfNotSearchPerspective(ToolbarBuilder builder, ViewPerspectiveContext cxt)
	    {
	        // The field is skipped while "Search" is the shown perspective, or when no "Search"
	        // perspective is available at all.
	        if (!("Search".Equals(cxt.getShownPerspective().getID())) && isSearchOn(cxt))
	        {
	            Operation searchOp = new OpenSearchOp();
	            string text = Res.getString(ResIDs.SEARCH_CURRENT_SERVER_TEXT);
	            // The field is registered under "SearchTextInput" with the perspective context and
	            // a text taken from resources.
	            builder.addSearchField("SearchTextInput", searchOp, cxt, text);
	            builder.addSeparator();
	        }
	    }

	    private static bool isSearchOn(ViewPerspectiveContext cxt)
	    {
	        // A linear scan; the first perspective whose ID equals "Search" returns true.
	        foreach (ViewPerspectiveContext.Perspective perspective in cxt.getPerspectives())
	        {
	            if ("Search".Equals(perspective.getID()))
	                return true;
	        }
	        return false;
	    }

		/**
		 * Menu context of the process item toolbar button.
		 */
		public class ProcessItemMenuContext : IToolbarMenuContext
		{
			/// <summary>
			/// Set once in the constructor and read each time the menu is built.
			/// </summary>
			public readonly ItemContainer m_container;

			public ProcessItemMenuContext(ItemContainer container)
			{
				m_container = container;
			}

			public virtual void buildMenu(MenuBuilder builder)
			{
				// Menu building is delegated to DefaultMenus, which fills the builder with the
				// process item views for the stored container.
				DefaultMenus.loadProcessItemViews(builder, m_container);
			}
			public virtual IconInfo getIcon() { return ToolbarIcons.getItemProcessItemIcon(); }
			public virtual IconInfo getRolloverIcon() { return ToolbarIcons.getItemProcessItemRolloverIcon(); }
			public virtual bool isMenuClick(int x, int y)
			{
				// Clicks with x of 16 or more count as menu clicks: x = 20 returns true and x = 10
				// returns false.
				return x >= 16;
			}
		}

	}
}
