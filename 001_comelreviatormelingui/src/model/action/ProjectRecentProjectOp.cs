/*
 * Reopens a project from the recent-projects list inside a ProjectOpen status run.
 * RecentProjectOpenRunner resolves the item to a view, logging on to servers as needed through
 * RecentProjectLogOnContext. If it can't, the user is offered removal of the item from the list.
 * On success the user is warned when the server lacks the default-component license, and may
 * cancel. Otherwise client options are applied, the view is shown and the open is logged. Errors
 * are shown through ProjectOpen.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using com.elrevia.tormelin.gui.model;
    using com.ms.vjsharp.cor;
    using com.tormelin;
    using TormeLinLogger = com.elrevia.tormelin.gui.model.TormeLinLogger;
    
    public class ProjectRecentProjectOp : DesktopOperation
    {
        /// <summary>
        /// A null item turns performDesktopAction into a no-op.
        /// </summary>
        private RecentProjectItem m_item;
        
        public ProjectRecentProjectOp(RecentProjectItem item)
        {
            m_item = null;
            m_item = item;
        }
        
        public override void  performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler)
        {
            if (m_item == null)
                return ;
            // A null part gives the opening-server-connection status text; 10 is passed on as the
            // status count.
            var progress = new ProjectOpen(desktop, handler, m_context, null, 10);
            progress.run(new RecentProjectOpenRunner(this, progress, desktop));
        }
        
        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler)
        {
            return true;
        }
        
        public override string getID()
        {
            return "tormelin.project.recentproject";
        }
        
        public class RecentProjectOpenRunner:java.lang.Runnable
        {
            private ProjectRecentProjectOp m_op;
            public readonly TormeLinDesktop m_desktop;
            public readonly ProjectOpen m_progress;
            public virtual void run()
            {
                // A new log-on context is made for each run, and resolveToView asks it for
                // servers.
                var context = new RecentProjectLogOnContext(this);
                try
                {
                    com.tormelin.View view = null;
                    try
                    {
                        // A failed resolution is shown and then handled like a null view, so the
                        // user sees the error and after it the removal prompt.
                        view = m_op.m_item.resolveToView(context);
                    }
                    catch (System.Exception t)
                    {
                        var t1 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(t);
                        m_progress.showError(t1);
                        view = null;
                    }
                    if (view == null)
                    {
                        var display = m_op.m_item.getDisplay();
                        var msg = Res.formatKey(ResIDs.REMOVE_RECENT_PROJECT, new object[] { display });
                        // The item is removed only when the user answers yes; the display text is
                        // logged either way.
                        if (m_progress.yesNoMessage(msg, false, 3))
                            m_desktop.removeRecentProject(m_op.m_item);
                        TormeLinLogger.getDefaultLogger().logMessage(m_op.getID() + " " + display);
                    }
                    else
                    {
                        // If the server does not have the license for the default components, display warning message
                        if (!SDKTypeUtils.hasLicenseForDefaultComponents(view.getServer()))
                        {
                            var message = Res.getString(ResIDs.UNLICENSED_SERVER);
                            // Answering no returns before client options are applied or the view
                            // is shown, so nothing is logged.
                            if (!m_progress.yesNoMessage(message, false, 3))
                            {
                                return ;
                            }
                        }
                        // Client options from the server are applied before the view is shown.
                        TormeLinClientOptions.fromStarFlowExtensions(view.getServer());
                        m_desktop.showView(view);
                        TormeLinLogger.getDefaultLogger().logMessage(m_op.getID() + " " + view.getProject().getDisplayName());
                    }
                }
                catch (System.Exception t)
                {
                    // Catches failures from the prompts, the removal, applying options, showing
                    // the view or logging.
                    var t1 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(t);
                    m_progress.showError(t1);
                }
            }
            
            public class RecentProjectLogOnContext:RecentProjectItem.RecentProjectContext
            {
                private RecentProjectOpenRunner m_runner;
                /// <summary>
                /// Logs on to the requested server with the operation context's authenticator and
                /// password chooser, tied to the progress parent, and reports errors through the
                /// progress handler.
                /// </summary>
                public virtual com.tormelin.Server getServer(ServerInfo info)
                {
                    var connections = ServerConnectionsModel.getDefault();
                    var numCons = connections.numConnections(info, false);
                    var context = new LogOnContext();
                    context.setServerInfo(info);
                    context.setAuthenticator(m_runner.m_op.m_context.getPasswordAuthenticator(m_runner.m_progress.getParent()));
                    context.setPasswordChooser(m_runner.m_op.m_context.getPasswordChooser(m_runner.m_progress.getParent()));
                    // The log-on dialog is forced to show when numConnections reports more than
                    // one connection for this server info.
                    context.setAlwaysShow((numCons > 1)?true:false);
                    context.setErrorHandler(m_runner.m_progress.getHandler());
                    return connections.logOn(context);
                }
                
                public RecentProjectLogOnContext(RecentProjectOpenRunner runner)
                {
                    m_runner = runner;
                }
            }
            
            public RecentProjectOpenRunner(ProjectRecentProjectOp op, ProjectOpen progress, TormeLinDesktop desktop)
            {
                m_op = op;
                m_progress = progress;
                m_desktop = desktop;
            }
        }
    }
}
