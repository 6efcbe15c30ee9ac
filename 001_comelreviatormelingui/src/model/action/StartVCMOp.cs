using System;
using System.Windows.Forms;


namespace com.elrevia.tormelin.gui.model.action
{
	using com.elrevia.tormelin.gui.util;
	using System.Windows.Forms;
	using com.ms.vjsharp.util;

	/// <summary>
	/// StartVCMOp is an operation responding to the double-click UI
	/// commands on a changepackage.  Valid clients are TormeLin Desktop,
	/// The VCM CP Folder tree, VCM CP Explorer, and the CP type of any
	/// Find Results List.
	/// </summary>
	public class StartVCMOp : Operation
	{		
		/// <summary>
		/// Use this read/write mode for starting a session in which you wish to 
		/// be able to edit the session. 
		/// If this mode is specified, and the changepackage is committed or the
		/// view is not a "Tip" view, then this operation will NOT be enabled.
		/// </summary>
		public static int WRITABLE = 0;

		/// <summary>
		/// Use this read/write mode in cases where you want a read only view, but
		/// there are cases in which you would like a read/write view.
		/// </summary>
		public static int READ_ONLY_OR_WRITABLE = 1;

		/// <summary>
		/// This mode specifies that you'd like a session in read-only mode, but 
		/// you'd accept a session in read-write mode if the changepackage is yours.
		/// </summary>
		public static int READ_ONLY_OR_WRITABLE_IF_MINE = 2;

		/// <summary>
		/// Use this read/write mode in cases where you want a read only view.
		/// </summary>
		public static int READ_ONLY = 3;

		private int m_readWriteMode;

		public StartVCMOp(int readWriteMode)
		{			
			this.m_readWriteMode = readWriteMode;
		}

		public override String getID()
		{
			return ("tormelin.vcmsession.start");
		}

		/// <summary>
		/// Opens the one selected change package in a VCM view on its desktop. The session starts
		/// read-only when the mode is READ_ONLY or the package is already committed; the later
		/// steps can only turn it read-only, never back to writable.
		/// </summary>
		public override void performAction(Object source, ErrorHandler handler)
		{
			com.tormelin.ChangePackage cp = this.getSelectedChangePackage(source);
			if(cp != null)
			{
				TormeLinDesktop desktop = DialogUtils.getDesktop(source);
				if(desktop != null)
				{					
					/**
					  * See if the session has to be opened read only
					  */
					bool readOnly = (m_readWriteMode != READ_ONLY 
						&& (!cp.isCommitted())) 
						? false : true;
				
					// In the IF_MINE mode a writable session also needs the logged-in user to be
					// the package's responsible user; a package with no responsible user opens
					// read-only.
					if((!readOnly)
						&& (m_readWriteMode == READ_ONLY_OR_WRITABLE_IF_MINE))
					{
						com.tormelin.User owner = cp.getResponsibility();
												
						readOnly = (owner != null 
							&& cp.getServer().getLoggedInUser().getID() == owner.getID()) ? false : true;
					}
				
					/**
					  * Check to see if the item is locked w/exclusive lock, 
					  * if so, ask whether to start a RO session.
					  */
					if(!readOnly 
						&& ItemLockingModel.isLockedByAnotherUser(cp))
					{
						// When another user holds the lock, the user may accept a read-only
						// session instead; Cancel returns before the package is opened or the
						// action is logged.
						String userName = cp.getLocker().getName();
						String question = 
							Res.formatKey(ResIDs.CP_IS_LOCKED_PROMPT_RO,new Object[]{userName});
					
						if(!UserInput.okCancelQuestion(handler,question))
						{
							return;
						}
				
						readOnly = true;
					}
					
					// open cp
					com.tormelin.ChangeSession changeSession = cp.open(readOnly);
					// create VCMView
					DialogUtils.createVCMView(changeSession,
						null,
						desktop,
						handler);
				}

				// This is logged for any selected package, even when no desktop was found and
				// nothing was opened.
				TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + cp.getDisplayName());	

			}  // end if cp != null
		}

		/// <summary>
		/// Returns a package only for an ItemContainer with exactly one selected item that is a
		/// ChangePackage; any other source or selection gives null, which disables the operation.
		/// </summary>
		private com.tormelin.ChangePackage getSelectedChangePackage(Object source)
		{			
			if(source is ItemContainer)
			{
				IViewMembers selection = ((ItemContainer)source).getSelectedItems();
				if(selection.size() == 1)
				{
					com.tormelin.ViewMember vm = selection.getAt(0);
					if(vm is com.tormelin.ChangePackage)
					{
						return (com.tormelin.ChangePackage)vm;
					}				
				}
			}
			return null;
		}


			
		public override bool isEnabled(Object source,ErrorHandler handler)
		{
			com.tormelin.ChangePackage cp = getSelectedChangePackage(source);
			if(cp != null)
			{				
				// A check-in package still in the NEW state cannot be opened in any mode.
				if(com.tormelin.ChangePackage.SessionType.CHECKIN.Equals(cp.getSessionType()))
				{
					if(com.tormelin.ChangePackage.State.NEW.Equals(cp.getState()))
					{
						return false;
					}
				}

				// WRITABLE is enabled only for an uncommitted package whose view configuration is
				// a tip. The other modes are always enabled here and pick read-only or writable in
				// performAction.
				if(this.m_readWriteMode == WRITABLE)
				{
					if(!cp.isCommitted())
					{
						com.tormelin.ViewMemberBehavior viewMemBehavior 
							= cp.getBehavior();
						com.tormelin.ViewConfiguration viewConfig 
							= viewMemBehavior.getConfiguration();
						return viewConfig.isTip();
					}
					else
					{
						return false;
					}
				}  
				return true;
			}
			return false;
		}
	}
}
