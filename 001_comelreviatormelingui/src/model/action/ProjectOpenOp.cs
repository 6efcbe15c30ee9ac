/*
 * Opens a project through the open-project wizard. It first tries to load the saved server
 * connections from the default file and falls back to an empty collection. If the wizard returns a
 * view, the user is warned when its server lacks the license for the default components and may
 * cancel. Otherwise the view is shown on the desktop and the open is logged.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using com.elrevia.tormelin.gui.model;
    using com.ms.vjsharp.cor;
    using com.tormelin;
    using TormeLinLogger = com.elrevia.tormelin.gui.model.TormeLinLogger;
    
    public class ProjectOpenOp:DesktopOperation
    {
        public ProjectOpenOp()
        {
        }
        
        public override void  performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler)
        {
            // Starting with an empty collection lets the wizard still open when the file is
            // missing or fails to load.
            var connections = new ServerInfoCollection();
            try
            {
                var file = ServerInfoCollection.getDefaultFile();
                if (file.exists())
                    connections = new ServerInfoCollection(file);
            }
            catch (System.Exception t)
            {
                // The .NET exception is wrapped as a Java Throwable for showError, and the wizard
                // is still shown afterwards.
                var t1 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(t);
                m_context.showError(t1);
            }
            var view = m_context.showOpenProjectWizard(desktop, connections);
            // A null view means the wizard gave no project, so nothing is shown or logged.
            if (view != null)
            {
                // If the server does not have the license for the default components, display warning message
                if (!SDKTypeUtils.hasLicenseForDefaultComponents(view.getServer()))
                {
                    var msg = Res.getString(ResIDs.UNLICENSED_SERVER);
                    // Answering no returns before showView, so the view is neither shown nor
                    // logged.
                    if (!m_context.yesNoMessage(msg, false, 3))
                    {
                        return ;
                    }
                }
                desktop.showView(view);
                // The log line is the ID, a space and the project's display name, e.g.
                // "tormelin.project.open Sales".
                com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + view.getProject().getDisplayName());
            }
        }
        
        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler)
        {
            return true;
        }
        
        public override string getID()
        {
            return "tormelin.project.open";
        }
    }
}
