/*
 * Shares the selected items into a folder the user picks in a wizard, one item at a time.
 * actionStarted runs the wizard and stops without a prompt when the chosen folder is already the
 * parent of a selected item in a tip configuration, or already holds a matching item. Otherwise it
 * asks for confirmation and, where the project or server calls for check-in change packages,
 * creates a CheckinManager. performSingleItemAction shares each item through that manager when the
 * item is in the folder's view, and directly otherwise. actionEnded commits any queued shares and
 * tells the container that the successful items were removed. m_folder and m_cm carry this state
 * from actionStarted to the later calls.
 */
using System;
namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemShareOp : MultiItemsOperation
	{
		private com.tormelin.Folder m_folder = null;
		private com.tormelin.CheckinManager m_cm = null;
		public ItemShareOp()
		{
		}
		public override string getID()
		{
			return "tormelin.item.share";
		}
		public override bool useProgressDialog()
		{
			return true;
		}
		public override string getSkippedMessage()
		{
			return Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.LOCK_SKIPPED_MESSAGE);
		}
		public override bool isItemEnabled(com.tormelin.ViewMember item)
		{
			// Null members, new members and members of a restricted type are rejected.
			if (item == null)
				return false;
			if (((com.tormelin.TypedResource)item).isNew())
				return false;
			if (com.elrevia.tormelin.gui.model.SDKTypeUtils.isRestrictedType(((com.tormelin.Item)item).getType()))
				return false;
			return true;
		}
		public override bool isEnabledForROView()
		{
			return true;
		}
		public override bool actionStarted(com.elrevia.tormelin.gui.model.ItemContainer c, ErrorHandler h)
		{
			IViewMembers selected = c.getSelectedItems();
			// With an empty selection the wizard never opens and the action does not start.
			if (selected.size() > 0)
			{
				m_folder = DialogUtils.showShareItemWizard(c, selected.getAt(0).getView());
				// If either check finds a match, false is returned without asking for
				// confirmation.
				if (m_folder != null && !matches(m_folder, selected.toItemArray()) && !shareExists(m_folder, selected.toItemArray()))
				{
					string key = com.elrevia.tormelin.gui.model.action.ResIDs.ITEM_SHARE_CONFIRM_MSG;
					object[] parms = new object[2];
					parms[0] = ((com.tormelin.Item)selected.getAt(0)).getType().getDisplayName();
					parms[1] = m_folder.getFolderHierarchy();
					if (!UserInput.okCancelQuestion(h, Res.formatKey(key, parms)))
					{
						return false;
					}
					com.tormelin.View view = m_folder.getView();
					java.lang.Boolean ccp = view.getProject().getCreateCheckinChangePackage();
					// ccp has three states. TRUE always creates a CheckinManager; null defers to
					// canCreateCheckinChangePackages on the server; FALSE creates none, so every
					// item goes through smartShareTo.
					if (java.lang.Boolean.TRUE.Equals(ccp) || ccp == null && view.getServer().canCreateCheckinChangePackages())
					{
						m_cm = m_folder.getView().createCheckinManager();
					}
					return true;
				}
			}
			return false;
		}
		private bool matches(com.tormelin.Folder f, com.tormelin.Item[] mm)
		{
			// Returns true as soon as any item's parent folder equals f while that item's view
			// configuration is the tip.
			for (int i = 0; i < mm.Length; i++)
			{
				if (f.Equals(mm[i].getParentFolder()) && mm[i].getView().getConfiguration().isTip())
					return true;
			}
			return false;
		}
		private bool shareExists(com.tormelin.Folder f, com.tormelin.Item[] mm)
		{
			// The first pass populates the cache of each type's items in f with RootObjectID, plus
			// Name for files, before the lookups below run.
			for (int i = 0; i < mm.Length; i++)
			{
				com.tormelin.PropertyCollection pc = new com.tormelin.PropertyCollection();
				pc.add(mm[i].getType().getProperties().find("RootObjectID"));
				if (mm[i].getType() is com.tormelin.File.Type)
					pc.add(mm[i].getType().getProperties().find("Name"));
				f.getItems((com.tormelin.Item.Type)mm[i].getType()).getCache().populate(pc);
			}
			for (int i = 0; i < mm.Length; i++)
			{
				com.tormelin.ViewMemberCollection vmc = f.getItems((com.tormelin.Item.Type)mm[i].getType());
				com.tormelin.Item[] items = (com.tormelin.Item[])vmc.toArray(new com.tormelin.Item[0]);
				for (int j = 0; j < items.Length; j++)
				{
					// An item already in f with the same root object ID counts as an existing
					// share.
					if (mm[i].getRootObjectID() == items[j].getRootObjectID())
						return true;
				}
			}
			for (int i = 0; i < mm.Length; i++)
			{
				com.tormelin.ViewMemberCollection vmc = f.getItems((com.tormelin.Item.Type)mm[i].getType());
				com.tormelin.Item[] items = (com.tormelin.Item[])vmc.toArray(new com.tormelin.Item[0]);
				for (int j = 0; j < items.Length; j++)
				{
					// On Win32 a file whose name matches ignoring case also counts as existing,
					// for example Readme.txt against README.TXT.
					if (mm[i].getType() is com.tormelin.File.Type && com.tormelin.util.Platform.isWin32())
					{
						if (string.Equals(((com.tormelin.File)mm[i]).getName(), ((com.tormelin.File)items[j]).getName(), StringComparison.OrdinalIgnoreCase))
							return true;
					}
				}
			}
			return false;
		}
		public override void actionEnded(com.elrevia.tormelin.gui.model.ItemContainer c, PostItemsOpEvent @event, ErrorHandler h)
		{
			// Before commit, the project's process-item and forced-reason requirements are set to
			// false, and the project is discarded after the commit; an empty manager is skipped.
			if (m_cm != null && m_cm.size() > 0)
			{
				com.tormelin.Project p = m_folder.getView().getProject();
				p.setProcessItemRequired(false);
				p.setForceCheckinReasonRequired(false);
				m_cm.commit();
				p.discard();
			}
			if (@event.getSuccess().size() > 0)
				c.itemsRemoved(@event.getSuccess());
		}
		public override string getItemDisplayName(com.tormelin.ViewMember item)
		{
			return SDKDisplayNames.getItemPrimaryDisplay(item);
		}
		public override string getOperationDisplayName()
		{
			return Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.SHARE_ITEM_OPERATION_NAME);
		}
		public override void doItemAction(OperationControl progress, com.elrevia.tormelin.gui.model.ItemContainer container, ErrorHandler progressHandler, ErrorHandler defaultHandler)
		{
			base.doItemAction(progress, container, progressHandler, defaultHandler);
		}
		public override int performSingleItemAction(com.tormelin.ViewMember vm, bool last, com.elrevia.tormelin.gui.model.ItemContainer container, OperationControl progress, ErrorHandler h)
		{
			// Returns 2 for a null or new member and 0 otherwise, including for a member that is
			// not an Item.
			if (vm == null)
				return 2;
			if (((com.tormelin.TypedResource)vm).isNew())
				return 2;
			if (vm is com.tormelin.Item)
			{
				com.tormelin.Item item = (com.tormelin.Item)vm;
				// m_cm is used only when the item's view equals the target folder's view.
				if (m_cm != null && m_folder.getView().Equals(item.getView()))
					m_cm.shareTo(item, m_folder);
				else
					item.smartShareTo(m_folder);
			}
			return 0;
		}
	}
}
