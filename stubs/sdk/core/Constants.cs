// Stands in for the server SDK: the constant classes of com.tormelin the client reads
// (ActionStatus, MessageType, DialogConstants, OperationState).
namespace com.tormelin
{
	/// <summary>The outcome of an action on one item.</summary>
	public sealed partial class ActionStatus
	{
		public const int SUCCESS = 0;
		public const int FAILED = 1;
		public const int SKIPPED = 2;
		public const int USER_CANCELLED_OPERATION = 3;

		private ActionStatus()
		{
		}
	}

	/// <summary>The kinds of message the client shows (as its message handler numbers them).</summary>
	public sealed partial class MessageType
	{
		public const int WARNING = 0;
		public const int ERROR = 1;
		public const int INFORMATION = 2;
		public const int QUESTION = 3;
		public const int INFO = 4;

		private MessageType()
		{
		}
	}

	public sealed partial class DialogConstants
	{
		/// <summary>A progress total that marks a dialog the user can't cancel.</summary>
		public const int NON_CANCELABLE = -1;

		private DialogConstants()
		{
		}
	}

	/// <summary>The states of a running operation.</summary>
	public sealed partial class OperationState
	{
		public const int NOT_STARTED = 0;
		public const int RUNNING = 1;
		public const int PAUSED = 2;
		public const int STOPPED = 3;

		private OperationState()
		{
		}
	}
}

namespace com.tormelin
{
	/// <summary>The names of server commands as ServerCommandEvent reports them.</summary>
	public sealed partial class CommandStrings
	{
		/// <summary>A server command handler: its name.</summary>
		public sealed partial class Handler
		{
			private readonly string m_name;

			internal Handler(string name)
			{
				m_name = name;
			}

			public string getName()
			{
				return m_name;
			}
		}

		internal const string SET_ITEM_LOCK = "DataService.SetItemLock";

		private CommandStrings()
		{
		}

		public static Handler getHandler(string name)
		{
			return new Handler(name);
		}
	}

	/// <summary>Converts custom-form layout units (1/96 inch) to pixels of the screen.</summary>
	public sealed partial class LayoutConversionUtility
	{
		private static LayoutConversionUtility s_util;

		private readonly float m_dpiX;
		private readonly float m_dpiY;

		private LayoutConversionUtility(float dpiX, float dpiY)
		{
			m_dpiX = dpiX;
			m_dpiY = dpiY;
		}

		public static LayoutConversionUtility getUtil()
		{
			if (s_util == null)
			{
				float x = 96, y = 96;
				try
				{
					using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(1, 1))
					using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(b))
					{
						x = g.DpiX;
						y = g.DpiY;
					}
				}
				catch (System.Exception)
				{
				}
				s_util = new LayoutConversionUtility(x, y);
			}
			return s_util;
		}

		public int toXPixels(int units)
		{
			return (int) System.Math.Round(units * m_dpiX / 96f);
		}

		public int toYPixels(int units)
		{
			return (int) System.Math.Round(units * m_dpiY / 96f);
		}
	}

	/// <summary>The message broker's event-handler profiles and settings.</summary>
	public partial class EventHandlerInfo
	{
		private readonly System.Collections.Hashtable m_profiles = new System.Collections.Hashtable();
		private readonly System.Collections.Hashtable m_properties = new System.Collections.Hashtable();

		internal EventHandlerInfo()
		{
		}

		public virtual string[] getProfileNames()
		{
			string[] names = new string[m_profiles.Count];
			m_profiles.Keys.CopyTo(names, 0);
			System.Array.Sort(names);
			return names;
		}

		public virtual EventHandlerProfile getProfile(string name)
		{
			return (EventHandlerProfile) m_profiles[name];
		}

		public virtual object getProperty(string name)
		{
			return m_properties[name];
		}
	}

	/// <summary>One message-broker profile: a name, a description and settings.</summary>
	public partial class EventHandlerProfile
	{
		private readonly string m_name;
		private readonly string m_description;
		private readonly System.Collections.Hashtable m_properties = new System.Collections.Hashtable();

		internal EventHandlerProfile(string name, string description)
		{
			m_name = name;
			m_description = description;
		}

		public virtual string getName() { return m_name; }
		public virtual string getDescription() { return m_description; }
		public virtual object getProperty(string name) { return m_properties[name]; }

		public virtual string[] getPropertyNames()
		{
			string[] names = new string[m_properties.Count];
			m_properties.Keys.CopyTo(names, 0);
			System.Array.Sort(names);
			return names;
		}
	}

	/// <summary>A view holding a project's deleted items.</summary>
	public partial class RecycleBin : View
	{
		internal RecycleBin(Server server, store.Record record) : base(server, record)
		{
		}
	}
}
