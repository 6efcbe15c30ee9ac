// Stand-in for the third-party grid control (DevExpress.XtraGrid.GridControl): a WinForms control
// that shows its data source through its main view, drawn on a DataGridView.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
	public class SelectionChangedEventArgs : EventArgs
	{
	}

	public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

	public class GridControl : Control, ISupportInitialize
	{
		internal readonly GridTable m_table;
		private BaseView m_mainView;
		private object m_dataSource;

		public GridControl()
		{
			m_table = new GridTable(this);
			m_table.Dock = DockStyle.Fill;
			Controls.Add(m_table);
			MainView = new GridView();
		}

		private GridView view
		{
			get { return m_mainView as GridView; }
		}

		/// <summary>The view that lays out and draws the rows. A new view takes over the data source.</summary>
		public BaseView MainView
		{
			get { return m_mainView; }
			set
			{
				if (view != null)
					view.detach();
				m_mainView = value;
				if (view != null)
					view.attach(this);
			}
		}

		/// <summary>The rows to show: an IList, described by IXtraList when it implements it.
		/// Another source starts with no row focused or selected (both events are raised).</summary>
		public object DataSource
		{
			get { return m_dataSource; }
			set
			{
				bool changed = value != m_dataSource;
				m_dataSource = value;
				if (view != null)
				{
					view.dataSourceChanged();
					if (changed)
					{
						view.ClearSelection();
						view.FocusedRowHandle = GridView.InvalidRowHandle;
					}
				}
			}
		}

		/// <summary>Reads the rows of the data source again; a focused row that now shows another
		/// object raises FocusedRowChanged.</summary>
		public void RefreshDataSource()
		{
			if (view != null)
			{
				view.dataSourceChanged();
				view.focusedRowReread();
			}
		}

		public void BeginUpdate()
		{
			if (view != null)
				view.BeginUpdate();
		}

		public void EndUpdate()
		{
			if (view != null)
				view.EndUpdate();
		}

		void ISupportInitialize.BeginInit()
		{
			BeginUpdate();
		}

		void ISupportInitialize.EndInit()
		{
			EndUpdate();
		}
	}
}
