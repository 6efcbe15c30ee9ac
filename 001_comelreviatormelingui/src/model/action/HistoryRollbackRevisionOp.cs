/*
 * Rolls a text file back to a historical revision through a three-way merge. file.rollback()
 * returns a session whose first change supplies the ancestor, current tip and rollback copies.
 * These go to the delta-merge dialog, which writes its result to a fixed temp file. If the dialog
 * returns 0, the result is copied over the file's working path. The finally block removes the
 * session and refreshes the tip member's status on every path, including early returns. isEnabled
 * limits the action to a single non-binary historical revision that differs from the tip, where
 * the tip is CURRENT or MISSING.
 */
namespace com.elrevia.tormelin.gui.model.action
{
	using System;
	using ItemContainer = com.elrevia.tormelin.gui.model.ItemContainer;
	using DialogUtils = com.elrevia.tormelin.gui.DialogUtils;
	using Platform = com.tormelin.util.Platform;
	using RollbackSession = com.tormelin.RollbackSession;
	using File = java.io.File;
	using FileInputStream = java.io.FileInputStream;
	using FileOutputStream = java.io.FileOutputStream;
	using InputStream = java.io.InputStream;
	using OutputStream = java.io.OutputStream;
	using BufferedInputStream = java.io.BufferedInputStream;
	using BufferedOutputStream = java.io.BufferedOutputStream;
	using Item = com.tormelin.Item;
	using IViewMembers = com.elrevia.tormelin.gui.model.IViewMembers;
	using IOException = java.io.IOException;
	using ViewMember = com.tormelin.ViewMember;
	using TypedResource = com.tormelin.TypedResource;
	using VersionedObject = com.tormelin.VersionedObject;
	using MergePreview = com.tormelin.viewcomparemerge.MergePreview;

	public class HistoryRollbackRevisionOp : MultiItemsOperation
	{
		private const string EMPTY = "";
		private const char UNDER_SCORE = '_';
		private const char DOT = '.';

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isEnabledForROView()
		{
			return true;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isItemEnabled(ViewMember item)
		{
			if (((TypedResource)item).isNew())
				return false;
			if (!(item is com.tormelin.File))
				return false;
			return true;
		}

		public override string getID()
		{
			return "tormelin.history.rollbackrevision";
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override string getSkippedMessage()
		{
			return null;
		}

		public override string getOperationDisplayName()
		{
			return "";
		}

		public override string getItemDisplayName(ViewMember item)
		{
			return item.ToString();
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
		public override bool isEnabled(ItemContainer c, ErrorHandler h)
		{
			IViewMembers selection = c.getSelectedItems();
			if (c.getSelectedItems().size() == 1)
			{
				ViewMember vm = selection.getAt(0);
				// Looks up the tip member of the same item in the view by type and ID, so the
				// selected revision can be compared with it.
				ViewMember tipVM = vm.getView().findViewMember(
					(ViewMember.Type)((TypedResource)vm).getType(),
					vm.getID());
				if (tipVM == null)
					return false;
				// fileStatus stays null if the tip is not a File or if getStatus throws. A null
				// status matches neither CURRENT nor MISSING, so the action is disabled.
				com.tormelin.File.Status fileStatus = null;
				if (tipVM is com.tormelin.File)
				{
					try
					{
						fileStatus = ((com.tormelin.File)tipVM).getStatus();
					}
					catch (java.io.IOException)
					{
					}
				}
				// Example: selected view version 3 with tip view version 5 and status CURRENT
				// gives enabled. Selecting view version 1, or a revision whose view version equals
				// the tip's, gives disabled.
				return ((vm is com.tormelin.File) && !(vm.getView() is MergePreview)
				        && (((VersionedObject)vm).isFromHistory()) && (vm.getViewVersion() != 1)
				        && !((com.tormelin.File)vm).isBinary() && (vm.getViewVersion() != tipVM.getViewVersion())
				        && ((com.tormelin.File.Status.CURRENT.Equals(fileStatus))
				            || (com.tormelin.File.Status.MISSING.Equals(fileStatus))));
			}
			return false;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override int performSingleItemAction(ViewMember item, bool last, ItemContainer container,
			OperationControl progress, ErrorHandler h)
		{
			if (item == null || !(item is com.tormelin.File))
				return 1;
			RollbackSession rs = null;
			try
			{
				com.tormelin.File file = (com.tormelin.File)item;
				rs = file.rollback();
				// A null session returns 1 before any dialog opens; the status refresh in finally
				// still runs.
				if (rs == null)
					return 1;
				RollbackSession.Change[] changes = rs.getChanges();
				// Only the first change of the session is used for the merge inputs and labels.
				File targetFile = (File)changes[0].getRollback();
				File current = (File)changes[0].getTarget();
				File ancestor = (File) changes[0].getAncestor();
				String tempPath = Platform.getTempDirectoryPath();
				String files = file.getName();
				// Labels are formatted as name plus dot notation. For file "a.txt" at revision
				// "1.4" this gives "a.txt, Branch Revision: 1.4". A missing revision leaves the
				// text after the colon empty.
				String rolledBackVersion = java.text.MessageFormat.format("{0}, Branch Revision: {1}", new System.Object[] {
					files, changes[0].getRollbackRevision() == null? "" :((ViewMember)changes[0].getRollbackRevision()).getDotNotation().ToString()});
				String tipVersion = java.text.MessageFormat.format("{0}, Branch Revision: {1}", new System.Object[] {
					files, changes[0].getTargetRevision() == null? "" :((ViewMember)changes[0].getTargetRevision()).getDotNotation().ToString()});
				String ancestorVersion = java.text.MessageFormat.format("{0}, Branch Revision: {1}", new System.Object[] {
					files , changes[0].getAncestorRevision() == null ? "":((ViewMember)changes[0].getAncestorRevision()).getDotNotation().ToString()});
				String resultVirtual = java.text.MessageFormat.format(
					"Merged results (derived from {0}, Branch Revision: {1})", new System.Object[] {
						files, changes[0].getAncestorRevision() == null? "" : ((ViewMember)changes[0].getAncestorRevision()).getDotNotation().ToString()});
				// The merge result always goes to rollbackMerge.txt in the platform temp
				// directory, so every rollback reuses the same path.
				File filePath = new File(tempPath + Platform.getFilePathDelimiter() + "rollbackMerge.txt");
				filePath.createNewFile();
				int result = DialogUtils.showDeltaMerge(ancestor, ancestorVersion, current, tipVersion, targetFile, rolledBackVersion, filePath, resultVirtual, h, container);
				// A result of 0 copies the merged text over the file's full working path and
				// returns 0. Any other result discards the temp file and returns 1.
				if (result == 0)
				{
					copy(filePath, new File(file.getFullName()));
					filePath.delete();
					return 0;
				}
				filePath.delete();
				return 1;
			}
			catch (java.io.IOException e)
			{
				// The error is shown only when an error handler was passed; either way the item
				// counts as failed with 1.
				if (h != null)
					m_context.showError(e);
				return 1;
			}
			finally
			{
				// The session is removed first. The tip member is then re-read from the view
				// before updateStatus, and IOExceptions from that refresh are ignored.
				if (rs != null)
					rs.remove();
				// refresh timestamp for item so globe turns gray
				com.tormelin.File item1 = (com.tormelin.File)item.getView().findViewMember(
					(ViewMember.Type)((TypedResource)item).getType(),
					item.getID());
				if (item1 != null)
				{
					try
					{
						item1.updateStatus();
					}
					catch (java.io.IOException)
					{
					}
				}
			}
		}

		private String getTempFileExtension(com.tormelin.File stFile)
		{
			String ext = stFile.getExtension();
			if (com.ms.vjsharp.lang.StringImpl.length(ext) > 0)
				ext = '.' + ext;
			return ext;
		}

		private String getTempFileName(com.tormelin.File stFile)
		{
			String name = stFile.getName();
			String dotNotation = com.ms.vjsharp.lang.StringImpl.replace(stFile.getDotNotation().ToString(), '.', '_');
			if (com.ms.vjsharp.lang.StringImpl.indexOf(name, '.') >= 0)
				name = com.ms.vjsharp.lang.StringImpl.substring(name, 0, com.ms.vjsharp.lang.StringImpl.indexOf(name, '.'));
			return name + '_' + dotNotation + '_';
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool useProgressDialog()
		{
			return false;
		}

		/// <summary>
		/// Overwrites target with the bytes of source using a 1024-byte buffer, then closes the
		/// input stream and then the output stream.
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		private static void copy(File source, File target)
		{
			InputStream inStream = null;
			OutputStream outStream = null;
			try
			{
				// Open input and output streams on target.
				inStream = new FileInputStream(source);
				outStream = new FileOutputStream(target);
				// Transfer the file as buffered stream.
				HistoryRollbackRevisionOp.bufferedTransfer(inStream, outStream, 1024);
			}
			finally
			{
				// Always close streams to avoid resource leaks.
				if (inStream != null)
					inStream.close();
				if (outStream != null)
					outStream.close();
			}
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		private static int bufferedTransfer(InputStream from, OutputStream to, int buffSize)
		{
			int transferTotal = 0;
			// A non-positive buffSize falls back to 2048.
			int buffSizeActual = buffSize > 0 ? buffSize : 2048;
			BufferedInputStream buffIn = new BufferedInputStream(from, buffSizeActual);
			BufferedOutputStream buffOut = null;
			// A null destination still reads the whole input, so the method only counts bytes.
			if (to != null)
				buffOut = new BufferedOutputStream(to, buffSizeActual);
			sbyte[] buff = new sbyte[buffSizeActual];
			// Reads until read returns -1. Example: 2500 bytes with a 1024 buffer read as 1024,
			// 1024 and 452, then -1, returning 2500.
			for (int numRead = buffSizeActual; numRead != -1;)
			{
				numRead = buffIn.read(buff, 0, buffSizeActual);
				if (numRead != -1)
				{
					transferTotal += numRead;
					if (buffOut != null)
						buffOut.write(buff, 0, numRead);
				}
			}
			// Only the buffered wrapper is flushed here. Closing the underlying streams is left to
			// the caller, as copy does.
			if (buffOut != null)
				buffOut.flush();
			return transferTotal;
		}
	}
}
