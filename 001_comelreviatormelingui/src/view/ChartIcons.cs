/*
 * Gives each getter an IconInfo that names chartingicons.gif together with its own fixed index.
 * The indices run from 0 to 27 in the order the getters appear, with no gaps and no repeats, so
 * each index belongs to exactly one getter. Every call builds a new IconInfo, and nothing is
 * cached or shared between callers.
 */
#pragma warning disable 108

using com.elrevia.tormelin.gui.util;

namespace com.elrevia.tormelin.gui.view
{
public class ChartIcons
{
	private const string CHARTING_ICONS_FILE = "chartingicons.gif";
	
	/// <summary>
	/// Index 0 is the first entry; each getter below uses the next index in turn.
	/// </summary>
	public static IconInfo getAreaChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 0);
	}
	
	public static IconInfo getBarChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 1);
	}
	
	public static IconInfo getBubbleChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 2);
	}
	
	public static IconInfo getCandleChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 3);
	}
	
	public static IconInfo getColumnChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 4);
	}
	
	public static IconInfo getColumnLineChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 5);
	}
	
	public static IconInfo getDoughnutChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 6);
	}
	
	public static IconInfo getHeatMapChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 7);
	}
	
	public static IconInfo getLineChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 8);
	}
	
	public static IconInfo getPieChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 9);
	}
	
	public static IconInfo getRadarChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 10);
	}
	
	public static IconInfo getScatterChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 11);
	}
	
	public static IconInfo getScatterLineChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 12);
	}
	
	public static IconInfo getSplineChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 13);
	}
	
	public static IconInfo getSplineAreaChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 14);
	}
	
	public static IconInfo getStackBarChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 15);
	}
	
	public static IconInfo getStackColumnChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 16);
	}
	
	public static IconInfo getStepAreaChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 17);
	}
	
	public static IconInfo getStepLineChartIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 18);
	}
	
	public static IconInfo getSaveAsIcon()
	{
		// From here the getters keep the same numbering in the same file; nothing in the code
		// separates them from the earlier entries.
		return new IconInfo(CHARTING_ICONS_FILE, 19);
	}
	
	public static IconInfo get3DViewIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 20);
	}
	
	public static IconInfo getShowVerticalLinesIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 21);
	}
	
	
	public static IconInfo getShowHorizontalLinesIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 22);
	}
	
	public static IconInfo getEditTitlesIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 23);
	}
	
	public static IconInfo getEditFontsIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 24);
	}
	
	public static IconInfo getTableViewIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 25);
	}
	
	public static IconInfo getShowLegendIcon()
	{
		return new IconInfo(CHARTING_ICONS_FILE, 26);
	}
	
	public static IconInfo getEditColorsIcon()
	{
		// 27 is the highest index used in this class.
		return new IconInfo(CHARTING_ICONS_FILE, 27);
	}
}

}
