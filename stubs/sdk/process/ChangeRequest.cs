// Stand-in for the server SDK: com.tormelin.ChangeRequest (+ Status, Severity, ChangeRequestType,
// Type and its StreamStateProperty), a process item stored as an item of the in-process server.
using com.tormelin.store;

namespace com.tormelin
{
	public partial class ChangeRequest : Item
	{
		/// <summary>The workflow states of a change request; resolutions become verified, then closed.</summary>
		public sealed partial class Status : EnumeratedValue, IEnumeratedValue
		{
			public static readonly Status NEW = new Status(1, "New", false);
			public static readonly Status OPEN = new Status(2, "Open", false);
			public static readonly Status IN_PROGRESS = new Status(3, "In Progress", false);
			public static readonly Status FIXED = new Status(4, "Fixed", true);
			public static readonly Status DOCUMENTED = new Status(5, "Documented", true);
			public static readonly Status IS_DUPLICATE = new Status(6, "Is Duplicate", true);
			public static readonly Status AS_DESIGNED = new Status(7, "As Designed", true);
			public static readonly Status CANNOT_REPRODUCE = new Status(8, "Cannot Reproduce", true);
			public static readonly Status DEFERRED = new Status(9, "Deferred", true);
			public static readonly Status VERIFIED_FIXED = new Status(10, "Verified Fixed", true);
			public static readonly Status VERIFIED_DOCUMENTED = new Status(11, "Verified Documented", true);
			public static readonly Status VERIFIED_IS_DUPLICATE = new Status(12, "Verified Is Duplicate", true);
			public static readonly Status VERIFIED_AS_DESIGNED = new Status(13, "Verified As Designed", true);
			public static readonly Status VERIFIED_CANNOT_REPRODUCE = new Status(14, "Verified Cannot Reproduce", true);
			public static readonly Status VERIFIED_DEFERRED = new Status(15, "Verified Deferred", true);
			public static readonly Status CLOSED_FIXED = new Status(16, "Closed Fixed", true);
			public static readonly Status CLOSED_DOCUMENTED = new Status(17, "Closed Documented", true);
			public static readonly Status CLOSED_IS_DUPLICATE = new Status(18, "Closed Is Duplicate", true);
			public static readonly Status CLOSED_AS_DESIGNED = new Status(19, "Closed As Designed", true);
			public static readonly Status CLOSED_CANNOT_REPRODUCE = new Status(20, "Closed Cannot Reproduce", true);
			public static readonly Status CLOSED_DEFERRED = new Status(21, "Closed Deferred", true);

			internal static readonly Status[] ALL = new Status[] { NEW, OPEN, IN_PROGRESS, FIXED, DOCUMENTED, IS_DUPLICATE, AS_DESIGNED, CANNOT_REPRODUCE, DEFERRED, VERIFIED_FIXED, VERIFIED_DOCUMENTED, VERIFIED_IS_DUPLICATE, VERIFIED_AS_DESIGNED, VERIFIED_CANNOT_REPRODUCE, VERIFIED_DEFERRED, CLOSED_FIXED, CLOSED_DOCUMENTED, CLOSED_IS_DUPLICATE, CLOSED_AS_DESIGNED, CLOSED_CANNOT_REPRODUCE, CLOSED_DEFERRED };

			private readonly bool m_closed;

			private Status(int code, string name, bool closed) : base(code, name)
			{
				m_closed = closed;
			}

			public override bool isClosedState()
			{
				return m_closed;
			}
		}

		public sealed partial class Severity : EnumeratedValue, IEnumeratedValue
		{
			public static readonly Severity HIGH = new Severity(1, "High");
			public static readonly Severity MEDIUM = new Severity(2, "Medium");
			public static readonly Severity LOW = new Severity(3, "Low");

			private Severity(int code, string name) : base(code, name)
			{
			}
		}

		public sealed partial class ChangeRequestType : EnumeratedValue, IEnumeratedValue
		{
			public static readonly ChangeRequestType DEFECT = new ChangeRequestType(1, "Defect");
			public static readonly ChangeRequestType SUGGESTION = new ChangeRequestType(2, "Suggestion");

			private ChangeRequestType(int code, string name) : base(code, name)
			{
			}
		}

		public new partial class Type : Item.Type
		{
			/// <summary>Where the item stands between related views (shown, not edited).</summary>
			public partial class StreamStateProperty : EnumeratedProperty
			{
				internal StreamStateProperty(Server server, Record record) : base(server, record)
				{
				}
			}

			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		internal ChangeRequest(Server server, Record record) : base(server, record)
		{
		}

		internal ChangeRequest(com.tormelin.Type type, Folder parent, View view) : base(type, parent, view)
		{
			ProcessSchema.applyDefaults(this);
		}

		public virtual string getSynopsis()
		{
			return stringValue("Synopsis") ?? "";
		}

		public virtual void setStatus(Status status)
		{
			stage("Status", status.getCode());
		}

		public virtual void setResponsibility(User user)
		{
			stage("Responsibility", user == null ? (object) null : user.getID());
		}

		/// <summary>A new change request gets its number and who entered it when stored.</summary>
		public override void update()
		{
			if (isNew())
			{
				ProcessSchema.number(this, "ChangeNumber", "ChangeRequest");
				stage("EnteredBy", m_server.userID());
				stage("EnteredOn", System.DateTime.UtcNow);
			}
			else if (m_pending != null && m_pending.ContainsKey("Status") && isResolution(System.Convert.ToInt32(m_pending["Status"])) && !isResolution(intValue0("Status")))
				stage("AddressedBy", m_server.userID());
			base.update();
		}

		private int intValue0(string name)
		{
			object v;
			lock (Repository.sync)
				v = values()[name];
			return v == null ? 0 : System.Convert.ToInt32(v);
		}

		private static bool isResolution(int code)
		{
			return code >= Status.FIXED.getCode() && code <= Status.DEFERRED.getCode();
		}
	}
}
