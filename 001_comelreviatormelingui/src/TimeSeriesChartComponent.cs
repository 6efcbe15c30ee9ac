/*
 * Builds the two panels of a line-chart dialog: a multi-select list of chart series, and an
 * options panel with a tracking interval, an optional from/to date range and two checkboxes.
 * getSeriesComponent and getOptionsComponent each build their panel on first call and then cache
 * it. Every setter and getter reads or writes those controls, so the matching panel must be built
 * before they are called. setModel or initByFilter fills the series list from the model, and
 * validateInput later copies every control's state back into the model. Selection changes in the
 * series list set the OK state through fireOkEnabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
	public class TimeSeriesChartComponent : AbstractChartComponent
	{
		private const String EMPTY = "";

		public TimeSeriesChartComponent() : base()
		{
			InitializeComponent();
		}

		public override void setModel( ChartModel model )
		{
			// The series are read from m_model after the base call; m_seriesList must already
			// exist, so getSeriesComponent has to run first.
			base.setModel( model );
			IChartSeries[] chartSeries = m_model.getChartSeries();
			// When the model has no series, neither the list nor the selection changes.
			if ( chartSeries != null )
			{
                for ( int i = 0; i < chartSeries.Length; i++ )
					m_seriesList.Items.Add( chartSeries[ i ] );

				// Restores the model's stored selection, which also settles the OK state.
				setSelectedTimeSeries( m_model.getSelectedChartSeries() );
			}
		}

        public virtual void initByFilter( com.tormelin.Filter f )
        {
            // A predicate that accepts only DateTimeProperty and DateProperty values, handed to
            // the model's initByFilter along with the filter.
            com.elrevia.tormelin.gui.model.PropertyInstance isDateTimeProperty = new TimeSeriesChartComponentAnonymousInnerClassHelper( this );
            m_model.initByFilter( f, isDateTimeProperty, false );
            com.elrevia.tormelin.gui.model.IChartSeries[] chartSeries = m_model.getChartSeries();
            // Series are appended to whatever the list already holds, and no selection is made
            // here.
            if ( chartSeries != null )
            {
                for ( int i = 0; i < chartSeries.Length; i++ )
                {
                    m_seriesList.Items.Add( chartSeries[ i ] );
                }
            }
        }

        /// <summary>
        /// Replaces the list selection with the given series. Entries not found in the list are
        /// skipped, and OK is enabled only if at least one was found. For [a, x] with only a
        /// listed, a is selected and OK is enabled; for null or an empty array, nothing is selected
        /// and OK is disabled.
        /// </summary>
        public virtual void setSelectedTimeSeries( IChartSeries[] series )
        {
			bool enabled = false;
			m_seriesList.ClearSelected();
			if ( series != null )
			{
				for ( int i = 0; i < series.Length; i++ )
				{
					int index = getIndexFor( series[ i ] );
					if ( index >= 0 )
					{
						m_seriesList.SetSelected( index, true );
						enabled = true;
					}
				}
			}
			fireOkEnabled( enabled );
        }

		public virtual IChartSeries[] getSelectedTimeSeries()
		{
			// Items come back in list order; with nothing selected the result is an empty array,
			// never null.
			int selectedCount					  = m_seriesList.SelectedItems.Count;
			IChartSeries[] selectedTimeSeries = new IChartSeries[ selectedCount ];
			for ( int i = 0; i < selectedCount; i++ )
				selectedTimeSeries[ i ] = (IChartSeries)m_seriesList.SelectedItems[ i ];

			return selectedTimeSeries;
		}

        public virtual void setLimitDates( bool limit )
        {
            m_limitChk.Checked = limit;
        }

        public virtual bool isLimitDates()
        {
            return m_limitChk.Checked;
        }

		/// <summary>
		/// Each non-null date becomes an OLE Automation value, which FromOADate returns with an
		/// unspecified kind; ToLocalTime then treats it as UTC and shifts it to local time. A null
		/// leaves that picker unchanged.
		/// </summary>
		public virtual void setDateLimits( java.util.Date fromDate, java.util.Date toDate )
		{
			if ( fromDate != null )
				m_fromDate.Value = System.DateTime.FromOADate ( new com.tormelin.util.DateTime ( fromDate ).toOATime() ).ToLocalTime();
			if ( toDate != null )
				m_toDate.Value = System.DateTime.FromOADate ( new com.tormelin.util.DateTime ( toDate ).toOATime() ).ToLocalTime();
		}

		/// <summary>
		/// Reverses setDateLimits: each picker's local value is turned to UTC before conversion.
		/// The array always holds the from date, then the to date, whether or not the pickers are
		/// enabled.
		/// </summary>
		public virtual java.util.Date[] getDateLimits()
		{
			// local to GMT time conversion
			com.tormelin.util.DateTime fromTormeLinDate = new com.tormelin.util.DateTime ( m_fromDate.Value.ToUniversalTime().ToOADate() );
			java.util.Date fromDate = fromTormeLinDate.toJavaDate();

			// local to GMT time conversion
			com.tormelin.util.DateTime toTormeLinDate = new com.tormelin.util.DateTime ( m_toDate.Value.ToUniversalTime().ToOADate() );
			java.util.Date toDate = toTormeLinDate.toJavaDate();
			return new java.util.Date[] { fromDate, toDate };
		}

		/// <summary>
		/// Selects the first Interval whose key equals the given one; an unknown key leaves the
		/// current selection as it is.
		/// </summary>
		public virtual void setTrackingInterval( String key )
		{
			for ( int i = 0; i < m_intervalList.Items.Count; i++ )
			{
				Object obj = m_intervalList.Items[ i ];
				if ( obj is Interval )
				{
					String intervalKey = ( (Interval)obj ).getKey();
					if ( key.Equals( intervalKey ) )
					{
						m_intervalList.SelectedIndex = i;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Returns null when no Interval is selected.
		/// </summary>
		public virtual String getTrackingInterval()
		{
			Object selectedItem = m_intervalList.SelectedItem;
			if ( ( selectedItem != null ) && ( selectedItem is Interval ) )
				return ( (Interval)selectedItem ).getKey();
			return null;
		}

		public virtual void setCumulativeTotals( bool cumulative )
		{
			m_cumulativeChk.Checked = cumulative;
		}

		public virtual bool isCumulativeTotals()
		{
			return m_cumulativeChk.Checked;
		}

		public virtual void setIncludeNonRestrictive( bool nonRestrictive )
		{
			m_nonRepChk.Checked = nonRestrictive;
		}

		public virtual bool isIncludeNonRestrictive()
		{
			return m_nonRepChk.Checked;
		}

		public override Control getSeriesComponent()
		{
			// Built on first call and cached, so later calls return the same panel and
			// m_seriesList keeps its items.
			if ( m_seriesControl == null )
			{
				m_seriesControl   = new UserControl();
				m_seriesControl.Name = "m_seriesControl";
				m_seriesList		  = new ListBox();
				m_seriesList.Name	  = "m_seriesList";
				m_seriesList.Size	  = new Size( 225, 75 );
				// MultiSimple lets each click toggle one item, so several series can be chosen
				// without modifier keys.
				m_seriesList.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
				m_seriesList.SelectedIndexChanged += new System.EventHandler ( indexChanged );
				Label seriesLbl		 = new Label();
				seriesLbl.Name = "seriesLbl";
				seriesLbl.Text = Res.getActionInfo ( ResIDs.TIME_SERIES_CHART_SERIES_LABEL_ACTION ).getText();
				m_seriesControl.Controls.Add( m_seriesList );
				m_seriesControl.Controls.Add( seriesLbl );
				FormLayoutEngine formLayoutEngine = new FormLayoutEngine();
				// Puts the label at the top-left and stretches the list over the full width and
				// the remaining height below it.
				formLayoutEngine.setConstraints
				(
					"seriesLbl.left=form.left," +
					"seriesLbl.top=form.top," +
					"m_seriesList.left=seriesLbl.left," +
					"m_seriesList.right=form.right," +
					"m_seriesList.top=seriesLbl.bottom," +
					"m_seriesList.bottom=form.bottom"
				);
				formLayoutEngine.SetEnabled( m_seriesControl, true );
			}

			return m_seriesControl;
		}

        private int getIndexFor( IChartSeries series )
        {
			// Compares with Equals against the items in list order and returns the first match, or
			// -1 for null or an absent series.
			if ( series != null )
			{
				for ( int i = 0; i < m_seriesList.Items.Count; i++ )
				{
					Object obj = m_seriesList.Items[ i ];
					if ( obj is IChartSeries && series.Equals( obj ))
					{
						return i;
					}
				}
			}
			return -1;
		}

		public override Control getOptionsComponent()
		{
			// Built once and cached, like the series panel; every option control used by the
			// getters and setters is created here.
			if ( m_optionsControl == null )
			{
				m_optionsControl = new UserControl();
				m_optionsControl.Name = "m_optionsControl";
				m_intervalList = new ListBox();
				m_intervalList.Name = "m_intervalList";
				m_intervalList.SelectionMode = System.Windows.Forms.SelectionMode.One;
				ListBox.ObjectCollection intervalItems = m_intervalList.Items;
				intervalItems.AddRange
				(
					new Interval[ 3 ]
					{
						new Interval( this, ChartModel.TRACKING_DAILY_INTERVAL,   Res.getString ( ResIDs.TIME_SERIES_CHART_INTERVAL_DAILY   ) ),
						new Interval( this, ChartModel.TRACKING_WEEKLY_INTERVAL,  Res.getString ( ResIDs.TIME_SERIES_CHART_INTERVAL_WEEKLY  ) ),
						new Interval( this, ChartModel.TRACKING_MONTHLY_INTERVAL, Res.getString ( ResIDs.TIME_SERIES_CHART_INTERVAL_MONTHLY ) )
					}
				);
				// Daily, the first entry, is the default interval.
				m_intervalList.SelectedIndex = 0;
				m_intervalList.Size = new Size( 165, 50 );
				Label intervalLbl = new Label();
				intervalLbl.Name = "intervalLbl";
				intervalLbl.Text = Res.getActionInfo ( ResIDs.TIME_SERIES_CHART_INTERVAL_LABEL_ACTION ).getText();
				GroupBox limitBox = new GroupBox();
				limitBox.Name = "limitBox";
				m_limitChk = new CheckBox();
				m_limitChk.Name = "m_limitChk";
				m_limitChk.Text = Res.getActionInfo ( ResIDs.TIME_SERIES_CHART_LIMIT_CHECK_ACTION ).getText();
				m_limitChk.CheckedChanged += new System.EventHandler ( limitChkChanged );
				m_fromDate = new DateTimePicker();
				m_fromDate.Name = "m_fromDate";
				m_fromDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
				m_fromDate.Size = new Size( 100, m_fromDate.Size.Height );
				// Both pickers start disabled and are turned on only by limitChkChanged when the
				// limit box is checked.
				m_fromDate.Enabled = false;
				m_toDate = new DateTimePicker();
				m_toDate.Name = "m_toDate";
				m_toDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
				m_toDate.Size = new Size( 100, m_toDate.Size.Height );
				m_toDate.Enabled = false;
				Label fromLbl = new Label();
				fromLbl.Name = "fromLbl";
				fromLbl.Text = Res.getActionInfo ( ResIDs.TIME_SERIES_CHART_FROM_LABEL_ACTION ).getText();
				fromLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				Label toLbl = new Label();
				toLbl.Name = "toLbl";
				toLbl.Text = Res.getActionInfo ( ResIDs.TIME_SERIES_CHART_TO_LABEL_ACTION ).getText();
				toLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
				limitBox.Controls.Add( m_limitChk );
				limitBox.Controls.Add( m_fromDate );
				limitBox.Controls.Add( m_toDate );
				limitBox.Controls.Add( fromLbl );
				limitBox.Controls.Add( toLbl );
				m_cumulativeChk = new CheckBox();
				m_cumulativeChk.Name = "m_cumulativeChk";
				m_cumulativeChk.Text = Res.getActionInfo ( ResIDs.TIME_SERIES_CHART_CUMULATIVE_CHECK_ACTION ).getText();
				m_nonRepChk = new CheckBox();
				m_nonRepChk.Name = "m_nonRepChk";
				m_nonRepChk.Text = Res.getActionInfo ( ResIDs.TIME_SERIES_CHART_NON_REP_CHECK_ACTION ).getText();
				m_optionsControl.Controls.Add( m_intervalList );
				m_optionsControl.Controls.Add( intervalLbl );
				m_optionsControl.Controls.Add( limitBox );
				m_optionsControl.Controls.Add( m_cumulativeChk );
				m_optionsControl.Controls.Add( m_nonRepChk );
				FormLayoutEngine limitFormLayoutEngine  = new FormLayoutEngine();
                // The returned String is used in the constraints below as a control name, so both
                // pickers line up 6 units to the right of the label it names.
                String maxLabelLength = UIUtils.largestLength (
                        new System.Windows.Forms.Control [] { fromLbl,   toLbl } );
				limitFormLayoutEngine.setConstraints
				(
					"m_limitChk.left=form.left+6," +
					"m_limitChk.top=form.top+9," +
					"m_fromDate.top=m_limitChk.bottom+3," +
					"fromLbl.left=m_limitChk.left," +
					"m_fromDate.left=" + maxLabelLength + ".right+6," +
					"fromLbl.top=m_fromDate.top," +
					"fromLbl.bottom=m_fromDate.bottom," +
					"toLbl.left=m_limitChk.left," +
					"m_toDate.left=m_fromDate.left," +
					"m_toDate.top=m_fromDate.bottom+3," +
					"toLbl.top=m_toDate.top," +
					"toLbl.bottom=m_toDate.bottom"
				);
				limitFormLayoutEngine.SetEnabled( limitBox, true );
				// Tab order inside the group box is the checkbox, then the from picker, then the
				// to picker.
				TabOrder.setTabOrder( "m_limitChk, m_fromDate, m_toDate", limitBox );
				FormLayoutEngine optionsFormLayoutEngine = new FormLayoutEngine();
				optionsFormLayoutEngine.setConstraints
				(
					"intervalLbl.left=form.left," +
					"intervalLbl.top=form.top," +
					"m_intervalList.left=intervalLbl.left," +
					"m_intervalList.right=form.right," +
					"m_intervalList.top=intervalLbl.bottom," +
					"limitBox.left=intervalLbl.left," +
					"limitBox.right=m_intervalList.right," +
					"limitBox.top=m_intervalList.bottom+6," +
					"m_cumulativeChk.left=intervalLbl.left," +
					"m_cumulativeChk.top=limitBox.bottom+6," +
					"m_nonRepChk.left=intervalLbl.left," +
					"m_nonRepChk.top=m_cumulativeChk.bottom"
				);
				optionsFormLayoutEngine.SetEnabled( m_optionsControl, true );
				TabOrder.setTabOrder("m_intervalList, limitBox, m_cumulativeChk, m_nonRepChk", m_optionsControl );
			}

			return m_optionsControl;
		}

		public override String getNoteText()
		{
			return Res.getString( ResIDs.TIME_SERIES_CHART_NOTE );
		}

		public override Infragistics.UltraChart.Shared.Styles.ChartType getChartType()
		{
			return Infragistics.UltraChart.Shared.Styles.ChartType.LineChart;
		}

		public override bool validateInput()
		{
            // Copies every control into the model. Date limits are written only when limiting is
            // on, so otherwise any limits already in the model stay as they were. No check rejects
            // input; the result is always true.
            m_model.setSelectedChartSeries( getSelectedTimeSeries() );
			m_model.setTrackingInterval( getTrackingInterval() );
			m_model.setLimitDates( isLimitDates() );
			if ( isLimitDates() )
			{
				java.util.Date[] limitDates = getDateLimits();
				m_model.setDateLimits( limitDates[ 0 ], limitDates[ 1 ] );
			}
			m_model.setIsTimeSeries ( true );
			m_model.setCumulativeTotals( isCumulativeTotals() );
            m_model.setIncludeNonRestrictive( isIncludeNonRestrictive() );
			return true;
		}

		public override bool showSeriesOnLeft()
		{
			return false;
		}

		public override void addOkEnablerListener( OkEnablerListener l )
		{
			// A new listener is first told the current OK state, since it missed earlier selection
			// events.
			l.setOKEnabled( ( m_seriesList.SelectedItems.Count > 0 ) ? true : false );
			base.addOkEnablerListener( l );
		}

		private void InitializeComponent()
		{
			Name = "TimeSeriesChartComponent";
			Size = new Size( 400, 350 );
		}

		private void indexChanged( object sender, System.EventArgs e )
		{
			// OK is enabled while at least one series is selected.
			fireOkEnabled( ( m_seriesList.SelectedItems.Count > 0 ) ? true : false );
		}

		private void limitChkChanged( object sender, System.EventArgs e )
		{
			// Keeps both pickers' Enabled state equal to the limit checkbox.
			m_fromDate.Enabled = m_limitChk.Checked;
			m_toDate.Enabled = m_limitChk.Checked;
		}

		private ListBox m_seriesList;
		private UserControl m_seriesControl = null;
		private UserControl m_optionsControl = null;
		private ListBox m_intervalList;
		private CheckBox m_limitChk;
		private CheckBox m_cumulativeChk;
		private CheckBox m_nonRepChk;
		private DateTimePicker m_fromDate;
		private DateTimePicker m_toDate;

		/// <summary>
		/// Pairs a model interval key with its localized display name; ToString returns the display
		/// name, so the ListBox shows it.
		/// </summary>
		private class Interval: Object
		{
			private String m_key;
			private String m_display;

			public Interval( TimeSeriesChartComponent paramref__1, String key, String display ): base()
			{
				_TimeSeriesChartComponent = paramref__1;
				m_key = key;
				m_display = display;
			}

			public virtual String getKey()
			{
				return m_key;
			}

			public virtual String getDisplayName()
			{
				return m_display;
			}

			public override String ToString()
			{
				return getDisplayName();
			}
			private TimeSeriesChartComponent _TimeSeriesChartComponent;
		}

		public class TimeSeriesChartComponentAnonymousInnerClassHelper : PropertyInstance
		{
			public TimeSeriesChartComponentAnonymousInnerClassHelper ( TimeSeriesChartComponent paramref__1 ) : base()
			{
				_TimeSeriesChartComponent = paramref__1;
			}

            public virtual bool isInstance ( com.tormelin.Property prop )
			{
				// True only for DateTimeProperty or DateProperty instances.
				return ( ( ( prop is com.tormelin.DateTimeProperty ) || ( prop is com.tormelin.DateProperty ) ) ? true : false );
			}
			private TimeSeriesChartComponent _TimeSeriesChartComponent;
		}
	}
}
