/*
 * An ItemFlagOp constructed with false; all behaviour comes from ItemFlagOp.
 */
namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemRemoveFlagOp : ItemFlagOp
	{
		public ItemRemoveFlagOp() : base(false)
		{
		}
	}
}
