/*
 * Holds the chart operation codes 0 to 7 and their ID strings, and maps a code to its string
 * through a static table filled once in the static constructor. ChartOperation and
 * ChartToggleOperation use getOperationName for their IDs.
 */
using System.Collections;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class ChartOperationConstants 
	{
		public const int SAVE_CHART_OP = 0, TOGGLE_3D_OP = 1, TOGGLE_LEGEND_OP = 2, TOGGLE_VERTICAL_LINES_OP = 3, TOGGLE_HORIZONTAL_LINES_OP = 4, EDIT_TITLES_OP = 5, TOGGLE_TABLE_OP = 6, EDIT_COLORS_OP = 7;

		public const string SAVE_CHART_OP_NAME = "tormelin.chart.save", TOGGLE_3D_OP_NAME = "tormelin.chart.toggle3D", TOGGLE_LEGEND_OP_NAME = "tormelin.chart.toggleLegend", TOGGLE_VERTICAL_LINES_OP_NAME = "tormelin.chart.toggleVertical", TOGGLE_HORIZONTAL_LINES_OP_NAME = "tormelin.chart.toggleHorizontal", EDIT_TITLES_OP_NAME = "tormelin.chart.editTitles", TOGGLE_TABLE_OP_NAME = "tormelin.chart.toggleTable", EDIT_COLORS_OP_NAME = "tormelin.chart.changeColors";

		private static com.elrevia.tormelin.gui.util.Hashtable m_table;

        /// <summary>
        /// Private constructor, since only static members are used.
        /// </summary>
        private ChartOperationConstants()
        {
        }

		static ChartOperationConstants()
		{
			// Keys are boxed as java.lang.Integer, so lookups must box the code the same way, as
			// getOperationName does.
			m_table = new com.elrevia.tormelin.gui.util.Hashtable();
			m_table.put(new java.lang.Integer(SAVE_CHART_OP), SAVE_CHART_OP_NAME);
			m_table.put(new java.lang.Integer(TOGGLE_3D_OP), TOGGLE_3D_OP_NAME);
			m_table.put(new java.lang.Integer(TOGGLE_LEGEND_OP), TOGGLE_LEGEND_OP_NAME);
			m_table.put(new java.lang.Integer(TOGGLE_VERTICAL_LINES_OP), TOGGLE_VERTICAL_LINES_OP_NAME);
			m_table.put(new java.lang.Integer(TOGGLE_HORIZONTAL_LINES_OP), TOGGLE_HORIZONTAL_LINES_OP_NAME);
			m_table.put(new java.lang.Integer(EDIT_TITLES_OP), EDIT_TITLES_OP_NAME);
			m_table.put(new java.lang.Integer(TOGGLE_TABLE_OP), TOGGLE_TABLE_OP_NAME);
			m_table.put(new java.lang.Integer(EDIT_COLORS_OP), EDIT_COLORS_OP_NAME);
		}

        /// <summary>
        /// Example: getOperationName(1) boxes 1 and returns "tormelin.chart.toggle3D".
        /// </summary>
        public static string getOperationName(int chartOp)
		{
			return ((string) (m_table.get(new java.lang.Integer(chartOp))));
		}
	}
}
