/*
 * Builds menus step by step. startSubMenu opens a submenu, optionally at an index, and endSubMenu
 * closes it. Items, check items, separators, custom menus and tool extensions are added in
 * between.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action {
	/**@\*promote\**/
	public interface MenuBuilder {
		void startSubMenu(ActionInfo info);
		void startSubMenuAt(ActionInfo info, int index);
		void addSeparator();
		void addMenuItem(ActionInfo name, Operation op, Shortcut shortcut);
		void addCheckMenuItem(ActionInfo name, ToggleOperation op, Shortcut shortcut);
		void addCustomMenus();
		void addToolExtensions();
		void removeMenuItemAt(int index);
		void endSubMenu();
		void setContext(Object context);
		void clear();
		void addRecentProjectsMenu(ActionInfo info);
	}
}
