/*
 * Pastes the clipboard item into the container by copying it and creating a trace, then reports
 * the trace to the container as added. isEnabled requires the clipboard type's name to match the
 * container's item type, ignoring case, and requires that type to be valid for tracing. For items
 * on the same server, the destination folder must also exist and belong to the same view.
 * getFolder finds that folder, and any exception during the paste is shown through the error
 * handler.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using com.elrevia.tormelin.gui.util;
	using com.ms.vjsharp.util;
	using com.tormelin;
	using com.tormelin.util;


	public class TracePasteOp : ItemOperation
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

			try
			{
				ViewMember dataMem = DialogUtils.getItemFromClipboard();		
				if(dataMem != null)
				{
					Type targetType = container.getItemType();					
					if(com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(
						dataMem.getType().getName(),targetType.getName()))
					{
						// Items from a different server are accepted without any folder or view
						// check. Same-server items must land in a folder of their own view.
						if(TraceUtils.isValidForTrace(dataMem.getType()))
						{											
							// check if the items need verification
							if(TraceUtils.isSameServer(targetType.getServer(),dataMem))
							{								
								// check their folder members
								Folder destFolder = this.getFolder(container);
								if(destFolder != null)
								{
									// check if the items are from same view
									if (destFolder.getView().getID() == dataMem.getView().getID())
									{
										return true;
									}

								}  // end if destFolder != null
							}  // end if isSameServer
							else
							{							
								return true;
							}
						}
					}
				} //end if dataMem != null
			}  // end try
			catch(System.Exception)
			{				
			}	
			// Reached when any check fails, and also when the empty catch above has swallowed an
			// exception, for example from reading the clipboard.
			return false;
		}
		
		
		public override void performItemsAction(ItemContainer container,ErrorHandler h)
		{			
			if(isEnabled(container,h))
			{		
				try
				{									
					com.tormelin.ViewMember mem 
						= (com.tormelin.ViewMember)DialogUtils.getItemFromClipboard();
					// Only Item instances can be copied and traced; any other view member ends the
					// action without a message.
					if (!(mem is com.tormelin.Item))
					{
						return;
					}
					Folder destFolder = this.getFolder(container);
					if(destFolder != null)
					{
						com.tormelin.ViewMember trace 
						 	= TraceUtils.copyItemAndCreateTrace(
							 container,destFolder,(com.tormelin.Item)mem,h);
					
						// only when a trace is actually added, will this item
						// show up in the container
						ViewMemberList addedList 
							= new ViewMemberList(trace);				
					
						container.itemsAdded(addedList);		
					}
				}
				catch(System.Exception e)
				{				
					UserInput.showError(h,com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e));
				}
			}	
		}		

		protected virtual Folder getFolder(ItemContainer container)
		{
			Folder dest = null;
			if(container is IFolderTree)
			{
				IViewMembers selection = container.getSelectedItems();
				// In a folder tree only the first selected member is looked at, and it must be a
				// folder; any other container type must offer a folder selection.
				com.tormelin.ViewMember vm = selection.getAt(0);
				if(vm is Folder)
				{
					dest = (Folder)vm;
				}
			}
			else if(container is IFolderSelection)
			{
				dest = ((IFolderSelection)container).getFolder();
			}		
			return dest;
		}

		public override String getID()
		{
			return "tormelin.item.trcepaste";
		}
	}
}
