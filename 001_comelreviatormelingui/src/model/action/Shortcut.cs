/*
 * Defines a fixed set of named keyboard shortcuts as static instances, plus a lookup from a name
 * to its instance. Each instance is built by the private string constructor, which lowercases the
 * name and registers the instance in the shared static table m_all, so the table fills while the
 * static fields are initialised. lookup lowercases its argument as well, which makes lookups
 * case-insensitive. getName and ToString both return the lowercased name rather than the spelling
 * used in the declaration.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using System.Runtime.CompilerServices;

	public class Shortcut
    {
        /// <summary>
        /// Registry shared by every instance, keyed by lowercased name. It is declared above all
        /// the shortcut fields, and C# runs static field initialisers in textual order, so the
        /// table exists before the first constructor calls put. Moved below the fields, it would
        /// still be null while they are built.
        /// </summary>
        private static com.elrevia.tormelin.gui.util.Hashtable
            m_all = new com.elrevia.tormelin.gui.util.Hashtable();
        /// <summary>
        /// Lowercased display and lookup name. The string constructor replaces this initial null.
        /// </summary>
        private String m_name = null;
        /// <summary>
        /// Alt with a digit. The string passed in becomes the key in m_all after lowercasing, so
        /// Alt0 is stored and found under alt+0.
        /// </summary>
        public static readonly Shortcut Alt0 = new Shortcut("Alt+0");
        public static readonly Shortcut Alt1 = new Shortcut("Alt+1");
        public static readonly Shortcut Alt2 = new Shortcut("Alt+2");
        public static readonly Shortcut Alt3 = new Shortcut("Alt+3");
        public static readonly Shortcut Alt4 = new Shortcut("Alt+4");
        public static readonly Shortcut Alt5 = new Shortcut("Alt+5");
        public static readonly Shortcut Alt6 = new Shortcut("Alt+6");
        public static readonly Shortcut Alt7 = new Shortcut("Alt+7");
        public static readonly Shortcut Alt8 = new Shortcut("Alt+8");
        public static readonly Shortcut Alt9 = new Shortcut("Alt+9");
        /// <summary>
        /// Alt with Backspace, Enter or a function key. F10 to F12 follow F1 in string order rather
        /// than numeric order.
        /// </summary>
        public static readonly Shortcut AltBksp = new Shortcut("Alt+Bksp");
        public static readonly Shortcut AltEnter = new Shortcut("Alt+Enter");
        public static readonly Shortcut AltF1 = new Shortcut("Alt+F1");
        public static readonly Shortcut AltF10 = new Shortcut("Alt+F10");
        public static readonly Shortcut AltF11 = new Shortcut("Alt+F11");
        public static readonly Shortcut AltF12 = new Shortcut("Alt+F12");
        public static readonly Shortcut AltF2 = new Shortcut("Alt+F2");
        public static readonly Shortcut AltF3 = new Shortcut("Alt+F3");
        public static readonly Shortcut AltF4 = new Shortcut("Alt+F4");
        public static readonly Shortcut AltF5 = new Shortcut("Alt+F5");
        public static readonly Shortcut AltF6 = new Shortcut("Alt+F6");
        public static readonly Shortcut AltF7 = new Shortcut("Alt+F7");
        public static readonly Shortcut AltF8 = new Shortcut("Alt+F8");
        public static readonly Shortcut AltF9 = new Shortcut("Alt+F9");
        /// <summary>
        /// Ctrl with a digit. ShortcutAssignments maps Ctrl2 to Ctrl5 to the quick check-in and
        /// check-out commands.
        /// </summary>
        public static readonly Shortcut Ctrl0 = new Shortcut("Ctrl+0");
        public static readonly Shortcut Ctrl1 = new Shortcut("Ctrl+1");
        public static readonly Shortcut Ctrl2 = new Shortcut("Ctrl+2");
        public static readonly Shortcut Ctrl3 = new Shortcut("Ctrl+3");
        public static readonly Shortcut Ctrl4 = new Shortcut("Ctrl+4");
        public static readonly Shortcut Ctrl5 = new Shortcut("Ctrl+5");
        public static readonly Shortcut Ctrl6 = new Shortcut("Ctrl+6");
        public static readonly Shortcut Ctrl7 = new Shortcut("Ctrl+7");
        public static readonly Shortcut Ctrl8 = new Shortcut("Ctrl+8");
        public static readonly Shortcut Ctrl9 = new Shortcut("Ctrl+9");
        /// <summary>
        /// Ctrl with a letter from A to Z. CtrlDel, the Ctrl function keys and the whole Ctrl+Shift
        /// block sit where their identifiers sort among these letters.
        /// </summary>
        public static readonly Shortcut CtrlA = new Shortcut("Ctrl+A");
        public static readonly Shortcut CtrlB = new Shortcut("Ctrl+B");
        public static readonly Shortcut CtrlC = new Shortcut("Ctrl+C");
        public static readonly Shortcut CtrlD = new Shortcut("Ctrl+D");
        /// <summary>
        /// Ctrl with an editing key; the name Ctrl+Del is stored as ctrl+del.
        /// </summary>
        public static readonly Shortcut CtrlDel = new Shortcut("Ctrl+Del");
        public static readonly Shortcut CtrlE = new Shortcut("Ctrl+E");
        public static readonly Shortcut CtrlF = new Shortcut("Ctrl+F");
        /// <summary>
        /// Ctrl with function keys F1 to F12, again with F10 to F12 listed after F1.
        /// </summary>
        public static readonly Shortcut CtrlF1 = new Shortcut("Ctrl+F1");
        public static readonly Shortcut CtrlF10 = new Shortcut("Ctrl+F10");
        public static readonly Shortcut CtrlF11 = new Shortcut("Ctrl+F11");
        public static readonly Shortcut CtrlF12 = new Shortcut("Ctrl+F12");
        public static readonly Shortcut CtrlF2 = new Shortcut("Ctrl+F2");
        public static readonly Shortcut CtrlF3 = new Shortcut("Ctrl+F3");
        public static readonly Shortcut CtrlF4 = new Shortcut("Ctrl+F4");
        public static readonly Shortcut CtrlF5 = new Shortcut("Ctrl+F5");
        public static readonly Shortcut CtrlF6 = new Shortcut("Ctrl+F6");
        public static readonly Shortcut CtrlF7 = new Shortcut("Ctrl+F7");
        public static readonly Shortcut CtrlF8 = new Shortcut("Ctrl+F8");
        public static readonly Shortcut CtrlF9 = new Shortcut("Ctrl+F9");
        public static readonly Shortcut CtrlG = new Shortcut("Ctrl+G");
        public static readonly Shortcut CtrlH = new Shortcut("Ctrl+H");
        public static readonly Shortcut CtrlI = new Shortcut("Ctrl+I");
        public static readonly Shortcut CtrlIns = new Shortcut("Ctrl+Ins");
        public static readonly Shortcut CtrlJ = new Shortcut("Ctrl+J");
        public static readonly Shortcut CtrlK = new Shortcut("Ctrl+K");
        public static readonly Shortcut CtrlL = new Shortcut("Ctrl+L");
        public static readonly Shortcut CtrlM = new Shortcut("Ctrl+M");
        public static readonly Shortcut CtrlN = new Shortcut("Ctrl+N");
        public static readonly Shortcut CtrlO = new Shortcut("Ctrl+O");
        public static readonly Shortcut CtrlP = new Shortcut("Ctrl+P");
        public static readonly Shortcut CtrlQ = new Shortcut("Ctrl+Q");
        public static readonly Shortcut CtrlR = new Shortcut("Ctrl+R");
        public static readonly Shortcut CtrlS = new Shortcut("Ctrl+S");
        /// <summary>
        /// Three-key combinations: Ctrl+Shift with a digit, a letter A to Z or a function key. The
        /// name keeps the modifiers in the order ctrl then shift, so a name written with the
        /// modifiers in another order is a different key in m_all.
        /// </summary>
        public static readonly Shortcut CtrlShift0 = new Shortcut("Ctrl+Shift+0");
        public static readonly Shortcut CtrlShift1 = new Shortcut("Ctrl+Shift+1");
        public static readonly Shortcut CtrlShift2 = new Shortcut("Ctrl+Shift+2");
        public static readonly Shortcut CtrlShift3 = new Shortcut("Ctrl+Shift+3");
        public static readonly Shortcut CtrlShift4 = new Shortcut("Ctrl+Shift+4");
        public static readonly Shortcut CtrlShift5 = new Shortcut("Ctrl+Shift+5");
        public static readonly Shortcut CtrlShift6 = new Shortcut("Ctrl+Shift+6");
        public static readonly Shortcut CtrlShift7 = new Shortcut("Ctrl+Shift+7");
        public static readonly Shortcut CtrlShift8 = new Shortcut("Ctrl+Shift+8");
        public static readonly Shortcut CtrlShift9 = new Shortcut("Ctrl+Shift+9");
        public static readonly Shortcut CtrlShiftA = new Shortcut("Ctrl+Shift+A");
        public static readonly Shortcut CtrlShiftB = new Shortcut("Ctrl+Shift+B");
        public static readonly Shortcut CtrlShiftC = new Shortcut("Ctrl+Shift+C");
        public static readonly Shortcut CtrlShiftD = new Shortcut("Ctrl+Shift+D");
        public static readonly Shortcut CtrlShiftE = new Shortcut("Ctrl+Shift+E");
        public static readonly Shortcut CtrlShiftF = new Shortcut("Ctrl+Shift+F");
        public static readonly Shortcut CtrlShiftF1 = new Shortcut("Ctrl+Shift+F1");
        public static readonly Shortcut CtrlShiftF10 = new Shortcut("Ctrl+Shift+F10");
        public static readonly Shortcut CtrlShiftF11 = new Shortcut("Ctrl+Shift+F11");
        public static readonly Shortcut CtrlShiftF12 = new Shortcut("Ctrl+Shift+F12");
        public static readonly Shortcut CtrlShiftF2 = new Shortcut("Ctrl+Shift+F2");
        public static readonly Shortcut CtrlShiftF3 = new Shortcut("Ctrl+Shift+F3");
        public static readonly Shortcut CtrlShiftF4 = new Shortcut("Ctrl+Shift+F4");
        public static readonly Shortcut CtrlShiftF5 = new Shortcut("Ctrl+Shift+F5");
        public static readonly Shortcut CtrlShiftF6 = new Shortcut("Ctrl+Shift+F6");
        public static readonly Shortcut CtrlShiftF7 = new Shortcut("Ctrl+Shift+F7");
        public static readonly Shortcut CtrlShiftF8 = new Shortcut("Ctrl+Shift+F8");
        public static readonly Shortcut CtrlShiftF9 = new Shortcut("Ctrl+Shift+F9");
        public static readonly Shortcut CtrlShiftG = new Shortcut("Ctrl+Shift+G");
        public static readonly Shortcut CtrlShiftH = new Shortcut("Ctrl+Shift+H");
        public static readonly Shortcut CtrlShiftI = new Shortcut("Ctrl+Shift+I");
        public static readonly Shortcut CtrlShiftJ = new Shortcut("Ctrl+Shift+J");
        public static readonly Shortcut CtrlShiftK = new Shortcut("Ctrl+Shift+K");
        public static readonly Shortcut CtrlShiftL = new Shortcut("Ctrl+Shift+L");
        public static readonly Shortcut CtrlShiftM = new Shortcut("Ctrl+Shift+M");
        public static readonly Shortcut CtrlShiftN = new Shortcut("Ctrl+Shift+N");
        public static readonly Shortcut CtrlShiftO = new Shortcut("Ctrl+Shift+O");
        public static readonly Shortcut CtrlShiftP = new Shortcut("Ctrl+Shift+P");
        public static readonly Shortcut CtrlShiftQ = new Shortcut("Ctrl+Shift+Q");
        public static readonly Shortcut CtrlShiftR = new Shortcut("Ctrl+Shift+R");
        public static readonly Shortcut CtrlShiftS = new Shortcut("Ctrl+Shift+S");
        public static readonly Shortcut CtrlShiftT = new Shortcut("Ctrl+Shift+T");
        public static readonly Shortcut CtrlShiftU = new Shortcut("Ctrl+Shift+U");
        public static readonly Shortcut CtrlShiftV = new Shortcut("Ctrl+Shift+V");
        public static readonly Shortcut CtrlShiftW = new Shortcut("Ctrl+Shift+W");
        public static readonly Shortcut CtrlShiftX = new Shortcut("Ctrl+Shift+X");
        public static readonly Shortcut CtrlShiftY = new Shortcut("Ctrl+Shift+Y");
        public static readonly Shortcut CtrlShiftZ = new Shortcut("Ctrl+Shift+Z");
        public static readonly Shortcut CtrlT = new Shortcut("Ctrl+T");
        public static readonly Shortcut CtrlU = new Shortcut("Ctrl+U");
        public static readonly Shortcut CtrlV = new Shortcut("Ctrl+V");
        public static readonly Shortcut CtrlW = new Shortcut("Ctrl+W");
        public static readonly Shortcut CtrlX = new Shortcut("Ctrl+X");
        public static readonly Shortcut CtrlY = new Shortcut("Ctrl+Y");
        public static readonly Shortcut CtrlZ = new Shortcut("Ctrl+Z");
        /// <summary>
        /// Keys without a modifier: Del, the function keys F1 to F12 and Ins.
        /// </summary>
        public static readonly Shortcut Del = new Shortcut("Del");
        public static readonly Shortcut F1 = new Shortcut("F1");
        public static readonly Shortcut F10 = new Shortcut("F10");
        public static readonly Shortcut F11 = new Shortcut("F11");
        public static readonly Shortcut F12 = new Shortcut("F12");
        public static readonly Shortcut F2 = new Shortcut("F2");
        public static readonly Shortcut F3 = new Shortcut("F3");
        public static readonly Shortcut F4 = new Shortcut("F4");
        public static readonly Shortcut F5 = new Shortcut("F5");
        public static readonly Shortcut F6 = new Shortcut("F6");
        public static readonly Shortcut F7 = new Shortcut("F7");
        public static readonly Shortcut F8 = new Shortcut("F8");
        public static readonly Shortcut F9 = new Shortcut("F9");
        public static readonly Shortcut Ins = new Shortcut("Ins");
        /// <summary>
        /// A shortcut named None. It is registered in m_all like any other, so lookup of none
        /// returns this instance.
        /// </summary>
        public static readonly Shortcut None = new Shortcut("None");
        /// <summary>
        /// Shift with Del, a function key or Ins.
        /// </summary>
        public static readonly Shortcut ShiftDel = new Shortcut("Shift+Del");
        public static readonly Shortcut ShiftF1 = new Shortcut("Shift+F1");
        public static readonly Shortcut ShiftF10 = new Shortcut("Shift+F10");
        public static readonly Shortcut ShiftF11 = new Shortcut("Shift+F11");
        public static readonly Shortcut ShiftF12 = new Shortcut("Shift+F12");
        public static readonly Shortcut ShiftF2 = new Shortcut("Shift+F2");
        public static readonly Shortcut ShiftF3 = new Shortcut("Shift+F3");
        public static readonly Shortcut ShiftF4 = new Shortcut("Shift+F4");
        public static readonly Shortcut ShiftF5 = new Shortcut("Shift+F5");
        public static readonly Shortcut ShiftF6 = new Shortcut("Shift+F6");
        public static readonly Shortcut ShiftF7 = new Shortcut("Shift+F7");
        public static readonly Shortcut ShiftF8 = new Shortcut("Shift+F8");
        public static readonly Shortcut ShiftF9 = new Shortcut("Shift+F9");
        public static readonly Shortcut ShiftIns = new Shortcut("Shift+Ins");
        /// <summary>
        /// Declared last, but registered the same way, under escape.
        /// </summary>
        public static readonly Shortcut Escape = new Shortcut("Escape");

        /// <summary>
        /// Leaves the name null and does not add the instance to m_all, so lookup never returns an
        /// instance built this way.
        /// </summary>
        private Shortcut() {
            m_name = null;
        }

        /// <summary>
        /// Lowercases the name with ToLower, which follows the current culture, stores the result
        /// and registers this instance in m_all under that key. A null name throws
        /// NullReferenceException before anything is registered.
        /// </summary>
        private Shortcut(String name) {
            m_name = null;
            String
                lcName = name.ToLower();
            m_name = lcName;
            m_all.put(lcName, this);
        }

        /// <summary>
        /// Lowercases the argument the same way the constructor does, so CTRL+SHIFT+A and
        /// Ctrl+Shift+A both reach CtrlShiftA, which is stored as ctrl+shift+a. A null name throws
        /// NullReferenceException.
        /// </summary>
        public static Shortcut lookup(String name) {
            return (Shortcut)m_all.get(name.ToLower());
        }

        /// <summary>
        /// Returns the lowercased form, for example alt+enter for AltEnter, not the mixed-case
        /// string written in the declaration.
        /// </summary>
        public virtual String getName() {
            return m_name;
        }

        /// <summary>
        /// The text form is the same lowercased name, so concatenation and formatting show ctrl+s
        /// rather than Ctrl+S.
        /// </summary>
        public override String ToString() {
            return getName();
        }
    }
}
