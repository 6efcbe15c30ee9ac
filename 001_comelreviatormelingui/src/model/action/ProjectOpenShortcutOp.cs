/*
 * Opens a saved shortcut file and navigates the desktop to it, inside a ProjectOpen status run.
 * The file comes from setShortcutFile or, if none was set, from a file chooser. ShortcutOpenRunner
 * checks that the file is an existing regular file and opens the shortcut. It uses the supplied
 * ShortcutContext, or a log-on context that signs in to servers on demand. It then applies client
 * options from the shortcut view's server and navigates. The outcome is written back to the
 * operation, where getSucceeded reads it after the run.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using com.elrevia.tormelin.gui.model;
    using com.ms.vjsharp.cor;
    using com.tormelin;
    using TormeLinLogger = com.elrevia.tormelin.gui.model.TormeLinLogger;
    
    public class ProjectOpenShortcutOp : DesktopOperation
    {
        /// <summary>
        /// When left null, performDesktopAction asks the user for the file with a chooser.
        /// </summary>
        private java.io.File m_file;
        /// <summary>
        /// Optional; when null, the runner creates a ShortcutLogOnContext for this run.
        /// </summary>
        private ShortcutContext m_shortcutContext;
        /// <summary>
        /// Passed to the desktop's navigate call; true unless changed through setEditItems.
        /// </summary>
        private bool m_editItems;
        /// <summary>
        /// Written only by ShortcutOpenRunner; stays false unless a shortcut opened and navigate
        /// returned without throwing.
        /// </summary>
        private bool m_succeeded;
        
        public ProjectOpenShortcutOp()
        {
            m_file = null;
            m_shortcutContext = null;
            m_editItems = true;
            m_succeeded = false;
        }
        
        public virtual void  setShortcutFile(java.io.File file)
        {
            m_file = file;
        }
        
        public virtual void  setShortcutContext(ShortcutContext shortcutContext)
        {
            m_shortcutContext = shortcutContext;
        }
        
        public virtual void  setEditItems(bool editItems)
        {
            m_editItems = editItems;
        }
        
        public virtual bool getSucceeded()
        {
            return m_succeeded;
        }
        
        public override void  performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler)
        {
            // A null part makes the status detail the opening-server-connection text; 10 is passed
            // on as the status count.
            var progress = new ProjectOpen(desktop, handler, m_context, null, 10);
            // The chooser may return null, in which case the runner skips both blocks, shows no
            // message and leaves m_succeeded false.
            var file = (m_file == null) ? m_context.showOpenShortcutFileChooser(desktop) : m_file;
            progress.run(new ShortcutOpenRunner(this, file, progress, desktop));
        }
        
        public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler)
        {
            return true;
        }
        
        public override string getID()
        {
            return "tormelin.project.openshortcut";
        }
        
        /// <summary>
        /// Reads and writes the enclosing operation's fields through m_op, so m_succeeded reflects
        /// only the latest run.
        /// </summary>
        public class ShortcutOpenRunner:java.lang.Runnable
        {
            private ProjectOpenShortcutOp m_op;
            public readonly TormeLinDesktop m_desktop;
            public readonly java.io.File m_file;
            public readonly ProjectOpen m_progress;
            public virtual void run()
            {
                // Reset first so that a success from an earlier run is not reported again.
                m_op.m_succeeded = false;
                var file = m_file;
                var shortcutContext = m_op.m_shortcutContext;
                if (file != null)
                {
                    // Anything other than an existing regular file is reported and the file is
                    // dropped, which skips the open step below.
                    if (!file.isFile() || !file.exists() || file.isDirectory())
                    {
                        m_progress.showError(Res.formatKey(ResIDs.SHORTCUT_PARSE_BAD_FILE_ERROR_MSG, new object[]{file.getPath()}));
                        file = null;
                    }
                }
                if (file != null)
                {
                    if (shortcutContext == null)
                        shortcutContext = new ShortcutLogOnContext(this);
                    try
                    {
                        // A null shortcut leaves m_succeeded false and shows no message.
                        var shortcut = com.elrevia.tormelin.gui.model.Shortcut.openShortcut(file, shortcutContext);
                        if (shortcut != null)
                        {
                            com.tormelin.Server server;
                            server = null;
                            // The server is taken from the shortcut's view when there is one, and
                            // client options are applied only for a non-null server.
                            if (shortcut.getView() != null)
                                server = shortcut.getView().getServer();
                            if (server != null)
                                com.tormelin.TormeLinClientOptions.fromStarFlowExtensions(server);
                            m_desktop.navigate(shortcut, m_op.m_editItems);
                            // Success is recorded only after navigate returns, before logging the
                            // operation ID.
                            m_op.m_succeeded = true;
                            TormeLinLogger.getDefaultLogger().logMessage(m_op.getID());
                        }
                    }
                    catch (System.Exception t)
                    {
                        // Any exception is wrapped and shown through ProjectOpen, which uses the
                        // context's handler swap when a context exists.
                        var t1 = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(t);
                        m_progress.showError(t1);
                        m_op.m_succeeded = false;
                    }
                }
            }
            
            public class ShortcutLogOnContext:ShortcutContext
            {
                private ShortcutOpenRunner m_runner;
                /// <summary>
                /// Builds a LogOnContext for the requested server with the operation context's
                /// authenticator and password chooser, both tied to the progress parent, and logs
                /// on through the default connections model.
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
                
                public virtual MultipleOpenMgr getMultipleOpenMgr()
                {
                    // Gives no multiple-open manager and marks the shortcut as not a workspace
                    // shortcut.
                    return null;
                }
                
                public virtual bool isWorkspaceShortcut()
                {
                    return false;
                }
                
                public ShortcutLogOnContext(ShortcutOpenRunner runner)
                {
                    m_runner = runner;
                }
            }
            
            public ShortcutOpenRunner(ProjectOpenShortcutOp op, java.io.File file, ProjectOpen progress, TormeLinDesktop desktop)
            {
                m_op = op;
                m_file = file;
                m_progress = progress;
                m_desktop = desktop;
            }
        }
    }
}
