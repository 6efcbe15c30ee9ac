/*
 * Applies the configured merge action to the difference of each selected item in a
 * view-compare-merge session, item by item, with a progress dialog. A difference is found by
 * merged, then source, then target lookup. An item is allowed only when the session is writable
 * and is not an uncommitted session with an alternate path set. Its difference must also already
 * hold a different action, and the new action must be legal for it. Items that succeed have their
 * properties refreshed when the run ends.
 */
using System;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui.model.action
{
	using com.tormelin.viewcomparemerge;
	using com.ms.vjsharp.util;

	public class VCMItemMergeActionOp : MultiItemsOperation
	{
		public MergeAction m_action;
		public Session	m_session;

		public VCMItemMergeActionOp(MergeAction action,Session session)
		{
			m_action = action;
			m_session = session;
		}
		
		public override bool useProgressDialog()
		{
			return true; 
		}

		public override String getSkippedMessage()
		{
			return Res.getString(ResIDs.VCM_MERGE_ACTION_SKIPPED_MESSAGE);
		}

		public override String getID()
		{
			return "tormelin.vcmitem.mergeaction";
		}

		/// <summary>
		/// NOTE: This method is exactly the same as in other operations,
		/// including VCMItemComparePropsOp
		/// </summary>
		private ItemDifference getDifferenceForItem(
			com.tormelin.Item item)
		{
			// Use the merged items in the diff if the items come from
			// the merge preview
			ItemDifference diff = null;
			
			if(item.getView() is MergePreview)
			{
				diff = m_session.getDifferencesForMergedItem(item);
			}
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


		public override bool isItemEnabled(com.tormelin.ViewMember item)
		{
			VCMItemMergeActionOp op = (VCMItemMergeActionOp)this;

			ItemDifference diff = (item is com.tormelin.Item) ?
				op.getDifferenceForItem((com.tormelin.Item)item) : null;			

			if(diff != null)
			{
				Session session = diff.getSession();
				
				if(session.isReadOnly() 
					|| (session.hasAlternatePathSet() && !session.isCommitted()))
				{
					return false;
				}

				// A difference that has no action yet, or already has this action, leaves the item
				// disabled.
				if(diff.getAction() != null)
				{
					if(!m_action.Equals(diff.getAction()))
					{
						return diff.isLegalAction(m_action);
					}
				}
			}
			return false;
		}

		public override bool isEnabledForROView()
		{
			return false;
		}

		public override bool actionStarted(
			ItemContainer c,ErrorHandler h)		
		{	
			// The run starts only with a non-empty selection.
			return (c.getSelectedItems().size() > 0)?true:false;
		}

		public override void actionEnded(
			ItemContainer c,
			PostItemsOpEvent e,ErrorHandler h) 
		{	
			if(e.getSuccess().size() > 0)
			{	
				c.refreshProperties(e.getSuccess());
			}
		}	

		public override String getItemDisplayName(com.tormelin.ViewMember item)
		{
			return SDKDisplayNames.getItemPrimaryDisplay(item);
		}

		public override String getOperationDisplayName()
		{
			return Res.getString(ResIDs.VCM_SET_MERGE_ACTION);		
		}

		/// <summary>
		/// Returns 0 when the action is set or was already present, and 2 when there is no
		/// difference or the item is not enabled.
		/// </summary>
		public override int performSingleItemAction(
			com.tormelin.ViewMember item,bool last,ItemContainer container,
			OperationControl progress,ErrorHandler h)
		{								
			VCMItemMergeActionOp op = (VCMItemMergeActionOp)this;

			ItemDifference diff = (item is com.tormelin.Item) ?
				op.getDifferenceForItem((com.tormelin.Item)item) : null;
			
			if(diff == null)
			{
				return 2;
			}
			
			// Do nothing if the item already has this action
			if (m_action.Equals(diff.getAction()))
			{
				return 0;
			}

			if(isItemEnabled(item))
			{
				diff.setAction(m_action);
				return 0;
			}

			return 2;
		}		
	}
}
