/*
 * Provides the shared view check that decides whether item labels may be changed, used by the
 * label attach and detach operations.
 */
using System;
using com.tormelin;
using com.tormelin.viewcomparemerge;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action
{
	public abstract class ItemLabelOp : BulkItemsOperation
	{
		public ItemLabelOp()
		{
			return;
		}

		/// <summary>
		/// Checks run in order: a null, read-only, merge-preview or recycle-bin view is refused. A
		/// tip configuration is allowed and a time-based one is refused. Any other configuration
		/// passes only when ViewModel says it comes from a label or promotion state.
		/// </summary>
		public static bool canChangeItemLabels(View view)
		{
			if ((Object) view == null)
			{
				return false;
			}

			if (view.isReadOnly() || (Object) view is MergePreview)
			{
				return false;
			}

			if ((Object) view is RecycleBin)
			{
				return false;
			}

			ViewConfiguration configuration = view.getConfiguration();
			if (configuration.isTip())
			{
				return true;
			}

			if (configuration.isTimeBased())
			{
				return false;
			}

			return ViewModel.isConfigFromLabelOrPromotionState(configuration);
		}
	}
}
