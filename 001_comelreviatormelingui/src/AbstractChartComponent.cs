using System;
using com.elrevia.tormelin;

namespace com.elrevia.tormelin.gui
{
	using TextBox = System.Windows.Forms.TextBox;
	using Label = System.Windows.Forms.Label;
	using RadioButton = System.Windows.Forms.RadioButton;
	using GroupBox = System.Windows.Forms.GroupBox;
	using Vector = java.util.Vector;
	using ChartType = Infragistics.UltraChart.Shared.Styles.ChartType;
	using ChartModel = com.elrevia.tormelin.gui.model.ChartModel;
	using IViewMembers = com.elrevia.tormelin.gui.model.IViewMembers;
	using InputValidator = com.elrevia.tormelin.gui.model.InputValidator;
	using OkEnabler = com.elrevia.tormelin.gui.model.OkEnabler;
	using OkEnablerListener = com.elrevia.tormelin.gui.model.OkEnablerListener;
	using UserControl = System.Windows.Forms.UserControl;

	/// <summary>Base class interface for components that will be used with AbstractChartDialog. The component must 
	/// have 1) the chart type (i.e. PerformanceMetricsGraph) and 2) the name of the series 
	/// (i.e. All/Employees). If 2) is not required, then override the "showSeriesLabel" method. In addition, 
	/// the location (or placement on the dialog that holds the component) of the series can either be on the 
	/// left-hand side or on the right-hand side.<p>
	/// The component should have three constraints - name input field, series, and chart options. If any of the three 
	/// is missing, the component should return null in the corresponding method.<p>
	/// Additionally, the component will need to set and save the associated model from the dialog.<p>
	/// This class is not helpful in customizing the incremental layout of the dialog created by AbstractChartDialog.<p>
	/// <b>Derived classes may not be thread-safe; take appropriate care!</b><p></summary>
	/// <seealso cref="com.elrevia.tormelin.gui.AbstractChartDialog"/>
	public abstract class AbstractChartComponent : UserControl, OkEnabler, InputValidator
	{
		public ChartModel m_model = null;
		private Vector m_enablerListeners = new Vector();

		/// <summary>Returns a Control for the series. Return null if there is no series component.</summary>
		public abstract System.Windows.Forms.Control getSeriesComponent();
		/// <summary>Returns a Control for the options. Return null if there are no options</summary>
		public abstract System.Windows.Forms.Control getOptionsComponent();
		/// <summary>A string for the note/help text at the bottom of the dialog</summary>
		public abstract System.String getNoteText();
		/// <summary>Implement this method to validate the input parameters in the components.
		/// This method will be called when OK is pressed.</summary>
		/// <returns>true if the input is valid</returns>
		public abstract bool validateInput();

		/// <summary>Return the chart type, which is the result of the call to either
		/// ChartComponent.showInDialog or ChartComponent.showInForm in the implementation of the class</summary>
		public abstract ChartType getChartType();

		/// <summary>Setup the initial layout constraints in initilaizeComponents()</summary>
		public AbstractChartComponent()
		{
			// InitializeComponent must run first, because setModel writes into the controls it
			// creates.
			InitializeComponent();
			setModel(new ChartModel());
			FormLayoutEngine selectionLayout = new FormLayoutEngine();
			// Inside the group box, the first button sits 6 from the left and 12 from the top, and
			// the second sits directly beneath it.
			selectionLayout.setConstraints("m_curSelBtn.left=form.left+6," + "m_curSelBtn.top=form.top+12," + "m_allSelBtn.left=m_curSelBtn.left," + "m_allSelBtn.top=m_curSelBtn.bottom");
			selectionLayout.SetEnabled(m_selBox, true);
			FormLayoutEngine printerLayout = new FormLayoutEngine();
			printerLayout.setConstraints("m_portraitBtn.left=form.left+6," + "m_portraitBtn.top=form.top+12," + "m_landscapeBtn.left=m_portraitBtn.left," + "m_landscapeBtn.top=m_portraitBtn.bottom");
			printerLayout.SetEnabled(m_printerBox, true);
			String constraints;
			// Every clause ends with a comma because more clauses are appended below.
			constraints = "m_chartLbl.left=form.left," + "m_chartLbl.top=form.top," + "m_chartName.left=m_chartLbl.left," + "m_chartName.top=m_chartLbl.bottom," + "m_chartName.right=form.right," ;
			// seriesAlignment is the top of the first control under the name field.
			// optionAlignment is used only when the note fills the left column.
			String seriesAlignment = "m_chartName.bottom+6";
			String optionAlignment = "m_chartName.bottom+24";
			if(showSeriesLabel())
			{
				// With the label shown, left-column controls start directly under it instead of 6
				// below the name field.
				constraints += "m_seriesLbl.left=m_chartLbl.left," + "m_seriesLbl.top=" + seriesAlignment + "," ;
				seriesAlignment = "m_seriesLbl.bottom";
				optionAlignment = "m_seriesLbl.bottom+24";
			}
			else
				m_seriesLbl.Visible=false;
			// These overrides run from the base constructor, before any derived constructor body,
			// so they may rely only on state set by derived field initializers.
			// InitializeComponent likewise calls getNoteText early.
			System.Windows.Forms.Control seriesComp = getSeriesComponent();
			System.Windows.Forms.Control optionsComp = getOptionsComponent();
			String seriesOrOptionName = "";
			bool isOptionsOnBottom = false;
			// The left column holds a left-hand series, an options control, or both. Otherwise the
			// note takes its place.
			if((showSeriesOnLeft() && seriesComp != null) || optionsComp != null)
			{
				if(showSeriesOnLeft() && seriesComp != null)
				{
					Controls.Add(seriesComp);
					// seriesOrOptionName always names the lowest control in the left column, so
					// later clauses can pin that control's right and bottom edges.
					seriesOrOptionName = seriesComp.Name;
					constraints += seriesOrOptionName + ".left=m_chartLbl.left," + seriesOrOptionName + ".top=" + seriesAlignment + "," ;
				}
				if(optionsComp != null)
				{
					Controls.Add(optionsComp);
					// Example: with series "s" on the left, options get top s.bottom+6 and right
					// edge s.right. Without it, options start at seriesAlignment.
					String menuTopAlign = (!seriesOrOptionName.Equals(""))? seriesOrOptionName + ".bottom+6": seriesAlignment;
					String optionName = optionsComp.Name;
					constraints += optionName + ".left=m_chartLbl.left," + optionName + ".top=" + menuTopAlign + "," ;
					if(!seriesOrOptionName.Equals(""))
						constraints += optionName + ".right=" + seriesOrOptionName + ".right,";
					seriesOrOptionName = optionName;
				}
			}
			else
			{
				// The note becomes the left column. isOptionsOnBottom stops the note from also
				// being placed at the foot of the form.
				constraints += "m_note.left=m_chartLbl.left,m_note.top=" + optionAlignment + "," ;
				seriesOrOptionName = m_note.Name;
				isOptionsOnBottom = true;
			}

			String seriesComponentName = "";
			if(!showSeriesOnLeft() && seriesComp != null)
			{
				Controls.Add(seriesComp);
				seriesComponentName = seriesComp.Name;
				// A right-hand series sits 9 pixels right of the left column, shares its top and
				// reaches the form's right edge. The selection box then goes below it.
				constraints += seriesOrOptionName + ".right=" + seriesComponentName + ".left-9," + seriesComponentName + ".top=" + seriesOrOptionName + ".top," + seriesComponentName + ".right=form.right," ;
			}
			// Without a right-hand series, the selection box heads the right column at
			// seriesAlignment, 9 pixels right of the left column. The printer box always follows 6
			// below with matching edges.
			if(seriesComponentName.Equals(""))
				constraints += seriesOrOptionName + ".right=m_selBox.left-9," +
					"m_selBox.top=" + seriesAlignment + "," +
					"m_selBox.right=form.right," +
					"m_printerBox.left=m_selBox.left,m_printerBox.top=m_selBox.bottom+6,m_printerBox.right=m_selBox.right,";
			else
				constraints += "m_selBox.left=" + seriesComponentName + ".left," + "m_selBox.top=" + seriesComponentName + ".bottom+6," + "m_selBox.right=" + seriesComponentName + ".right," + "m_printerBox.left=m_selBox.left,m_printerBox.top=m_selBox.bottom+6,m_printerBox.right=m_selBox.right,";

			// Stretches the lowest left-column control down to the printer box, so both columns
			// end level.
			constraints += seriesOrOptionName + ".bottom=m_printerBox.bottom" ;
			if(!isOptionsOnBottom)
				constraints += ",m_note.top=m_printerBox.bottom+6," + "m_note.left=m_chartLbl.left,m_note.right=form.right,m_note.bottom=form.bottom";

			FormLayoutEngine engine = new FormLayoutEngine();
			engine.setConstraints(constraints);
			engine.SetEnabled(this, true);

			//set the tab order
			String names = "";
			// Each name carries a trailing ", " so the list joins straight into the form's tab
			// order. Options always come before the series, whichever side the series is on.
			if(optionsComp != null)
				names += optionsComp.Name + ", ";
			if(seriesComp != null)
				names += seriesComp.Name + ", ";
			TabOrder.setTabOrder("m_curSelBtn, m_allSelBtn", m_selBox);
			TabOrder.setTabOrder("m_portraitBtn, m_landscapeBtn", m_printerBox);
			TabOrder.setTabOrder("m_chartName, " + names + "m_selBox, m_printerBox", this);
		}//AbstractChartComponent constructor

		/// <summary>Set the chart model, which holds the data for the chart</summary>
		public virtual void setModel(ChartModel model)
		{
			m_model = model;
			m_chartName.Text = model.getChartName();
			// Any non-null selection enables the current-selection button here, even an empty one.
			// setSelectedItems instead requires at least one item.
			if(m_model.getSelectedItems() != null)
			{
				m_curSelBtn.Enabled = true;
				if(!m_model.isUseAllItems())
                    m_curSelBtn.Checked = true;
				else
                    m_allSelBtn.Checked = true;
			}
			else
			{
				m_curSelBtn.Enabled = false;
                // A null selection leaves nothing to chart, so all items are forced.
                m_allSelBtn.Checked = true;
			}

			// Any value other than LANDSCAPE_ORIENTATION shows as portrait.
			if(m_model.getOrientation() == ChartModel.LANDSCAPE_ORIENTATION)
                m_landscapeBtn.Checked = true;
			else
                m_portraitBtn.Checked = true;
		}//setModel()

		/// <summary>Returns the chart model</summary>
		public virtual ChartModel getModel()
		{
			return m_model;
		}//getModel()

		/// <summary>Sets the starting set of selected items</summary>
		public virtual void setSelectedItems(IViewMembers items)
		{
			m_model.setSelectedItems(items);
			if(items != null && items.size() > 0)
			{
				m_curSelBtn.Enabled = true;
                m_curSelBtn.Checked = true;
			}
			else
			{
				m_curSelBtn.Enabled = false;
                m_allSelBtn.Checked = true;
			}
		}//setSelectedItems()

		/// <summary>Sets the starting set of all items</summary>
		public virtual void setAllItems(IViewMembers items)
		{
			m_model.setAllItems(items);
		}//setAllItems()

		/// <summary>Sets the default chart name.</summary>
		public virtual void setChartName(System.String name)
		{
			m_chartName.Text = name;
			m_model.setChartName(name);
		}//setChartName()

		/// <summary>Returns the chart name from the user.</summary>
		public virtual System.String getChartName()
		{
			// Reads the text box, not the model. The model receives the name only in isValidInput.
			return m_chartName.Text;
		}//getChartName()

		/// <summary>Sets whether to chart all the items in the model or to chart the 
		/// selected items. This is only useful if a 
		/// selected items set is also set, otherwise it is ignored.
		/// This method is here to set the starting value or to let the application
		/// set its own start value.</summary>
		public virtual void setUseAllItems(bool useAll)
		{
			// A disabled current-selection button forces all items even when false is passed,
			// keeping the model in step with the buttons.
			if(useAll || !m_curSelBtn.Enabled)
			{
				m_allSelBtn.Checked = true;
				m_model.setUseAllItems(true);
			}
			else
			{
				m_curSelBtn.Checked = true;
				m_model.setUseAllItems(false);
			}
		}//setUseAllItems()

		/// <summary>Returns true if all the items should be charted, 
		/// false if on the selected items should be charted.</summary>
		public virtual bool isUseAllItems()
		{
			return m_allSelBtn.Checked;
		}//isUseAllItems()

		/// <summary>Sets the orientation to use for printing. Uses
		/// ChartModel.LANDSCAPE_ORIENTATION and ChartModel.PORTRAIT_ORIENTATION
		/// as options</summary>
		public virtual void setOrientation(int orientation)
		{
			m_model.setOrientation(orientation);
			if(orientation == ChartModel.LANDSCAPE_ORIENTATION)
                m_landscapeBtn.Checked = true;
			else
                m_portraitBtn.Checked = true;
		}//setOrientation()

		/// <summary>Returns the orientation for printing</summary>
		public virtual int getOrientation()
		{
			if(m_landscapeBtn.Checked)
				return ChartModel.LANDSCAPE_ORIENTATION;
			else
				return ChartModel.PORTRAIT_ORIENTATION;
		}//getOrientation()

		/// <summary>Default = false. STOP! you do not have to change this method. 
		/// However, if you want a label before the series, then return true.</summary>
		public virtual bool showSeriesLabel()
		{
			return false;
		}//showSeriesLabel()

		/// <summary>Default = true. STOP! you may not have to change this method. 
		/// The defalut is to put the series component on the left-hand side. If false the series component, if 
		/// it exists, will be put on the right-hand side.</summary>
		public virtual bool showSeriesOnLeft()
		{
			return true;
		}//showSeriesOnLeft()

		/// <summary>Default = true. STOP! you may not have to change this method.
		/// The default is to show the legend.</summary>
		public virtual bool showSeriesLegend()
		{
			return true;
		}//showSeriesLegend()

		/// <summary>tells the component to show the chart. Depends on the derived class!</summary>
		public virtual void showChart()
		{
			ChartComponent.showInForm(m_model, getChartType(), showSeriesLegend());
		}//showChart()

		/// <summary>Add an OkEnabler listener. This listener will be called on OKEnabler
		/// changes.</summary>
		public virtual void addOkEnablerListener(OkEnablerListener l)
		{
			m_enablerListeners.addElement(l);
		}//addOkEnablerListener()

		/// <summary>Remove an OkEnabler listener.</summary>
		public virtual void removeOkEnablerListener(OkEnablerListener l)
		{
			m_enablerListeners.removeElement(l);
		}//removeOkEnablerListener()

		/// <summary>Calls back all registered listeners with the changed OK-enable state</summary>
		public virtual void fireOkEnabled(bool enable)
		{
			// Listeners are called in the order they were added.
			for(int i = 0; i < m_enablerListeners.size(); i++)
			{
				OkEnablerListener l = (OkEnablerListener) m_enablerListeners.elementAt(i);
				l.setOKEnabled(enable);
			}//for()
		}//fireOkEnabled()

		/// <summary>Called by AbstractChartDialog to validate the input. 
		/// This method sets the model chart name, use all items, and 
		/// chart orientation. The derived class must set the selected 
		/// item set if required.</summary>
		/// <returns>true if the input is valid, false otherwise</returns>
		public virtual bool isValidInput()
		{
			// The model is written only after the derived check passes. On failure it keeps its
			// previous values.
			if(validateInput())
			{
				m_model.setChartName(getChartName());
				m_model.setUseAllItems(isUseAllItems());
				m_model.setOrientation(getOrientation());
				m_model.updateTableModel();
				return true;
			}
			return false;
		}//isValidInput()

		private void  InitializeComponent()
		{

			m_chartName = new System.Windows.Forms.TextBox();
			m_chartLbl = new System.Windows.Forms.Label();
			m_seriesLbl = new System.Windows.Forms.Label();
			m_curSelBtn = new System.Windows.Forms.RadioButton();
			m_allSelBtn = new System.Windows.Forms.RadioButton();
			m_portraitBtn = new System.Windows.Forms.RadioButton();
			m_landscapeBtn = new System.Windows.Forms.RadioButton();
			m_selBox = new System.Windows.Forms.GroupBox();
			m_printerBox = new System.Windows.Forms.GroupBox();
			m_note = new TextArea();
			SuspendLayout();
			// m_chartName
			this.m_chartName.Name = "m_chartName";
			// m_chartLbl
			this.m_chartLbl.Name = "m_chartLbl";
			this.m_chartLbl.Text = Res.getActionInfo(ResIDs.ABSTRACT_CHART_NAME_LBL_ACTION).getText();
			// m_seriesLbl
			this.m_seriesLbl.Name = "m_seriesLbl";
			this.m_seriesLbl.Text = Res.getActionInfo(ResIDs.ABSTRACT_CHART_SERIES_LBL_ACTION).getText();
			// m_curSelBtn
			this.m_curSelBtn.Name = "m_curSelBtn";
			this.m_curSelBtn.Text = Res.getActionInfo(ResIDs.ABSTRACT_CHART_CUR_SEL_BTN_ACTION).getText();
			// m_allSelBtn
			this.m_allSelBtn.Name = "m_allSelBtn";
			this.m_allSelBtn.Text = Res.getActionInfo(ResIDs.ABSTRACT_CHART_ALL_SEL_BTN_ACTION).getText();
			// m_portraitBtn
			this.m_portraitBtn.Name = "m_portraitBtn";
			this.m_portraitBtn.Text = Res.getActionInfo(ResIDs.ABSTRACT_CHART_PORTRAIT_BTN_ACTION).getText();
			// m_landscapeBtn
			this.m_landscapeBtn.Name = "m_landscapeBtn";
			this.m_landscapeBtn.Text = Res.getActionInfo(ResIDs.ABSTRACT_CHART_LANDSCAPE_BTN_ACTION).getText();
			// m_selBox
			this.m_selBox.Name = "m_selBox";
			this.m_selBox.Text = Res.getString(ResIDs.ABSTRACT_CHART_SELECTION_TITLE);
			this.m_selBox.Controls.Add(this.m_curSelBtn);
			this.m_selBox.Controls.Add(this.m_allSelBtn);
			// m_printerBox
			this.m_printerBox.Name = "m_printerBox";
			this.m_printerBox.Text = Res.getString(ResIDs.ABSTRACT_CHART_PRINTER_ORIENTATION_TITLE);
			this.m_printerBox.Controls.Add(this.m_portraitBtn);
			this.m_printerBox.Controls.Add(this.m_landscapeBtn);
			// m_note
			m_note = ButtonFactory.createTextBoxNote(this);
			m_note.Name = "m_note";
			m_note.Text = getNoteText();
			// AbstractChartComponent
			this.Controls.Add(this.m_chartName);
			this.Controls.Add(this.m_chartLbl);
			this.Controls.Add(this.m_seriesLbl);
			this.Controls.Add(this.m_selBox);
			this.Controls.Add(this.m_printerBox);
			this.Controls.Add(this.m_note);
			this.Name = "AbstractChartComponent";
			ResumeLayout(false);

		}

		#region Field Declarations

		private TextBox m_chartName;
		private Label m_chartLbl;
		private Label m_seriesLbl;
		private RadioButton m_curSelBtn;
		private RadioButton m_allSelBtn;
		private RadioButton m_portraitBtn;
		private RadioButton m_landscapeBtn;
		private GroupBox m_selBox;
		private GroupBox m_printerBox;
		private TextBox m_note;

		#endregion

		public virtual  System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this); return base.MemberwiseClone();
		}
	}
}
