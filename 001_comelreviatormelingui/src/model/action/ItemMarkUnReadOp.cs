/*
 * Reuses the read-status bulk operation with the mark flag set to false, so items are marked
 * unread.
 */
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemMarkUnReadOp : ItemMarkReadOp
	{
		public ItemMarkUnReadOp() : base(false)
		{
			return;
		}
	}
}
