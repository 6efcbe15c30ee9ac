/*
 * Moves selected items into a folder chosen in a wizard, as a multi-item operation with a progress
 * dialog. actionStarted stores the target in m_folder and rejects targets that already hold the
 * items. It then asks for confirmation and may create a CheckinManager in m_cm.
 * performSingleItemAction moves each item through m_cm or directly. actionEnded commits pending
 * CheckinManager moves with the process-item and forced-reason requirements switched off, then
 * discards the project. It finally reports the succeeded items to the container as removed.
 */
using System;
using com.ms.vjsharp.lang;
using com.tormelin;
using com.tormelin.util;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemMoveOp : MultiItemsOperation
	{
		/// <summary>
		/// Target chosen in actionStarted and read by performSingleItemAction and actionEnded, so
		/// actionStarted must run first.
		/// </summary>
		private Folder m_folder;
		/// <summary>
		/// Created only when the project or server calls for check-in change packages; while null,
		/// items move directly.
		/// </summary>
		private CheckinManager m_cm;

		public ItemMoveOp()
		{
			this.m_folder = null;
			this.m_cm = null;
			return;
		}

		public override string getID()
		{
			return "tormelin.item.move";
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
		/// Null, new and restricted-type items are excluded.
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

			if (SDKTypeUtils.isRestrictedType(((TypedResource)(Item) item).getType()))
			{
				return false;
			}

			return true;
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

			this.m_folder = DialogUtils.showMoveItemWizard(c, selectedItems.getAt(0).getView());
			// Stops on no folder, or when any item's parent is already the target, or when
			// shareExists finds a clash.
			if ((Object) this.m_folder == null || this.matches(this.m_folder, selectedItems.toItemArray()) || this.shareExists(this.m_folder, selectedItems.toItemArray()))
			{
				return false;
			}

			ErrorHandler errorHandler = h;

			String key = ResIDs.ITEM_MOVE_CONFIRM_MSG;

			Object[] formatArgs = new Object[2];
			// The confirmation names the first item's type display name and the target folder's
			// hierarchy.
			formatArgs[0] = ((TypedResource)(Item) selectedItems.getAt(0)).getType().getDisplayName();
			formatArgs[1] = this.m_folder.getFolderHierarchy();
			if (!UserInput.okCancelQuestion(errorHandler, Res.formatKey(key, formatArgs)))
			{
				return false;
			}

			View view = this.m_folder.getView();
			java.lang.Boolean createChangePackage = view.getProject().getCreateCheckinChangePackage();
			// A TRUE project setting always creates a CheckinManager. A null setting defers to
			// whether the server can create check-in change packages, and FALSE creates none.
			if (java.lang.Boolean.TRUE.Equals(createChangePackage) || (Object) createChangePackage == null && view.getServer().canCreateCheckinChangePackages())
			{
				this.m_cm = this.m_folder.getView().createCheckinManager();
			}

			return true;
		}

		/// <summary>
		/// True as soon as any item's parent folder equals f.
		/// </summary>
		private bool matches(Folder f, Item[] mm)
		{
			for (int i = 0; i < mm.Length; i++)
			{
				if (f.Equals(mm[i].getParentFolder()))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Runs three passes over the items. First it populates the target's item cache per type
		/// with RootObjectID, plus Name for files. Then it looks for a matching root object ID.
		/// Finally, on Windows only, it looks for a file name that matches ignoring case. For
		/// example, moving readme.txt into a folder holding README.TXT returns true on Windows.
		/// </summary>
		private bool shareExists(Folder f, Item[] mm)
		{
			for (int i = 0; i < mm.Length; i++)
			{
				PropertyCollection properties = new PropertyCollection();
				((TormeLinCollection) properties).add(mm[i].getType().getProperties().find("RootObjectID"));
				if (mm[i].getType() is File.Type)
				{
					((TormeLinCollection) properties).add(mm[i].getType().getProperties().find("Name"));
				}

				f.getItems((Item.Type) mm[i].getType()).getCache().populate(properties);
			}

			for (int i = 0; i < mm.Length; i++)
			{
				ViewMemberCollection viewMemberCollection = f.getItems((Item.Type) mm[i].getType());

				Item[] existing = (Item[]) ((TormeLinCollection) viewMemberCollection).toArray(new Item[0]);
				for (int j = 0; j < existing.Length; j++)
				{
					if (mm[i].getRootObjectID() == existing[j].getRootObjectID())
					{
						return true;
					}
				}
			}

			for (int i = 0; i < mm.Length; i++)
			{
				ViewMemberCollection viewMemberCollection2 = f.getItems((Item.Type) mm[i].getType());

				Item[] existing = (Item[]) ((TormeLinCollection) viewMemberCollection2).toArray(new Item[0]);
				for (int j = 0; j < existing.Length; j++)
				{
					if (mm[i].getType() is File.Type && Platform.isWin32() && StringImpl.equalsIgnoreCase(((File) mm[i]).getName(), ((File) existing[j]).getName()))
					{
						return true;
					}
				}
			}

			return false;
		}

		public override void actionEnded(ItemContainer c, PostItemsOpEvent @event, ErrorHandler h)
		{
			// Commits only when the manager holds at least one entry.
			if ((Object) this.m_cm != null && this.m_cm.size() > 0L)
			{
				Project project = this.m_folder.getView().getProject();
				project.setProcessItemRequired(false);
				project.setForceCheckinReasonRequired(false);
				this.m_cm.commit();
				project.discard();
			}

			if (@event.getSuccess().size() > 0)
			{
				// Succeeded items are removed from the container's listing.
				c.itemsRemoved(@event.getSuccess());
			}

			return;
		}

		public override string getItemDisplayName(ViewMember item)
		{
			return SDKDisplayNames.getItemPrimaryDisplay(item);
		}

		public override string getOperationDisplayName()
		{
			return Res.getString(ResIDs.MOVE_ITEM_OPERATION_NAME);
		}

		public override void doItemAction(OperationControl progress, ItemContainer container, ErrorHandler progressHandler, ErrorHandler defaultHandler)
		{
			base.doItemAction(progress, container, progressHandler, defaultHandler);
			return;
		}

		public override int performSingleItemAction(ViewMember vm, bool last, ItemContainer container, OperationControl progress, ErrorHandler h)
		{
			if ((Object) vm == null)
			{
				return 2;
			}

			if (((TypedResource)vm).isNew())
			{
				return 2;
			}

			if (vm is Item)
			{
				Item item = (Item) vm;
				// The CheckinManager is used only when the item shares the target folder's view;
				// otherwise the item moves itself.
				if ((Object) this.m_cm != null && this.m_folder.getView().Equals(((Item) item).getView()))
				{
					this.m_cm.moveTo(item, this.m_folder, false);
				}
				else
				{
					item.moveTo(this.m_folder);
				}
			}

			// Non-Item members are left in place but still return 0.
			return 0;
		}
	}
}
