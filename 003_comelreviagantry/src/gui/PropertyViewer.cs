/*
 * Shows a PropertyViewerModel in a Table: the model is kept in a field and as the table's base
 * model, and a search result given to the viewer is stored in that model before the table redraws.
 */
using System;
using com.elrevia.gantry.gui.model;
using com.elrevia.tormelin.gui;

namespace com.elrevia.gantry.gui
{
	public class PropertyViewer : Table
	{
		public virtual void  setPropertyViewerModel(PropertyViewerModel model)
		{
			m_propModel = model;
			base.setModel(model);
			fireStructureChanged();
		}
		
		public virtual PropertyViewerModel getPropertyViewerModel()
		{
			return m_propModel;
		}
		
		/// <summary>
		/// Redraws data only, not structure, so the columns stay as set when the model was
		/// installed.
		/// </summary>
		public virtual void  setSearchResult(SearchResult res)
		{
			m_propModel.setSearchResult(res);
			fireDataChanged();
		}
		
		public virtual SearchResult getSearchResult()
		{
			return m_propModel.getSearchResult();
		}
		
		private PropertyViewerModel m_propModel = null;

		public PropertyViewer()
		{
			InitializeComponent();
			
			setPropertyViewerModel(new PropertyViewerModel());
		}
		
		private void  InitializeComponent()
		{			
			
			this.setAllowSorting(false);
			this.setColumnAutoWidth(true);
			this.setMultiSelect(false);
			this.Name = "PropertyViewer";
		}

		public override void  startSelection()
		{
		}

		public override void  gatherSelection(Object o)
		{
		}

		public override void  endSelection()
		{
		}
	}
}
