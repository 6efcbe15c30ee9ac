/*
 * Opens one of four chart kinds over the items of a filtered container. isEnabled requires a
 * non-empty IFilteredItems container whose first item is not in a MergePreview view, plus a
 * current grouping for distribution charts or a filter for the other kinds. doBulkOperation builds
 * the matching chart component from that grouping or filter and gives it all items, the selected
 * items and a numbered name. It then shows the chart in an OK/Cancel dialog, and only on OK does
 * it count the chart with ChartManager and display it. performAction runs the items action and
 * then logs the operation ID with the item type's display name.
 */
using java.io;
using java.lang;
using java.util;

using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action
{
	public class ItemChartOp : BulkItemsOperation
	{
		private const string EMPTY = "";
		/// <summary>
		/// Chart kind codes compared against m_chartType; a constructor value that matches none of
		/// them makes doBulkOperation build no chart.
		/// </summary>
		public static int SIMPLE_CHART = 0;
		public static int DISTRIBUTION_CHART = 1;
		public static int CORRELATION_CHART = 2;
		public static int TIME_SERIES_CHART = 3;
		private int m_chartType;

		public ItemChartOp(int chartType)
		{
			m_chartType = SIMPLE_CHART;
			this.m_chartType = chartType;
		}

		public override bool keepFocus()
		{
			return true;
		}
		
		/// <summary>
		/// Returns the list unchanged, so no item is dropped and nothing is added to skipped.
		/// </summary>
		public override IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped)
		{
			return list;
		}

		public override bool isEnabled(ItemContainer container, ErrorHandler h)
		{
			IViewMembers items = container.getAllItems();
			if (items != null && items.size() > 0)
			{
				// Only the first item's view is checked, so the whole list is judged by its first
				// member.
				if (items.getAt(0).getView() is com.tormelin.viewcomparemerge.MergePreview)
				{
					return false;
				}
				if (container is IFilteredItems)
				{
					// Distribution charts are built from the current grouping and every other kind
					// from the filter, so each kind is enabled only when its own source is
					// non-null.
					if (m_chartType == DISTRIBUTION_CHART)
					{
						return ((IFilteredItems) container).getCurrentGrouping() != null;
					}
					return ((IFilteredItems) container).getFilter() != null;
				}
			}
			return false;
		}

		public override bool isEnabled(IViewMembers list)
		{
			return true;
		}

		public override bool doBulkOperation(ItemContainer container, IViewMembers validItems, ErrorHandler h)
		{
			IViewMembers items = container.getAllItems();
			// An empty container, or one that is not IFilteredItems, does nothing and returns
			// false.
			if (items.size() > 0 && container is IFilteredItems)
			{
				AbstractChartComponent chart = null;
				string title = EMPTY;
				if (m_chartType == SIMPLE_CHART)
				{
					Filter filter = ((IFilteredItems) container).getFilter();
					SimpleChartComponent component = new SimpleChartComponent();
					component.initByFilter(filter);
					chart = component;
					title = Res.getString(ResIDs.SIMPLE_CHART_TITLE);
				}
				else if (m_chartType == DISTRIBUTION_CHART)
				{
					GroupNode[] nodes = ((IFilteredItems) container).getCurrentGrouping();
					DistributionChartComponent component = new DistributionChartComponent();
					component.initByGroupNodes(nodes);
					chart = component;
					title = Res.getString(ResIDs.DISTRIBUTION_CHART_TITLE);
				}
				else if (m_chartType == CORRELATION_CHART)
				{
					Filter filter = ((IFilteredItems) container).getFilter();
					CorrelationChartComponent component = new CorrelationChartComponent();
					component.initByFilter(filter);
					chart = component;
					title = Res.getString(ResIDs.CORRELATION_CHART_TITLE);
				}
				else if (m_chartType == TIME_SERIES_CHART)
				{
					Filter filter = ((IFilteredItems) container).getFilter();
					TimeSeriesChartComponent component = new TimeSeriesChartComponent();
					component.initByFilter(filter);
					chart = component;
					title = Res.getString(ResIDs.TIME_SERIES_CHART_TITLE);
				}
				// chart is still null here when m_chartType matches none of the four codes.
				if (chart != null)
				{
					chart.setAllItems(items);
					chart.setSelectedItems(container.getSelectedItems());
					// The name's number is one past the charts opened so far; for example, with 2
					// already opened the name uses 3. The counter only grows once the dialog is
					// confirmed, so a cancelled chart does not use up a number.
					int index = ChartManager.getDefault().getTotalOpenedCharts() + 1;
					string name = items.getAt(0).getView().getProject().getName();
					chart.setChartName(Res.formatKey(ResIDs.ITEM_CHART_OP_CHART_NAME, new object[] {new java.lang.Integer(index), name}));
					if (m_context.showOKCancelWithPack(chart, chart, container, title, chart, null))
					{
						ChartManager.getDefault().incrementOpenedCharts();
						m_context.showChart(chart);
					}
				}
			}
			// Returns false whichever branch ran.
			return false;
		}

		public override void performAction(object context, ErrorHandler h)
		{
			if (context is ItemContainer)
			{
				ItemContainer container = (ItemContainer) context;
				performItemsAction(container, h);
				if (((ItemContainer) context).getItemType() != null)
				{
					TormeLinLogger.getDefaultLogger().logMessage((new java.lang.StringBuffer()).append(getID()).append(" ").append(((ItemContainer) context).getItemType().getDisplayName()).ToString());
				}
			}
		}

		public override IViewMembers[] segregate(IViewMembers selection)
		{
			// The whole selection is handled as a single group.
			return new IViewMembers[] {selection};
		}

		public override string getID()
		{
			return "tormelin.item.chart";
		}
	}
}
