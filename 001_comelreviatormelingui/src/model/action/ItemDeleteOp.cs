/*
 * Deletes the selected items, either through a shared checkin manager or directly, and asks for
 * confirmation per item. isEnabled checks every selected item with canDeleteItem. actionStarted
 * resets the per-run answer tables and reads the confirm option. When a non-new file or folder is
 * selected, it also creates a checkin manager on that item's view with a deletion reason and, if
 * its state is valid, a process item. performSingleItemAction confirms each item, then deletes it
 * in one of three ways: it removes an uncommitted change package after restoring its session and
 * releasing locks, queues a non-new item in the checkin manager while recording its local files,
 * or deletes any other item directly. actionEnded commits the queue, clears file status
 * information for the recorded files and reports the successes to the container.
 */
using java.lang;
using java.util;

using com.tormelin;

using com.elrevia.tormelin.gui.util;

using Hashtable = com.elrevia.tormelin.gui.util.Hashtable;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemDeleteOp : MultiItemsOperation
	{
		/// <summary>
		/// Key suffixes appended to an item's type name: NIV for new items and NEW files, MODIFIED
		/// for modified, merge or unknown files, IV for other files, and ITEM for any item that is
		/// not a file.
		/// </summary>
		private static string NIV_FILE_KEY = "NIV";
		private static string IV_FILE_KEY = "IV";
		private static string MODIFIED_FILE_KEY = "MODIFIED";
		private static string ITEM_KEY = "ITEM";
		/// <summary>
		/// Whether to prompt; actionStarted reloads it from the workspace option and leaves it true
		/// if reading fails.
		/// </summary>
		private bool m_confirmDelete;

		/// <summary>
		/// Maps each item key to the last answer given; YES_ALL or NO_ALL stored here answers later
		/// items with the same key without prompting.
		/// </summary>
		private Hashtable m_ignoreKeys;

		/// <summary>
		/// Maps each item key to a Boolean saying whether the working file is deleted too; it is
		/// filled when prompting and read in performSingleItemAction.
		/// </summary>
		private Hashtable m_deleteWorkingKeys;
		/// <summary>
		/// The explicit local-only choice; m_deleteLocalOnlySet records whether a caller supplied
		/// it.
		/// </summary>
		private readonly bool m_deleteLocalOnly;
		private readonly bool m_deleteLocalOnlySet;

		/// <summary>
		/// Collects server-side removals so they are committed together in actionEnded; it stays
		/// null when no non-new file or folder is selected.
		/// </summary>
		private CheckinManager m_cim;

		/// <summary>
		/// Maps a queued item to its local java.io.File for a file, or to a Vector of them for a
		/// folder, for status cleanup in actionEnded.
		/// </summary>
		private Hashtable m_itemToJFiles;

		/// <summary>
		/// Chains to this(false) and then clears the set flag, so isDeleteLocalOnly decides each
		/// item by whether its view is a MergePreview.
		/// </summary>
		public ItemDeleteOp() : this(false)
		{
			m_deleteLocalOnlySet = false;
		}

		/// <summary>
		/// With this constructor the given flag applies to every item, whatever its view.
		/// </summary>
		public ItemDeleteOp(bool deleteLocalOnly)
		{
			m_confirmDelete = true;
			m_deleteLocalOnly = false;
			m_deleteLocalOnlySet = true;

			m_itemToJFiles = new Hashtable();

			this.m_deleteLocalOnly = deleteLocalOnly;
		}

		public override string getID()
		{
			return "tormelin.item.delete";
		}

		public override void cleanup()
		{
			base.cleanup();
			m_ignoreKeys = null;
			m_deleteWorkingKeys = null;
			m_cim = null;
		}

		public override bool useProgressDialog()
		{
			return true;
		}

		public override string getSkippedMessage()
		{
			return null;
		}

		public override bool isEnabled(ItemContainer c, ErrorHandler h)
		{
			ItemDeleteOp _enclosing = this;
			bool result = true;
			IViewMembers v = c.getSelectedItems();
			int len = v.size();
			if (len <= 0)
			{
				return false;
			}
			// The operation is enabled only if every selected item passes canDeleteItem; the loop
			// stops at the first one that fails.
			for (int i = 0; i < len; i++)
			{
				ViewMember item = v.getAt(i);
				if (!_enclosing.canDeleteItem(item))
				{
					result = false;
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// A file maps to its single local file. A folder is populated with its file items and then
		/// walked recursively, and a folder whose tree holds no files gets no entry.
		/// </summary>
		private void collectJFiles(ViewMember item)
		{
			ItemDeleteOp _enclosing = this;
			if (item is File)
			{
				m_itemToJFiles.put(item, new java.io.File(((File) item).getFullName()));
			}
			else if (item is Folder)
			{
				Folder folder = (Folder) item;
				Item.Type fileType = ((TypedResource) folder).getServer().getTypes().FILE;
				folder.populate(fileType, -1);
				Vector files = _enclosing.collectJFiles(folder, null);
				if (files != null)
				{
					m_itemToJFiles.put(folder, files);
				}
			}
		}

		/// <summary>
		/// The vector is created lazily, so the result stays null when the folder and all its
		/// subfolders have no files; each recursive call returns the same growing vector.
		/// </summary>
		private Vector collectJFiles(Folder folder, Vector jFiles)
		{
			ItemDeleteOp _enclosing = this;
			Item.Type type = ((TypedResource) folder).getServer().getTypes().FILE;
			ViewMemberCollection files = folder.getItems(type);
			for (int i = 0; i < ((TormeLinCollection)files).size(); i++)
			{
				if (jFiles == null)
				{
					jFiles = new Vector();
				}
				File file = (File) ((TormeLinCollection)files).get(i);
				jFiles.add(new java.io.File(file.getFullName()));
			}
			Folder[] subFolders = folder.getSubFolders();
			for (int i = 0; i < subFolders.Length; i++)
			{
				jFiles = _enclosing.collectJFiles(subFolders[i], jFiles);
			}
			return jFiles;
		}

		/// <summary>
		/// Checks run in this order: disembodied items, change packages (deletable only while
		/// uncommitted), items without a parent folder, and tasks that came from MS Project. Next
		/// comes local-only mode, which needs an existing local file or folder. Last comes a
		/// read-only or MergePreview view, which allows only new files and folders. Any other item
		/// passes.
		/// </summary>
		private bool canDeleteItem(ViewMember item)
		{
			bool result = true;
			ItemDeleteOp _enclosing = this;
			bool viewRO = isViewRO(item.getView());
			//check if item is disembodied
			if (item.isDisembodied())
			{
				return false;
			}
			//the case of deleting a change package
			if (item is ChangePackage)
			{
				return !((ChangePackage) item).isCommitted();
			}

			//the undelete operation restores a working file that has been deleted outside the scope of 
			//TormeLin. the undeleted entry will have a null parent folder object, so we have to catch 
			//this here to prevent an NPE from being thrown later, in the TormeLin SDK itself.
			if (item is Item)
			{
				if (((Item) item).getParentFolder() == null)
				{
					return false;
				}
			}
			if (SDKTypeUtils.isTask(((TypedResource) item).getType()))
			{
				//tasks that originate from MS Project can't be deleted
				Task task = (Task) item;
				if (task.getOrigin().getID() == Task.Origin.MSPROJECT.getID())
				{
					return false;
				}
			}

			//allow the user to delete a working file
			if (_enclosing.isDeleteLocalOnly(item))
			{
				if (SDKTypeUtils.isFile(((TypedResource) item).getType()))
				{
					return new java.io.File(((File) item).getFullName()).exists();
				}
				else if (SDKTypeUtils.isFolder(((TypedResource) item).getType()))
				{
					return new java.io.File(((Folder) item).getPath()).exists();
				}
				// In local-only mode, types other than file and folder are never deletable.
				return false;
			}
			else if (viewRO || item.getView() is com.tormelin.viewcomparemerge.MergePreview)
			{
				if ((SDKTypeUtils.isFile(((TypedResource) item).getType()) || SDKTypeUtils.isFolder(((TypedResource) item).getType())) && ((TypedResource) item).isNew())
				{
					return true;
				}
				return false;
			}
			return true;
		}

		/// <summary>determine whether an item is enabled for the current selection</summary>
		public override bool isItemEnabled(ViewMember item)
		{
			return true;
		}

		/// <summary>determine whether this item is enabled in read-only mode</summary>
		public override bool isEnabledForROView()
		{
			return true;
		}

		/// <summary>gets called before the operation is performed</summary>
		public override bool actionStarted(ItemContainer c, ErrorHandler h)
		{
			// Fresh tables for each run, so answers from an earlier run do not carry over.
			m_ignoreKeys = new Hashtable();
			m_deleteWorkingKeys = new Hashtable();
			IViewMembers selectedItems = c.getSelectedItems();
			if (selectedItems.size() == 0)
			{
				return true;
			}
			m_confirmDelete = true;
			try
			{
				TormeLinClientOptions opts = TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				// If reloading the options throws, m_confirmDelete stays true and prompts still
				// appear.
				m_confirmDelete = opts.getWorkspaceConfirmDelete();
			}
			catch (System.Exception t)
			{
			}

			View view = null;
			bool foundFolder = false;
			// Only the first non-new file or folder sets the view, and foundFolder reflects only
			// that item.
			for (int i = 0; i < selectedItems.size(); i++)
			{
				ViewMember item = (ViewMember) selectedItems.get(i);
				if (!item.isNew() && (item is File || item is Folder))
				{
					view = item.getView();
					if (item is Folder)
					{
						foundFolder = true;
					}
					break;
				}
			}
			if (view != null)
			{
				// When that first item is a folder, findViewMember is called for every item type
				// except audit types before the checkin manager is created.
				if (foundFolder)
				{
					TypeCollection types = view.getServer().getTypes();
					for (int i = 0; i < ((TormeLinCollection)types).size(); i++)
					{
						com.tormelin.Type type = (com.tormelin.Type) ((TormeLinCollection)types).get(i);
						if (type is Item.Type && !(type is Audit.Type))
						{
							view.findViewMember((ViewMember.Type) (Item.Type)type, -1);
						}
					}
				}
				Item pi = ProcessItem.getProcessItem(view);
				// A process item whose state is invalid for the project is dropped, so the options
				// carry none.
				if (!ProcessItem.getValidProcessItemState(pi, view.getProject()))
				{
					pi = null;
				}
				m_cim = view.createCheckinManager();

				CheckinOptions opts;
				try
				{
					opts = new CheckinOptions(TormeLinClientOptions.getDefault());
					opts.setCheckinReason(Res.getString(ResIDs.DELETED_FILE_COMMENT));
				}
				catch (System.Exception t)
				{
					// If the options cannot be built from the client defaults, they are built from
					// the view and get no deletion reason.
					opts = new CheckinOptions(view);
				}
				if (pi != null)
				{
					opts.setProcessItem(pi);
				}
				m_cim.setOptions(opts);
			}
			return true;
		}

		/// <summary>gets called after the operation is performed</summary>
		public override void actionEnded(ItemContainer c, PostItemsOpEvent @event, ErrorHandler h)
		{
			// With no successes, nothing is committed, no status is cleared and the container is
			// not told anything.
			if (@event.getSuccess().size() > 0)
			{
				if (m_cim != null)
				{
					Project project = m_cim.getView().getProject();
					// The project's process-item requirement is switched off only for the commit;
					// the finally block restores the original value even if the commit throws.
					bool orig = project.isProcessItemRequired();
					try
					{
						project.setProcessItemRequired(false);
						m_cim.commit();
						ChangePackage cp = m_cim.getChangePackage();
						if (cp != null)
						{
							// A change package still in the NEW state after the commit is removed.
							if (ChangePackage.State.NEW.Equals(cp.getState()))
							{
								cp.remove();
							}
						}
						com.elrevia.tormelin.gui.view.ItemPropertyIcons.folderStates.clear();
						SDKDisplayNames.clearHistoryClientProperties();
					}
					finally
					{
						project.setProcessItemRequired(orig);
					}
					IViewMembers members = @event.getSuccess();
					FileBasedStatusManager fsm = null;
					bool fCaseSensitiveFilenames = false;
					for (int i = 0; i < members.size(); i++)
					{
						// The status manager and the case-sensitivity setting are fetched once,
						// from the checkin manager's view, on the first member.
						if (fsm == null)
						{
							View view = m_cim.getView();
							fsm = view.getFileStatusManager();
							fCaseSensitiveFilenames = view.getServer().getClientContext().getCaseSensitiveFileNames();
						}
						object member = members.get(i);
						// Items deleted directly were never recorded, so val is null for them and
						// neither branch runs.
						object val = m_itemToJFiles.get(member);
						try
						{
							// An IOException while clearing one member's status skips the rest of
							// that member's files and moves on to the next member.
							if (val is java.io.File)
							{
								fsm.deleteStatusInformation((java.io.File) val, fCaseSensitiveFilenames);
							}
							else if (val is Vector)
							{
								Vector jFiles = (Vector) val;
								for (int j = 0; j < jFiles.size(); j++)
								{
									fsm.deleteStatusInformation((java.io.File)jFiles.get(j), fCaseSensitiveFilenames);
								}
							}
						}
						catch (java.io.IOException ioe)
						{
						}
					}
				}
				// Runs whenever there were successes, including when there was no checkin manager.
				c.itemsRemoved(@event.getSuccess());
			}
		}

		/// <summary>text representation of the item in success or error message</summary>
		public override string getItemDisplayName(ViewMember item)
		{
			return SDKDisplayNames.getItemPrimaryDisplay(item);
		}

		/// <summary>a short description of the operation</summary>
		public override string getOperationDisplayName()
		{
			return Res.getString(ResIDs.DELETE_OPERATION_NAME);
		}

		/// <summary>
		/// Returns SUCCESS only when the item was removed or queued and SKIPPED otherwise; an
		/// IOException is rethrown wrapped in a NestedException.
		/// </summary>
		public override int performSingleItemAction(ViewMember item, bool last, ItemContainer container, OperationControl control, ErrorHandler h)
		{
			ItemDeleteOp _enclosing = this;
			try
			{
				int ret = SKIPPED;
				//don't allow you to delete the root folder
				if (item is Folder)
				{
					Folder folder = (Folder) item;
					// The root folder is reported and skipped before any prompt.
					if (!folder.getHasParentFolder())
					{
						m_context.showError(Res.getString(ResIDs.ROOT_FOLDER_CANT_BE_DELETED_ERROR_MSG));
						return SKIPPED; 
					}
				}
				if (_enclosing.confirmDelete(item, last, control, h))
				{
					bool removed = false;
					if (item is ChangePackage)
					{
						ChangePackage cp = (ChangePackage) item;
						if (!cp.isCommitted())
						{
							object[] resp = new object[] {container};
							// resp starts out holding the container. The runnable replaces it with
							// the restored session only when the package is not a check-in
							// session, which is why the type is tested next.
							DialogUtils.runStatusControlNow(resp, new RestoreSessionRunnable(this, cp, resp), Res.getString(ResIDs.OPENING_SESSION_FOR_LOCKS), null, DialogConstants.NON_CANCELABLE, false);
							if (resp[0] is com.tormelin.viewcomparemerge.Session)
							{
								com.tormelin.viewcomparemerge.Session session = (com.tormelin.viewcomparemerge.Session) resp[0];
								if (session.hasLocks())
								{
									VCMSessionCloseOp.removeLocks(container, session);
								}
								session.close();
							}
							item.remove();
							removed = true;
						}
					}
					else
					{
						string key = _enclosing.getKeyForItem(item);
						// When no answer was recorded for the key, the working file is kept.
						java.lang.Boolean b = (java.lang.Boolean) m_deleteWorkingKeys.get(key);
						bool deleteWorkingFile = b != null && b.booleanValue();
						// Non-new items outside local-only mode are only queued here; the actual
						// removal happens at commit in actionEnded.
						if (!_enclosing.isDeleteLocalOnly(item) && m_cim != null && !((TypedResource) item).isNew())
						{
							m_cim.remove((Item) item, deleteWorkingFile);
							_enclosing.collectJFiles(item);
							removed = true;
						}
						else
						{
							// Direct deletion is server-side unless in local-only mode, and in
							// local-only mode the working file is always deleted.
							bool serverSideOnly = !(_enclosing.isDeleteLocalOnly(item));
							removed = SDKTypedResourceUtils.deleteItem(item, serverSideOnly, deleteWorkingFile || !serverSideOnly, h);
						}
					}
					ret = removed ? SUCCESS : SKIPPED;
				}
				return ret;
			}
			catch (java.io.IOException ioe)
			{
				throw new NestedException(ioe);
			}
		}

		/// <summary>
		/// Builds the key from the type name plus the suffix; for example, a modified file whose
		/// type is named File gives FileMODIFIED. It returns null when the file status cannot be
		/// read, and then answers are not remembered for that item.
		/// </summary>
		private string getKeyForItem(ViewMember item)
		{
			ItemDeleteOp _enclosing = this;
			string typeName = ((TypedResource) item).getType().getName();
			string suffix = _enclosing.getKeySuffixForItem(item);
			if (suffix == null)
			{
				return null;
			}
			return (new java.lang.StringBuffer()).append(typeName).append(suffix).ToString();
		}

		private string getKeySuffixForItem(ViewMember item)
		{
			if (((TypedResource) item).isNew())
			{
				return NIV_FILE_KEY;
			}
			Type type = ((TypedResource) item).getType();
			if (SDKTypeUtils.isFile(type))
			{
				File file = (File) item;
				int status = File.Status.UNKNOWN.getID();
				try
				{
					status = file.getStatus().getID();
				}
				catch (java.io.IOException x)
				{
					return null;
				}
				if (status == File.Status.NEW.getID())
				{
					return NIV_FILE_KEY;
				}
				// Merge and unknown statuses are grouped with modified files, so they share one
				// remembered answer.
				if (status == File.Status.MODIFIED.getID() || status == File.Status.MERGE.getID() || status == File.Status.UNKNOWN.getID())
				{
					return MODIFIED_FILE_KEY;
				}
				return IV_FILE_KEY;
			}
			return ITEM_KEY;
		}

		private bool confirmDelete(ViewMember item, bool last, OperationControl control, ErrorHandler h)
		{
			ItemDeleteOp _enclosing = this;
			// With confirmation off, every item is confirmed. Only new items are marked to have
			// their working file deleted.
			if (!m_confirmDelete)
			{
				if (item.isNew())
				{
					string key = _enclosing.getKeyForItem(item);
					if (key != null)
					{
						m_deleteWorkingKeys.put(key, new java.lang.Boolean(true));
					}
				}
				return true;
			}
			string key_1 = _enclosing.getKeyForItem(item);
			object resp = null;
			if (key_1 != null)
			{
				resp = m_ignoreKeys.get(key_1);
			}
			// The prompt is shown unless a YES_ALL or NO_ALL answer is stored for this key; plain
			// YES, NO or CANCEL answers are asked again.
			if (resp == null || (resp != ErrorHandlerOption.YES_ALL && resp != ErrorHandlerOption.NO_ALL))
			{
				resp = _enclosing.promptForStatus(item, last, control, h);
				if (key_1 != null)
				{
					m_ignoreKeys.put(key_1, resp);
				}
			}
			// Only YES and YES_ALL confirm; NO, NO_ALL and CANCEL skip the item.
			return resp == ErrorHandlerOption.YES || resp == ErrorHandlerOption.YES_ALL;
		}

		private object promptForStatus(ViewMember item, bool last, OperationControl control, ErrorHandler handler)
		{
			ItemDeleteOp _enclosing = this;
			ErrorHandler eHandler = control == null ? handler : control.getErrorHandler();
			DeleteWorkingFileComponent deleteWorkingFileCmp = new DeleteWorkingFileComponent(item, _enclosing.isDeleteLocalOnly(item));
			ErrorHandlerOption[] opts = null;
			int defIndex = 0;
			int cancelIndex = 0;
			// The last item gets YES/NO/CANCEL with NO as default (index 1) and CANCEL at index 2.
			// Earlier items also get the ALL answers, with NO as default at index 2 and CANCEL at
			// index 4.
			if (last)
			{
				defIndex = 1;
				cancelIndex = 2;
				opts = new ErrorHandlerOption[]{ErrorHandlerOption.YES, ErrorHandlerOption.NO, ErrorHandlerOption.CANCEL};
			}
			else
			{
				defIndex = 2;
				cancelIndex = 4;
				opts = new ErrorHandlerOption[]{ErrorHandlerOption.YES, ErrorHandlerOption.YES_ALL, ErrorHandlerOption.NO, ErrorHandlerOption.NO_ALL, ErrorHandlerOption.CANCEL};
			}
			// The running operation is paused while the modal question is shown and resumed
			// afterward.
			m_context.pauseOperation();
			object resp = eHandler.handleMessage(null, deleteWorkingFileCmp, opts, defIndex, cancelIndex, ErrorHandler.QUESTION);
			m_context.runOperation();
			string key = _enclosing.getKeyForItem(item);
			if (key != null)
			{
				// The working-file checkbox choice is stored under the item's key for
				// performSingleItemAction.
				bool deleteWorkingFile = deleteWorkingFileCmp.getDeleteWorkingFile();
				m_deleteWorkingKeys.put(key, new java.lang.Boolean(deleteWorkingFile));
			}
			// CANCEL stops the remaining items through the control, when one is present.
			if (resp == ErrorHandlerOption.CANCEL && control != null)
			{
				control.userCancled();
			}
			return resp;
		}

		/// <summary>
		/// An explicit true always wins, and an explicit false stays false; without an explicit
		/// choice, items in a MergePreview view are deleted locally only.
		/// </summary>
		private bool isDeleteLocalOnly(ViewMember item)
		{
			bool deleteLocalOnly = m_deleteLocalOnly;
			if (!deleteLocalOnly && ! m_deleteLocalOnlySet)
			{
				deleteLocalOnly = item.getView() is com.tormelin.viewcomparemerge.MergePreview;
			}
			return deleteLocalOnly;
		}
		
		/// <summary>
		/// Run through runStatusControlNow; it writes the restored session into slot 0 of the
		/// shared array for the caller and leaves the slot unchanged for check-in sessions.
		/// </summary>
		public class RestoreSessionRunnable : Runnable
		{
			private ItemDeleteOp m_owner;
			public readonly ChangePackage m_changePackage;
			public readonly object[] m_resp;

			public virtual void run()
			{
				if (!com.tormelin.ChangePackage.SessionType.CHECKIN.Equals(m_changePackage.getSessionType()))
				{
					m_resp[0] = m_changePackage.restore();
				}
			}
			
			public RestoreSessionRunnable(ItemDeleteOp owner, ChangePackage changePackage, object[] resp)
			{
				m_owner = owner;
				m_changePackage = changePackage;
				m_resp = resp;
			}
		}
	}
}
