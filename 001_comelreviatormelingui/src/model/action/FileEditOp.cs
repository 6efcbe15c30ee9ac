/*
 * Opens one selected file for editing through FileUtils.editFile and reports failures through the
 * given ErrorHandler. getMaxSelection caps the selection at one item, and the operation also runs
 * in read-only views. isItemEnabled decides whether an item qualifies. Inside a merge preview,
 * only items whose merged difference has the OVERWRITE or MERGE action qualify. Once the action
 * ends, the container refreshes its properties using the event's success flag.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action {
	using com.elrevia.tormelin.gui.util;
	
	using com.tormelin;
	public class FileEditOp:MultiItemsOperation {
		public FileEditOp() {
		}
		public override bool keepFocus() {
			return true;
		}
		public override System.String getID() {
			return "tormelin.file.edit";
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
		/// <summary>
		/// A non-File item is always disabled. In a merge preview, a File with no recorded
		/// difference is also disabled. Outside a merge preview, every File is enabled.
		/// </summary>
		public override bool isItemEnabled(com.tormelin.ViewMember item) {
			if (item is File) {
				if (item.getView() is com.tormelin.viewcomparemerge.MergePreview) {
					com.tormelin.viewcomparemerge.Session session = ((com.tormelin.viewcomparemerge.MergePreview) item.getView()).getSession();
					com.tormelin.viewcomparemerge.ItemDifference itemDif = session.getDifferencesForMergedItem((Item)item);
					if (itemDif == null) {
						return false;
					}
					return itemDif.getAction().Equals(com.tormelin.viewcomparemerge.MergeAction.OVERWRITE) || 
						itemDif.getAction().Equals(com.tormelin.viewcomparemerge.MergeAction.MERGE); 
				}
				return true;
			}
			return false;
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
			
			// A null or non-File item returns USER_CANCELLED_OPERATION and is not treated as an
			// error.
			if (item == null || !(item is File))
				return ActionStatus.USER_CANCELLED_OPERATION;
			
			try {
				FileUtils.editFile((com.tormelin.File) item, h);
			} catch(java.io.IOException ioe) {
				// An IOException from the edit is rethrown wrapped in NestedException, so it
				// reaches the caller as that type.
				java.io.IOException temp_ioe = ioe;
				throw new NestedException(temp_ioe);
			}
			
			return ActionStatus.SUCCESS;
		}
	}
}
