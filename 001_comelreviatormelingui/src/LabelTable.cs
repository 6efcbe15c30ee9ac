using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// A single-selection table of labels over a LabelTableModel. Which labels show (view,
	/// revision) and whether the type column shows are switched by the setters; subclasses hear
	/// of selection changes through endSelection.
	/// </summary>
	public class LabelTable : Table
	{
		private LabelTableModel m_labelModel;

		public LabelTable()
		{
			m_labelModel = new LabelTableModel();
			setModel(m_labelModel);
			setMultiSelect(false);
			// A click in the grid is a click on the table, for owners listening to Click.
			addGridViewClickHandler(new System.EventHandler(gridClicked));
			fireStructureChanged();
		}

		private void gridClicked(object sender, System.EventArgs e)
		{
			OnClick(e);
		}

		public virtual void setLabels(com.tormelin.Label[] labels)
		{
			m_labelModel.setLabels(labels);
			fireStructureChanged();
		}

		public virtual void setShowTypeColumn(bool show)
		{
			m_labelModel.setShowType(show);
			fireStructureChanged();
		}

		public virtual void setShowViewLabels(bool show)
		{
			m_labelModel.setIncludeViewLabels(show);
			fireStructureChanged();
		}

		public virtual void setShowRevisionLabels(bool show)
		{
			m_labelModel.setIncludeRevisionLabels(show);
			fireStructureChanged();
		}

		public virtual int getRowCount()
		{
			return m_labelModel.getRowCount();
		}

		public virtual com.tormelin.Label getLabelAt(int row)
		{
			return (com.tormelin.Label)m_labelModel.getRowObject(row);
		}

		/// <summary>
		/// The selected label, or null unless exactly one row is selected.
		/// </summary>
		public virtual com.tormelin.Label getSelectedLabel()
		{
			return (com.tormelin.Label)getSingleSelection();
		}

		/// <summary>
		/// Selects the row of the label with the given ID; an unknown ID changes nothing.
		/// </summary>
		public virtual void selectLabel(int labelID)
		{
			int count = getRowCount();
			for (int i = 0; i < count; i++)
			{
				if (getLabelAt(i).getID() == labelID)
				{
					selectRow(i);
					makeRowVisible(i, false);
					return;
				}
			}
		}

		/// <summary>
		/// Type-ahead search: looks from the given row on, wrapping round once, for a label whose
		/// name starts (ignoring case) with the match so far followed by the typed character, and
		/// selects it. Returns the extended match, or null when no label has it.
		/// </summary>
		public virtual string findMatch(int startRow, string match, char c)
		{
			string prefix = (match == null ? "" : match) + c;
			int count = getRowCount();
			for (int i = 0; i < count; i++)
			{
				int row = (startRow + i) % count;
				string name = getLabelAt(row).getName();
				if (name != null && name.StartsWith(prefix, System.StringComparison.OrdinalIgnoreCase))
				{
					selectRow(row);
					makeRowVisible(row, false);
					return prefix;
				}
			}
			return null;
		}

		public override void startSelection()
		{
		}

		public override void gatherSelection(object o)
		{
		}

		public override void endSelection()
		{
		}
	}
}
