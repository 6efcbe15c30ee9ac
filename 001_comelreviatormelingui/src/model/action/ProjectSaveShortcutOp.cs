/*
 * Saves a shortcut file for the active view. A file name is suggested from the view, the user
 * picks a location in a save chooser, and the shortcut is written there. The save is logged with
 * the project's display name. An IOException is shown to the user; other exceptions are not caught
 * here.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using com.elrevia.tormelin.gui.model;
    using com.ms.vjsharp.cor;
    using com.tormelin;
    using TormeLinLogger = com.elrevia.tormelin.gui.model.TormeLinLogger;
    
    public class ProjectSaveShortcutOp : DesktopOperation
    {
        public ProjectSaveShortcutOp()
        {
        }
        
        public override void  performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler)
        {
            var view = desktop.getActiveView();
            if (view != null)
            {
                // The suggested name is derived from the active view.
                var suggestedFileName = SDKDisplayNames.getDefaultShortcutFileName(view);
                var file = m_context.showSaveShortcutFileChooser(suggestedFileName, desktop);
                // A null file means the chooser was dismissed; nothing is written or logged.
                if (file != null)
                {
                    try
                    {
                        com.elrevia.tormelin.gui.model.Shortcut.createShortcut(file, desktop, view);
                        TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + view.getProject().getDisplayName());
                    }
                    catch (java.io.IOException e)
                    {
                        // Only IOException is caught here; logging is skipped because it follows
                        // createShortcut inside the try.
                        m_context.showError((java.lang.Throwable) e);
                    }
                }
            }
        }
        
        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler)
        {
            var view = desktop.getActiveView();
            // Disabled when there is no active view or when the active view is a MergePreview.
            return (view == null || view is com.tormelin.viewcomparemerge.MergePreview)?false:true;
        }
        
        public override string getID()
        {
            return "tormelin.project.saveshortcut";
        }
    }
}
