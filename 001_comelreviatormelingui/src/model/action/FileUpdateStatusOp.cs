/*
 * Re-reads the status of each selected file by calling updateStatus, shown with a progress dialog
 * and allowed in read-only views. isItemEnabled offers the action only for files that are not new.
 * performSingleItemAction repeats those checks per item, because it may receive any selected
 * member. actionEnded then refreshes the properties of the members that succeeded.
 */
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class FileUpdateStatusOp : MultiItemsOperation
	{
		private const string EMPTY_STRING = "";
		public FileUpdateStatusOp()
		{
		}
		public override string getID()
		{
			return "tormelin.file.updatestatus";
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override string getSkippedMessage()
		{
			return Res.getString(ResIDs.UPDATE_STATUS_SKIPPED_MSG);
		}
		public override string getOperationDisplayName()
		{
			return Res.getString(ResIDs.UPDATE_STATUS_OPERATION);
		}
		public override string getItemDisplayName(com.tormelin.ViewMember item)
		{
			return ((com.tormelin.File) item).getName();
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isEnabledForROView()
		{
			return true;
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isItemEnabled(com.tormelin.ViewMember item)
		{
			// New items are excluded before the type check.
			if (item.isNew() == true)
				return false;
			if (!(item is com.tormelin.File))
				return false;
			return true;
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool useProgressDialog()
		{
			return true;
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool actionStarted(ItemContainer c, ErrorHandler h)
		{
			return true;
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override void actionEnded(ItemContainer c, PostItemsOpEvent event_, ErrorHandler h)
		{
			// Unlike the ignore toggle, the refresh is requested even when no member succeeded.
			c.refreshProperties(event_.getSuccess());
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override int performSingleItemAction(com.tormelin.ViewMember item, bool last, ItemContainer container, OperationControl progress, ErrorHandler h)
		{
			try
			{
				// Null, new or non-file items return 2 without calling updateStatus; an updated
				// file returns 0.
				if (item == null)
					return 2;
				if (item.isNew() == true)
					return 2;
				if (!(item is com.tormelin.File))
					return 2;
				com.tormelin.File file = (com.tormelin.File) item;
				file.updateStatus();
				return 0;
			}
			catch (java.io.IOException e)
			{
				// An IOException from updateStatus is rethrown wrapped in NestedException rather
				// than returned as a code.
				throw new com.elrevia.tormelin.gui.NestedException(e);
			}
		}
	}
}
