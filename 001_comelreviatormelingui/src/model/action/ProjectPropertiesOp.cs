/*
 * Shows the properties dialog for the active view's project. If the user confirms with OK and the
 * project was updated, the active view is refreshed. Whenever the project was not updated, its
 * changes are discarded. The action is then logged.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using com.elrevia.tormelin.gui.model;
    using com.ms.vjsharp.cor;
    using com.tormelin;
    using TormeLinLogger = com.elrevia.tormelin.gui.model.TormeLinLogger;
    
    public class ProjectPropertiesOp : DesktopOperation
    {
        public ProjectPropertiesOp()
        {
        }
        
        public override void  performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler)
        {
            var view = desktop.getActiveView();
            if (view != null)
            {
                var project = view.getProject();
                var props = new ProjectPropertiesComponent(project);
                // showOKCancel returns true for OK; props is passed both as the dialog content and
                // as its last argument.
                if (m_context.showOKCancel(props, desktop, Res.getString(ResIDs.PROJECT_PROPERTIES_TITLE), props))
                {
                    if (props.projectUpdated())
                        desktop.refreshActiveView(true,false);
                }
                // This runs after OK and after cancel alike, so any project not reported as
                // updated has discard called on it.
                if (!props.projectUpdated())
                    project.discard();
                // Logged after OK and after cancel alike.
                TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + view.getProject().getDisplayName());
            }
        }
        
        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler)
        {
            // Matches the null check in performDesktopAction: the action is enabled only while a
            // view is active.
            return (desktop.getActiveView() != null)?true:false;
        }
        
        public override string getID()
        {
            return "tormelin.project.properties";
        }
    }
}
