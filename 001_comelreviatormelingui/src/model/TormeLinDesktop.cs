/*
 * Main desktop contract: opens, activates and closes views, picks view components by perspective,
 * refreshes the active view and arranges windows. It also handles menus, recent projects, user
 * settings and checks on permission to create projects.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
    /** @\*promote\**/
    public interface TormeLinDesktop
    {
        /// <summary>
        /// Values passed to arrangeDesktop; CASCADE through ARRANGE_ICONS run from 0 to 3.
        /// </summary>
        public const int CASCADE = 0;
        public const int TILE_HORIZONTALLY = 1;
        public const int TILE_VERTICALLY = 2;
        public const int ARRANGE_ICONS = 3;

        void showView(View view);
        void navigate(ShortcutContainer container, bool editItems);
        void closeActiveView();
        void closeRelatedViews(View view);
        void setActiveView(View view);
        View getActiveView();
        /// <summary>
        /// One overload picks a component by perspective alone, and the other does so for a given
        /// view.
        /// </summary>
        ViewComponent selectViewComponent(String perspectiveID);
        ViewComponent selectViewComponent(View view, String perspectiveID);
        ViewComponent getActiveViewComponent();
        ViewComponent getViewComponent(View view);
        View[] getViews();
        void refreshActiveView(bool fullRefresh, bool collapse);
        /// <summary>
        /// Extends the two-flag overload with a scrollToItem flag.
        /// </summary>
        void refreshActiveView(bool fullRefresh, bool collapse, bool scrollToItem);
        void arrangeDesktop(int arrangement);
        int getItemToolLocation();
        String getItemToolID();
        void saveUserSettings();
        void removeRecentProject(Project project);
        void removeRecentProject(RecentProjectItem recentProject);
        void refreshMenuEnablement();
        void reconfigureMenus();
        bool hasNewProjectPermissionForServer(Server server);
    }
}
