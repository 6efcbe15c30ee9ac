// Stand-in for the server SDK: com.tormelin.Label (+ LabelTypes, Scope, Type) and the label members
// of View, ViewMember, ViewConfiguration and CheckoutOptions. A label is a record of kind "label"
// of a view holding (object id, revision) pairs: a view label is made from every item of the view
// as of a time, a revision label from the revisions attached to it one by one.
using System.Collections;
using com.tormelin.store;
using com.tormelin.exceptions;

namespace com.tormelin
{
	public partial class Label : TypedResource
	{
		/// <summary>The label kinds lists are asked for (build labels are view labels).</summary>
		public sealed partial class LabelTypes
		{
			public const int BUILD = 0;
			public const int REVISION = 1;
		}

		/// <summary>How much of a folder an attach or detach reaches.</summary>
		public sealed partial class Scope
		{
			internal static readonly Scope FOLDER_ONLY = new Scope(0);
			internal static readonly Scope FOLDER_AND_ITEMS = new Scope(1);
			internal static readonly Scope SUBTREE = new Scope(2);

			private readonly int m_id;

			private Scope(int id)
			{
				m_id = id;
			}

			public static Scope fromID(int id)
			{
				return id == 1 ? FOLDER_AND_ITEMS : id == 2 ? SUBTREE : FOLDER_ONLY;
			}

			public int getID()
			{
				return m_id;
			}
		}

		public partial class Type : com.tormelin.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		/// <summary>Stands for "the next build" where a property names a build label.</summary>
		public static readonly Label NEXT_BUILD = new Label(null, null, -2);

		private readonly int m_fixedID;
		/// <summary>For a label given out for an item: when the item's labeled revision was made.</summary>
		private System.DateTime m_itemRevisionTime;

		internal Label(Server server, Record record) : base(server, record)
		{
		}

		private Label(Server server, Record record, int fixedID) : base(server, record)
		{
			m_fixedID = fixedID;
		}

		/// <summary>The label as it applies to one item's labeled revision.</summary>
		internal Label forRevision(System.DateTime revisionTime)
		{
			Label l = new Label(m_server, m_record);
			l.m_itemRevisionTime = revisionTime;
			return l;
		}

		internal override string typeName()
		{
			return "Label";
		}

		public override int getID()
		{
			return m_record == null ? m_fixedID : m_record.id;
		}

		public virtual string getName()
		{
			return stringValue("Name") ?? "";
		}

		public override string getDisplayName()
		{
			return getName();
		}

		public virtual void setName(string name)
		{
			if (name == null || name.Trim().Length == 0)
				throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "A label needs a name.");
			stage("Name", name);
		}

		public virtual string getDescription()
		{
			return stringValue("Description") ?? "";
		}

		public virtual void setDescription(string description)
		{
			stage("Description", description);
		}

		public virtual View getView()
		{
			return m_record == null ? null : (View) m_server.wrap(repo().get(m_record.num("View")));
		}

		public virtual bool isViewLabel()
		{
			return m_record != null && m_record.flag("ViewLabel");
		}

		public virtual bool isRevisionLabel()
		{
			return m_record != null && !m_record.flag("ViewLabel");
		}

		public virtual bool isBuildLabel()
		{
			return boolValue("Build");
		}

		public virtual bool isLocked()
		{
			return boolValue("Locked");
		}

		public virtual void setLocked(bool locked)
		{
			stage("Locked", locked);
		}

		/// <summary>True once the label has been removed from its view.</summary>
		public virtual bool isDeleted()
		{
			return m_record == null ? m_fixedID == 0 : repo().get(m_record.id, Labels.LABEL) == null;
		}

		public virtual User getCreatedBy()
		{
			return m_record == null ? null : m_server.findUser(m_record.num("CreatedUserID"));
		}

		public virtual util.DateTime getCreatedTime()
		{
			return m_record == null ? null : new util.DateTime(m_record.time("CreatedTime"));
		}

		/// <summary>The time a view label stands for (its creation time when it stands for none).</summary>
		public virtual util.DateTime getTime()
		{
			object t = raw("Time");
			if (t is System.DateTime)
				return new util.DateTime((System.DateTime) t);
			return getCreatedTime();
		}

		/// <summary>Sets the time a view label stands for; a time at or before the OLE epoch
		/// (0.0) ties it to none.</summary>
		public virtual void setTime(util.DateTime time)
		{
			stage("Time", time == null || time.toOATime() <= 0 ? null : (object) time.toSystem());
		}

		/// <summary>For a label given out for an item, when its labeled revision was made;
		/// otherwise the time the label stands for.</summary>
		public virtual util.DateTime getRevisionTime()
		{
			if (m_itemRevisionTime != System.DateTime.MinValue)
				return new util.DateTime(m_itemRevisionTime);
			return getTime();
		}

		public override void update()
		{
			if (m_record == null)
				throw new SDKRuntimeException("This label can't be changed.");
			Security.demand(m_server, m_record, isViewLabel() ? Permission.VIEW_EDIT_VIEW_LABEL : Permission.VIEW_EDIT_REVISION_LABEL);
			lock (Repository.sync)
			{
				commitPending(m_record);
				m_server.changed("Label", "modified", m_record.num("View"));
			}
		}

		/// <summary>Removes the label from its view (its attachments go with it).</summary>
		public virtual void remove()
		{
			Security.demand(m_server, m_record, isViewLabel() ? Permission.VIEW_DELETE_VIEW_LABEL : Permission.VIEW_DELETE_REVISION_LABEL);
			lock (Repository.sync)
			{
				repo().remove(m_record);
				foreach (Record s in repo().find(Labels.PROMOTION_STATE, "Label", m_record.id))
					s.set("Label", null);
				m_server.changed("Label", "deleted", m_record.num("View"));
			}
		}

		// ---- attaching ----

		private void demandAttach(ViewMember item, bool attach)
		{
			if (isLocked())
				throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "The label " + getName() + " is frozen.");
			Permission p = isViewLabel() ? (attach ? Permission.ITEM_ADD_TO_VIEW_LABEL : Permission.ITEM_DETACH_FROM_VIEW_LABEL) : (attach ? Permission.ITEM_ADD_TO_REVISION_LABEL : Permission.ITEM_DETACH_FROM_REVISION_LABEL);
			Security.demand(m_server, item.m_record, p);
		}

		/// <summary>The revision number an item shows (a history revision's own, else its view's).</summary>
		private static int revisionOf(ViewMember item)
		{
			return item.getRevisionNumber();
		}

		private void attachOne(ViewMember item, int revision, bool move)
		{
			demandAttach(item, true);
			int obj = item.getObjectID();
			int current = Labels.attachedRevision(m_record, obj);
			if (current != 0 && current != revision && !move)
				throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "The label " + getName() + " is already attached to another revision of " + item.getDisplayName() + ".");
			if (revision > 0)
				Labels.attach(m_record, obj, revision);
		}

		/// <summary>Attaches the revision the item shows.</summary>
		public virtual void attachTo(ViewMember item)
		{
			lock (Repository.sync)
			{
				attachOne(item, revisionOf(item), false);
				m_server.changed("Label", "attached", m_record.num("View"));
			}
		}

		/// <summary>Attaches the revision each item shows.</summary>
		public virtual void attachTo(ViewMemberCollection items)
		{
			lock (Repository.sync)
			{
				foreach (ViewMember item in items)
					attachOne(item, revisionOf(item), false);
				m_server.changed("Label", "attached", m_record.num("View"));
			}
		}

		/// <summary>Attaches, for each item, the revision a configuration selects (items it
		/// selects none of are left out).</summary>
		public virtual void attachTo(ViewMemberCollection items, ViewConfiguration configuration)
		{
			lock (Repository.sync)
			{
				foreach (ViewMember item in items)
				{
					Hashtable rev = item.getView().revisionFor(item.objectRecord(), configuration);
					if (rev != null)
						attachOne(item, System.Convert.ToInt32(rev[Repository.REVISION]), false);
				}
				m_server.changed("Label", "attached", m_record.num("View"));
			}
		}

		/// <summary>Attaches a folder, with its items or its whole subtree as the scope says.</summary>
		public virtual void attachTo(Folder folder, Scope scope)
		{
			lock (Repository.sync)
			{
				foreach (ViewMember item in scoped(folder, scope))
					attachOne(item, revisionOf(item), true);
				m_server.changed("Label", "attached", m_record.num("View"));
			}
		}

		/// <summary>Moves the label onto the revision the item shows.</summary>
		public virtual void moveItem(ViewMember item)
		{
			lock (Repository.sync)
			{
				attachOne(item, revisionOf(item), true);
				m_server.changed("Label", "attached", m_record.num("View"));
			}
		}

		public virtual void detachFrom(ViewMember item)
		{
			lock (Repository.sync)
			{
				demandAttach(item, false);
				Labels.detach(m_record, item.getObjectID());
				m_server.changed("Label", "detached", m_record.num("View"));
			}
		}

		public virtual void detachFrom(ViewMemberCollection items)
		{
			lock (Repository.sync)
			{
				foreach (ViewMember item in items)
				{
					demandAttach(item, false);
					Labels.detach(m_record, item.getObjectID());
				}
				m_server.changed("Label", "detached", m_record.num("View"));
			}
		}

		public virtual void detachFrom(Folder folder, Scope scope)
		{
			lock (Repository.sync)
			{
				foreach (ViewMember item in scoped(folder, scope))
				{
					demandAttach(item, false);
					Labels.detach(m_record, item.getObjectID());
				}
				m_server.changed("Label", "detached", m_record.num("View"));
			}
		}

		/// <summary>The folder, plus its items (scope 1) or everything below it (scope 2).</summary>
		private ArrayList scoped(Folder folder, Scope scope)
		{
			ArrayList list = new ArrayList();
			list.Add(folder);
			if (scope == Scope.FOLDER_ONLY)
				return list;
			View view = folder.getView();
			ArrayList folders = new ArrayList();
			folders.Add(folder.getID());
			for (int i = 0; i < folders.Count; i++)
				foreach (Record m in repo().find(ViewMember.KIND, "Parent", (int) folders[i]))
				{
					if (!view.isVisible(m))
						continue;
					ViewMember member = (ViewMember) m_server.wrap(m);
					if (member is Folder)
					{
						if (scope != Scope.SUBTREE)
							continue;
						folders.Add(m.id);
					}
					list.Add(member);
				}
			return list;
		}

		/// <summary>The labeled revision of each of the items the label holds.</summary>
		public virtual ViewMemberCollection getLabeledItems(ViewMemberCollection items)
		{
			ViewMemberCollection result = new ViewMemberCollection();
			foreach (ViewMember item in items)
			{
				int rev = Labels.attachedRevision(m_record, item.getObjectID());
				if (rev == 0)
					continue;
				ViewMember labeled = item.getFromHistory(rev);
				result.add(labeled ?? item);
			}
			return result;
		}

		// ---- store helpers ----

		internal static Record create(View view, string name, string description, bool viewLabel, bool build, bool frozen, Permission p)
		{
			Server server = view.getServer();
			Security.demand(server, view.m_record, p);
			Repository repo = server.repo();
			if (name == null || name.Trim().Length == 0)
				throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "A label needs a name.");
			foreach (Record other in repo.find(Labels.LABEL, "View", view.getID()))
				if (other.flag("ViewLabel") == viewLabel && string.Equals(other.str("Name"), name, System.StringComparison.OrdinalIgnoreCase))
					throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "The view already has a label named " + name + ".");
			Record r = repo.create(Labels.LABEL, null);
			r.set("View", view.getID());
			r.set("Name", name);
			r.set("Description", description);
			r.set("ViewLabel", viewLabel);
			r.set("Build", build);
			r.set("Locked", frozen);
			r.set("CreatedTime", System.DateTime.UtcNow);
			r.set("CreatedUserID", server.userID());
			return r;
		}

		/// <summary>Attaches every item of the view as the configuration selects it.</summary>
		internal static void attachView(View view, Record label, ViewConfiguration configuration)
		{
			Repository repo = view.getServer().repo();
			foreach (Record m in repo.find(ViewMember.KIND, "View", view.getID()))
			{
				if (m.flag("Deleted") && configuration.isTip())
					continue;
				Record obj = repo.get(m.num("Object"));
				if (obj == null)
					continue;
				Hashtable rev = m.num("Pinned") > 0 ? obj.revision(m.num("Pinned")) : view.revisionFor(obj, configuration);
				if (rev != null && rev[Repository.REVISION] != null)
					Labels.attach(label, obj.id, System.Convert.ToInt32(rev[Repository.REVISION]));
			}
		}
	}

	public partial class View
	{
		private Label[] labels()
		{
			ArrayList list = new ArrayList();
			foreach (Record r in repo().find(Labels.LABEL, "View", getID()))
				list.Add(m_server.wrap(r));
			return (Label[]) list.ToArray(typeof(Label));
		}

		public virtual Label[] getLabels()
		{
			return labels();
		}

		public virtual Label[] getActiveLabels()
		{
			return labels();
		}

		public virtual Label[] fetchAllLabels()
		{
			return labels();
		}

		/// <summary>The labels of another view, read through this one's connection.</summary>
		public virtual Label[] fetchAllLabels(View view)
		{
			return view == null ? new Label[0] : view.labels();
		}

		public virtual Label findLabel(int id)
		{
			Record r = repo().get(id, Labels.LABEL);
			return r == null || r.num("View") != getID() ? null : (Label) m_server.wrap(r);
		}

		/// <summary>A new, empty revision label.</summary>
		public virtual Label createRevisionLabel(string name, string description, bool frozen)
		{
			lock (Repository.sync)
			{
				Record r = Label.create(this, name, description, false, false, frozen, Permission.VIEW_CREATE_REVISION_LABEL);
				m_server.changed("Label", "added", getID());
				return (Label) m_server.wrap(r);
			}
		}

		/// <summary>A new view label holding every item of the view as of a time (now when the
		/// time is at or before the OLE epoch).</summary>
		public virtual Label createViewLabel(string name, string description, util.DateTime time, bool build, bool frozen)
		{
			lock (Repository.sync)
			{
				Record r = Label.create(this, name, description, true, build, frozen, Permission.VIEW_CREATE_VIEW_LABEL);
				bool now = time == null || time.toOATime() <= 0;
				ViewConfiguration configuration = now ? getConfiguration() : ViewConfiguration.createFrom(time);
				if (!now)
					r.set("Time", time.toSystem());
				else if (!getConfiguration().isTip() && getConfiguration().getTime() != null)
					r.set("Time", getConfiguration().getTime().toSystem());
				Label.attachView(this, r, configuration);
				m_server.changed("Label", "added", getID());
				return (Label) m_server.wrap(r);
			}
		}

		/// <summary>A new revision label holding what another label holds.</summary>
		public virtual Label cloneRevisionLabel(Label source, string name, string description, bool frozen)
		{
			lock (Repository.sync)
			{
				Record r = Label.create(this, name, description, false, false, frozen, Permission.VIEW_CREATE_REVISION_LABEL);
				r.set("Attached", source.m_record.ints("Attached"));
				m_server.changed("Label", "added", getID());
				return (Label) m_server.wrap(r);
			}
		}

		/// <summary>A new view label holding what another label holds.</summary>
		public virtual Label cloneViewLabel(Label source, string name, string description, bool build, bool frozen)
		{
			lock (Repository.sync)
			{
				Record r = Label.create(this, name, description, true, build, frozen, Permission.VIEW_CREATE_VIEW_LABEL);
				r.set("Attached", source.m_record.ints("Attached"));
				if (source.m_record.get("Time") != null)
					r.set("Time", source.m_record.get("Time"));
				m_server.changed("Label", "added", getID());
				return (Label) m_server.wrap(r);
			}
		}
	}

	public partial class ViewMember
	{
		/// <summary>The revision of this item a label holds, or null.</summary>
		public virtual ViewMember getFromHistory(Label label)
		{
			if (label == null || label.m_record == null)
				return null;
			int rev = Labels.attachedRevision(label.m_record, getObjectID());
			return rev == 0 ? null : getFromHistory(rev);
		}

		/// <summary>The labels of the item's view attached to any revision of the item, each
		/// telling when the revision it holds was made.</summary>
		public virtual Label[] getAttachedLabels()
		{
			ArrayList list = new ArrayList();
			if (m_record == null)
				return new Label[0];
			Record obj = objectRecord();
			lock (Repository.sync)
				foreach (Record r in repo().find(Labels.LABEL, "View", m_record.num("View")))
				{
					int rev = Labels.attachedRevision(r, obj.id);
					if (rev == 0)
						continue;
					Hashtable snapshot = obj.revision(rev);
					object time = snapshot == null ? null : snapshot[Repository.MODIFIED_TIME];
					Label l = (Label) m_server.wrap(r);
					list.Add(time is System.DateTime ? l.forRevision((System.DateTime) time) : l);
				}
			return (Label[]) list.ToArray(typeof(Label));
		}
	}

	public partial class ViewConfiguration
	{
		/// <summary>The revisions a label holds.</summary>
		public static ViewConfiguration createFrom(Label label)
		{
			return new ViewConfiguration(LABEL, System.DateTime.MinValue, label.getID(), label.getServer());
		}

		public virtual Label getLabel()
		{
			if (m_kind != LABEL || m_server == null)
				return null;
			Record r = m_server.repo().get(m_id, Labels.LABEL);
			return r == null ? null : (Label) m_server.wrap(r);
		}
	}

	public partial class CheckoutOptions
	{
		public virtual void setCheckoutByLabel(Label label)
		{
			m_configuration = ViewConfiguration.createFrom(label);
		}
	}
}
