/*
 * Keeps one process-wide list of item operation listeners and passes each pre, pre-sub, post and
 * post-sub event to them in the order they were added. In the pre hooks, a listener can stop the
 * operation by throwing VetoOperationException, which is rethrown and skips the remaining
 * listeners. Any other listener exception is swallowed, so the next listener still runs.
 * getManager creates the manager lazily, and the listener list is created when the first listener
 * is added.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Threading;
    using java.util;

    public class OperationListenerManager
    {
        /// <summary>
        /// Created lazily and reached only through getManager.
        /// </summary>
        private static OperationListenerManager m_singleton;
        private static readonly object sync = new object();
        /// <summary>
        /// Null until the first add. Every dispatch method treats null as having no listeners.
        /// </summary>
        private Vector m_itemListeners;

        private OperationListenerManager()
        {
            this.m_itemListeners = null;
        }

        public virtual void addItemsOperationListener(ItemsOperationListener listen)
        {
            if (this.m_itemListeners == null)
            {
                this.m_itemListeners = new Vector();
            }
            // Duplicates are not filtered, so a listener added twice receives each event twice.
            this.m_itemListeners.addElement(listen);
        }

        public static OperationListenerManager getManager()
        {
            // Checked once without the lock and again inside it, so concurrent first calls still
            // create a single instance.
            if (m_singleton == null)
            {
                object sync = OperationListenerManager.sync;
                Monitor.Enter(sync);
                try
                {
                    if (m_singleton == null)
                    {
                        m_singleton = new OperationListenerManager();
                    }
                }
                finally
                {
                    Monitor.Exit(sync);
                }
            }
            return m_singleton;
        }

        public virtual void postHookItems(PostItemsOpEvent ev)
        {
            if (this.m_itemListeners != null)
            {
                for (int i = 0; i < this.m_itemListeners.size(); i++)
                {
                    ItemsOperationListener listener = (ItemsOperationListener) this.m_itemListeners.elementAt(i);
                    try
                    {
                        // Post hooks cannot veto. Every exception is discarded and the next
                        // listener still runs.
                        listener.postHook(ev);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        public virtual void postSubHookItems(PostItemsOpEvent ev)
        {
            if (this.m_itemListeners != null)
            {
                for (int i = 0; i < this.m_itemListeners.size(); i++)
                {
                    ItemsOperationListener listener = (ItemsOperationListener) this.m_itemListeners.elementAt(i);
                    try
                    {
                        listener.postSubHook(ev);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        public virtual void preHookItems(PreItemsOpEvent ev)
        {
            if (this.m_itemListeners != null)
            {
                for (int i = 0; i < this.m_itemListeners.size(); i++)
                {
                    ItemsOperationListener listener = (ItemsOperationListener) this.m_itemListeners.elementAt(i);
                    try
                    {
                        listener.preHook(ev);
                    }
                    catch (VetoOperationException)
                    {
                        // A veto reaches the caller, and the listeners after this one are not
                        // called.
                        throw;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        public virtual void preSubHookItems(PreItemsOpEvent ev)
        {
            if (this.m_itemListeners != null)
            {
                for (int i = 0; i < this.m_itemListeners.size(); i++)
                {
                    ItemsOperationListener listener = (ItemsOperationListener) this.m_itemListeners.elementAt(i);
                    try
                    {
                        listener.preSubHook(ev);
                    }
                    catch (VetoOperationException)
                    {
                        // As in preHookItems, only a veto stops dispatch and reaches the caller.
                        throw;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        public virtual void removeItemsOperationListener(ItemsOperationListener listen)
        {
            if (this.m_itemListeners != null)
            {
                // removeElement drops only the first matching entry, and removing a listener that
                // was never added does nothing.
                this.m_itemListeners.removeElement(listen);
            }
        }
    }
}
