/*
 * Routes messages and yes/no questions for a project-opening run to the right error handler, and
 * starts that run under a status control. When an operation logging context is present, every
 * message call swaps the handler from getHandler into the context, shows the message through the
 * context, and then puts the context's earlier handler back. With no context, messages go straight
 * to getHandler's handler. getHandler uses the parent's handler when the parent is an
 * IStatusControl that has started, and otherwise uses the handler given to the constructor.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using com.elrevia.tormelin.gui.model;
    using com.ms.vjsharp.cor;
    using com.tormelin;
    using java.lang;
    
    public class ProjectOpen
    {
        /// <summary>
        /// Fallback handler that getHandler returns unless the parent is a started IStatusControl.
        /// </summary>
        public ErrorHandler m_handler;
        /// <summary>
        /// Holds the context's own handler from saveContextHandler until restoreHandler clears it
        /// back to null.
        /// </summary>
        public ErrorHandler m_contextHandler;
        private const string SPACE = " ";
        /// <summary>
        /// Wrapped in a one-element array because that array is passed as-is to
        /// DialogUtils.runStatusControlNow; getParent reads element 0.
        /// </summary>
        private object[] m_parent;
        private OperationLoggingContext m_context;
        private int m_count;
        private string m_part;
        
        public ProjectOpen(object parent, ErrorHandler handler, OperationLoggingContext context, string part, int count)
        {
            m_parent = new object[] { parent };
            m_handler = handler;
            m_context = context;
            // A null part falls back to the opening-server-connection resource text, which run
            // later shows as the status detail.
            m_part = (part == null) ? Res.getString(ResIDs.OPENING_SERVER_CONNECTION) : part;
            m_count = count;
        }
        
        public virtual object getParent()
        {
            return this.m_parent[0];
        }
        
        public virtual ErrorHandler getHandler()
        {
            ErrorHandler handler = this.m_handler;
            // A started status control's handler takes priority, so messages raised while it is
            // running go through it.
            if (this.getParent() is IStatusControl)
            {
                IStatusControl stat = (IStatusControl) this.getParent();
                if (stat.isStarted())
                    handler = stat.getErrorHandler();
            }
            return handler;
        }
        
        public virtual void  showError(string msg)
        {
            ProjectOpen _ = this;
            // A true result means the context's handler has been swapped, so restoreHandler must
            // follow before returning.
            if (_.saveContextHandler())
            {
                m_context.showError(msg);
                _.restoreHandler();
            }
            else
                UserInput.showError(getHandler(), msg);
        }
        
        public virtual void  showError(java.lang.Throwable t)
        {
            ProjectOpen _ = this;
            if (_.saveContextHandler())
            {
                m_context.showError(t);
                _.restoreHandler();
            }
            else
                UserInput.showError(getHandler(), t);
        }
        
        public virtual bool yesNoMessage(string msg, bool yesOnOK, int messageType)
        {
            ProjectOpen _ = this;
            bool ret;
            // see if we are in an op
            if (_.saveContextHandler())
            {
                ret = m_context.yesNoMessage(msg, false, 3);
                _.restoreHandler();
            }
            else
            {
                ErrorHandlerOption[] options = new ErrorHandlerOption[] { ErrorHandlerOption.YES, ErrorHandlerOption.NO };
                // The default button index is 0 (YES) when yesOnOK is set and 1 (NO) otherwise;
                // the result is true only when the handler returns YES.
                ret = ErrorHandlerOption.YES.Equals(getHandler().handleMessage(null, msg, options, (yesOnOK) ? 0:1, 1, messageType));
            }
            return ret;
        }
        
        private bool saveContextHandler()
        {
            if (m_context != null)
            {
                // The earlier handler is kept in a single field, so a second save before a restore
                // would overwrite it; calls must not nest.
                m_contextHandler = m_context.getErrorHandler();
                m_context.setErrorHandler(getHandler());
                return true;
            }
            return false;
        }
        
        private void  restoreHandler()
        {
            m_context.setErrorHandler(m_contextHandler);
            m_contextHandler = null;
        }
        
        public virtual void run(Runnable runner)
        {
            // The runner runs under a status control titled with the opening-project text, with
            // m_part and m_count passed from the constructor.
            DialogUtils.runStatusControlNow(m_parent, runner, Res.getString(ResIDs.OPENING_PROJECT), m_part, m_count, false);
        }
    }
}
