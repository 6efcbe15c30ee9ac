// Stand-in for the server SDK: the agile and planning item types com.tormelin.Story, Sprint, Plan,
// Test, TestRun, WhiteBoard and Concept (each with its Type), items of the in-process server.
using System.Collections;
using com.tormelin.store;

namespace com.tormelin
{
	public partial class Story : Item
	{
		public new partial class Type : Item.Type
		{
			/// <summary>The releases (build labels) a story is aimed at.</summary>
			public partial class TargetReleasesProperty : ObjectArrayProperty
			{
				internal TargetReleasesProperty(Server server, Record record) : base(server, record)
				{
				}
			}

			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		internal Story(Server server, Record record) : base(server, record)
		{
		}

		internal Story(com.tormelin.Type type, Folder parent, View view) : base(type, parent, view)
		{
		}

		/// <summary>The tasks the story is linked to, as the story's view shows them.</summary>
		public virtual Task[] getTasks()
		{
			ArrayList list = new ArrayList();
			foreach (Link link in findLinks())
			{
				Link.Endpoint other = link.getParentEndpoint().getObjectID() == getObjectID() ? link.getChildEndpoint() : link.getParentEndpoint();
				Task task = other.resolve() as Task;
				if (task != null && !list.Contains(task))
					list.Add(task);
			}
			return (Task[]) list.ToArray(typeof(Task));
		}
	}

	public partial class Sprint : Item
	{
		public new partial class Type : Item.Type
		{
			/// <summary>The releases (build labels) a sprint is aimed at.</summary>
			public partial class TargetReleasesProperty : ObjectArrayProperty
			{
				internal TargetReleasesProperty(Server server, Record record) : base(server, record)
				{
				}
			}

			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		internal Sprint(Server server, Record record) : base(server, record)
		{
		}

		internal Sprint(com.tormelin.Type type, Folder parent, View view) : base(type, parent, view)
		{
		}
	}

	public partial class Plan : Item
	{
		public new partial class Type : Item.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		internal Plan(Server server, Record record) : base(server, record)
		{
		}

		internal Plan(com.tormelin.Type type, Folder parent, View view) : base(type, parent, view)
		{
		}
	}

	public partial class Test : Item
	{
		public new partial class Type : Item.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		internal Test(Server server, Record record) : base(server, record)
		{
		}

		internal Test(com.tormelin.Type type, Folder parent, View view) : base(type, parent, view)
		{
		}
	}

	public partial class TestRun : Item
	{
		public new partial class Type : Item.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		internal TestRun(Server server, Record record) : base(server, record)
		{
		}

		internal TestRun(com.tormelin.Type type, Folder parent, View view) : base(type, parent, view)
		{
		}
	}

	public partial class WhiteBoard : Item
	{
		public new partial class Type : Item.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		internal WhiteBoard(Server server, Record record) : base(server, record)
		{
		}

		internal WhiteBoard(com.tormelin.Type type, Folder parent, View view) : base(type, parent, view)
		{
		}
	}

	public partial class Concept : Item
	{
		public new partial class Type : Item.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		internal Concept(Server server, Record record) : base(server, record)
		{
		}

		internal Concept(com.tormelin.Type type, Folder parent, View view) : base(type, parent, view)
		{
		}
	}
}
