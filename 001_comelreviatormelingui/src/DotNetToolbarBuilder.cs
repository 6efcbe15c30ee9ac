/*
 * Fills a TormeLinToolbar with controls grouped under string identifiers. startToolbar or
 * configureToolbar sets the toolbar and empties the group table, and startSubBar opens a group.
 * Each add call then creates a control, records it in the open group's vector and puts it on the
 * toolbar, until endSubBar closes the group. Keeping controls per identifier lets removeSubBar
 * take a whole group off the toolbar later. Add calls made while no group is open are ignored.
 */
using System;
using System.Windows.Forms;

using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.util;
using com.elrevia.tormelin.gui.view;

using Shortcut = com.elrevia.tormelin.gui.model.action.Shortcut;

namespace com.elrevia.tormelin.gui
{
    public class DotNetToolbarBuilder : com.elrevia.tormelin.gui.model.action.ToolbarBuilder
    {
        private TormeLinToolbar m_toolbar = null;
        private Object m_context = null;
        private com.elrevia.tormelin.gui.model.ErrorHandler m_handler = null;
        /// <summary>
        /// Maps each group identifier to the vector of controls added under it, in the order they
        /// were added.
        /// </summary>
        private Hashtable m_toolbarIDs = null;
        /// <summary>
        /// Identifier of the open group. Null means no group is open and add calls do nothing.
        /// </summary>
        private String m_current = null;

        public DotNetToolbarBuilder(Object context, com.elrevia.tormelin.gui.model.ErrorHandler h)
            : base()
        {
            m_context = context;
            m_handler = h;
        }

        public virtual TormeLinToolbar startToolbar()
        {
            m_toolbar = new TormeLinToolbar();
            m_toolbarIDs = new Hashtable();
            m_current = null;
            return m_toolbar;
        }

        public virtual void configureToolbar(TormeLinToolbar toolbar)
        {
            m_toolbar = (TormeLinToolbar)toolbar;
            m_toolbarIDs = new Hashtable();
            m_current = null;
        }

        /// <summary>
        /// A group opens only when none is open and the identifier is unused. Calling
        /// startSubBar("edit") again after "edit" exists does not reopen it, so later adds are
        /// ignored or go to whichever group is open.
        /// </summary>
        public virtual void startSubBar(String identifier)
        {
            if (m_toolbar != null)
            {
                Object o = m_toolbarIDs.get(identifier);
                if (m_current == null && o == null)
                {
                    java.util.Vector v = new java.util.Vector();

                    m_toolbarIDs.put(identifier, v);
                    m_current = identifier;
                }
            }
        }

        /// <summary>
        /// Only closes the group. Its controls stay on the toolbar and in the table.
        /// </summary>
        public virtual void endSubBar()
        {
            m_current = null;
        }

        /// <summary>
        /// Takes each recorded Control off the toolbar and drops the group entry. If the removed
        /// group was open it is closed, so later adds are ignored until another startSubBar.
        /// </summary>
        public virtual void removeSubBar(String identifier)
        {
            if (m_toolbar == null || identifier == null)
                return;

            Object o = m_toolbarIDs.get(identifier);
            if (o != null)
            {
                java.util.Vector v = (java.util.Vector)o;
                for (int i = 0; i < v.size(); i++)
                {
                    Object item = v.elementAt(i);
                    if (item is Control)
                        m_toolbar.removeButton((Control)item);
                }
                m_toolbarIDs.remove(identifier);
                if (String.Equals(identifier, m_current))
                    m_current = null;
            }
        }

        /// <summary>
        /// Returns false before a toolbar has been started or configured, and for a null
        /// identifier.
        /// </summary>
        public virtual bool containsSubBar(String identifier)
        {

            if (m_toolbarIDs != null && identifier != null)
            {
                return m_toolbarIDs.get(identifier) != null;
            }

            return false;
        }

        /// <summary>
        /// Each add call repeats this lookup of the open group's vector so the control can be
        /// recorded for removeSubBar.
        /// </summary>
        public virtual void addButton(com.elrevia.tormelin.gui.model.action.ActionInfo name, Shortcut shortcut, IconInfo icon, Operation op)
        {
            if (m_current != null)
            {
                java.util.Vector v = (java.util.Vector)m_toolbarIDs.get(m_current);
                if (v != null)
                {
                    OpToolbarButton item = new OpToolbarButton(name, shortcut, icon, (Operation)op, m_context, m_handler);

                    v.addElement(item);
                    m_toolbar.addButton(item);
                }
            }
        }

        public virtual void addToggleButton(com.elrevia.tormelin.gui.model.action.ActionInfo name, Shortcut shortcut, IconInfo icon, ToggleOperation op)
        {
            if (m_current != null)
            {
                java.util.Vector v = (java.util.Vector)m_toolbarIDs.get(m_current);
                if (v != null)
                {
                    ToggleOpToolbarButton item = new ToggleOpToolbarButton(name, shortcut, icon, (ToggleOperation)op, m_context, m_handler);

                    v.addElement(item);
                    m_toolbar.addButton(item);
                }
            }
        }

        public virtual void addLinkToggleButton(com.elrevia.tormelin.gui.model.action.ActionInfo name, Shortcut shortcut, IconInfo icon, LinkCreateOp createOp, LinkCompleteOp completeOp)
        {
            if (m_current != null)
            {
                java.util.Vector v = (java.util.Vector)m_toolbarIDs.get(m_current);
                if (v != null)
                {
                    LinkOpToolbarButton item = new LinkOpToolbarButton(name, shortcut, icon, createOp, completeOp, m_context, m_handler);

                    v.addElement(item);
                    m_toolbar.addButton(item);
                }
            }
        }

        /// <summary>
        /// The chooser is taken from the context, so nothing is added unless the context is an
        /// ItemsPane.
        /// </summary>
        public virtual void addFilterChooser()
        {
            if (m_current != null)
            {
                java.util.Vector v = (java.util.Vector)m_toolbarIDs.get(m_current);
                if (v != null && m_context is ItemsPane)
                {

                    FilterChooser chooser = ((ItemsPane)(m_context)).getFilterChooser();

                    m_toolbar.addButton(chooser);
                    v.addElement(chooser);
                }
            }
        }

        /// <summary>
        /// The drop-down is filled before the button exists. A separate DotNetMenuBuilder with the
        /// same context and handler starts a context menu, menuContext fills it, and the finished
        /// ContextMenu is handed to the button.
        /// </summary>
        public virtual void addMenuButton(com.elrevia.tormelin.gui.model.action.ActionInfo name, Shortcut shortcut, Operation op, IToolbarMenuContext menuContext)
        {
            if (m_current != null)
            {
                java.util.Vector v = (java.util.Vector)m_toolbarIDs.get(m_current);
                if (v != null)
                {
                    DotNetMenuBuilder mbuilder = new DotNetMenuBuilder(m_context, m_handler);
                    ContextMenu cmi = mbuilder.startContextMenu();
                    menuContext.buildMenu(mbuilder);

                    OpMenuToolbarButton item = new OpMenuToolbarButton(name, shortcut, (Operation)op, m_context, m_handler, cmi, menuContext);

                    v.addElement(item);
                    m_toolbar.addButton(item);
                }
            }
        }

        public virtual void addSeparator()
        {
            if (m_current != null)
            {
                java.util.Vector v = (java.util.Vector)m_toolbarIDs.get(m_current);
                if (v != null)
                {
                    ToolbarSeparator sep = new ToolbarSeparator();

                    v.addElement(sep);
                    m_toolbar.addButton(sep);
                }
            }
        }

        /// <summary>
        /// Only Control instances are added. Any other object is silently ignored.
        /// </summary>
        public virtual void addCustomComponent(Object component)
        {
            if (m_current != null)
            {
                java.util.Vector v = (java.util.Vector)m_toolbarIDs.get(m_current);
                if (v != null)
                    if (component is Control)
                    {
                        m_toolbar.addButton((Control)component);
                        v.addElement(component);
                    }
            }
        }

        /// <summary>
        /// Only controls created after this call receive the new context.
        /// </summary>
        public virtual void setContext(Object context)
        {
            this.m_context = context;

        }

        public virtual void addSearchField(System.String identifier, Operation op, ViewPerspectiveContext cxt, System.String searchHintText)
        {
        }
    }
}
