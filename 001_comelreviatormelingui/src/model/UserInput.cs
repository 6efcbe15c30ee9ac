/*
 * Turns common prompts into single calls on an ErrorHandler. Each helper passes a fixed set of
 * option buttons and fixed numeric arguments to handleMessage or handleError, then reduces the
 * chosen option to a bool or an option. Most helpers treat a null handler as a silent no, cancel
 * or OK.
 */
using System;

namespace com.elrevia.tormelin.gui.model
{
	
	public class UserInput
	{
		
		/// <summary>
		/// Unlike most helpers here, this one has no null check, so h must be non-null. The result
		/// is true only when OK is returned.
		/// </summary>
		public static bool okCancelWarn(ErrorHandler h, System.String msg)
		{
            Object obj = h.handleMessage(null, msg, new ErrorHandlerOption[]{ErrorHandlerOption.OK, ErrorHandlerOption.CANCEL}, 0, 1, 0);
			return (obj == ErrorHandlerOption.OK);
		}

		
		/// <summary>
		/// Differs from okCancelWarn only in its last numeric argument and in accepting any message
		/// object, such as a dialog component.
		/// </summary>
		public static bool okCancelQuestion(ErrorHandler h, System.Object msg)
		{
            Object obj = h.handleMessage(null, msg, new ErrorHandlerOption[]{ErrorHandlerOption.OK, ErrorHandlerOption.CANCEL}, 0, 1, 3);
			return (obj == ErrorHandlerOption.OK);
		}

		
		public static ErrorHandlerOption yesNoCancelWarn(ErrorHandler h, System.String msg)
		{
			return yesNoCancel(h, msg, 0);
		}
		
		
		/// <summary>
		/// A null handler answers CANCEL without showing anything.
		/// </summary>
		public static ErrorHandlerOption yesNoCancel(ErrorHandler h, System.String msg, int messageType)
		{
			if (h == null)
				return ErrorHandlerOption.CANCEL;
			Object obj = h.handleMessage(null, msg, new ErrorHandlerOption[]{ErrorHandlerOption.YES, ErrorHandlerOption.NO, ErrorHandlerOption.CANCEL}, 0, 2, messageType);
			return (ErrorHandlerOption) obj;
		}

		
		/// <summary>
		/// YES.Equals makes any other result, including null, count as no.
		/// </summary>
		public static bool yesNoMessage(ErrorHandler h, System.String msg, int messageType)
		{
			if (h == null)
				return false;
			Object obj = h.handleMessage(null, msg, new ErrorHandlerOption[]{ErrorHandlerOption.YES, ErrorHandlerOption.NO}, 0, 1, messageType);
			return ErrorHandlerOption.YES.Equals(obj);
		}

		
		public static bool yesNoWarn(ErrorHandler h, System.String msg)
		{
			return yesNoWarn(h, msg, null);
		}

		
		public static bool yesNoWarn(ErrorHandler h, System.String msg, System.String title)
		{
			if (h == null)
				return false;
			Object obj = h.handleMessage(title, msg, new ErrorHandlerOption[]{ErrorHandlerOption.YES, ErrorHandlerOption.NO}, 0, 1, 0);
			return ErrorHandlerOption.YES.Equals(obj);
		}

		
		/// <summary>
		/// True only when the user picks RECONNECT.
		/// </summary>
		public static bool cancelReconnect(ErrorHandler h, System.String msg, System.String title)
		{
			if (h == null)
				return false;
			Object obj = h.handleMessage(title, msg, new ErrorHandlerOption[]{ErrorHandlerOption.RECONNECT, ErrorHandlerOption.CANCEL}, 0, 1, 0);
			return ErrorHandlerOption.RECONNECT.Equals(obj);
		}

		
		/// <summary>
		/// The show helpers only display; a null handler drops the message.
		/// </summary>
		public static void  showError(ErrorHandler h, java.lang.Throwable t)
		{
			if (h != null)
				h.handleError(null, null, t, null, new ErrorHandlerOption[]{ErrorHandlerOption.OK}, 0, 0, 1);
		}
		
		
		public static void  showError(ErrorHandler h, System.String msg)
		{
			if (h != null)
				h.handleMessage(null, msg, new ErrorHandlerOption[]{ErrorHandlerOption.OK}, 0, 0, 1);
		}
		
		
		public static void  showWarning(ErrorHandler h, System.String msg)
		{
			if (h != null)
				h.handleMessage(null, msg, new ErrorHandlerOption[]{ErrorHandlerOption.OK}, 0, 0, 0);
		}
		
		
		public static void  showInformation(ErrorHandler h, System.String msg)
		{
			if (h != null)
				h.handleMessage(null, msg, new ErrorHandlerOption[]{ErrorHandlerOption.OK}, 0, 0, 2);
		}
		
		
		/// <summary>
		/// For the last error only OK is offered, and the method returns true. Otherwise true means
		/// the user chose OK to go on. A null handler gives false.
		/// </summary>
		public static bool continueError(ErrorHandler h, java.lang.Throwable err, bool isLast)
		{
			if (h != null)
			{
				if (isLast)
				{
					UserInput.showError(h, err);
					return true;
				}
                Object result = h.handleError(null, null, err, null, new ErrorHandlerOption[]{ErrorHandlerOption.OK, ErrorHandlerOption.CANCEL}, 0, 1, 1);
				return ErrorHandlerOption.OK.Equals(result);
			}
			return false;
		}
		
		
		/// <summary>
		/// Returns the raw choice so callers can tell IGNORE_ALL from OK and CANCEL. The last error
		/// and a null handler both yield OK.
		/// </summary>
		public static ErrorHandlerOption ignoreError(ErrorHandler h, java.lang.Throwable err, bool isLast)
		{
			if (h != null)
			{
				if (isLast)
				{
					UserInput.showError(h, err);
					return ErrorHandlerOption.OK;
				}
                ErrorHandlerOption result = (ErrorHandlerOption)h.handleError(null, null, err, null, new ErrorHandlerOption[]{ErrorHandlerOption.IGNORE_ALL, ErrorHandlerOption.OK, ErrorHandlerOption.CANCEL}, 1, 2, 1);
				return result;
			}
			return ErrorHandlerOption.OK;
		}
	}
}
