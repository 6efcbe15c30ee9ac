/*
 * Lets the user set the configuration and branch-on-change behavior of selected existing folders,
 * either folder by folder or across the first selected folder's subtree. performItemsAction wraps
 * modifyFolderBehavior in the listener hooks and error reporting. modifyFolderBehavior shows the
 * behavior dialog, asks the confirmation questions, then starts one of the two nested Runnable
 * tasks on a progress meter. Both tasks call the recursive applyToFolders, which takes one meter
 * step per existing folder and writes each folder's changed behavior back.
 */
using java.lang;
using com.tormelin;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.view;
using com.ms.vjsharp.lang;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Utility class for setting a folder's configuration and branch status.
	/// </summary>
	public partial class FolderBehaviorOp : ItemOperation
	{
		private const string BEHAVIOR_KEY = "BEHAVIOR";

		public FolderBehaviorOp() : base()
		{
		}

		public override void  cleanup()
		{
		}

		public override bool  isEnabled(ItemContainer container, ErrorHandler h)
		{
			// A null container, a null selection and an empty selection all disable the operation.
			if (container == null)
				return false;

			IViewMembers sel = ((ItemContainer)container).getSelectedItems();
			if (sel == null)
				return false;
			
			if (sel.size() <= 0)
				return false;
			
			for (int i = 0; i < sel.size(); i++)
			{
				com.tormelin.ViewMember item = sel.getAt(i);
				// Every selected member must be an existing Folder outside a merge preview. The
				// is-Folder test comes first, so the TypedResource cast only runs on folders. One
				// failing member disables the whole operation.
				if (!(item is Folder) || ((com.tormelin.TypedResource)item).isNew() || item.getView() is com.tormelin.viewcomparemerge.MergePreview)
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Performs the configuration/branch operation on the specified container.
		/// </summary>
		public override void  performItemsAction(ItemContainer container, ErrorHandler h)
		{
			// The operation re-checks isEnabled itself, so a call on a disabled selection does
			// nothing and fires no hooks.
			if (isEnabled(container, h))
			{
				IViewMembers selected = ((ItemContainer)container).getSelectedItems();
				bool succeed = true;
				
				OperationListenerManager mgr = OperationListenerManager.getManager();
				// Hooks fire in the order preHook, preSubHook, the change, a property refresh,
				// postSubHook, then postHook. The post events carry the selection as the second
				// argument on success and as the third after a caught exception.
				mgr.preHookItems(new PreItemsOpEvent((ItemContainer) container, selected, this));
				try
				{
					mgr.preSubHookItems(new PreItemsOpEvent((ItemContainer) container, selected, this));
					
					// A cancel inside modifyFolderBehavior returns normally, so it still takes the
					// success path and refreshes the properties.
					modifyFolderBehavior(container, h, selected);
					
					((ItemContainer)container).refreshProperties(selected);
					mgr.postSubHookItems(new PostItemsOpEvent((ItemContainer) container, selected, null, null, this));
				}
				catch (System.Exception t)
				{
					// The exception is wrapped as a Throwable so UserInput.showError can report it
					// after the failure sub-hook has fired.
					java.lang.Throwable t2 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(t);
					succeed = false;
					mgr.postSubHookItems(new PostItemsOpEvent((ItemContainer) container, null, selected, null, this));
					UserInput.showError(h, t2);
				}
				
				if (succeed)
				{
					mgr.postHookItems(new PostItemsOpEvent((ItemContainer) container, selected, null, null, this));
				}
				else
				{
					mgr.postHookItems(new PostItemsOpEvent((ItemContainer) container, null, selected, null, this));
				}
			}
		}
		
		public override System.String getID()
		{
			return "tormelin.folder.behavior"; //NOI18N
		}
		
		/// <summary>
		/// Prompts the user to specify the configuration and branch status, then applies
		/// those settings to the selected items.
		/// </summary>
		public virtual void  modifyFolderBehavior(System.Object container, ErrorHandler handler, IViewMembers items)
		{
			BehaviorComponent behaviorComp = new BehaviorComponent();
			behaviorComp.setItems(items);
			// Nothing happens unless the user presses OK in the behavior dialog.
			if (m_context.showOKCancel(behaviorComp, container, Res.getString(ResIDs.FOLDER_BEHAVIOR_TITLE), (InputValidator) null))
			{
				// Both flags start true and only a No answer lowers them; Cancel on any later
				// prompt abandons the whole change.
				bool branch = true;
				bool configuration = true;
				
				// In tree mode each setting the dialog left unchanged gets its own Yes/No/Cancel
				// prompt. Yes keeps that setting in the write and No leaves it out.
				if (behaviorComp.getApplyFolderTree())
				{
					if (!behaviorComp.isBranchChanged())
					{
						System.String msg = Res.getString(ResIDs.BRANCH_BEHAVIOR_NOT_CHANGED_WARNING_MSG);
						object result = m_context.yesNoCancelMessage(msg, ErrorHandler.WARNING);
						if (result == ErrorHandlerOption.CANCEL)
						{
							return ;
						}
						// These are reference comparisons against the ErrorHandlerOption
						// constants; once CANCEL is ruled out, any answer other than YES counts as
						// No.
						branch = result == (object) ErrorHandlerOption.YES;
					}
					
					if (!behaviorComp.isConfigurationChanged())
					{
						System.String confMsg = Res.getString(ResIDs.CONFIGURATION_BEHAVIOR_NOT_CHANGED_CONFIRM_MSG);
						object comfim = m_context.yesNoCancelMessage(confMsg, ErrorHandler.WARNING);
						if (comfim == ErrorHandlerOption.CANCEL)
						{
							return ;
						}
						configuration = comfim == (object) ErrorHandlerOption.YES;
					}
				}
				// mixedFloat is set when any selected folder is not branched while the chosen
				// configuration is the tip.
				bool mixedFloat = false;
				for (int i = 0; i < items.size(); i++)
				{
					Folder item = (Folder) items.getAt(i);
					if (item.getBehavior().getBranchState().getID() == TypedResource.BranchState.NOT_BRANCHED.getID() && behaviorComp.getViewConfiguration().isTip())
					{
						mixedFloat = true;
					}
				}
				if (mixedFloat)
				{
					System.Object result = m_context.yesNoCancelMessage(Res.getString(ResIDs.FOLDER_CONFIGURATION_FLOATING_WARNING_MSG), ErrorHandler.WARNING);
					if (result == ErrorHandlerOption.CANCEL)
					{
						return ;
					}
					// This answer overrides any earlier one. For example, in tree mode with an
					// unchanged configuration, No at the first prompt and then Yes here leaves
					// configuration true.
					configuration = result == (object) ErrorHandlerOption.YES;
				}
				
				// If both flags are false there is nothing to apply, so the method returns before
				// any meter is created.
				bool branchCheck = branch;
				bool configurationCheck = configuration;
				//go ahead if one of the confirm is checked
				if (!branchCheck && !configurationCheck)
				{
					return ;
				}
				//aquire a progress bar
				OperationControl progress = null;
				if (behaviorComp.getApplyFolderTree())
				{
					// Tree mode uses only the first selected folder as its base, and countFolders
					// gives the meter one step per existing folder in that subtree.
					Folder base_Renamed = (Folder) items.getAt(0);
					int numberOfFolders = this.countFolders(base_Renamed);
					progress = DialogUtils.createProgressMeter(container);
					OperationControl p = progress;
					java.lang.Runnable r = new FolderBehaviorOp.ApplyToFolderTreeTask(this, p, container, base_Renamed, behaviorComp, configurationCheck, branchCheck, handler);
					p.start(Res.getString(ResIDs.FOLDER_BEHAVIOR_TITLE), numberOfFolders, r);
				}
				else
				{
					// Without tree mode the meter has one step per selected folder, and the task
					// passes applyTree as false, so subfolders are left untouched.
					progress = DialogUtils.createProgressMeter(container);
					OperationControl p = progress;
					java.lang.Runnable r = new FolderBehaviorOp.ApplyToSelectedFoldersTask(this, p, items, container, behaviorComp, configurationCheck, branchCheck, handler);
					p.start(Res.getString(ResIDs.FOLDER_BEHAVIOR_TITLE), items.size(), r);
				}
				// If the meter is still visible after start returns, it is closed here; the tasks
				// also call done when they finish.
				if (progress != null && progress.isVisible())
				{
					progress.done();
				}
			}
			
			return ;
		}
		
		/// <summary>
		/// A new folder counts as 0 and its subfolders are not visited. For example, a base with
		/// two existing subfolders, one of which holds a new child, gives 1 + 1 + (1 + 0) = 3,
		/// which matches the steps applyToFolders takes.
		/// </summary>
		private int countFolders(Folder f)
		{
			if (((com.tormelin.TypedResource)f).isNew())
			{
				return 0;
			}
			else
			{
				int total = 1;
				Folder[] sub = f.getSubFolders();
				for (int i = 0; i < sub.Length; i++)
				{
					total += this.countFolders(sub[i]);
				}
				return total;
			}
		}

		/// <summary>
		/// Applies the chosen configuration (when configurationCheck) and branch-on-change (when
		/// branching is enabled and branchCheck) to the folder, and in tree mode to every
		/// descendant too, one meter step per folder. New folders and their subtrees are left
		/// out, as countFolders leaves them out. Returns false once the user cancels the meter or
		/// declines to go on after an error.
		/// </summary>
		private bool applyToFolders(System.Object container, Folder folder, bool branchEnabled, bool branchOnChange, ViewConfiguration config, bool applyTree, OperationControl progress, bool configurationCheck, bool branchCheck, ErrorHandler handler)
		{
			// A new folder returns true without a meter step, so the walk goes on to its siblings.
			if (((com.tormelin.TypedResource)folder).isNew())
				return true;
			// The cancel check runs before each folder, so a cancel takes effect at the next
			// folder and every recursive level unwinds through the false return.
			if (progress.isCanceled())
				return false;
			progress.next(SDKDisplayNames.getItemPrimaryDisplay(folder));
			try
			{
				ViewMemberBehavior behavior = folder.getBehavior();
				if (configurationCheck)
				{
					// A tip configuration makes the folder float; any other fixes it at that point.
					if (config.isTip())
						behavior.setFloatingConfiguration();
					else
						behavior.setConfiguration(config);
				}
				if (branchEnabled && branchCheck)
					behavior.setBranchOnChange(branchOnChange);
				// The behavior object is edited first and written back in one setBehavior call; an
				// exception from any of these calls goes through continueError.
				folder.setBehavior(behavior);
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				// If the user declines to continue, the walk stops. Otherwise this folder is left
				// as it is and its subfolders are still processed.
				if (!m_context.continueError(getValidHandler(progress, handler), t, false))
					return false;
			}
			if (applyTree)
			{
				Folder[] sub = folder.getSubFolders();
				for (int i = 0; i < sub.Length; i++)
				{
					if (!applyToFolders(container, sub[i], branchEnabled, branchOnChange, config, applyTree, progress, configurationCheck, branchCheck, handler))
						return false;
				}
			}
			return true;
		}

		public class ApplyToFolderTreeTask : java.lang.Runnable
		{
			private FolderBehaviorOp m_owner;
			public readonly BehaviorComponent m_behaviorComp;
			public readonly System.Object m_container;
			public readonly OperationControl m_progress;
			public readonly Folder m_baseFolder;
			public readonly ErrorHandler m_handler;
			public readonly bool m_branchCheck;
			public readonly bool m_configurationCheck;

			public virtual void run()
			{
				// The task waits for the meter to become visible, reads the branch, configuration
				// and tree settings from the dialog component at run time, and then closes the
				// meter. The return value of the walk is not used.
				this.m_progress.waitForVisible();
				this.m_owner.applyToFolders(this.m_container, this.m_baseFolder, this.m_behaviorComp.getBranchEnabled(), this.m_behaviorComp.getBranchOnChange(), this.m_behaviorComp.getViewConfiguration(), this.m_behaviorComp.getApplyFolderTree(), this.m_progress, this.m_configurationCheck, this.m_branchCheck, this.m_handler);
				this.m_progress.done();
			}

			public ApplyToFolderTreeTask(FolderBehaviorOp owner, OperationControl progress, System.Object container, Folder baseFolder, BehaviorComponent behaviorComp, bool configurationCheck, bool branchCheck, ErrorHandler handler)
			{
				this.m_owner = owner;
				this.m_progress = progress;
				this.m_container = container;
				this.m_baseFolder = baseFolder;
				this.m_behaviorComp = behaviorComp;
				this.m_configurationCheck = configurationCheck;
				this.m_branchCheck = branchCheck;
				this.m_handler = handler;
			}
		}

		public class ApplyToSelectedFoldersTask : java.lang.Runnable
		{
			private FolderBehaviorOp m_owner;
			public readonly BehaviorComponent m_behaviorComp;
			public readonly System.Object m_container;
			public readonly OperationControl m_progress;
			public readonly ErrorHandler m_handler;
			public readonly IViewMembers m_items;
			public readonly bool m_branchCheck;
			public readonly bool m_configurationCheck;

			public virtual void run()
			{
				this.m_progress.waitForVisible();
				for (int i = 0; i < this.m_items.size(); i++)
				{
					Folder f = (Folder)this.m_items.getAt(i);
					// The false return on cancel is ignored here, but each later call sees
					// isCanceled and returns at once, so the remaining folders are skipped without
					// meter steps.
					this.m_owner.applyToFolders(this.m_container, f, this.m_behaviorComp.getBranchEnabled(), this.m_behaviorComp.getBranchOnChange(), this.m_behaviorComp.getViewConfiguration(), this.m_behaviorComp.getApplyFolderTree(), this.m_progress, this.m_configurationCheck, this.m_branchCheck, this.m_handler);
				}
				this.m_progress.done();
			}

			public ApplyToSelectedFoldersTask(FolderBehaviorOp owner, OperationControl progress, IViewMembers items, System.Object container, BehaviorComponent behaviorComp, bool configurationCheck, bool branchCheck, ErrorHandler handler)
			{
				this.m_owner = owner;
				this.m_progress = progress;
				this.m_items = items;
				this.m_container = container;
				this.m_behaviorComp = behaviorComp;
				this.m_configurationCheck = configurationCheck;
				this.m_branchCheck = branchCheck;
				this.m_handler = handler;
			}
		}
	}
}
