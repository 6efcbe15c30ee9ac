// Stand-in for the third-party chart's style enumerations (Infragistics.UltraChart.Shared.Styles):
// the chart kinds, axis label formats, label orientation, grid line style and colour models.
namespace Infragistics.UltraChart.Shared.Styles
{
	public enum ChartType
	{
		AreaChart, AreaChart3D, BarChart, BarChart3D, BubbleChart, CandleChart, ColumnChart,
		ColumnChart3D, ColumnLineChart, DoughnutChart, HeatMapChart, HeatMapChart3D, LineChart,
		LineChart3D, PieChart, PieChart3D, RadarChart, ScatterChart, ScatterLineChart,
		SplineAreaChart, SplineChart, Stack3DBarChart, Stack3DColumnChart, StackBarChart,
		StackColumnChart, StepAreaChart, StepLineChart
	}

	/// <summary>What an axis writes at its items: nothing, the item names, or the values.</summary>
	public enum AxisItemLabelFormat { NoLabels, ItemLabel, DataValue }

	/// <summary>Whether an axis writes the series names.</summary>
	public enum AxisSeriesLabelFormat { NoLabels, SeriesLabel }

	public enum TextOrientation { Horizontal, VerticalLeftFacing }

	public enum LineDrawStyle { Solid }

	/// <summary>Random: colours the chart picks itself; CustomRandom: the colours of the custom palette.</summary>
	public enum ColorModels { Random, CustomRandom }
}
