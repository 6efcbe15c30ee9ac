/*
 * Turns a thrown error into what an error dialog needs: a localized message, whether to offer a
 * bug report, whether to show anything at all, and the innermost cause. The constructor sets
 * defaults and then runs initInfo once. initInfo unwraps the error through getNestedException and
 * classifies the innermost exception; the getters only read the stored results. Server errors take
 * their text from getSDKWrappedMessage, which searches the original wrapping chain for fuller SDK
 * text.
 */
using System;

namespace com.elrevia.tormelin.gui.model
{
	/// <include file='doc/com/elrevia/tormelin/gui/model/ErrorHandlerInfo.xml' path='doc/class[@name="ErrorHandlerInfo"]/*' />
	public class ErrorHandlerInfo
	{
		#region Public Methods

		/// <include file='doc/com/elrevia/tormelin/gui/model/ErrorHandlerInfo.xml' path='doc/member[@name="ErrorHandlerInfo.ErrorHandlerInfo"]/*' />
		public ErrorHandlerInfo(java.lang.Throwable originalError) : base()
		{
			// These defaults stand in every initInfo branch that leaves a field untouched: empty
			// message, no bug report, error shown.
			m_message = EMPTY;
			m_showReport = false;
			m_displayError = true;
			m_underlyingError = null;
			m_originalError = null;

			m_originalError = originalError;
			initInfo(originalError);
		}

		/// <include file='doc/com/elrevia/tormelin/gui/model/ErrorHandlerInfo.xml' path='doc/member[@name="ErrorHandlerInfo.getErrorMessage"]/*' />
		public virtual String getErrorMessage()
		{
			return m_message;
		}

		/// <include file='doc/com/elrevia/tormelin/gui/model/ErrorHandlerInfo.xml' path='doc/member[@name="ErrorHandlerInfo.showBugReport"]/*' />
		public virtual bool showBugReport()
		{
			return m_showReport;
		}

		/// <include file='doc/com/elrevia/tormelin/gui/model/ErrorHandlerInfo.xml' path='doc/member[@name="ErrorHandlerInfo.displayError"]/*' />
		public virtual bool displayError()
		{
			return m_displayError;
		}

		/// <include file='doc/com/elrevia/tormelin/gui/model/ErrorHandlerInfo.xml' path='doc/member[@name="ErrorHandlerInfo.getUnderlyingError"]/*' />
		public virtual java.lang.Throwable getUnderlyingError()
		{
			return m_underlyingError;
		}

		#endregion

		#region Private Methods

		private void initInfo(java.lang.Throwable originalError)
		{
			// Classification uses the innermost cause. For example, an SDKRuntimeException
			// wrapping a CommandException whose IOException is a ConnectException is reported as a
			// connection failure.
			java.lang.Throwable t = getUnderlyingError(originalError);
			m_underlyingError = t;

			// Branch order matters because, in Java's class hierarchy, ConnectException and
			// NoRouteToHostException extend SocketException, and FileNotFoundException and
			// UnknownHostException extend IOException. The specific tests must therefore come
			// before the general ones.
			if (t is com.tormelin.exceptions.ServerException) 
			{
				com.tormelin.exceptions.ServerException se = (com.tormelin.exceptions.ServerException)t;
				m_message = getSDKWrappedMessage(originalError, se.getErrorMessage());
				// Only logged server errors change the report flag. A logged LogonException gets
				// no report; any other logged error has its message wrapped in the
				// internal-server-error text and offers a bug report. Unlogged ones keep the plain
				// message.
				if (se.isLogged())
				{
					if (t is com.tormelin.exceptions.LogonException)
						m_showReport = false;
					else
					{
						m_message = Res.formatKey(ResIDs.ERROR_HANDLER_INTERNAL_SERVER_ERROR, new Object[]{m_message});
						m_showReport = true;
					}
				}
			}
			else if (t is java.net.ConnectException)
			{
				m_message = Res.getString(ResIDs.ERROR_HANDLER_UNABLE_TO_CONNECT);
			}
			else if (t is java.net.NoRouteToHostException)
			{
				m_message = Res.formatKey(ResIDs.ERROR_HANDLER_NO_ROUTE_TO_HOST, new Object[]{ t.getLocalizedMessage() });
			}
			else if (t is java.net.UnknownHostException)
			{
				m_message = Res.formatKey(ResIDs.ERROR_HANDLER_UNKNOWN_HOST, new Object[]{ t.getLocalizedMessage() });
			}
			else if (t is java.net.SocketException)
			{
				m_message = Res.formatKey(ResIDs.ERROR_HANDLER_NETWORK_PROBLEM, new Object[]{ t.getLocalizedMessage() });
			}
			else if (t is java.io.FileNotFoundException)
			{
				m_message = Res.formatKey(ResIDs.ERROR_HANDLER_FILE_NOT_FOUND, new Object[]{ t.getLocalizedMessage() });
			}
			else if (t is java.io.IOException)
			{
				m_message = Res.formatKey(ResIDs.ERROR_HANDLER_IO_ERROR, new Object[]{ t.getLocalizedMessage() });
			}
			else if (t is com.elrevia.tormelin.gui.model.action.VetoOperationException) 
			{
				if (!((com.elrevia.tormelin.gui.model.action.VetoOperationException)t).displayError())
				{
					// A veto that asks not to be displayed leaves the message empty, clears the
					// display flag, and skips all further processing.
					m_displayError = false;
					return;
				}
				m_message = t.getLocalizedMessage();
			}
			else if (t is BasicClientException) 
			{
				m_message = t.getLocalizedMessage();
			}
			else 
			{
				// Any exception not matched above becomes an internal error with a bug report. The
				// exception is an SDKRuntimeException whose isInternalError returns false, which
				// shows its own message unchanged.
				bool internalError = true;
				String err = t.getLocalizedMessage();
				if (t is com.tormelin.exceptions.SDKRuntimeException) 
				{
					com.tormelin.exceptions.SDKRuntimeException re = (com.tormelin.exceptions.SDKRuntimeException) t;
					java.lang.Throwable ci = re.getException();
					if (ci != null) 
					{
						String ciErr = ci.getLocalizedMessage();
						if (ciErr != null) 
						{
							if (err == null)
								err = ciErr;
							else if (err.IndexOf(ciErr, StringComparison.Ordinal) == -1)
								err = err + " " + ciErr;
						}
					}
					internalError = re.isInternalError();
				}
				if (internalError) {
					m_message = Res.formatKey(ResIDs.ERROR_HANDLER_INTERNAL_ERROR, new object[]{ err });
					m_showReport = true;
				}
				else
					m_message = err;
			}
		}

		private java.lang.Throwable getUnderlyingError(java.lang.Throwable error)
		{
			java.lang.Throwable t;
			// Follows the chain until getNestedException yields null; an error with no recognized
			// wrapper is returned as is.
			while ((t = getNestedException(error)) != null)
				error = t;
			return error;
		}

		private String getSDKWrappedMessage(java.lang.Throwable error, String message)
		{
			// Walks from the outermost error inward and returns the first SDK message that ends
			// with the server message, keeping any context prefix. For example, wrapper text "Save
			// failed: Access denied" for server message "Access denied" is returned whole. With no
			// match, the server message is used.
			while (error != null) {
				if (error is com.tormelin.exceptions.SDKRuntimeException) 
				{
					String t = error.getLocalizedMessage();;
					// SDK exceptions without a message are skipped.
					if (t != null && message != null && t.EndsWith(message, StringComparison.Ordinal))
						return t;
				}
				error = getNestedException(error);
			}
			return message;
		}

		private java.lang.Throwable getNestedException(java.lang.Throwable t)
		{
			// Only SDKRuntimeException, CommandException (through its IOException) and
			// NestedException are unwrapped; any other type ends the chain.
			if (t is com.tormelin.exceptions.SDKRuntimeException)
				return ((com.tormelin.exceptions.SDKRuntimeException)t).getException();
			if (t is com.tormelin.exceptions.CommandException)
				return ((com.tormelin.exceptions.CommandException)t).getIOException();
			if (t is NestedException)
				return ((NestedException)t).getException();
			return null;
		}
		#endregion

		#region Private Fields

		private String m_message;
		private bool m_showReport;
		private bool m_displayError;
		private java.lang.Throwable m_underlyingError;
		private java.lang.Throwable m_originalError;
		#endregion

		#region CLASS FIELDS
		private const String EMPTY = ""; //NOI18N
		#endregion
	}
}
