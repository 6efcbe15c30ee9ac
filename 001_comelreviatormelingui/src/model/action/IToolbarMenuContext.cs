/*
 * Supplies a toolbar button's menu and its normal and rollover icons, and says whether a click at
 * x,y opens the menu.
 */
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui.model.action {
	/**@\*promote\**/
	public interface IToolbarMenuContext {
		void buildMenu(MenuBuilder builder);
		IconInfo getIcon();
		IconInfo getRolloverIcon();
		bool isMenuClick(int x, int y);
	}
}
