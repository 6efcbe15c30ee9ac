/*
 * Copies a single selected item to the clipboard for a later trace paste, with the copy wrapped in
 * operation listener hooks. isEnabled decides whether the item qualifies, and performItemsAction
 * checks it again before doing anything. Listeners see an outer pre/post pair around an inner
 * pre/post pair. On failure, the post events carry the list in the failure slot and the error is
 * shown to the user.
 */
using System;

using DialogResult = System.Windows.Forms.DialogResult;
using MessageBox = System.Windows.Forms.MessageBox;

namespace com.elrevia.tormelin.gui.model.action
{
	using com.tormelin;

	public class TraceCopyOp : ItemOperation
	{		
		public override void cleanup()
		{
		}
		
		public override bool isEnabled(ItemContainer container,ErrorHandler h)
		{
			if(container == null)
			{
				return false;
			}
			
			IViewMembers list = container.getSelectedItems();
			if(list == null)
			{
				return false;
			}

			if(list.size() == 1)
			{
				com.tormelin.ViewMember vm = list.getAt(0);
				com.tormelin.Type type = vm.getType();				

				if(TraceUtils.isValidForTrace(type))
				{
					if(SDKTypeUtils.isTreeType(type))
					{
						// A tree-typed item that has a tree parent (an ID other than -1) is
						// refused. A top-level tree item, or any traceable type that is not a tree
						// type, is accepted.
						int fromCPID = SDKTreeItemUtils.getTreeParentID(vm);
						if(fromCPID != -1)
						{
							return false;
						}
					}
					return true;
				}				
			}
			
			return false;
		}
		

		public override void performItemsAction(ItemContainer container,ErrorHandler h)
		{
			if(isEnabled(container,h))
			{
				IViewMembers list = container.getSelectedItems();
				bool success = true;
	
				OperationListenerManager manager 
					= OperationListenerManager.getManager();
	
				// pre:
				manager.preHookItems(new PreItemsOpEvent(container,list,this));
				
				// main work:
				try
				{
					// pre:
					manager.preSubHookItems(
						new PreItemsOpEvent(container,list,this));
					
					copyItemURLToClipboard(list);
					
					// post:
					manager.postSubHookItems(
						new PostItemsOpEvent(container,list,null,null,this));
				}
				catch(System.Exception e1)
				{	
					// Any exception from the inner hooks or from the copy marks the run as failed,
					// so the outer post hook below receives the failure form of the event.
					System.Exception e = e1;
					success = false;
	
					// postException:
					manager.postSubHookItems(
						new PostItemsOpEvent(container,null,list,null,this));
	
					// displays error message box
					UserInput.showError(h,com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e));
				}
				
				// The outer post hook runs exactly once; whether it gets the success or the
				// failure form of the event depends on the flag.
				if(success)
				{
					// post:
					manager.postHookItems(new PostItemsOpEvent(container,list,null,null,this));		
				}	
				else
				{
					// postException:
					manager.postHookItems(new PostItemsOpEvent(container,null,list,null,this));
				}					
			}
		}
	
		public override String getID()
		{
			return "tormelin.item.tracecopy";
		}
		
		
		public TraceCopyOp()
		{
		}		

		/// <summary>
		///  Copies the view members in <code>list</code> to the clipboard for the 
		///  paste operation of another view.
		/// </summary>
		/// <param name="list">the view members to be copied</param>
		private static void copyItemURLToClipboard(IViewMembers list)
		{
			if(list != null)
			{
				TransferableItems data 
					= new TransferableItems(list);
				com.elrevia.tormelin.gui.util.RuntimeEnvironment.copyToClipboard(data);				
			}
		} 		
	}
}
