/*
 * Sets the current user's lock status on selected items as a multi-item operation with a progress
 * dialog. actionStarted resets the per-run fields and reads the project's mark-read-only setting.
 * When prompting is on, it lets the user pick the lock type and break-lock option in a
 * LockOptionsComponent. Those fields then drive doItemAction and performSingleItemAction. For more
 * than one item, doItemAction first makes one collection-wide lock call, then always runs the base
 * per-item pass. actionEnded refreshes properties of the items that succeeded.
 */
using System;
using com.tormelin;
using com.tormelin.exceptions;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemLockOp : MultiItemsOperation
	{
		private bool m_prompt;
		/// <summary>
		/// Restored into m_lockType at each run start and shown as the preselected choice in the
		/// options dialog.
		/// </summary>
		private int m_defaultLockType;
		/// <summary>
		/// Lock type ID for the current run; compared against the EXCLUSIVE, NON_EXCLUSIVE and
		/// UNLOCKED IDs.
		/// </summary>
		private int m_lockType;
		/// <summary>
		/// Lets an exclusive lock override another user's lock; reset to false at each run start.
		/// </summary>
		private bool m_breakLock;
		/// <summary>
		/// When true, File items get their read-only flag adjusted after each lock change; read
		/// from the project in actionStarted.
		/// </summary>
		private bool m_markRO;

		/// <summary>
		/// The parameterless form prompts the user and preselects an exclusive lock.
		/// </summary>
		public ItemLockOp() : this(true, ViewMember.LockType.EXCLUSIVE.getID())
		{
			return;
		}

		public ItemLockOp(bool promptUser, int defaultLockType)
		{
			this.m_prompt = true;
			this.m_defaultLockType = ViewMember.LockType.EXCLUSIVE.getID();
			this.m_lockType = ViewMember.LockType.UNCHANGED.getID();
			this.m_breakLock = false;
			this.m_markRO = false;
			this.m_prompt = promptUser;
			this.m_defaultLockType = defaultLockType;
			// The field initialisers above are overwritten by the arguments, so m_lockType starts
			// equal to defaultLockType.
			this.m_lockType = this.m_defaultLockType;
			return;
		}

		public override string getID()
		{
			return "tormelin.item.lock";
		}

		public override bool useProgressDialog()
		{
			return true;
		}

		public override string getSkippedMessage()
		{
			return Res.getString(ResIDs.LOCK_SKIPPED_MESSAGE);
		}

		/// <summary>
		/// Only existing items whose type supports locks qualify.
		/// </summary>
		public override bool isItemEnabled(ViewMember item)
		{
			if ((Object) item == null)
			{
				return false;
			}

			if (((TypedResource)item).isNew())
			{
				return false;
			}

			return SDKTypeUtils.hasLock(((TypedResource)item).getType());
		}

		public override bool isEnabledForROView()
		{
			return false;
		}

		public override bool actionStarted(ItemContainer c, ErrorHandler h)
		{
			IViewMembers selectedItems = c.getSelectedItems();
			if (selectedItems.size() <= 0)
			{
				return false;
			}

			// Reset so choices from an earlier run do not carry over; without prompting, the
			// default lock type and no break-lock apply.
			this.m_breakLock = false;
			this.m_lockType = this.m_defaultLockType;
			ViewMember viewMember = selectedItems.getAt(0);
			try{
            // The setting is taken from the first selected item's project. An IOException is
            // rethrown wrapped in NestedException.
            this.m_markRO = FileUtils.getMarkUnlockedFilesReadOnly(viewMember.getView().getProject());
            }catch(java.io.IOException ex){ throw new NestedException(ex); }
			if (this.m_prompt)
			{
				LockOptionsComponent lockOptionsComponent = new LockOptionsComponent();
				lockOptionsComponent.setLockType(this.m_defaultLockType);
				lockOptionsComponent.setBreakLock(false);
				lockOptionsComponent.setItemType(((TypedResource)viewMember).getType());
				// The dialog is preset from the first item's type; cancelling aborts the whole
				// action before any lock changes.
				if (this.m_context.showOKCancel(lockOptionsComponent, c, this.getOperationDisplayName(), null))
				{
					this.m_breakLock = lockOptionsComponent.getBreakLock();
					this.m_lockType = lockOptionsComponent.getLockType();
				}
				else
				{
					return false;
				}
			}

			return true;
		}

		public override void actionEnded(ItemContainer c, PostItemsOpEvent @event, ErrorHandler h)
		{
			if (@event.getSuccess().size() > 0)
			{
				c.refreshProperties(@event.getSuccess());
			}

			return;
		}

		public override string getItemDisplayName(ViewMember item)
		{
			return SDKDisplayNames.getItemPrimaryDisplay(item);
		}

		public override string getOperationDisplayName()
		{
			return Res.getString(ResIDs.SET_MY_LOCK_STATUS_OPERATION_NAME);
		}

		public override void doItemAction(OperationControl progress, ItemContainer container, ErrorHandler progressHandler, ErrorHandler defaultHandler)
		{
			IViewMembers selectedItems = container.getSelectedItems();
			// Two or more items get one bulk call on a ViewMemberCollection; a single item skips
			// straight to the base per-item pass.
			if (selectedItems.size() > 1)
			{
				ViewMemberCollection viewMemberCollection = new ViewMemberCollection();
				IViewMembers viewMembers = selectedItems;

				int num = selectedItems.size();
				ViewMember[] array = viewMembers.toArray(new ViewMember[num]);
				((TormeLinCollection) viewMemberCollection).addAll(array);
				try
				{
					// Any other ID, such as UNCHANGED, makes no bulk call.
					if (this.m_lockType == ViewMember.LockType.EXCLUSIVE.getID())
					{
						viewMemberCollection.lockExclusive(this.m_breakLock);
					}
					else
					{
						if (this.m_lockType == ViewMember.LockType.NON_EXCLUSIVE.getID())
						{
							viewMemberCollection.lockNonExclusive();
						}
						else
						{
							if (this.m_lockType == ViewMember.LockType.UNLOCKED.getID())
							{
								viewMemberCollection.unlock();
							}
						}
					}
				}
				catch (ServerException)
				{
					// A ServerException from the bulk call is swallowed and the collection's cache
					// is discarded. The base per-item pass below still runs.
					viewMemberCollection.getCache().discard();
				}
			}

			base.doItemAction(progress, container, progressHandler, defaultHandler);
			return;
		}

		public override int performSingleItemAction(ViewMember item, bool last, ItemContainer container, OperationControl progress, ErrorHandler h)
		{
			// Null, new or lock-less items return 2 without being changed.
			if ((Object) item == null)
			{
				return 2;
			}

			if (((TypedResource)item).isNew())
			{
				return 2;
			}

			if (!SDKTypeUtils.hasLock(((TypedResource)item).getType()))
			{
				return 2;
			}

			// An exclusive lock without break-lock is refused for an item another user holds. An
			// error naming the item is shown and 1 is returned, and the item is left unchanged.
			if (!this.m_breakLock && this.m_lockType == ViewMember.LockType.EXCLUSIVE.getID() && ItemLockingModel.isLockedByAnotherUser(item))
			{
				OperationLoggingContext context = this.m_context;
				String key = ResIDs.ITEM_ACTIONS_ITEM_LOCKED_ERROR_MSG;

				Object[] formatArgs = new Object[1];
				formatArgs[0] = SDKDisplayNames.getItemPrimaryDisplay(item);
				context.showError(Res.formatKey(key, formatArgs));
				return 1;
			}

			// The stored ID is turned back into a LockType before putLock.
			ViewMember.LockType lockType = ViewMember.LockType.fromID(this.m_lockType);
			item.putLock(lockType, this.m_breakLock);
			// The read-only fix applies only to File items, and only when the project setting was
			// on at action start.
			if ((Object) item is File && this.m_markRO)
			{
				try{
                FileUtils.fixReadOnlyForCurrentFile((File) item, this.m_lockType);
                }catch(java.io.IOException ex){ throw new NestedException(ex); }
			}

			return 0;
		}
	}
}
