/*
 * Shows a chart model inside a user control, either as a chart or as a data table beneath a
 * toolbar. It lets the user pick the chart type, flip between 2D and 3D, toggle the legend and
 * grid lines, edit titles and colors, and save the image as a JPEG. setModel binds the model to
 * both the table and the chart through a data adapter, then builds the chart-type list, whose
 * length depends on how many series the model has selected. Two lookup tables keyed by 2D and 3D
 * chart types map each type back to its shared list entry. Toolbar operations arrive as integer
 * codes through execChartOp, and each change calls refreshToolbar, which resyncs enablement and
 * the combo selection while a flag stops the combo's change event from re-entering setChartType.
 * Nested controls for titles and colors edit the enclosing component's state and commit it as the
 * input validators of their dialogs.
 */
using System;
using System.Collections;
using System.Drawing.Imaging;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.UltraChart.Shared;
using Infragistics.UltraChart.Shared.Styles;
using Infragistics.Win.UltraWinChart;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.util;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui
{
    using System;
    using System.Collections;
    using System.Drawing.Imaging;
    using System.Drawing;

    using Infragistics.UltraChart.Shared;
    using Infragistics.UltraChart.Shared.Styles;
    using Infragistics.Win.UltraWinChart;
    using com.elrevia.tormelin;
    using com.elrevia.tormelin.gui.model.action;
    using com.elrevia.tormelin.gui.model;
    using com.elrevia.tormelin.gui.util;
    using com.elrevia.tormelin.gui.view;

    /// <summary>
    /// A component that can display a <code>ChartModel</code>
    /// in various formats.
    /// </summary>
    /// <seealso cref="com.elrevia.tormelin.gui.model.ChartModel">
    /// </seealso>
    public class ChartComponent : System.Windows.Forms.UserControl, com.elrevia.tormelin.gui.model.ChartContext
    {
        /// <summary>
        /// Compared against axis labels so that an empty label leaves the existing title in place;
        /// also returned as the combo column's header text.
        /// </summary>
        private const string EMPTY = "";
        /// <summary>
        /// Operation codes 0 to 7 sent by the toolbar. execChartOp dispatches them, and
        /// isChartOpEnabled and isChartToggleOpOn report on them; any other value does nothing in
        /// the first and reports false from the other two.
        /// </summary>
        private const int CHART_SAVE = 0;
        private const int CHART_TOGGLE_3D = 1;
        private const int CHART_TOGGLE_LEGEND = 2;
        private const int CHART_TOGGLE_VERT_GRID_LINES = 3;
        private const int CHART_TOGGLE_HORIZ_GRID_LINES = 4;
        private const int CHART_EDIT_TITLES = 5;
        private const int CHART_TOGGLE_TABLE_DISPLAY = 6;
        private const int CHART_EDIT_COLORS = 7;
        /// <summary>
        /// Created in InitializeComponent; its current ChartType is the key that every lookup in
        /// this class is queried with.
        /// </summary>
        private UltraChart m_chart = null;
        /// <summary>
        /// Set by setModel; initCharts, saveChart and the color code all read it, so setModel must
        /// run before any of them.
        /// </summary>
        private com.elrevia.tormelin.gui.model.ChartModel m_model = null;
        /// <summary>
        /// Table view of the same model; it has the same bounds as the chart, but only one of the
        /// two is in Controls at a time (see toggleTable).
        /// </summary>
        private Table m_table = null;
        private TormeLinToolbar m_toolbar = null;
        /// <summary>
        /// Maps each 2D ChartType offered for the current model to its ChartTypeData; initCharts
        /// rebuilds it for every model.
        /// </summary>
        private com.elrevia.tormelin.gui.util.Hashtable m_2Dtable;
        /// <summary>
        /// Maps each 3D ChartType to the same ChartTypeData object its 2D partner maps to.
        /// Membership here is how the code tells that a 3D chart is showing.
        /// </summary>
        private com.elrevia.tormelin.gui.util.Hashtable m_3Dtable;
        /// <summary>
        /// Chart-type picker handed to the toolbar by getToolbarChartComponent; its
        /// SelectedIndexChanged event drives chartChanged.
        /// </summary>
        private ComboBoxEx m_chartsCombo = null;
        /// <summary>
        /// Re-entrancy guard. It is true while initCharts or refreshToolbar change the combo in
        /// code, so the selection event this raises does not call back into setChartType.
        /// </summary>
        private bool m_updatingChartsCombo = false;
        /// <summary>
        /// Gates every legend change: while false, showSeriesLegend does nothing and the legend
        /// toggle is disabled.
        /// </summary>
        private bool m_hasSeriesLegend = false;
        /// <summary>
        /// Gridline appearances attached to the X and Y axes in InitializeComponent. Toggling their
        /// Visible flag hides or shows the lines, and isChartToggleOpOn reads the same flags back.
        /// </summary>
        private Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance m_xlines;
        private Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance m_ylines;
        /// <summary>
        /// Passed to the model's getSeriesDisplayValues; setChartType sets it true for pie and line
        /// types and false for every other type.
        /// </summary>
        private bool m_swap = false;
        /// <summary>
        /// Default series colors; getCustomColorsForSeries cycles through these twelve when there
        /// are more series than committed custom colors.
        /// </summary>
        private System.Drawing.Color[] m_prefillColors = new System.Drawing.Color[]{
    Color.Red, 
    Color.Blue, 
    Color.Orange, 
    Color.Green, 
    Color.Black, 
    Color.Gray, 
    Color.Cyan, 
    Color.DarkGray, 
    Color.Yellow, 
    Color.Magenta, 
    Color.Pink, 
    Color.LightGray
};
        /// <summary>
        /// Palette committed by ColorControl when its dialog validates; it is null whenever custom
        /// colors are off.
        /// </summary>
        private System.Drawing.Color[] m_customColors = null;
        private bool m_useCustomColors = false;
        /// <summary>
        /// InitializeComponent must run first because it creates the chart, table, combo and
        /// toolbar; the lookup tables stay empty until setModel calls initCharts.
        /// </summary>
        public ChartComponent(): base()
        {
            InitializeComponent();
            m_2Dtable = new com.elrevia.tormelin.gui.util.Hashtable();
            m_3Dtable = new com.elrevia.tormelin.gui.util.Hashtable();
            return ;
        }
        /// <summary>
        /// The model must not be null, because getChartName is called on it at once. The table and
        /// chart are bound before initCharts, which then rebuilds the type list and both lookups
        /// for this model.
        /// </summary>
        public virtual void setModel(com.elrevia.tormelin.gui.model.ChartModel model)
        {
            m_model = model;
            // The chart name becomes the top title; editTitles can later overwrite it.
            setTitle(model.getChartName());
            // connect our table to the model
            m_table.setModel(model);
            // Tells the table that its columns may have changed, since the model under it was
            // replaced.
            m_table.fireStructureChanged();
            // connect our chart to a table data adapter for the model
            TableDataModelAdapter tdma = new TableDataModelAdapter(model);
            // The chart reads the model through an adapter that presents it as table data;
            // DataBind then loads it.
            m_chart.DataSource = tdma;
            m_chart.DataBind();
            this.initCharts();
            return ;
        }
        public virtual void setChartType(ChartType type)
        {
            // When the call comes from the combo's own change event during an update made in code,
            // the whole method is skipped.
            if (!m_updatingChartsCombo)
            {
                // Resets labels, label visibility and swapping to a common baseline so that
                // settings from the previous type do not carry over. Each branch below then
                // overrides only what its type needs.
                m_chart.Data.SetRowLabels(null);
                m_chart.Data.SetColumnLabels(null);
                m_chart.Data.UseRowLabelsColumn = false;
                m_chart.Data.RowLabelsColumn = -1;
                m_chart.Axis.X.Labels.Visible = true;
                m_chart.Axis.X2.Labels.Visible = false;
                m_chart.Axis.Y.Labels.Visible = true;
                m_chart.Axis.Y2.Labels.Visible = false;
                m_chart.Axis.Z.Labels.Visible = false;
                m_chart.Axis.Z2.Labels.Visible = false;
                // Cleared here and set again only by the pie and line branches.
                m_swap = false;
                m_chart.ChartType = type;
                // Shows the legend again after every type change, but this takes effect only when
                // the component has a series legend.
                this.showSeriesLegend(true);
                // For these types the chart swaps rows and columns, which also changes where
                // setXAxisLabel and setYAxisLabel place their text. For example, LineChart swaps
                // but BarChart does not.
                if (type == ChartType.AreaChart3D || type == ChartType.AreaChart || type == ChartType.BarChart3D || type == ChartType.ColumnChart3D || type == ChartType.LineChart3D || type == ChartType.HeatMapChart3D || type == ChartType.Stack3DColumnChart || type == ChartType.Stack3DBarChart || type == ChartType.LineChart)
                    m_chart.Data.SwapRowsAndColumns = true;
                else
                    m_chart.Data.SwapRowsAndColumns = false;
                // The area, bar, column, heat map and line branches choose which axes show item
                // labels, data values or series labels, and set the X label orientation. The 3D
                // variants keep X labels horizontal, while 2D area, column, heat map and line turn
                // them to VerticalLeftFacing.
                if (type == ChartType.AreaChart || type == ChartType.AreaChart3D)
                {
                    m_chart.Axis.Z.Labels.Visible = true;
                    m_chart.Axis.Z.Labels.ItemFormat = AxisItemLabelFormat.DataValue;
                    m_chart.Axis.Z.Labels.SeriesFormat = AxisSeriesLabelFormat.NoLabels;
                    m_chart.Axis.X.Labels.ItemFormat = AxisItemLabelFormat.ItemLabel;
                    m_chart.Axis.X.Labels.SeriesFormat = AxisSeriesLabelFormat.NoLabels;
                    if (type == ChartType.AreaChart3D)
                    {
                        m_chart.Axis.Y.Labels.ItemFormat = AxisItemLabelFormat.NoLabels;
                        m_chart.Axis.Y.Labels.SeriesFormat = AxisSeriesLabelFormat.NoLabels;
                        m_chart.Axis.X.Labels.Orientation = TextOrientation.Horizontal;
                    }
                    else
                    {
                        m_chart.Axis.Y.Labels.ItemFormat = AxisItemLabelFormat.DataValue;
                        m_chart.Axis.Y.Labels.SeriesFormat = AxisSeriesLabelFormat.NoLabels;
                        m_chart.Axis.X.Labels.Orientation = TextOrientation.VerticalLeftFacing;
                    }
                }
                else if (type == ChartType.BarChart || type == ChartType.BarChart3D)
                {
                    // Bar types keep X labels horizontal and show data values on X; the 3D variant
                    // puts item labels on Y, while the 2D variant puts series labels there.
                    m_chart.Axis.X.Labels.Orientation = TextOrientation.Horizontal;
                    m_chart.Axis.X.Labels.ItemFormat = AxisItemLabelFormat.DataValue;
                    if (type == ChartType.BarChart3D)
                    {
                        m_chart.Axis.Y.Labels.ItemFormat = AxisItemLabelFormat.ItemLabel;
                        m_chart.Axis.Y.Labels.SeriesFormat = AxisSeriesLabelFormat.NoLabels;
                    }
                    else
                    {
                        m_chart.Axis.Y.Labels.ItemFormat = AxisItemLabelFormat.NoLabels;
                        m_chart.Axis.Y.Labels.SeriesFormat = AxisSeriesLabelFormat.SeriesLabel;
                    }
                }
                else if (type == ChartType.ColumnChart || type == ChartType.ColumnChart3D)
                {
                    m_chart.Axis.Z.Labels.Visible = true;
                    m_chart.Axis.Z.Labels.ItemFormat = AxisItemLabelFormat.DataValue;
                    m_chart.Axis.Z.Labels.SeriesFormat = AxisSeriesLabelFormat.NoLabels;
                    if (type == ChartType.ColumnChart3D)
                    {
                        m_chart.Axis.Y.Labels.ItemFormat = AxisItemLabelFormat.NoLabels;
                        m_chart.Axis.Y.Labels.SeriesFormat = AxisSeriesLabelFormat.NoLabels;
                        m_chart.Axis.X.Labels.Orientation = TextOrientation.Horizontal;
                        m_chart.Axis.X.Labels.ItemFormat = AxisItemLabelFormat.ItemLabel;
                        m_chart.Axis.X.Labels.SeriesFormat = AxisSeriesLabelFormat.NoLabels;
                    }
                    else
                    {
                        m_chart.Axis.Y.Labels.ItemFormat = AxisItemLabelFormat.DataValue;
                        m_chart.Axis.Y.Labels.SeriesFormat = AxisSeriesLabelFormat.NoLabels;
                        m_chart.Axis.X.Labels.Orientation = TextOrientation.VerticalLeftFacing;
                        m_chart.Axis.X.Labels.ItemFormat = AxisItemLabelFormat.NoLabels;
                        m_chart.Axis.X.Labels.SeriesFormat = AxisSeriesLabelFormat.SeriesLabel;
                    }
                }
                else if (type == ChartType.HeatMapChart || type == ChartType.HeatMapChart3D)
                {
                    m_chart.Axis.Z.Labels.Visible = true;
                    m_chart.Axis.Z.Labels.ItemFormat = AxisItemLabelFormat.DataValue;
                    m_chart.Axis.Z.Labels.SeriesFormat = AxisSeriesLabelFormat.NoLabels;
                    m_chart.Axis.X.Labels.ItemFormat = AxisItemLabelFormat.ItemLabel;
                    m_chart.Axis.X.Labels.SeriesFormat = AxisSeriesLabelFormat.NoLabels;
                    if (type == ChartType.HeatMapChart3D)
                    {
                        m_chart.Axis.Y.Labels.ItemFormat = AxisItemLabelFormat.NoLabels;
                        m_chart.Axis.Y.Labels.SeriesFormat = AxisSeriesLabelFormat.NoLabels;
                        m_chart.Axis.X.Labels.Orientation = TextOrientation.Horizontal;
                    }
                    else
                    {
                        m_chart.Axis.Y.Labels.ItemFormat = AxisItemLabelFormat.DataValue;
                        m_chart.Axis.Y.Labels.SeriesFormat = AxisSeriesLabelFormat.NoLabels;
                        m_chart.Axis.X.Labels.Orientation = TextOrientation.VerticalLeftFacing;
                    }
                }
                else if (type == ChartType.PieChart || type == ChartType.PieChart3D)
                {
                    // Pie types change only the series orientation used for color lists; their
                    // axes keep the baseline settings.
                    m_swap = true;
                }
                else if (type == ChartType.LineChart || type == ChartType.LineChart3D)
                {
                    // Line types also switch the series orientation, like pie types, on top of
                    // their axis settings.
                    m_swap = true;
                    m_chart.Axis.Z.Labels.Visible = true;
                    m_chart.Axis.Z.Labels.ItemFormat = AxisItemLabelFormat.DataValue;
                    m_chart.Axis.Z.Labels.SeriesFormat = AxisSeriesLabelFormat.NoLabels;
                    m_chart.Axis.X.Labels.ItemFormat = AxisItemLabelFormat.ItemLabel;
                    m_chart.Axis.X.Labels.SeriesFormat = AxisSeriesLabelFormat.NoLabels;
                    if (type == ChartType.LineChart3D)
                    {
                        m_chart.Axis.Y.Labels.ItemFormat = AxisItemLabelFormat.NoLabels;
                        m_chart.Axis.Y.Labels.SeriesFormat = AxisSeriesLabelFormat.NoLabels;
                        m_chart.Axis.X.Labels.Orientation = TextOrientation.Horizontal;
                    }
                    else
                    {
                        m_chart.Axis.Y.Labels.ItemFormat = AxisItemLabelFormat.DataValue;
                        m_chart.Axis.Y.Labels.SeriesFormat = AxisSeriesLabelFormat.NoLabels;
                        m_chart.Axis.X.Labels.Orientation = TextOrientation.VerticalLeftFacing;
                    }
                }
                // Resyncs toolbar enablement and moves the combo to the new type, which matters
                // when the change came from toggle3D rather than from the combo.
                this.refreshToolbar();
            }
            return ;
        }
        /// <summary>
        /// Records whether legend changes are allowed, then applies the value at once. With false,
        /// the legend's current visibility is left as it is.
        /// </summary>
        public virtual void setHasSeriesLegend(bool hasSeriesLegend)
        {
            this.m_hasSeriesLegend = hasSeriesLegend;
            this.showSeriesLegend(hasSeriesLegend);
            return ;
        }
        /// <summary>
        /// The toolbar toggle and setChartType both route through here, so the m_hasSeriesLegend
        /// gate applies to all of them.
        /// </summary>
        public virtual void showSeriesLegend(bool show)
        {
            if (this.m_hasSeriesLegend)
            {
                m_chart.Legend.Visible = show;
                this.refreshToolbar();
            }
            return ;
        }
        /// <summary>
        /// Unlike the axis label setters, this does no null or empty check and always overwrites
        /// the top title.
        /// </summary>
        public virtual void setTitle(System.String title)
        {
            m_chart.TitleTop.Text = title;
            return ;
        }
        /// <summary>
        /// Null or empty labels are ignored. When rows and columns are swapped, the Y label goes to
        /// the bottom title, otherwise to the left title; for example, after
        /// setChartType(LineChart) it lands at the bottom.
        /// </summary>
        public virtual void setYAxisLabel(System.String lbl)
        {
            if (lbl != null && !lbl.Equals(ChartComponent.EMPTY))
                if (m_chart.Data.SwapRowsAndColumns)
                    m_chart.TitleBottom.Text = lbl;
                else
                    m_chart.TitleLeft.Text = lbl;
            return ;
        }
        /// <summary>
        /// Mirror of setYAxisLabel: bottom title normally, left title when the chart swaps rows and
        /// columns. Both read the current swap flag, so calling them before setChartType places the
        /// text according to the previous type.
        /// </summary>
        public virtual void setXAxisLabel(System.String lbl)
        {
            if (lbl != null && !lbl.Equals(ChartComponent.EMPTY))
                if (m_chart.Data.SwapRowsAndColumns)
                    m_chart.TitleLeft.Text = lbl;
                else
                    m_chart.TitleBottom.Text = lbl;
            return ;
        }
        /// <summary>
        /// Builds the chart types offered in the combo from the model's selected series. A count of
        /// at least 2 adds heat map, scatter, scatter line, step line and step area; 3 adds bubble;
        /// 4 adds candle. For example, a group series alone counts 1 and gives twelve entries; an X
        /// and Y pair counts 2 and gives seventeen; four selected chart series give all nineteen.
        /// </summary>
        private void  initCharts()
        {
            ChartTypeData leftBar_chartTypeData;
            ChartTypeData candleChartTypeData;
            ChartTypeData leftColumn_chartTypeData;
            ChartTypeData heatMapChartTypeData;
            ChartTypeData leftLine_chartTypeData;
            ChartTypeData pie_chartTypeData;
            ChartTypeData scatterChartTypeData;
            ChartTypeData stackBarChartTypeData;
            ChartTypeData stackColumnChartTypeData;
            ChartTypeData radarChartTypeData;
            ChartTypeData doughnutChartTypeData;
            ChartTypeData splineChartTypeData;
            ChartTypeData splineAreaChartTypeData;
            ChartTypeData columnLineChartTypeData;
            ChartTypeData scatterLineChartTypeData;
            ChartTypeData stepLineChartTypeData;
            ChartTypeData stepAreaChartTypeData;

            // Clears both lookups so that types from a previous model are neither selectable nor
            // counted as 3D.
            m_2Dtable.clear();
            m_3Dtable.clear();
            ArrayList selectedTypes = new ArrayList();
            // Takes one source in priority order: an X and Y pair (count 2), else a group series
            // (count 1), else the selected chart series array, which may be null and leave the
            // count at 0.
            if (m_model.getSelectedXSeries() != null && m_model.getSelectedYSeries() != null)
            {
                selectedTypes.Add(m_model.getSelectedXSeries());
                selectedTypes.Add(m_model.getSelectedYSeries());
            }
            else if (m_model.getGroupSeries() != null)
            {
                selectedTypes.Add(m_model.getGroupSeries());
            }
            else
            {
                IChartSeries[] chartSelectedTypes = m_model.getSelectedChartSeries();
                if (chartSelectedTypes != null)
                {
                    for (int i = 0; i < chartSelectedTypes.Length; i++)
                        selectedTypes.Add(chartSelectedTypes[i]);
                }
            }
            ArrayList chartList = new ArrayList();
            // Raised before the combo's table model is replaced so that selection events fired
            // during the rebuild skip setChartType; cleared at the end.
            m_updatingChartsCombo = true;
            // A type with a 3D variant goes into both lookups with one shared entry, so either its
            // 2D or its 3D type finds the same ChartTypeData. The order in which entries are added
            // here is the order shown in the combo.
            leftBar_chartTypeData = new ChartTypeData(this, ChartType.AreaChart, ChartType.AreaChart3D, Res.getString(ResIDs.CHART_COMPONENT_AREA_CHART), ChartIcons.getAreaChartIcon());
            m_2Dtable.put(ChartType.AreaChart, leftBar_chartTypeData);
            m_3Dtable.put(ChartType.AreaChart3D, leftBar_chartTypeData);
            chartList.Add(leftBar_chartTypeData);
            ChartTypeData leftAxis_chartTypeData;
            leftAxis_chartTypeData = new ChartTypeData(this, ChartType.BarChart, ChartType.BarChart3D, Res.getString(ResIDs.CHART_COMPONENT_BAR_CHART), ChartIcons.getBarChartIcon());
            m_2Dtable.put(ChartType.BarChart, leftAxis_chartTypeData);
            m_3Dtable.put(ChartType.BarChart3D, leftAxis_chartTypeData);
            chartList.Add(leftAxis_chartTypeData);
            // Optional types are inserted at their place among the fixed ones, so the combo order
            // stays alphabetical by type regardless of the count.
            if (selectedTypes.Count >= 3)
            {
                ChartTypeData rightLine_chartTypeData;
                rightLine_chartTypeData = new ChartTypeData(this, ChartType.BubbleChart, Res.getString(ResIDs.CHART_COMPONENT_BUBBLE_CHART), ChartIcons.getBubbleChartIcon());
                m_2Dtable.put(ChartType.BubbleChart, rightLine_chartTypeData);
                chartList.Add(rightLine_chartTypeData);
            }
            if (selectedTypes.Count >= 4)
            {
                candleChartTypeData = new ChartTypeData(this, ChartType.CandleChart, Res.getString(ResIDs.CHART_COMPONENT_CANDLE_CHART), ChartIcons.getCandleChartIcon());
                m_2Dtable.put(ChartType.CandleChart, candleChartTypeData);
                chartList.Add(candleChartTypeData);
            }
            leftColumn_chartTypeData = new ChartTypeData(this, ChartType.ColumnChart, ChartType.ColumnChart3D, Res.getString(ResIDs.CHART_COMPONENT_COLUMN_CHART), ChartIcons.getColumnChartIcon());
            m_2Dtable.put(ChartType.ColumnChart, leftColumn_chartTypeData);
            m_3Dtable.put(ChartType.ColumnChart3D, leftColumn_chartTypeData);
            chartList.Add(leftColumn_chartTypeData);
            if (selectedTypes.Count >= 2)
            {
                heatMapChartTypeData = new ChartTypeData(this, ChartType.HeatMapChart, ChartType.HeatMapChart3D, Res.getString(ResIDs.CHART_COMPONENT_HEAT_MAP_CHART), ChartIcons.getHeatMapChartIcon());
                m_2Dtable.put(ChartType.HeatMapChart, heatMapChartTypeData);
                m_3Dtable.put(ChartType.HeatMapChart3D, heatMapChartTypeData);
                chartList.Add(heatMapChartTypeData);
            }
            leftLine_chartTypeData = new ChartTypeData(this, ChartType.LineChart, ChartType.LineChart3D, Res.getString(ResIDs.CHART_COMPONENT_LINE_CHART), ChartIcons.getLineChartIcon());
            m_2Dtable.put(ChartType.LineChart, leftLine_chartTypeData);
            m_3Dtable.put(ChartType.LineChart3D, leftLine_chartTypeData);
            chartList.Add(leftLine_chartTypeData);
            pie_chartTypeData = new ChartTypeData(this, ChartType.PieChart, ChartType.PieChart3D, Res.getString(ResIDs.CHART_COMPONENT_PIE_CHART), ChartIcons.getPieChartIcon());
            m_2Dtable.put(ChartType.PieChart, pie_chartTypeData);
            m_3Dtable.put(ChartType.PieChart3D, pie_chartTypeData);
            chartList.Add(pie_chartTypeData);
            if (selectedTypes.Count >= 2)
            {
                scatterChartTypeData = new ChartTypeData(this, ChartType.ScatterChart, Res.getString(ResIDs.CHART_COMPONENT_SCATTER_CHART), ChartIcons.getScatterChartIcon());
                m_2Dtable.put(ChartType.ScatterChart, scatterChartTypeData);
                chartList.Add(scatterChartTypeData);
            }
            stackBarChartTypeData = new ChartTypeData(this, ChartType.StackBarChart, ChartType.Stack3DBarChart, Res.getString(ResIDs.CHART_COMPONENT_STACK_BAR_CHART), ChartIcons.getStackBarChartIcon());
            m_2Dtable.put(ChartType.StackBarChart, stackBarChartTypeData);
            m_3Dtable.put(ChartType.Stack3DBarChart, stackBarChartTypeData);
            chartList.Add(stackBarChartTypeData);
            stackColumnChartTypeData = new ChartTypeData(this, ChartType.StackColumnChart, ChartType.Stack3DColumnChart, Res.getString(ResIDs.CHART_COMPONENT_STACK_COLUMN_CHART), ChartIcons.getStackColumnChartIcon());
            m_2Dtable.put(ChartType.StackColumnChart, stackColumnChartTypeData);
            m_3Dtable.put(ChartType.Stack3DColumnChart, stackColumnChartTypeData);
            chartList.Add(stackColumnChartTypeData);
            radarChartTypeData = new ChartTypeData(this, ChartType.RadarChart, Res.getString(ResIDs.CHART_COMPONENT_RADAR_CHART), ChartIcons.getRadarChartIcon());
            m_2Dtable.put(ChartType.RadarChart, radarChartTypeData);
            chartList.Add(radarChartTypeData);
            doughnutChartTypeData = new ChartTypeData(this, ChartType.DoughnutChart, Res.getString(ResIDs.CHART_COMPONENT_DOUGHNUT_CHART), ChartIcons.getDoughnutChartIcon());
            m_2Dtable.put(ChartType.DoughnutChart, doughnutChartTypeData);
            chartList.Add(doughnutChartTypeData);
            splineChartTypeData = new ChartTypeData(this, ChartType.SplineChart, Res.getString(ResIDs.CHART_COMPONENT_SPLINE_CHART), ChartIcons.getSplineChartIcon());
            m_2Dtable.put(ChartType.SplineChart, splineChartTypeData);
            chartList.Add(splineChartTypeData);
            splineAreaChartTypeData = new ChartTypeData(this, ChartType.SplineAreaChart, Res.getString(ResIDs.CHART_COMPONENT_SPLINE_AREA_CHART), ChartIcons.getSplineAreaChartIcon());
            m_2Dtable.put(ChartType.SplineAreaChart, splineAreaChartTypeData);
            chartList.Add(splineAreaChartTypeData);
            columnLineChartTypeData = new ChartTypeData(this, ChartType.ColumnLineChart, Res.getString(ResIDs.CHART_COMPONENT_COLUMN_LINE_CHART), ChartIcons.getColumnLineChartIcon());
            m_2Dtable.put(ChartType.ColumnLineChart, columnLineChartTypeData);
            chartList.Add(columnLineChartTypeData);
            if (selectedTypes.Count >= 2)
            {
                scatterLineChartTypeData = new ChartTypeData(this, ChartType.ScatterLineChart, Res.getString(ResIDs.CHART_COMPONENT_SCATTER_LINE_CHART), ChartIcons.getScatterLineChartIcon());
                m_2Dtable.put(ChartType.ScatterLineChart, scatterLineChartTypeData);
                chartList.Add(scatterLineChartTypeData);
            }
            if (selectedTypes.Count >= 2)
            {
                stepLineChartTypeData = new ChartTypeData(this, ChartType.StepLineChart, Res.getString(ResIDs.CHART_COMPONENT_STEP_LINE_CHART), ChartIcons.getStepLineChartIcon());
                m_2Dtable.put(ChartType.StepLineChart, stepLineChartTypeData);
                chartList.Add(stepLineChartTypeData);
            }
            if (selectedTypes.Count >= 2)
            {
                stepAreaChartTypeData = new ChartTypeData(this, ChartType.StepAreaChart, Res.getString(ResIDs.CHART_COMPONENT_STEP_AREA_CHART), ChartIcons.getStepAreaChartIcon());
                m_2Dtable.put(ChartType.StepAreaChart, stepAreaChartTypeData);
                chartList.Add(stepAreaChartTypeData);
            }
            // The combo gets a single-column model over the list; each row renders through
            // ChartTypeData.ToString and its icon.
            ITableModel tableModel = new ChartComponent.ChartTypesTableModel(this, chartList);
            m_chartsCombo.setTableModel(tableModel);
            m_updatingChartsCombo = false;
            return ;
        }
        /// <summary>
        /// Combo selection handler; a null selection or an object that is not a ChartTypeData is
        /// ignored.
        /// </summary>
        private void  chartChanged(System.Object sender, System.EventArgs e)
        {
            System.Object o = m_chartsCombo.SelectedItem;
            if (o != null && o is ChartTypeData)
            {
                // Prefers the 3D variant whenever the entry has one, so picking the bar entry
                // applies BarChart3D rather than BarChart.
                if (((ChartTypeData)o).has3D())
                {
                    ChartType type = ((ChartTypeData)o).get3D();
                    this.setChartType(type);
                }
                else
                {
                    ChartType type = ((ChartTypeData)o).get2D();
                    this.setChartType(type);
                }
            }
            return ;
        }
        /// <summary>
        /// Fixes toolbar enablement, then selects the combo entry for the current type.
        /// </summary>
        private void  refreshToolbar()
        {
            m_toolbar.fixEnablement();
            // Setting SelectedItem raises the combo's change event; the flag makes setChartType
            // ignore it, so this cannot loop.
            m_updatingChartsCombo = true;
            // Looks among 3D types first, then 2D. Because paired entries sit in both tables under
            // different keys, either lookup finds the shared entry; if neither does, the combo is
            // given the null result.
            System.Object o = m_3Dtable.get(m_chart.ChartType);
            if (o == null)
                o = m_2Dtable.get(m_chart.ChartType);
            m_chartsCombo.SelectedItem = o;
            m_updatingChartsCombo = false;
            return ;
        }
        /// <summary>
        /// Displays a ChartModel in a generated frame.
        /// </summary>
        public static void  showInForm(com.elrevia.tormelin.gui.model.ChartModel model, ChartType chartType, bool showLegend)
        {
            // Builds a 640 by 480 window, centered on screen, whose icon comes from the
            // application icon cache.
            Form frame = new Form();
            // set the icon
            frame.Icon = Icon.FromHandle(new Bitmap(IconCache.getIcon(ApplicationIcon.getIcon())).GetHicon());
            ChartComponent chart = new ChartComponent();
            // setModel comes first so the lookups exist when setChartType and refreshToolbar run.
            // The legend flag is applied last: with showLegend true the legend is made visible,
            // with false it keeps the chart's default, since the earlier showSeriesLegend(true)
            // was gated off.
            chart.setModel(model);
            chart.setChartType(chartType);
            chart.Name = "c";
            chart.setHasSeriesLegend(showLegend);
            chart.Dock = DockStyle.Fill;
            frame.Controls.Add(chart);
            frame.Size = new Size(640, 480);
            frame.Text = ApplicationName.getName() + " - [" + model.getChartName() + "]";
            frame.StartPosition = FormStartPosition.CenterScreen;
            frame.AutoScale = false;
            frame.Show();
            return ;
        }
        /// <summary>
        /// Creates the chart, table, combo and toolbar and places the chart under the toolbar,
        /// anchored on all sides. The table gets the same bounds but is not added here, so the
        /// chart shows first. The toolbar is configured with this component as the receiver of its
        /// operation codes.
        /// </summary>
        private void  InitializeComponent()
        {
            m_chart = new UltraChart();
            m_table = new ChartComponent.ChartDataTable(this);
            m_chartsCombo = new ComboBoxEx();
            m_xlines = new Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance();
            m_ylines = new Infragistics.UltraChart.Resources.Appearance.GridlinesAppearance();
            this.SuspendLayout();
            m_xlines.DrawStyle = LineDrawStyle.Solid;
            m_xlines.Thickness = 2;
            m_xlines.Color = System.Drawing.Color.Black;
            m_ylines.DrawStyle = LineDrawStyle.Solid;
            m_ylines.Thickness = 2;
            m_ylines.Color = System.Drawing.Color.Black;
            m_chart.Name = "m_chart";
            m_chart.TitleBottom.Text = "";
            m_chart.TitleBottom.HorizontalAlign = StringAlignment.Center;
            m_chart.TitleBottom.Visible = true;
            m_chart.TitleLeft.Text = "";
            m_chart.TitleLeft.HorizontalAlign = StringAlignment.Center;
            m_chart.TitleLeft.Visible = true;
            m_chart.TitleRight.Text = "";
            m_chart.TitleRight.HorizontalAlign = StringAlignment.Center;
            m_chart.TitleRight.Visible = true;
            m_chart.TitleTop.Text = "";
            m_chart.TitleTop.HorizontalAlign = StringAlignment.Center;
            m_chart.TitleTop.Visible = true;
            m_chart.Axis.X.MajorGridLines = m_xlines;
            m_chart.Axis.Y.MajorGridLines = m_ylines;
            m_table.Name = "m_table";
            m_table.Dock = DockStyle.Fill;
            m_chartsCombo.Name = "m_chartsCombo";
            m_chartsCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            m_chartsCombo.SelectedIndexChanged += new System.EventHandler(this.chartChanged);
            DotNetToolbarBuilder builder = new DotNetToolbarBuilder(this, new ErrorHandlerImpl(this));
            m_toolbar = builder.startToolbar();
            DefaultToolbars.configureChartToolbar(builder, this);
            this.Controls.Add(m_chart);
            this.Controls.Add(m_toolbar);
            this.Name = "ChartComponent";
            this.Size = new Size(400, 300);
            m_chart.Left = 0;
            m_chart.Top = this.Top + m_toolbar.Size.Height;
            m_chart.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height - m_toolbar.Size.Height);
            m_chart.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) |AnchorStyles.Left) |AnchorStyles.Right);
            m_chart.BackColor = m_toolbar.BackColor;
            m_table.Left = 0;
            m_table.Top = this.Top + m_toolbar.Size.Height;
            m_table.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height - m_toolbar.Size.Height);
            m_table.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) |AnchorStyles.Left) |AnchorStyles.Right);
            this.ResumeLayout(false);
            return ;
        }
        /// <summary>
        /// Runs a toolbar operation by code; codes outside 0 to 7 fall through and do nothing.
        /// </summary>
        public virtual void execChartOp(int operation)
        {
            bool val;
            switch (operation)
            {
                
                    case CHART_SAVE:  {
                    this.saveChart();
                    break;
                }
                    
                    case CHART_TOGGLE_3D:  {
                    this.toggle3D();
                    break;
                }
                    
                    case CHART_TOGGLE_LEGEND:  {
                    // XOR with true negates the current visibility, so the legend flips; it still
                    // changes only when the component has a series legend.
                    val = (m_chart.Legend.Visible ^ true);
                    this.showSeriesLegend(val);
                    break;
                }
                    
                    case CHART_TOGGLE_HORIZ_GRID_LINES:  {
                    this.toggleHorizontalGridLines();
                    break;
                }
                    
                    case CHART_TOGGLE_VERT_GRID_LINES:  {
                    this.toggleVerticalGridLines();
                    break;
                }
                    
                    case CHART_EDIT_TITLES:  {
                    this.editTitles();
                    break;
                }
                    
                    case CHART_TOGGLE_TABLE_DISPLAY:  {
                    this.toggleTable();
                    break;
                }
                    
                    case CHART_EDIT_COLORS:  {
                    this.editColors();
                    break;
                }    }
            return ;
        }
        /// <summary>
        /// The 3D toggle is enabled while a 3D type is showing or when the current 2D type has a 3D
        /// partner; for example, it is enabled for BarChart and disabled for RadarChart. The legend
        /// toggle follows m_hasSeriesLegend, and the other six codes are always enabled.
        /// </summary>
        public virtual bool isChartOpEnabled(int operation)
        {
            switch (operation)
            {
                
                    case CHART_TOGGLE_3D:  {
                    return this.isShowing3D() || this.has3DChart(m_chart.ChartType);
                }
                    
                    case CHART_TOGGLE_LEGEND:  {
                    return m_hasSeriesLegend;
                }
                    
                    case CHART_SAVE:
                    case CHART_TOGGLE_HORIZ_GRID_LINES:
                    case CHART_TOGGLE_VERT_GRID_LINES:
                    case CHART_EDIT_TITLES:
                    case CHART_TOGGLE_TABLE_DISPLAY:
                    case CHART_EDIT_COLORS:  {
                    return true;
                }    }
            return false;
        }
        /// <summary>
        /// Reports the pressed state of the toggle buttons; save, edit titles, edit colors and
        /// unknown codes report false.
        /// </summary>
        public virtual bool isChartToggleOpOn(int operation)
        {
            switch (operation)
            {
                
                    case CHART_TOGGLE_3D:  {
                    return this.isShowing3D();
                }
                    
                    case CHART_TOGGLE_LEGEND:  {
                    return m_chart.Legend.Visible;
                }
                    
                    case CHART_TOGGLE_HORIZ_GRID_LINES:  {
                    // Horizontal lines belong to the Y axis and vertical lines to the X axis, so
                    // these codes map to m_ylines and m_xlines respectively.
                    return m_ylines.Visible;
                }
                    
                    case CHART_TOGGLE_VERT_GRID_LINES:  {
                    return m_xlines.Visible;
                }
                    
                    case CHART_TOGGLE_TABLE_DISPLAY:  {
                    return this.isShowingTable();
                }    }
            return false;
        }
        /// <summary>
        /// Returned as object so the toolbar can embed the combo.
        /// </summary>
        public virtual System.Object getToolbarChartComponent()
        {
            return m_chartsCombo;
        }
        /// <summary>
        /// Offers a save dialog preset to the chart name plus ".jpg"; on OK the chart is written as
        /// a JPEG, and on cancel the filename stays null and nothing is saved.
        /// </summary>
        public virtual void  saveChart()
        {
            SaveFileDialog fileChooser = new SaveFileDialog();
            fileChooser.Title = Res.getString(ResIDs.FILE_CHOOSER_SAVE_AS);
            fileChooser.FileName = m_model.getChartName() + ".jpg";
            fileChooser.Filter = "*.jpg|*.jpg";
            fileChooser.ValidateNames = true;
            DialogResult result = fileChooser.ShowDialog(this);
            System.String filename = null;
            if (result == DialogResult.OK)
            {
                // The extension check ignores case, so "Chart.JPG" is kept as it is, while "chart"
                // becomes "chart.jpg" made absolute through FileInfo.
                filename = fileChooser.FileName;
                // make sure we get the full filename, including the extention
                if (!filename.ToLower().EndsWith(".jpg"))
                    filename = new System.IO.FileInfo(filename + ".jpg").FullName;
            }

            if (filename != null)
                m_chart.SaveTo(filename, ImageFormat.Jpeg);

            return ;
        }
        /// <summary>
        /// If the current type is a 3D key, switches to its 2D partner; otherwise switches to the
        /// 3D partner if one exists.
        /// </summary>
        public virtual void  toggle3D()
        {
            ChartType origType = m_chart.ChartType;
            System.Object o = m_3Dtable.get(m_chart.ChartType);
            if (o != null)
            {
                ChartType chartType = this.get2DChart(origType);
                setChartType(chartType);
            }
            else
            {
                // get3DChart returns its argument when no partner exists, for example RadarChart;
                // the comparison skips setChartType then, so the current axis setup is not reset.
                ChartType chartType = this.get3DChart(origType);
                if (chartType != origType)
                    setChartType(chartType);
            }
            return ;
        }
        /// <summary>
        /// True only when the current type is a key of the 3D lookup, which holds only 3D types.
        /// </summary>
        public virtual bool isShowing3D()
        {
            System.Object o = m_3Dtable.get(m_chart.ChartType);

            return o != null;
        }
        /// <summary>
        /// Returns the argument when it is already a 2D key, the paired 2D type when it is a 3D
        /// key, and the argument itself when neither lookup knows it; for example, ColumnChart3D
        /// gives ColumnChart.
        /// </summary>
        public virtual ChartType get2DChart(ChartType type3D)
        {
            System.Object o = m_2Dtable.get(type3D);
            if (o != null)
                return type3D;
            // assume that it's a 3D type we are looking at.
            o = m_3Dtable.get(type3D);
            // Only a ChartTypeData entry carries a 2D partner, so other objects fall through to
            // returning the argument.
            if (o != null && o is ChartTypeData)
                return ((ChartTypeData)o).get2D();
            return type3D;
        }
        /// <summary>
        /// Counterpart of get2DChart: a 3D key is returned as it is, a 2D key with a partner gives
        /// its 3D type, and anything else comes back unchanged; for example, PieChart gives
        /// PieChart3D and DoughnutChart stays DoughnutChart.
        /// </summary>
        public virtual ChartType get3DChart(ChartType type2D)
        {
            System.Object o = m_3Dtable.get(type2D);
            if (o != null)
                return type2D;
            // assume that it's a 2D type we are looking at.
            // if in the 2D table it won't find a 3D counterpart
            o = m_2Dtable.get(type2D);
            if (o != null && o is ChartTypeData && ((ChartTypeData)o).has3D())
                return ((ChartTypeData)o).get3D();
            return type2D;
        }
        /// <summary>
        /// True for any 3D type in the lookup and for any 2D type whose entry was built with a 3D
        /// partner.
        /// </summary>
        public virtual bool has3DChart(ChartType type2D)
        {
            System.Object o = m_3Dtable.get(type2D);
            if (o != null)
                return true;
            o = m_2Dtable.get(type2D);
            if (o != null && o is ChartTypeData)
                return ((ChartTypeData)o).has3D();
            return false;
        }
        /// <summary>
        /// Flips the Y-axis gridline visibility, then refreshes the toolbar so the button's pressed
        /// state follows.
        /// </summary>
        public virtual void  toggleHorizontalGridLines()
        {
            m_ylines.Visible = (m_ylines.Visible ^ true);
            this.refreshToolbar();
            return ;
        }
        public virtual void  toggleVerticalGridLines()
        {
            m_xlines.Visible = (m_xlines.Visible ^ true);
            this.refreshToolbar();
            return ;
        }
        /// <summary>
        /// Swaps the chart and the table inside Controls, so exactly one of them is present; the
        /// toolbar stays in place.
        /// </summary>
        public virtual void  toggleTable()
        {
            this.SuspendLayout();
            // Layout is suspended across the remove and the add so the control lays out only once.
            if (this.isShowingTable())
            {
                this.Controls.Remove(m_table);
                this.Controls.Add(m_chart);
            }
            else
            {
                this.Controls.Remove(m_chart);
                this.Controls.Add(m_table);
            }
            this.ResumeLayout(false);
            return ;
        }
        /// <summary>
        /// The table's presence in Controls is the only record of which view is showing.
        /// </summary>
        public virtual bool isShowingTable()
        {
            return this.Controls.Contains(m_table);
        }
        /// <summary>
        /// TitlesControl is the dialog's input validator, so accepting the dialog writes the four
        /// titles; its Apply button does the same without closing.
        /// </summary>
        public virtual void  editTitles()
        {
            OkCancelDialog dialog = new OkCancelDialog(Res.getString(ResIDs.CHART_COMPONENT_EDIT_TITLES_TITLE));
            TitlesControl panel = new TitlesControl(this);
            panel.Name = "ctrl";

            dialog.addCenterControl(panel);
            dialog.setInputValidator(panel);
            dialog.ShowDialog(this);

            return ;
        }
        /// <summary>
        /// Returns a new array with at least one color per series. Committed custom colors come
        /// first, and any shortfall is filled from m_prefillColors starting at red, wrapping after
        /// twelve. For example, 14 series with no custom colors give the twelve defaults then Red
        /// and Blue; 2 custom colors and 5 series give those 2 then Red, Blue and Orange; 5 custom
        /// colors and 3 series give the 5 unchanged.
        /// </summary>
        private System.Drawing.Color[] getCustomColorsForSeries()
        {
            System.String[] series = m_model.getSeriesDisplayValues(this.m_swap);
            System.Collections.ArrayList used = new System.Collections.ArrayList();
            int count = series.Length;
            int i = 0;
            if (m_customColors != null)
            {
                for (i = 0; i < m_customColors.Length; i++)
                    used.Add(m_customColors[i]);
                // A negative count means there are more custom colors than series; the fill loop
                // below is then skipped.
                count -= used.Count;
            }
            if (count > 0)
            {
                int curr = 0;
                for (int j = 0; j < count; j++)
                {
                    // When the index runs past the last default it is reset to 0, so the defaults
                    // repeat from the start.
                    if (curr < m_prefillColors.Length)
                        used.Add(m_prefillColors[curr]);
                    else
                    {
                        curr = 0;
                        used.Add(m_prefillColors[curr]);
                    }
                    curr++;
                }
            }
            // Copying into a fresh array lets the dialog edit its own copy without touching
            // m_customColors until it commits.
            int size = used.Count;
            System.Drawing.Color[] colors = new System.Drawing.Color[size];
            for (i = 0; i < colors.Length; i++)
                colors[i] = (System.Drawing.Color) used[i];
            return colors;
        }
        /// <summary>
        /// The ColorControl is the dialog's input validator, so the palette is committed only when
        /// the dialog accepts.
        /// </summary>
        private void  editColors()
        {
            ChartComponent.ColorControl panel = new ChartComponent.ColorControl(this);
            panel.Name = "ctrl";

            OkCancelDialog dialog = new OkCancelDialog(Res.getString(ResIDs.CHART_COMPONENT_EDIT_COLORS_TITLE));
            dialog.addCenterControl(panel);
            dialog.setInputValidator(panel);
            dialog.ShowDialog(this);

            return ;
        }
        /// <summary>
        /// Dialog page listing each series with its color, plus a checkbox that turns custom colors
        /// on and an edit button. It edits a copy of the colors taken at construction and writes
        /// them into the enclosing component's chart in isValidInput.
        /// </summary>
        private class ColorControl : System.Windows.Forms.UserControl, com.elrevia.tormelin.gui.model.InputValidator
        {
            private ColorList m_colorList;
            private System.Windows.Forms.CheckBox m_useChk;
            private System.Windows.Forms.Button m_editBtn;
            private System.Drawing.Color[] m_custom;
            private System.String[] m_series;
            private ChartComponent m_enclosing;
            public ColorControl(ChartComponent enclosing) : base()
            {
                this.m_enclosing = enclosing;
                // Read before InitializeComponent, which fills the list from these two arrays. The
                // color array is at least as long as the series list, so every series row has a
                // color at the same index.
                m_series = m_enclosing.m_model.getSeriesDisplayValues(m_enclosing.m_swap);
                m_custom = m_enclosing.getCustomColorsForSeries();
                InitializeComponent();
                FormLayoutEngine e1 = new FormLayoutEngine();
                // The list spans the full width below the checkbox down to 75% of the height, with
                // the edit button offset by 6 below its right edge.
                e1.setConstraints("m_useChk.left=form.left,m_useChk.top=form.top,m_colorList.left=form.left,m_colorList.right=form.right,m_colorList.top=m_useChk.bottom,m_colorList.bottom=form.75%,m_editBtn.top=m_colorList.bottom+6,m_editBtn.right=m_colorList.right");
                e1.SetEnabled(this, true);
                return ;
            }
            /// <summary>
            /// The list starts enabled only if custom colors are already committed, and the edit
            /// button always starts disabled until a row is selected.
            /// </summary>
            private void  InitializeComponent()
            {
                m_colorList = new ChartComponent.ColorControl.SeriesColorList(this);
                m_useChk = new System.Windows.Forms.CheckBox();
                m_editBtn = new System.Windows.Forms.Button();
                this.SuspendLayout();
                m_colorList.Name = "m_colorList";
                m_colorList.setListData(m_series);
                m_colorList.Enabled = m_enclosing.m_useCustomColors;
                m_colorList.setColors(m_custom);
                m_useChk.Name = "m_useChk";
                m_useChk.Text = Res.getActionInfo(ResIDs.CHART_COMPONENT_USE_CUSTOM_CHECK_ACTION).getText();
                m_useChk.Checked = m_enclosing.m_useCustomColors;
                m_useChk.CheckedChanged += new System.EventHandler(this.useChecked);
                m_editBtn.Name = "m_editBtn";
                m_editBtn.Text = Res.getActionInfo(ResIDs.CHART_COMPONENT_EDIT_BUTTON_ACTION).getText();
                m_editBtn.Enabled = false;
                m_editBtn.Click += new System.EventHandler(this.editClick);
                this.Controls.Add(m_colorList);
                this.Controls.Add(m_useChk);
                this.Controls.Add(m_editBtn);
                this.Size = new System.Drawing.Size(250, 175);
                this.Name = "ColorControl";
                this.ResumeLayout(false);
            }
            /// <summary>
            /// Enables the list along with the checkbox; the edit button is enabled only when the
            /// box is checked and a row is also selected.
            /// </summary>
            private void  useChecked(System.Object sender, System.EventArgs e)
            {
                m_colorList.Enabled = m_useChk.Checked;
                m_editBtn.Enabled = m_useChk.Checked && m_colorList.getSelectedRow() >= 0;
                return ;
            }
            /// <summary>
            /// Opens a color picker on the selected series' color; on OK it changes the copy in
            /// place and repaints the list. Nothing reaches the chart until the dialog validates.
            /// </summary>
            private void  editClick(System.Object sender, System.EventArgs e)
            {
                int idx = m_colorList.getSelectedRow();
                if (idx >= 0)
                {
                    ColorDialog cd = new ColorDialog();
                    cd.Color = m_custom[idx];
                    DialogResult result = cd.ShowDialog(m_enclosing);
                    if (result == DialogResult.OK)
                    {
                        m_custom[idx] = cd.Color;
                        m_colorList.Refresh();
                    }
                }
                return ;
            }
            /// <summary>
            /// Runs as the dialog's validator and always accepts. With the box checked, the edited
            /// copy becomes the committed palette with the CustomRandom style; unchecked clears the
            /// palette and reverts to Random.
            /// </summary>
            public virtual bool isValidInput()
            {
                m_enclosing.m_useCustomColors = m_useChk.Checked;
                if (m_enclosing.m_useCustomColors)
                {
                    m_enclosing.m_customColors = m_custom;
                    m_enclosing.m_chart.ColorModel.CustomPalette = m_enclosing.m_customColors;
                    m_enclosing.m_chart.ColorModel.ModelStyle = ColorModels.CustomRandom;
                }
                else
                {
                    m_enclosing.m_customColors = null;
                    m_enclosing.m_chart.ColorModel.CustomPalette = null;
                    m_enclosing.m_chart.ColorModel.ModelStyle = ColorModels.Random;
                }
                return true;
            }
            /// <summary>
            /// List that enables the edit button whenever a selection ends on a row; the list
            /// itself is disabled while custom colors are off.
            /// </summary>
            public class SeriesColorList : ColorList
            {
                private ChartComponent.ColorControl m_owner;
                public override void endSelection()
                {
                    m_owner.m_editBtn.Enabled = m_owner.m_colorList.getSelectedRow() >= 0;
                    return ;
                }
                public SeriesColorList(ChartComponent.ColorControl enclosingInstance)
                {
                    m_owner = enclosingInstance;
                }
            }
        }
        /// <summary>
        /// Dialog page with four multiline text boxes for the top, left, right and bottom chart
        /// titles, prefilled from the chart's current titles.
        /// </summary>
        private class TitlesControl : System.Windows.Forms.UserControl, com.elrevia.tormelin.gui.model.IButtonExtension, com.elrevia.tormelin.gui.model.InputValidator
        {
            private System.Windows.Forms.Button m_apply;
            private System.Windows.Forms.TextBox m_top;
            private System.Windows.Forms.TextBox m_left;
            private System.Windows.Forms.TextBox m_right;
            private System.Windows.Forms.TextBox m_bottom;
            private System.Windows.Forms.Label m_lblTop;
            private System.Windows.Forms.Label m_lblLeft;
            private System.Windows.Forms.Label m_lblRight;
            private System.Windows.Forms.Label m_lblBottom;
            private ChartComponent m_enclosing;
            public TitlesControl(ChartComponent enclosing) : base()
            {
                this.m_enclosing = enclosing;
                InitializeComponent();
                FormLayoutEngine e1 = new FormLayoutEngine();
                // Stacks each label above its box in quarters of the height, with boxes ending at
                // 25%, 50%, 75% and 100%, and the next label offset 6 below the previous box.
                e1.setConstraints("m_lblTop.left=form.left,m_lblTop.top=form.top,m_top.left=form.left,m_top.top=m_lblTop.bottom,m_top.right=form.right,m_top.bottom=form.25%,m_lblLeft.left=form.left,m_lblLeft.top=m_top.bottom+6,m_left.left=form.left,m_left.top=m_lblLeft.bottom,m_left.right=form.right,m_left.bottom=form.50%,m_lblRight.left=form.left,m_lblRight.top=m_left.bottom+6,m_right.left=form.left,m_right.top=m_lblRight.bottom,m_right.right=form.right,m_right.bottom=form.75%,m_lblBottom.left=form.left,m_lblBottom.top=m_right.bottom+6,m_bottom.left=form.left,m_bottom.top=m_lblBottom.bottom,m_bottom.right=form.right,m_bottom.bottom=form.100%");
                e1.SetEnabled(this, true);
                // Tab moves through the four boxes in top, left, right, bottom order.
                TabOrder.setTabOrder("m_top, m_left, m_right, m_bottom", this);
                return ;
            }
            private void  InitializeComponent()
            {
                m_apply = new System.Windows.Forms.Button();
                m_lblTop = new System.Windows.Forms.Label();
                m_lblLeft = new System.Windows.Forms.Label();
                m_lblRight = new System.Windows.Forms.Label();
                m_lblBottom = new System.Windows.Forms.Label();
                m_top = new System.Windows.Forms.TextBox();
                m_left = new System.Windows.Forms.TextBox();
                m_right = new System.Windows.Forms.TextBox();
                m_bottom = new System.Windows.Forms.TextBox();
                this.SuspendLayout();
                m_apply.Name = "m_apply";
                m_apply.Text = Res.getActionInfo(ResIDs.CHART_COMPONENT_APPLY_BUTTON_ACTION).getText();
                m_apply.Enabled = false;
                m_apply.Click += new System.EventHandler(this.applyClick);
                m_lblTop.Name = "m_lblTop";
                m_lblTop.Text = Res.getActionInfo(ResIDs.CHART_COMPONENT_TOP_LABEL_ACTION).getText();
                m_lblLeft.Name = "m_lblLeft";
                m_lblLeft.Text = Res.getActionInfo(ResIDs.CHART_COMPONENT_LEFT_LABEL_ACTION).getText();
                m_lblRight.Name = "m_lblRight";
                m_lblRight.Text = Res.getActionInfo(ResIDs.CHART_COMPONENT_RIGHT_LABEL_ACTION).getText();
                m_lblBottom.Name = "m_lblBottom";
                m_lblBottom.Text = Res.getActionInfo(ResIDs.CHART_COMPONENT_BOTTOM_LABEL_ACTION).getText();
                m_top.Name = "m_top";
                m_top.Multiline = true;
                m_top.AcceptsReturn = true;
                m_top.Text = m_enclosing.m_chart.TitleTop.Text;
                m_top.TextChanged += new System.EventHandler(this.textChanged);
                m_left.Name = "m_left";
                m_left.Multiline = true;
                m_left.AcceptsReturn = true;
                m_left.Text = m_enclosing.m_chart.TitleLeft.Text;
                m_left.TextChanged += new System.EventHandler(this.textChanged);
                m_right.Name = "m_right";
                m_right.Multiline = true;
                m_right.AcceptsReturn = true;
                m_right.Text = m_enclosing.m_chart.TitleRight.Text;
                m_right.TextChanged += new System.EventHandler(this.textChanged);
                m_bottom.Name = "m_bottom";
                m_bottom.Multiline = true;
                m_bottom.AcceptsReturn = true;
                m_bottom.Text = m_enclosing.m_chart.TitleBottom.Text;
                m_bottom.TextChanged += new System.EventHandler(this.textChanged);
                this.Controls.Add(m_apply);
                this.Controls.Add(m_lblTop);
                this.Controls.Add(m_lblLeft);
                this.Controls.Add(m_lblRight);
                this.Controls.Add(m_lblBottom);
                this.Controls.Add(m_top);
                this.Controls.Add(m_left);
                this.Controls.Add(m_right);
                this.Controls.Add(m_bottom);
                this.Name = "TitlesControl";
                this.Size = new System.Drawing.Size(250, 250);
                this.ResumeLayout(false);
            }
            /// <summary>
            /// Applies the titles through the same path as the dialog's validation, but without
            /// closing the dialog; Apply stays enabled afterwards.
            /// </summary>
            private void  applyClick(System.Object sender, System.EventArgs e)
            {
                isValidInput();
                return ;
            }
            /// <summary>
            /// An edit to any of the four boxes enables Apply, which starts disabled.
            /// </summary>
            private void  textChanged(System.Object sender, System.EventArgs e)
            {
                m_apply.Enabled = true;
                return ;
            }
            /// <summary>
            /// The dialog hosts the Apply button through this extension, placed according to
            /// getExtensionLocation.
            /// </summary>
            public virtual System.Object getButtonExtension()
            {
                return m_apply;
            }
            public virtual int getExtensionLocation()
            {
                return 1;
            }
            /// <summary>
            /// Copies all four boxes to the chart titles, empty text included, and always accepts.
            /// </summary>
            public virtual bool isValidInput()
            {
                m_enclosing.m_chart.TitleTop.Text = m_top.Text;
                m_enclosing.m_chart.TitleLeft.Text = m_left.Text;
                m_enclosing.m_chart.TitleRight.Text = m_right.Text;
                m_enclosing.m_chart.TitleBottom.Text = m_bottom.Text;
                return true;
            }
        }
        /// <summary>
        /// Combo entry pairing a 2D chart type with an optional 3D one, plus its display text and
        /// icon; the same instance is stored under both keys in the lookup tables.
        /// </summary>
        private class ChartTypeData
        {
            private void  InitializeBlock()
            {
                m_has3D = false;
            }
            /// <summary>
            /// 2D-only form: m_type3D keeps its default value and has3D reports false, so callers
            /// check has3D before get3D.
            /// </summary>
            public ChartTypeData(ChartComponent enclosing, ChartType type2D, System.String display, IconInfo icon)
            {
                InitializeBlock();
                this.m_enclosing = enclosing;
                m_type2D = type2D;
                m_display = display;
                m_icon = icon;
                m_has3D = false;
                return ;
            }
            /// <summary>
            /// Paired form used for types that have a 3D variant; has3D reports true.
            /// </summary>
            public ChartTypeData(ChartComponent enclosing, ChartType type2D, ChartType type3D, System.String display, IconInfo icon)
            {
                InitializeBlock();
                this.m_enclosing = enclosing;
                m_type2D = type2D;
                m_type3D = type3D;
                m_display = display;
                m_icon = icon;
                m_has3D = true;
                return ;
            }
            public virtual ChartType get2D()
            {
                return m_type2D;
            }
            public virtual ChartType get3D()
            {
                return m_type3D;
            }
            public virtual bool has3D()
            {
                return m_has3D;
            }
            public virtual System.String getDisplay()
            {
                return m_display;
            }
            public virtual IconInfo getIcon()
            {
                return m_icon;
            }
            /// <summary>
            /// The combo column renders rows through ToString, so each entry shows its display
            /// text.
            /// </summary>
            public override System.String ToString()
            {
                return this.getDisplay();
            }
            private ChartType m_type2D;
            private ChartType m_type3D;
            private System.String m_display;
            private IconInfo m_icon;
            private bool m_has3D;
            private ChartComponent m_enclosing;
        }
        /// <summary>
        /// Read-only list model over the chart-type entries, with exactly one column.
        /// </summary>
        public class ChartTypesTableModel : com.elrevia.tormelin.gui.model.ITableModel
        {
            private com.elrevia.tormelin.gui.model.ITableColumn m_column;
            private ChartComponent m_enclosing;
            private readonly ArrayList m_data;
            public virtual int getRowCount()
            {
                return m_data.Count;
            }
            public virtual int getColumnCount()
            {
                return 1;
            }
            /// <summary>
            /// The column ignores its index and is created once, then cached.
            /// </summary>
            public virtual com.elrevia.tormelin.gui.model.ITableColumn getTableColumn(int col)
            {
                if (m_column == null)
                {
                    m_column = new ChartComponent.ChartTypesTableModel.ChartTypeColumn(this);
                }
                return m_column;
            }
            /// <summary>
            /// Row indexes go straight to the list, so an index outside 0 to count minus one
            /// throws.
            /// </summary>
            public virtual System.Object getRowObject(int row)
            {
                return m_data[row];
            }
            /// <summary>
            /// Keeps the list by reference; initCharts builds a new list on each call.
            /// </summary>
            public ChartTypesTableModel(ChartComponent enclosing, ArrayList selectedTypes)
            {
                this.m_enclosing = enclosing;
                m_data = selectedTypes;
                return ;
            }

            /// <summary>
            /// The single column shown by the combo: empty header text, leading alignment, and each
            /// entry's own icon.
            /// </summary>
            public class ChartTypeColumn : com.elrevia.tormelin.gui.model.ITableColumn
            {
                private ChartComponent.ChartTypesTableModel m_enclosing;
                /// <summary>
                /// Uses the row's ToString, which for ChartTypeData is its display text.
                /// </summary>
                public virtual System.String getDisplayValue(System.Object rowObject)
                {
                    return rowObject.ToString();
                }
                public virtual System.String getColumnDisplayName()
                {
                    return ChartComponent.EMPTY;
                }
                public virtual com.elrevia.tormelin.gui.model.HAlign getHorizontalAlignment()
                {
                    return HAlign.LEADING;
                }
                /// <summary>
                /// Returns null for anything that is not a ChartTypeData, leaving that row without
                /// an icon.
                /// </summary>
                public virtual IconInfo getIcon(System.Object rowObject)
                {
                    if (rowObject != null && rowObject is ChartTypeData)
                        return ((ChartTypeData)rowObject).getIcon();
                    return null;
                }
                public virtual bool isBold(System.Object rowObject)
                {
                    return false;
                }
                public ChartTypeColumn(ChartComponent.ChartTypesTableModel enclosingInstance)
                {
                    m_enclosing = enclosingInstance;
                }
            }
        }
        /// <summary>
        /// Table view of the model; its three selection hooks are overridden with empty bodies, so
        /// selecting rows triggers nothing in this component.
        /// </summary>
        public class ChartDataTable : Table
        {
            private ChartComponent m_enclosing;
            public override void  startSelection()
            {
                return ;
            }
            public override void  gatherSelection(System.Object o)
            {
                return ;
            }
            public override void  endSelection()
            {
                return ;
            }
            public ChartDataTable(ChartComponent enclosingInstance)
            {
                m_enclosing = enclosingInstance;
            }
        }
    }
}
