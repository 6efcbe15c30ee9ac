/*
 * Builds Windows Forms menus by keeping a current target menu and a stack of its parent menus. A
 * build starts with startContextMenu, startMainMenu, configureMainMenu or configureMenu, each of
 * which sets the target and replaces the stack. startSubMenu and startSubMenuAt push the target
 * and descend into a new item, and endSubMenu pops back to the parent. Item calls add
 * operation-backed items to the target and share one context and error handler, and add calls made
 * while no target is set are ignored. Plugin items come from ToolManager and are filtered by the
 * kind of context, and the recent projects submenu is kept for later lookup.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.util;

using Shortcut = com.elrevia.tormelin.gui.model.action.Shortcut;

namespace com.elrevia.tormelin.gui
{
    public class DotNetMenuBuilder : com.elrevia.tormelin.gui.model.action.MenuBuilder
    {
        /// <summary>
        /// Target of every add, insert, remove and clear call. Null means those calls do nothing
        /// until a start or configure call sets it again.
        /// </summary>
        private Menu m_current = null;

        /// <summary>
        /// Parent menus of the target, innermost on top. It is recreated on each start or configure
        /// call, so nesting left over from an earlier build is discarded.
        /// </summary>
        private java.util.Stack m_stack = null;

        /// <summary>
        /// Passed into every operation item when it is created, so setContext affects only items
        /// added after the call.
        /// </summary>
        private Object m_context = null;

        private com.elrevia.tormelin.gui.model.ErrorHandler m_handler = null;

        /// <summary>
        /// Set by startContextMenu. While it is true, check items are created without a shortcut.
        /// </summary>
        private bool m_isContextMenu = false;

        private MenuItem m_recentProjectsMenu = null;

        public DotNetMenuBuilder(Object context, com.elrevia.tormelin.gui.model.ErrorHandler h) : base()
        {
            m_context = context;
            m_handler = h;
        }

        public virtual void setContext(Object context)
        {
            m_context = context;
        }

        /// <summary>
        /// Call this before adding items. The returned menu is the root that later adds fill.
        /// </summary>
        public virtual ContextMenu startContextMenu()
        {
            ContextMenu context = new ContextMenu();
            m_current = context;
            m_stack = new java.util.Stack();
            m_isContextMenu = true;
            return context;
        }

        public virtual MainMenu startMainMenu()
        {
            MainMenu menu = new MainMenu();

            m_current = menu;
            m_stack = new java.util.Stack();

            return menu;
        }

        public virtual void configureMainMenu(MainMenu menu)
        {
            m_current = menu;
            m_stack = new java.util.Stack();
        }

        public virtual void configureMenu(MenuItem menu)
        {
            m_current = menu;
            m_stack = new java.util.Stack();
        }

        /// <summary>
        /// With a main menu as target, adding "File" pushes the main menu, appends the new item and
        /// makes it the target, and a matching endSubMenu returns to the main menu. With no target,
        /// the new item becomes the root of a fresh stack and is not attached to any menu.
        /// </summary>
        public virtual void startSubMenu(com.elrevia.tormelin.gui.model.action.ActionInfo info)
        {
            MenuItem item = new MenuItem();
            item.Text = info.getText();
            if (m_current != null)
            {
                m_stack.push(m_current);
                m_current.MenuItems.Add((MenuItem)item);
                m_current = item;
            }
            else
            {
                m_stack = new java.util.Stack();
                m_current = item;
            }
        }

        /// <summary>
        /// Works like startSubMenu, but the new item is placed at a position through insert rather
        /// than appended.
        /// </summary>
        public virtual void startSubMenuAt(com.elrevia.tormelin.gui.model.action.ActionInfo info, int index)
        {
            MenuItem item = new MenuItem();
            item.Text = info.getText();

            if (m_current != null)
            {
                m_stack.push(m_current);
                this.insert(item, index);
                m_current = item;
            }
            else
            {
                m_stack = new java.util.Stack();
                m_current = item;
            }



        }

        /// <summary>
        /// Insertion is done by copying the existing items into a vector, inserting there, then
        /// clearing and re-adding them all. For items a, b, c and index 1 the order becomes a, new,
        /// b, c, and an index equal to Count appends. Indexes outside 0 to Count leave the menu
        /// unchanged.
        /// </summary>
        private void insert(MenuItem item, int index)
        {
            // capture current items
            if (m_current != null)
                if (index >= 0 && index <= m_current.MenuItems.Count)
                {
                    java.util.Vector list = new java.util.Vector();
                    IEnumerator e = m_current.MenuItems.GetEnumerator();
                    while (e.MoveNext())
                        list.addElement(e.Current);

                    // insert item into list
                    list.insertElementAt(item, index);

                    // rebuild menu
                    m_current.MenuItems.Clear();
                    for (int i = 0; i < list.size(); i++)
                    {
                        m_current.MenuItems.Add((MenuItem)list.elementAt(i));
                    }
                }
        }

        /// <summary>
        /// Pops to the parent menu. At top level the stack is empty, so the target becomes null and
        /// later adds are ignored until a start or configure call.
        /// </summary>
        public virtual void endSubMenu()
        {
            if (m_stack.empty())
                m_current = null;
            else
                m_current = (Menu)m_stack.pop();
        }

        public virtual void addSeparator()
        {
            // WinForms draws an item whose text is "-" as a separator line.
            if (m_current != null)
                m_current.MenuItems.Add(new MenuItem("-"));
        }

        public virtual void addMenuItem(com.elrevia.tormelin.gui.model.action.ActionInfo name, Operation op, Shortcut shortcut)
        {
            if (m_current != null)
            {
                MenuItem opMenuItem;
                opMenuItem = new OpMenuItem(name, shortcut, (Operation)op, m_context, m_handler);

                m_current.MenuItems.Add(opMenuItem);
            }
        }

        public virtual void addCheckMenuItem(com.elrevia.tormelin.gui.model.action.ActionInfo name, ToggleOperation op, Shortcut shortcut)
        {
            if (m_current != null)
            {
                // In a context menu the toggle item is created with a null shortcut instead of the
                // given one.
                MenuItem opMenuItem = new ToggleOpMenuItem(name, m_isContextMenu ? null : shortcut, (ToggleOperation)op, m_context, m_handler);

                m_current.MenuItems.Add(opMenuItem);
            }
        }

        /// <summary>
        /// Item plugins are added only when the context is an ItemContainer.
        /// </summary>
        public virtual void addCustomMenus()
        {
            this.addPlugins("ItemPluginType");
        }

        /// <summary>
        /// Desktop plugins are added only when the context is a TormeLinDesktop.
        /// </summary>
        public virtual void addToolExtensions()
        {
            this.addPlugins("DesktopPluginType");
        }

        /// <summary>
        /// A null type falls back to desktop plugins. Plugins are added only when the context
        /// matches the type: a TormeLinDesktop for desktop plugins or an ItemContainer for item
        /// plugins.
        /// </summary>
        private void addPlugins(String type)
        {

            // A null type is treated as "DesktopPluginType".
            if (type == null) type = "DesktopPluginType";

            // get the plugins
            if (m_current != null)
                if ((String.Equals(type, "DesktopPluginType") && (m_context is TormeLinDesktop)) || (String.Equals(type, "ItemPluginType") && (m_context is com.elrevia.tormelin.gui.model.ItemContainer)))
                {
                    Plugin[] plugins = ToolManager.getPlugins();
                    if (plugins.Length > 0)
                    {
                        // One separator is added before the first matching plugin. If no plugin
                        // matches, none is added.
                        bool first = true;
                        for (int i = 0; i < plugins.Length; i++)
                        {
                            com.elrevia.tormelin.gui.model.action.ActionInfo ActionInfo = (com.elrevia.tormelin.gui.model.action.ActionInfo)plugins[i].getValue("ActionInfoKey");
                            Shortcut shortcut = (Shortcut)plugins[i].getValue("ShortcutKey");
                            System.String typeKey = (System.String)plugins[i].getValue("PluginTypeKey");
                            // Plugins without an ActionInfo are skipped. A plugin with no type key
                            // matches both item and desktop menus.
                            if (ActionInfo != null)
                                if (typeKey == null || String.Equals(typeKey, type))
                                {
                                    if (first)
                                    {
                                        this.addSeparator();
                                        first = false;
                                    }
                                    // add plugin
                                    this.addMenuItem(ActionInfo, (Operation)plugins[i], shortcut);
                                }
                        }
                    }
                }
        }

        /// <summary>
        /// An index outside 0 to Count - 1 is ignored and does not throw.
        /// </summary>
        public virtual void removeMenuItemAt(int index)
        {
            if (m_current != null && index >= 0 && index < m_current.MenuItems.Count)
                m_current.MenuItems.RemoveAt(index);
        }

        // remove all items of the current menu
        public virtual void clear()
        {
            if (m_current != null)
                m_current.MenuItems.Clear();
        }

        // convenience method to mark a menu as the recent projects menu
        public virtual void addRecentProjectsMenu(com.elrevia.tormelin.gui.model.action.ActionInfo info)
        {
            // startSubMenu leaves the new item as the target, so it is captured here. The caller
            // still has to call endSubMenu to return to the parent.
            startSubMenu(info);
            m_recentProjectsMenu = (MenuItem)(m_current);
        }

        /// <summary>
        /// Returns null until addRecentProjectsMenu has been called.
        /// </summary>
        public virtual MenuItem getRecentProjectsMenu()
        {
            return m_recentProjectsMenu;
        }
    }
}
