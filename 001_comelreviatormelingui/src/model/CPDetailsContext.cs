/*
 * Declares the contract for a component that shows detail tabs for change packages. An
 * implementation shows a panel chosen by a perspective string, reports the panel now shown and
 * lists all its panels. Each DetailsPanel is bound to one change package and its properties, and
 * gives its title, icon, action, tool items and item viewers. A panel that also implements
 * MultiChangePackageSupport can take several packages at once.
 */
using com.tormelin;
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui.model
{
    public abstract class CPDetailsContext
    {
        public const string CHANGES = "Changes";
        public const string CHANGED_ITEMS = "Changed Items";
        public const string REPLAYS = "Replays";

        /// <summary>
        /// The result reports whether a panel was shown for the given perspective; what each result
        /// means is left to the implementation.
        /// </summary>
        public abstract bool showDetails( string perspective );
        public abstract DetailsPanel getShownDetails();
        public abstract DetailsPanel[] getDetailsPanels();

        /**
         * Interface indicates a details tab page from Change Package Components.
         */
        public interface DetailsPanel : FocusContainer
        {
            string getID();
            string getTitle();
            IconInfo getToolbarIcon();
            ActionInfo getActionInfo();
            /// <summary>
            /// props are the properties for the panel to use, and refresh asks it to reload even
            /// when the package is the same.
            /// </summary>
            void setChangePackage( ChangePackage item, Property[] props, bool refresh);
            ChangePackage getChangePackage();
            ToolItems getToolItems();
            void onComponentSetCurrent();
            string canFrameClose();
            void saveUserSettings();
            ItemViewer getCurrentItemViewer();
            ItemViewer[] getAllItemViewers();
        }

        /*
         * An interface to indicate that multi-changepackage processing
         * is supported.
         */
        public interface MultiChangePackageSupport
        {
            void setChangePackages( ChangePackage[] items );
        }
    }
}
