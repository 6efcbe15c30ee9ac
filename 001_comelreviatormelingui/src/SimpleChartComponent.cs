/*
 * Shows a chart model's series in a multi-select list box and writes the user's picks back to the
 * model. The list box is built lazily by getSeriesComponent, so that call must come before
 * setModel, initByFilter or any selection method that uses the list. setModel fills the list and
 * restores the model's selection, while initByFilter lets the model gather series from integer
 * properties. Each selection change reports through fireOkEnabled whether anything is selected.
 */
namespace com.elrevia.tormelin.gui
{
	using System;
	using Control = System.Windows.Forms.Control;
	using ListBox = System.Windows.Forms.ListBox;
	using SelectionMode = System.Windows.Forms.SelectionMode;
	using com.elrevia.tormelin.gui.model;
	using ChartType = Infragistics.UltraChart.Shared.Styles.ChartType;
	using com.tormelin;
	/// <summary> Chart component which lets the user pick the series to chart from a list.
	/// </summary>
	public class SimpleChartComponent:AbstractChartComponent
	{
		/// <summary>
		/// Property test handed to the model's initByFilter; it accepts only IntegerProperty and
		/// LongIntegerProperty.
		/// </summary>
		public class IntegerPropertyInstance : PropertyInstance
		{
			private SimpleChartComponent m_owner;

			public IntegerPropertyInstance(SimpleChartComponent owner)
			{
				m_owner = owner;
			}

			public virtual bool isInstance(Property prop)
			{
				return prop is IntegerProperty || prop is LongIntegerProperty;
			}
		}
		private ListBox m_seriesList;


		public SimpleChartComponent()
		{
			InitializeComponent();
		}

		public override void  setModel(ChartModel model)
		{
			base.setModel(model);
			IChartSeries[] series = model.getChartSeries();
			if (series != null)
			{
				for (int i = 0; i < series.Length; i++)
					m_seriesList.Items.Add(series[i]);
				
				// Selection is restored only after every series is in the list, since getIndexFor
				// searches the current items.
				setSelectedChartSeries(model.getSelectedChartSeries());
			}
		}

		public virtual void  initByFilter(Filter f)
		{
			IntegerPropertyInstance privateInstance = new IntegerPropertyInstance(this);
			m_model.initByFilter(f, privateInstance, false);
			IChartSeries[] series = m_model.getChartSeries();
			if (series != null)
			{
				for (int i = 0; i < series.Length; i++)
					m_seriesList.Items.Add(series[i]);
			}
		}
		
		public virtual void  setSelectedChartSeries(IChartSeries[] series)
		{
			bool enabled = false;
			// Old selection is cleared first, so series missing from the argument end up
			// unselected; for [A, X] with X not listed, only A is selected and OK is enabled.
			m_seriesList.ClearSelected();
			if (series != null)
			{
				for (int i = 0; i < series.Length; i++)
				{
					int index = getIndexFor(series[i]);
					if (index >= 0)
					{
						m_seriesList.SetSelected(index, true);
						enabled = true;
					}
				}
			}
			fireOkEnabled(enabled);
		}
		
		public virtual IChartSeries[] getSelectedChartSeries()
		{
			// Copies the selected items in list order; with nothing selected this yields an empty
			// array, never null.
			int selectedCount = m_seriesList.SelectedItems.Count;
			IChartSeries[] selection = new IChartSeries[selectedCount];
			for (int i = 0; i < selectedCount; i++)
			{
				selection[i] = (IChartSeries) m_seriesList.SelectedItems[i];
			}
			return selection;
		}
		
		public override Control getSeriesComponent()
		{
			if (m_seriesList == null)
			{
				m_seriesList = new ListBox();
				m_seriesList.Name = "m_seriesList";
				// MultiSimple lets each click toggle one item without modifier keys.
				m_seriesList.SelectionMode = SelectionMode.MultiSimple;
				m_seriesList.SelectedIndexChanged += new System.EventHandler(indexChanged);
			}
			
			return m_seriesList;
		}
		
		public override Control getOptionsComponent()
		{
			return null;
		}
		
		public override System.String getNoteText()
		{
			return Res.getString(ResIDs.SIMPLE_CHART_NOTE);
		}
		
		public override ChartType getChartType()
		{
			return (ChartType) 9;
		}
		
		public override bool showSeriesLabel()
		{
			return true;
		}
		
		public override bool validateInput()
		{
			IChartSeries[] selection = getSelectedChartSeries();
			// Only a non-empty selection is pushed to the model; otherwise input fails and the
			// model keeps its old selection.
			if (selection != null && selection.Length > 0)
			{
				m_model.setSelectedChartSeries(selection);
				return true;
			}
			return false;
		}
		
		public override void  addOkEnablerListener(OkEnablerListener l)
		{
			// The new listener gets the current OK state first, since otherwise it would learn it
			// only on the next selection change.
			l.setOKEnabled(m_seriesList.SelectedItems.Count > 0);
			base.addOkEnablerListener(l);
		}
		
		private int getIndexFor(IChartSeries series)
		{
			if (series != null)
			{
				// Returns the first item equal to the series by Equals; a null series or no match
				// gives -1.
				for (int i = 0; i < m_seriesList.Items.Count; i++)
				{
					System.Object o = m_seriesList.Items[i];
					if (o is IChartSeries && series.Equals(o))
						return i;
				}
			}
			return - 1;
		}

		private void  InitializeComponent()
		{
			this.Name = "SimpleChartComponent";
			this.Size = new System.Drawing.Size(300, 275);
		}
		
		private void  indexChanged(System.Object sender, System.EventArgs e)
		{
			fireOkEnabled(m_seriesList.SelectedItems.Count > 0);
		}
		
		public virtual bool swapRowsAndColumns()
		{
			return true;
		}
	}
}
