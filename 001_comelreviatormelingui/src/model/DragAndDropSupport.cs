/*
 * Decides whether view members may be dragged and dropped onto folders or tree items, and performs
 * move, share and link drops. getDragItems screens a drag, checkCanDrop runs every check as a dry
 * run, and performDrop confirms with the user. It then sends same-view moves of files and folders
 * through one checkin commit and everything else through one ActionRunner per item.
 * ActionRunner.run dispatches on target and source types to the drop methods, which take a dryrun
 * flag so one path both checks and acts. Local working copies can move along, with overwrite
 * prompts whose 'yes to all' answer is kept in a shared options table.
 */
using System;
using com.tormelin;
using java.lang;
using com.elrevia.tormelin.gui.util;

namespace com.elrevia.tormelin.gui.model
{
	public class DragAndDropSupport
	{
		/// <summary>
		/// Names a drop action. Actions are compared by reference throughout (action == DND_MOVE),
		/// so only the three static instances below select behavior; a new DnDAction("move") would
		/// match none of them, and every drop method would reject it.
		/// </summary>
		public class DnDAction
		{
			private string name;

			private DnDAction()
			{
			}

			public DnDAction(string name)
			{
				this.name = name;
			}

			/// <summary>
			/// Returns the name given at construction, e.g. "move" for DND_MOVE.
			/// </summary>
			public override System.String ToString()
			{
				return name;
			}
		}

		public static readonly DnDAction DND_MOVE = new DnDAction("move");
		public static readonly DnDAction DND_SHARE = new DnDAction("share");
		public static readonly DnDAction DND_LINK = new DnDAction("link");

		/// <summary>
		/// Pairs one dragged source with the drop target and action, so the same dispatch can run
		/// as a dry check through canRun and later for real through performDrop.
		/// </summary>
		private class ActionRunner
		{
			private ViewMember m_target;
			private ViewMember m_source;
			private DnDAction m_action = null;

			public ActionRunner(ViewMember target, ViewMember source, DnDAction action)
			{
				m_target = target;
				m_source = source;
				m_action = action;
			}
			
			public virtual ViewMember getTarget()
			{
				return m_target;
			}
			
			public virtual ViewMember getSource()
			{
				return m_source;
			}

			DnDAction getAction()
			{
				return m_action;
			}

			/// <summary>
			/// Runs the full dispatch with dryrun true, no handler and an empty options table. The
			/// drop methods skip their changes in a dry run, and their warnings need a handler, so
			/// only the yes/no result remains.
			/// </summary>
			public virtual bool canRun()
			{
				return run(null, true, false, new com.elrevia.tormelin.gui.util.Hashtable(), false, false, false);
			}

			/// <summary>
			/// Picks the drop method by target type first, then by source type. Folder and TreeItem
			/// sources are tested before the file-type test and the Item catch-all, so the more
			/// specific handlers win. A TreeItem target accepts only a TreeItem source; every other
			/// pairing returns false.
			/// </summary>
			public virtual bool run(ErrorHandler handler, bool dryrun, bool moveLocal, com.elrevia.tormelin.gui.util.Hashtable options, bool multiple, bool smartShare, bool pin)
			{
				ActionRunner me = this;
				
				ViewMember target = getTarget();
				ViewMember source = getSource();
				
				// Also keeps source.getType() in the file-type test below from being called on
				// null.
				if (source == null)
					return false;
				
				if (target is Folder)
				{
					if (source is Folder)
					{
						return dropFolderOnFolder((Folder) target, (Folder) source, me.getAction(), dryrun, moveLocal, handler, options, multiple, smartShare, pin);
					}
					else if (source is TreeItem)
					{
						return dropTreeItemOnFolder((Folder) target, (TreeItem) source, me.getAction(), dryrun, handler, smartShare, pin);
					}
					else if(SDKTypeUtils.isFile(source.getType()))
					{
						return dropFileOnFolder((Folder) target, (File) source, me.getAction(), dryrun, moveLocal, handler, options, multiple, smartShare, pin);
					}
						// Catch all - Just move/copy/share the Item
					else if (source is com.tormelin.Item)
					{
						return dropItemOnFolder((Folder) target, (Item) source, me.getAction(), dryrun, handler, smartShare, pin);
					}
					else
						return false;
				}
				else if (target is TreeItem)
				{
					if (source is TreeItem)
					{
						return dropTreeItemOnTreeItem((TreeItem) target, (TreeItem) source, me.getAction(), dryrun, handler);
					}
					else
						return false;
				}
				else
					return false;
			}
		}
		
		/// <summary>
		/// Audits, restricted types and uncommitted change packages are refused. A replicated task
		/// is refused, with a warning, only when a handler is given; with a null handler it falls
		/// through to true. Tasks return before the restricted-type test, so that test never
		/// applies to them. Every other type is allowed.
		/// </summary>
		private static bool canDragItem(ViewMember item, ErrorHandler handler)
		{
			if (item == null)
				return false;
			
			com.tormelin.Type t = item.getType();
			if (SDKTypeUtils.isAudit(t))
				return false;
			else if(SDKTypeUtils.isTask(t))
			{
				// check if shared task
				if (((Task) item).isReplicated() && handler != null)
				{
					UserInput.showWarning(handler, Res.getString(ResIDs.CANNOT_MOVE_SHARE_TASK_WARNING_MSG));
					
					return false;
				}
				
				return true;
			}
				
			else if (SDKTypeUtils.isRestrictedType(item.getType()))
				return false;
			else if (SDKTypeUtils.isChangePackage(t))
			{
				// can only drag committed change packages
				return ((ChangePackage) item).isCommitted();
			}
			else if (SDKTypeUtils.isFile(t))
				return true;
			else if(SDKTypeUtils.isChangeRequest(t))
				return true;
			else
				return true;
		}
		
		/// <summary>
		/// All-or-nothing: if any member fails canDragItem, the whole drag is refused with null,
		/// and a null or empty list also yields null. Each failing check may show its own warning
		/// through the handler first.
		/// </summary>
		public static TransferableObject getDragItems(IViewMembers list, ErrorHandler handler)
		{
			if (list == null || list.size() == 0)
				return null;

			int size = list.size();
			
			for(int i=0; i < size; i++)
			{
                ViewMember item = list.getAt(i);
				if (!canDragItem(item, handler))
					return null;
			}
			
			return new TransferableItems(list);
		}
		
		/// <summary>
		/// Compares each member's server with the first member's through TraceUtils.isSameServer;
		/// empty and one-member lists pass.
		/// </summary>
		private static bool sameServer(IViewMembers list)
		{
			int size = list.size();
			
			if (size == 0)
				return true;
			
			Server s = list.getAt(0).getServer();
			
			for(int i=1; i < size; i++)
				if (!TraceUtils.isSameServer(s, list.getAt(i)))
					return false;
				
			return true;
		}
		
		/// <summary>
		/// True when each member matches the first through sameType; empty and one-member lists
		/// pass.
		/// </summary>
		private static bool sameType(IViewMembers list)
		{
			int size = list.size();
			
			if (size == 0)
				return true;
			
			ViewMember first = (ViewMember) list.getAt(0); 
			
			for (int i=1; i < size; i++)
				if (!sameType(first, list.getAt(i)))
					return false;
				
			return true;
		}
		
		private static bool anyAudits(IViewMembers list)
		{
			int size = list.size();
			
			for(int i=0; i < size; i++)
				if (SDKTypeUtils.isAudit(list.getAt(i).getType()))
					return true;
			
			return false;
		}
		
		/// <summary>
		/// Servers are compared with == while types are compared by name, so two members match only
		/// when both tests hold.
		/// </summary>
		private static bool sameType(ViewMember a, ViewMember b)
		{
			return 
							a.getServer() == b.getServer() &&
							a.getType().getName().Equals(b.getType().getName());
		}

		/// <summary>
		/// Checks one level only: true when child is parent itself or one of parent's immediate
		/// subfolders. dropFolderOnFolder uses it to refuse dropping a folder onto itself or onto
		/// the folder that already holds it.
		/// </summary>
		private static bool directChildContained(Folder parent, Folder child)
		{
			long child_itemID = child.getItemID();
			if (parent.getItemID() == child_itemID)
				return true;

			foreach (Folder f in parent.getSubFolders())
				if (f.getItemID() == child_itemID)
					return true;
				
			return false;
		}

		/// <summary>
		/// Depth-first search: true when child is parent itself or lies anywhere below it. With
		/// parent as the dragged folder and child as the target, true means the target sits inside
		/// the dragged folder, which would make a cycle.
		/// </summary>
		private static bool childContained(Folder parent, Folder child)
		{
			if (parent.getItemID() == child.getItemID())
				return true;

			foreach (Folder f in parent.getSubFolders())
				if (childContained(f, child))
					return true;
				
			return false;
		}

		/// <summary>
		/// True when selected is one of drop's tree children, is drop itself, or is drop's tree
		/// parent. A tree parent ID of -1 means drop has no parent, so the last test is skipped.
		/// </summary>
		private static bool childOrParent(Item drop, Item selected)
		{
			// test for children
			IViewMembers list = SDKTreeItemUtils.getChildrenOnlyTree(drop);
			for(int i = 0; i < list.size(); i++)
				if (list.getAt(i).getID() == selected.getItemID())
					return true;
				
			// TEST for PARENT
			if (drop.getItemID() == selected.getItemID())
				return true;

			int drop_parentID = SDKTreeItemUtils.getTreeParentID(drop);
			if (drop_parentID != -1 && drop_parentID == selected.getObjectID())
				return true;
				
			return false;

		}
		
		/// <summary>
		/// Runs the list-wide checks, then one dry-run ActionRunner per member, and returns false
		/// at the first member that can't run. When actions is non-null, each passing runner is
		/// appended, so a false result can leave earlier runners in the list; performDrop runs them
		/// only when the result is true.
		/// </summary>
		private static bool gatherDnDActions(ObjectList actions, ViewMember onItem, IViewMembers list,
			DnDAction action, ErrorHandler handler)
		{
			if (list == null || list.size() == 0)
				return false;
			
			if (onItem == null)
				return false;
			
			// Nothing can be dropped into a read-only view.
			if (SDKTypeUtils.isViewRO(onItem.getView()))
				return false;
			
			// we cannot move items from RO views
			if (SDKTypeUtils.isViewRO(list.getAt(0).getView()) && action == DND_MOVE)
				return false;
			
			// only support operations on the same type
			if (!sameType(list))
				return false;
			
			if (!sameServer(list))
				return false;
			
			// The target must share the members' server; checking against the first member is
			// enough, since sameServer has already tied the rest to it.
			if (!TraceUtils.isSameServer(onItem.getServer(), list.getAt(0)))
				return false;
			
			if (anyAudits(list))
				return false;
			
			
			
			// target cannot be of a restricted type
			if (SDKTypeUtils.isAudit(onItem.getType()))
				return false;
			
			int size = list.size();
			
			for(int i=0; i < size; i++)
			{
				ActionRunner runner = new ActionRunner(onItem, (ViewMember) list.getAt(i), action);
				if (runner.canRun())
				{
					if (actions != null)
						actions.add(runner);
				}
				else
					return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// Dry check only: actions is null, so nothing is gathered and nothing is changed.
		/// </summary>
		public static bool checkCanDrop(ViewMember onItem, IViewMembers list, DnDAction action, ErrorHandler h)
		{
			return gatherDnDActions(null, onItem, list, action, h);
		}
		
		/// <summary>
		/// Asks the user to confirm a move or share, offering to move the working files along or
		/// to pin shared items. FALSE means the user declined; null means there was no handler to
		/// ask, so the drop goes ahead without a process item.
		/// </summary>
		private static java.lang.Boolean confirmDrop(ViewMember target, IViewMembers list, DnDAction action, ErrorHandler h, bool[] moveLocal, bool[] smartShare, bool[] pin)
		{
			if (h == null)
				return null;
			// A single item is named by its display name, and several by a generic plural word;
			// args hold that text and the target's display name.
			ViewMember first = list.getAt(0);
			System.String what = (list.size() > 1) ? Res.getString(ResIDs.FOLDER_TREE_ITEMS_LOWER_CASE) : SDKDisplayNames.getItemPrimaryDisplay(first);
			System.Object[] args = new System.Object[] {what, SDKDisplayNames.getItemPrimaryDisplay(target)};
			System.String msg;
			// Moves of folders or files add a checkbox bound to moveLocal; shares add a pin
			// checkbox bound to pin. Other moves add no checkbox.
			if (action == DND_MOVE)
			{
				if (first is Folder)
					msg = (list.size() > 1) ? Res.getString(ResIDs.FOLDER_TREE_MOVE_FOLDERS_CONFIRM_MSG) : Res.formatKey(ResIDs.FOLDER_TREE_MOVE_FOLDER_CONFIRM_MSG, args);
				else
					msg = Res.formatKey((target is Folder) ? ResIDs.FOLDER_TREE_MOVE_ITEM_CONFIRM_MSG : ResIDs.ITEM_TREE_MOVE_ITEM_CONFIRM_MSG, args);
				if (first is Folder)
					h.addOption(com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.FOLDER_TREE_MOVE_LOCAL_FOLDER_CHECK_ACTION).getText(), moveLocal);
				else if (first is File)
					h.addOption(com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.FOLDER_TREE_MOVE_LOCAL_FILE_CHECK_ACTION).getText(), moveLocal);
			}
			else
			{
				if (first is Folder)
					msg = (list.size() > 1) ? Res.getString(ResIDs.FOLDER_TREE_SHARE_FOLDERS_CONFIRM_MSG) : Res.formatKey(ResIDs.FOLDER_TREE_SHARE_FOLDER_CONFIRM_MSG, args);
				else
					msg = Res.formatKey((target is Folder) ? ResIDs.FOLDER_TREE_SHARE_ITEM_CONFIRM_MSG : ResIDs.ITEM_TREE_SHARE_ITEM_CONFIRM_MSG, args);
				// A source seen at a fixed configuration is pinned to that time, otherwise to now.
				bool atTip = first.getView().getConfiguration().isTip();
				h.addOption(Res.getString(atTip ? ResIDs.PIN_TO_CURRENT_TIME_MSG : ResIDs.PIN_TO_SOURCE_ITEM_CONFIG_TIME_MSG), pin);
			}
			// Only YES maps to TRUE; any other answer counts as declined.
			ErrorHandlerOption answer = h.handleMessage(null, msg, new ErrorHandlerOption[] {ErrorHandlerOption.YES, ErrorHandlerOption.NO}, 0, 1, ErrorHandler.QUESTION);
			return (answer == ErrorHandlerOption.YES) ? java.lang.Boolean.TRUE : java.lang.Boolean.FALSE;
		}
		
		/// <summary>
		/// Links take exactly one item and go straight to TraceUtils. A move of files or folders
		/// into a folder of the first member's own view goes through one checkin manager commit.
		/// New files in that move, and every other drop, go through ActionRunner. Returns false
		/// when the user declines or any check or step fails.
		/// </summary>
		public static bool performDrop(ViewMember target, IViewMembers list, DnDAction action, ErrorHandler h)
		{
			if (action == DND_LINK)
			{
				if (list.size() != 1)
					return false;
				
				return TraceUtils.createLinkOrTrace(list.getAt(0), target, h);
			}

			ObjectList actions = new ObjectList();

			// One-element arrays start true and are handed to confirmDrop, so a value set through
			// addOption's checkboxes is seen here after the prompt.
			bool[] moveLocal = new bool[] { true };
			bool[] smartShare = new bool[] { true };
			bool[] pin = new bool[] { true };
			java.lang.Boolean result = confirmDrop(target, list, action, h, moveLocal, smartShare, pin);
			
			// Only an explicit No stops the drop; null, meaning no handler was there to ask, lets
			// it go ahead unconfirmed.
			if (java.lang.Boolean.FALSE.Equals(result))
				return false;
			
			// Clearing pin also turns off smart share, so the share methods fall back to shareTo
			// and then skip pinSharedItem because pin is false.
			if (!pin[0])
			{
				smartShare[0] = false;
			}
			
			IViewMembers list2 = null;

			// Handle checkins in this branch

			ViewMember first = (ViewMember) list.get(0);

			// The first member stands for the whole list in these tests.
			if (first.getView().Equals(target.getView()) && action == DND_MOVE && target is Folder &&
				(first is File || first is Folder))
			{
				View view = ((ViewMember) list.get(0)).getView();
				CheckinManager mgr = view.createCheckinManager();
				// A process item is attached only when the user was asked; with result null, the
				// move is committed without one.
				Item pitem = ProcessItem.getProcessItem(view);
				if (result == null)
					pitem = null; // If not checked in manager, don't bother showing it.
				
				CheckinOptions opts;
				// Client default options get a reason naming the moved type; if building them
				// throws, options taken from the view are used and no reason is set here.
				try
				{
					opts = new CheckinOptions(TormeLinClientOptions.getDefault());
					if (first is File)
					{
						opts.setCheckinReason(Res.getString(ResIDs.MOVED_FILE_COMMENT));
					}
					else
					{
						opts.setCheckinReason(Res.getString(ResIDs.MOVED_FOLDER_COMMENT));
					}
				}
				catch (System.Exception)
				{
					opts = new CheckinOptions(view);
				}

				if (pitem != null)
					opts.setProcessItem(pitem);

				mgr.setOptions(opts);

				// Shared by every overwrite check in the loop, so a 'yes to all' answer stops the
				// prompts for the rest of the list.
				Hashtable handled = new Hashtable();
				for (int i = 0; i < list.size(); i++)
				{
					Item fitem = (Item) list.get(i);

					// NEW files cannot go into the checkin maanager
					if ((fitem is File) && ((File) fitem).isNew())
					{
						// Such files are gathered into list2, created on the first one, and
						// dropped later through the ActionRunner path.
						if (list2 == null)
							list2 = new ViewMemberList();
						((ViewMemberList) list2).add(fitem);
					}
					else
					{
						// Local files move as the user chose, but for a list of files each item is
						// checked for an overwrite first, and the answer may turn local moving off
						// for that item alone. suppress is true for all but the last item, so 'yes
						// to all' is offered while more items follow, and Cancel stops the drop
						// before any commit.
						bool mLocal = moveLocal[0];
						if (mLocal && first is File)
						{
							bool[] retain = new bool[] {true};
							bool suppress = i < list.size() - 1 ? true : false;
							if (!checkForFileOverwriteOnMoveFile((File) fitem, (Folder) target, retain, h, handled, suppress))
								return false;
							
							mLocal = retain[0];
						}

						mgr.moveTo(fitem, (Folder) target, mLocal);
						
						// A member with no parent folder is a root folder; the drop is abandoned
						// here, and commit is never reached.
						if (action == DND_MOVE && fitem.getParentFolder() == null)
						{
							if (h != null)
								UserInput.showWarning(h, Res.getString(ResIDs.ROOT_FOLDER_CANNOT_BE_MOVED_WARNING_MSG));
							
							return false;
						}
					}
				}

				View view_4 = mgr.getView();
				Project project = view_4.getProject();
				// Process-item enforcement is off only for this commit and is restored in the
				// finally block, even if the commit throws.
				bool oldVal = project.isProcessItemRequired();
				try
				{
					project.setProcessItemRequired(false);
					mgr.commit();
					
					// remove NEW change packages from the project history
					ChangePackage cp = mgr.getChangePackage();
					if (cp != null && ChangePackage.State.NEW.Equals(cp.getState()))
						cp.remove();
					
					com.elrevia.tormelin.gui.view.ItemPropertyIcons.folderStates.clear();
				}
				finally
				{
					project.setProcessItemRequired(oldVal);
				}
			}
			else
			{
				// Every other drop is handled item by item through ActionRunner.
				list2 = list;
			}

			if (list2 != null)
			{
				// Every item is checked again with dry runs before any real run. multiple is true
				// while more runners follow, so overwrite prompts offer 'yes to all' except on the
				// last one. The first failing run stops the loop, and the items dropped before it
				// stay dropped.
				bool canRun = gatherDnDActions(actions, target, list2, action, h);
				if (canRun)
				{
					ObjectIterator it = actions.iterator();
					Hashtable opts = new Hashtable();
					while (it.hasNext())
					{
						ActionRunner runner = (ActionRunner) it.next();
						bool ok;
						bool multiple = it.hasNext();
						ok = runner.run(h, false, moveLocal[0], opts, multiple, smartShare[0], pin[0]);
						
						if (!ok)
							return false;
					}
				}
				
				return canRun;
			}


			// Reached when the checkin manager handled every item and no new files were set aside.
			return true;
		}

		/// <summary>
		/// True when folder f already holds an item that conflicts with one of mm: the same root
		/// object ID, or, on Win32, a file with the same name ignoring case. The first loop loads
		/// RootObjectID, plus Name for files, into the folder's item cache, so the later loops
		/// compare loaded values.
		/// </summary>
		private static bool shareExists(Folder f, Item[] mm)
		{
			// make sure we have all changed properties of all items
			for (int i = 0; i < mm.Length; i++)
			{
				PropertyCollection wanted = new PropertyCollection();
				wanted.add(mm[i].getType().getProperties().find("RootObjectID"));
				// also get names of files ... they may be diff names but same root object
				if (mm[i].getType() is File.Type)
				{
					wanted.add(mm[i].getType().getProperties().find("Name"));
				}
				
				f.getItems((Item.Type) mm[i].getType()).getCache().populate(wanted);
			}


			for (int i = 0; i < mm.Length; i++)
			{
				ViewMemberCollection wanted = f.getItems((Item.Type) mm[i].getType());

                Item[] existing = (Item[]) wanted.toArray(new Item[0]);
				for (int j = 0; j < existing.Length; j++)
				{
					if (mm[i].getRootObjectID() == existing[j].getRootObjectID())
						return true;
				}
			}
			
			// either a shortcut OR an actual item name is both in the destination folder AND
			// has same name as what the user is trying to move... that's an error
			for (int i = 0; i < mm.Length; i++)
			{
				ViewMemberCollection wanted = f.getItems((Item.Type) mm[i].getType());

                Item[] existing = (Item[]) wanted.toArray(new Item[0]);
				for (int j = 0; j < existing.Length; j++)
				{
					if (mm[i].getType() is File.Type && com.tormelin.util.Platform.isWin32())
					{
						if (((File) mm[i]).getName().Equals(((File) existing[j]).getName(), StringComparison.OrdinalIgnoreCase))
							return true;
					}
				}
			}
			
			return false;
		}

		private static bool makeChildTreeItemRoot(TreeItem source, DnDAction action, bool dryrun, ErrorHandler handler)
		{
			// New items and items already at the tree root (parent ID -1) have nothing to detach.
			if (source.isNew() || source.getParentID() == -1)
				return false;

			if (action == DND_SHARE)
				// sharing a child tree item is not supported here
				return false;


			System.String parentIDprop = null;

			if (SDKTypeUtils.isTask(source.getType()) && ((Task) source).isReplicated())
				return false;

			// Detaching writes -1 to the type's parent-ID property and saves the item. Types
			// without such a property can't be detached. A dry run returns true without changing
			// anything.
			parentIDprop = SDKTypeUtils.getParentIDProperyName(source.getType());
			if (parentIDprop != null)
			{
				if (!dryrun)
				{
					source.setIntegerValue(source.getType().getProperties().find(parentIDprop), - 1);
					source.update();
				}

				return true;
			}

			return false;
		}

		/// <summary>
		/// Refuses new folders, moving a root folder, dropping a folder onto itself or its current
		/// parent, and dropping it into its own subtree. A move goes through moveFolder, which may
		/// move the local directory too. A share uses smartShareTo, or shareTo and then pinning
		/// when pin is set. IOExceptions from the move are rethrown wrapped in NestedException.
		/// </summary>
		private static bool dropFolderOnFolder(Folder target, Folder source, DnDAction action, bool dryrun, bool moveLocal, ErrorHandler handler, com.elrevia.tormelin.gui.util.Hashtable options, bool multiple, bool smartShare, bool pin)
		{
			if (target.isNew() || source.isNew())
				return false;
			
			if (action == DND_MOVE && source.getParentFolder() == null)
			{
				if (!dryrun && handler != null)
					UserInput.showWarning(handler, Res.getString(ResIDs.ROOT_FOLDER_CANNOT_BE_MOVED_WARNING_MSG));
				
				return false;
			}


			// do not allow circularities
			if (directChildContained(target, source) || childContained(source, target))
				return false;

			if (action == DND_MOVE)
			{
				if (!dryrun)
				{
					try
					{
						if (!moveFolder(source, target, moveLocal, handler, options, multiple))
							return false;
					}
					catch (java.io.IOException e)
					{
											{throw new NestedException(e);}
					}
				}
			}
			else if (action == DND_SHARE)
			{
				if (!dryrun)
          if (smartShare)
            source.smartShareTo(target);
          else 
          {
            // shareTo returns the shared copy, which pinSharedItem then fixes to a point in time.
            Item result = source.shareTo(target);
            if (pin)
              pinSharedItem(source, result);
          }
            
			}
			else
			{
				return false;
			}
			
			return true;
		}
		
		/// <summary>
		/// When the result's view branches on share, the time is the source's modified time for a
		/// historical source, its pinned configuration time if it is pinned, and the current server
		/// time otherwise; branch-on-change is set where the result is branchable. In other views,
		/// only a historical source pins the result, to its modified time; otherwise nothing
		/// changes.
		/// </summary>
		private static void pinSharedItem(Item source, Item result)
		{
			if (result.getView().isBranchOnShare())
			{
				ViewMemberBehavior rbehavior = result.getBehavior();
				ViewMemberBehavior sbehavior = source.getBehavior();
				com.tormelin.util.DateTime time = com.tormelin.util.DateTime.CURRENT_SERVER_TIME;
				if (source.isFromHistory())
					time = source.getModifiedTime();
				else if (sbehavior.isPinned())
					time = sbehavior.getConfiguration().getTime();
				rbehavior.setConfiguration(ViewConfiguration.createFrom(time));
				if (result.isBranchable()) 
					rbehavior.setBranchOnChange(true);
				result.setBehavior(rbehavior);
			}
			else if (source.isFromHistory())
			{
				ViewMemberBehavior rbehavior = result.getBehavior();
				if (result.isBranchable())
					rbehavior.setBranchOnChange(true);
				com.tormelin.util.DateTime time = source.getModifiedTime();
				rbehavior.setConfiguration(ViewConfiguration.createFrom(time));
				result.setBehavior(rbehavior);
			}
		}
		
		/// <summary>
		/// Catch-all for plain items; dropping into the item's current folder is refused. A
		/// non-smart share goes through a checkin manager when the source is in the target's view
		/// and checkin change packages are on. The shared copy is then read from the first change
		/// of the resulting package so it can be pinned. Other shares call shareTo directly.
		/// </summary>
		private static bool dropItemOnFolder(Folder target, Item source, DnDAction action, bool dryrun, ErrorHandler handler, bool smartShare, bool pin)
		{
			if (target.isNew() || source.isNew())
				return false;
			
			if (target.getItemID() == source.getParentFolder().getItemID())
				return false;

			if (action == DND_MOVE)
			{
				if (!dryrun)
					source.moveTo(target);
			}
			else if (action == DND_SHARE)
			{
				if (!dryrun)
					if (smartShare)
            source.smartShareTo(target);
          else
          {
            Item result = null;
            
            View target_view = target.getView();
            java.lang.Boolean createchecknMgr = target_view.getProject().getCreateCheckinChangePackage();
            // A plain share is done when the views differ or change packages are off. The project
            // setting decides when it is TRUE or FALSE; when it is null, the server's support
            // decides.
            if (!target_view.Equals(source.getView()) || !(java.lang.Boolean.TRUE.Equals(createchecknMgr) || createchecknMgr == null && target_view.getServer().canCreateCheckinChangePackages()))
            {
              result = source.shareTo(target);
            }
            else
            {
              CheckinManager chgMgr = target_view.createCheckinManager();
              Project project = target_view.getProject();
              // The project's requirements are relaxed so this commit needs no process item or
              // reason, and discard is called on the project once the commit is done.
              project.setProcessItemRequired(false);
              project.setForceCheckinReasonRequired(false);
              chgMgr.shareTo(source, target);
              chgMgr.commit();
              project.discard();
              ChangePackage chgPkg = chgMgr.getChangePackage();
              Change chg = (Change) chgPkg.getChanges().get(0);
              result = chg.getTargetItem();
            }
            if (pin)
              pinSharedItem(source, result);
          }
      }
			else
			{
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Only moves succeed: both items must be of the same type on the same server, replicated
		/// tasks can't move, and a task can't go under a task that already has work records.
		/// childOrParent blocks drops onto a child, onto the item itself or onto its current
		/// parent. A share that passes these checks still returns false.
		/// </summary>
		private static bool dropTreeItemOnTreeItem(TreeItem target, TreeItem source, DnDAction action, bool dryrun, ErrorHandler handler)
		{
			if (target.isNew() || source.isNew())
				return false;
			
			if (!sameType((ViewMember) target, (ViewMember) source))
				return false;
			
			// item identical parents
			if (action == DND_SHARE && target.getParentFolder().getItemID() == source.getParentFolder().getItemID())
				return false;

			if (SDKTypeUtils.isTask(source.getType()))
			{
				if (((Task) source).isReplicated())
					return false;
				
				if (SDKTypeUtils.isTask(target.getType()))
				{
					Task destTask = (Task) target;
					if (destTask.getWorkRecordCount() > 0)
						return false;
				}
			}

			// our constraint is NO CIRCULARITIES!
			if (childOrParent(target, source))
				return false;

			if (action == DND_MOVE)
			{
				if (!dryrun)
					source.moveTo(target);
			}
			else if (action == DND_SHARE)
			{
				return false;
			}
			else
			{
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Dropping a tree item onto its own folder means "make it a root", which
		/// makeChildTreeItemRoot handles if the item has a parent. Only root items can be shared. A
		/// move to another folder first detaches a child item from its parent, then moves it.
		/// </summary>
		private static bool dropTreeItemOnFolder(Folder target, TreeItem source, DnDAction action, bool dryrun, ErrorHandler handler, bool smartShare, bool pin)
		{
			if (target.isNew() || source.isNew())
				return false;
			
			// special case if the same parent, this is a request to make component item a top of the tree
			if (target.getItemID() == source.getParentFolder().getItemID())
			{
				if (source.getParentID() != - 1)
					return makeChildTreeItemRoot(source, action, dryrun, handler);
				else
					return false;
			}

			// cannot share a tree item and give it multiple parents everywhere
			if (action == DND_SHARE && source.getParentID() != - 1)
				return false;

			if (SDKTypeUtils.isTask(source.getType()) && ((Task) source).isReplicated())
				return false;

			if (action == DND_MOVE)
			{
				if (!dryrun)
				{
					if (source.getParentID() != - 1)
					{
						if (!makeChildTreeItemRoot(source, action, dryrun, handler))
							return false;
					}

					source.moveTo(target);
				}
			}
			else if (action == DND_SHARE)
			{
				if (!dryrun)
				{
          if (smartShare)
            source.smartShareTo(target);
          else
					{
						Item result = source.shareTo(target);
            if (pin)
              pinSharedItem(source, result);
					}
				}
			}
			else
			{
				return false;
			}
			
			return true;
		}


		/// <summary>
		/// A move is refused only when the target folder is new and the file isn't; e.g. a new file
		/// may move into a new folder. A share needs neither to be new. Dropping into the current
		/// folder is refused. Shares use the same view and setting test as dropItemOnFolder, and
		/// only the non-smart path pins.
		/// </summary>
		private static bool dropFileOnFolder(Folder target, File source, DnDAction action, bool dryrun, bool moveLocal, ErrorHandler handler, com.elrevia.tormelin.gui.util.Hashtable options, bool multiple, bool smartShare, bool pin)
		{
			if (action == DND_MOVE)
			{
				if (target.isNew() && !source.isNew())
					return false;
			}
			else if (action == DND_SHARE)
			{
				if (target.isNew() || source.isNew())
					return false;
			}

			if (target.getItemID() == source.getParentFolder().getItemID())
				return false;

			if (action == DND_MOVE)
			{
				if (!dryrun)
				{
					try
					{
						// moveFile skips the server move when either side is new, so a new file
						// moves only on disk.
						if (!moveFile(source, target, moveLocal, handler, options, multiple))
							return false;
					}
					catch (java.io.IOException e)
					{
											{throw new NestedException(e);}
					}
				}
			}
			else if (action == DND_SHARE)
			{
				if (!dryrun)
          if (smartShare)
          {
            View target_view = target.getView();
            java.lang.Boolean createchecknMgr = target_view.getProject().getCreateCheckinChangePackage();
            if (!target_view.Equals(source.getView()) || !(java.lang.Boolean.TRUE.Equals(createchecknMgr) || createchecknMgr == null && target_view.getServer().canCreateCheckinChangePackages()))
            {
              source.smartShareTo(target);
            }
            else
            {
              CheckinManager chgMgr = target_view.createCheckinManager();
              Project project = target_view.getProject();
              project.setProcessItemRequired(false);
              project.setForceCheckinReasonRequired(false);
              // No pinning follows on the smart path, so the shared copy isn't read back.
              chgMgr.shareTo(source, target);
              chgMgr.commit();
              project.discard();
            }
          }
          else 
          {
            Item result = null;
          
            View target_view = target.getView();
            java.lang.Boolean createchecknMgr = target_view.getProject().getCreateCheckinChangePackage();
            if (!target_view.Equals(source.getView()) || !(java.lang.Boolean.TRUE.Equals(createchecknMgr) || createchecknMgr == null && target_view.getServer().canCreateCheckinChangePackages()))
            {
              result = source.shareTo(target);
            }
            else
            {
              CheckinManager chgMgr = target_view.createCheckinManager();
              Project project = target_view.getProject();
              project.setProcessItemRequired(false);
              project.setForceCheckinReasonRequired(false);
              chgMgr.shareTo(source, target);
              chgMgr.commit();
              ChangePackage chgPkg = chgMgr.getChangePackage();
              Change chg = (Change) chgPkg.getChanges().get(0);
              result = chg.getTargetItem();
              project.discard();
            }
            if (pin)
              pinSharedItem(source, result);
          }
   
      }
			else
			{
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// Two nulls count as equal and one null as different. Otherwise both must exist and have
		/// equal canonical paths, so paths that resolve to the same place match, while a missing
		/// file gives false even when the paths are identical. getCanonicalPath can throw
		/// IOException.
		/// </summary>
		private static bool sameFile(java.io.File a, java.io.File b)
		{
			if (a == null)
			{
				if (b == null)
					return true;
				return false;
			}
			
			if (b == null)
				return false;
			
			bool e1 = a.exists();
			bool e2 = b.exists();
			if (e1 && e2)
			{
				string a1 = a.getCanonicalPath();
				string a2 = b.getCanonicalPath();
				return a1.Equals(a2);
			}
			
			return false;
		}

		/// <summary>
		/// Checks whether the local file may move into targetFolder's directory, and writes the
		/// outcome to moveLocal[0]. With no local source, there is nothing to check. A target
		/// directory equal to the source's parent returns true at once. A non-directory at the
		/// target directory's path, or a directory under the target name, shows an error and gives
		/// false. An existing target file prompts: Yes or Yes to all keep moveLocal, so the file is
		/// overwritten; No clears it, so only the server move happens; Cancel, any other answer or
		/// an IOException gives false.
		/// </summary>
		private static bool checkForFileOverwriteOnMoveFile(File source, Folder targetFolder, bool[] moveLocal, ErrorHandler handler, com.elrevia.tormelin.gui.util.Hashtable options, bool multiple)
		{
			try
			{
				java.io.File ioSourceFile = new java.io.File(source.getFullName());
				java.io.File targetParent = new java.io.File(targetFolder.getPath());
				java.io.File ioTargetFile = new java.io.File(targetParent, source.getName());
				
				if (ioSourceFile.exists())
				{
					if (sameFile(targetParent, ioSourceFile.getParentFile()))
						// local move is re-entrant for same move.
						return true;
					
					else if (targetParent.exists() && targetParent.isDirectory() == false)
					{
						handler.handleMessage(null, Res.formatKey(ResIDs.FOLDER_TREE_DUPLICATE_FOLDER_FOUND_ERROR_MSG, new System.Object[]{targetParent.getPath()}), null, 0, 0, 1);
						return false;
					}
					else if (ioTargetFile.exists())
					{
						System.String displayMsg_;
						System.String remedyKey = null;
						
						if (ioTargetFile.isDirectory())
						{
							handler.handleMessage(null, Res.formatKey(ResIDs.FOLDER_TREE_MOVE_FILE_DIRECTORY_ERROR_MSG, new System.Object[]{ioTargetFile.getPath()}), null, 0, 0, 1);
							return false;
						}
						else
						{
							remedyKey = "FILE-TO-FILE";
							displayMsg_ = Res.formatKey(ResIDs.FOLDER_TREE_MOVE_OVERWRITE_FILE_CONFIRM_MSG, new System.Object[]{ioTargetFile.getPath()});
							
							ErrorHandlerOption opt = warnAboutFile(handler, displayMsg_, multiple, options, remedyKey);
							
							if (opt == ErrorHandlerOption.YES)
							{
								// do not alter moveLocal... because this means overwrite existing file
							}
							else if (opt == ErrorHandlerOption.YES_ALL)
							{
								// do not alter moveLocal... because this means overwrite existing file
							}
							else if (opt == ErrorHandlerOption.NO)
								moveLocal[0] = false;
							else if (opt == ErrorHandlerOption.CANCEL)
							{
								return false;
							}
							else
							{
								// unknown option - fall through to false;
								return false;
							}
						}
					}
				}
			}
			catch (java.io.IOException)
			{
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Moves the file on the server unless either side is new, then moves its local copy.
		/// moveLocal is replaced by the overwrite check's answer.
		/// </summary>
		private static bool moveFile(File file, Folder parent, bool moveLocal, ErrorHandler handler, com.elrevia.tormelin.gui.util.Hashtable options, bool multiple)
		{
			java.io.File ioSourceFile = new java.io.File(file.getFullName());
			java.io.File ioTargetFolder = new java.io.File(parent.getPath());
			java.io.File ioTargetFile = new java.io.File(ioTargetFolder, file.getName());
			
			if (moveLocal)
			{
				// From here, moveLocal is a result var
				bool[] moveLocal_out = new bool[] {moveLocal};
				if (!checkForFileOverwriteOnMoveFile(file, parent, moveLocal_out, handler, options, multiple))
				{
					return false;
				}
				
				moveLocal = moveLocal_out[0];
			}
			
			if (!file.isNew() && !parent.isNew())
				file.moveTo(parent);
			
			// The server move above has already happened, so returning here leaves the local copy
			// where it was.
			if (!moveLocal || !ioSourceFile.exists())
				return true;
			
			// An existing target file is deleted, a rename is tried, and a stream copy is used if
			// the rename fails.
			if (!ioTargetFolder.exists() && !ioTargetFolder.mkdirs())
			{
				handler.handleMessage(null, "Unable to create parent path " + ioTargetFolder.getPath(), null, 0, 0, 1);
				return false;
			}
			
			// if target file exists delete it
			if (ioTargetFile.exists())
				ioTargetFile.delete();
			
			// try a simple rename first - if it fails use a copy-over
			if (!ioSourceFile.renameTo(ioTargetFile))
				copyFile(ioSourceFile, ioTargetFile);

			// The workspace status entry is moved from the source view's status manager to the
			// target's, under the server's case-sensitivity setting for file names.
			com.tormelin.FileBasedStatusManager sourceMgr = file.getView().getFileStatusManager();
			com.tormelin.FileBasedStatusManager targetMgr = parent.getView().getFileStatusManager();
			bool caseSensitiveFileNames = file.getServer().getClientContext().getCaseSensitiveFileNames();
			
			com.tormelin.File.WorkspaceSync sourceStatus = sourceMgr.getStatusInformation(ioSourceFile, caseSensitiveFileNames);
			
			if (sourceStatus != null)
			{
				targetMgr.setStatusInformation(sourceStatus, ioTargetFile, caseSensitiveFileNames);
				sourceMgr.deleteStatusInformation(ioSourceFile, caseSensitiveFileNames);
			}

			return true;
		}

		/// <summary>
		/// Opens both streams, then copies. The finally block closes the output, then the input,
		/// whichever were opened, and an exception from opening or copying still propagates.
		/// </summary>
		private static void copyFile(java.io.File from, java.io.File to)
		{
			java.io.InputStream is_Renamed = null;
			java.io.OutputStream os = null;
			
			try
			{
				is_Renamed = new java.io.FileInputStream(from);
				os = new java.io.FileOutputStream(to);
				
				com.tormelin.util.StreamUtils.bufferedTransfer(is_Renamed, os, 4048);
			}
			finally
			{
				if (os != null)
					os.close();
				if (is_Renamed != null)
					is_Renamed.close();
			}
		}
		
		/// <summary>
		/// Moves the folder on the server unless either side is new, then moves its local directory
		/// when moveLocal is set and the source directory exists. The target path comes from
		/// child.getPath(), read again after the server move. Equal paths mean the directory is
		/// already in place, and an existing target shows a duplicate-folder error and returns
		/// false. Otherwise, missing parent directories are created and the source directory is
		/// renamed to the target.
		/// </summary>
		private static bool moveFolder(Folder child, Folder parent, bool moveLocal, ErrorHandler handler, com.elrevia.tormelin.gui.util.Hashtable options, bool multiple)
		{
			java.io.File ioSourceFolder = new java.io.File(child.getPath());

			if (!child.isNew() && !parent.isNew())
				child.moveTo(parent);
			
			if (moveLocal && ioSourceFolder != null && ioSourceFolder.exists() && ioSourceFolder.isDirectory())
			{
				java.io.File ioTargetFolder = new java.io.File(child.getPath());
				java.io.File targetParent = ioTargetFolder.getParentFile();
				
				if (sameFile(ioSourceFolder, ioTargetFolder))
					// local move is re-entrant for same move.
					return true;
					
				else if (ioTargetFolder.exists())
				{
					handler.handleMessage(null, Res.formatKey(ResIDs.FOLDER_TREE_DUPLICATE_FOLDER_FOUND_ERROR_MSG, new System.Object[]{ioTargetFolder.getPath()}), null, 0, 0, 1);
					return false;
				}
				else
				{
					if (!targetParent.exists() && targetParent.mkdirs() == false)
					{
					}
					
					if (ioSourceFolder.renameTo(ioTargetFolder) == false)
					{
					}
				}
			}
			
			return true;
		}
		
		/// <summary>
		/// Asks at most once per key: after the user picks Yes to all, the key is stored in
		/// options, and every later call with that key returns YES without a prompt. Yes to all is
		/// offered only when multiple is true.
		/// </summary>
		private static ErrorHandlerOption warnAboutFile(ErrorHandler handler, System.String msg, bool multiple, com.elrevia.tormelin.gui.util.Hashtable options, System.String key)
		{
			ErrorHandlerOption result = ErrorHandlerOption.CANCEL;
			
			if (options.get(key) != null)
				return ErrorHandlerOption.YES;
			
			if (multiple)
				result = handler.handleMessage(null, msg, new ErrorHandlerOption[]{ErrorHandlerOption.YES, ErrorHandlerOption.YES_ALL, ErrorHandlerOption.NO, ErrorHandlerOption.CANCEL}, 0, 3, 0);
			else
				result = handler.handleMessage(null, msg, new ErrorHandlerOption[]{ErrorHandlerOption.YES, ErrorHandlerOption.NO, ErrorHandlerOption.CANCEL}, 0, 1, 0);
			
			if (result == ErrorHandlerOption.YES_ALL)
				options.put(key, key);
			
			return result;
		}
	}
}
