/*
 * Supplies the label, bold flag and node-type key for tree nodes that wrap items, as overrides of
 * TreeNodeView. Each public method unwraps the node's Item through getItem and branches on the
 * item's type. Topics, tasks and requirements get formatted labels and read or unread type keys,
 * while other kinds get fixed keys. isBold looks at the item alone, but node types use
 * isItemOrChildrenUnread, which walks the node's whole subtree.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormelin;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui.view {
	public class ItemTreeView : TreeNodeView {
		public ItemTreeView() {}

		/// <summary>
		/// These string keys, together with null, are every value getNodeType can return.
		/// </summary>
		public static readonly object TYPE_FOLDER  = "Elrevia.TormeLin.Custom.FolderIcons.Folder";

		public static readonly object TYPE_FOLDER_INVISIBLE  = "Elrevia.TormeLin.Custom.FolderIcons.FolderInvisible";

		public static readonly object TYPE_FILE  = "Elrevia.TormeLin.Custom.File";

		public static readonly object TYPE_CR  = "Elrevia.TormeLin.Custom.ChangeRequest";

		public static readonly object TYPE_STORY  = "Elrevia.TormeLin.Custom.RequirementsManagement.Story";

		public static readonly object TYPE_SPRINT  = "Elrevia.TormeLin.Custom.RequirementsManagement.Sprint";

		public static readonly object TYPE_REQ_READ  = "Elrevia.TormeLin.Custom.ReqReadNodeInfo";

		public static readonly object TYPE_REQ_UNREAD  = "Elrevia.TormeLin.Custom.ReqUnreadNodeInfo";

		public static readonly object TYPE_TOPIC_READ  = "Elrevia.TormeLin.Custom.TopicReadNodeInfo";

		public static readonly object TYPE_TOPIC_UNREAD  = "Elrevia.TormeLin.Custom.TopicUnreadNodeInfo";

		public static readonly object TYPE_RESPONSE_READ  = "Elrevia.TormeLin.Custom.ResponseReadNodeInfo";

		public static readonly object TYPE_RESPONSE_UNREAD  = "Elrevia.TormeLin.Custom.ResponseUnreadNodeInfo";

		public static readonly object TYPE_TASK_READ  = "Elrevia.TormeLin.Custom.TaskReadNodeInfo";

		public static readonly object TYPE_SUBTASK_READ  = "Elrevia.TormeLin.Custom.SubTaskReadNodeInfo";

		public static readonly object TYPE_TASK_UNREAD  = "Elrevia.TormeLin.Custom.TaskUnreadNodeInfo";

		public static readonly object TYPE_SUBTASK_UNREAD  = "Elrevia.TormeLin.Custom.SubTaskUnreadNodeInfo";

		public static readonly object TYPE_MSTASK_READ  = "Elrevia.TormeLin.Custom.MSTaskReadNodeInfo";

		public static readonly object TYPE_MSSUBTASK_READ  = "Elrevia.TormeLin.Custom.MSSubTaskReadNodeInfo";

		public static readonly object TYPE_MSTASK_UNREAD  = "Elrevia.TormeLin.Custom.MSTaskUnreadNodeInfo";

		public static readonly object TYPE_MSSUBTASK_UNREAD  = "Elrevia.TormeLin.Custom.MSSubTaskUnreadNodeInfo";

		public static readonly object TYPE_DEFAULT_LIST_COMPONENT  = "TYPE_DEFAULT_LIST_COMPONENT";

		public static readonly object TYPE_DEFAULT_TREE_COMPONENT  = "TYPE_DEFAULT_TREE_COMPONENT";

		private const string EMPTY_STRING  = "";

		/// <summary>
		/// Property names looked up on the requirement's type to read its number and title for the
		/// label.
		/// </summary>
		private const string REQ_NUMBER  = "RequirementNumber";

		private const string REQ_NAME  = "Name";

		/// <summary>
		/// Items are labelled by type through resource format keys. Any other user object falls
		/// back to ToString, and a null user object reaches that call and throws.
		/// </summary>
		public virtual string getText(object userObject) {
			Item item = this.getItem(userObject);
			if (null != item) {
				Type type = (item).getType();
				Server server = (item).getServer();

				if (SDKTypeUtils.isTopic(type)) {
					// Compose the label using the following format:
					// TopicID: Title By: Submitting User  Date Submitted
					Topic topic = (Topic)item;
					// Arguments are number, title, creator name and creation time, in that order,
					// for TOPIC_TREE_ITEM_DISPLAY.
					object[] args = new object[] { new java.lang.Integer(topic.getNumber()), topic.getTitle(), topic.getCreatedBy().getName(), SDKDisplayNames.getTimeDisplay(topic.getCreatedTime()) };
					return Res.formatKey(ResIDs.TOPIC_TREE_ITEM_DISPLAY, args);
				} else if (SDKTypeUtils.isTask(type)) {
					// Compose the label using the following format:
					// TaskID: Name For: Assigned user  Date Submitted
					Task task = (Task)item;
					User users = task.getResponsibility();
					// A task with no responsible user shows the NOT_ASSIGNED_TASK_ITEM_DISPLAY
					// text in place of a name.
					object[] args = new object[] { new java.lang.Integer(task.getNumber()), task.getName(), (null != users) ? users.getName() : Res.getString(ResIDs.NOT_ASSIGNED_TASK_ITEM_DISPLAY), SDKDisplayNames.getTimeDisplay(task.getCreatedTime()) };
					return Res.formatKey(ResIDs.TASK_ITEM_DISPLAY, args);
				} else if (SDKTypeUtils.isRequirement(type)) {
					// Compose the label using the following format:
					// RequirementID: Title By: Submitting User  Date Submitted
					object[] args = new object[] { new java.lang.Integer(item.getIntegerValue(type.getProperties().find(REQ_NUMBER))), item.getStringValue(type.getProperties().find(REQ_NAME)), item.getCreatedBy().getName(), SDKDisplayNames.getTimeDisplay(item.getCreatedTime()) };
					return Res.formatKey(ResIDs.REQUIREMENT_TREE_ITEM_DISPLAY, args);
				} else
					return SDKDisplayNames.getItemPrimaryDescriptor(item);
			}

			return userObject.ToString();
		}

		/// <summary>
		/// Only the item's own read state counts here, unlike getNodeType, which also counts unread
		/// children.
		/// </summary>
		public virtual bool isBold(object userObject) {
			Item item = this.getItem(userObject);
			if (null != item)
				return this.isItemUnread(item);
			return false;
		}

		/// <summary>
		/// Returns null for anything that is not an ItemTreeNode with an item, and for types that
		/// match no branch.
		/// </summary>
		public virtual object getNodeType(object userObject) {
			if (null != userObject && (userObject) is ItemTreeNode) {
				ItemTreeNode node = (ItemTreeNode)userObject;
				Item item = node.getItem();
				if (null == item)
					return null;

				Type type = (item).getType();
				if (SDKTypeUtils.isFile(type)) {
					return TYPE_FILE;
				} else if (SDKTypeUtils.isChangeRequest(type)) {
					return TYPE_CR;
				} else if (SDKTypeUtils.isFolder(type)) {
					Folder folder = (Folder)item;
					// Uses the folder's own user-visible flag, not the effective one that the
					// folder status icons use.
					return (folder.getUserVisible()) ? TYPE_FOLDER : TYPE_FOLDER_INVISIBLE;
				} else if (SDKTypeUtils.isTopic(type)) {
					Topic topic = (Topic)item;
					bool unread = this.isItemOrChildrenUnread(node);
					// A parent topic of -1 marks a top-level topic; any other value makes it a
					// response.
					if (topic.getParentTopic() == -1)
						return ((!unread) ? TYPE_TOPIC_READ : TYPE_TOPIC_UNREAD);
					else
						return ((!unread) ? TYPE_RESPONSE_READ : TYPE_RESPONSE_UNREAD);
				} else if (SDKTypeUtils.isTask(type)) {
					Task task = (Task)item;
					bool unread = this.isItemOrChildrenUnread(node);
					// A parent ID of -1 marks a top-level task, and replicated tasks take the MS
					// keys.
					bool isTopLevel = (task.getParentID() == -1);
					bool isReplicated = task.isReplicated();
					if (isTopLevel) {
						if (isReplicated)
							return ((!unread) ? TYPE_MSTASK_READ : TYPE_MSTASK_UNREAD);
						else
							return ((!unread) ? TYPE_TASK_READ : TYPE_TASK_UNREAD);
					} else {
						if (isReplicated)
							return ((!unread) ? TYPE_MSSUBTASK_READ : TYPE_MSSUBTASK_UNREAD);
						else
							return ((!unread) ? TYPE_SUBTASK_READ : TYPE_SUBTASK_UNREAD);
					}
				} else if (SDKTypeUtils.isRequirement(type)) {
					bool unread = this.isItemOrChildrenUnread(node);
					return ((!unread) ? TYPE_REQ_READ : TYPE_REQ_UNREAD);
				} else if (SDKTypeUtils.isSprint(type)) {
					return TYPE_SPRINT;
				} else if (SDKTypeUtils.isStory(type)) {
					return TYPE_STORY;
				} else if (SDKTypeUtils.isCustomComponent(type) || SDKTypeUtils.isRestrictedType(type)) {
					if (SDKTypeUtils.isTreeType(type))
						return TYPE_DEFAULT_TREE_COMPONENT;
					else
						return TYPE_DEFAULT_LIST_COMPONENT;
				}
			}
			return null;
		}

		/// <summary>
		/// Items whose type lacks a ReadStatus property always count as read.
		/// </summary>
		private bool isItemUnread(Item item) {
			if (null == item)
				return false;
			if (null != item.getType().getProperties().find("ReadStatus")) {
				return item.isUnread();
			}
			return false;
		}

		/// <summary>
		/// Depth-first search that returns on the first unread item. Each call may visit the whole
		/// subtree, and getNodeType repeats it for every topic, task and requirement node.
		/// </summary>
		public virtual bool isItemOrChildrenUnread(ItemTreeNode node) {
			Item item = node.getItem();
			if (this.isItemUnread(item))
				return true;

			// Get the children.
			ItemTreeNode[] children = node.getChildren();
			int len = children.Length;
			for (int i = 0; i < len; i++) {
				if (this.isItemOrChildrenUnread(children[i]))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns null for null or for any object that is not an ItemTreeNode.
		/// </summary>
		private Item getItem(object u) {
			if (null != u && (u) is ItemTreeNode)
				return ((ItemTreeNode)u).getItem();
			else
				return null;
		}
	}
}
