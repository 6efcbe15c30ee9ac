/*
 * Adds a work record for one selected task, through the shared context, attributed to the
 * session's user and dated with the current date. isEnabled allows this only for a single task in
 * a view that is not read-only and is not a merge preview, and then applies the task's status
 * rules. getValidItems passes the selection through unchanged and segregate puts it into a single
 * group, so doBulkOperation only looks at the first item.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using com.tormelin.util;

	public class TaskAddWorkOp : BulkItemsOperation
	{
		public override String getID()
		{
			return "tormelin.task.addwork";
		}

		/// <summary>
		/// any task is OK be cause the user can do it from the properties
		/// editor too
		/// </summary>
		public override IViewMembers getValidItems(
			IViewMembers list,ViewMemberList skipped)
		{			
			return list;
		}

		public override bool isEnabled(IViewMembers list)
		{			
			if(list.size() == 1)
			{				
				com.tormelin.ViewMember vm = list.getAt(0);				
				if(!isViewRO(vm.getView()))
				{										
					if(!(vm.getView() is com.tormelin.viewcomparemerge.MergePreview))
					{
						if(vm is com.tormelin.Task)
						{							
							return isWorkEnabled((com.tormelin.Task)vm);
						}						
					}
				}
			}
			return false;
		}

		public override bool doBulkOperation(ItemContainer container,IViewMembers validItems,ErrorHandler h)
		{
			com.tormelin.ViewMember vm = validItems.getAt(0);
			if(vm is com.tormelin.Task)
			{			
				// The session user's ID is turned back into a user object with the server's
				// findUser, and that object is handed to createWorkRecord.
				int userID = vm.getServer().getSession().getUser().getID();
				com.tormelin.Task task = (com.tormelin.Task)vm;
				com.tormelin.WorkRecord wr 
					= task.createWorkRecord(vm.getServer().findUser(userID));
				wr.setDateWorkedOn(new com.tormelin.util.Date());		

				return m_context.addWorkRecord(container,
					(com.tormelin.Task)vm,
					wr);					
			}
			return false;
		}


		public override IViewMembers[] segregate(IViewMembers selection)
		{
			IViewMembers[] array = new IViewMembers[1];
			array[0] = selection;
			return array;
		}

		/// <summary>
		/// The checks run in order. Read-only tasks never qualify and new tasks always do.
		/// Disembodied tasks need at least one existing work record. Other tasks that have records
		/// qualify unless they are finished or closed. Tasks with no records qualify only when they
		/// are not finished or closed and have no children. Example: an open task with zero records
		/// and two children returns false.
		/// </summary>
		private bool isWorkEnabled(com.tormelin.Task task)
		{
			if(task.isReadOnly())
			{
				return false;
			}

			if(task.isNew())
			{
				return true;
			}
			
			int numWRs = task.getWorkRecordCount();
			if(task.isDisembodied())
			{
				return (numWRs > 0);
			}

			int statusID = task.getIntegerValue(
				task.getType().getProperties().find("StTaskStatus"));			
				
			if(numWRs > 0)
			{
				if(statusID == com.tormelin.Task.Status.FINISHED.getID()
					|| statusID == com.tormelin.Task.Status.CLOSED.getID())
				{
					return false;
				}
				return true;
			}

			// no WR
			if(statusID == com.tormelin.Task.Status.FINISHED.getID()
				|| statusID == com.tormelin.Task.Status.CLOSED.getID())
			{
				return false;
			}
			return (task.getChildren().Length == 0);	
		}
	}
}
