/*
 * Labels and classifies tree nodes that are item revisions or labels, building the text from
 * localized format strings in Res. getText and getNodeType test the same two types. The node type
 * markers are plain objects compared by reference.
 */
using System;

namespace com.elrevia.tormelin.gui.view {
	public class ItemLabelTreeView : TreeNodeView {
		const string EMPTY_STRING = "";
		public static readonly Object ITEM_NODE = new Object();

		public static readonly Object LABEL_NODE = new Object();

		public static readonly Object FROZEN_LABEL_NODE = new Object();

		public ItemLabelTreeView() {}


	public virtual string getText(object userObject)
	{
		if (userObject == null) return (EMPTY_STRING);

		if (userObject is com.tormelin.Label)
		{
			var label = (com.tormelin.Label)userObject;
			string labelKey = ResIDs.REVISION_LABEL_DISPLAY_STRING;
			// The first format argument picks revision-label or view-label wording according to
			// isRevisionLabel. The second argument is the label's name.
			Object[] labelArgs = {label.isRevisionLabel()?Res.getString(ResIDs.REVISION_LABEL_NAME_DISPLAY_STRING):Res.getString(ResIDs.VIEW_LABEL_NAME_DISPLAY_STRING),label.getName()};
			return Res.formatKey(labelKey, labelArgs);
		}

		if (userObject is com.tormelin.Item)
		{
			var item = (com.tormelin.Item)userObject;
			string revisionKey = ResIDs.BRANCH_REVISION_DISPLAY_STRING;
			// Items show their dot notation and modification time through the branch revision
			// format.
			Object[] revisionArgs = {item.getDotNotation(),item.getModifiedTime()};
			return Res.formatKey(revisionKey, revisionArgs);
		}

		return userObject.ToString();
	}

	public virtual bool isBold(object userObject) => false;

	public virtual object getNodeType(object userObject)
	{
		if (userObject == null) return null;

		if (userObject is com.tormelin.Item) return ITEM_NODE;

		if (userObject is com.tormelin.Label)
		{
			var label = (com.tormelin.Label)userObject;
			// A locked label reports FROZEN_LABEL_NODE and an unlocked one reports LABEL_NODE.
			// Objects of any other type fall through to null.
			return label.isLocked() ? FROZEN_LABEL_NODE : LABEL_NODE;
		}

		return null;
	}
	}
}
