// Stand-in for the server SDK: com.tormelin.Topic (+ Priority, Status, Type), a discussion item of
// the in-process server; responses are child topics pointing to their parent topic.
using System.Collections;
using com.tormelin.store;

namespace com.tormelin
{
	public partial class Topic : TreeItem
	{
		public sealed partial class Priority : EnumeratedValue, IEnumeratedValue
		{
			public static readonly Priority LOW = new Priority(1, "Low");
			public static readonly Priority NORMAL = new Priority(2, "Normal");
			public static readonly Priority HIGH = new Priority(3, "High");

			private Priority(int code, string name) : base(code, name)
			{
			}
		}

		public sealed partial class Status : EnumeratedValue, IEnumeratedValue
		{
			public static readonly Status ACTIVE = new Status(1, "Active");
			public static readonly Status INACTIVE = new Status(2, "Inactive");

			private Status(int code, string name) : base(code, name)
			{
			}

			public override bool isClosedState()
			{
				return getCode() == 2;
			}
		}

		public new partial class Type : Item.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		internal Topic(Server server, Record record) : base(server, record)
		{
		}

		internal Topic(com.tormelin.Type type, Folder parent, View view) : base(type, parent, view)
		{
			ProcessSchema.applyDefaults(this);
		}

		/// <summary>A new response to a topic, in the topic's folder, titled after it.</summary>
		public Topic(Topic parent) : this(parent.getType(), parent.getParentFolder(), parent.getView())
		{
			stage("ParentTopicID", parent.getObjectID());
			stage("Title", parent.getTitle());
		}

		internal override string parentProperty()
		{
			return "ParentTopicID";
		}

		internal override object computed(string name, out bool found)
		{
			if (name == "RecipientCount")
			{
				found = true;
				return EnumeratedProperty.codes(raw("RecipientIDs")).Length;
			}
			return base.computed(name, out found);
		}

		public virtual int getNumber()
		{
			return intValue("TopicNumber");
		}

		public virtual string getTitle()
		{
			return stringValue("Title") ?? "";
		}

		/// <summary>The object id of the topic this one responds to, -1 for a thread's first topic.</summary>
		public virtual int getParentTopic()
		{
			return getParentID();
		}

		public virtual User[] getRecipients()
		{
			ArrayList list = new ArrayList();
			foreach (int id in EnumeratedProperty.codes(raw("RecipientIDs")))
			{
				User u = m_server.findUser(id);
				if (u != null)
					list.Add(u);
			}
			return (User[]) list.ToArray(typeof(User));
		}

		public virtual void addRecipient(User user)
		{
			int[] ids = EnumeratedProperty.codes(raw("RecipientIDs"));
			stage("RecipientIDs", ViewMember.with(ids, user.getID(), true));
		}

		public override void update()
		{
			if (isNew())
				ProcessSchema.number(this, "TopicNumber", "Topic");
			base.update();
		}
	}
}
