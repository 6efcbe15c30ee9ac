/*
 * Shows a property table for one view member by wrapping an ItemDetailsTableModel in the
 * grid-based Table, with user sorting turned off.
 */
namespace com.elrevia.tormelin.gui
{
	using ViewMember = com.tormelin.ViewMember;
	using Property = com.tormelin.Property;
	using ItemDetailsTableModel = com.elrevia.tormelin.gui.model.ItemDetailsTableModel;
	
	/// <summary> This component display a list of properties for a particular item.
	/// </summary>
	public class DetailsComponent:Table
	{
		private ItemDetailsTableModel m_model;
		
		public DetailsComponent():base()
		{
			m_model = new ItemDetailsTableModel();
			setModel(m_model);
			
			((DevExpress.XtraGrid.Views.Grid.GridView) m_grid.MainView).OptionsCustomization.AllowSort = false;
		}

		public virtual com.tormelin.ViewMember getItem()
		{
			return m_model.getItem();
		}
		
		/// <summary>
		/// Changing the item only alters cell values, so a data refresh is enough.
		/// </summary>
		public virtual void setItem(com.tormelin.ViewMember value)
		{
			m_model.setItem(value);
			fireDataChanged();
		}
		
		public virtual com.tormelin.Property[] getProperties()
		{
			return m_model.getProperties();
		}
		
		/// <summary>
		/// A new property set changes the table's shape, so a structure change is fired instead of
		/// a data refresh.
		/// </summary>
		public virtual void setProperties(com.tormelin.Property[] value)
		{
			m_model.setProperties(value);
			fireStructureChanged();
		}

		/// <summary>
		/// Selection is not tracked in this table, so all three selection hooks do nothing.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0x4)]
		public override void startSelection()
		{
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0x4)]
		public override void gatherSelection(System.Object o)
		{
			/* Nothing to do here */
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0x4)]
		public override void endSelection()
		{
		}
	}
}
