// Stand-in for the third-party chart's appearance objects (Infragistics.UltraChart.Resources.Appearance):
// grid lines, axes and their labels, titles, legend, data options and the colour model of a chart.
using System.Drawing;
using Infragistics.UltraChart.Shared.Styles;
using Control = System.Windows.Forms.Control;

namespace Infragistics.UltraChart.Resources.Appearance
{
	/// <summary>Base of the parts of a chart: a change redraws the chart they belong to.</summary>
	public abstract class ChartPart
	{
		internal Control m_owner;

		internal void changed()
		{
			if (m_owner != null)
				m_owner.Invalidate();
		}
	}

	public class GridlinesAppearance : ChartPart
	{
		private bool m_visible = true;
		private Color m_color = Color.LightGray;
		private int m_thickness = 1;
		private LineDrawStyle m_drawStyle = LineDrawStyle.Solid;

		public bool Visible { get { return m_visible; } set { m_visible = value; changed(); } }
		public Color Color { get { return m_color; } set { m_color = value; changed(); } }
		public int Thickness { get { return m_thickness; } set { m_thickness = value; changed(); } }
		public LineDrawStyle DrawStyle { get { return m_drawStyle; } set { m_drawStyle = value; changed(); } }
	}

	public class AxisLabels : ChartPart
	{
		private bool m_visible;
		private AxisItemLabelFormat m_itemFormat;
		private AxisSeriesLabelFormat m_seriesFormat = AxisSeriesLabelFormat.NoLabels;
		private TextOrientation m_orientation = TextOrientation.Horizontal;

		internal AxisLabels(Control owner, bool visible, AxisItemLabelFormat itemFormat)
		{
			m_owner = owner;
			m_visible = visible;
			m_itemFormat = itemFormat;
		}

		public bool Visible { get { return m_visible; } set { m_visible = value; changed(); } }
		public AxisItemLabelFormat ItemFormat { get { return m_itemFormat; } set { m_itemFormat = value; changed(); } }
		public AxisSeriesLabelFormat SeriesFormat { get { return m_seriesFormat; } set { m_seriesFormat = value; changed(); } }
		public TextOrientation Orientation { get { return m_orientation; } set { m_orientation = value; changed(); } }

		/// <summary>Whether this axis writes anything at its ticks or items.</summary>
		internal bool shown
		{
			get { return m_visible && (m_itemFormat != AxisItemLabelFormat.NoLabels || m_seriesFormat != AxisSeriesLabelFormat.NoLabels); }
		}
	}

	public class ChartAxis : ChartPart
	{
		private readonly AxisLabels m_labels;
		private GridlinesAppearance m_majorGridLines = new GridlinesAppearance();

		internal ChartAxis(Control owner, bool labelsVisible, AxisItemLabelFormat itemFormat)
		{
			m_owner = owner;
			m_labels = new AxisLabels(owner, labelsVisible, itemFormat);
			m_majorGridLines.m_owner = owner;
		}

		public AxisLabels Labels { get { return m_labels; } }

		public GridlinesAppearance MajorGridLines
		{
			get { return m_majorGridLines; }
			set
			{
				m_majorGridLines = value;
				if (value != null)
					value.m_owner = m_owner;
				changed();
			}
		}
	}

	/// <summary>The axes: X runs along the bottom, Y up the left, Z is the depth of a 3D chart.</summary>
	public class ChartAxes
	{
		private readonly ChartAxis m_x, m_x2, m_y, m_y2, m_z, m_z2;

		internal ChartAxes(Control owner)
		{
			m_x = new ChartAxis(owner, true, AxisItemLabelFormat.ItemLabel);
			m_y = new ChartAxis(owner, true, AxisItemLabelFormat.DataValue);
			m_x2 = new ChartAxis(owner, false, AxisItemLabelFormat.NoLabels);
			m_y2 = new ChartAxis(owner, false, AxisItemLabelFormat.NoLabels);
			m_z = new ChartAxis(owner, false, AxisItemLabelFormat.NoLabels);
			m_z2 = new ChartAxis(owner, false, AxisItemLabelFormat.NoLabels);
		}

		public ChartAxis X { get { return m_x; } }
		public ChartAxis X2 { get { return m_x2; } }
		public ChartAxis Y { get { return m_y; } }
		public ChartAxis Y2 { get { return m_y2; } }
		public ChartAxis Z { get { return m_z; } }
		public ChartAxis Z2 { get { return m_z2; } }
	}

	public class ChartTitle : ChartPart
	{
		private string m_text = "";
		private StringAlignment m_align = StringAlignment.Near;
		private bool m_visible = true;

		internal ChartTitle(Control owner)
		{
			m_owner = owner;
		}

		public string Text { get { return m_text; } set { m_text = value; changed(); } }
		/// <summary>Place of the title along its edge of the chart.</summary>
		public StringAlignment HorizontalAlign { get { return m_align; } set { m_align = value; changed(); } }
		public bool Visible { get { return m_visible; } set { m_visible = value; changed(); } }

		internal bool shown
		{
			get { return m_visible && !string.IsNullOrEmpty(m_text); }
		}
	}

	public class ChartLegend : ChartPart
	{
		private bool m_visible;

		internal ChartLegend(Control owner)
		{
			m_owner = owner;
		}

		/// <summary>A box at the right with the colour and name of each series.</summary>
		public bool Visible { get { return m_visible; } set { m_visible = value; changed(); } }
	}

	/// <summary>How the bound table is read: where row names come from, and which way series run.</summary>
	public class ChartData : ChartPart
	{
		internal string[] m_rowLabels;
		internal string[] m_columnLabels;
		private bool m_useRowLabelsColumn;
		private int m_rowLabelsColumn = -1;
		private bool m_swap;

		internal ChartData(Control owner)
		{
			m_owner = owner;
		}

		/// <summary>Names for the rows in place of the ones read from the table; null for those.</summary>
		public void SetRowLabels(string[] labels)
		{
			m_rowLabels = labels;
			changed();
		}

		/// <summary>Names for the value columns in place of the table's column names; null for those.</summary>
		public void SetColumnLabels(string[] labels)
		{
			m_columnLabels = labels;
			changed();
		}

		/// <summary>
		/// Row names are read from column RowLabelsColumn; otherwise from the first text column.
		/// Takes effect at the next DataBind.
		/// </summary>
		public bool UseRowLabelsColumn { get { return m_useRowLabelsColumn; } set { m_useRowLabelsColumn = value; } }
		public int RowLabelsColumn { get { return m_rowLabelsColumn; } set { m_rowLabelsColumn = value; } }

		/// <summary>Off: each value column is a series over the rows. On: each row is a series over the columns.</summary>
		public bool SwapRowsAndColumns { get { return m_swap; } set { m_swap = value; changed(); } }
	}

	public class ChartColorModel : ChartPart
	{
		private Color[] m_customPalette;
		private ColorModels m_modelStyle = ColorModels.Random;

		internal ChartColorModel(Control owner)
		{
			m_owner = owner;
		}

		public Color[] CustomPalette { get { return m_customPalette; } set { m_customPalette = value; changed(); } }
		public ColorModels ModelStyle { get { return m_modelStyle; } set { m_modelStyle = value; changed(); } }

		/// <summary>
		/// Colour of the n-th series: from the custom palette (repeating) under CustomRandom,
		/// else hues spread round the colour wheel.
		/// </summary>
		internal Color color(int n)
		{
			if (m_modelStyle == ColorModels.CustomRandom && m_customPalette != null && m_customPalette.Length > 0)
				return m_customPalette[n % m_customPalette.Length];
			double hue = (n * 137.508) % 360 / 60.0;
			int i = (int)hue;
			double f = hue - i, v = 0.85, s = 0.7;
			double p = v * (1 - s), q = v * (1 - s * f), t = v * (1 - s * (1 - f));
			double[][] rgb = {
				new double[] { v, t, p }, new double[] { q, v, p }, new double[] { p, v, t },
				new double[] { p, q, v }, new double[] { t, p, v }, new double[] { v, p, q } };
			double[] c = rgb[i % 6];
			return Color.FromArgb((int)(c[0] * 255), (int)(c[1] * 255), (int)(c[2] * 255));
		}
	}
}
