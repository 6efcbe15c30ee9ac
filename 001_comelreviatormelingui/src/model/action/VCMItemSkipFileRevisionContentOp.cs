using System;

using com.elrevia.tormelin.gui.util;
using com.tormelin;
using com.tormelin.viewcomparemerge;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Operation to skip a file revision's content during a merge.
	/// It is never enabled.
	/// </summary>
	public class VCMItemSkipFileRevisionContentOp : ItemOperation
	{	
		private const String EMPTY = "";	//$NON-NLS-1$
		
		/// <summary>
		/// The identifier for this operation.
		/// </summary>
		/// <returns>An id for this operation.</returns>
	    public override String getID () 
	    {
	        return "tormelin.vcmitem.contentskiprevision";
	    }

        public override bool isEnabled(ItemContainer container, ErrorHandler h) {
			// Always false, so the menu never enables this operation, whatever the selection. The
			// empty performItemsAction is therefore not reached from the menu.
			return false;
		}  

		/// <summary>
		/// Cleanup for this operation.
		/// </summary>
    	public override void cleanup() {
		}  

		/// <summary>
		/// Performs this operation; it does nothing.
		/// </summary>
		/// <param name="container">The item container used to display UI.</param>
		/// <param name="h">The error handler used to display errors.</param>
    	public override void performItemsAction(ItemContainer container, ErrorHandler h) {
		}  
	}
}
