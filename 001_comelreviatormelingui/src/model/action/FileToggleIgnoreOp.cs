/*
 * Toggles whether each selected file is on the default XML ignore list, as a multi-item operation
 * run without a progress dialog. isEnabled decides whether the action is offered. actionStarted
 * rejects an empty selection. performSingleItemAction then adds or removes each file. actionEnded
 * refreshes the properties of the members that succeeded. No state is kept between calls, since
 * each step fetches the shared list from XMLIgnoreListManager.getDefault().
 */
using System;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class FileToggleIgnoreOp : MultiItemsOperation
	{
		public FileToggleIgnoreOp()
		{
		}
		public override string getID()
		{
			return "tormelin.file.ignore";
		}
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/Exception;")]
		public virtual bool performAction(com.tormelin.Item item, OperationControl control)
		{
			// A null item returns false before the manager is fetched or the item is cast to File.
			if (item == null)
				return false;
			XMLIgnoreListManager l = XMLIgnoreListManager.getDefault();
			com.tormelin.File f = (com.tormelin.File) item;
			if (!l.getIgnoredFiles().contains(f))
				l.addIgnoreFile(f);
			else
				l.removeIgnoreFile(f);

			return true;
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool useProgressDialog()
		{
			return false;
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override string getSkippedMessage()
		{
			return "";
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isItemEnabled(com.tormelin.ViewMember item)
		{
			// Only File instances qualify, so null or any other view member leaves the item
			// disabled.
			if (item == null || !(item is com.tormelin.File))
				return false;
			return true;
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isEnabled(ItemContainer c, ErrorHandler h)
		{
			IViewMembers selected = c.getSelectedItems();
			bool enabled = false;
			if (selected != null)
			{
				int size = selected.size();
				int max = getMaxSelection();
				// A negative maximum means no limit; with a maximum of 1 and two selected members
				// the operation is disabled outright.
				if (max >= 0 && size > max)
					return false;
				bool allowRO = isEnabledForROView();
				for (int i = 0; i < size; i++)
				{
					com.tormelin.ViewMember member = selected.getAt(i);
					// Because isEnabledForROView returns false here, members of read-only views
					// are skipped and cannot by themselves enable the action.
					if (!allowRO && (isViewRO(member.getView()) == true))
						continue;
					// The first enabled member is enough to enable the whole operation.
					if (true == isItemEnabled(member))
					{
						enabled = true;
						break;
					}
				}
			}
			return enabled;
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isEnabledForROView()
		{
			return false;
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool actionStarted(ItemContainer c, ErrorHandler h)
		{
			IViewMembers sel = c.getSelectedItems();
			// An empty selection stops the operation before any item is processed.
			if (sel.size() <= 0)
				return false;
			return true;
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override void actionEnded(ItemContainer c, PostItemsOpEvent event_, ErrorHandler h)
		{
			IViewMembers members = event_.getSuccess();
			// Properties are refreshed only when at least one member succeeded.
			if (members.size() > 0)
				c.refreshProperties(members);
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override string getItemDisplayName(com.tormelin.ViewMember item)
		{
			return SDKDisplayNames.getItemPrimaryDisplay(item);
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override string getOperationDisplayName()
		{
			return Res.getString(ResIDs.FILE_IGNORE_OPERATION_NAME);
		}
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override int performSingleItemAction(com.tormelin.ViewMember item, bool last, ItemContainer container, OperationControl progress, ErrorHandler h)
		{
			// A null item returns 2 without touching the ignore list; a toggled file returns 0.
			if (item == null)
				return 2;
			XMLIgnoreListManager l = XMLIgnoreListManager.getDefault();
			com.tormelin.File f = (com.tormelin.File) item;
			// Membership is tested by the file's full name: a listed file is removed, otherwise it
			// is added.
			if (l.getIgnoredFiles().contains(f.getFullName()))
				l.removeIgnoreFile(f);
			else
				l.addIgnoreFile(f);

			return 0;
		}
	}
}
