/*
 * Defines a fixed set of shared dialog options, each holding a resource key. Asked for its action,
 * an option either looks up a whole action entry from resources or wraps the key's localized
 * string in a new ActionInfo whose second argument is null. Its text form is that action's display
 * text.
 */
using System;
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin;
namespace com.elrevia.tormelin.gui.model
{
	
	public class ErrorHandlerOption
	{
		
		private System.String m_key;
		/// <summary>
		/// Chooses which lookup getActionInfo uses; every predefined instance passes false through
		/// the one-argument constructor.
		/// </summary>
		private bool m_isActionInfo;
		
		public static readonly ErrorHandlerOption IGNORE_ALL = new ErrorHandlerOption(Res.IGNORE_ALL);
		public static readonly ErrorHandlerOption YES = new ErrorHandlerOption(Res.OPTION_DIALOG_YES_OPTION);
		public static readonly ErrorHandlerOption YES_ALL = new ErrorHandlerOption(Res.YES_ALL);
		public static readonly ErrorHandlerOption NO = new ErrorHandlerOption(Res.OPTION_DIALOG_NO_OPTION);
		public static readonly ErrorHandlerOption NO_ALL = new ErrorHandlerOption(Res.NO_ALL);
		public static readonly ErrorHandlerOption OK = new ErrorHandlerOption(Res.OK);
		public static readonly ErrorHandlerOption CANCEL = new ErrorHandlerOption(Res.CANCEL);
		public static readonly ErrorHandlerOption RECONNECT = new ErrorHandlerOption(Res.RECONNECT_BTN);
		
		private ErrorHandlerOption(System.String key):this(key, false)
		{
		}
		
		private ErrorHandlerOption(System.String key, bool actionInfo)
		{
			m_key = null;
			
			m_key = key;
			m_isActionInfo = actionInfo;
		}
		
		public virtual ActionInfo getActionInfo()
		{
			if (m_isActionInfo)
				return Res.getActionInfo(m_key);
			else
			{
				// The string is read from resources on every call rather than stored.
				System.String displayText = Res.getString(m_key);
				return new ActionInfo(displayText, null);
			}
		}
		
		public override System.String ToString()
		{
			return getActionInfo().getDisplayText();
		}
		
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			// The value this call returns is discarded; the copy handed back comes from
			// base.MemberwiseClone.
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
