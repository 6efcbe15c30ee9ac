// Stand-in for the server SDK: com.tormelin.PromotionModel and PromotionState (+ Type), and the
// promotion members of View, ViewConfiguration and CheckoutOptions. A view's promotion model is
// its ordered records of kind "promotionstate", each naming the view label it stands for (none:
// the current revisions).
using System.Collections;
using com.tormelin.store;
using com.tormelin.exceptions;

namespace com.tormelin
{
	public partial class PromotionModel
	{
		private readonly View m_view;
		private PromotionState[] m_states;

		internal PromotionModel(View view)
		{
			m_view = view;
			ArrayList records = view.repo().find(Labels.PROMOTION_STATE, "View", view.getID());
			records.Sort(new Order());
			ArrayList list = new ArrayList();
			foreach (Record r in records)
			{
				PromotionState s = new PromotionState(view.getServer(), r);
				s.m_model = this;
				list.Add(s);
			}
			m_states = (PromotionState[]) list.ToArray(typeof(PromotionState));
		}

		private sealed class Order : IComparer
		{
			public int Compare(object x, object y)
			{
				int c = ((Record) x).num("Order").CompareTo(((Record) y).num("Order"));
				return c != 0 ? c : ((Record) x).id.CompareTo(((Record) y).id);
			}
		}

		public virtual View getView()
		{
			return m_view;
		}

		/// <summary>The states, first (lowest) to last.</summary>
		public virtual PromotionState[] getPromotionStates()
		{
			return (PromotionState[]) m_states.Clone();
		}

		public virtual void setPromotionStates(PromotionState[] states)
		{
			m_states = (PromotionState[]) states.Clone();
			foreach (PromotionState s in m_states)
				s.m_model = this;
		}

		public virtual PromotionState findPromotionState(int id)
		{
			foreach (PromotionState s in m_states)
				if (s.getID() == id)
					return s;
			return null;
		}

		/// <summary>Stores the states in their order: new ones are created, changed ones updated
		/// and those no longer listed removed.</summary>
		public virtual void update()
		{
			Server server = m_view.getServer();
			Security.demand(server, m_view.m_record, Permission.VIEW_DEFINE_PROMOTION_MODEL);
			lock (Repository.sync)
			{
				Repository repo = server.repo();
				ArrayList kept = new ArrayList();
				for (int i = 0; i < m_states.Length; i++)
				{
					PromotionState s = m_states[i];
					if (s.m_record == null)
					{
						s.m_record = repo.create(Labels.PROMOTION_STATE, null);
						s.m_record.set("View", m_view.getID());
						server.adopt(s.m_record, s);
					}
					s.commitPending(s.m_record);
					if (s.m_pendingRights != null)
						Security.writeACL(server, s.m_record, "Rights", s.m_pendingRights);
					s.m_pendingRights = null;
					s.m_record.set("Order", i);
					kept.Add(s.m_record.id);
				}
				foreach (Record r in repo.find(Labels.PROMOTION_STATE, "View", m_view.getID()))
					if (!kept.Contains(r.id))
					{
						repo.remove(r);
						server.forget(r);
					}
				server.changed("PromotionState", "modified", m_view.getID());
			}
		}
	}

	/// <summary>A stage of a view's promotion model, standing for the revisions of a view label.</summary>
	public partial class PromotionState : TypedResource
	{
		public partial class Type : com.tormelin.Type
		{
			internal Type(Server server, Record record) : base(server, record)
			{
			}
		}

		internal PromotionModel m_model;
		internal ACE[] m_pendingRights;

		internal PromotionState(Server server, Record record) : base(server, record)
		{
		}

		/// <summary>A new state of a model (stored by the model's update()).</summary>
		public PromotionState(PromotionModel model) : base(model.getView().getServer(), null)
		{
			m_model = model;
		}

		internal override string typeName()
		{
			return "PromotionState";
		}

		public virtual PromotionModel getPromotionModel()
		{
			if (m_model == null && m_record != null)
				m_model = ((View) m_server.wrap(repo().get(m_record.num("View")))).getPromotionModel();
			return m_model;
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

		/// <summary>The view label the state stands for, or null for the current revisions.</summary>
		public virtual Label getLabel()
		{
			int id = intValue("Label");
			Record r = id <= 0 ? null : repo().get(id, Labels.LABEL);
			return r == null ? null : (Label) m_server.wrap(r);
		}

		public virtual void setLabel(Label label)
		{
			stage("Label", label == null || label.getID() <= 0 ? (object) null : label.getID());
		}

		public virtual ACE[] getRights()
		{
			if (m_pendingRights != null)
				return m_pendingRights;
			return m_record == null ? new ACE[0] : Security.readACL(m_server, m_record, "Rights");
		}

		public virtual void setRights(ACE[] acl)
		{
			m_pendingRights = acl;
		}

		/// <summary>Stores a changed state on its own (promoting moves a label to it).</summary>
		public override void update()
		{
			if (m_record == null)
			{
				getPromotionModel().update();
				return;
			}
			Security.demand(m_server, m_record, Permission.PROMOTION_STATE_MODIFY_STATUS);
			lock (Repository.sync)
			{
				commitPending(m_record);
				if (m_pendingRights != null)
					Security.writeACL(m_server, m_record, "Rights", m_pendingRights);
				m_pendingRights = null;
				m_server.changed("PromotionState", "modified", m_record.num("View"));
			}
		}
	}

	public partial class View
	{
		private PromotionModel m_promotionModel;

		public virtual PromotionModel getPromotionModel()
		{
			if (m_promotionModel == null)
				m_promotionModel = new PromotionModel(this);
			return m_promotionModel;
		}

		/// <summary>Reads the promotion model again from the server.</summary>
		public virtual void refreshPromotionModel()
		{
			m_promotionModel = new PromotionModel(this);
		}
	}

	public partial class ViewConfiguration
	{
		/// <summary>The revisions the label of a promotion state holds (read when used, so a
		/// promotion changes what it selects).</summary>
		public static ViewConfiguration createFrom(PromotionState state)
		{
			return new ViewConfiguration(STATE, System.DateTime.MinValue, state.getID(), state.getServer());
		}

		public virtual PromotionState getPromotionState()
		{
			if (m_kind != STATE || m_server == null)
				return null;
			Record r = m_server.repo().get(m_id, Labels.PROMOTION_STATE);
			return r == null ? null : (PromotionState) m_server.wrap(r);
		}
	}

	public partial class CheckoutOptions
	{
		public virtual void setCheckoutByPromotionState(PromotionState state)
		{
			m_configuration = ViewConfiguration.createFrom(state);
		}
	}
}
