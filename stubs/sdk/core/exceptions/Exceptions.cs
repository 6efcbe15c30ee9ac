// Stands in for the server SDK: the exceptions of com.tormelin.exceptions and com.tormelin the
// in-process server throws and the client catches.
using System.Collections;

namespace com.tormelin.exceptions
{
	/// <summary>Base of the SDK's unchecked exceptions; may wrap the exception that caused it.</summary>
	public partial class SDKRuntimeException : java.lang.RuntimeException
	{
		private readonly java.lang.Throwable m_exception;
		private readonly bool m_internal;

		public SDKRuntimeException(string message) : base(message)
		{
		}

		public SDKRuntimeException(string message, java.lang.Throwable cause, bool internalError) : base(message, cause)
		{
			m_exception = cause;
			m_internal = internalError;
		}

		public virtual java.lang.Throwable getException()
		{
			return m_exception;
		}

		/// <summary>True when the error is a fault of the SDK itself rather than of the request.</summary>
		public virtual bool isInternalError()
		{
			return m_internal;
		}
	}

	/// <summary>An error the server reports for a request: the server class that raised it, a
	/// code and a message.</summary>
	public partial class ServerException : SDKRuntimeException
	{
		/// <summary>The class name server errors of the command layer carry.</summary>
		public const string SERVER_CLASS = "CStServerException";
		/// <summary>Logon refused: unknown user or wrong password.</summary>
		public const int LOGON_REFUSED = 1001;
		/// <summary>The server is locked by an administrator.</summary>
		public const int SERVER_LOCKED = 1004;
		/// <summary>The request needs a logged-on session.</summary>
		public const int NOT_LOGGED_ON = 1005;
		/// <summary>The user lacks the access right the request needs.</summary>
		public const int ACCESS_DENIED = 1006;
		/// <summary>The object does not exist (any more).</summary>
		public const int NOT_FOUND = 1007;
		/// <summary>The request conflicts with the object's state (lock, name, ...).</summary>
		public const int CONFLICT = 1008;

		private readonly string m_className;
		private readonly int m_errorCode;
		private readonly string m_errorMessage;
		private readonly string m_errorSource;
		private readonly Hashtable m_aux = new Hashtable();
		private bool m_logged;

		public ServerException(string className, int errorCode, string errorMessage) : this(className, errorCode, errorMessage, "tormelin-server")
		{
		}

		public ServerException(string className, int errorCode, string errorMessage, string errorSource) : base(errorMessage)
		{
			m_className = className;
			m_errorCode = errorCode;
			m_errorMessage = errorMessage;
			m_errorSource = errorSource;
		}

		public virtual string getClassName()
		{
			return m_className;
		}

		public virtual int getErrorCode()
		{
			return m_errorCode;
		}

		public virtual string getErrorMessage()
		{
			return m_errorMessage;
		}

		public virtual string getErrorSource()
		{
			return m_errorSource;
		}

		/// <summary>True when the server has written the error into its own log.</summary>
		public virtual bool isLogged()
		{
			return m_logged;
		}

		public virtual string[] getAuxKeys()
		{
			string[] keys = new string[m_aux.Count];
			m_aux.Keys.CopyTo(keys, 0);
			System.Array.Sort(keys);
			return keys;
		}

		public virtual string getAuxData(string key)
		{
			return (string) m_aux[key];
		}
	}

	/// <summary>A logon the server refused.</summary>
	public partial class LogonException : ServerException
	{
		public LogonException(int errorCode, string errorMessage) : base(SERVER_CLASS, errorCode, errorMessage)
		{
		}
	}

	/// <summary>The user's password has expired and must be changed before logging on.</summary>
	public partial class PasswordExpiredException : LogonException
	{
		public PasswordExpiredException(string message) : base(1003, message)
		{
		}
	}

	/// <summary>A command could not be sent to or read from the server.</summary>
	public partial class CommandException : SDKRuntimeException
	{
		private readonly java.io.IOException m_io;

		public CommandException(string message, java.io.IOException io) : base(message, io, false)
		{
			m_io = io;
		}

		public virtual java.io.IOException getIOException()
		{
			return m_io;
		}
	}

	public partial class TypeNotFoundException : SDKRuntimeException
	{
		public TypeNotFoundException(string message) : base(message)
		{
		}
	}

	public partial class NoSuchPropertyException : SDKRuntimeException
	{
		public NoSuchPropertyException(string message) : base(message)
		{
		}
	}

	public partial class DuplicateServerListEntryException : SDKRuntimeException
	{
		public DuplicateServerListEntryException(string message) : base(message)
		{
		}
	}

	/// <summary>An error of the message-broker (MPX) transport.</summary>
	public partial class MPXException : SDKRuntimeException
	{
		public sealed partial class ErrorCode
		{
			public static readonly ErrorCode MULTICAST_NOT_SUPPORTED = new ErrorCode(1);
			public static readonly ErrorCode NOT_AVAILABLE = new ErrorCode(2);

			private readonly int m_id;

			private ErrorCode(int id)
			{
				m_id = id;
			}

			public int getID()
			{
				return m_id;
			}
		}

		private readonly ErrorCode m_code;

		public MPXException(ErrorCode code, string message) : base(message)
		{
			m_code = code;
		}

		public virtual ErrorCode getErrorCode()
		{
			return m_code;
		}
	}
}

namespace com.tormelin
{
	/// <summary>An error the client raises itself with a message for the user.</summary>
	public partial class BasicClientException : java.lang.RuntimeException
	{
		public BasicClientException(string message) : base(message)
		{
		}
	}

	/// <summary>Wraps an exception so it can travel where only unchecked ones may.</summary>
	public partial class NestedException : java.lang.RuntimeException
	{
		private readonly java.lang.Throwable m_exception;

		public NestedException(java.lang.Throwable e) : base(e == null ? null : e.getMessage(), e)
		{
			m_exception = e;
		}

		public NestedException(string message, java.lang.Throwable e) : base(message, e)
		{
			m_exception = e;
		}

		public virtual java.lang.Throwable getException()
		{
			return m_exception;
		}
	}

	/// <summary>The item of a link end can't be reached (not in the view any more).</summary>
	public partial class DisembodiedException : exceptions.SDKRuntimeException
	{
		public DisembodiedException(string message) : base(message)
		{
		}
	}

	public partial class ItemNotFoundException : exceptions.SDKRuntimeException
	{
		public ItemNotFoundException(string message) : base(message)
		{
		}
	}
}
