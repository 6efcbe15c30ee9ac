/*
 * Base for GUI operations. Subclasses supply an ID, an enablement check and the two-argument
 * performAction, and the three-argument performAction wraps that call with the logging context's
 * run, stop and log steps. Static helpers look up saved server connection entries from the default
 * server list file.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;

    public abstract class Operation : ItemsOperation
    {
        public const int SUCCESS = 0;
        public const int FAILED = 1;
        public const int SKIPPED = 2;
        /// <summary>
        /// Null until the three-argument performAction stores one. Subclass code such as
        /// OpenURLOp.resolveURL calls it, so those paths must be entered through that overload.
        /// </summary>
        public OperationLoggingContext m_context;

        public Operation()
        {
            this.m_context = null;
        }

        public static com.tormelin.ServerInfo findServerInfo(string address, int port, int protocol)
        {
            com.tormelin.ServerInfo[] serverInfoList = getServerInfoList();
            com.tormelin.ServerInfo info = null;
            if ((serverInfoList != null) && (serverInfoList.Length > 0))
            {
                for (int i = 0; i < serverInfoList.Length; i++)
                {
                    com.tormelin.ServerInfo info2 = serverInfoList[i];
                    // Picks the first entry whose host string equals address exactly and whose
                    // port and connection type both match. Returns null when no entry matches or
                    // the list could not be read.
                    if ((info2.getHost().Equals(address) && (info2.getPort() == port)) && (info2.getConnectionType() == protocol))
                    {
                        info = info2;
                        break;
                    }
                }
            }
            return info;
        }

        public static com.tormelin.ServerInfo[] getServerInfoList()
        {
            com.tormelin.ServerInfoCollection infos = null;
            try
            {
                java.io.File defaultFile = com.tormelin.ServerInfoCollection.getDefaultFile();
                infos = new com.tormelin.ServerInfoCollection(defaultFile);
            }
            catch (Exception)
            {
                // Any failure while loading the file yields null rather than an empty array.
                return null;
            }
            return (com.tormelin.ServerInfo[]) infos.toArray(new com.tormelin.ServerInfo[0]);
        }

        public abstract string getID();

        public abstract bool isEnabled(object source, ErrorHandler handler);

        public virtual ErrorHandler getValidHandler(OperationControl control, ErrorHandler defaultHandler)
        {
            // A hidden or absent control falls back to the default handler.
            if ((control != null) && control.isVisible())
            {
                return control.getErrorHandler();
            }
            return defaultHandler;
        }

        public virtual bool keepFocus()
        {
            return false;
        }

        public virtual void performAction(object source, ErrorHandler handler, OperationLoggingContext context)
        {
            this.m_context = context;
            this.m_context.setErrorHandler(handler);
            this.m_context.runOperation();
            this.performAction(source, handler);
            this.m_context.stopOperation();
            // The log entry records the runtime class name and the display name looked up from the
            // operation ID.
            this.m_context.logOperation(this.GetType().FullName, OperationNames.getDisplayName(this.getID()));
        }

        public abstract void performAction(object source, ErrorHandler handler);
    }
}
