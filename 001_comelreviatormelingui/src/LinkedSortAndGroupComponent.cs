/*
 * A sort-and-group panel whose rows map to LinkedGroupSortInfo values, which carry the Property
 * object as well as its ID. The constructor forces the advanced option on, hides its checkbox and
 * makes the panel 15 pixels shorter. setSelectedInfo copies each grouping into its row's property
 * combo, group and direction checkboxes and sort options. getSelectedInfo does the reverse and
 * rebuilds groupings from the rows.
 */
namespace com.elrevia.tormelin.gui
{
	public class LinkedSortAndGroupComponent:SortAndGroupComponent
	{
		public LinkedSortAndGroupComponent()
		{
			LinkedSortAndGroupComponent enclosingInstance = this;
			m_advanced.Checked = true;
			m_advanced.Visible = false;
			int width = enclosingInstance.Size.Width;
			int height = enclosingInstance.Size.Height;
			height -= 15;
			enclosingInstance.Size = new System.Drawing.Size(width, height);
		}
		public virtual void  initFromProperties(com.tormelin.Property[] props)
		{
			// The model is loaded first, then the controls are filled and their enablement is
			// updated from it.
			m_model.initFromProperties(props);
			populate();
			fixEnabled();
		}
		public override void  setSelectedInfo(com.tormelin.Filter.Grouping[] info)
		{
			bool fixed_Renamed = true;
			
			for (int i = 0; i < info.Length; i++)
			{
				// Entry i fills row i, and each entry must be a LinkedGroupSortInfo or the cast
				// throws.
				com.elrevia.tormelin.gui.model.LinkedGroupSortInfo sortInfo = (com.elrevia.tormelin.gui.model.LinkedGroupSortInfo) info[i];
				com.tormelin.Property prop = sortInfo.getProperty();
				// Combo item 0 is the empty choice, so property k of m_props shows at item k+1.
				// For example, the third property (index 2) selects item 3, and a property not in
				// the list selects 0.
				int propIndex = m_props.IndexOf(prop);
				if (propIndex >= 0)
					this.m_sortBy[i].SelectedIndex = propIndex + 1;
				else
					this.m_sortBy[i].SelectedIndex = 0;
				this.m_groupBy[i].Checked = sortInfo.isGroup();
				this.m_asc[i].Checked = sortInfo.isAscending();
				// XOR with true makes descending the opposite of ascending.
				this.m_desc[i].Checked = sortInfo.isAscending() ^ fixed_Renamed;
				m_sortOpts[i] = new com.elrevia.tormelin.gui.model.SortOpts(sortInfo.isByTextValue(), sortInfo.isCaseSensitive());
			}
		}
		
		public override com.tormelin.Filter.Grouping[] getSelectedInfo()
		{
			int numSelectedProps = 0;
			int i;
			// Only leading rows that have a property chosen are counted. If rows 0 and 1 are set
			// and row 2 is empty, two groupings are returned even when row 3 is set.
			for (i = 0; i < 4; i++)
			{
				if (this.m_sortBy[i].SelectedIndex != 0)
					numSelectedProps++;
				else
					break;
			}
			com.elrevia.tormelin.gui.model.LinkedGroupSortInfo[] groups = new com.elrevia.tormelin.gui.model.LinkedGroupSortInfo[numSelectedProps];
			for (i = 0; i < numSelectedProps; i++)
			{
				int propIndex = this.m_sortBy[i].SelectedIndex;
				// Subtracting one undoes the offset for the empty first combo item.
				com.tormelin.Property prop = (com.tormelin.Property) m_props[propIndex - 1];
				int propID = prop.getID();
				bool isGroup = this.m_groupBy[i].Checked;
				bool isAscending = this.m_asc[i].Checked;
				groups[i] = new com.elrevia.tormelin.gui.model.LinkedGroupSortInfo(isGroup, propID, isAscending, prop);
				groups[i].setByTextValue(m_sortOpts[i].getIsText());
				groups[i].setCaseSensitive(m_sortOpts[i].getIsCase());
			}
			return groups;
		}
	}
}
