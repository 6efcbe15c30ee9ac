using System;
using com.elrevia.tormelin.gui.util;
using com.elrevia.tormelin.gui.view;
using com.tormelin.util;
using System.ComponentModel;

namespace com.elrevia.tormelin.gui.model
{
    /// <summary> class to bundle all chart items in one object</summary>
    /// <version>  $Revision:   1.7  $
    /// </version>
    public partial class ChartModel:ITableModel
    {
        
        /// <summary> report name</summary>
        private string m_chartName;
        /// <summary> use all displayed item(s) flag</summary>
        private bool m_useAllItems;
        /// <summary> orientation of the chart</summary>
        private int m_orientation;
        /// <summary> selected item(s)</summary>
        private IViewMembers m_selItems;
        /// <summary> all shown items</summary>
        private IViewMembers m_allItems;

        /// <summary> vector containing all series</summary>
        private IChartSeries[] m_series;
        /// <summary> selected series</summary>
        private IChartSeries[] m_selectedSeries;
        /// <summary> vector containing all x axis serieses</summary>
        private IChartSeries[] m_xSeries;
        /// <summary> vector containing all y axis serieses</summary>
        private IChartSeries[] m_ySeries;
        /// <summary> selected x axis series</summary>
        private IChartSeries m_selXSeries;
        /// <summary> selected y axis series</summary>
        private IChartSeries m_selYSeries;

        /// <summary> if true, chart is cumulative (stacked bar chart)</summary>
        private bool m_cumulative;
        /// <summary> if true, chart is a timeseries chart</summary>
        private bool m_isTimeSeries;
        /// <summary> tracking interval for timeseries (daily, weekly, etc...)</summary>
        private string m_trackingInterval;
        /// <summary> if true, non restrictive chart is included</summary>
        private bool m_nonRestrictive;
        /// <summary> if true, limit dates is active</summary>
        private bool m_limitDates;
        /// <summary> user specified date limits</summary>
        private java.util.Date[] m_limits;

        /// <summary>list-of-values</summary>
        private GroupNode[] m_grouping;
        /// <summary> groupnode series</summary>
        private GroupNodeChartSeries m_groupSeries;

        /// <summary> quote</summary>
        private const string QUOTE_CHAR = "\"";
        /// <summary> forwardslash</summary>
        private const string FORWARD_SLASH_CHAR = "/";
        /// <summary> question</summary>
        private const string QUESTION_MARK_CHAR = "?";
        /// <summary> colon</summary>
        private const string COLON_CHAR = ":";
        /// <summary> less-than</summary>
        private const string LESS_THAN_CHAR = "<";
        /// <summary> pipe</summary>
        private const string PIPE_CHAR = "|";
        /// <summary> backslash</summary>
        private const string BACK_SLASH_CHAR = "\\";
        /// <summary> greater-than</summary>
        private const string GREATER_THAN_CHAR = ">";
        /// <summary> star</summary>
        private const string STAR_CHAR = "*";

        /// <summary> tracking interval indicator ondaily basis</summary>
        public static string TRACKING_DAILY_INTERVAL;
        /// <summary> tracking interval indicator onweekly basis</summary>
        public static string TRACKING_WEEKLY_INTERVAL;
        /// <summary> tracking interval indicator onmonthly basis</summary>
        public static string TRACKING_MONTHLY_INTERVAL;
        public static int PORTRAIT_ORIENTATION;
        public static int LANDSCAPE_ORIENTATION;

        /// <summary> empty string</summary>
        private const string EMPTY = "";
        /// <summary> one space string</summary>
        private const string ONE_SPACE = " ";

        // model
        /// <summary> Columns that populate the categories(x-axis) and Serieses (y-axis) components
        /// of the chart. </summary>
        private ITableColumn[] m_columns;
        /// <summary> The data used for the categories(x-axis) and Series(y-axis) components
        /// of the chart. </summary>
        private object[][] m_rowData;

        /// <summary> shared calendar for date interval computations</summary>
        private static java.util.GregorianCalendar m_calendar;

        /// <summary> date format for monthly chart</summary>
        private java.text.SimpleDateFormat m_monthFormat;
        
        static ChartModel()
        {
            TRACKING_DAILY_INTERVAL = "daily";
            TRACKING_WEEKLY_INTERVAL = "weekly";
            TRACKING_MONTHLY_INTERVAL = "monthly";
            PORTRAIT_ORIENTATION = 0;
            LANDSCAPE_ORIENTATION = 1;
            m_calendar = new java.util.GregorianCalendar();
        }

        /// <summary> 
        /// Default constructor
        /// </summary>
        public ChartModel()
        {
            m_useAllItems = true;
            m_orientation = PORTRAIT_ORIENTATION;
            m_selItems = null;
            m_allItems = null;
            
            m_series = null;
            m_selectedSeries = null;
            m_isTimeSeries = false;
            m_grouping = null;
            m_groupSeries = null;
            
            m_xSeries = null;
            m_ySeries = null;
            m_selXSeries = null;
            m_selYSeries = null;
            m_chartName = EMPTY;
            m_cumulative = false;
            m_trackingInterval = TRACKING_DAILY_INTERVAL;
            m_nonRestrictive = false;
            m_limitDates = false;
            m_limits = null;
            
            m_rowData = null;
            m_columns = null;
            
            m_monthFormat = new java.text.SimpleDateFormat("MMMM, yyyy");
        }

        /// <summary> 
        /// returns date string based on tracking interval selection
        /// </summary>
        /// <param name="raw">raw date</param>
        /// <param name="interval">tracking interval</param>
        public static java.util.Date computeDateInterval(java.util.Date raw, string interval)
        {                           
            // Works on a single static calendar shared by every caller, so two threads computing
            // intervals at once overwrite each other's calendar state. The returned Date is read
            // from that same calendar after all adjustments are made.
            m_calendar.setTime(raw);
            // Time of day is cleared first so that two raw dates on the same day map to the same
            // interval date. Without it, daily buckets would differ by their time and never group
            // together.
            m_calendar.set(java.util.Calendar.HOUR_OF_DAY, 0);
            m_calendar.set(java.util.Calendar.MINUTE, 0);
            m_calendar.set(java.util.Calendar.SECOND, 0);
            m_calendar.set(java.util.Calendar.MILLISECOND, 0);
            
            // Daily needs nothing beyond the cleared time, so this branch is empty. An interval
            // string that matches none of the three constants also falls through here and gets
            // daily behaviour.
            if (StringHelper.Equals(interval, TRACKING_DAILY_INTERVAL))
            {
            }
            else if (StringHelper.Equals(interval, TRACKING_WEEKLY_INTERVAL))
            {
                // The first day of the week comes from the calendar's locale, so weekly buckets
                // start on a locale-dependent day.
                int firstOfWeek = m_calendar.getFirstDayOfWeek();
                int currDayOfWeek = m_calendar.get(java.util.Calendar.DAY_OF_WEEK);
                
                // compute the amount of diff to derive start of week date
                int offset = 0;
                // Offset is the number of days back to the start of the week. For example, with
                // the first day as Sunday (1) and the current day as Wednesday (4), the offset is
                // 3. With the first day as Monday (2) and the current day as Sunday (1), the
                // offset is 7 - (2 - 1) = 6.
                if (currDayOfWeek > firstOfWeek)
                    offset = currDayOfWeek - firstOfWeek;
                else if (currDayOfWeek < firstOfWeek)
                    offset = 7 - (firstOfWeek - currDayOfWeek);
                
                // adjust current calculated date of the week accordingly
                for (int x = 0; x < offset; x++)
                {
                    // roll changes only the day-of-week field and never carries into another week,
                    // so stepping back never crosses into the previous week or month.
                    // currDayOfWeek is decremented alongside it but is not read after the loop.
                    m_calendar.roll(java.util.Calendar.DAY_OF_WEEK, false);
                    currDayOfWeek -= 1;
                }
            }
            else if (StringHelper.Equals(interval, TRACKING_MONTHLY_INTERVAL))
            {
                // Steps the day of the month back to 1 one day at a time. For example, the 17th
                // takes 16 rolls. roll keeps the month and year unchanged.
                int currDayOfMonth = m_calendar.get(java.util.Calendar.DAY_OF_MONTH);
                for (int x = 0; x < (currDayOfMonth - 1); x++)
                    m_calendar.roll(java.util.Calendar.DAY_OF_MONTH, false);
            }
            
            return m_calendar.getTime();
        }

        /// <summary> 
        /// returns a collection of Date objects defining the boundaries 
        /// of an interval from 1st Date to 2nd Date
        /// </summary>
        /// <param name="a">appropriate interval launch from date</param>
        /// <param name="b">last tracked date target</param>
        /// <param name="interval">interval selection</param>
        public static java.util.Date[] getIntermediateIntervals(java.util.Date a, java.util.Date b, string interval)
        {
            
            java.util.Date start = null;
            java.util.Date end = null;
            
            // Equal dates yield an empty array. Otherwise the earlier date becomes start and the
            // later one becomes end, so the argument order does not matter.
            int diff = compareDates(a, b);
            if (diff == 0)
                return new java.util.Date[0];
            else
            {
                start = (diff >= 0)?b:a;
                end = (diff >= 0)?a:b;
            }
            
            // Advancing always starts from start itself, not from a normalized interval date. The
            // boundaries therefore keep start's time of day and day of month.
            m_calendar.setTime(start);
            java.util.Date intDate = start;
            
            ObjectList list = new ObjectList();
            // Only dates strictly between start and end are collected. start is skipped by the
            // reference check below, and end stops the loop. For example, daily from the 1st to
            // the 4th yields the 2nd and the 3rd.
            while (compareDates(intDate, end) < 0)
            {
                // Skips only the very first pass, because intDate is the start reference just
                // once. Later dates are fresh objects from getTime.
                if (intDate != start)
                    list.add(intDate);
                
                // If the interval matches none of the constants, the calendar never advances.
                // intDate then stays at a value below end and the loop does not terminate.
                if (StringHelper.Equals(interval, TRACKING_DAILY_INTERVAL))
                    m_calendar.add(java.util.Calendar.DAY_OF_YEAR, 1);
                else if (StringHelper.Equals(interval, TRACKING_WEEKLY_INTERVAL))
                    m_calendar.add(java.util.Calendar.WEEK_OF_YEAR, 1);
                else if (StringHelper.Equals(interval, TRACKING_MONTHLY_INTERVAL))
                    m_calendar.add(java.util.Calendar.MONTH, 1);
                
                // A monthly add from the 31st clamps to the month's last day, and later months
                // continue from that clamped day.
                intDate = m_calendar.getTime();
            }
            
            java.util.Date[] ret = new java.util.Date[list.size()];
            list.toArray(ret);
            return ret;
        }

        /// <summary>
        /// compares first and second date and returns their date and time comparison
        /// </summary>
        /// <param name="a">first</param>
        /// <param name="b">second</param>
        public static int compareDates(java.util.Date a, java.util.Date b)
        {
            // A null argument throws here. Only the millisecond values are compared, so two Dates
            // equal in time compare as 0.
            if (a.getTime() < b.getTime())
                return - 1; // less than
            else if (a.getTime() == b.getTime())
                return 0; // compare
            
            return 1; // greater than
        }

        /// <summary>
        /// prepares chart series and axis has defaulted by the filter
        /// </summary>
        ///<param name="f">filter</param>
        ///<param name="pi">TormeLin SDK type instance</param>
        ///<param name="correlationSeries">flag if the intiailization is for a correlation chart</param>
        public virtual void initByFilter(com.tormelin.Filter f, PropertyInstance pi, bool correlationSeries)
        {
            // A null filter leaves every series array unchanged.
            if (f != null)
            {
                ObjectList tmp = new ObjectList();
                // Only filter columns whose property still exists on the type and is accepted by
                // pi become series. The others are silently dropped.
                com.tormelin.Type aType = f.getType();
                
                System.Collections.IEnumerator f11 = f.getColumns().GetEnumerator();
                int propID;
                com.tormelin.Property prop;
                for (; f11.MoveNext(); )
                {
                    com.tormelin.Filter.Column c = (com.tormelin.Filter.Column) f11.Current;
                    propID = c.getProperty().getID();
                    prop = aType.getProperties().find(propID);
                    if (prop != null && pi.isInstance(prop))
                        tmp.add(new PropertyChartSeries(prop));
                }
                
                PropertyChartSeries[] tmpArr = new PropertyChartSeries[tmp.size()];
                tmp.toArray(tmpArr);
                
                // sort series
                L10N.sort(tmpArr, new ToStringView(this));
                
                // set series and axis series
                if (correlationSeries)
                {
                    // Correlation charts use only the axis arrays, and the plain series array is
                    // cleared so updateTableModel does not treat this as a simple chart.
                    m_series = null;
                    m_xSeries = tmpArr;
                    // The Y array is a separate copy, so reordering or replacing entries in one
                    // axis array does not affect the other. The series objects themselves are
                    // shared.
                    m_ySeries = new PropertyChartSeries[tmpArr.Length];
                    System.Array.Copy(tmpArr, 0, m_ySeries, 0, tmpArr.Length);
                }
                else
                {
                    // A distribution or time-series chart clears the axis arrays so that a
                    // previous correlation setup does not linger.
                    m_xSeries = null;
                    m_ySeries = null;
                    m_series = tmpArr;
                }
            }
       }

        /// <summary>
        /// prepares chart to be used with a group node 'list-of-values' data and popupates
        /// chart with series based on group nodes
        /// </summary>
        /// <param name="grouping">group node</param>
        public virtual void initByGroupNodes(GroupNode[] grouping)
        {
            m_grouping = grouping;
            // The group series captures the current item sets. Later changes reach it only through
            // setUseAllItems, setSelectedItems and setAllItems, which forward to it.
            m_groupSeries = new GroupNodeChartSeries(m_allItems, isUseAllItems() ? m_allItems : m_selItems);
        }

        /// <summary>
        /// sets chart to use all passed selected items (usually by a table wiew target)
        /// </summary>
        ///<param name="useAll">flag to use all</param>
        public virtual void setUseAllItems(bool useAll)
        {
            m_useAllItems = useAll;
            // Keeps the group series' selection in step with the flag. When the flag is true it
            // receives all items, otherwise the current selection.
            if (m_groupSeries != null)
                m_groupSeries.setSelectedItems((useAll)?m_allItems:m_selItems);
        }

        /// <summary>
        /// returns if the chart uses all passed selected items
        /// </summary>
        public virtual bool isUseAllItems()
        {
            return m_useAllItems;
        }

        /// <summary>
        /// sets the orientation of the series
        /// </summary>
        /// <param name="orientation">orientation value</param>
        public virtual void setOrientation(int orientation)
        {
            m_orientation = orientation;
        }

        /// <summary>
        /// returns the orientation of the chart
        /// </summary>
        public virtual int getOrientation()
        {
            return m_orientation;
        }

        /// <summary>
        /// sets the name of the chart
        /// </summary>
        /// <param name="name">name</param>
        public virtual void setChartName(string name)
        {
            m_chartName = name;
        }

        /// <summary>
        /// returns the name of the chart
        /// </summary>
        public virtual string getChartName()
        {
            return m_chartName;
        }

        /// <summary>
        /// sets the specified items to be shown in the table
        /// </summary>
        /// <param name="items">items</param>
        public virtual void setSelectedItems(IViewMembers items)
        {
            m_selItems = items;
            // The selection is forwarded only while the all-items flag is off. Otherwise the group
            // series keeps showing all items.
            if ((m_groupSeries != null) && (!isUseAllItems()))
                m_groupSeries.setSelectedItems(items);
        }

        /// <summary>
        /// returns the selected items to be shown in the table
        /// </summary>
        public virtual IViewMembers getSelectedItems()
        {
            return m_selItems;
        }

        /// <summary>
        /// sets all the items to be shown in the table
        /// </summary>
        /// <param name="items">all items</param>
        public virtual void setAllItems(IViewMembers items)
        {
            m_allItems = items;
            if (m_groupSeries != null)
            {
                // All items also become the group series' selection when the all-items flag is on,
                // matching setUseAllItems.
                m_groupSeries.setAllItems(items);
                if (isUseAllItems())
                    m_groupSeries.setSelectedItems(items);
            }
        }

        /// <summary>
        /// returns all the items to be shown in the table
        /// </summary>
        public virtual IViewMembers getAllItems()
        {
            return m_allItems;
        }

        /// <summary>
        /// returns all chart series
        /// </summary>
        public virtual IChartSeries[] getChartSeries()
        {
            return m_series;
        }

        /// <summary>
        /// sets the selected chart series
        /// </summary>
        public virtual void setSelectedChartSeries(IChartSeries[] series)
        {
            m_selectedSeries = series;
        }

        /// <summary>
        /// returns the selected chart series
        /// </summary>
        public virtual IChartSeries[] getSelectedChartSeries()
        {
            return m_selectedSeries;
        }

        /// <summary>
        /// returns all x-axis series
        /// </summary>
        public virtual IChartSeries[] getXSeries()
        {
            return m_xSeries;
        }

        /// <summary>
        /// sets the selected x series
        /// </summary>
        public virtual void setSelectedXSeries(IChartSeries xSeries)
        {
            m_selXSeries = xSeries;
        }

        /// <summary>
        /// returns the selected x-axis series
        /// </summary>
        public virtual IChartSeries getSelectedXSeries()
        {
            return m_selXSeries;
        }

        /// <summary>
        /// returns all y-axis series
        /// </summary>
        public virtual IChartSeries[] getYSeries()
        {
            return m_ySeries;
        }

        /// <summary>
        /// sets the selected y series
        /// </summary>
        public virtual void setSelectedYSeries(IChartSeries ySeries)
        {
            m_selYSeries = ySeries;
        }

        /// <summary>
        /// returns the selected y-axis series
        /// </summary>
        public virtual IChartSeries getSelectedYSeries()
        {
            return m_selYSeries;
        }

        /// <summary>
        /// returns the group series
        /// </summary>
        public virtual IChartSeries getGroupSeries()
        {
            return m_groupSeries;
        }

        /// <summary>
        /// sets if this chart is a time series chart
        /// </summary>
        /// <param name="value">time series flag</param>
        public virtual void setIsTimeSeries(bool value)
        {
            m_isTimeSeries = value;
        }

        /// <summary>
        /// returns if this chart is a time series chart
        /// </summary>
        public virtual bool isTimeSeries()
        {
            return m_isTimeSeries;
        }

        /// <summary>
        /// set flag to compute for cumulative totals if true
        /// </summary>
        /// <param name="cumulative">cumulative flag</param>
        public virtual void setCumulativeTotals(bool cumulative)
        {
            m_cumulative = cumulative;
        }

        /// <summary>
        /// returns if the cumulative setting is selected
        /// </summary>
        public virtual bool isCumulativeTotals()
        {
            return m_cumulative;
        }

        /// <summary>
        /// set flag to include non restrictive change request views
        /// </summary>
        ///<param name="nonRestrictive">flag to include non restrictive</param>
        public virtual void setIncludeNonRestrictive(bool nonRestrictive)
        {
            m_nonRestrictive = nonRestrictive;
        }

        /// <summary>
        /// returns if the include non restrictive selection is enabled
        /// </summary>
        public virtual bool isIncludeNonRestrictive()
        {
            return m_nonRestrictive;
        }

        /// <summary>
        /// set boolean value to limit dates if true
        /// </summary>
        /// <param name="limit">flag to narrow result set between 2 dates</param>
        public virtual void setLimitDates(bool limit)
        {
            m_limitDates = limit;
        }

        /// <summary>
        /// returns if the result set should be narrowed down between 2 dates
        /// </summary>
        public virtual bool isLimitDates()
        {
            return m_limitDates;
        }

        /// <summary>
        /// sets the date range to narrow the search results
        /// </summary>
        /// <param name="from">start range</param>
        /// <param name="to">end range</param>
        public virtual void setDateLimits(java.util.Date from, java.util.Date to)
        {
            // Limits are stored only as a pair. Passing either bound as null clears both, and
            // withinLimits treats the missing pair as unlimited.
            if (from != null && to != null)
            {
                m_limits = new java.util.Date[]
                {from, to};
            }
                
            else
                m_limits = null;
        }

        /// <summary>
        /// returns the date range to narrow the search results
        /// </summary>
        public virtual java.util.Date[] getDateLimits()
        {
            return m_limits;
        }

        /// <summary>
        /// sets the tracking interval
        /// </summary>
        public virtual void setTrackingInterval(string interval)
        {
            // A null interval is ignored, so the previous interval, daily by default, stays in
            // effect.
            if (interval != null)
                m_trackingInterval = interval;
        }

        /// <summary>
        /// returns the tracking interval
        /// </summary>
        public virtual string getTrackingInterval()
        {
            return m_trackingInterval;
        }

        /// <summary> 
        /// Sets up the chart for display. It will recognize a distribution chart, correlation
        /// chart and time series chart
        /// </summary>
        public virtual void updateTableModel()
        {
            IViewMembers items;

            items = getSelectedItems();
            // The all-items flag overrides any selection.
            if (isUseAllItems())
                items = getAllItems();
     
            // clear table model information
            m_rowData = null;
            // Both arrays are cleared before rebuilding. If no branch below applies, row and
            // column counts report 0.
            m_columns = null;

            // switch to chart population based on setting
            if (items != null)
            {   
                // The order of the checks decides the chart kind when several settings are
                // present. A selected series on a non-time-series chart always wins over grouping
                // and axes. Grouping wins over correlation axes, and a time-series chart is built
                // only when none of the earlier branches match.
                if (!isTimeSeries() && getSelectedChartSeries() != null)
                    setupSimpleChart(items);
                else if (m_grouping != null && m_groupSeries != null)
                    setupDistributionChart();
                else if (getSelectedXSeries() != null && getSelectedYSeries() != null)
                    setupCorrelationChart(items);
                else if (isTimeSeries() && getSelectedChartSeries() != null)
                    setupTimeSeriesChart(items);
            }
        }

        /// <summary>
        /// One row per item: its primary descriptor, then the value of each selected series.
        /// </summary>
        private void setupSimpleChart(IViewMembers items)
        {
            IChartSeries[] series = getSelectedChartSeries();
            m_columns = new ITableColumn[series.Length + 1];
            m_columns[0] = new SimpleCategoryColumn(this);
            for (int i = 0; i < series.Length; i++)
                m_columns[i + 1] = new SimpleSeriesColumn(this, i + 1, series);
            m_rowData = new object[items.size()][];
            for (int r = 0; r < items.size(); r++)
            {
                com.tormelin.ViewMember item = items.getAt(r);
                object[] row = new object[series.Length + 1];
                row[0] = SDKDisplayNames.getItemPrimaryDescriptor(item);
                for (int i = 0; i < series.Length; i++)
                    row[i + 1] = valueOrZero(series[i].getValue(item));
                m_rowData[r] = row;
            }
        }

        /// <summary>
        /// One row per group node: its text and how many of the charted items fall into it.
        /// </summary>
        private void setupDistributionChart()
        {
            m_columns = new ITableColumn[] {new DistributionCategoryColumn(this), new DistributionStatusColumn(this)};
            m_rowData = new object[m_grouping.Length][];
            for (int i = 0; i < m_grouping.Length; i++)
                m_rowData[i] = new object[] {m_grouping[i].getText(), valueOrZero(m_groupSeries.getValue(m_grouping[i]))};
        }

        /// <summary>
        /// One row per item: its primary descriptor, its x value and its y value.
        /// </summary>
        private void setupCorrelationChart(IViewMembers items)
        {
            m_columns = new ITableColumn[] {new CorrelationCategoryColumn(this), new CorrelationXColumn(this), new CorrelationYColumn(this)};
            m_rowData = new object[items.size()][];
            for (int r = 0; r < items.size(); r++)
            {
                com.tormelin.ViewMember item = items.getAt(r);
                m_rowData[r] = new object[] {SDKDisplayNames.getItemPrimaryDescriptor(item), valueOrZero(m_selXSeries.getValue(item)), valueOrZero(m_selYSeries.getValue(item))};
            }
        }

        /// <summary>
        /// One row per interval date in ascending order: the date, then for each selected series
        /// how many item dates fall into that interval. Dates outside the limits are left out;
        /// intervals without any date are added only when non restrictive is set, and cumulative
        /// totals add up the counts from the first interval on.
        /// </summary>
        private void setupTimeSeriesChart(IViewMembers items)
        {
            IChartSeries[] series = getSelectedChartSeries();
            java.util.Date[] limits = isLimitDates() ? getDateLimits() : null;
            ObjectMap intervals = new ObjectMap();
            ObjectList dates = new ObjectList();
            for (int r = 0; r < items.size(); r++)
            {
                com.tormelin.ViewMember item = items.getAt(r);
                for (int i = 0; i < series.Length; i++)
                {
                    java.util.Date date = toJavaDate(series[i].getValue(item));
                    if (date == null || (limits != null && !withinLimits(date, limits[0], limits[1])))
                        continue;
                    string key = computeDateInterval(date, m_trackingInterval).getTime().ToString();
                    DateSeries ds = (DateSeries) intervals.get(key);
                    if (ds == null)
                    {
                        ds = new DateSeries(this, date, m_trackingInterval);
                        intervals.put(key, ds);
                        dates.add(ds);
                    }
                    if (ds.hasChartSeries(series[i]))
                        ds.incCounter(series[i]);
                    else
                        ds.addSeries(series[i]);
                }
            }
            DateSeries[] sorted = new DateSeries[dates.size()];
            dates.toArray(sorted);
            QuickSort.sortArray(sorted, new DateSeriesComparator(this));
            if (isIncludeNonRestrictive() && sorted.Length > 1)
            {
                ObjectList all = new ObjectList();
                for (int d = 0; d < sorted.Length; d++)
                {
                    if (d > 0)
                    {
                        java.util.Date[] gaps = getIntermediateIntervals(sorted[d - 1].getDateInterval(), sorted[d].getDateInterval(), m_trackingInterval);
                        for (int g = 0; g < gaps.Length; g++)
                            all.add(new DateSeries(this, gaps[g], m_trackingInterval));
                    }
                    all.add(sorted[d]);
                }
                sorted = new DateSeries[all.size()];
                all.toArray(sorted);
            }
            m_columns = new ITableColumn[series.Length + 1];
            m_columns[0] = new TimeSeriesDateColumn(this);
            for (int i = 0; i < series.Length; i++)
                m_columns[i + 1] = new TimeSeriesSeriesColumn(this, i + 1, series);
            int[] totals = new int[series.Length];
            m_rowData = new object[sorted.Length][];
            for (int d = 0; d < sorted.Length; d++)
            {
                object[] row = new object[series.Length + 1];
                row[0] = sorted[d];
                for (int i = 0; i < series.Length; i++)
                {
                    int count = sorted[d].getCounter(series[i]);
                    if (isCumulativeTotals())
                    {
                        totals[i] += count;
                        count = totals[i];
                        sorted[d].setCounterTo(series[i], count);
                    }
                    row[i + 1] = new java.lang.Integer(count);
                }
                m_rowData[d] = row;
            }
        }

        /// <summary>
        /// A missing value charts as 0.
        /// </summary>
        private static object valueOrZero(object value)
        {
            return (value == null) ? new java.lang.Integer(0) : value;
        }

        /// <summary>
        /// The date a date or date-time property value stands for, or null for any other value.
        /// </summary>
        private static java.util.Date toJavaDate(object value)
        {
            if (value is com.tormelin.util.DateTime)
                return ((com.tormelin.util.DateTime) value).toJavaDate();
            if (value is com.tormelin.util.Date)
                return ((com.tormelin.util.Date) value).toDateTime().toJavaDate();
            return value as java.util.Date;
        }

        /// <summary>
        /// returns the row count
        /// </summary>
        public virtual int getRowCount()
        {                       
            if (m_rowData != null)
                return m_rowData.Length;
        
            return 0;
        }

        /// <summary>
        /// returns the column count
        /// </summary>
        public virtual int getColumnCount()
        {
            if (m_columns != null)
                return m_columns.Length;
        
            return 0;
        }

        /// <summary>
        /// returns the table column for the passed column index
        /// </summary>
        public virtual ITableColumn getTableColumn(int col)
        {                   
            // Only the upper bound is checked. A negative index is passed straight to the array.
            if (getColumnCount() > col)
                return m_columns[col];
        
            return null;
        }

        /// <summary>
        /// returns the row object at the specified row index.
        /// </summary>
        public virtual object getRowObject(int row)
        {                       
            // Only the upper bound is checked. A negative index is passed straight to the array.
            if (getRowCount() > row)
                return m_rowData[row];
        
            return null;
        }

        /// <summary>
        /// returns all series display vales in a string array
        /// </summary>
        ///<param name="swap">swap flag</param>
        public virtual string[] getSeriesDisplayValues(bool swap)
        {
            ObjectList tmp = new ObjectList();
            
            // In swapped mode the labels are the first-column values of every row. Otherwise they
            // are the header names of every column after the category column at index 0.
            if (swap == true)
            {
                // display from column 1
                for (int x = 0; x < getRowCount(); x++)
                    tmp.add(getTableColumn(0).getDisplayValue(getRowObject(x)));
            }
            else
            {
                // display from row 1
                for (int x = 1; x < getColumnCount(); x++)
                    tmp.add(getTableColumn(x).getColumnDisplayName());
            }
            
            string[] retValue = new string[tmp.size()];
            tmp.toArray(retValue);
            return retValue;
        }

        /// <summary>
        /// returns if the passed data is within the range of the two passed dates
        /// </summary>
        /// <param name="date">date</param>
        /// <param name="left">left hand date range</param>
        /// <param name="right">right hand date range</param>
        private bool withinLimits(java.util.Date date, java.util.Date left, java.util.Date right)
        {
            // A missing bound means no limit, so any date, including null, passes. A null date is
            // rejected only when both bounds are set.
            if (left == null || right == null)
                return true;
            
            // validate param
            if ( date == null)
                return false;
            
            // Both bounds are inclusive, compared to the millisecond.
            if ((left.getTime() <= date.getTime()) && (date.getTime() <= right.getTime()))
                return true;
            
            return false;
        }

        /// <summary>
        /// validates that the passed string is a valid windows file name
        /// </summary>
        public static bool isValidWindowsFileName(string name)
        {
            // Rejects any name containing one of the nine characters listed in the constants
            // above. Other rules, such as length or reserved names, are not checked here.
            if (StringHelper.indexOf(name, BACK_SLASH_CHAR) != - 1 || StringHelper.indexOf(name, QUOTE_CHAR) != - 1 || StringHelper.indexOf(name, FORWARD_SLASH_CHAR) != - 1 || StringHelper.indexOf(name, STAR_CHAR) != - 1 || StringHelper.indexOf(name, COLON_CHAR) != - 1 || StringHelper.indexOf(name, LESS_THAN_CHAR) != - 1 || StringHelper.indexOf(name, GREATER_THAN_CHAR) != - 1 || StringHelper.indexOf(name, PIPE_CHAR) != - 1 || StringHelper.indexOf(name, QUESTION_MARK_CHAR) != - 1)
                return false;
                                        
            return true;
        }


        /// <summary>
        /// Supplies the text used when sorting series, taken from each object's ToString.
        /// </summary>
        public class ToStringView : StringView
        {
            public virtual string getText(Object o)
            {
                // Throws on a null element.
                return o.ToString();
            }
            public ToStringView(ChartModel enclosing)
            {
                m_model = enclosing;
            }
            [EditorBrowsable(EditorBrowsableState.Never)]
            private ChartModel m_model;
        }

		
        /// <summary>Column which stores series indices (axis)</summary>
        public class SimpleCategoryColumn : ITableColumn
        {
            /// <summary>
            /// m_model is kept for access to the enclosing chart but is not read by this column.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            private ChartModel m_model;
            public virtual bool isBold(Object rowObject)
            {
                return false;
            }
            public virtual IconInfo getIcon(Object rowObject)
            {
                return null;
            }
            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }
            public virtual System.String getColumnDisplayName()
            {
                // A single space rather than an empty header.
                return ONE_SPACE;
            }
            public virtual System.String getDisplayValue(Object rowObject)
            {
                // Rows are expected as object arrays with the category at index 0. Anything else
                // displays as null.
                if (rowObject is Object[])
                {
                    Object[] vals = (Object[]) rowObject;
                    if (vals.Length > 0)
                        return vals[0].ToString();
                }
                return null;
            }
            public SimpleCategoryColumn(ChartModel enclosing)
            {
                m_model = enclosing;
            }
        }

		
        /// <summary>Column which stores series indices </summary>
        public class SimpleSeriesColumn : ITableColumn
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            private ChartModel m_model;
            /// <summary>
            /// Index into each row array. Index 0 is the category, so series columns start at 1.
            /// </summary>
            public readonly int m_index;
            public readonly IChartSeries[] m_series;
            public virtual bool isBold(Object rowObject)
            {
                return false;
            }
            public virtual IconInfo getIcon(Object rowObject)
            {
                return null;
            }
            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }
            public virtual System.String getColumnDisplayName()
            {
                // Series at position m_index - 1 in the array matches row slot m_index, because
                // slot 0 holds the category.
                return m_series[m_index - 1].getDisplayName();
            }
            public virtual System.String getDisplayValue(Object rowObject)
            {
                if (rowObject is Object[])
                {
                    Object[] vals = (Object[]) rowObject;
                    // The length check guards against short rows. A null value in a valid slot
                    // still throws on ToString.
                    if (vals.Length > m_index)
                        return vals[m_index].ToString();
                }
                return null;
            }
            public SimpleSeriesColumn(ChartModel enclosing, int index, IChartSeries[] _series)
            {
                m_model = enclosing;
                m_index = index;
                m_series = _series;
            }
        }

		
        /// <summary> make against microsoft charting which needs always a y axis value
        /// and a description</summary>
        public class DistributionCategoryColumn : ITableColumn
        {
            /// <summary>
            /// m_model is kept for access to the enclosing chart but is not read by this column.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            private ChartModel m_model;
            public virtual System.String getColumnDisplayName()
            {
                return ONE_SPACE;
            }
            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }
            public virtual IconInfo getIcon(Object rowObject)
            {
                return null;
            }
            public virtual bool isBold(Object rowObject)
            {
                return false;
            }
            public virtual System.String getDisplayValue(Object rowObject)
            {
                if (rowObject is Object[])
                {
                    Object[] vals = (Object[]) rowObject;
                    if (vals.Length > 0)
                        return vals[0].ToString();
                }
                return null;
            }
            public DistributionCategoryColumn(ChartModel enclosing)
            {
                m_model = enclosing;
            }
        }

		
        /// <summary>Column which stores series indices</summary>
        public class DistributionStatusColumn : ITableColumn
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            private ChartModel m_model;
            public virtual System.String getColumnDisplayName()
            {
                // The header text comes from the resource table, so it follows the current
                // localization.
                return Res.getString(ResIDs.CHART_MODEL_STATUS);
            }
            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }
            public virtual IconInfo getIcon(Object rowObject)
            {
                return null;
            }
            public virtual bool isBold(Object rowObject)
            {
                return false;
            }
            public virtual System.String getDisplayValue(Object rowObject)
            {
                if (rowObject is Object[])
                {
                    Object[] vals = (Object[]) rowObject;
                    // Row layout is category at index 0 and status value at index 1.
                    if (vals.Length > 1)
                        return vals[1].ToString();
                }
                return null;
            }
            public DistributionStatusColumn(ChartModel enclosing)
            {
                m_model = enclosing;
            }
        }

		
        /// <summary>Column which stores series indices</summary>
        public class CorrelationCategoryColumn : ITableColumn
        {
            /// <summary>
            /// m_model is kept for access to the enclosing chart but is not read by this column.
            /// </summary>
            [EditorBrowsable(EditorBrowsableState.Never)]
            private ChartModel m_model;
            public virtual System.String getColumnDisplayName()
            {
                return ONE_SPACE;
            }
            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }
            public virtual IconInfo getIcon(Object rowObject)
            {
                return null;
            }
            public virtual bool isBold(Object rowObject)
            {
                return false;
            }
            public virtual System.String getDisplayValue(Object rowObject)
            {
                if (rowObject is Object[])
                {
                    Object[] vals = (Object[]) rowObject;
                    if (vals.Length > 0)
                        return vals[0].ToString();
                }
                return null;
            }
            public CorrelationCategoryColumn(ChartModel enclosing)
            {
                m_model = enclosing;
            }
        }

		
        /// <summary>column which stores x-axis serieses</summary>
        public class CorrelationXColumn : ITableColumn
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            private ChartModel m_model;
            public virtual System.String getColumnDisplayName()
            {
                // Read live from the model each time, so the header follows the current X
                // selection. It throws if the selection has been cleared.
                return m_model.getSelectedXSeries().getDisplayName();
            }
            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }
            public virtual IconInfo getIcon(Object rowObject)
            {
                return null;
            }
            public virtual bool isBold(Object rowObject)
            {
                return false;
            }
            public virtual System.String getDisplayValue(Object rowObject)
            {
                if (rowObject is Object[])
                {
                    Object[] vals = (Object[]) rowObject;
                    // Row layout is category, X value, then Y value at indices 0, 1 and 2.
                    if (vals.Length > 1)
                        return vals[1].ToString();
                }
                return null;
            }
            public CorrelationXColumn(ChartModel enclosing)
            {
                m_model = enclosing;
            }
        }

		
        /// <summary>
        /// Third column of a correlation row, holding the Y value at index 2.
        /// </summary>
        public class CorrelationYColumn : ITableColumn
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            private ChartModel m_model;
            public virtual System.String getColumnDisplayName()
            {
                // Read live from the model each time, so the header follows the current Y
                // selection. It throws if the selection has been cleared.
                return m_model.getSelectedYSeries().getDisplayName();
            }
            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }
            public virtual IconInfo getIcon(Object rowObject)
            {
                return null;
            }
            public virtual bool isBold(Object rowObject)
            {
                return false;
            }
            public virtual System.String getDisplayValue(Object rowObject)
            {
                if (rowObject is Object[])
                {
                    Object[] vals = (Object[]) rowObject;
                    if (vals.Length > 2)
                        return vals[2].ToString();
                }
                return null;
            }
            public CorrelationYColumn(ChartModel enclosing)
            {
                m_model = enclosing;
            }
        }

		
        /// <summary>Column which stores series indices</summary>
        public class TimeSeriesDateColumn : ITableColumn
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            private ChartModel m_model;
            public virtual bool isBold(Object rowObject)
            {
                return false;
            }
            public virtual IconInfo getIcon(Object rowObject)
            {
                return null;
            }
            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }
            public virtual System.String getColumnDisplayName()
            {
                return ONE_SPACE;
            }
            public virtual System.String getDisplayValue(Object rowObject)
            {
                if (rowObject is Object[])
                {
                    Object[] vals = (Object[]) rowObject;
                    // Slot 0 holds the date entry. Its text is whatever the stored object's
                    // ToString returns, which for DateSeries is the formatted interval date.
                    if (vals.Length > 0)
                        return vals[0].ToString();
                }
                return null;
            }
            public TimeSeriesDateColumn(ChartModel enclosing)
            {
                m_model = enclosing;
            }
        }

		
        /// <summary>column which stores chart series</summary>
        public class TimeSeriesSeriesColumn : ITableColumn
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            private ChartModel m_model;
            /// <summary>
            /// Index into each row array. Slot 0 is the date, so series columns start at 1.
            /// </summary>
            public readonly int m_index;
            public readonly IChartSeries[] m_series;
            public virtual bool isBold(Object rowObject)
            {
                return false;
            }
            public virtual IconInfo getIcon(Object rowObject)
            {
                return null;
            }
            public virtual HAlign getHorizontalAlignment()
            {
                return HAlign.LEADING;
            }
            public virtual System.String getColumnDisplayName()
            {
                // Series at position m_index - 1 in the array matches row slot m_index, because
                // slot 0 holds the date.
                return m_series[m_index - 1].getDisplayName();
            }
            public virtual System.String getDisplayValue(Object rowObject)
            {
                if (rowObject is Object[])
                {
                    Object[] vals = (Object[]) rowObject;
                    if (vals.Length > m_index)
                        return vals[m_index].ToString();
                }
                return null;
            }
            public TimeSeriesSeriesColumn(ChartModel enclosing, int index, IChartSeries[] _series)
            {
                m_model = enclosing;
                m_index = index;
                m_series = _series;
            }
        }

		
        /// <summary>comparator to sort date types</summary>
        public class DateSeriesComparator : SortCompare
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            private ChartModel m_model;
            public virtual int compare(Object a, Object b)
            {
                // Pairs that are not both DateSeries compare as equal, so their relative order is
                // left to the sort.
                if (a is DateSeries && b is DateSeries)
                    return ((DateSeries) a).compareTo((DateSeries) b);
                
                return 0;
            }
            public DateSeriesComparator(ChartModel enclosing)
            {
                m_model = enclosing;
            }
        }

		
		
        /// <summary>
        /// nested class to manage timeseries data
        /// </summary>
        private class DateSeries
        {
            /// <summary> raw date</summary>
            private java.util.Date m_date;
            /// <summary> interval date</summary>
            private java.util.Date m_dateInterval;
            /// <summary> series map</summary>
            private ObjectMap m_seriesTable;
            /// <summary> attribute to denote interval used to create this instance</summary>
            private string m_interval;
            
            /// <summary>
            /// One instance per interval bucket. Each series counter in the map counts items
            /// falling in that bucket.
            /// </summary>
            public DateSeries(ChartModel enclosing, java.util.Date raw, string interval)
            {
                m_model = enclosing;
                m_date = null;
                m_dateInterval = null;
                // This default is overwritten two lines later, so a null interval argument leaves
                // m_interval null.
                m_interval = ChartModel.TRACKING_DAILY_INTERVAL;
                m_date = raw;
                m_interval = interval;
                m_seriesTable = new ObjectMap();
                // Computed once at construction. Changing the tracking interval later does not
                // re-bucket existing instances.
                m_dateInterval = ChartModel.computeDateInterval(raw, interval);
            }

            /// <summary> 
            /// attempts to add series
            /// </summary>
            /// <param name="series">series</param>
            public virtual void  addSeries(IChartSeries series)
            {                 
                // The first add starts the counter at 1. Repeated adds leave an existing count
                // untouched.
                if (!hasChartSeries(series))
                    m_seriesTable.put(series, new java.lang.Integer(1));
            }

            /// <summary>
            /// sets the counter to the passed value for the specified series
            /// </summary>
            /// <param name="series">series</param>
            /// <param name="val">counter value</param>
            public virtual void setCounterTo(IChartSeries series, int val)
            {
                // Negative values and a null series are ignored, so counters never go below 0.
                if (series != null && val >= 0)
                    m_seriesTable.put(series, new java.lang.Integer(val));
            }

            /// <summary>
            /// increases counter for specified series
            /// </summary>
            /// <param name="series">series</param>
            public virtual void incCounter(IChartSeries series)
            {
                // Series never added are not created here, so incCounter on an unknown series does
                // nothing.
                if (hasChartSeries(series))
                {
                    // get counter
                    int counter = getCounter(series);
                    
                    // increment
                    counter++;
                    
                    // reset counter in map
                    m_seriesTable.put(series, new java.lang.Integer(counter));
                }
            }

            /// <summary>
            /// gets counter for specified series
            /// </summary>
            /// <param name="series">series</param>
            public virtual int getCounter(IChartSeries series)
            {
                // get value
                if (series != null)
                {
                    Object obj = m_seriesTable.get(series);
                    if (obj != null && obj is java.lang.Integer)
                    {
                        return ((java.lang.Integer) obj).intValue();
                    }
                }
                
                // Returns 0 both for a series that is absent and for a stored value of another
                // type.
                return 0;
            }

            /// <summary>
            /// returns attribute if the map includes the specific series
            /// </summary>
            /// <param name="series">series</param>
            public virtual bool hasChartSeries(IChartSeries series)
            {
                // Presence means a non-null mapped value. Every value stored by this class is a
                // non-null Integer.
                return (m_seriesTable.get(series) != null) ? true : false;
            }

            /// <summary>
            /// returns raw date
            /// </summary>
            public virtual java.util.Date getRawDate()
            {
                return m_date;
            }

            /// <summary>
            /// returns interval date
            /// </summary>
            public virtual java.util.Date getDateInterval()
            {
                return m_dateInterval;
            }

            /// <summary>
            /// compares dates
            /// </summary>
            public virtual int compareTo(DateSeries another)
            {
                // Ordering uses only the interval date, so raw dates in the same bucket compare as
                // equal.
                long anotherTime = another.getDateInterval().getTime();
                if (m_dateInterval.getTime() < anotherTime)
                    return - 1;
                else if (m_dateInterval.getTime() == anotherTime)
                    return 0;
                
                return 1;
            }

            /// <summary>
            /// returns display of formated date
            /// </summary>
            public virtual string getDisplay()
            {
                if (m_dateInterval != null)
                {
                    // The interval string is compared by reference, not by value. Monthly
                    // formatting applies only when the very same string object as the constant was
                    // passed. An equal but separate string gets the short date display.
                    if (m_interval == ChartModel.TRACKING_MONTHLY_INTERVAL)
                        return m_model.m_monthFormat.format(m_dateInterval);
                    else
                        return SDKDisplayNames.getShortDateDisplay(m_dateInterval);
                }
                
                // Unreachable in practice, since the constructor always sets the interval date.
                return EMPTY;
            }

            /// <summary> 
            /// returns the display of the date
            /// </summary>
            public override System.String ToString()
            {
                return getDisplay();
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            private ChartModel m_model;
        }
    }
}
