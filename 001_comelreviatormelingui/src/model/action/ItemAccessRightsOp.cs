/*
 * Opens the access-rights viewer for one selected item, using the server of that item. The
 * selection is limited to one member that is non-null, not new and not in a merge preview. The
 * action works in read-only views, shows no progress dialog and always reports success with 0.
 */
namespace com.elrevia.tormelin.gui.model.action
{
	using ItemContainer = com.elrevia.tormelin.gui.model.ItemContainer;
	using Item = com.tormelin.Item;
	using View = com.tormelin.View;
	using ViewMember = com.tormelin.ViewMember;
	using TypedResource = com.tormelin.TypedResource;
	using MergePreview = com.tormelin.viewcomparemerge.MergePreview;

	public class ItemAccessRightsOp : MultiItemsOperation
	{
		private const string EMPTY_STRING = "";

		public override string getID()
		{
			return "tormelin.item.accessrights";
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool useProgressDialog()
		{
			return false;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override string getSkippedMessage()
		{
			return null;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override int getMaxSelection()
		{
			return 1;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isItemEnabled(ViewMember item)
		{
			return item != null && !((TypedResource)item).isNew() && !(item.getView() is MergePreview);
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isEnabledForROView()
		{
			return true;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool actionStarted(ItemContainer c, ErrorHandler h)
		{
			return true;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override void actionEnded(ItemContainer c, PostItemsOpEvent @event, ErrorHandler h)
		{
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override string getItemDisplayName(ViewMember item)
		{
			return "";
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override string getOperationDisplayName()
		{
			return "";
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override int performSingleItemAction(ViewMember item, bool last, ItemContainer container,
			OperationControl progress, ErrorHandler h)
		{
			// The member is cast to TypedResource to reach its server. isItemEnabled already casts
			// the same way, so items reaching here have passed that cast.
			AccessRightsActionUtils.showAccessRightsViewer(container, item, ((TypedResource)item).getServer());
			return 0;
		}
	}
}
