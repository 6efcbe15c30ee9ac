/*
 * Builds the desktop client's menus. Each entry pairs an action label from Res with a newly
 * created operation object and is fed into a MenuBuilder. There are context menus for history,
 * labels, links, references, folders, change packages, item lists and view-compare-merge sessions,
 * plus the whole main menu bar. configureMainMenu clears the builder and lays out the top-level
 * submenus in a fixed order, recording counted positions in the static menuIndex table and the bar
 * size in menuCount. The configure…Menu helpers later rebuild one submenu in place through
 * renewMenuIndex and removeMenuIndex, which keep those positions in step with the bar. Static
 * flags such as m_showAdvancedMenus are read when a menu is built, so a change only shows in menus
 * built afterwards.
 */
using System;
using com.ms.vjsharp.lang;

namespace com.elrevia.tormelin.gui.model.action {

/// <summary>
/// TormeLin Default Menus
/// </summary>
public class DefaultMenus {
    /// <summary>
    /// Exit Operation
    /// </summary>
    public static ProjectExitOp m_exitOp;
    /// <summary>
    /// Help Operation
    /// </summary>
    public static HelpTopicsOp m_helpOp;
    /// <summary>
    /// Flag to turn of logoff operation in case of RAD
    /// </summary>
    public static bool m_allowLogoff = true;
    /// <summary>
    /// Represents an empty place holder Operation
    /// </summary>
    private static Operation m_emptyOp;
    /// <summary>
    /// Represents the Folder Index in <code>m_menuIndex</code>
    /// </summary>
    public const int FOLDER = 0;
    /// <summary>
    /// Represents the Item Index in <code>m_menuIndex</code>
    /// </summary>
    public const int ITEM = 1;
    /// <summary>
    /// Represents the Tools Index in <code>m_menuIndex</code>
    /// </summary>
    public const int TOOLS = 2;
    /// <summary>
    /// Represents the MDI Window Index in <code>m_menuIndex</code>
    /// </summary>
    public const int MDI = 3;
    /// <summary>
    /// Represents the VCM Session Index in <code>m_menuIndex</code>
    /// </summary>
    public const int SESSION = 4;
    /// <summary>
    /// Represents the VCM Item Index in <code>m_menuIndex</code>
    /// </summary>
    public const int DIFFERENCE = 5;
    /// <summary>
    /// The menu index array
    /// </summary>
    private static int[] menuIndex = new int[DIFFERENCE + 1];
    /// <summary>
    /// The actual menu count
    /// </summary>
    private static int menuCount;
    /// <summary>
    /// The flag indicating whether to show the advanced menu options
    /// </summary>
    public static bool m_showAdvancedMenus;

    /// <summary>
    /// Build history column header menu
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    public static void buildHistoryColumnHeaderMenu(MenuBuilder builder) => builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_SHOW_FIELDS_MENU_ACTION), new ShowHistoryFieldsOp(), null);

    /// <summary>
    /// Build linked items list column header menu
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    public static void buildLinkedItemListColumnHeaderMenu(MenuBuilder builder) {
        // Column header menu for linked-item lists: it reuses the generic show-fields and
        // sort-and-group labels but binds them to linked-item operations, so the dialogs act on
        // linked-item columns rather than on the ordinary item list.
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_SHOW_FIELDS_MENU_ACTION), new ShowLinkedItemFieldsOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_SORT_AND_GROUP_MENU_ACTION), new LinkedItemSortAndGroupOp(), null);
    }

    /// <summary>
    /// Set up change change context menu
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    public static void buildChangeMenu(MenuBuilder builder) {
        // Entries appear in the order these calls are made. Each call creates a new operation
        // instance owned by this menu, so no operation object is shared with other menus built in
        // this file.
        builder.addMenuItem(Res.getActionInfo(ResIDs.CHANGE_ITEM_PROPERTIES_ACTION), new CVItemPropertiesOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.CHANGE_PROPERTIES_ACTION), new CVChangePropertiesOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.CHANGE_COMPARE_PROPERTIES_ACTION), new CVComparePropsOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.CHANGE_COMPARE_CONTENT_ACTION), new CVCompareContentsOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.CHANGE_SHOW_CHANGED_CONTENT_ACTION), new CVShowContentsOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.CHANGE_SELECT_ACTION), new CVSelectOp(), null);
        // Include is added with addCheckMenuItem rather than addMenuItem, which makes it the only
        // check entry in this menu.
        builder.addCheckMenuItem(Res.getActionInfo(ResIDs.CHANGE_INCLUDE_ACTION), new CVIncludeOp(), null);

        // Entries added after startSubMenu belong to the Linked File submenu until the matching
        // endSubMenu. Moving a call across that pair moves the entry in or out of the submenu.
        builder.startSubMenu(Res.getActionInfo(ResIDs.LINKED_FILE_MENU));
        builder.addMenuItem(Res.getActionInfo(ResIDs.LINK_FILE_ATTACH_LABEL_MENU_ACTION), new CVFileAttachLabelOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.LINK_FILE_DETACH_LABEL_MENU_ACTION), new CVFileDetachLabelOp(), null);
        builder.endSubMenu();
    }

    /// <summary>
    /// Set up change change context menu for .NET
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    public static void buildChangeMenuDotNet(MenuBuilder builder) {
        // The .NET variant keeps only five entries: it drops change properties, the Include check
        // item and the Linked File submenu, and it uses CVSelectOpDotNet instead of CVSelectOp for
        // Select.
        builder.addMenuItem(Res.getActionInfo(ResIDs.CHANGE_ITEM_PROPERTIES_ACTION), new CVItemPropertiesOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.CHANGE_COMPARE_PROPERTIES_ACTION), new CVComparePropsOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.CHANGE_COMPARE_CONTENT_ACTION), new CVCompareContentsOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.CHANGE_SHOW_CHANGED_CONTENT_ACTION), new CVShowContentsOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.CHANGE_SELECT_ACTION), new CVSelectOpDotNet(), null);
    }

    /// <summary>
    /// Sets up history context menu
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    /// <param name="type"> The type of the history item </param>
    public static void buildHistoryMenu(MenuBuilder builder, com.tormelin.Type type) {
        // isFileType is computed once and gates two separate groups: the checkout pair at the top
        // and the content operations after compare properties. A non-file type gets only
        // properties, compare properties, references and edit comment, with separators between
        // them.
        bool isFileType = SDKTypeUtils.isFile(type);
        if (isFileType) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.HISTORY_COMPONENT_CHECK_OUT_MENU_ACTION), new HistoryCheckoutOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.HISTORY_COMPONENT_CHECK_OUT_TO_MENU_ACTION), new HistoryCheckoutToOp(), null);
            builder.addSeparator();
        }
        builder.addMenuItem(Res.getActionInfo(ResIDs.HISTORY_COMPONENT_PROPERTIES_MENU_ACTION), new HistoryItemEditOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.HISTORY_COMPONENT_COMPARE_PROPERTIES_MENU_ACTION), new HistoryComparePropsOp(), null);
        if (isFileType) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.HISTORY_COMPONENT_COMPARE_CONTENTS_MENU_ACTION), new HistoryDiffOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.HISTORY_COMPONENT_VIEW_REVISION_CONTENT_MENU_ACTION), new HistoryViewContentOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.HISTORY_COMPONENT_OPEN_REVISION_CONTENT_MENU_ACTION), new HistoryOpenContentOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.HISTORY_COMPONENT_ROLLBACK_REVISION_MENU_ACTION), new HistoryRollbackRevisionOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.HISTORY_COMPONENT_CHANGE_PACKAGE_SELECT_MENU_ACTION), new HistoryChangePackageRevisionOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.HISTORY_COMPONENT_PROCESS_ITEM_SELECT_MENU_ACTION), new HistoryProcessItemRevisionOp(), null);
        }
        builder.addSeparator();
        // References is built with ItemReferencesOp(false) here and in buildLabelsMenu, while
        // buildFolderTreeMenu passes true.
        builder.addMenuItem(Res.getActionInfo(ResIDs.HISTORY_COMPONENT_REFERENCES_MENU_ACTION), new ItemReferencesOp(false), null);
        builder.addSeparator();
        builder.addMenuItem(Res.getActionInfo(ResIDs.HISTORY_COMPONENT_EDIT_COMMENT_MENU_ACTION), new HistoryEditCommentOp(), null);
    }

    /// <summary>
    /// Sets up labels context menu
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    /// <param name="type"> The type of the labeled item </param>
    public static void buildLabelsMenu(MenuBuilder builder, com.tormelin.Type type) {
        // Restricted types lose attach, detach and edit comment. Properties, expand and collapse,
        // and references are added for every type.
        bool isRestricted = SDKTypeUtils.isRestrictedType(type);

        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LABEL_TREE_PROPERTIES_MENU_ACTION), new LabelTreePropertiesOp(), null);
        builder.addSeparator();
        if (!isRestricted) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LABEL_TREE_ATTACH_MENU_ACTION), new LabelAttachOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LABEL_TREE_DETACH_MENU_ACTION), new LabelDetachOp(), null);
            builder.addSeparator();
        }
        // For file types the label tree reuses the history menu's checkout operation classes under
        // label-tree resource labels, so both menus check out through the same kind of operation.
        bool isFileType = SDKTypeUtils.isFile(type);
        if (isFileType) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LABEL_TREE_CHECKOUT_ACTION), new HistoryCheckoutOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LABEL_TREE_CHECKOUT_TO_ACTION), new HistoryCheckoutToOp(), null);
            builder.addSeparator();
        }
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LABEL_TREE_EXPAND_ALL_MENU_ACTION), new TreeExpandAllOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LABEL_TREE_COLLAPSE_ALL_MENU_ACTION), new TreeCollapseAllOp(), null);
        builder.addSeparator();
        // This block reuses the history content operations (diff, view, open), but without the
        // rollback, change package and process item selections that buildHistoryMenu adds.
        if (isFileType) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LABEL_TREE_COMPARE_CONTENTS_MENU_ACTION), new HistoryDiffOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LABEL_TREE_VIEW_REVISION_CONTENT_MENU_ACTION), new HistoryViewContentOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LABEL_TREE_OPEN_REVISION_CONTENT_MENU_ACTION), new HistoryOpenContentOp(), null);
            builder.addSeparator();
        }
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LABEL_TREE_REFERENCES_MENU_ACTION), new ItemReferencesOp(false), null);
        // The separator sits inside the check, so for restricted types the menu ends with
        // References and no trailing separator.
        if (!isRestricted) {
            builder.addSeparator();
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LABEL_TREE_EDIT_COMMENT_MENU_ACTION), new HistoryEditCommentOp(), null);
        }
    }

    /// <summary>
    /// Sets up links context menu
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    public static void buildLinksMenu(MenuBuilder builder) {
        // Item properties for the linked item comes first, then operations on the link itself,
        // then the pin and float submenus, the Linked File submenu and the two select entries.
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_PROPERTIES_MENU_ACTION), new LinkItemPropertiesOp(), null);
        builder.addSeparator();
        builder.addMenuItem(Res.getActionInfo(ResIDs.LINK_PROPERTIES_MENU_ACTION), new LinkPropertiesOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.DELETE_LINK_MENU_ACTION), new LinkDeleteOp(), null);
        builder.addSeparator();

        // Pin and float each take two flags that follow their resource IDs: (true,false) for the
        // source entry, (false,true) for the target entry and (true,true) for both.
        builder.startSubMenu(Res.getActionInfo(ResIDs.PIN_LINK_MENU_ACTION));
        builder.addMenuItem(Res.getActionInfo(ResIDs.TO_SOURCE_ITEM_AT_TIP_MENU_ACTION), new LinkPinOp(true, false), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.TO_TARGET_ITEMS_AT_TIP_MENU_ACTION), new LinkPinOp(false, true), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.TO_SOURCE_AND_TARGET_ITEMS_AT_TIP_MENU_ACTION), new LinkPinOp(true, true), null);
        builder.endSubMenu();
        builder.addSeparator();
        builder.startSubMenu(Res.getActionInfo(ResIDs.FLOAT_LINK_MENU_ACTION));
        builder.addMenuItem(Res.getActionInfo(ResIDs.TO_SOURCE_ITEM_MENU_ACTION), new LinkFloatOp(true, false), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.TO_TARGET_ITEMS_MENU_ACTION), new LinkFloatOp(false, true), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.TO_SOURCE_AND_TARGET_ITEMS_MENU_ACTION), new LinkFloatOp(true, true), null);
        builder.endSubMenu();
        builder.addSeparator();

        // The Linked File submenu has three groups split by separators: check in and check out,
        // attach and detach label, and the two diff entries.
        builder.startSubMenu(Res.getActionInfo(ResIDs.LINKED_FILE_MENU));
        builder.addMenuItem(Res.getActionInfo(ResIDs.LINK_FILE_CHECK_IN_MENU_ACTION), new LinkFileCheckinOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.LINK_FILE_CHECK_OUT_MENU_ACTION), new LinkFileCheckoutOp(), null);
        builder.addSeparator();

        builder.addMenuItem(Res.getActionInfo(ResIDs.LINK_FILE_ATTACH_LABEL_MENU_ACTION), new LinkFileAttachLabelOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.LINK_FILE_DETACH_LABEL_MENU_ACTION), new LinkFileDetachLabelOp(), null);
        builder.addSeparator();

        builder.addMenuItem(Res.getActionInfo(ResIDs.LINK_FILE_DIFF_MENU_ACTION), new LinkFileDiffOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.LINK_FILE_DIFF_LOCAL_MENU_ACTION), new LinkFileDiffLocalOp(), null);
        builder.endSubMenu();

        // These two select entries come after the Linked File submenu closes, so they are
        // top-level entries of the links menu.
        builder.addMenuItem(Res.getActionInfo(ResIDs.LINK_SELECT_ITEM_MENU_ACTION), new LinkSelectItemOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.LINK_VIEW_SELECTED_LINKS_ITEM_MENU_ACTION), new LinkViewSelectedLinksOp(), null);
    }

    /// <summary>
    /// Sets up references context menu
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    public static void buildReferencesMenu(MenuBuilder builder) {
        // The references context menu always has these two entries: edit the referenced item's
        // properties and navigate to it.
        builder.addMenuItem(Res.getActionInfo(ResIDs.REFERENCES_EDIT_ITEM_ACTION), new ItemReferencePropertiesOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.REFERENCES_SELECT_ITEM_ACTION), new NavigateToItemReferenceOp(), null);
    }

    /// <summary>
    /// Sets up change package replay tree context menu
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    public static void buildCPReplayTreeMenu(MenuBuilder builder) {
        // Copy URL here uses the same resource label as the VCM session's change package copy URL,
        // but with the replay-tree operation CPReplayCopyURLOp.
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_PROPERTIES_MENU_ACTION), new CPReplayPropertiesOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.CPREPLAY_SELECT_IN_VIEW_ACTION), new CPReplaySelectOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_SESSION_CP_COPY_URL), new CPReplayCopyURLOp(), null);
        builder.addSeparator();
        builder.addMenuItem(Res.getActionInfo(ResIDs.CPREPLAY_TO_VIEW_ACTION), new CPReplayToViewOp(), null);
    }

    //----------------------------------------------------------------------
    // FOLDER TREE

    /// <summary>
    /// Sets up folder tree context menu
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    public static void buildFolderTreeMenu(MenuBuilder builder) {
        // The folder tree menu always starts with New and Properties. ItemEditOp is the same
        // operation class the item list uses for Properties.
        builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_NEW_MENU_ACTION), new FolderNewOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_PROPERTIES_MENU_ACTION), new ItemEditOp(), null);
        builder.addSeparator();

        // With advanced menus on, Copy URL and Trace Paste form their own group. Otherwise they
        // are absent from the folder menu.
        if (m_showAdvancedMenus) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.COPY_URL_ACTION), new CopyItemURLOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.TRACE_PASTE_ACTION), new TracePasteOp(), null);
            builder.addSeparator();
        }
        
        builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_ADD_TO_VIEW_MENU_ACTION), new AddNIVFoldersOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_CREATE_WORKING_FOLDERS_MENU_ACTION), new FolderWorkingFoldersOp(), null);
        // ItemDeleteOp(true) is the delete-local-folders entry, while the plain ItemDeleteOp()
        // further down is the ordinary Delete. The item list's folder branch repeats this pairing.
        builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_DELETE_LOCAL_MENU_ACTION), new ItemDeleteOp(true), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_OPEN_LOCAL_MENU_ACTION), new FolderOpenOp(), null);
        builder.addSeparator();
        // Show NIV folders is a check entry, so it is added with addCheckMenuItem like the other
        // toggles in this file.
        builder.addCheckMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_SHOW_NIV_FOLDERS_MENU_ACTION), new ShowNIVFoldersOp(), null);
        builder.addSeparator();
        builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_LOCK_UNLOCK_MENU_ACTION), new ItemLockOp(), null);
        builder.addSeparator();

        // Compare/merge items is offered in both modes. With advanced menus it sits at the end of
        // the Advanced submenu, after behavior, references and access rights. Otherwise it is
        // added directly, and the Labels entry and Advanced submenu are skipped.
        if (m_showAdvancedMenus) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_LABELS_MENU_ACTION), new FolderLabelsOp(), null);
            builder.startSubMenu(Res.getActionInfo(ResIDs.FOLDER_TREE_ADVANCED_MENU_ACTION));
            builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_BEHAVIOR_MENU_ACTION), new FolderBehaviorOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_REFERENCES_MENU_ACTION), new ItemReferencesOp(true), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_ACCESS_RIGHTS_MENU_ACTION), new ItemAccessRightsOp(), null);
            builder.addSeparator();
            builder.addMenuItem(Res.getActionInfo(ResIDs.VIEW_COMPARE_MERGE_ITEMS_ACTION), new ViewCompareMergeItemOp(), null);
            builder.endSubMenu();
        } else
            builder.addMenuItem(Res.getActionInfo(ResIDs.VIEW_COMPARE_MERGE_ITEMS_ACTION), new ViewCompareMergeItemOp(), null);

        builder.addSeparator();
        builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_DELETE_MENU_ACTION), new ItemDeleteOp(), null);
        builder.addSeparator();

        // The Links submenu (create, complete, cancel) is always the last part of the folder menu.
        builder.startSubMenu(Res.getActionInfo(ResIDs.FOLDER_TREE_LINKS_MENU_ACTION));
        builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_CREATE_LINK_MENU_ACTION), new LinkCreateOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_COMPLETE_LINK_MENU_ACTION), new LinkCompleteOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_CANCEL_LINK_MENU_ACTION), new LinkCancelOp(), null);
        builder.endSubMenu();
    }

    //----------------------------------------------------------------------
    // VCM SESSION

    /// <summary>
    /// Sets up vcm session context menu
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    public static void buildVCMSessionMenu(MenuBuilder builder, com.tormelin.viewcomparemerge.Session session, TormeLinDesktop desktop, ItemContainer container) {
        // The builder context is switched to the container before any entry is added. It stays set
        // after return; configureMainMenu sets its own context again before each later submenu.
        builder.setContext(container);
        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_SESSION_PROPERTIES), new VCMSessionPropertiesOp(), null);
        builder.addSeparator();

        // The three perspective entries are check items whose operations carry the same strings
        // that this file later compares against DialogUtils.getViewPerspective: "VCMCompare",
        // "VCMMerge" and "VCMTest".
        builder.addCheckMenuItem(Res.getActionInfo(ResIDs.VCM_SESSION_COMPARE), new ViewPerspectiveOp("VCMCompare"), null);
        builder.addCheckMenuItem(Res.getActionInfo(ResIDs.VCM_SESSION_MERGE), new ViewPerspectiveOp("VCMMerge"), null);
        builder.addCheckMenuItem(Res.getActionInfo(ResIDs.VCM_SESSION_TEST), new ViewPerspectiveOp("VCMTest"), null);
        builder.addSeparator();

        // All four report entries use VCMSessionReportOp and differ only in constructor flags:
        // (false), (true), (true, true) and (false, true).
        builder.startSubMenu(Res.getActionInfo(ResIDs.VCM_SESSION_REPORTS));
        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_SESSION_SUMMARY), new VCMSessionReportOp(false), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_SESSION_DIFFERENCES), new VCMSessionReportOp(true), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_SESSION_DETAILED_DIFFERENCES), new VCMSessionReportOp(true, true), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_SESSION_UPDATE), new VCMSessionReportOp(false, true), null);
        builder.endSubMenu();

        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_SESSION_COMMIT), new VCMSessionCommitOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_SESSION_RESTART), new RestartVCMOp(), null);
        builder.addSeparator();

        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_SESSION_CP_COPY_URL), new VCMSessionCPCopyURLOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_SESSION_CP_SELECT), new VCMSessionCPSelectOp(), null);
        builder.addSeparator();

        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_SESSION_SAVE), new VCMSessionUpdateOp(), null);
        // Export uses VCMSessionSaveAsOp(true). Close and Delete share VCMSessionCloseOp, with
        // false for close and true for delete.
        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_SESSION_EXPORT), new VCMSessionSaveAsOp(true), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_SESSION_CLOSE), new VCMSessionCloseOp(false), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_SESSION_DELETE), new VCMSessionCloseOp(true), null);
    }

    //----------------------------------------------------------------------
    // VCM ITEM LIST

    /// <summary>
    /// Sets up vcm item list context menu
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    public static void buildVCMItemListMenu(MenuBuilder builder, com.tormelin.viewcomparemerge.Session session, ItemContainer container) {
        // The item type is read once and used for the file-only entries and for the filter support
        // check near the end.
        com.tormelin.Type itemType = container.getItemType();

        // A read-only session gets Compare Properties instead of Properties. Both operations are
        // bound to this session.
        if (session.isReadOnly())
            builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_ITEM_COMPARE_PROPERTIES), new VCMItemComparePropsOp(session), null);
        else
            builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_ITEM_PROPERTIES), new VCMItemPropertiesOp(session), null);

        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_ITEM_NEXT_CHANGED), new VCMItemFindChangedOp(true), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_ITEM_PREVIOUS_CHANGED), new VCMItemFindChangedOp(false), null);
        // Read-only sessions stop here, after the next and previous changed navigation. Everything
        // below (unresolved navigation, merge content, locks, merge actions and filters) is
        // offered only for writable sessions.
        if (session.isReadOnly())
            return;
        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_ITEM_NEXT_UNRESOLVED), new VCMItemFindUnresolvedOp(true), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_ITEM_PREVIOUS_UNRESOLVED), new VCMItemFindUnresolvedOp(false), null);

        if (SDKTypeUtils.isFile(itemType))
            builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_ITEM_MERGE_CONTENT), new VCMItemMergeFileContent(), null);

        builder.addSeparator();
        // Lock/unlock carries the ITEM_LOCK shortcut, the same assignment used in the item list
        // and change package menus.
        builder.addMenuItem(Res.getActionInfo(ResIDs.FILE_ACTION_LOCK_UNLOCK_MENU_ACTION), new ItemLockOp(), ShortcutAssignments.ITEM_LOCK);
        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_ITEM_NEXT_LOCKED), new VCMItemFindLockedOp(true), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_ITEM_PREVIOUS_LOCKED), new VCMItemFindLockedOp(false), null);

        builder.addSeparator();
        {
            com.tormelin.viewcomparemerge.MergeAction action;
            ActionInfo ai;
            // One entry is added per merge action in the order getAllActions returns. Its label is
            // the action's own name rather than a resource text, with an empty tooltip. Each
            // operation is bound to its action and the session. An empty array adds no entries,
            // but the separator above is still added.
            com.tormelin.viewcomparemerge.MergeAction[] actions = com.tormelin.viewcomparemerge.MergeAction.getAllActions();
            for (int i = 0; i < actions.Length; i++) {
                action = actions[i];
                ai = new ActionInfo(action.getName(), ""/* no tool tip text */);
                builder.addMenuItem(ai, new VCMItemMergeActionOp(action, session), null);
            }
        }

        if (SDKTypeUtils.isFile(itemType)) {
            builder.addSeparator();
            builder.addMenuItem(Res.getActionInfo(ResIDs.VCM_ITEM_SKIP_REVISION_CONTENT), new VCMItemSkipFileRevisionContentOp(), null);
        }

        // The Filters submenu is added only in the "VCMMerge" perspective. Unlike
        // buildFiltersSubMenu, it adds Save Current Settings whenever the type supports filters,
        // without the restricted-type check.
        String viewPerspective = DialogUtils.getViewPerspective(container);
        if (StringImpl.equals("VCMMerge", viewPerspective)) {
            builder.addSeparator();
            bool hasFilters = SDKTypeUtils.supportsFiltersAndQueries(itemType);
            builder.startSubMenu(Res.getActionInfo(ResIDs.ITEM_ACTIONS_FILTERS_MENU_ACTION));
            {
                builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_SHOW_FIELDS_MENU_ACTION), new ShowFieldsOp(), null);
                builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_SORT_AND_GROUP_MENU_ACTION), new SortAndGroupOp(), null);

                if (hasFilters) {
                    builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_QUERIES_MENU_ACTION), new EditQueriesOp(), null);
                    builder.addSeparator();
                    builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_SAVE_CURRENT_SETTINGS_MENU_ACTION), new SaveSettingsOp(), null);
                    builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_RESET_CURRENT_SETTINGS_MENU_ACTION), new ResetSettingsOp(), null);
                    builder.addSeparator();
                    builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_FILTERS_MENU_ACTION), new EditFiltersOp(), null);
                }
            }
            builder.endSubMenu();
        }
    }

    /// <summary>
    /// Sets up change package context menu
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    /// <param name="container"> The ItemContainer; nothing is added when it is null </param>
    public static void buildChangePackageContextMenu(MenuBuilder builder, ItemContainer container) {
        // With a null container nothing at all is added, not even separators, because the item
        // type cannot be read.
        if (container == null)
            return;

        com.tormelin.Type itemType = container.getItemType();

        // VCM start is offered twice, with StartVCMOp.WRITABLE and StartVCMOp.READ_ONLY, followed
        // by restart and rollback.
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_STARTVCM_TOOLBAR_ACTION), new StartVCMOp(StartVCMOp.WRITABLE), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_STARTVCM_RO_TOOLBAR_ACTION), new StartVCMOp(StartVCMOp.READ_ONLY), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_RESTARTVCM_TOOLBAR_ACTION), new RestartVCMOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_ROLLBACK_TOOLBAR_ACTION), new StartRollbackVCMOp(), null);
        builder.addSeparator();
        // The shared Properties/Copy/Send/Save block is reused here, so change package menus
        // follow the audit and advanced rules of buildPropertiesCopySendSave.
        buildPropertiesCopySendSave(builder, itemType);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_COMPARE_PROPERTIES_MENU_ACTION), new ItemComparePropsOp(), null);
        buildLabelsSubMenu(builder);
        // With advanced menus, compare/merge items comes from the Advanced submenu. Otherwise it
        // is added directly, but only for non-restricted types.
        if (m_showAdvancedMenus)
            buildAdvancedSubMenu(builder, container.getItemType());
        else {
            if (!SDKTypeUtils.isRestrictedType(itemType))
                builder.addMenuItem(Res.getActionInfo(ResIDs.VIEW_COMPARE_MERGE_ITEMS_ACTION), new ViewCompareMergeItemOp(), null);
        }
        builder.addMenuItem(Res.getActionInfo(ResIDs.FILE_ACTION_LOCK_UNLOCK_MENU_ACTION), new ItemLockOp(), ShortcutAssignments.ITEM_LOCK);

        builder.addSeparator();
        // Selection, mark-as-read and Delete form one group. buildMarkItems adds nothing unless
        // the type has a read property and is not restricted.
        buildSelectionSubMenu(builder, itemType);
        buildMarkItems(builder, itemType);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_DELETE_MENU_ACTION), new ItemDeleteOp(), ShortcutAssignments.ITEM_DELETE);

        builder.addSeparator();
        // hasfilters is passed as true here, so the Filters submenu always includes queries and
        // filters for change packages, whatever the item type reports.
        buildFindItems(builder);
        buildFiltersSubMenu(builder, true, itemType);
        // Reports and charts appear only with advanced menus. Charts get isAudit false, so all
        // four chart kinds are offered.
        if (m_showAdvancedMenus) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_REPORTS_MENU_ACTION), new ItemReportOp(), null);
            buildChartsSubMenu(builder, false);
        }
    }

    /// <summary>
    /// Sets up item list context menu
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    /// <param name="container"> The ItemContainer </param>
    public static void buildItemListContextMenu(MenuBuilder builder, ItemContainer container) {
        // A null container adds nothing. Otherwise every later decision depends on the flags
        // computed next from the item type and the view perspective.
        if (container == null)
            return;

        com.tormelin.Type itemType = container.getItemType();
        String viewPerspective = DialogUtils.getViewPerspective(container);

        bool isFileType = SDKTypeUtils.isFile(itemType);
        bool isAuditType = SDKTypeUtils.isAudit(itemType);
        bool isFiltersAndQueriesType = SDKTypeUtils.supportsFiltersAndQueries(itemType);
        // isChangeType comes from the view perspective string "Change", not from the item type. In
        // that perspective most editing entries below are suppressed even for file types.
        bool isChangeType = StringImpl.equals("Change", viewPerspective);
        bool isRestricted = SDKTypeUtils.isRestrictedType(itemType);

        // Open is added for file types even in the Change perspective, ahead of the per-type
        // block.
        if (isFileType)
            builder.addMenuItem(Res.getActionInfo(ResIDs.FILE_ACTION_OPEN_MENU_ACTION), new FileOpenOp(), null);

        // The branches form one else-if chain, so only the first matching case adds entries. The
        // Change perspective matches first and adds nothing, and file types are handled before any
        // work-item type.
        if (isChangeType) {
            // no context menu items
        } else if (isFileType) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.FILE_ACTION_EDIT_MENU_ACTION), new FileEditOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_OPEN_PARENT_FOLDER_MENU_ACTION), new FolderOpenOp(), null);
        } else if (SDKTypeUtils.isChangeRequest(itemType) || SDKTypeUtils.isSprint(itemType) || SDKTypeUtils.isStory(itemType)) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_NEW_MENU_ACTION), new ItemNewOp(), null);
        } else if (SDKTypeUtils.isRequirement(itemType)) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_NEW_MENU_ACTION), new ItemNewOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_NEW_CHILD_REQUIREMENT_MENU_ACTION), new ItemNewChildOp(), null);
        } else if (SDKTypeUtils.isTask(itemType)) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_NEW_MENU_ACTION), new ItemNewOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_NEW_SUBTASK_MENU_ACTION), new ItemNewChildOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_ADD_WORK_MENU_ACTION), new TaskAddWorkOp(), null);
        } else if (SDKTypeUtils.isTopic(itemType)) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_NEW_MENU_ACTION), new ItemNewOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_RESPOND_MENU_ACTION), new ItemNewChildOp(), null);
        } else if (SDKTypeUtils.isCustomComponent(itemType) || SDKTypeUtils.isRestrictedType(itemType)) {
            if (!isRestricted) {
                builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_NEW_MENU_ACTION), new ItemNewOp(), null);
                if (SDKTypeUtils.isTreeType(itemType)) {
                    // The new-child label is a MessageFormat pattern whose first argument gets the
                    // type's display name, and the resource tooltip is kept. This entry is added
                    // only for tree types.
                    ActionInfo ai = Res.getActionInfo(ResIDs.ITEM_ACTIONS_NEW_CHILD_ITEM_MENU_ACTION);
                    String text = ai.getText();
                    String toolTip = ai.getToolTip();
                    text = java.text.MessageFormat.format(text, new Object[]{ itemType.getDisplayName() });
                    builder.addMenuItem(new ActionInfo(text, toolTip), new ItemNewChildOp(), null);
                }
            }
        } else if (SDKTypeUtils.isFolder(itemType)) {
            // Folder item lists get the same New, add-to-view, working-folders, delete-local and
            // open entries as the folder tree. New uses FolderNewOp instead of ItemNewOp.
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_NEW_MENU_ACTION), new FolderNewOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_ADD_TO_VIEW_MENU_ACTION), new AddNIVFoldersOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_CREATE_WORKING_FOLDERS_MENU_ACTION), new FolderWorkingFoldersOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_DELETE_LOCAL_MENU_ACTION), new ItemDeleteOp(true), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.FOLDER_TREE_OPEN_LOCAL_MENU_ACTION), new FolderOpenOp(), null);
        } else if (isAuditType) {
            // no context menu items
        }

        // Properties, Copy URL, Send To and Save are added for every type and perspective. The
        // audit and advanced rules live inside the helper.
        buildPropertiesCopySendSave(builder, itemType);

        // File source-control entries appear only outside the Change perspective. The CAE status
        // submenu is added only when CAEUpdateStatusOp reports itself available, with a false and
        // a true variant.
        if (isFileType && !isChangeType) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.FILE_ACTION_ADD_FILES_MENU_ACTION), new FileAddOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.FILE_ACTION_CHECK_IN_MENU_ACTION), new FileCheckinOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.FILE_ACTION_CHECK_OUT_MENU_ACTION), new FileCheckoutOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.FILE_ACTION_CHECK_OUT_ALL_MENU_ACTION), new FileCheckoutAllOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.FILE_ACTION_UPDATE_STATUS_MENU_ACTION), new FileUpdateStatusOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.FILE_ACTION_IGNORE_MENU_ACTION), new FileToggleIgnoreOp(), null);
            if (CAEUpdateStatusOp.isAvailable()) {
                builder.startSubMenu(Res.getActionInfo(ResIDs.CAE_UPDATE_STATUS_ACTION));
                builder.addMenuItem(Res.getActionInfo(ResIDs.CAE_CHECK_REVISION_ON_DISK_ACTION), new CAEUpdateStatusOp(false), null);
                builder.addMenuItem(Res.getActionInfo(ResIDs.CAE_CHECK_ALL_REVISIONS_ACTION), new CAEUpdateStatusOp(true), null);
                builder.endSubMenu();
            }
            builder.addSeparator();
        }

        // Audit types skip this whole block: no lock, move, share, info stream, compare, labels or
        // advanced entries.
        if (!isAuditType) {
            // Lock, Move and Share are further limited to non-Change, non-restricted lists, each
            // followed by a separator.
            if (!isChangeType && !isRestricted) {
                builder.addMenuItem(Res.getActionInfo(ResIDs.FILE_ACTION_LOCK_UNLOCK_MENU_ACTION), new ItemLockOp(), ShortcutAssignments.ITEM_LOCK);
                builder.addSeparator();
                builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_MOVE_MENU_ACTION), new ItemMoveOp(), null);
                builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_SHARE_MENU_ACTION), new ItemShareOp(), null);
                builder.addSeparator();
            }

            if (SDKTypeUtils.isChangeRequest(itemType)) {
                builder.addMenuItem(Res.getActionInfo(ResIDs.CR_INFO_STREAM_ACTION), new InfoStreamOp(), null);
                builder.addSeparator();
            }

            // Compare Properties is offered for every non-audit type. File types also get Compare
            // Contents through FileDiffOp.
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_COMPARE_PROPERTIES_MENU_ACTION), new ItemComparePropsOp(), null);
            if (isFileType)
                builder.addMenuItem(Res.getActionInfo(ResIDs.FILE_ACTION_COMPARE_CONTENTS_MENU_ACTION), new FileDiffOp(), null);
            // Outside the Change perspective, Labels is added only for non-restricted types. The
            // Advanced submenu or the direct compare/merge entry follows the same rule as in the
            // change package menu.
            if (!isChangeType) {
                if (!isRestricted)
                    buildLabelsSubMenu(builder);

                if (m_showAdvancedMenus)
                    buildAdvancedSubMenu(builder, container.getItemType());
                else {
                    if (!SDKTypeUtils.isRestrictedType(itemType))
                        builder.addMenuItem(Res.getActionInfo(ResIDs.VIEW_COMPARE_MERGE_ITEMS_ACTION), new ViewCompareMergeItemOp(), null);
                }
            }

            builder.addSeparator();
        }
        // Select Parent Folder and the Select submenu are added for every type and perspective.
        // The Select submenu adapts its own entries to filter support and audit types.
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_SELECT_PARENT_FOLDER_MENU_ACTION), new SelectParentFolderOp(), null);
        buildSelectionSubMenu(builder, itemType);

        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_EXPAND_ALL_MENU_ACTION), new ExpandAllOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_COLLAPSE_ALL_MENU_ACTION), new CollapseAllOp(), null);
        // The all-descendants scope toggle is a check item and is hidden in the Change
        // perspective.
        if (!isChangeType)
            builder.addCheckMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_ALL_DESCENDANTS_CHECKBOX_MENU_ACTION), new ChangeScopeOp(), null);
        builder.addSeparator();
        if (!isChangeType)
            buildMarkItems(builder, itemType);

        // Flag and remove-flag, each with its own shortcut, need a type with a flag property and a
        // non-Change perspective.
        if (!isChangeType && SDKTypeUtils.hasFlagProperty(itemType)) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_FLAG_MENU_ACTION), new ItemFlagOp(), ShortcutAssignments.ITEM_FLAG);
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_REMOVE_FLAG_MENU_ACTION), new ItemRemoveFlagOp(), ShortcutAssignments.ITEM_REMOVE_FLAG);
            builder.addSeparator();
        }

        // Delete needs all three: a non-Change perspective, a non-audit type and a non-restricted
        // type.
        if (!isChangeType && !isAuditType && !isRestricted) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_DELETE_MENU_ACTION), new ItemDeleteOp(), ShortcutAssignments.ITEM_DELETE);
            builder.addSeparator();
        }
       
        buildFindItems(builder);
        // Here the filter flag comes from the type's support for filters and queries, unlike the
        // change package menu, which always passes true.
        buildFiltersSubMenu(builder, isFiltersAndQueriesType, itemType);

        if (m_showAdvancedMenus) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_REPORTS_MENU_ACTION), new ItemReportOp(), null);
            // Charts receive isAuditType, so audit lists get only the distribution and time-series
            // charts.
            buildChartsSubMenu(builder, isAuditType);
        }

        // Links, linked files, process items and custom tools are all skipped in the Change
        // perspective. Linked files also need advanced menus.
        if (!isChangeType) {
            if (!isAuditType) {
                buildItemLinkSubMenu(builder);
                if (m_showAdvancedMenus)
                    buildItemLinkedFileSubMenu(builder);
            }

            // For potential process item types, a submenu lists the views to choose from (filled
            // by loadProcessItemViews), followed by a separate Clear entry.
            if (ProcessItem.isPotentialProcessItemType(itemType)) {
                builder.addSeparator();
                builder.startSubMenu(Res.getActionInfo(ResIDs.ITEM_ACTIONS_SET_ACTIVE_PROCESS_ITEM_MENU_ACTION));
                loadProcessItemViews(builder, container);
                builder.endSubMenu();
                builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_CLEAR_ACTIVE_PROCESS_ITEM_MENU_ACTION), new ProcessItemClear(), null);
            }

            // Custom menu items go at bottom
            bool customMenus = true;
            // Custom tool menus are shown only when the option "Workspace::CustomTools" reads "1".
            // A missing option falls back to "0", which hides them.
            try {
                com.tormelin.TormeLinClientOptions options = com.tormelin.TormeLinClientOptions.getDefault();
                String value = options.getOption("Workspace::CustomTools", "0");
                customMenus = StringImpl.equals(value, "1");
            } catch (java.io.IOException e) {
                // If reading the options fails with an IOException, the custom menus are shown,
                // the opposite of the missing-option default.
                customMenus = true;
            }
            if (customMenus)
                builder.addCustomMenus();
        }
    }

    /// <summary>
    /// Builds the part of the menu that deals with marking items
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    /// <param name="itemType"> The item type </param>
    private static void buildMarkItems(MenuBuilder builder, com.tormelin.Type itemType) {
        // The whole mark group, including its closing separator, is added only for types with a
        // read property that are not restricted, so other types leave no stray separator.
        bool isRestricted = SDKTypeUtils.isRestrictedType(itemType);
        if (SDKTypeUtils.hasReadProperty(itemType) && !isRestricted) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_MARK_AS_UNREAD_MENU_ACTION), new ItemMarkUnReadOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_MARK_AS_READ_MENU_ACTION), new ItemMarkReadOp(), null);
            // Tree types also get thread variants: ItemMarkThreadReadOp(false) for unread and
            // (true) for read.
            if (SDKTypeUtils.isTreeType(itemType)) {
                builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_MARK_THREAD_AS_UNREAD_MENU_ACTION), new ItemMarkThreadReadOp(false), null);
                builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_MARK_THREAD_AS_READ_MENU_ACTION), new ItemMarkThreadReadOp(true), null);
            }
            builder.addSeparator();
        }
    }

    /// <summary>
    /// Builds the part of the menu that deals with the Properties, Copy ST link,
    /// Send To and Save items.
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    /// <param name="itemType"> The item type </param>
    private static void buildPropertiesCopySendSave(MenuBuilder builder, com.tormelin.Type itemType) {
        // Audit types skip Properties and bulk update, and get Export instead of Save Shortcut at
        // the end. Copy URL and Send To are added for every type.
        bool isAudit = SDKTypeUtils.isAudit(itemType);

        if (!isAudit) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_PROPERTIES_MENU_ACTION), new ItemEditOp(), ShortcutAssignments.ITEM_PROPERTIES);
            // Bulk update is offered only for change requests, requirements, tasks and custom
            // components.
            if (SDKTypeUtils.isChangeRequest(itemType) || SDKTypeUtils.isRequirement(itemType) || SDKTypeUtils.isTask(itemType) || SDKTypeUtils.isCustomComponent(itemType))
                builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_BULK_UPDATE_MENU_ACTION), new ItemBulkEditOp(), null);
            builder.addSeparator();
        }

        builder.addMenuItem(Res.getActionInfo(ResIDs.COPY_URL_ACTION), new CopyItemURLOp(), null);
        // Trace copy and paste, with their shortcuts, need all three conditions: advanced menus
        // on, the type is not a change package, and the type is not restricted.
        if (m_showAdvancedMenus && !SDKTypeUtils.isChangePackage(itemType))
            if (!SDKTypeUtils.isRestrictedType(itemType)) {
                builder.addMenuItem(Res.getActionInfo(ResIDs.TRACE_COPY_ACTION), new TraceCopyOp(), ShortcutAssignments.TRACE_COPY);
                builder.addMenuItem(Res.getActionInfo(ResIDs.TRACE_PASTE_ACTION), new TracePasteOp(), ShortcutAssignments.TRACE_PASTE);
            }
        builder.addSeparator();
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_SEND_TO_MENU_ACTION), new ItemEmailOp(), null);
        if (isAudit)
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_EXPORT_MENU_ACTION), new ItemExportOp(), null);
        else
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_SAVE_SHORTCUT_MENU_ACTION), new ItemSaveShortcutOp(), null);
        builder.addSeparator();
    }

    /// <summary>
    /// Builds the part of the menu that deals with "Findindg" items
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    private static void buildFindItems(MenuBuilder builder) {
        // The Find submenu uses one operation class three times: no argument for Find, true for
        // Find Next and false for Find Previous, each with its own shortcut.
        builder.startSubMenu(Res.getActionInfo(ResIDs.ITEM_ACTIONS_FIND_MENU));
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_FIND_MENU_ACTION), new ItemFindOp(), ShortcutAssignments.ITEM_FIND);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_FIND_NEXT_MENU_ACTION), new ItemFindOp(true), ShortcutAssignments.ITEM_FIND_NEXT);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_FIND_PREVIOUS_MENU_ACTION), new ItemFindOp(false), ShortcutAssignments.ITEM_FIND_PREV);
        builder.endSubMenu();
    }

    /// <summary>
    /// Builds the part of the menu that deals with "Labels" menu items
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    private static void buildLabelsSubMenu(MenuBuilder builder) {
        builder.startSubMenu(Res.getActionInfo(ResIDs.ITEM_ACTIONS_LABELS_MENU_ACTION));
        // New Label appears only with advanced menus. Attach and Detach are always in the Labels
        // submenu.
        if (m_showAdvancedMenus)
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_NEW_LABEL_MENU_ACTION), new ItemLabelNewOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_ATTACH_MENU_ACTION), new ItemLabelAttachOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_DETACH_MENU_ACTION), new ItemLabelDetachOp(), null);
        builder.endSubMenu();
    }

    /// <summary>
    /// Builds the part of the menu that deals with the Advanced sub-menu items
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    /// <param name="itemType"> The item type </param>
    private static void buildAdvancedSubMenu(MenuBuilder builder, com.tormelin.Type itemType) {
        // Export is always first. What follows depends on whether the type is a folder, a change
        // package or something else.
        bool isChangePackage = SDKTypeUtils.isChangePackage(itemType);
        bool isFolder = SDKTypeUtils.isFolder(itemType);

        builder.startSubMenu(Res.getActionInfo(ResIDs.ITEM_ACTIONS_ADVANCED_MENU_ACTION));

        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_EXPORT_MENU_ACTION), new ItemExportOp(), null);
        builder.addSeparator();
        // A folder gets FolderBehaviorOp. Any other type except a change package gets
        // ItemBehaviorOp plus item access rights. A change package gets neither.
        if (isFolder)
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_BEHAVIOR_MENU_ACTION), new FolderBehaviorOp(), null);
        else
            if (!isChangePackage) {
                builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_BEHAVIOR_MENU_ACTION), new ItemBehaviorOp(), null);
                builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_ITEM_ACCESS_RIGHTS_MENU_ACTION), new ItemAccessRightsOp(), null);
            }
        // Component access rights is added for every type, including folders and change packages.
        builder.addMenuItem(Res.getActionInfo(ResIDs.COMPONENT_ACCESS_RIGHTS_MENU_ACTION), new ComponentAccessRightsOp(), null);
        if (!isFolder && !isChangePackage)
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_CUSTOMIZE_MENU_ACTION), new CustomizeTypeOp(), null);
        // Restricted types normally lose compare/merge items here, but stories and sprints keep it
        // even when restricted.
        if (SDKTypeUtils.isStory(itemType) || SDKTypeUtils.isSprint(itemType) || !SDKTypeUtils.isRestrictedType(itemType)) {
            builder.addSeparator();
            builder.addMenuItem(Res.getActionInfo(ResIDs.VIEW_COMPARE_MERGE_ITEMS_ACTION), new ViewCompareMergeItemOp(), null);
        }
        builder.endSubMenu();
    }

    /// <summary>
    /// Builds the "Selection" menu items
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    private static void buildSelectionSubMenu(MenuBuilder builder, com.tormelin.Type itemType) {
        // Select All is always present. By Query needs filter support, and By Label is hidden for
        // audit types.
        builder.startSubMenu(Res.getActionInfo(ResIDs.ITEM_ACTIONS_SELECT_MENU_ACTION));
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_SELECT_ALL_MENU_ACTION), new ItemSelectAllOp(), ShortcutAssignments.ITEM_SELECTALL);
        if (SDKTypeUtils.supportsFiltersAndQueries(itemType))
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_BY_QUERY_MENU_ACTION), new ItemSelectByQueryOp(), null);
        if (!SDKTypeUtils.isAudit(itemType))
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_BY_LABEL_MENU_ACTION), new ItemSelectByLabelOp(), null);
        builder.endSubMenu();
    }

    /// <summary>
    /// Builds the "Charts" menu items
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    private static void buildChartsSubMenu(MenuBuilder builder, bool isAudit) {
        builder.startSubMenu(Res.getActionInfo(ResIDs.ITEM_ACTIONS_CHARTS_MENU_ACTION));
        // Audit types get only the distribution and time-series charts. Simple and correlation
        // charts need a non-audit type.
        if (!isAudit)
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_SIMPLE_CHART_MENU_ACTION), new ItemChartOp(ItemChartOp.SIMPLE_CHART), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_DISTRIBUTION_CHART_MENU_ACTION), new ItemChartOp(ItemChartOp.DISTRIBUTION_CHART), null);
        if (!isAudit)
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_CORRELATION_CHART_MENU_ACTION), new ItemChartOp(ItemChartOp.CORRELATION_CHART), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_TIME_SERIES_CHART_MENU_ACTION), new ItemChartOp(ItemChartOp.TIME_SERIES_CHART), null);
        builder.endSubMenu();
    }

    /// <summary>
    /// Builds the "Filters" menu items
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    private static void buildFiltersSubMenu(MenuBuilder builder, bool hasfilters, com.tormelin.Type itemType) {
        // Show Fields and Sort and Group are always present. The query, settings and filter
        // entries follow only when hasfilters is true.
        builder.startSubMenu(Res.getActionInfo(ResIDs.ITEM_ACTIONS_FILTERS_MENU_ACTION));
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_SHOW_FIELDS_MENU_ACTION), new ShowFieldsOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_SORT_AND_GROUP_MENU_ACTION), new SortAndGroupOp(), null);

        if (hasfilters) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_QUERIES_MENU_ACTION), new EditQueriesOp(), null);
            builder.addSeparator();
            // Save Current Settings is hidden for restricted types, while Reset stays available to
            // them.
            if (!SDKTypeUtils.isRestrictedType(itemType))
                builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_SAVE_CURRENT_SETTINGS_MENU_ACTION), new SaveSettingsOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_RESET_CURRENT_SETTINGS_MENU_ACTION), new ResetSettingsOp(), null);
            builder.addSeparator();
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_FILTERS_MENU_ACTION), new EditFiltersOp(), null);
        }
        builder.endSubMenu();
    }

    /// <summary>
    /// Builds the "Links"sub-menu items
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    private static void buildItemLinkSubMenu(MenuBuilder builder) {
        // Only Cancel Link carries a shortcut in the Links submenu.
        builder.startSubMenu(Res.getActionInfo(ResIDs.ITEM_ACTIONS_LINKS_MENU_ACTION));
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_CREATE_LINK_MENU_ACTION), new LinkCreateOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_COMPLETE_LINK_MENU_ACTION), new LinkCompleteOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_CANCEL_LINK_MENU_ACTION), new LinkCancelOp(), ShortcutAssignments.ITEM_CANCEL_LINK);
        builder.endSubMenu();
    }

    /// <summary>
    /// Builds the "Linked Files"sub-menu items
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    private static void buildItemLinkedFileSubMenu(MenuBuilder builder) {
        // The Linked Files submenu offers check in all and check out all, then select-all and
        // add-selection, split by a separator.
        builder.startSubMenu(Res.getActionInfo(ResIDs.ITEM_ACTIONS_LINKED_FILES_MENU_ACTION));
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_LINKED_FILES_CHECKIN_ALL_MENU_ACTION), new ItemFileLinkCheckinAllOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_LINKED_FILES_CHECKOUT_ALL_MENU_ACTION), new ItemFileLinkCheckoutAllOp(), null);
        builder.addSeparator();
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_LINKED_FILES_SELECT_ALL_MENU_ACTION), new ItemFileLinkSelectAllOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_ACTIONS_LINKED_FILES_ADD_SELECTION_MENU_ACTION), new ItemFileLinkAddSelectionOp(), null);
        builder.endSubMenu();
    }

    //----------------------------------------------------------------------
    // ITEM LIST COLUMN HEADER

    /// <summary>
    /// Sets up item list column header menu
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    /// <param name="itemType"> The type of the selected item type. Must never be null. </param>
    public static void buildItemListColumnHeaderMenu(MenuBuilder builder, com.tormelin.Type itemType) {
        // The column header menu matches the Filters submenu, except that Save Current Settings is
        // not hidden for restricted types here.
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_SHOW_FIELDS_MENU_ACTION), new ShowFieldsOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_SORT_AND_GROUP_MENU_ACTION), new SortAndGroupOp(), null);
        if (SDKTypeUtils.supportsFiltersAndQueries(itemType)) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_QUERIES_MENU_ACTION), new EditQueriesOp(), null);
            builder.addSeparator();
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_SAVE_CURRENT_SETTINGS_MENU_ACTION), new SaveSettingsOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_RESET_CURRENT_SETTINGS_MENU_ACTION), new ResetSettingsOp(), null);
            builder.addSeparator();
            builder.addMenuItem(Res.getActionInfo(ResIDs.ITEM_LIST_COMPONENT_FILTERS_MENU_ACTION), new EditFiltersOp(), null);
        }
    }

    //---------------------------------------------------------------------
    // VIEW CONTEXT

    /// <summary>
    /// Sets up view context menu
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    public static void buildViewContextMenu(MenuBuilder builder) {
        // New and Delete view, and later access rights, labels and promotion, appear only with
        // advanced menus. Select view and configuration, properties and both compare/merge entries
        // are always present.
        if (m_showAdvancedMenus) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.VIEW_NEW_ACTION), new ViewNewOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.VIEW_DELETE_ACTION), new ViewDeleteOp(), null);
            builder.addSeparator();
        }

        builder.addMenuItem(Res.getActionInfo(ResIDs.VIEW_SELECT_VIEW_ACTION), new ViewSelectViewOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.VIEW_SELECT_CONFIGURATION_ACTION), new ViewSelectCfgOp(), null);
        builder.addSeparator();
        builder.addMenuItem(Res.getActionInfo(ResIDs.VIEW_PROPERTIES_ACTION), new ViewPropertiesOp(), null);
        if (m_showAdvancedMenus) {
            builder.addMenuItem(Res.getActionInfo(ResIDs.VIEW_ACCESS_RIGHTS_ACTION), new ViewAccessRightsOp(), null);
            builder.addSeparator();
            builder.addMenuItem(Res.getActionInfo(ResIDs.VIEW_LABELS_ACTION), new ViewLabelsOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.VIEW_PROMOTION_ACTION), new ViewPromotionOp(), null);
        }
        builder.addSeparator();
        builder.addMenuItem(Res.getActionInfo(ResIDs.VIEW_COMPARE_MERGE_ACTION), new ViewCompareMergeOp(), null);
        builder.addMenuItem(Res.getActionInfo(ResIDs.VIEW_COMPARE_MERGE_ACTIVE_PI_ACTION), new ActivePIViewCompareMergeOp(), null);
    }

    //---------------------------------------------------------------------
    // PROJECT MENU & TOOLS MENU

    /// <summary>
    /// Configures the main menu of a desktop frame container
    /// </summary>
    /// <param name="builder"> The menu builder </param>
    /// <param name="desktop"> The enclosing desktop frame </param>
    /// <param name="folderContainer"> The ItemContainer view that owns the focus </param>
    /// <param name="container"> The ItemContainer view of the item list </param>
    public static void configureMainMenu(MenuBuilder builder, TormeLinDesktop desktop, ItemContainer folderContainer, ItemContainer container) {
        // The builder is cleared first, and all menu positions are rebuilt from scratch on each
        // call. Any menuIndex values from an earlier bar become stale until the reset below.
        builder.clear();
        builder.setContext(desktop);
        {
            com.tormelin.View view = desktop.getActiveView();
            // hasView needs both an active view and a folder container. hasContainer needs an
            // active view and an item container, so with no active view neither the View, Folder,
            // Item nor Window menus are added.
            bool hasView = (view == null || folderContainer == null) ? false : true;
            bool hasContainer = (view == null || container == null) ? false : true;
            String viewPerspective = DialogUtils.getViewPerspective(container);
            // The VCM session case applies only when there is a container and its perspective
            // string is recognised by VCMSessionData.isID. It decides between Session and View,
            // and changes the Folder and Item rules.
            bool hasVCMSessionId = (!hasContainer || !VCMSessionData.isID(viewPerspective)) ? false : true;

            // Every slot is reset to -1 (absent) and menuCount to 0. Each counted submenu below
            // then takes the current menuCount as its position.
            for (int i = 0; i < menuIndex.Length; ++i)
                menuIndex[i] = -1;
            menuCount = 0;

            builder.startSubMenu(Res.getActionInfo(ResIDs.PROJECT_MENU));
            if (m_showAdvancedMenus)
                builder.addMenuItem(Res.getActionInfo(ResIDs.PROJECT_NEW_ACTION), new ProjectNewOp(), ShortcutAssignments.PROJECT_NEW);
            builder.addMenuItem(Res.getActionInfo(ResIDs.PROJECT_OPEN_ACTION), new ProjectOpenOp(), ShortcutAssignments.PROJECT_OPEN);
            builder.addMenuItem(Res.getActionInfo(ResIDs.PROJECT_CLOSE_ACTION), new ProjectCloseOp(), null);
            builder.addSeparator();
            builder.addMenuItem(Res.getActionInfo(ResIDs.PROJECT_OPEN_SHORTCUT_ACTION), new ProjectOpenShortcutOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.PROJECT_SAVE_SHORTCUT_AS_ACTION), new ProjectSaveShortcutOp(), null);
            builder.addSeparator();
            builder.addMenuItem(Res.getActionInfo(ResIDs.OPEN_URL_ACTION), new OpenURLOp(), null);
            if (hasContainer)
                builder.addMenuItem(Res.getActionInfo(ResIDs.OPEN_AGILE_ACTION), new OpenAgileOp(), null);
            builder.addSeparator();
            // The recent-projects list is filled by reloadRecentProjects, the same method the add,
            // replace and remove helpers call after changing the stored list.
            builder.addRecentProjectsMenu(Res.getActionInfo(ResIDs.PROJECT_RECENT_PROJECT_MENU));
            reloadRecentProjects(builder, desktop);
            builder.endSubMenu(); // Project
            builder.addSeparator();
            if (hasContainer && m_showAdvancedMenus) {
                builder.addMenuItem(Res.getActionInfo(ResIDs.PROJECT_PROPERTIES_ACTION), new ProjectPropertiesOp(), null);
                builder.addMenuItem(Res.getActionInfo(ResIDs.PROJECT_ACCESS_RIGHTS_ACTION), new ProjectAccessRightsOp(), null);
                builder.addMenuItem(Res.getActionInfo(ResIDs.PROJECT_DELETE_ACTION), new ProjectDeleteOp(), null);
                builder.addSeparator();
                builder.addMenuItem(Res.getActionInfo(ResIDs.PROJECT_CONNECTION_PROPERTIES_MENU_ACTION), new ProjectConnectionPropsOp(), null);
                builder.addSeparator();
            }
            // m_allowLogoff can remove Log Off. Exit is always added, using m_exitOp when it is
            // set and a new ProjectExitOp otherwise.
            if (m_allowLogoff)
                builder.addMenuItem(Res.getActionInfo(ResIDs.PROJECT_LOG_OFF_ACTION), new ProjectLogOffOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.PROJECT_EXIT_ACTION), (m_exitOp != null) ? m_exitOp : new ProjectExitOp(), null);
            builder.endSubMenu(); // Project
            // Project is always at position 0 and is counted, but it has no menuIndex slot.
            ++menuCount;

            // Session and View are exclusive. In a VCM perspective the Session menu appears only
            // if a merge preview exists. Otherwise a container gives the View menu, which is
            // counted but has no slot.
            if (hasVCMSessionId) {
                {
                    com.tormelin.viewcomparemerge.MergePreview mergePreview = DialogUtils.getVCMView(container);
                    // If there is no merge preview, no Session submenu is added or counted.
                    if (mergePreview != null) {
                        builder.startSubMenu(Res.getActionInfo(ResIDs.VCM_SESSION_MENU));
                        buildVCMSessionMenu(builder, mergePreview.getSession(), desktop, container);
                        builder.endSubMenu(); // Session
                        // The slot takes the value before the increment. With Project at 0,
                        // Session gets position 1 and menuCount becomes 2.
                        menuIndex[SESSION] = menuCount++;
                    }
                }
            } else if (hasContainer) {
                builder.startSubMenu(Res.getActionInfo(ResIDs.VIEW_MENU));
                buildViewContextMenu(builder);
                builder.endSubMenu(); // View
                ++menuCount;
            }

            // Folder menu, hidden in VCM perspectives other than the test perspective
            if (hasView && (!hasVCMSessionId || StringImpl.equals("VCMTest", viewPerspective))) {
                // The Folder menu is built with the folder container as context. In the "Change"
                // perspective it becomes the change package menu, built from the item container
                // rather than the folder container.
                builder.setContext(folderContainer);
                if (StringImpl.equals("Change", viewPerspective)) {
                    builder.startSubMenu(Res.getActionInfo(ResIDs.CHANGE_PACKAGE_MENU_ACTION));
                    buildChangePackageContextMenu(builder, container);
                } else {
                    builder.startSubMenu(Res.getActionInfo(ResIDs.FOLDER_TREE_FOLDER_MENU_ACTION));
                    buildFolderTreeMenu(builder);
                }
                builder.endSubMenu(); // Folder
                // In a plain view with both containers, Project is 0 and View is 1, so FOLDER
                // becomes 2 and menuCount becomes 3.
                menuIndex[FOLDER] = menuCount++;
            }

            // The item container is the context for both the Item and Difference menus.
            builder.setContext(container);
            if (hasVCMSessionId) {
                // In a VCM perspective the Item menu appears only in "VCMTest". The Difference
                // menu is then added after it whenever a merge preview exists.
                if (StringImpl.equals("VCMTest", viewPerspective)) {
                    // Item menu, shown only for the test perspective
                    com.tormelin.Type itemType = container.getItemType();
                    builder.startSubMenu(SDKDisplayNames.getComponentMenuInfo(itemType));
                    buildItemListContextMenu(builder, container);
                    builder.endSubMenu(); // Item
                    menuIndex[ITEM] = menuCount++;
                }
                {
                    com.tormelin.viewcomparemerge.MergePreview mergePreview = DialogUtils.getVCMView(container);
                    if (mergePreview != null) {
                        builder.startSubMenu(Res.getActionInfo(ResIDs.VCM_ITEM_MENU));
                        buildVCMItemListMenu(builder, mergePreview.getSession(), container);
                        builder.endSubMenu(); // Difference
                        menuIndex[DIFFERENCE] = menuCount++;
                    }
                }
            } else if (hasContainer && container != null) {
                // Outside VCM, change package item types get no Item menu, so ITEM stays -1 and
                // the following menus take its place.
                com.tormelin.Type itemType = container.getItemType();
                if (!SDKTypeUtils.isChangePackage(itemType)) {
                    builder.startSubMenu(SDKDisplayNames.getComponentMenuInfo(itemType));
                    buildItemListContextMenu(builder, container);
                    builder.endSubMenu(); // Item
                    menuIndex[ITEM] = menuCount++;
                }
            }

            // The context goes back to the desktop for Tools, Window and Help. Tools is always
            // present and always recorded in its slot.
            builder.setContext(desktop);
            builder.startSubMenu(Res.getActionInfo(ResIDs.TOOLS_MENU));
            builder.addMenuItem(Res.getActionInfo(ResIDs.TOOLS_PERSONAL_OPTIONS_ACTION), new ToolsPersonalOptionsOp(), null);
            builder.addMenuItem(Res.getActionInfo(ResIDs.TOOLS_MY_ACCOUNT_ACTION), new ToolsMyAccountOp(), null);
            if (m_showAdvancedMenus)
                builder.addMenuItem(Res.getActionInfo(ResIDs.TORMELIN_LOG_MENU_ACTION), new ToolsTormeLinLogOp(), null);
            builder.addCheckMenuItem(Res.getActionInfo(ResIDs.WINDOW_MENU_DISPLAY_ADVANCED_ACTION), new MenuDisplayOp(), null);
            builder.addToolExtensions();
            builder.endSubMenu(); // Tools
            // Continuing the plain-view example, ITEM is 3, so TOOLS becomes 4.
            menuIndex[TOOLS] = menuCount++;

            // The Window menu needs a container. Its position is kept in the MDI slot, 5 in the
            // plain-view example.
            if (hasContainer) {
                builder.startSubMenu(Res.getActionInfo(ResIDs.WINDOW_MENU));
                builder.addMenuItem(Res.getActionInfo(ResIDs.WINDOW_CASCADE_ACTION), new WindowCascadeOp(), null);
                builder.addMenuItem(Res.getActionInfo(ResIDs.WINDOW_TILE_HORIZONTALLY_ACTION), new WindowTileHorizontallyOp(), null);
                builder.addMenuItem(Res.getActionInfo(ResIDs.WINDOW_TILE_VERTICALLY_ACTION), new WindowTileVerticallyOp(), null);
                builder.addMenuItem(Res.getActionInfo(ResIDs.WINDOW_ARRANGE_ICONS_ACTION), new WindowArrangeIconsOp(), null);
                builder.addSeparator();
                builder.addMenuItem(Res.getActionInfo(ResIDs.WINDOW_REFRESH_ACTION), new WindowFullRefreshOp(), ShortcutAssignments.REFRESH_FULL);
                builder.addMenuItem(Res.getActionInfo(ResIDs.WINDOW_COMPONENT_REFRESH_ACTION), new WindowComponentCollapseOp(false), ShortcutAssignments.REFRESH_COMPONENT);
                builder.addMenuItem(Res.getActionInfo(ResIDs.WINDOW_COMPONENT_REFRESH_COLLAPSE_ACTION), new WindowComponentCollapseOp(true), ShortcutAssignments.REFRESH_COMPONENT_COLLAPSE);
                builder.endSubMenu(); // Window
                menuIndex[MDI] = menuCount++;
            }

            // Help uses m_helpOp when it is set. Like Project, it is counted but has no slot.
            builder.startSubMenu(Res.getActionInfo(ResIDs.HELP_MENU));
            builder.addMenuItem(Res.getActionInfo(ResIDs.HELP_TOPICS_ACTION), (m_helpOp != null) ? m_helpOp : new HelpTopicsOp(), ShortcutAssignments.HELP_TOPICS);
            builder.addSeparator();
            builder.addMenuItem(Res.getActionInfo(ResIDs.HELP_DOWNLOAD_UPDATE_ACTION), new global::DownloadClientUpdateOp(), null);
            builder.addSeparator();
            builder.addMenuItem(Res.getActionInfo(ResIDs.HELP_ABOUT_ACTION), new HelpAboutOp(), null);
            builder.endSubMenu();
            // The full plain-view bar is Project 0, View 1, Folder 2, Item 3, Tools 4, Window 5
            // and Help 6, leaving menuCount at 7.
            ++menuCount;
        }
    }

    //---------------------------------------------------------------------
    // Menu Index

    /// <summary>
    /// Gets the number of the (main) menu items in the menu bar
    /// </summary>
    /// <returns> the number of the (main) menu items in the menu bar </returns>
    public static int getMenuCount() => menuCount;

    /// <summary>
    /// Gets the table index of the tools menu
    /// </summary>
    public static int getToolsMenuIndex(int count) => menuIndex[TOOLS];

    /// <summary>
    /// Gets the table index of the MDI window menu
    /// </summary>
    public static int getMDIMenuIndex() => menuIndex[MDI];

    /// <summary>
    /// Gets the table index of the menu or -1 if it is not available
    /// </summary>
    public static int getMenuIndex(int menu) => (menu >= 0 && menu < menuIndex.Length) ? menuIndex[menu] : -1;

    /// <summary>
    /// Removes the specified menu index
    /// </summary>
    public static void removeMenuIndex(MenuBuilder builder, int menu) {
        // Out-of-range menu constants and menus already at -1 are both treated as absent, and the
        // call then does nothing.
        int currentMenu = (menu >= 0 && menu < menuIndex.Length) ? menuIndex[menu] : -1;
        if (currentMenu >= 0) {
            // Every menu that follows the removed one in the menu bar moves one slot to the
            // left, so its stored index drops by one. For example, with FOLDER=1,
            // ITEM=2, TOOLS=3, MDI=4, removing ITEM leaves FOLDER=1, TOOLS=2, MDI=3.
            for (int m = 0; m < menuIndex.Length; ++m)
                if (menuIndex[m] > currentMenu)
                    --menuIndex[m];
            // currentMenu was captured before the shift, so the builder removes the submenu at its
            // old bar position. Clearing the slot marks it absent for later renewMenuIndex calls.
            --menuCount;
            menuIndex[menu] = -1;
            builder.removeMenuItemAt(currentMenu);
        }
    }

    /// <summary>
    /// Reevaluate the index of the specified menu item.
    /// An existing menu is removed and its index is returned;
    /// otherwise a new index is reserved for the folder and item menus.
    /// </summary>
    private static int renewMenuIndex(MenuBuilder builder, int menu) {
        // If the menu exists, its submenu is removed and the same position is returned for the
        // caller to insert the replacement. menuIndex and menuCount are left unchanged.
        int oldMenu = menuIndex[menu];
        if (oldMenu >= 0)
            builder.removeMenuItemAt(oldMenu);
        else {
            switch (menu) {
                case FOLDER:
                case ITEM:
                    // The insert position starts at the value of the constant TOOLS (2) and grows
                    // by one if FOLDER is present when ITEM is being placed. For example, with
                    // FOLDER=2 and ITEM absent, ITEM is placed at 3.
                    oldMenu = TOOLS;
                    for (int m = menu - 1; m >= FOLDER; --m)
                        if (menuIndex[m] >= 0)
                            ++oldMenu;
                    break;
                default:
                    // Absent menus other than Folder and Item get no position, and the caller
                    // receives -1.
                    return -1;
            }

            // The menus at or after the new position shift right by one. Entries still at -1
            // stay at -1.
            for (int m = 0; m < menuIndex.Length; ++m)
                if (menuIndex[m] >= oldMenu)
                    ++menuIndex[m];
            // Continuing the example, TOOLS 3 and MDI 4 shift to 4 and 5, menuCount rises by one,
            // and ITEM is recorded as 3.
            ++menuCount;
            menuIndex[menu] = oldMenu;
        }
        // The returned position is where the caller's startSubMenuAt inserts the rebuilt submenu.
        return oldMenu;
    }

    //---------------------------------------------------------------------
    // Context Menu Helper Methods

    /// <summary>
    /// Context menu for Folder (customize for PI)
    /// </summary>
    public static void configureFolderMenu(MenuBuilder builder) {
        // Replaces or inserts the Folder menu at its slot, using the same folder tree entries as
        // configureMainMenu.
        int menu = renewMenuIndex(builder, FOLDER);
        builder.startSubMenuAt(Res.getActionInfo(ResIDs.FOLDER_TREE_FOLDER_MENU_ACTION), menu);
        buildFolderTreeMenu(builder);
        builder.endSubMenu();
    }

    /// <summary>
    /// Context menu for ChangePackage
    /// </summary>
    /// <param name="container"> Currently active container </param>
    public static void configureChangePackageMenu(MenuBuilder builder, ItemContainer container) {
        // The change package menu reuses the FOLDER slot, so it replaces whichever Folder or
        // change package menu is already there.
        int menu = renewMenuIndex(builder, FOLDER);
        builder.startSubMenuAt(Res.getActionInfo(ResIDs.CHANGE_PACKAGE_MENU_ACTION), menu);
        buildChangePackageContextMenu(builder, container);
        builder.endSubMenu();
    }

    /// <summary>
    /// Context menu for item list; recreate
    /// the item menu if it exists.
    /// </summary>
    /// <param name="container"> Currently active container </param>
    public static void configureItemMenu(MenuBuilder builder, ItemContainer container) {
        // A null container or a change package type removes the Item menu and shifts later menus
        // left. Otherwise the Item menu is rebuilt at its old position or inserted after Folder.
        if (container != null && !SDKTypeUtils.isChangePackage(container.getItemType())) {
            int menu = renewMenuIndex(builder, ITEM);
            com.tormelin.Type itemType = container.getItemType();
            builder.startSubMenuAt(SDKDisplayNames.getComponentMenuInfo(itemType), menu);
            {
                buildItemListContextMenu(builder, container);
                builder.endSubMenu();
            }
        } else
            removeMenuIndex(builder, ITEM);
    }

    /// <summary>
    /// Context menu for item list; recreate
    /// the item menu if it exists.
    /// </summary>
    /// <param name="container"> Currently active container </param>
    public static void configureVCMItemMenu(MenuBuilder builder, ItemContainer container) {
        com.tormelin.viewcomparemerge.MergePreview mergePreview = DialogUtils.getVCMView(container);
        // If there is no merge preview, the old Difference menu is removed and its index cleared.
        if (mergePreview == null) {
            removeMenuIndex(builder, DIFFERENCE);
            return;
        }
        // When the Difference menu has no entry in menuIndex, this returns -1 and nothing is added.
        int menu = renewMenuIndex(builder, DIFFERENCE);
        // The menu is inserted only when a position came back. Without a recorded Difference slot
        // the call adds nothing.
        if (menu >= 0) {
            builder.startSubMenuAt(Res.getActionInfo(ResIDs.VCM_ITEM_MENU), menu);
            {
                buildVCMItemListMenu(builder, mergePreview.getSession(), container);
                builder.endSubMenu();
            }
        }
    }

    /// <summary>
    /// Context menu for VCM session; recreate
    /// the session menu if it exists.
    /// </summary>
    /// <param name="container"> Currently active container </param>
    public static void configureVCMSessionMenu(MenuBuilder builder, ItemContainer container) {
        // The existing Session menu, if any, is removed before the merge preview is looked up.
        int menu = renewMenuIndex(builder, SESSION);
        com.tormelin.viewcomparemerge.MergePreview mergePreview = DialogUtils.getVCMView(container);
        if (mergePreview != null) {
            builder.startSubMenuAt(Res.getActionInfo(ResIDs.VCM_SESSION_MENU), menu);
            {
                // The session menu is built with a null desktop. In the shown buildVCMSessionMenu
                // code the desktop argument is never read.
                buildVCMSessionMenu(builder, mergePreview.getSession(), null/*no desktop*/, container);
                builder.endSubMenu();
            }
        }
    }

    //---------------------------------------------------------------------
    // Process Item

    /// <summary>
    /// Adds menu items for all views that have a process item compatible with the item type
    /// of the specified container, followed by an item to select another view.
    /// </summary>
    /// <param name="container"> The item manager to lookup the item type </param>
    public static void loadProcessItemViews(MenuBuilder builder, ItemContainer container) {
        // Containers that do not implement IViewContext get only the closing select-view entry.
        if (container is IViewContext) {
            IViewContext context = (IViewContext)container;
            com.tormelin.Type itemType = container.getItemType();

            // If the current view is a process item view, add it to the menu first
            com.tormelin.View view = context.getView();
            bool added = false;
            if (view != null) {
                // The current view comes first when its project makes the item type a process item
                // type. Its label fills the resource pattern with "project name/view full name".
                if (ProcessItem.isProcessItemType(view.getProject(), itemType)) {
                    ActionInfo ai;
                    ai = Res.getActionInfo(ResIDs.PROCESS_ITEM_CURRENT_VIEW);
                    String text = ai.getDisplayText();
                    text = java.text.MessageFormat.format(text, new Object[]{ view.getProject().getName() + "/" + view.getFullName() });
                    ai = new ActionInfo(text, ai.getToolTip());
                    builder.addMenuItem(ai, new ProcessItemSet(view), null);
                    added = true;
                }

                // Add all related views that are process item views
                com.tormelin.View[] views = context.getRelatedViews();
                // Related views are checked only when the current view is not null. Each match
                // gets a plain "project/view" label with no tooltip.
                if (views != null)
                    for (int i = 0; i < views.Length; i++) {
                        com.tormelin.View candidate = views[i];
                        if (ProcessItem.isProcessItemType(candidate.getProject(), itemType)) {
                            builder.addMenuItem(new ActionInfo(candidate.getProject().getName() + "/" + candidate.getFullName(), null), new ProcessItemSet(candidate), null);
                            added = true;
                        }
                    }

                // The separator is added only if at least one view entry was added, so an empty
                // list never starts with a separator.
                if (added)
                    builder.addSeparator();
            }
        }
        // ProcessItemSet(true) is always the last entry, so the submenu is never empty.
        builder.addMenuItem(Res.getActionInfo(ResIDs.VIEW_SELECT_VIEW_ACTION), new ProcessItemSet(true), null);
    }

    //---------------------------------------------------------------------
    // RecentProjects

    /// <summary>
    /// Reload the recent projects menu
    /// </summary>
    /// <param name="desktop"> The enclosing desktop frame </param>
    public static void reloadRecentProjects(MenuBuilder builder, TormeLinDesktop desktop) {
        // The builder is cleared before the list is refilled, so repeated calls replace the old
        // entries.
        builder.clear();
        RecentProjectItem[] list = null;
        // Any exception while reading the stored list is treated like an empty list.
        try {
            RecentProjects recent = RecentProjects.getDefault();
            list = recent.getRecentProjects();
        } catch (Exception RE) {
            list = null;
        }
        if (list != null && list.Length > 0) {
            for (int i = 0; i < list.Length; ++i) {
                // The access-key marker depends on the entry number. Entries 1 to 9 get "&1" to
                // "&9", entry 10 gets "1&0" so its key is 0, and entries from 11 on get a plain
                // number.
                int n = i + 1;
                String text = java.lang.Integer.toString(n);
                if (n < 10)
                    text = "&" + text;
                else if (n == 10)
                    text = "1&0";

                ActionInfo ai = new ActionInfo(text + " " + list[i].getDisplay(), null/*tooltip*/);
                ProjectRecentProjectOp op = new ProjectRecentProjectOp(list[i]);
                builder.addMenuItem(ai, op, null);
            }
        } else {
            // With no recent projects, a single placeholder entry is shown. Its EmptyOp is created
            // on first use and reused by later reloads.
            if (m_emptyOp == null)
                m_emptyOp = new DefaultMenus.EmptyOp();
            builder.addMenuItem(Res.getActionInfo(ResIDs.EMPTY_MENU_ACTION), m_emptyOp, null);
        }
    }

    /// <summary>
    /// Adds a recent project to the list of recent projects
    /// </summary>
    /// <param name="builder"> The menu builder that holds the recent projects list </param>
    /// <param name="desktop"> The enclosing desktop frame </param>
    /// <param name="view"> The view to add when it is not already stored
    ///             Null arguments are ignored. </param>
    public static void addRecentProject(MenuBuilder builder, TormeLinDesktop desktop, com.tormelin.View view) {
        // Adds the view to the stored list and saves it. Any exception is ignored, and the finally
        // block refills the menu from whatever the store then returns.
        try {
            RecentProjects recent = RecentProjects.getDefault();
            recent.addRecentProject(view);
            recent.save();
        } catch (Exception RE) {
        } finally {
            reloadRecentProjects(builder, desktop);
        }
    }

    /// <summary>
    /// Replaces an old recent project with a newer one.
    /// </summary>
    /// <param name="builder"> The menu builder that holds the recent projects list </param>
    /// <param name="desktop"> The enclosing desktop frame </param>
    /// <param name="oldView"> The old view which will be removed </param>
    /// <param name="newView"> The new view which will replace the old view
    ///               Null arguments are ignored. </param>
    public static void replaceRecentProject(MenuBuilder builder, TormeLinDesktop desktop, com.tormelin.View oldView, com.tormelin.View newView) {
        try {
            RecentProjects recent = RecentProjects.getDefault();
            recent.replaceRecentProject(oldView, newView);
            recent.save();
            // The return still runs the finally block, so the menu is reloaded on success as well
            // as after a swallowed exception.
            return;
        } catch (Exception RE) {
        } finally {
            reloadRecentProjects(builder, desktop);
        }
    }

    /// <summary>
    /// Removes a recently used project, identified through its parent
    /// project, from the list of recent projects.
    /// </summary>
    /// <param name="builder"> The menu builder that holds the recent projects list </param>
    /// <param name="desktop"> The enclosing desktop frame </param>
    /// <param name="project"> The project to remove
    ///                Null arguments are ignored. </param>
    public static void removeRecentProject(MenuBuilder builder, TormeLinDesktop desktop, com.tormelin.Project project) {
        // This overload removes by project. The finally block reloads the menu even when the
        // removal or save throws.
        try {
            RecentProjects recent = RecentProjects.getDefault();
            recent.removeRecentProject(project);
            recent.save();
        } catch (Exception RE) {
        } finally {
            reloadRecentProjects(builder, desktop);
        }
    }

    /// <summary>
    /// Removes a recently used project from the list of recent projects.
    /// </summary>
    /// <param name="builder"> The menu builder that holds the recent projects list </param>
    /// <param name="desktop"> The enclosing desktop frame </param>
    /// <param name="recentProject"> The recent project item to remove
    ///                       Null arguments are ignored. </param>
    public static void removeRecentProject(MenuBuilder builder, TormeLinDesktop desktop, RecentProjectItem recentProject) {
        // This overload removes by RecentProjectItem, with the same save-then-reload pattern as
        // the other list helpers.
        try {
            RecentProjects recent = RecentProjects.getDefault();
            recent.removeRecentProject(recentProject);
            recent.save();
        } catch (Exception RE) {
        } finally {
            reloadRecentProjects(builder, desktop);
        }
    }

    /// <summary>
    /// Disabled place holder operation shown in empty menus
    /// </summary>
    public class EmptyOp : Operation {
        /// <summary>
        /// Returns the fixed ID "tormelin.empty" for the placeholder entry.
        /// </summary>
        public override string getID() => "tormelin.empty";

        /// <summary>
        /// The body is empty, so invoking the placeholder does nothing.
        /// </summary>
        public override void performAction(object source, ErrorHandler handler) {
        }

        /// <summary>
        /// The placeholder always reports itself disabled, whatever the source or handler.
        /// </summary>
        public override bool isEnabled(object source, ErrorHandler handler) => false;
    }
}
}
