using System;
using com.tormelin;
using com.elrevia.tormelin.gui.model;
using Type = com.tormelin.Type;

namespace com.elrevia.tormelin.gui.view
{
	/// <summary>
	/// Builds item dialog titles from localized resource patterns; every method expects a non-null
	/// item.
	/// </summary>
	public class ItemViewUtils
	{
		private const String EMPTY = "";
	/**
	 * Get the title for the current item dialog.
	 * 
	 * @param item the item being edited
	 * @return the item title
	 */
	public static String getBasicTitleForItem(ViewMember item)
	{
		// The type's display name is used in every branch, so it is read before any branching.
		Type itemType = item.getType();
		String typeName = itemType.getDisplayName();
			// If this is a new item, display "New <type>"
		if (item.isNew())
		{
			// New items have no descriptor value or dot notation yet, so only the type name goes
			// into the pattern.
			return Res.formatKey(ResIDs.NEW_ITEM_DIALOG_TITLE,  new Object[] {typeName});
		}
		
			// If this is a change package, don't display anything other than the type name
		if (SDKTypeUtils.isChangePackage(itemType))
		{
			return typeName;
		}
	
		// This is for anything else
		Property primaryDescriptor = itemType.getPrimaryDescriptor();
		// The value of the type's primary descriptor identifies the item in the title alongside
		// the type name.
		String primaryDescriptorValue = item.getDisplayValue(primaryDescriptor);
		return Res.formatKey(ResIDs.ITEM_DIALOG_TITLE, new Object[] {typeName, primaryDescriptorValue});
	}
	
		/**
		 * Get the full title for the current item dialog.
		 * 
		 * @param item the item being edited.
		 * @param isEditable boolean indicator for whether item is editable.
		 * @return the item title
		 */
	public static String getCompleteTitleForItem(ViewMember item, bool isEditable)
	{
		// Stays empty for editable items, so the prefix adds nothing unless read-only or locked
		// text applies.
		String beginTitle = !isEditable ? Res.getString(ResIDs.READ_ONLY_STRING) : EMPTY;
		
		if (item.getLocker() != null)
		{
			String locker = item.getLocker().getName();
			// The lock text wraps any read-only prefix, so a read-only locked item shows both.
			beginTitle = Res.formatKey(ResIDs.LOCKED_BY_STRING, new Object[] {beginTitle, locker}); 
		}
		
		String completeTitle = ItemViewUtils.getBasicTitleForItem(item);
		
		// A new Folder gets the new-file pattern wrapped around its basic "new" title.
		if (item.isNew() && item is Folder)
		{
			completeTitle = Res.formatKey(ResIDs.NEW_FILE_DIALOG_TITLE, new Object[] {completeTitle});
		}
		
		// this is an existing item
		if (!item.isNew())
		{
			// Dot notation the item's ID
			completeTitle = Res.formatKey(ResIDs.COMPLETE_ITEM_DIALOG_TITLE, new Object[] {completeTitle, item.getDotNotation(), beginTitle});
		}
		
		// A new item that is not a Folder returns the basic title with no read-only or lock
		// prefix.
		return completeTitle;
	}
	}
} // end namespace com.elrevia.tormelin.gui.view
