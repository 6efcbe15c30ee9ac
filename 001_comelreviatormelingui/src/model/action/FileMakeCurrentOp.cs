/*
 * Marks a local working file as current. It records a sync record built from the file's on-disk
 * size, MD5 and modification time with the view's file status manager, and no file content is
 * checked out. isItemEnabled admits only non-new Files whose status is neither MISSING nor
 * CURRENT. If the status read fails, the item is disabled. The action runs with a progress dialog,
 * and afterwards the container refreshes its properties with the event's success flag.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.tormelin;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui.model.action {
	
	using System;
	
	using com.elrevia.tormelin.gui.util;
	
	using com.tormelin;
	
	using com.tormelin.util;
	public class FileMakeCurrentOp:MultiItemsOperation {
		public FileMakeCurrentOp() {
		}
		public override System.String getID() {
			return "tormelin.file.makecurrent";
		}
		public override System.String getSkippedMessage() {
			return Res.getString(ResIDs.UPDATE_STATUS_SKIPPED_MSG);
		}
		public override System.String getOperationDisplayName() {
			return Res.getString(ResIDs.MAKE_CURRENT_OPERATION);
		}
		public override System.String getItemDisplayName(com.tormelin.ViewMember item) {
			return ((com.tormelin.File) item).getName();
		}
		public override bool isEnabledForROView() {
			return true;
		}
		/// <summary>
		/// isNew is tested before the File type check, so a new non-File item is rejected on the
		/// first test.
		/// </summary>
		public override bool isItemEnabled(com.tormelin.ViewMember item) {
			if (item.isNew())
				return false;
			
			if (!(item is File))
				return false;
			
			com.tormelin.File file = (com.tormelin.File) item;
			try {
				com.tormelin.File.Status status = file.getStatus();
				return status != com.tormelin.File.Status.MISSING && status != com.tormelin.File.Status.CURRENT;
			} catch(java.io.IOException) {
				return false;
			}
		}
		public override bool useProgressDialog() {
			return true;
		}
		public override bool actionStarted(ItemContainer c, ErrorHandler h) {
			return true;
		}
		public override void  actionEnded(ItemContainer c,PostItemsOpEvent evt, ErrorHandler h) {
			c.refreshProperties(evt.getSuccess());
		}
		public override int performSingleItemAction(com.tormelin.ViewMember item,bool last,ItemContainer container,OperationControl progress,ErrorHandler h) {
			
			try {
				// Null, new or non-File items return SKIPPED, unlike the edit and open operations,
				// which return USER_CANCELLED_OPERATION.
				if (item == null)
					return ActionStatus.SKIPPED;
				
				if (item.isNew())
					return ActionStatus.SKIPPED;
				
				if (!(item is File))
					return ActionStatus.SKIPPED;
				
				File file = (File) item;
				
				java.io.File localFile = new java.io.File(file.getFullName());
				
				View view = file.getView();
				FileBasedStatusManager statusMgr = view.getFileStatusManager();
				
				Server server = file.getServer();
				
				// This case-sensitivity flag comes from the server's client context and is passed
				// to setStatusInformation together with the record.
				bool caseSensitiveFilenames = server.getClientContext().getCaseSensitiveFileNames();
				
				File.SyncRecord sr = new File.SyncRecord(server.getRepositoryID());
				// initFromFile fills the record from the repository file. The following calls then
				// overwrite its size, MD5 and file time with values read from the local copy on
				// disk.
				sr.initFromFile(file);
				sr.setFileSize(localFile.length());
				
				MD5 md5 = new MD5();
				md5.computeFileMD5(localFile);
				
				sr.setFileMD5(md5);
				sr.setFileTime(new com.tormelin.util.DateTime(localFile.lastModified()));
				// The revision number is set to 0 rather than kept from initFromFile.
				sr.setRevisionNumber(0);
				
				statusMgr.setStatusInformation(sr, localFile, caseSensitiveFilenames);
				
				return ActionStatus.SUCCESS;
				
			} catch(java.io.IOException ioe) {
				// An IOException from reading the local file or updating status is rethrown
				// wrapped in NestedException.
				java.io.IOException temp_ioe = ioe;
				throw new NestedException(temp_ioe);
			}
		}
	}
}
