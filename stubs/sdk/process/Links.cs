// Stand-in for the server SDK: com.tormelin.Link (+ Endpoint), LinkCache and the link members of
// ViewMember. A link is a record of kind "link" between two items of one repository: its parent
// (source) and child (target) ends each name an item and are pinned to a revision or float.
using System.Collections;
using com.tormelin.store;
using com.tormelin.exceptions;

namespace com.tormelin
{
	public partial class Link : TypedResource
	{
		internal const string KIND = "link";

		/// <summary>One end of a link: an item, pinned to one of its revisions or floating.</summary>
		public partial class Endpoint
		{
			private readonly Link m_link;
			private readonly string m_end;

			internal Endpoint(Link link, string end)
			{
				m_link = link;
				m_end = end;
			}

			private object v(string name)
			{
				return m_link.raw(m_end + name);
			}

			private int n(string name)
			{
				object o = v(name);
				return o == null ? 0 : System.Convert.ToInt32(o);
			}

			private Server server()
			{
				return m_link.m_server;
			}

			/// <summary>The item id of the end's item.</summary>
			public virtual int getVMID()
			{
				return n("Member");
			}

			public virtual int getObjectID()
			{
				return n("Object");
			}

			public virtual int getViewID()
			{
				return n("View");
			}

			public virtual bool isPinned()
			{
				return n("Revision") > 0;
			}

			/// <summary>The pinned revision, or the item's current one when floating.</summary>
			public virtual int getRevisionNumber()
			{
				if (isPinned())
					return n("Revision");
				ViewMember m = getDisembodiedViewMember();
				return m == null ? 0 : m.getRevisionNumber();
			}

			public virtual util.DotNotation getDotNotation()
			{
				ViewMember m = getDisembodiedViewMember();
				if (m == null)
					return new util.DotNotation(null);
				if (isPinned())
				{
					ViewMember h = m.getFromHistory(n("Revision"));
					if (h != null)
						return h.getDotNotation();
				}
				return m.getDotNotation();
			}

			public virtual Item.Type getType()
			{
				return server().getTypes().find((string) v("Type")) as Item.Type;
			}

			/// <summary>The object id of the folder the end's item is in.</summary>
			public virtual int getFolderObjectID()
			{
				Item item = getDisembodiedViewMember() as Item;
				Folder f = item == null ? null : item.getParentFolder();
				return f == null ? -1 : f.getObjectID();
			}

			/// <summary>The end's item even when its view no longer shows it (null when gone).</summary>
			public virtual ViewMember getDisembodiedViewMember()
			{
				Record m = server().repo().get(getVMID(), ViewMember.KIND);
				return m == null ? null : (ViewMember) server().wrap(m);
			}

			/// <summary>The end's item as its view shows it (its pinned revision when pinned), or
			/// null when the view does not show it.</summary>
			public virtual ViewMember resolve()
			{
				ViewMember m = getDisembodiedViewMember();
				if (m == null || m.isDisembodied())
					return null;
				if (isPinned())
					return m.getFromHistory(n("Revision")) ?? m;
				return m;
			}

			internal void set(ViewMember item, bool pin)
			{
				m_link.stage(m_end + "Member", item.getID());
				m_link.stage(m_end + "Object", item.getObjectID());
				m_link.stage(m_end + "View", item.getView().getID());
				m_link.stage(m_end + "Type", item.getType().getName());
				m_link.stage(m_end + "Revision", pin ? item.getRevisionNumber() : 0);
			}

			internal void unpin()
			{
				m_link.stage(m_end + "Revision", 0);
			}
		}

		internal Link(Server server, Record record) : base(server, record)
		{
		}

		/// <summary>A new link from a parent (source) item to a child (target) item, both ends
		/// pinned to the revisions the items show (stored by update()).</summary>
		public Link(ViewMember parent, ViewMember child) : base(parent.getServer(), null)
		{
			new Endpoint(this, "Parent").set(parent, true);
			new Endpoint(this, "Child").set(child, true);
			Item item = parent as Item;
			Folder folder = item == null ? null : item.getParentFolder();
			stage("ParentFolder", folder == null ? 0 : folder.getID());
			stage("View", parent.getView().getID());
		}

		internal override string typeName()
		{
			return null;
		}

		public virtual Endpoint getParentEndpoint()
		{
			return new Endpoint(this, "Parent");
		}

		public virtual Endpoint getChildEndpoint()
		{
			return new Endpoint(this, "Child");
		}

		public virtual ViewMember getDisembodiedParent()
		{
			return getParentEndpoint().getDisembodiedViewMember();
		}

		public virtual ViewMember getDisembodiedChild()
		{
			return getChildEndpoint().getDisembodiedViewMember();
		}

		/// <summary>The item id of the folder the parent item was in when linked.</summary>
		public virtual int getParentFolderItemID()
		{
			return intValue("ParentFolder");
		}

		public virtual View getView()
		{
			Record v = repo().get(intValue("View"), View.KIND);
			return v == null ? null : (View) m_server.wrap(v);
		}

		public virtual string getComment()
		{
			return stringValue("Comment") ?? "";
		}

		public virtual void setComment(string comment)
		{
			stage("Comment", comment);
		}

		public virtual User getCreatedBy()
		{
			return m_server.findUser(intValue("CreatedUserID"));
		}

		public virtual util.DateTime getCreatedTime()
		{
			object t = raw("CreatedTime");
			return t is System.DateTime ? new util.DateTime((System.DateTime) t) : null;
		}

		public virtual void pinParent(ViewMember revision)
		{
			getParentEndpoint().set(revision, true);
		}

		public virtual void pinChild(ViewMember revision)
		{
			getChildEndpoint().set(revision, true);
		}

		public virtual void unpinParent()
		{
			getParentEndpoint().unpin();
		}

		public virtual void unpinChild()
		{
			getChildEndpoint().unpin();
		}

		/// <summary>Stores the link (created when new).</summary>
		public override void update()
		{
			lock (Repository.sync)
			{
				if (m_record == null)
				{
					Record parent = repo().get(intValue("ParentMember"), ViewMember.KIND);
					Record child = repo().get(intValue("ChildMember"), ViewMember.KIND);
					if (parent == null || child == null)
						throw new ServerException(ServerException.SERVER_CLASS, ServerException.NOT_FOUND, "Both ends of a link must be stored items.");
					if (parent.id == child.id)
						throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "An item can't be linked to itself.");
					Security.demand(m_server, parent, Permission.ITEM_CREATE_LINKS);
					Record r = repo().create(KIND, null);
					r.set("CreatedTime", System.DateTime.UtcNow);
					r.set("CreatedUserID", m_server.userID());
					commitPending(r);
					m_record = r;
					m_server.adopt(r, this);
				}
				else
				{
					Security.demand(m_server, repo().get(intValue("ParentMember"), ViewMember.KIND), Permission.ITEM_MODIFY_LINKS);
					commitPending(m_record);
				}
				m_server.changed("Link", "modified", intValue("View"));
			}
		}

		public virtual void delete()
		{
			if (m_record == null)
				return;
			lock (Repository.sync)
			{
				Security.demand(m_server, repo().get(intValue("ParentMember"), ViewMember.KIND), Permission.ITEM_DELETE_LINKS);
				repo().remove(m_record);
				m_server.forget(m_record);
				m_server.changed("Link", "deleted", intValue("View"));
			}
		}

		/// <summary>The links with an end on a member (by item id).</summary>
		internal static Link[] linksOf(Server server, int memberID)
		{
			ArrayList list = new ArrayList();
			Repository repo = server.repo();
			foreach (Record r in repo.find(KIND, "ParentMember", memberID))
				list.Add(server.wrap(r));
			foreach (Record r in repo.find(KIND, "ChildMember", memberID))
				if (r.num("ParentMember") != memberID)
					list.Add(server.wrap(r));
			return (Link[]) list.ToArray(typeof(Link));
		}
	}

	public partial class ViewMember
	{
		/// <summary>The links with an end on this item.</summary>
		public virtual Link[] findLinks()
		{
			if (m_record == null)
				return new Link[0];
			if (!Security.allowed(m_server, m_record, Permission.ITEM_SEE_LINKS))
				return new Link[0];
			return Link.linksOf(m_server, m_record.id);
		}
	}

	/// <summary>The links of a view's items of some types, gathered once for lookups.</summary>
	public partial class LinkCache
	{
		private readonly Hashtable m_links = new Hashtable();

		public LinkCache()
		{
		}

		/// <summary>Gathers the links of the items of a type in a view.</summary>
		public virtual void populate(View view, Item.Type type)
		{
			foreach (ViewMember m in view.getViewMembers(type))
				m_links[m.getID()] = m.findLinks();
		}

		internal Link[] getLinks(ViewMember item)
		{
			return (Link[]) m_links[item.getID()] ?? item.findLinks();
		}
	}
}
