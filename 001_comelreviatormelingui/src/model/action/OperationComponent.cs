namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Result codes a single-item action hands back to MultiItemsOperation.doItemAction: END when
	/// the item was done, SKIP when it was left as it was.
	/// </summary>
	public class OperationComponent
	{
		public const int END = Operation.SUCCESS;
		public const int SKIP = Operation.SKIPPED;
	}
}
