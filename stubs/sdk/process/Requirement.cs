// Stand-in for the server SDK: com.tormelin.Requirement (+ Status, Type and its
// StreamStateProperty), a tree item of the in-process server.
using com.tormelin.store;

namespace com.tormelin
{
	public partial class Requirement : TreeItem
	{
		public sealed partial class Status : EnumeratedValue, IEnumeratedValue
		{
			internal static readonly Status SUBMITTED = new Status(0, "Submitted", false);
			internal static readonly Status PENDING = new Status(1, "Pending", false);
			internal static readonly Status ACCEPTED = new Status(2, "Accepted", false);
			internal static readonly Status DRAFT = new Status(3, "Draft", false);
			internal static readonly Status DEFERRED = new Status(4, "Deferred", true);
			internal static readonly Status REVIEW = new Status(5, "Review", false);
			public static readonly Status COMPLETE = new Status(6, "Complete", true);
			internal static readonly Status READY_FOR_CCB = new Status(7, "Ready for CCB", false);
			internal static readonly Status REJECTED = new Status(8, "Rejected", true);
			public static readonly Status APPROVED = new Status(9, "Approved", false);

			internal static readonly Status[] ALL = new Status[] { SUBMITTED, PENDING, ACCEPTED, DRAFT, DEFERRED, REVIEW, COMPLETE, READY_FOR_CCB, REJECTED, APPROVED };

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

		internal Requirement(Server server, Record record) : base(server, record)
		{
		}

		internal Requirement(com.tormelin.Type type, Folder parent, View view) : base(type, parent, view)
		{
			ProcessSchema.applyDefaults(this);
		}

		internal override string parentProperty()
		{
			return "ParentRequirementID";
		}

		internal override object computed(string name, out bool found)
		{
			if (name == "ResponsibleCount")
			{
				found = true;
				return EnumeratedProperty.codes(raw("ResponsibleIDs")).Length;
			}
			return base.computed(name, out found);
		}

		public virtual string getName()
		{
			return stringValue("Name") ?? "";
		}

		public virtual void setStatus(Status status)
		{
			stage("Status", status.getCode());
		}

		public override void update()
		{
			if (isNew())
				ProcessSchema.number(this, "RequirementNumber", "Requirement");
			base.update();
		}
	}
}
