/*
 * Opens the local directory of each selected folder, or of an item's parent folder, with the
 * platform launcher. isItemEnabled and performSingleItemAction both use getLocalFileForItem to map
 * a member to a directory, and IO failures during the launch leave as NestedException.
 */
using java.io;
using File = java.io.File;
using java.lang;
using com.tormelin;
using com.elrevia.tormelin.gui.util;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Support for the core "open folder location" operation.  This action will
	/// open the local working folder, in the OS's native file manager.  E.g.: on
	/// Windows OS, this will load a win32 Explorer instance and display the local 
	/// folder.
	/// </summary>
	public class FolderOpenOp : MultiItemsOperation
	{
		
		private const System.String EMPTY_STRING = ""; //NOI18N
		
		public FolderOpenOp() : base()
		{
		}
		
		public override System.String getID()
		{
			return "tormelin.folder.local.open"; //NOI18N
		}
		
		public override System.String getSkippedMessage()
		{
			return null;
		}
		
		public override int getMaxSelection()
		{
			return 5;
		}
		
		public override System.String getOperationDisplayName()
		{
			return EMPTY_STRING;
		}
		
		public override System.String getItemDisplayName(com.tormelin.ViewMember item)
		{
			return SDKDisplayNames.getItemPrimaryDisplay(item);
		}
		
		public override bool isEnabledForROView()
		{
			return true;
		}
		
		public override bool isItemEnabled(com.tormelin.ViewMember item)
		{
			File folder = getLocalFileForItem(item);
			// An item is enabled only when its mapped path exists as a directory and does not
			// contain the text ~1.
			return folder != null && folder.exists() && folder.isDirectory() && !(folder.getAbsolutePath().IndexOf("~1", System.StringComparison.Ordinal) != - 1);
		}
		
		public override bool useProgressDialog()
		{
			return false;
		}
		
		public override bool actionStarted(ItemContainer c, ErrorHandler h)
		{
			return true;
		}
		
		public override void  actionEnded(ItemContainer c, PostItemsOpEvent event_Renamed, ErrorHandler h)
		{
		}
		
		public override int performSingleItemAction(com.tormelin.ViewMember item, bool last, ItemContainer container, OperationControl progress, ErrorHandler h)
		{
			// Each item is re-checked here, and one that is not enabled is reported as SKIPPED
			// rather than FAILED.
			if (!isItemEnabled(item))
				return SKIPPED;
			
			try
			{
				File target = getLocalFileForItem(item);
				if (target != null)
				{
					RuntimeEnvironment.launchFile(target, h);
					return SUCCESS;
				}
				return FAILED;
			}
			catch (IOException e)
			{
				throw new NestedException(e);
			}
		}
		
		/// <summary>
		/// A Folder maps to its own path and an Item to its parent folder's path. Any other member
		/// maps to null and is therefore never enabled.
		/// </summary>
		private File getLocalFileForItem(com.tormelin.ViewMember item)
		{
			if (item is Folder)
			{
				return new File(((Folder) item).getPath());
			}
			else if (item is Item)
			{
				return new File(((Item) item).getParentFolder().getPath());
			}
			return null;
		}
	}
}
