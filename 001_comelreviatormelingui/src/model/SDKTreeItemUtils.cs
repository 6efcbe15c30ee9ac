/*
 * Treats items of one type in one folder as a tree, linked by an integer parent-ID property: an
 * item's parent is the sibling whose object ID equals that property. Each public tree query first
 * loads the folder's items of the item's type into an array. It then walks that array with
 * findParent, getRoot and getDescendants, which compare IDs through isParent and getTreeParentID.
 * The results serve whole-tree listing, subtree listing and subtree deletion, while moveItem maps
 * a mode string onto a drag-and-drop action.
 */
namespace com.elrevia.tormelin.gui.model {
    using System;

    public class SDKTreeItemUtils {
        public const string MOVE = "MOVE";
        public const string COPY = "COPY";
        /// <summary>
        /// Property name that setTreeParentID writes for requirements; the names for the other
        /// types are literals there.
        /// </summary>
        private const string REQ_PARENT_OBJECT_ID = "ParentRequirementID";
        /// <summary>
        /// Collects the item first, then its descendants depth-first, and removes them in that
        /// order. For A(id 1), B(parent 1) and C(parent 2), deleting B removes B and then C, and
        /// leaves A.
        /// </summary>
        public static void deleteTreeItem(com.tormelin.Item item) {
            java.util.Vector vector = new java.util.Vector();

            vector.addElement(item);
            com.tormelin.Folder folder = item.getParentFolder();

            // Only items of the same type in the parent folder are searched, so descendants in
            // other folders or of other types are not found or removed.
            com.tormelin.ViewMemberCollection viewMemberCollection = folder.getItems(((com.tormelin.Item.Type)((com.tormelin.TypedResource)item).getType()));

            com.tormelin.Item[] itemMembers = new com.tormelin.Item[viewMemberCollection.size()];

            itemMembers = (com.tormelin.Item[])viewMemberCollection.toArray(itemMembers);

            SDKTreeItemUtils.getDescendants(item, itemMembers, vector);

            for (java.util.Enumeration enumeration = vector.elements(); enumeration.hasMoreElements(); ) {
                com.tormelin.Item item1 = (com.tormelin.Item)enumeration.nextElement();
                item1.remove();
            }
        }

        /// <summary>
        /// Drops s onto the item d, or onto destinationFolder when d is null, as a drag and drop
        /// does: MOVE moves it there and COPY shares it. Errors go to the handler and give false.
        /// </summary>
        public static bool moveItem(com.tormelin.Folder destinationFolder, com.tormelin.Item d, com.tormelin.Item s, string mode, ErrorHandler handler) {
            DragAndDropSupport.DnDAction action = null;
            if (MOVE.Equals(mode)) {
                action = DragAndDropSupport.DND_MOVE;
            } else if (COPY.Equals(mode)) {
                action = DragAndDropSupport.DND_SHARE;
            } else {
                return false;
            }
            // A non-null d takes precedence over destinationFolder, so the folder is the target
            // only when there is no item to drop onto.
            com.tormelin.ViewMember target = (d != null) ? (com.tormelin.ViewMember)d : (com.tormelin.ViewMember)destinationFolder;
            try {
                return DragAndDropSupport.performDrop(target, new ViewMemberList(s), action, handler);
            } catch (System.Exception e) {
                // The exception is wrapped as a Throwable for the handler and reported at ERROR
                // level, with s as the member that failed.
                handler.handleError(null, null, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e), s, null, 0, 0, ErrorHandler.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Climbs to the root through parent IDs, then lists the root followed by its descendants
        /// depth-first. With A, B(parent A) and C(parent B), calling this on C yields A, B, C.
        /// </summary>
        public static IViewMembers getWholeTree(com.tormelin.Item item) {
            java.util.Vector vector = new java.util.Vector();

            com.tormelin.Folder folder = item.getParentFolder();

            com.tormelin.ViewMemberCollection viewMemberCollection = folder.getItems(((com.tormelin.Item.Type)((com.tormelin.TypedResource)item).getType()));

            com.tormelin.Item[] itemMembers = new com.tormelin.Item[viewMemberCollection.size()];

            itemMembers = (com.tormelin.Item[])viewMemberCollection.toArray(itemMembers);

            com.tormelin.Item object0 = SDKTreeItemUtils.getRoot(item, itemMembers);

            vector.addElement(object0);
            SDKTreeItemUtils.getDescendants(object0, itemMembers, vector);
            ViewMemberList viewMemberList = new ViewMemberList();


            int i1 = vector.size();

            for (int memberIndex = 0; memberIndex < i1; memberIndex++) {
                com.tormelin.Item item1 = (com.tormelin.Item)vector.elementAt(memberIndex);

                ((com.tormelin.TormeLinCollection)viewMemberList).add(item1);
            }

            return viewMemberList;
        }

        /// <summary>
        /// Like getWholeTree, but it starts at item itself and leaves item out of the result, so a
        /// leaf gives an empty list.
        /// </summary>
        public static IViewMembers getChildrenOnlyTree(com.tormelin.Item item) {
            java.util.Vector vector = new java.util.Vector();

            com.tormelin.Folder folder = item.getParentFolder();

            com.tormelin.ViewMemberCollection viewMemberCollection = folder.getItems(((com.tormelin.Item.Type)((com.tormelin.TypedResource)item).getType()));

            com.tormelin.Item[] itemMembers = new com.tormelin.Item[viewMemberCollection.size()];

            itemMembers = (com.tormelin.Item[])viewMemberCollection.toArray(itemMembers);

            SDKTreeItemUtils.getDescendants(item, itemMembers, vector);

            int i1 = vector.size();

            ViewMemberList viewMemberList = new ViewMemberList();


            for (int i2 = 0; i2 < i1; i2++) {
                com.tormelin.Item item1 = (com.tormelin.Item)vector.elementAt(i2);

                ((com.tormelin.TormeLinCollection)viewMemberList).add(item1);
            }

            return viewMemberList;
        }

        /// <summary>
        /// Returns the first array element that isParent accepts for child, or null when none does,
        /// which getRoot reads as having reached the root.
        /// </summary>
        private static com.tormelin.Item findParent(com.tormelin.Item child, com.tormelin.Item[] all) {
            for (int i = 0; i < all.Length; i++) {
                if (SDKTreeItemUtils.isParent(all[i], child)) {
                    com.tormelin.Item item = all[i];

                    return item;
                }
            }

            com.tormelin.Item object0 = null;
            return object0;
        }

        /// <summary>
        /// Steps upward until findParent returns null and returns the last item reached; an item
        /// with no parent in the array is its own root.
        /// </summary>
        private static com.tormelin.Item getRoot(com.tormelin.Item from, com.tormelin.Item[] all) {
            com.tormelin.Item item;
            com.tormelin.Item item1;

            for (item = from; item != null; item = item1) {
                item1 = SDKTreeItemUtils.findParent(item, all);

                if (item1 == null) {
                    break;
                }
            }

            return item;
        }

        /// <summary>
        /// Pre-order recursion: each match is added before its own children are searched, so a
        /// parent precedes its descendants in result.
        /// </summary>
        private static void getDescendants(com.tormelin.Item item, com.tormelin.Item[] all, java.util.Vector result) {
            for (int i = 0; i < all.Length; i++) {
                if (SDKTreeItemUtils.isParent(item, all[i])) {
                    result.addElement(all[i]);
                    SDKTreeItemUtils.getDescendants(all[i], all, result);
                }
            }
        }

        private static bool isParent(com.tormelin.Item parent, com.tormelin.Item child) {
            int i = ((com.tormelin.TypedResource)parent).getObjectID();

            // True when the parent's object ID equals the child's tree parent ID; a child whose
            // type has no parent-ID property yields -1 for that comparison.
            return (i == SDKTreeItemUtils.getTreeParentID(child) ? 1 : 0) != 0;
        }

        /// <summary>
        /// Reads the parent-ID property whose name SDKTypeUtils supplies for the item's type; -1
        /// marks a type that has no such property.
        /// </summary>
        public static int getTreeParentID(com.tormelin.ViewMember item) {
            com.tormelin.Type object0 = ((com.tormelin.TypedResource)item).getType();

            string string0 = SDKTypeUtils.getParentIDProperyName(object0);

            if (string0 != null) {
                return ((com.tormelin.TypedResource)item).getIntegerValue(object0.getProperties().find(string0));
            } else {
                return -1;
            }
        }

        /// <summary>
        /// Writes id into the type's parent-ID property; items of types other than tasks, topics
        /// and requirements are left unchanged.
        /// </summary>
        public static void setTreeParentID(com.tormelin.Item item, int id) {
            com.tormelin.Type object0 = ((com.tormelin.TypedResource)item).getType();

            string string0 = null;

            if (object0 is com.tormelin.Task.Type) {
                string0 = "StTaskParentID";
            }

            if (object0 is com.tormelin.Topic.Type) {
                string0 = "ParentTopicID";
            }

            if (object0 is com.tormelin.Requirement.Type) {
                string0 = SDKTreeItemUtils.REQ_PARENT_OBJECT_ID;
            }

            if (string0 != null) {
                ((com.tormelin.TypedResource)item).setIntegerValue(((com.tormelin.TypedResource)item).getType().getProperties().find(string0), id);
            }
        }
    }
}
