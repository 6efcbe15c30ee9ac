/*
 * Derives WinForms shortcut and key-stroke values for each public static Shortcut field, and
 * copies action text onto labels, buttons, check boxes and radio buttons. The static constructor
 * fills both lookup tables once, keyed by the Shortcut instance, and getShortcut and getKeyStroke
 * only read them afterwards. createTextBoxNote returns a borderless, read-only text box that the
 * caller still has to place.
 */
namespace com.elrevia.tormelin.gui
{
	
	using Hashtable = com.elrevia.tormelin.gui.util.Hashtable;
	using MessageFormat = java.text.MessageFormat;
	using ActionInfo = com.elrevia.tormelin.gui.model.action.ActionInfo;
	using Shortcut = com.elrevia.tormelin.gui.model.action.Shortcut;
	[com.ms.vjsharp.cor.JavaFlags(32)]
	public class ButtonFactory
	{
		private static Hashtable table;
		private static Hashtable strokeTable;
		
		private ButtonFactory()
		{
		}
		
		static ButtonFactory()
		{
			// Both tables map every Shortcut to its keys, read off its name ("ctrl+shift+f1");
			// a stroke the menu Shortcut enumeration has no member for (alt+enter, escape) maps to
			// None there.
			table = new Hashtable();
			strokeTable = new Hashtable();
			// Each public static field is cast to Shortcut, so a field of any other type would
			// throw and make type initialization fail.
			foreach (System.Reflection.FieldInfo f in typeof(Shortcut).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
			{
				Shortcut s = (Shortcut) f.GetValue(null);
				System.Windows.Forms.Keys keys = System.Windows.Forms.Keys.None;
				// Parts are OR-ed together, so "ctrl+shift+f1" gives Control|Shift|F1. A part that
				// starts with a digit uses only that first character ("5" gives D5). Any other
				// part goes through a case-insensitive Enum.Parse, which throws on a name that
				// Keys lacks.
				foreach (System.String part in s.getName().Split('+'))
					keys |= part == "ctrl" ? System.Windows.Forms.Keys.Control : part == "bksp" ? System.Windows.Forms.Keys.Back : part == "del" ? System.Windows.Forms.Keys.Delete : part == "ins" ? System.Windows.Forms.Keys.Insert
						: System.Char.IsDigit(part[0]) ? System.Windows.Forms.Keys.D0 + (part[0] - '0') : (System.Windows.Forms.Keys) System.Enum.Parse(typeof(System.Windows.Forms.Keys), part, true);
				// Control|Shift|F1 has the same value as Shortcut.CtrlShiftF1, so that member is
				// stored; a combination with no defined member stores None.
				table.put(s, System.Enum.IsDefined(typeof(System.Windows.Forms.Shortcut), (int) keys) ? (System.Windows.Forms.Shortcut) (int) keys : System.Windows.Forms.Shortcut.None);
				// The Keys masks split the value, so Control|Shift|F1 becomes the modifiers
				// Control|Shift and the key code F1.
				strokeTable.put(s, new KeyStroke(keys & System.Windows.Forms.Keys.Modifiers, keys & System.Windows.Forms.Keys.KeyCode));
			}
		}
		
		public static void  configureLabel(System.Windows.Forms.Label label, ActionInfo info, System.Object[] keys)
		{
			System.String str = null;
			// With null keys the text is used as is; otherwise MessageFormat fills its {0}, {1}
			// placeholders from the array. info must not be null here.
			if (keys == null)
				str = info.getText();
			else
				str = MessageFormat.format(info.getText(), keys);
			label.Text = str;
		}
		
		public static void  configureLabel(System.Windows.Forms.Label label, ActionInfo info)
		{
			// A null info leaves the existing text as it was; the button, check box and radio
			// button overloads behave the same way.
			if (info != null)
				label.Text = info.getText();
		}
		
		public static void  configureButton(System.Windows.Forms.Button label, ActionInfo info)
		{
			if (info != null)
				label.Text = info.getText();
		}
		
		public static void  configureButton(System.Windows.Forms.CheckBox label, ActionInfo info)
		{
			if (info != null)
				label.Text = info.getText();
		}
		public static void  configureRadioButton(System.Windows.Forms.RadioButton label, ActionInfo info)
		{
			if (info != null)
				label.Text = info.getText();
		}
		
		public static System.Windows.Forms.TextBox createTextBoxNote(System.Windows.Forms.Control control)
		{
			// Copying the control's background and dropping the border and tab stop make the box
			// read as static text.
			System.Windows.Forms.TextBox badBoy = new System.Windows.Forms.TextBox();
			
			badBoy.TabStop = false;
			
			badBoy.Multiline = true;
			badBoy.WordWrap = true;
			badBoy.BackColor = control.BackColor;
			badBoy.BorderStyle = System.Windows.Forms.BorderStyle.None;
			badBoy.ReadOnly = true;
			
			return badBoy;
		}
		
		public static System.Windows.Forms.Shortcut getShortcut(Shortcut s)
		{
			if (s != null)
				return (System.Windows.Forms.Shortcut) table.get(s);
			else
				return System.Windows.Forms.Shortcut.None;
		}
		
		public static KeyStroke getKeyStroke(Shortcut s)
		{
			if (s != null)
				return (KeyStroke) strokeTable.get(s);
			else
				return null;
		}
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
