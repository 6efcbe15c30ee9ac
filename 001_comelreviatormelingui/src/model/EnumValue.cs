using System;

namespace com.elrevia.tormelin.gui.model
{
	/// <include file='doc/com/elrevia/tormelin/gui/model/EnumValue.xml' path='doc/class[@name="EnumValue"]/*' />
	public class EnumValue
	{
		/// <include file='doc/com/elrevia/tormelin/gui/model/EnumValue.xml' path='doc/member[@name="EnumValue.EnumValue"]/*' />
		public EnumValue(int code, String display)
		{
			// Holds a code paired with the text shown for it; no check is made on either.
			this.m_code = code;
			this.m_display = display;
		}
		
		/// <include file='doc/com/elrevia/tormelin/gui/model/EnumValue.xml' path='doc/member[@name="EnumValue.getCode"]/*' />
		public virtual int getCode()
		{
			return this.m_code;
		}
		
		/// <include file='doc/com/elrevia/tormelin/gui/model/EnumValue.xml' path='doc/member[@name="EnumValue.getDisplay"]/*' />
		public virtual String getDisplay()
		{
			return this.m_display;
		}
		
		// not documented with comment tags because documentation generator knows about 
		// javadoc in source code that overrides specific methods.
		public override String ToString()
		{
			// The display text serves as the string form, so list and combo controls show it
			// directly.
			return getDisplay();
		}

		private int m_code;
		private String m_display;
	}
}
