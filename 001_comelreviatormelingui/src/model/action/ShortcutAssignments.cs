/*
 * Binds named commands to Shortcut instances by referring to the static fields of Shortcut, so
 * each constant is the very object Shortcut registered under its lowercased name. Reading any
 * field here first runs Shortcut's static initialisers, which fill its lookup table.
 */
namespace com.elrevia.tormelin.gui.model.action
{
	using System.Runtime.CompilerServices;

	public class ShortcutAssignments
    {
        /// <summary>
        /// Item list commands. ITEM_FIND, DIFF_FIND and EMBEDDED_FILE_ANNOTATION all refer to the
        /// one CtrlF instance, so comparing them gives true. The same holds for CtrlA, CtrlC,
        /// CtrlF12 and AltEnter, each of which is used by more than one constant below.
        /// </summary>
        public static readonly Shortcut ITEM_DELETE = Shortcut.ShiftDel;
        public static readonly Shortcut ITEM_FIND = Shortcut.CtrlF;
        public static readonly Shortcut ITEM_FIND_NEXT = Shortcut.F3;
        public static readonly Shortcut ITEM_FIND_PREV = Shortcut.ShiftF3;
        public static readonly Shortcut ITEM_FLAG = Shortcut.CtrlF1;
        public static readonly Shortcut ITEM_LOCK = Shortcut.CtrlF2;
        public static readonly Shortcut ITEM_SELECTALL = Shortcut.CtrlA;
        public static readonly Shortcut ITEM_CANCEL_LINK = Shortcut.CtrlF12;
        public static readonly Shortcut ITEM_REMOVE_FLAG = Shortcut.CtrlShiftF1;
        public static readonly Shortcut ITEM_PROPERTIES = Shortcut.AltEnter;
        /// <summary>
        /// Quick check-in and check-out use the consecutive digits 2 to 5 with Ctrl, the variants
        /// with unlock or lock taking the next digit up.
        /// </summary>
        public static readonly Shortcut FILE_QUICK_CHECKIN = Shortcut.Ctrl2;
        public static readonly Shortcut FILE_QUICK_CHECKIN_UNLOCK = Shortcut.Ctrl3;
        public static readonly Shortcut FILE_QUICK_CHECKOUT = Shortcut.Ctrl4;
        public static readonly Shortcut FILE_QUICK_CHECKOUT_LOCK = Shortcut.Ctrl5;
        public static readonly Shortcut PROJECT_NEW = Shortcut.CtrlN;
        public static readonly Shortcut PROJECT_OPEN = Shortcut.CtrlO;
        /// <summary>
        /// Refresh commands: F5 and F8 unmodified, with Ctrl added to F5 for the collapsing
        /// variant.
        /// </summary>
        public static readonly Shortcut REFRESH_COMPONENT = Shortcut.F5;
        public static readonly Shortcut REFRESH_COMPONENT_COLLAPSE = Shortcut.CtrlF5;
        public static readonly Shortcut REFRESH_FULL = Shortcut.F8;
        /// <summary>
        /// Difference view commands. Find next and the navigation between differences and between
        /// matches use Alt with F3 to F7.
        /// </summary>
        public static readonly Shortcut DIFF_COPY = Shortcut.CtrlC;
        public static readonly Shortcut DIFF_OPEN_FILES = Shortcut.AltEnter;
        public static readonly Shortcut DIFF_SELECTALL = Shortcut.CtrlA;
        public static readonly Shortcut DIFF_FIND = Shortcut.CtrlF;
        public static readonly Shortcut DIFF_FIND_NEXT = Shortcut.AltF3;
        public static readonly Shortcut DIFF_NEXT_DIFF = Shortcut.AltF4;
        public static readonly Shortcut DIFF_PREV_DIFF = Shortcut.AltF5;
        public static readonly Shortcut DIFF_NEXT_MATCH = Shortcut.AltF6;
        public static readonly Shortcut DIFF_PREV_MATCH = Shortcut.AltF7;
        /// <summary>
        /// Commands for the embedded file and property views, help and trace.
        /// </summary>
        public static readonly Shortcut EMBEDDED_FILE_ANNOTATION = Shortcut.CtrlF;
        public static readonly Shortcut EMBEDDED_FILE_COMPARE = Shortcut.CtrlM;
        public static readonly Shortcut HELP_TOPICS = Shortcut.F1;
        public static readonly Shortcut TRACE_COPY = Shortcut.CtrlC;
        public static readonly Shortcut TRACE_PASTE = Shortcut.CtrlV;
        public static readonly Shortcut EMBEDDED_PROPERTIES_COMPARE = Shortcut.CtrlF12;
        public static readonly Shortcut EMBEDDED_PROPERTIES_OK = Shortcut.CtrlShiftF12;
        public static readonly Shortcut EMBEDDED_PROPERTIES_SAVE = Shortcut.CtrlS;
        public static readonly Shortcut EMBEDDED_PROPERTIES_RESET = Shortcut.CtrlR;
        public static readonly Shortcut EMBEDDED_PROPERTIES_CLOSE = Shortcut.CtrlF4;
        public static readonly Shortcut EMBEDDED_PROPERTIES_CLOSE_ALL = Shortcut.CtrlW;

        public ShortcutAssignments() {
        }
    }
}
