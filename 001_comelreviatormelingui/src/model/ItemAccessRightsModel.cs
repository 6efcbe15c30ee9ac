/*
 * Builds the permission groups for editing the access rights of one item or of an item type, and
 * reads or writes the item's ACL. Each constructor fills the inherited m_names and m_permissions
 * maps through addGroups. m_names maps a group key to a resource ID, and m_permissions maps it to
 * the AccessRightsInfo entries the type's server supports, each tested one at a time through
 * AccessRightsVersions.isItemRightSupported. A model built from an Item has three groups and can
 * get or set that item's rights. A model built from a Type also has the container group, but it
 * rejects ACL reads and writes, and both kinds reject container-level ACL calls.
 */
using com.elrevia.tormelin.gui.util;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model
{
	using com.elrevia.tormelin;
	public class ItemAccessRightsModel : AccessRightsModel
	{
		/// <summary>
		/// These are the messages for the IllegalArgumentException thrown when the model was built
		/// from a Type and so has no item whose rights could be read or set, and for every
		/// container-level ACL call.
		/// </summary>
		private const string SET_ACL_ERR = "Cannot update ACL entries on a container object";
		private const string GET_ACL_ERR = "Cannot retreive ACL entries from a container object";
		private const string CONTAINER_ACL_ERR = "Generic items do not have container rights";
		/// <summary>
		/// Group keys serve as keys in both m_names and m_permissions and are what getGroups
		/// returns, so each key getGroups lists must have been put by addGroups for that kind of
		/// model.
		/// </summary>
		public const string GENERIC_ITEM_GROUP = "GenericItemRights";
		public const string LABEL_GROUP = "LabelRights";
		public const string LINK_GROUP = "LinkRights";
		public const string GENERIC_ITEM_CONTAINER_GROUP = "GenericItemContainerRights";
		/// <summary>
		/// This is null for a model built from a Type; getGroups, getACL and setACL use that null
		/// to tell the two kinds of model apart.
		/// </summary>
		private com.tormelin.Item m_item;
		/// <summary>
		/// This is set by both constructors; its server decides which rights each group offers, and
		/// it supplies the names returned by getTypeName and getDisplayName.
		/// </summary>
		private com.tormelin.Type m_type;
		public ItemAccessRightsModel(com.tormelin.Item item)
		{
			this.m_item = null;
			this.m_item = item;
			// The type is taken from the item itself, and addGroups reads m_type, so this
			// assignment has to come before the addGroups call.
			this.m_type = ((com.tormelin.TypedResource)this.m_item).getType();
			// Passing false means a single item gets no container group, which matches the three
			// keys getGroups returns when m_item is set.
			this.addGroups(false);
		}

		public ItemAccessRightsModel(com.tormelin.Type type)
		{
			this.m_item = null;
			this.m_type = type;
			// Passing true adds the container group, which matches the four keys getGroups returns
			// when m_item is null.
			this.addGroups(true);
		}

		public override string[] getGroups()
		{
			// The order of the returned array is the order in which callers receive the groups.
			if (this.m_item != null)
			{
				return new string[]{GENERIC_ITEM_GROUP, LABEL_GROUP, LINK_GROUP};
			}
			else
			{
				return new string[]{GENERIC_ITEM_GROUP, LABEL_GROUP, LINK_GROUP, GENERIC_ITEM_CONTAINER_GROUP};
			}
		}

		/// <summary>
		/// For each group key this fills both inherited maps: the resource ID of the group's
		/// display name, and the array of supported rights. The arrays are computed once here, at
		/// construction, so server support is not checked again later.
		/// </summary>
		private void  addGroups(bool container)
		{
			this.m_names.put(GENERIC_ITEM_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_GENERIC_ITEM_RIGHTS_GROUP);
			this.m_permissions.put(GENERIC_ITEM_GROUP, this.getGenericItemRights());
			this.m_names.put(LABEL_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_LABEL_RIGHTS_GROUP);
			this.m_permissions.put(LABEL_GROUP, ItemAccessRightsModel.getLabelRights(this.m_type));
			this.m_names.put(LINK_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_LINK_RIGHTS_GROUP);
			this.m_permissions.put(LINK_GROUP, ItemAccessRightsModel.getLinkRights(this.m_type));
			if (container)
			{
				this.m_names.put(GENERIC_ITEM_CONTAINER_GROUP, ResIDs.ACCESS_RIGHTS_MODEL_GENERIC_ITEM_CONTAINER_GROUP);
				this.m_permissions.put(GENERIC_ITEM_CONTAINER_GROUP, this.getContainerRights());
			}
		}

		/// <summary>
		/// The full generic item list starts with the basic rights from the overridable
		/// getBasicGenericItemRights. The maintenance, exclusive-lock and break-lock rights follow,
		/// each appended only when the server supports its ID, and entries keep this insertion
		/// order in the returned array.
		/// </summary>
		private AccessRightsInfo[] getGenericItemRights()
		{
			com.tormelin.Server server = this.m_type.getServer();
			com.elrevia.tormelin.gui.util.ObjectList list = new com.elrevia.tormelin.gui.util.ObjectList();
			AccessRightsInfo[] basicinfo = this.getBasicGenericItemRights();
			// The basic entries are copied one by one into the ObjectList so that the extra rights
			// below are appended after them.
			for (int i = 0; i < basicinfo.Length; i++)
			{
				list.add(basicinfo[i]);
			}

			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_PERFORM_MAINTENANCE.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_PERFORM_MAINTENANCE_PERMISSION_ACTION, com.tormelin.Permission.ITEM_PERFORM_MAINTENANCE));
			}

			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_LOCK_EXCLUSIVELY.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_SET_EXCLUSIVE_LOCKS_PERMISSION_ACTION, com.tormelin.Permission.ITEM_LOCK_EXCLUSIVELY));
			}

			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_BREAK_EXCLUSIVE_LOCK.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_BREAK_EXCLUSIVE_LOCK_PERMISSION_ACTION, com.tormelin.Permission.ITEM_BREAK_EXCLUSIVE_LOCK));
			}

			// Sizing the array to the list makes the result empty rather than null when nothing is
			// supported. For example, five basic rights plus two supported extras give a length-7
			// array.
			com.elrevia.tormelin.gui.model.AccessRightsInfo[] rval = new AccessRightsInfo[list.size()];
			list.toArray(rval);
			return rval;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual AccessRightsInfo[] getBasicGenericItemRights()
		{
			com.tormelin.Server server = this.m_type.getServer();
			com.elrevia.tormelin.gui.util.ObjectList list = new com.elrevia.tormelin.gui.util.ObjectList();
			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.GENERIC_SEE_OBJECT.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_SEE_ITEM_PERMISSION_ACTION, com.tormelin.Permission.GENERIC_SEE_OBJECT));
			}

			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.GENERIC_MODIFY_OBJECT.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_MODIFY_OBJECT_PERMISSION_ACTION, com.tormelin.Permission.GENERIC_MODIFY_OBJECT));
			}

			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.GENERIC_DELETE_OBJECT.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_DELETE_FROM_PARENT_PERMISSION_ACTION, com.tormelin.Permission.GENERIC_DELETE_OBJECT));
			}

			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.GENERIC_CHANGE_ACCESS_RIGHTS.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CHANGE_ITEM_SECURITY_PERMISSION_ACTION, com.tormelin.Permission.GENERIC_CHANGE_ACCESS_RIGHTS));
			}

			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_SEE_HISTORY.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_SEE_HISTORY_PERMISSION_ACTION, com.tormelin.Permission.ITEM_SEE_HISTORY));
			}

			com.elrevia.tormelin.gui.model.AccessRightsInfo[] rval = new AccessRightsInfo[list.size()];
			list.toArray(rval);
			return rval;
		}

		[com.ms.vjsharp.cor.JavaFlags(8)]
		public static com.elrevia.tormelin.gui.model.AccessRightsInfo[] getLabelRights(com.tormelin.Type type)
		{
			com.tormelin.Server server = type.getServer();
			com.elrevia.tormelin.gui.util.ObjectList list = new com.elrevia.tormelin.gui.util.ObjectList();
			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_ADD_TO_VIEW_LABEL.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_ADJUST_VIEW_LABELS_PERMISSION_ACTION, com.tormelin.Permission.ITEM_ADD_TO_VIEW_LABEL));
			}

			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_ADD_TO_REVISION_LABEL.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_ADJUST_REVISION_LABELS_PERMISSION_ACTION, com.tormelin.Permission.ITEM_ADD_TO_REVISION_LABEL));
			}

			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_DETACH_FROM_VIEW_LABEL.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_DETACH_VIEW_LABELS_PERMISSION_ACTION, com.tormelin.Permission.ITEM_DETACH_FROM_VIEW_LABEL));
			}

			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_DETACH_FROM_REVISION_LABEL.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_DETACH_FROM_REVISION_LABELS_PERMISSION_ACTION, com.tormelin.Permission.ITEM_DETACH_FROM_REVISION_LABEL));
			}

			com.elrevia.tormelin.gui.model.AccessRightsInfo[] rval = new AccessRightsInfo[list.size()];
			list.toArray(rval);
			return rval;
		}

		[com.ms.vjsharp.cor.JavaFlags(8)]
		public static com.elrevia.tormelin.gui.model.AccessRightsInfo[] getLinkRights(com.tormelin.Type type)
		{
			com.tormelin.Server server = type.getServer();
			com.elrevia.tormelin.gui.util.ObjectList list = new com.elrevia.tormelin.gui.util.ObjectList();
			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_SEE_LINKS.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_SEE_LINKS_PERMISSION_ACTION, com.tormelin.Permission.ITEM_SEE_LINKS));
			}

			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_CREATE_LINKS.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CREATE_LINKS_PERMISSION_ACTION, com.tormelin.Permission.ITEM_CREATE_LINKS));
			}

			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_MODIFY_LINKS.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_MODIFY_LINKS_PERMISSION_ACTION, com.tormelin.Permission.ITEM_MODIFY_LINKS));
			}

			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_DELETE_LINKS.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_DELETE_LINKS_PERMISSION_ACTION, com.tormelin.Permission.ITEM_DELETE_LINKS));
			}

			com.elrevia.tormelin.gui.model.AccessRightsInfo[] rval = new AccessRightsInfo[list.size()];
			list.toArray(rval);
			return rval;
		}

		/// <summary>
		/// These are the rights for creating items in a folder and for sharing, moving or changing
		/// behavior. Only addGroups(true) calls this, so only type-based models carry this group.
		/// </summary>
		private AccessRightsInfo[] getContainerRights()
		{
			com.tormelin.Server server = this.m_type.getServer();
			com.elrevia.tormelin.gui.util.ObjectList list = new com.elrevia.tormelin.gui.util.ObjectList();
			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.GENERIC_CREATE_NEW_OBJECT.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CREATE_IN_FOLDER_PERMISSION_ACTION, com.tormelin.Permission.GENERIC_CREATE_NEW_OBJECT));
			}

			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_SHARE.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_SHARE_OUT_OF_FOLDER_PERMISSION_ACTION, com.tormelin.Permission.ITEM_SHARE));
			}

			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_MOVE.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_MOVE_OUT_OF_FOLDER_PERMISSION_ACTION, com.tormelin.Permission.ITEM_MOVE));
			}

			if (com.elrevia.tormelin.gui.model.AccessRightsVersions.isItemRightSupported(server, com.tormelin.Permission.ITEM_MODIFY_BEHAVIOR.getID()))
			{
				list.add(new com.elrevia.tormelin.gui.model.AccessRightsInfo(ResIDs.ACCESS_RIGHTS_MODEL_CHANGE_BEHAVIOR_PERMISSION_ACTION, com.tormelin.Permission.ITEM_MODIFY_BEHAVIOR));
			}

			com.elrevia.tormelin.gui.model.AccessRightsInfo[] rval = new AccessRightsInfo[list.size()];
			list.toArray(rval);
			return rval;
		}

		/// <summary>
		/// The type name here and the display name below both come from m_type, so they work for
		/// either constructor.
		/// </summary>
		public override string getTypeName()
		{
			return this.m_type.getName();
		}

		public override string getDisplayName()
		{
			return com.elrevia.tormelin.gui.model.SDKDisplayNames.getTypeDisplayName(this.m_type);
		}

		public override com.tormelin.ACE[] getACL()
		{
			// A type-based model has no item, so reading rights is rejected with
			// IllegalArgumentException instead of returning an empty ACL.
			if (this.m_item == null)
			{
				throw new java.lang.IllegalArgumentException(com.elrevia.tormelin.gui.model.ItemAccessRightsModel.GET_ACL_ERR);
			}

			return ((com.tormelin.ViewMember)this.m_item).getRights();
		}

		public override com.tormelin.ACE[] getContainerLevelACL(string type)
		{
			// Generic items have no container-level rights, so this throws for every type argument
			// and for both kinds of model.
			throw new java.lang.IllegalArgumentException(com.elrevia.tormelin.gui.model.ItemAccessRightsModel.CONTAINER_ACL_ERR);
		}

		public override void  setACL(com.tormelin.ACE[] entry)
		{
			if (this.m_item == null)
			{
				// This is the same guard as in getACL; for an item-based model the entry array is
				// passed to setRights through the ViewMember cast as given.
				throw new java.lang.IllegalArgumentException(SET_ACL_ERR);
			}

			((com.tormelin.ViewMember)this.m_item).setRights(entry);
		}

		public override void  setContainerLevelACL(com.tormelin.ACE[] entry, string type)
		{
			// This throws unconditionally, like getContainerLevelACL.
			throw new java.lang.IllegalArgumentException(CONTAINER_ACL_ERR);
		}
	}
}
