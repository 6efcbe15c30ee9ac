using System;
using System.Text;
using java.util;

namespace com.elrevia.tormelin.gui.model.action {
	using java.util;
	
	using View = com.tormelin.View;
	
	/// <summary>Operation that sets the Working Folder of a Model Dir.</summary>
	public class VCMSessionWorkingFolderOp:com.elrevia.tormelin.gui.model.action.Operation
	{
		/// <summary>Performs the action for this operation.</summary>
		/// <param name="source">the invocation source.
		/// </param>
		/// <param name="handler">ErrorHandler.
		/// </param>
		public override void  performAction(System.Object source, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			// Resolves the view only when the invocation source belongs to a compare/merge
			// session; any other source leaves the operation a no-op.
			View view = com.elrevia.tormelin.gui.DialogUtils.getVCMView(source);
			
			if (view != null)
			{
                // The second argument is false; the panel is built for the view's root folder
                // only.
                IWorkingFolderPanel workingFolderComponent = ViewPropertiesComponent.createWorkingFolderPanel(view.getRootFolder(), false);
				
				if (workingFolderComponent != null)
				{
                    ViewModel model = new ViewModel();
					model.setView(view);
					
                    // Child controls are disabled so the dialog edits this folder's working path
                    // without changing its children.
                    workingFolderComponent.enableChildren(false);

					// The model is attached before the dialog opens so edits are recorded in it
					// and can be checked once the dialog closes.
					workingFolderComponent.setModelForUpdate(model);
					
					m_context.showOKCancel((System.Object) workingFolderComponent, source, com.elrevia.tormelin.gui.model.action.Res.getString(com.elrevia.tormelin.gui.model.action.ResIDs.VCM_SESSION_WORKING_FOLDER_TITLE), (InputValidator) workingFolderComponent);
					
					// Refreshes only when the path or workstation setting actually changed, which
					// avoids reloading the view after a Cancel or an unchanged OK.
					if (model.getViewPathChanged() || model.getWorkstationChanged())
					{
						TormeLinDesktop desktop = com.elrevia.tormelin.gui.DialogUtils.getDesktop(source);
						
						if (desktop != null)
							desktop.refreshActiveView(true, false);
					}
				}
				
                com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage(
                    new StringBuilder(getID()).Append(" ").Append(((View)view).getDisplayName()).ToString());
			}
		}
		
		/// <summary>
		/// Returns true if operation is enabled, false otherwise.  This operation
		/// is enabled if the perspective in which it is being invoked is in
		/// "VCMTest".
		/// </summary>
        public override bool isEnabled(System.Object source, ErrorHandler handler)
		{
            // The enabled check compares the exact, case-sensitive perspective ID, so a null or
            // differently named perspective disables the command.
            return "VCMTest".Equals(com.elrevia.tormelin.gui.DialogUtils.getViewPerspective(source));
		}
		
		/// <summary>Returns the id of this operation.</summary>
		public override System.String getID()
		{
			return "tormelin.vcmsession.workingpath";
		}
	}
}
