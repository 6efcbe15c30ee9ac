/*
 * Creates local directories for each selected folder's tree and can then set directory timestamps
 * from the folders' modified times. performSingleItemAction resets yesToAll, runs the recursive
 * createWorkingFolders, and, when the client option is on, stamps every folder of the view.
 * yesToAll is instance state shared across the recursion for one selected folder.
 */
using System;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.view;
using com.tormelin;
using java.io;
using File = java.io.File;
using java.lang;

namespace com.elrevia.tormelin.gui.model.action
{
	public class FolderWorkingFoldersOp : MultiItemsOperation
	{		
		private const System.String EMPTY_STRING = ""; //NOI18N

		private bool yesToAll;

		public FolderWorkingFoldersOp() : base()
		{
			yesToAll = false;
		}
		
		public override System.String getID()
		{
			return "tormelin.folder.working"; //NOI18N
		}
		
		public override System.String getSkippedMessage()
		{
			return null;
		}
		
		public override int getMaxSelection()
		{
			return -1;
		}
		
		public override System.String getOperationDisplayName()
		{
			return Res.getString(ResIDs.CREATE_WORKING_FOLDERS_OPERATION_NAME);
		}
		
		public override System.String getItemDisplayName(com.tormelin.ViewMember item)
		{
			if (item == null || !(item is Folder))
			{
				return EMPTY_STRING;
			}
			return ((Folder) item).getPath();
		}
		
		public override bool isEnabledForROView()
		{
			return true;
		}
		
		public override bool isItemEnabled(com.tormelin.ViewMember item)
		{
			if (item == null)
			{
				return false;
			}
			if (((com.tormelin.TypedResource)item).isNew())
			{
				return false;
			}
			return item is Folder && ((Folder) item).getUserVisible();
		}
		
		public override bool useProgressDialog()
		{
			return true;
		}
		
		public override bool actionStarted(ItemContainer c, ErrorHandler h)
		{
			return true;
		}
		
		public override void  actionEnded(ItemContainer c, PostItemsOpEvent event_Renamed, ErrorHandler h)
		{
			c.refreshProperties(event_Renamed.getSuccess());
		}
		
		public override int performSingleItemAction(com.tormelin.ViewMember item, bool last, ItemContainer container, OperationControl progress, ErrorHandler h)
		{
			if (item == null || !(item is Folder))
			{
				return FAILED;
			}
			
			Folder root = (Folder) item;
			
			// The checks are repeated here: a non-folder counts as FAILED, and a new or hidden
			// folder counts as SKIPPED.
			if (((com.tormelin.TypedResource)root).isNew() || !root.getUserVisible())
			{
				return SKIPPED;
			}
			
			try
			{
				// yesToAll is reset for each selected folder, so a Yes to All answer lasts only
				// for that folder's tree.
				yesToAll = false;

				//Perform the create working folders action...
				int create_working_folders_result = createWorkingFolders(root, h)?SUCCESS:SKIPPED;

				TormeLinClientOptions stco = TormeLinClientOptions.getDefault();

				// modifiedTime starts at the current time and carries over between folders. A
				// folder without a ModifiedTime gets the value of the last folder before it that
				// had one, or the current time if none did.
				long modifiedTime = com.tormelin.util.DateTime.now().toJavaMsec();
				
				View v = root.getView();
				if (v != null)
				{
					ViewMemberCollection c = v.getViewMembers((Folder.Type)((com.tormelin.TypedResource)root).getType());
					if (c != null)
					{
						PropertyCollection prop = new PropertyCollection();
						prop.add(((com.tormelin.TypedResource)root).getType().getProperties().find("ModifiedTime"));
						// ModifiedTime is loaded for the whole folder collection at once, before
						// the loop reads it per folder. The collection holds every folder of the
						// view, not only this tree.
						c.getCache().populate(prop);
						Folder[] folder_array = (Folder[])c.toArray(new Folder[0]);
						for (int i = 0; i < folder_array.Length; i++)
						{
							if (stco != null && stco.getFolderUseModifiedTimeStamp())
							{
								TrackedObject TO = folder_array[i];
								com.tormelin.util.DateTime DT = TO.getModifiedTime();
								if (DT != null)
									modifiedTime = DT.toJavaMsec();
								new File(folder_array[i].getPath()).setLastModified(modifiedTime);
							}
						}
					}
				}
				
				return create_working_folders_result;
			}
			catch (IOException e)
			{
				throw new NestedException(e);
			}
		}
		
		/// <summary>
		/// Create all Folders in the tree rooted at the specified folder.
		/// </summary>
		private bool createWorkingFolders(Folder folder, ErrorHandler handler)
		{
			if (folder == null || ((com.tormelin.TypedResource)folder).isNew())
			{
				return false;
			}
			
			Folder parent = folder;

			ItemPropertyIcons.folderStates.clear();
			
			SDKDisplayNames.clearHistoryClientProperties();
			
			File dest = new File(parent.getPath());
			
			//Create the folder itself...
			if (!dest.exists())
			{
				bool mkdir_result = dest.mkdirs();
				// A failed mkdirs prompts the user unless yesToAll is set. No stops this tree, Yes
				// to All silences later failures, and Yes continues into the subfolders.
				if (!mkdir_result && !yesToAll)
				{
					System.String msg = Res.formatKey(ResIDs.WORKING_FOLDER_TOO_LONG_ERROR_MSG, new object[]{parent.getPath()});
					object result = m_context.showYesToAllYesNoMessage(msg, ErrorHandler.WARNING);
					if (result == ErrorHandlerOption.NO)
					{
						return false;
					}
					else if(result == ErrorHandlerOption.YES_ALL)
					{
						yesToAll = true;
					}
				}
			}
			else if (!dest.isDirectory())
			{
				System.String msg = Res.formatKey(ResIDs.WORKING_FOLDER_EXISTS_ERROR_MSG, new object[]{parent.getPath()});
				// If a plain file exists at the path, the user is asked OK or Cancel; Cancel
				// stops, and OK goes on to the subfolders.
				if (!m_context.okCancelWarn(msg))
				{
					return false;
				}
			}

			//Create all our subfolders...
			Folder[] folders = folder.getSubFolders();
			for (int i = 0; i < folders.Length; i++)
			{
				//Only create them, though, if they aren't excluded from user visibility...
				if (folders[i].getUserVisible())
				{
					// Hidden subfolders and their subtrees are skipped. A false from any child
					// stops the remaining siblings and is passed up to the caller.
					if (!createWorkingFolders(folders[i], handler))
						return false;
				}				
			}
			return true;
		}
	}
}
