/*
 * Opens one selected file through FileUtils.openFile. Any File is enabled unless it belongs to a
 * merge preview and its merged difference is still unresolved. performSingleItemAction repeats
 * that check before opening, so an item that fails it is cancelled rather than opened. The
 * container refreshes its properties once the action ends.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action {
	public class FileOpenOp:MultiItemsOperation {
		public FileOpenOp() {
		}
		public override System.String getID() {
			return "tormelin.file.open";
		}
		public override System.String getSkippedMessage() {
			
			return null;
		}
		public override int getMaxSelection() {
			return 1;
		}
		public override System.String getOperationDisplayName() {
			return "";
		}
		public override System.String getItemDisplayName(com.tormelin.ViewMember item) {
			return ((com.tormelin.File) item).getName();
		}
		public override bool isEnabledForROView() {
			return true;
		}
		public override bool isItemEnabled(com.tormelin.ViewMember item) {
			bool itemEnable = false;
			
			if (item is File) {
				
				com.tormelin.viewcomparemerge.ItemDifference itemDif = null;
				// The Item type test comes before the cast that getDifferencesForMergedItem needs.
				// An item that is not an Item keeps itemDif null and stays enabled.
				if ((item is Item) && (item.getView() is com.tormelin.viewcomparemerge.MergePreview)) {
					com.tormelin.viewcomparemerge.Session session = ((com.tormelin.viewcomparemerge.MergePreview) item.getView()).getSession();
					itemDif = session.getDifferencesForMergedItem((Item)item);
				}
				
				// The item is enabled when no difference exists, which includes items outside a
				// merge preview, or when the difference is resolved.
				itemEnable = itemDif == null || !itemDif.isUnresolved();
			}
			
			return itemEnable;
		}
		public override bool useProgressDialog() {
			return false;
		}
		public override bool actionStarted(ItemContainer c, ErrorHandler h) {
			return true;
		}
		public override void  actionEnded(ItemContainer c, PostItemsOpEvent evt, ErrorHandler h) {
			c.refreshProperties(evt.getSuccess());
		}
		public override int performSingleItemAction(com.tormelin.ViewMember item,bool last,ItemContainer container,OperationControl progress,ErrorHandler h) {
			// A null item fails the File test inside isItemEnabled and returns
			// USER_CANCELLED_OPERATION.
			if (!isItemEnabled(item))
				return ActionStatus.USER_CANCELLED_OPERATION;
			
			try {
				FileUtils.openFile((com.tormelin.File) item, h);
			} catch(java.io.IOException ioe) {
				java.io.IOException temp_ioe = ioe;
				throw new NestedException(temp_ioe);
			}
			
			return ActionStatus.SUCCESS;
		}
	}
}
