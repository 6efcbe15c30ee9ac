/*
 * Lets the user pick one X series and one Y series for a scatter chart from two list boxes. It
 * keeps the OK action enabled only while both lists have a selection. getSeriesComponent builds
 * the lists lazily, and setModel or initByFilter then fill them from m_model, so the lists must
 * exist before either of those is called. Every selection change runs fireEnablement, which
 * reports the new state through fireOkEnabled. validateInput copies the two choices back into the
 * model once both are set.
 */
namespace com.elrevia.tormelin.gui
{
    using System;
    using com.elrevia.tormelin.gui.model;
    using com.tormelin;
    using Infragistics.UltraChart.Shared.Styles;
    using System.Windows.Forms;
    using com.ms.vjsharp.cor;
    using com.elrevia.tormelin.gui;
    using System.ComponentModel;
    
    /// <summary>
    /// The three fields stay null until getSeriesComponent runs. m_model and fireOkEnabled come
    /// from the base class.
    /// </summary>
    public class CorrelationChartComponent : com.elrevia.tormelin.gui.AbstractChartComponent
    {
        private System.Windows.Forms.ListBox m_xlist;
        private System.Windows.Forms.ListBox m_ylist;
        private System.Windows.Forms.UserControl m_seriesControl;
        
        public CorrelationChartComponent() : 
                base()
        {
            m_seriesControl = null;
            InitializeComponent();
        }
        
        /// <summary>
        /// After the base stores the model, each list gets every series the model returns, in model
        /// order, and then the model's remembered selection for that axis is applied. Items are
        /// appended to whatever the lists already hold. A null array leaves that list and its
        /// selection untouched.
        /// </summary>
        public override void  setModel(com.elrevia.tormelin.gui.model.ChartModel model)
        {
            base.setModel(model);
            com.elrevia.tormelin.gui.model.IChartSeries[] x = m_model.getXSeries();
            com.elrevia.tormelin.gui.model.IChartSeries[] y = m_model.getYSeries();
            if (x != null)
            {
                for (int i = 0; i < x.Length; i++)
                    m_xlist.Items.Add(x[i]);

                setSelectedXSeries(m_model.getSelectedXSeries());
            }
            if (y != null)
            {
                for (int i = 0; i < y.Length; i++)
                    m_ylist.Items.Add(y[i]);

                setSelectedYSeries(m_model.getSelectedYSeries());
            }
        }
        
        /// <summary>
        /// Has the model build its series from the filter, passing a NumericPropertyInstance whose
        /// isInstance accepts only integer and long-integer properties. It then appends the
        /// resulting series to the lists. Unlike setModel it sets no selection, so OK enablement
        /// depends on what the user picks afterwards.
        /// </summary>
        public virtual void  initByFilter(com.tormelin.Filter f)
        {
            com.elrevia.tormelin.gui.model.PropertyInstance t = new NumericPropertyInstance(this);
            m_model.initByFilter(f, t, true);
            com.elrevia.tormelin.gui.model.IChartSeries[] x = m_model.getXSeries();
            com.elrevia.tormelin.gui.model.IChartSeries[] y = m_model.getYSeries();
            if (x != null)
            {
                for (int i = 0; i < x.Length; i++)
                    m_xlist.Items.Add(x[i]);
            }
            if (y != null)
            {
                for (int i = 0; i < y.Length; i++)
                    m_ylist.Items.Add(y[i]);
            }
        }
        
        public virtual void  setSelectedXSeries(com.elrevia.tormelin.gui.model.IChartSeries series)
        {
            // Selecting through setSelectedSeries raises SelectedIndexChanged when the index
            // changes, so OK enablement is re-evaluated as well.
            setSelectedSeries(m_xlist, series);
        }
        
        public virtual com.elrevia.tormelin.gui.model.IChartSeries getSelectedXSeries()
        {
            // The cast holds because this class only ever adds IChartSeries items to the lists.
            // With nothing selected the result is null.
            return (com.elrevia.tormelin.gui.model.IChartSeries)m_xlist.SelectedItem;
        }
        
        public virtual void  setSelectedYSeries(com.elrevia.tormelin.gui.model.IChartSeries series)
        {
            setSelectedSeries(m_ylist, series);
        }
        
        public virtual com.elrevia.tormelin.gui.model.IChartSeries getSelectedYSeries()
        {
            return (com.elrevia.tormelin.gui.model.IChartSeries)m_ylist.SelectedItem;
        }
        
        /// <summary>
        /// Builds the series panel once and returns the same instance on every later call. The X
        /// label sits at the top left, with the X list under it stretching to the bottom. The Y
        /// list is placed 6 to the right of the X list with the same top and bottom, and the Y
        /// label is aligned above it. Tab order runs from the X list to the Y list.
        /// </summary>
        public override System.Windows.Forms.Control getSeriesComponent()
        {
            if (m_seriesControl == null)
            {
                m_seriesControl = new UserControl();
                // These Name values must match the names used in the constraint and tab-order
                // strings below, which refer to controls by name.
                m_seriesControl.Name = "m_seriesControl";
                m_xlist = new ListBox();
                m_xlist.Name = "m_xlist";
                m_xlist.SelectionMode = SelectionMode.One;
                // Both lists share indexChanged, so a selection change in either one re-runs
                // fireEnablement.
                m_xlist.SelectedIndexChanged += new System.EventHandler(this.indexChanged);
                m_ylist = new ListBox();
                m_ylist.Name = "m_ylist";
                m_ylist.SelectionMode = SelectionMode.One;
                m_ylist.SelectedIndexChanged += new System.EventHandler(this.indexChanged);
                System.Windows.Forms.Label xlbl = new System.Windows.Forms.Label();
                xlbl.Name = "xlbl";
                xlbl.Text = Res.getActionInfo(ResIDs.CORRELATION_CHART_X_SERIES_LABEL_ACTION).getText();
                System.Windows.Forms.Label ylbl = new System.Windows.Forms.Label();
                ylbl.Name = "ylbl";
                ylbl.Text = Res.getActionInfo(ResIDs.CORRELATION_CHART_Y_SERIES_LABEL_ACTION).getText();
                m_seriesControl.Controls.Add(m_xlist);
                m_seriesControl.Controls.Add(m_ylist);
                m_seriesControl.Controls.Add(xlbl);
                m_seriesControl.Controls.Add(ylbl);
                FormLayoutEngine engine = new FormLayoutEngine();
                engine.setConstraints("xlbl.left=form.left," + "xlbl.top=form.top," + "m_xlist.left=xlbl.left," + "m_xlist.top=xlbl.bottom," + "m_xlist.bottom=form.bottom," + "m_ylist.left=m_xlist.right+6," + "m_ylist.top=m_xlist.top," + "m_ylist.bottom=m_xlist.bottom," + "ylbl.left=m_ylist.left," + "ylbl.top=xlbl.top");
                engine.SetEnabled(m_seriesControl, true);
                TabOrder.setTabOrder("m_xlist, m_ylist", m_seriesControl);
            }
            return m_seriesControl;
        }
        
        /// <summary>
        /// Returns null: this chart supplies no options control.
        /// </summary>
        public override System.Windows.Forms.Control getOptionsComponent()
        {
            return null;
        }
        
        public override System.String getNoteText()
        {
            return Res.getString(ResIDs.CORRELATION_CHART_NOTE);
        }
        
        public override Infragistics.UltraChart.Shared.Styles.ChartType getChartType()
        {
            return Infragistics.UltraChart.Shared.Styles.ChartType.ScatterChart;
        }
        
        [JavaFlags(4)]
        public override bool showSeriesLegend()
        {
            return false;
        }
        
        /// <summary>
        /// Succeeds only when both lists have a selection, in which case the two series are written
        /// into the model. Otherwise the model is left as it was and false is returned.
        /// </summary>
        public override bool validateInput()
        {
            com.elrevia.tormelin.gui.model.IChartSeries x = getSelectedXSeries();
            com.elrevia.tormelin.gui.model.IChartSeries y = getSelectedYSeries();
            if (x != null && y != null)
            {
                m_model.setSelectedXSeries(x);
                m_model.setSelectedYSeries(y);
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Clearing first means a null series, or one not found in the list, leaves the list with
        /// no selection. Example: for a list holding A, B, C and series B, getIndexFor returns 1
        /// and SelectedIndex becomes 1, which raises SelectedIndexChanged and so updates OK
        /// enablement.
        /// </summary>
        private void  setSelectedSeries(System.Windows.Forms.ListBox list, com.elrevia.tormelin.gui.model.IChartSeries series)
        {
            list.ClearSelected();
            if (series != null)
            {
                int i = getIndexFor(list, series);
                if (i >= 0)
                    list.SelectedIndex = i;
            }
        }
        
        /// <summary>
        /// Linear search using series.Equals, so when equal items repeat, the first one wins.
        /// Returns -1 for a null series or when there is no match.
        /// </summary>
        private int getIndexFor(System.Windows.Forms.ListBox list, com.elrevia.tormelin.gui.model.IChartSeries series)
        {
            if (series != null)
            {
                for (int i = 0; i < list.Items.Count; i++)
                {
                    System.Object o = list.Items[i];
                    if (o is com.elrevia.tormelin.gui.model.IChartSeries && series.Equals(o))
                        return i;
                }
            }
            return - 1;
        }
        
        /// <summary>
        /// OK is enabled only when both lists have a selected item. Both lists must already exist
        /// when this runs.
        /// </summary>
        private void  fireEnablement()
        {
            bool ok = (m_xlist.SelectedItem != null) && (m_ylist.SelectedItem != null);
            fireOkEnabled(ok);
        }
        
        /// <summary>
        /// Pushes the current state right away, so a newly added listener learns it without waiting
        /// for the next selection change.
        /// </summary>
        public override void  addOkEnablerListener(com.elrevia.tormelin.gui.model.OkEnablerListener l)
        {
            base.addOkEnablerListener(l);
            fireEnablement();
        }
        /// <summary>
        /// Sets only the component's name and a default size of 400 by 225; the series controls are
        /// built separately in getSeriesComponent.
        /// </summary>
        private void  InitializeComponent()
        { this.Name = "CorrelationChartComponent"; this.Size = new System.Drawing.Size(400, 225); }
        
        private void  indexChanged(System.Object sender, System.EventArgs e)
        {
            fireEnablement();
        }
        
        /// <summary>
        /// The property test handed to m_model.initByFilter; it keeps the owning component in
        /// m_owner.
        /// </summary>
        [JavaFlags(32)]
        [JavaInterfaces("1;com/elrevia/tormelin/gui/model/PropertyInstance;")]
        [InnerAttribute()]
        public class NumericPropertyInstance : com.elrevia.tormelin.gui.model.PropertyInstance
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            [JavaFlags(32770)]
            private readonly com.elrevia.tormelin.gui.CorrelationChartComponent m_owner;
            
            public virtual bool isInstance(com.tormelin.Property prop)
            {
                // True only for IntegerProperty or LongIntegerProperty; the 1/0 comparison just
                // yields that boolean. Every other property type, and null, gives false.
                return ((prop is IntegerProperty || prop is LongIntegerProperty)?1:0) != 0;
            }
            public NumericPropertyInstance(CorrelationChartComponent owner)
            {
                m_owner = owner;
                if (owner == null) com.ms.vjsharp.lang.ObjectImpl.getClass((System.Object)owner);
            }
            
            [JavaFlags(4227077)]
            [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public virtual System.Object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }
            
            [JavaFlags(4227073)]
            public override System.String ToString()
            {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            }
        }
    }
}
