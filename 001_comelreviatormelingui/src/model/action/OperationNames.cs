/*
 * Defines fixed string IDs for user operations, grouped by the area of the interface they act on:
 * files, items, folders, history, links, views, compare/merge sessions, tools, windows, help and a
 * few others. It also has one pass-through lookup for a display name. Each ID is a dotted
 * lowercase string that begins with "tormelin.". OperationLoggingContext.logOperation takes an
 * operation name as a plain string and hands it to the logger together with the current
 * statistics, and these IDs are strings of that form. getDisplayName returns its argument
 * unchanged, which leaves any translation to the caller.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Externalize the log names so that the logger does not have to make potentially time-consuming calls to the menu items.
	/// </summary>
	public class OperationNames
	{
		/// <summary>
		/// Every member is a const string, so the C# compiler copies its value into each assembly
		/// that uses it. Changing a value here reaches other assemblies only once they are rebuilt,
		/// and logs written earlier keep the old text. Consumers see only the string, never the
		/// constant's name, so each value must stay unique if log readers need to tell operations
		/// apart.
		/// </summary>
		public const String FILE_ADD			       = "tormelin.file.add";
		public const String FILE_CHECKOUT              = "tormelin.file.checkout";
		public const String FILE_CHECKOUTALL           = "tormelin.file.checkoutall";
		public const String FILE_CHECKIN	           = "tormelin.file.checkin";
		public const String FILE_UPDATE_STATUS         = "tormelin.file.updatestatus";
		public const String FILE_IGNORE                = "tormelin.file.ignore";
		public const String FILE_MAKE_CURRENT          = "tormelin.file.makecurrent";
		public const String FILE_CONVERT_ARCHIVE       = "tormelin.file.convertarchive";
		public const String FILE_UPGRADE_STATUS        = "tormelin.file.upgradestatus";
		public const String FILE_DIFF                  = "tormelin.file.diff";
		public const String FILE_OPEN                  = "tormelin.file.open";
		public const String FILE_EDIT                  = "tormelin.file.edit";

		/// <summary>
		/// Item IDs follow tormelin.item.&lt;action&gt;. In most entries the action segment is the
		/// constant name lowercased with underscores dropped, e.g. ITEM_ATTACH_LABEL gives
		/// tormelin.item.attachlabel. That does not hold for every entry, so read the value rather
		/// than deriving it from the name.
		/// </summary>
		public const String ITEM_DELETE                  = "tormelin.item.delete";
		public const String ITEM_LOCK                    = "tormelin.item.lock";
		public const String ITEM_BEHAVIOR                = "tormelin.item.behavior";
		public const String ITEM_SHARE                   = "tormelin.item.share";
		public const String ITEM_MOVE                    = "tormelin.item.move";
		public const String ITEM_ATTACH_LABEL            = "tormelin.item.attachlabel";
		public const String ITEM_DETACH_LABEL            = "tormelin.item.detachlabel";
		public const String ITEM_CANCEL_LINK             = "tormelin.item.cancellink";
		public const String ITEM_COMPLETE_LINK           = "tormelin.item.completelink";
		public const String ITEM_CLEAR_PROCESS_ITEM      = "tormelin.item.clearprocessitem";
		public const String ITEM_COMPARE_PROPS           = "tormelin.item.compareprops";
		public const String ITEM_CUSTOMIZE               = "tormelin.item.customize";
		public const String ITEM_EDIT_PROPS              = "tormelin.item.editprops";
		public const String ITEM_BULKEDIT_PROPS          = "tormelin.item.bulkeditprops";
		public const String ITEM_EMAIL                   = "tormelin.item.email";
		public const String ITEM_EMAIL_DIFFS             = "tormelin.item.emaildiffs";
		public const String ITEM_EXPORT                  = "tormelin.item.export";
		public const String ITEM_FLAG                    = "tormelin.item.flag";
		public const String ITEM_ACCESS_RIGHTS           = "tormelin.item.accessrights";
		public const String ITEM_LINK                    = "tormelin.item.link";
		public const String ITEM_START_LINK              = "tormelin.item.startlink";
		public const String ITEM_MARK                    = "tormelin.item.mark";
		public const String ITEM_MARK_THREAD             = "tormelin.item.markthread";
		public const String ITEM_NEW                     = "tormelin.item.new";
		public const String ITEM_NEW_LABEL               = "tormelin.item.newlabel";
		public const String ITEM_NEW_SUB                 = "tormelin.item.newsub";
		public const String ITEM_REPORT                  = "tormelin.item.report";
		public const String ITEM_SELECT_ALL              = "tormelin.item.selectall";
		public const String ITEM_SELECT_BY_LABEL         = "tormelin.item.selectbylabel";
		public const String ITEM_SELECT_BY_QUERY         = "tormelin.item.selectbyquery";
		/// <summary>
		/// The value says setactiveprocess while the name says SET_PROCESS, so searches of the logs
		/// need the value.
		/// </summary>
		public const String ITEM_SET_PROCESS             = "tormelin.item.setactiveprocess";
		public const String ITEM_FIND                    = "tormelin.item.find";
		public const String ITEM_SHORTCUT                = "tormelin.item.shortcut";
		public const String ITEM_CHART                   = "tormelin.item.chart";
		public const String ITEM_TRACE_COPY              = "tormelin.item.tracecopy";
		public const String ITEM_TRACE_PASTE             = "tormelin.item.trcepaste";
		/// <summary>
		/// These link entries nest extra segments: tormelin.item.link.checkin.all has five
		/// dot-separated parts. A parser must not assume that the area and action are always
		/// exactly the second and third parts.
		/// </summary>
		public const String ITEM_LINK_CHECKIN_ALL        = "tormelin.item.link.checkin.all";
		public const String ITEM_LINK_CHECKOUT_ALL       = "tormelin.item.link.checkout.all";
		public const String ITEM_LINK_SELECT_ALL         = "tormelin.item.link.select.all";
		public const String ITEM_LINK_ADD_TO_SELECTION   = "tormelin.item.link.select.add.all";
		public const String ITEM_COPY_URL_TO_CLIPBOARD   = "tormelin.item.copyurl";

		/// <summary>
		/// Folder IDs use tormelin.folder.&lt;action&gt;. FOLDER_LOCAL_OPEN adds a segment and
		/// gives tormelin.folder.local.open.
		/// </summary>
		public const String FOLDER_NEW                  = "tormelin.folder.new";
		public const String FOLDER_LOCAL_OPEN           = "tormelin.folder.local.open";
		public const String FOLDER_WORKING              = "tormelin.folder.working";
		public const String FOLDER_PROPS                = "tormelin.folder.props";
		public const String FOLDER_LABEL                = "tormelin.folder.label";
		public const String FOLDER_BEHAVIOR             = "tormelin.folder.behavior";
		public const String FOLDER_REFERENCES           = "tormelin.folder.references";
		public const String FOLDER_ACCESS_RIGHTS        = "tormelin.folder.accessrights";
		public const String FOLDER_CREATE_LINK          = "tormelin.folder.createlink";
		public const String FOLDER_COMPLETE_LINK        = "tormelin.folder.completelink";
		public const String FOLDER_CANCEL_LINK          = "tormelin.folder.new";
		public const String FOLDER_SHOW_NIV_FOLDERS     = "tormelin.folder.shownivfolders";

		/// <summary>
		/// All twelve history IDs share the tormelin.history prefix followed by a single action
		/// segment. A prefix match on tormelin.history. therefore selects exactly this group and
		/// nothing else.
		/// </summary>
		public const String HISTORY_PROPS               = "tormelin.history.props";
		public const String HISTORY_CHECKOUT            = "tormelin.history.checkout";
		public const String HISTORY_CHECKOUT_TO         = "tormelin.history.checkoutto";
		public const String HISTORY_COMPARE_PROPS       = "tormelin.history.compareprops";
		public const String HISTORY_COMPARE_CONTENTS    = "tormelin.history.comparecontents";
		public const String HISTORY_REFERENCES          = "tormelin.history.references";
		public const String HISTORY_EDIT_COMMENT        = "tormelin.history.editcomment";
		public const String HISTORY_VIEW_CONTENT        = "tormelin.history.viewcontent";
		public const String HISTORY_OPEN_CONTENT        = "tormelin.history.opencontent";
		public const String HISTORY_ROLLBACK_REVISION   = "tormelin.history.rollbackrevision";
		public const String HISTORY_CHANGE_PACKAGE_REVISION = "tormelin.history.changepackagerevision";
		public const String HISTORY_PROCESS_ITEM_REVISION = "tormelin.history.processitemrevision"; 

		/// <summary>
		/// Link IDs share tormelin.link. The file sub-group further down adds a file segment, e.g.
		/// LINK_FILE_DIFF_LOCAL is tormelin.link.file.diff.local, which has five parts.
		/// </summary>
		public const String LINK_ITEM_PROPS                   = "tormelin.link.itemprops";
		public const String LINK_PROPS                        = "tormelin.link.props";
		public const String LINK_DELETE                       = "tormelin.link.delete";
		public const String LINK_PIN_SOURCE                   = "tormelin.link.pinsource";
		public const String LINK_PIN_TARGET                   = "tormelin.link.pintarget";
		public const String LINK_PIN_BOTH                     = "tormelin.link.pinboth";
		public const String LINK_FLOAT_SOURCE                 = "tormelin.link.floatsource";
		public const String LINK_FLOAT_TARGET                 = "tormelin.link.floattarget";
		public const String LINK_FLOAT_BOTH                   = "tormelin.link.floatboth";
		public const String LINK_FILE_CHECKIN                 = "tormelin.link.file.checkin";
		public const String LINK_FILE_CHECKOUT                = "tormelin.link.file.checkout";
		public const String LINK_FILE_ATTACH_LABEL            = "tormelin.link.file.attach.label";
		public const String LINK_FILE_DETACH_LABEL            = "tormelin.link.file.detach.label";
		public const String LINK_FILE_DIFF                    = "tormelin.link.file.diff";
		public const String LINK_FILE_DIFF_LOCAL              = "tormelin.link.file.diff.local";
		public const String LINK_SELECT_ITEM                  = "tormelin.link.select.item";
        public const String LINK_VCM                          = "tormelin.link.vcm";
        public const String LINK_VIEW_SELECTED_LINKS          = "tormelin.link.view.selected.links";

		/// <summary>
		/// Change viewer IDs use tormelin.changeviewer. The compare and file entries add further
		/// segments, and a prefix match on tormelin.changeviewer. gathers all nine of them.
		/// </summary>
		public const String CHANGE_VIEWER_ITEM_PROPS          = "tormelin.changeviewer.itemprops";
        public const String CHANGE_VIEWER_PROPS               = "tormelin.changeviewer.props";
        public const String CHANGE_VIEWER_COMPARE_PROPS       = "tormelin.changeviewer.compare.props";
        public const String CHANGE_VIEWER_COMPARE_CONTENT     = "tormelin.changeviewer.compare.content";
        public const String CHANGE_VIEWER_SHOW_CONTENT        = "tormelin.changeviewer.compare.show.content";
        public const String CHANGE_VIEWER_SELECT              = "tormelin.changeviewer.select";
		public const String CHANGE_VIEWER_INCLUDE             = "tormelin.changeviewer.include";
        public const String CHANGE_VIEWER_FILE_ATTACH_LABEL   = "tormelin.changeviewer.file.attach.label";
        public const String CHANGE_VIEWER_FILE_DETACH_LABEL   = "tormelin.changeviewer.file.detach.label";

		/// <summary>
		/// Change package replay IDs spell their area as two segments, cp.replay, so their shared
		/// prefix is tormelin.cp.replay rather than a single area word.
		/// </summary>
		public const String CPREPLAY_PROPERTIES             = "tormelin.cp.replay.properties";
		public const String CPREPLAY_SELECT                 = "tormelin.cp.replay.select";
		public const String CPREPLAY_COPY_URL               = "tormelin.cp.replay.copy.url";
		public const String CPREPLAY_TO_VIEW                = "tormelin.cp.replay.to.view";

		/// <summary>
		/// These four label IDs are separate from ITEM_ATTACH_LABEL, LINK_FILE_ATTACH_LABEL and
		/// CHANGE_VIEWER_FILE_ATTACH_LABEL, which log label actions under the item, link and change
		/// viewer areas. Counting label attaches therefore needs all of these values.
		/// </summary>
		public const String LABEL_NEW                       = "tormelin.label.new";
		public const String LABEL_PROPS                     = "tormelin.label.props";
		public const String LABEL_ATTACH                    = "tormelin.label.attach";
		public const String LABEL_DETACH                    = "tormelin.label.detach";

		/// <summary>
		/// These three IDs have only two segments, tormelin and the action, with no area part in
		/// between. Code that splits on dots gets two parts here instead of three.
		/// </summary>
		public const String SELECT_PARENT_FOLDER            = "tormelin.selectparentfolder";
		public const String EXPAND_ALL                      = "tormelin.expandall";
		public const String COLLAPSE_ALL                    = "tormelin.collapseall";

		/// <summary>
		/// Task and component IDs each form a group of one, under tormelin.task and
		/// tormelin.component respectively.
		/// </summary>
		public const String TASK_ADD_WORK                   = "tormelin.task.addwork";

		public const String COMPONENT_ACCESS_RIGHTS         = "tormelin.component.accessrights";

		public const String CAE_UPDATE_STATUS               = "tormelin.cae.updatestatus";

		/// <summary>
		/// The five list display IDs from here through CHANGE_TREE_VIEW sit under
		/// tormelin.itemlist.
		/// </summary>
		public const String SHOW_FIELDS                     = "tormelin.itemlist.showfields";
		public const String SORT_AND_GROUP                  = "tormelin.itemlist.sortandgroup";
		public const String CHANGE_SCOPE                    = "tormelin.itemlist.changescope";
		public const String CHANGE_LIST_VIEW                = "tormelin.itemlist.changelistview";
		public const String CHANGE_TREE_VIEW                = "tormelin.itemlist.changetreeview";
		/// <summary>
		/// The three IDs from CHANGE_DETAILS_VIEW on use tormelin.detailspane, not
		/// tormelin.itemlist, even though they are declared next to the list display entries.
		/// </summary>
		public const String CHANGE_DETAILS_VIEW             = "tormelin.detailspane.detailsview";
		public const String CHANGE_EMBEDDED_EDITORS_VIEW    = "tormelin.detailspane.embeddededitorsview";
		public const String USE_DIALOG_OR_EMBEDDED_EDITOR_EDITOR  = "tormelin.detailspane.usedialogorembeddededitor";

		/// <summary>
		/// The filter and query IDs also use tormelin.itemlist. A prefix match on
		/// tormelin.itemlist. returns these four together with the five list display IDs above,
		/// nine in all.
		/// </summary>
		public const String SAVE_FILTER                     = "tormelin.itemlist.savefilter";
		public const String RESET_FILTER                    = "tormelin.itemlist.resetfilter";
		public const String EDIT_FILTERS                    = "tormelin.itemlist.editfilters";
		public const String EDIT_QUERIES                    = "tormelin.itemlist.editqueries";

		/// <summary>
		/// Project IDs use tormelin.project.&lt;action&gt;. PROJECT_OPEN_AGILE and PROJECT_OPEN_URL
		/// each keep the single action segment, with the variant folded into the action word.
		/// </summary>
		public const String PROJECT_NEW                     = "tormelin.project.new";
		public const String PROJECT_OPEN                    = "tormelin.project.open";
		public const String PROJECT_CLOSE                   = "tormelin.project.close";
		public const String PROJECT_OPEN_SHORTCUT           = "tormelin.project.openshortcut";
		public const String PROJECT_SAVE_SHORTCUT           = "tormelin.project.saveshortcut";
		public const String PROJECT_OPEN_AGILE				= "tormelin.project.openagile";
		public const String PROJECT_PROPERTIES              = "tormelin.project.properties";
		public const String PROJECT_ACCESS_RIGHTS           = "tormelin.project.accessrights";
		public const String PROJECT_DELETE                  = "tormelin.project.delete";
		/// <summary>
		/// The value is "tormelin.project.props", not a name built from the constant's own name.
		/// Search logs by the value.
		/// </summary>
		public const String PROJECT_CONNECTION_PROPS        = "tormelin.project.props";
		/// <summary>
		/// Log-off and exit are recorded as project operations under tormelin.project, not under a
		/// separate application area.
		/// </summary>
		public const String PROJECT_LOGOFF                  = "tormelin.project.logoff";
		public const String PROJECT_EXIT                    = "tormelin.project.exit";
        public const String PROJECT_OPEN_URL                = "tormelin.project.openurl";
        public const String PROJECT_RECENT_PROJECT          = "tormelin.project.recentproject";

		/// <summary>
		/// View IDs use tormelin.view.&lt;action&gt;. VIEW_PERSPECTIVE, declared further down among
		/// the help entries, shares this prefix.
		/// </summary>
		public const String VIEW_NEW                        = "tormelin.view.new";
		public const String VIEW_DELETE                     = "tormelin.view.delete";
		public const String VIEW_SELECT_VIEW                = "tormelin.view.selectview";
		public const String VIEW_SELECT_CFG                 = "tormelin.view.selectcfg";
		public const String VIEW_PROPERTIES                 = "tormelin.view.properties";
		public const String VIEW_ACCESS_RIGHTS              = "tormelin.view.accessrights";
		public const String VIEW_LABELS                     = "tormelin.view.labels";
		public const String VIEW_PROMOTION                  = "tormelin.view.promotion";
		public const String VIEW_MANAGER                    = "tormelin.view.manager";

		/// <summary>
		/// These three compare/merge IDs use three different area segments: view, activepi and
		/// item. A search for all compare/merge starts must match the action segment comparemerge,
		/// since no single prefix covers them.
		/// </summary>
		public const String VIEW_COMPARE_MERGE              = "tormelin.view.comparemerge";
        public const String ACTIVE_PI_COMPARE_MERGE         = "tormelin.activepi.comparemerge";
		public const String ITEM_COMPARE_MERGE              = "tormelin.item.comparemerge";

		/// <summary>
		/// Session IDs use tormelin.vcmsession. VCM_SESSION_CP_COPY_URL adds segments and gives
		/// tormelin.vcmsession.cp.copy.url.
		/// </summary>
		public const String VCM_SESSION_CLOSE               = "tormelin.vcmsession.close";
		public const String VCM_SESSION_COMMIT              = "tormelin.vcmsession.commit";
		public const String VCM_SESSION_CP_SELECT           = "tormelin.vcmsession.cp.selecte";
        public const String VCM_SESSION_CP_COPY_URL         = "tormelin.vcmsession.cp.copy.url";
		public const String VCM_SESSION_SAVE                = "tormelin.vcmsession.save";
		public const String VCM_SESSION_SAVEAS              = "tormelin.vcmsession.saveas";
		public const String VCM_SESSION_PERSPECTIVE         = "tormelin.vcmsession.perspective";
		public const String VCM_SESSION_PROPERTIES          = "tormelin.vcmsession.properties";
		public const String VCM_SESSION_REPORT              = "tormelin.vcmsession.report";
		public const String VCM_SESSION_RESTART             = "tormelin.vcmsession.restart";
		public const String VCM_SESSION_START               = "tormelin.vcmsession.start";
		public const String VCM_SESSION_WORKINGPATH         = "tormelin.vcmsession.workingpath";
 
		/// <summary>
		/// Item-level compare/merge IDs use tormelin.vcmitem, and VCM_ITEM_COMPARE_PROPS adds a
		/// segment and gives tormelin.vcmitem.compare.properties.
		/// </summary>
		public const String VCM_ITEM_COMPARE_PROPS          = "tormelin.vcmitem.compare.properties";
		public const String VCM_ITEM_CONTENT_MERGE          = "tormelin.vcmitem.contentmerge";
		public const String VCM_ITEM_CONTENT_SKIP_REVISION  = "tormelin.vcmitem.contentskiprevision";
		public const String VCM_ITEM_FIND_LOCKED            = "tormelin.vcmitem.findlocked";
		public const String VCM_ITEM_FIND_UNRESOLVED        = "tormelin.vcmitem.findunresolved";
        public const String VCM_ITEM_FIND_CHANGED           = "tormelin.vcmitem.changed";
		public const String VCM_ITEM_MERGE_ACTION           = "tormelin.vcmitem.mergeaction";
		public const String VCM_ITEM_PROPERTIES             = "tormelin.vcmitem.properties";

		/// <summary>
		/// Tools IDs use tormelin.tools.&lt;action&gt;, each with a single action segment.
		/// </summary>
		public const String TOOLS_PERSONAL_OPTIONS          = "tormelin.tools.personaloptions";
		public const String TOOLS_TORMELIN_LOG              = "tormelin.tools.tormelinlog";
		public const String TOOLS_SERVER_ADMIN              = "tormelin.tools.serveradmin"; 
		public const String TOOLS_CONVERT_TO_NATIVE         = "tormelin.tools.converttonative"; 

		/// <summary>
		/// Window IDs use tormelin.window.&lt;action&gt;. The two component entries share the
		/// window area rather than using tormelin.component, which COMPONENT_ACCESS_RIGHTS uses.
		/// </summary>
		public const String WINDOW_CASCADE                  = "tormelin.window.cascade";
		public const String WINDOW_TILE_HORIZONTALLY        = "tormelin.window.tilehorizontally";
		public const String WINDOW_TILE_VERTICALLY          = "tormelin.window.tilevertically";
		public const String WINDOW_ARRANGE_ICONS            = "tormelin.window.arrangeicons";
		public const String WINDOW_FULL_REFRESH             = "tormelin.window.fullrefresh";
		public const String WINDOW_COMPONENT_REFRESH        = "tormelin.window.componentrefresh";
		public const String WINDOW_COMPONENT_COLLAPSE       = "tormelin.window.componentcollapse";
		public const String WINDOW_DISPLAY                  = "tormelin.window.display";

		/// <summary>
		/// Help IDs use tormelin.help.&lt;action&gt;. The two entries after
		/// HELP_DOWNLOAD_CLIENT_UPDATE are declared here but carry the view and change areas in
		/// their values.
		/// </summary>
		public const String HELP_TOPICS                     = "tormelin.help.topics";
		public const String HELP_ABOUT                      = "tormelin.help.about";
        public const String HELP_DOWNLOAD_CLIENT_UPDATE     = "tormelin.help.downloadclientupdate";
		/// <summary>
		/// The value falls under tormelin.view, so a prefix match for view operations includes it
		/// despite where it is declared.
		/// </summary>
		public const String VIEW_PERSPECTIVE                = "tormelin.view.perspective";
		public const String CHANGE_PACKAGE_DETAILS          = "tormelin.change.package.details";

		/// <summary>
		/// Like the three IDs after SELECT_PARENT_FOLDER, this one has only two segments and no
		/// area part.
		/// </summary>
		public const String MY_ACCOUNT                      = "tormelin.myaccount";

		/// <summary>
		/// The extra process segment keeps this value, tormelin.process.item.editprops, apart from
		/// ITEM_EDIT_PROPS, tormelin.item.editprops, in the logs.
		/// </summary>
		public const String PROCESS_ITEM_EDIT_PROPS		    = "tormelin.process.item.editprops";

        /// <summary>
        /// This value has a three-part tail, reference.select.item, under the tormelin prefix.
        /// </summary>
        public const String REFERENCE_SELECT_ITEM 		    = "tormelin.reference.select.item";
		/// <summary>
		/// This value puts the action word open before the object word search, the reverse of most
		/// IDs here, so tormelin.open.search is what searches of the logs must match.
		/// </summary>
		public const String SEARCH_OPEN						= "tormelin.open.search";
        public const String INFO_STREAM						= "tormelin.info.stream";

		/// <summary>
		/// Returns operationID exactly as given, with no table lookup and no trimming. An unknown
		/// ID comes back as itself and a null argument comes back as null, e.g.
		/// getDisplayName("tormelin.file.add") returns "tormelin.file.add". Callers that want
		/// readable text must map the ID themselves.
		/// </summary>
		public static String getDisplayName(String operationID)
		{
			// By default, just return the ID and let the consuming
			// application do any resource-specific transformation.
			return operationID;
		}
	}
}
