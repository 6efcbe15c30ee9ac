/*
 * Shows a property comparison for one selected item of a view-compare-merge session, using the
 * session's difference for that item to pick the source-side and target-side items. When no
 * difference exists, the user is asked instead whether to open the item in the normal editor.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using 
		com.tormelin.viewcomparemerge;
	using com.ms.vjsharp.util;

	public class VCMItemComparePropsOp : BulkItemsOperation
	{
		public Session m_session;

		public VCMItemComparePropsOp(Session session)
		{
			m_session = session;
		}	

		public override String getID()
		{
			return "tormelin.vcmitem.compare.properties";
		}

		public override IViewMembers getValidItems(
			IViewMembers list,ViewMemberList skipped)
		{
			return list;
		}

		private ItemDifference getDifferenceForItem(
			com.tormelin.Item item)
		{								
			ItemDifference diff = null;

			if(item.getView() is MergePreview)
			{
				diff = m_session.getDifferencesForMergedItem(item);
			}

			// A merge-preview item whose merged lookup finds nothing, and any other item, falls
			// back to the source lookup and then to the target lookup.
			if(diff == null)
			{
				diff = m_session.getDifferencesForSourceItem(item);
				if(diff == null)
				{
					diff = m_session.getDifferencesForTargetItem(item);
				}
			}
			
			return diff;
		}

		public override bool isEnabled(IViewMembers list)
		{
			if(list == null)
			{
				return false;
			}
			if(list.size() != 1)
			{
				return false;
			}

			return true;
		}

		public override IViewMembers[] segregate(IViewMembers selection)
		{
			IViewMembers[] array = new IViewMembers[1];
			array[0] = selection;
			return array;
		}

		public override bool doBulkOperation(
			ItemContainer container,
			IViewMembers validItems,
			ErrorHandler h)
		{
			com.tormelin.ViewMember item = validItems.getAt(0);
			ItemDifference diff = (item is com.tormelin.Item) ?
				getDifferenceForItem((com.tormelin.Item)item) : null;
			
			if(diff == null)
			{
				String question 
					= Res.getString(ResIDs.VCM_ITEM_COMPARE_NO_DIFF);

				// Answering yes opens the ordinary item editor on the selected item instead of the
				// comparison.
				if(UserInput.yesNoMessage(h,question,3))
				{
					this.m_context.editItems(container,
						new ViewMemberList(validItems),0,false,true);
				}
			}
			else
			{
				com.tormelin.Item ancestorItem = diff.getSourceItemForCompare();
				com.tormelin.Item currentItem = diff.getTargetItemForCompare();
				m_context.showComparePropsDialog(container,
					ancestorItem,
					currentItem);
			}	

			// Returns false whether the comparison dialog or the editor was shown.
			return false;
		}
	}
}
