using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
	/**
	 * An editor model for an arbitrary set of protocol labels
	 * or revision labels.
     *
	 * The Label property abstracted by this model specifies the ID of
	 * the Label, and accepts only values from the Label type,
	 * which always has a defined value list on the server.
	 */
	public class LabelPropertyEditorModel : ComboPropertyEditorModel
	{
		private const String EMPTY_STRING = "";
		private com.tormelin.Type m_type = null;
		private com.tormelin.Label[] m_labels = null;
		private bool m_nextBuild = false;
		private com.tormelin.Server m_server = null;
		
		public LabelPropertyEditorModel()
		{}
		
		/**
		 * A label property editor where label id's are represented as strings
		 *
		 * @param initialValue  The initial value (id)
		 * @param nextBuild     Whether or not to include the NEXT BUILD label
		 */
		public LabelPropertyEditorModel(com.tormelin.Server server, com.tormelin.Label[] labels, int initialValue, bool nextBuild) : base(initialValue, false)
		{
			m_server = server;
			m_nextBuild = nextBuild;
			m_labels = labels;
			cacheType();
		} 
		/**
		 * A label property editor where label id's are represented as strings
		 *
		 * @param initialValue  The initial value (id)
		 * @param nextBuild     Whether or not to include the NEXT BUILD label
		 * @param sort          Whether or not to sort the label
		 */
		public LabelPropertyEditorModel(com.tormelin.Server server, com.tormelin.Label[] labels, int initialValue, bool nextBuild, bool sort) : base(initialValue, sort)
		{
			m_server = server;
			m_nextBuild = nextBuild;
			m_labels = labels;
			cacheType();
		} 
		public virtual void  setServer(com.tormelin.Server server)
		{
			m_server = server;
			m_type = null;
			cacheType();
		} 
		public virtual void  setLabels(com.tormelin.Label[] labels)
		{
			m_labels = labels;
		} 
		public virtual void  showNextBuild(bool nextBuild)
		{
			m_nextBuild = nextBuild;
		} 
		/// <summary>
		/// Only live, non-revision build labels with a real id are listed; the -1 and NEXT_BUILD
		/// ids are added separately by getAllPossibleValues.
		/// </summary>
		private bool includeLabel(Label l)
		{
			if (l.isRevisionLabel())
				return false;
			if (l.isDeleted())
				return false;
			if (!l.isBuildLabel())
				return false;
			if (l.getID() == - 1 || l.getID() == Label.NEXT_BUILD.getID())
				return false;
			return true;
		} 
		/* (non-Javadoc)
		* @see com.elrevia.tormelin.gui.model.ComboPropertyEditorModel#getAllPossibleValues()
		*/
		public override int[] getAllPossibleValues()
		{
			Label[] labels = m_labels;
			int max = 0;
			for (int i = 0; i < labels.Length; i ++)
				if (includeLabel(labels[i]))
					max ++;
			Label[] data = new Label[max];
			int index = 0;
			for (int i = 0; i < labels.Length; i ++)
				if (includeLabel(labels[i]))
					data[index ++] = labels[i];
			// Leaves a slot for the empty -1 entry at the front and, when enabled, one for
			// NEXT_BUILD at the end. For example, 3 build labels with next build enabled give [-1,
			// a, b, c, NEXT_BUILD].
			max = (m_nextBuild) ? max + 2 : max + 1;
			int[] ids = new int[max];
			ids[0] = - 1;
			if (m_nextBuild)
				ids[max - 1] = Label.NEXT_BUILD.getID();
			for (int i = 0; i < data.Length; i ++)
				ids[i+1] = data[i].getID();
			// Makes sure the initial value is among the choices, even when it is not a listed
			// label.
			return addIfNeeded(ids, getInitialValue());
		}

		public override System.String getValueDisplay(int value)
		{
			cacheType();
			if (value == - 1)
				return EMPTY_STRING;
			// -2 shows as the next-build text, which assumes it is the NEXT_BUILD id.
			if (value == - 2)
				return Res.getString(ResIDs.NEXT_BUILD);
			// This holds the label count, not an id.
			int largestLabelID = m_labels.Length;
			for (int i = 0; i < largestLabelID; i ++)
				if (value == (m_labels[i].getID()))
					return m_labels[i].getName();
			com.tormelin.Catalog catalog = m_type.getCatalog();
			// Unknown ids trigger one catalog refresh for that id before the catalog is asked
			// again.
			if (!containsValue(catalog.getAllIDs(), value))
				catalog.refreshIDs(new int[] {value});
			if (containsValue(catalog.getAllIDs(), value))
				return SDKDisplayNames.getFromCatalog(value, m_type, false);
			// An id that cannot be resolved is shown through a formatted id string.
			return Res.formatKey(ResIDs.LABEL_ID_DISPLAY_STRING, new Object[] {new java.lang.Integer(value)});
		}
		private bool containsValue(int[] set, int value)
		{
			for (int i = 0; i < set.Length; i ++)
				if (set[i] == value)
					return true;
			return false;
		}
		private void  cacheType()
		{
			// The LABEL type is looked up once and then reused; a null server here would throw.
			if (m_type == null)
				m_type = m_server.getTypes().LABEL;
		}
	}
}
