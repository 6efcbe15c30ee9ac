using System;

using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.util;
using com.tormelin;
using com.tormelin.viewcomparemerge;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Implements the properties operation for VCM.
	/// </summary>
	public class VCMItemPropertiesOp : BulkItemsOperation
	{  
	    public VCMItemPropertiesOp (com.tormelin.viewcomparemerge.Session session)
	    {
	        m_session = session;
	    }
	    
		public com.tormelin.viewcomparemerge.Session m_session; 
	    
		/// <summary>
		/// Gets the ID for this operation
		/// </summary>
		/// <returns>The ID</returns>
	    public override String getID() 
	    {
	        return "tormelin.vcmitem.properties";
	    }
	    
		/// <summary>
		/// Gets the list of items to validate for this operation,
		/// using the filtered list as a base.  Any non-validated items
		/// (the delta of included items to validated items) is returned in
		/// the list of skipped items.
		/// </summary>
		/// <param name="list">Filtered list of selected view members, after empty/weeded items</param>
		/// <param name="skipped">List of view members skipped in the validation.</param>
		/// <returns>List of view members to use with this operation.</returns>
	    public override IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped)
	    {
			// Each input member goes to exactly one list, either the valid list or the skipped
			// list.
			ViewMemberList validMembers = new ViewMemberList();
			for (int i = 0; i < list.size(); i++) 
			{
				ViewMember vm = list.getAt(i);
				if (isActionForItem(vm))
					validMembers.add(vm);
				else
					skipped.add(vm);
			}	
			return validMembers;
		}  

		/// <summary>
		/// Gets a difference for an item.
		/// </summary>
		/// <param name="item">The item to look up</param>
		/// <returns>The item's difference, or null if there is none</returns>
		private ItemDifference getDifferenceForItem(Item item)
		{
			ItemDifference diff = null;

			// The merged-item lookup applies only to preview views. Then the source side is tried,
			// then the target side, and the first match wins.
			if (item.getView() is MergePreview)
				diff = m_session.getDifferencesForMergedItem(item);

			if (diff == null) 
			{
				diff = m_session.getDifferencesForSourceItem(item);
				if (diff == null)
					diff = m_session.getDifferencesForTargetItem(item);
			}
			return diff;
		}

		private bool isActionForItem(ViewMember item)
		{
			ItemDifference propDif = (item is Item) ? getDifferenceForItem((Item)item) : null;
			return (propDif != null) ? true : false;
		}

    	public override bool isEnabled(IViewMembers list) {
			// Returns true at the first item with a difference, so the scan order does not affect
			// the result.
			for (int i= list.size()-1; i>=0; i--) 
			{
				if (isActionForItem(list.getAt(i)))
					return true;
			}
			return false;
		}  

    	public override bool doBulkOperation(ItemContainer container, IViewMembers validItems, ErrorHandler h) {
			bool performedOps = false;
		
			for (int i=0; i<validItems.size(); i++) 
			{
				ViewMember vm = validItems.getAt(i);
				// Validity may have changed since getValidItems, so the difference is looked up
				// again and items without one are skipped.
				ItemDifference propDif = (vm is Item) ? getDifferenceForItem((Item)vm) : null;
				if (propDif != null)
					performedOps |= DialogUtils.showVCMItemResolveMerge(container, propDif);
			}

			if (performedOps) {
				container.refreshProperties(validItems);
			}
		
			return performedOps;
		}  

		/// <summary>
		/// Keeps all selected objects together in a single list.
		/// </summary>
		/// <param name="selection">all selected objects</param>
		/// <returns>The segregated selections</returns>
    	public override IViewMembers[] segregate(IViewMembers selection) {
        	// Returns a single group holding the whole selection, so one bulk operation covers
        	// every selected item.
        	IViewMembers[] returnArr = new IViewMembers[1];
			returnArr[0] = selection;
			return returnArr;
		}
	}
}
