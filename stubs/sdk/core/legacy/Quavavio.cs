// Stands in for the server SDK's older wrapper layer com.quavavio.tormelin.*: thin wrappers around
// the com.tormelin objects (Item, Folder, Type, Server, View, Project, Label, PromotionState,
// ViewConfiguration), each with its static wrap and its unwrap.
using System.Collections;
using com.tormelin.store;

namespace com.quavavio.tormelin
{
	/// <summary>A typed resource read by property name.</summary>
	public partial class SimpleTypedResource
	{
		internal readonly global::com.tormelin.TypedResource m_resource;

		internal SimpleTypedResource(global::com.tormelin.TypedResource resource)
		{
			m_resource = resource;
		}

		private global::com.tormelin.Property property(string name)
		{
			global::com.tormelin.Type t = m_resource.getType();
			global::com.tormelin.Property p = t == null ? null : t.getProperties().find(name);
			if (p == null)
				throw new NoSuchPropertyException("No property named " + name + ".");
			return p;
		}

		/// <summary>The integer value of a property (flags read as 1 or 0; unset as 0).</summary>
		public virtual int getInt(string name)
		{
			global::com.tormelin.Property p = property(name);
			object raw = m_resource.raw(p.getName());
			return raw == null ? 0 : p.toInt(m_resource, raw);
		}

		public virtual string getString(string name)
		{
			return m_resource.getStringValue(property(name));
		}
	}

	public partial class NoSuchPropertyException : java.lang.RuntimeException
	{
		public NoSuchPropertyException(string message) : base(message)
		{
		}
	}

	/// <summary>A list of wrapped items.</summary>
	public interface Items
	{
		Item getAt(int index);
		int size();
	}

	public partial class Item : SimpleTypedResource
	{
		internal Item(global::com.tormelin.Item item) : base(item)
		{
		}

		public static Item wrap(global::com.tormelin.Item item)
		{
			if (item == null)
				return null;
			if (item is global::com.tormelin.Folder)
				return new Folder((global::com.tormelin.Folder) item);
			return new Item(item);
		}

		public virtual global::com.tormelin.Item unwrap()
		{
			return (global::com.tormelin.Item) m_resource;
		}

		public virtual int getItemID() { return unwrap().getItemID(); }
		public virtual int getViewVersion() { return unwrap().getViewVersion(); }
		public virtual Server getServer() { return Server.wrap(unwrap().getServer()); }
		public virtual Type getType() { return Type.wrap(unwrap().getType()); }
		public virtual View getView() { return View.wrap(unwrap().getView()); }

		public override bool Equals(object obj)
		{
			return obj is Item && ((Item) obj).m_resource.Equals(m_resource);
		}

		public override int GetHashCode()
		{
			return m_resource.GetHashCode();
		}
	}

	public partial class Folder : Item
	{
		internal Folder(global::com.tormelin.Folder folder) : base(folder)
		{
		}

		public static Folder wrap(global::com.tormelin.Folder folder)
		{
			return folder == null ? null : new Folder(folder);
		}

		public virtual string getName() { return ((global::com.tormelin.Folder) m_resource).getName(); }
		public virtual Folder getParentFolder() { return wrap(((global::com.tormelin.Folder) m_resource).getParentFolder()); }
	}

	public partial class Type
	{
		private readonly global::com.tormelin.Type m_type;

		private Type(global::com.tormelin.Type type)
		{
			m_type = type;
		}

		public static Type wrap(global::com.tormelin.Type type)
		{
			return type == null ? null : new Type(type);
		}

		public virtual global::com.tormelin.Type unwrap() { return m_type; }
	}

	public partial class Server
	{
		private readonly global::com.tormelin.Server m_server;

		private Server(global::com.tormelin.Server server)
		{
			m_server = server;
		}

		public static Server wrap(global::com.tormelin.Server server)
		{
			return server == null ? null : new Server(server);
		}

		public virtual global::com.tormelin.Server unwrap() { return m_server; }
		public virtual string getAddress() { return m_server.getAddress(); }
		public virtual int getPort() { return m_server.getPort(); }
	}

	public partial class Project : SimpleTypedResource
	{
		private Project(global::com.tormelin.Project project) : base(project)
		{
		}

		public static Project wrap(global::com.tormelin.Project project)
		{
			return project == null ? null : new Project(project);
		}

		public virtual string getName() { return ((global::com.tormelin.Project) m_resource).getName(); }
	}

	public partial class View
	{
		private readonly global::com.tormelin.View m_view;

		private View(global::com.tormelin.View view)
		{
			m_view = view;
		}

		public static View wrap(global::com.tormelin.View view)
		{
			return view == null ? null : new View(view);
		}

		public virtual global::com.tormelin.View unwrap() { return m_view; }
		public virtual string getName() { return m_view.getName(); }
		public virtual bool isReadOnly() { return m_view.isReadOnly(); }
		public virtual Project getProject() { return Project.wrap(m_view.getProject()); }
		public virtual ViewConfiguration getConfiguration() { return new ViewConfiguration(m_view.getConfiguration()); }

		/// <summary>The view's labels.</summary>
		public virtual Label[] getLabels()
		{
			ArrayList list = new ArrayList();
			foreach (Record r in m_view.getServer().repo().find(global::com.tormelin.Labels.LABEL, "View", m_view.getID()))
				if (!r.flag("Deleted"))
					list.Add(new Label(r.id, r.str("Name")));
			return (Label[]) list.ToArray(typeof(Label));
		}

		public virtual PromotionModel getPromotionModel()
		{
			return new PromotionModel(m_view);
		}
	}

	public partial class PromotionModel
	{
		private readonly global::com.tormelin.View m_view;

		internal PromotionModel(global::com.tormelin.View view)
		{
			m_view = view;
		}

		public virtual PromotionState[] getPromotionStates()
		{
			ArrayList list = new ArrayList();
			foreach (Record r in m_view.getServer().repo().find(global::com.tormelin.Labels.PROMOTION_STATE, "View", m_view.getID()))
				if (!r.flag("Deleted"))
					list.Add(new PromotionState(r.id, r.str("Name")));
			return (PromotionState[]) list.ToArray(typeof(PromotionState));
		}
	}

	public partial class Label
	{
		private readonly int m_id;
		private readonly string m_name;

		internal Label(int id, string name)
		{
			m_id = id;
			m_name = name;
		}

		public virtual int getID() { return m_id; }
		public virtual string getName() { return m_name; }
	}

	public partial class PromotionState
	{
		private readonly int m_id;
		private readonly string m_name;

		internal PromotionState(int id, string name)
		{
			m_id = id;
			m_name = name;
		}

		public virtual int getID() { return m_id; }
		public virtual string getName() { return m_name; }
	}

	public partial class ViewConfiguration
	{
		private readonly global::com.tormelin.ViewConfiguration m_config;

		internal ViewConfiguration(global::com.tormelin.ViewConfiguration config)
		{
			m_config = config;
		}

		public virtual bool isTip() { return m_config.isTip(); }
		public virtual bool isLabelBased() { return m_config.isLabelBased(); }
		public virtual bool isPromotionStateBased() { return m_config.isPromotionStateBased(); }
		public virtual bool isTimeBased() { return m_config.isTimeBased(); }
		public virtual int getLabelID() { return m_config.isLabelBased() ? m_config.m_id : -1; }
		public virtual int getPromotionStateID() { return m_config.isPromotionStateBased() ? m_config.m_id : -1; }
		public virtual DateTime getTime() { return m_config.isTimeBased() ? new DateTime(m_config.getTime()) : null; }
	}

	/// <summary>A wrapped point in time.</summary>
	public partial class DateTime
	{
		private readonly global::com.tormelin.util.DateTime m_time;

		internal DateTime(global::com.tormelin.util.DateTime time)
		{
			m_time = time;
		}

		public virtual global::com.tormelin.util.DateTime unwrap() { return m_time; }
	}
}

namespace com.quavavio.util
{
	public sealed partial class QuickSort
	{
		private QuickSort()
		{
		}

		public static void sortInts(int[] values)
		{
			System.Array.Sort(values);
		}
	}
}
