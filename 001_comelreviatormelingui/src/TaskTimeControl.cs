/*
 * Shows a task's planned, actual and variance start, finish and work in three stacked group boxes,
 * all backed by one TaskTimeModel. The constructor and setNewItem run the same steps: load the
 * task into the model, build the controls from the model's values, then set the layout constraints
 * for each box and for the control as a whole. Plan start and finish are edited in a
 * month-calendar dialog, and plan hours when the text box loses focus. Each accepted edit is
 * written to the model and then reported to the listener set by addWorkflowListener, if there is
 * one. Actual values come in from outside through setters that update both the text box and the
 * model.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
#region using directives

using com.tormelin;
using Label = System.Windows.Forms.Label;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;

using System.Drawing.Text;

#endregion

namespace com.elrevia.tormelin.gui
{
	public partial class TaskTimeControl : UserControl
	{
		/// <summary>
		/// Text put into the variance start or finish box when the matching actual date is at or
		/// below OA time 2.
		/// </summary>
		private const string EMPTY = "";
		private const string EMPTY_SPACE = " ";
		private const double ZERO_VALUE = 0.0d;
		/// <summary>
		/// A new calendar is created on every click, and this field holds only the most recent one.
		/// </summary>
		private MonthCalendar m_planStartChooser;
		private MonthCalendar m_planFinishChooser;
		private TormeLinButton m_planStartButton;
		private TormeLinButton m_planFinishButton;
		private TormeLinRichTextBox m_planWork;
		private TormeLinRichTextBox m_actualStart;
		private TormeLinRichTextBox m_actualFinish;
		private TormeLinRichTextBox m_actualWork;
		private TormeLinRichTextBox m_varianceWork;
		private TormeLinRichTextBox m_varianceStart;
		private TormeLinRichTextBox m_varianceFinish;
		private System.Windows.Forms.GroupBox planBox;
		private System.Windows.Forms.GroupBox actualBox;
		private System.Windows.Forms.GroupBox varianceBox;
		/// <summary>
		/// Every getter reads from this model, and InitializeComponent reads all displayed values
		/// from it, so a task must be set on it first.
		/// </summary>
		private com.elrevia.tormelin.gui.model.TaskTimeModel m_model = new com.elrevia.tormelin.gui.model.TaskTimeModel();
		/// <summary>
		/// Stays null until addWorkflowListener is called, and while it is null, plan edits update
		/// only the model.
		/// </summary>
		private com.elrevia.tormelin.gui.model.ItemModelListener m_customAction = null;
		private com.tormelin.Item m_item = null;
		/// <summary>
		/// Lays out the three group boxes inside this control, while the other three engines each
		/// lay out the controls inside one box. Their constraint strings refer to controls by the
		/// Name set in InitializeComponent, so renaming a control there breaks its layout.
		/// </summary>
		private FormLayoutEngine engine = new FormLayoutEngine();

		private FormLayoutEngine planEngine = new FormLayoutEngine();
		private FormLayoutEngine actualEngine = new FormLayoutEngine();
		private FormLayoutEngine varianceEngine = new FormLayoutEngine();
		private ErrorHandlerImpl m_handler = null;

		public TaskTimeControl(com.tormelin.Task task, bool isMSP):base()
		{
			// Must come before InitializeComponent, which reads the plan, actual and variance
			// values from the model.
			m_model.setTask(task);
			InitializeComponent();

			planEngine.SetEnabled(this.planBox,true);
			// Each box gets one row at top 24 with three label-and-field columns whose labels
			// start at 6 px, 33% and 66% of the box width. Each field ends 12 px before the next
			// label, and the last ends 6 px from the right edge. For example, a box 300 wide puts
			// the finish label at 99 and the work label at 198.
			planEngine.setConstraints("planstartLabel.left=form.left+6, planstartLabel.top=form.top+24, m_planStartButton.left=planstartLabel.right+6, m_planStartButton.top=planstartLabel.top, planfinishLabel.left=form.33%, planfinishLabel.top=planstartLabel.top, m_planFinishButton.left=planfinishLabel.right+6, m_planFinishButton.top=planstartLabel.top, planworkLabel.left=form.66%, planworkLabel.top=planstartLabel.top, m_planWork.left=planworkLabel.right+6, m_planWork.top=planstartLabel.top, m_planStartButton.right=planfinishLabel.left-12, m_planFinishButton.right=planworkLabel.left-12, m_planWork.right=form.right-6");
			TabOrder.setTabOrder("planstartLabel, m_planStartButton, planfinishLabel, m_planFinishButton, planworkLabel, m_planWork", planBox);
			
			actualEngine.SetEnabled(this.actualBox,true);
			actualEngine.setConstraints("actualstartLabel.left=form.left+6, actualstartLabel.top=form.top+24, m_actualStart.left=actualstartLabel.right+6, m_actualStart.top=actualstartLabel.top, actualfinishLabel.left=form.33%, actualfinishLabel.top=actualstartLabel.top, m_actualFinish.left=actualfinishLabel.right+6, m_actualFinish.top=actualstartLabel.top, actualworkLabel.left=form.66%, actualworkLabel.top=actualstartLabel.top, m_actualWork.left=actualworkLabel.right+6, m_actualWork.top=actualstartLabel.top, m_actualStart.right=actualfinishLabel.left-12, m_actualFinish.right=actualworkLabel.left-12, m_actualWork.right=form.right-6");
			TabOrder.setTabOrder("actualstartLabel, m_actualStart, actualfinishLabel, m_actualFinish, actualworkLabel, m_actualWork", actualBox);
			
			varianceEngine.SetEnabled(this.varianceBox,true);
			varianceEngine.setConstraints("variancestartLabel.left=form.left+6, variancestartLabel.top=form.top+24, m_varianceStart.left=variancestartLabel.right+6, m_varianceStart.top=variancestartLabel.top, variancefinishLabel.left=form.33%, variancefinishLabel.top=variancestartLabel.top, m_varianceFinish.left=variancefinishLabel.right+6, m_varianceFinish.top=variancestartLabel.top, varianceworkLabel.left=form.66%, varianceworkLabel.top=variancestartLabel.top, m_varianceWork.left=varianceworkLabel.right+6, m_varianceWork.top=variancestartLabel.top, m_varianceStart.right=variancefinishLabel.left-12, m_varianceFinish.right=varianceworkLabel.left-12, m_varianceWork.right=form.right-6");
			TabOrder.setTabOrder("variancestartLabel, m_varianceStart, variancefinishLabel, m_varianceFinish, varianceworkLabel, m_varianceWork", varianceBox);

			engine.SetEnabled(this,true);
			// Stacks the boxes from top to bottom with a 12 px gap, each 6 px in from the left and
			// right edges.
			engine.setConstraints("planBox.left=form.left+6, planBox.top=form.top+6, planBox.right=form.right-6, actualBox.left=form.left+6, actualBox.top=planBox.bottom+12, actualBox.right=form.right-6, varianceBox.left=form.left+6, varianceBox.top=actualBox.bottom+12, varianceBox.right=form.right-6");
			TabOrder.setTabOrder("planBox, actualBox, varianceBox", this);

			com.tormelin.util.DateTime actualstart = m_model.getActualStart();
			com.tormelin.util.DateTime actualend = m_model.getActualEnd();
			// Runs after InitializeComponent has filled the variance boxes, so it overwrites the
			// computed number with EMPTY when the actual date is at or before OA time 2.
			if(actualstart.toOATime() <= 2d)
				m_varianceStart.Text = EMPTY;
			if(actualend.toOATime() <= 2d)
				m_varianceFinish.Text = EMPTY;

			// Disables both calendar buttons and makes the work box read-only, so the plan can't
			// be edited through this control.
			if(isMSP)
			{
				m_planStartButton.Enabled = false;
				m_planFinishButton.Enabled = false;
				m_planWork.set_ReadOnly(true, this);
			}
		
			m_handler = new ErrorHandlerImpl(this);
		}

		/// <summary>
		/// Creates every label, field and box from scratch and fills the fields from the current
		/// model. The zero locations and fixed sizes are only starting values, because the layout
		/// engines set the real positions afterwards.
		/// </summary>
		public virtual void InitializeComponent()
		{
			this.planBox = new System.Windows.Forms.GroupBox();
			this.actualBox = new System.Windows.Forms.GroupBox();
			this.varianceBox = new System.Windows.Forms.GroupBox();
			this.planBox.SuspendLayout();
			this.actualBox.SuspendLayout();
			this.varianceBox.SuspendLayout();
			this.SuspendLayout();
			Label planstartLabel = new Label();

			com.elrevia.tormelin.gui.model.action.ActionInfo label = Res.getActionInfo(ResIDs.TASK_TIME_START_LABEL_ACTION);
			planstartLabel.Text = label.getText();
			planstartLabel.TextAlign = ContentAlignment.MiddleLeft;
			planstartLabel.Name = "planstartLabel";
			planstartLabel.Location = new System.Drawing.Point(0,0);
			planstartLabel.Size = new System.Drawing.Size(80, 16);

			com.tormelin.util.DateTime start = m_model.getPlanStart();

			m_planStartButton = new TormeLinButton();
			m_planStartButton.setButtonText(SDKDisplayNames.getShortDateDisplay(start.toJavaDate()));
			m_planStartButton.Name = "m_planStartButton";
			m_planStartButton.Size = new System.Drawing.Size(80, 16);
			m_planStartButton.Location = new System.Drawing.Point(0,0);
			m_planStartButton.TabIndex = 0;
			m_planStartButton.Click += new System.EventHandler(this.start_Click);

			Label planfinishLabel = new Label();
			label = Res.getActionInfo(ResIDs.TASK_TIME_FINISH_LABEL_ACTION);
			planfinishLabel.Text = label.getText();
			planfinishLabel.TextAlign = ContentAlignment.MiddleLeft;
			planfinishLabel.Name = "planfinishLabel";
			planfinishLabel.Location = new System.Drawing.Point(0,0);
			planfinishLabel.Size = new System.Drawing.Size(80, 16);

			com.tormelin.util.DateTime endDate = m_model.getPlanEnd();

			m_planFinishButton = new TormeLinButton();
			m_planFinishButton.setButtonText(SDKDisplayNames.getShortDateDisplay(endDate.toJavaDate()));
			m_planFinishButton.Name = "m_planFinishButton";
			m_planFinishButton.Size = new System.Drawing.Size(80, 16);
			m_planFinishButton.Location = new System.Drawing.Point(0,0);
			m_planFinishButton.TabIndex = 1;
			m_planFinishButton.Click += new System.EventHandler(this.finish_Click);

			Label planworkLabel = new Label();
			label = Res.getActionInfo(ResIDs.TASK_TIME_WORK_LABELACTION);
			planworkLabel.Text = label.getText();
			planworkLabel.TextAlign = ContentAlignment.MiddleLeft;
			planworkLabel.Name = "planworkLabel";
			planworkLabel.Location = new System.Drawing.Point(0,0);
			planworkLabel.Size = new System.Drawing.Size(80, 16);

			java.lang.Double hours = m_model.getPlanHours();

			m_planWork = new TormeLinRichTextBox();
			m_planWork.Text = (hours).ToString();
			m_planWork.Name = "m_planWork";
			m_planWork.Location = new System.Drawing.Point(0,0);
			m_planWork.Size = new System.Drawing.Size(80, 20);
			m_planWork.LostFocus += new System.EventHandler(this.work_focusLost);

			this.planBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																				   planstartLabel,
																				   m_planStartButton,
																				   planfinishLabel,
																				   m_planFinishButton,
																				   planworkLabel,
																				   m_planWork});
			this.planBox.Location = new System.Drawing.Point(40, 40);
			this.planBox.Name = "planBox";
			this.planBox.Size = new System.Drawing.Size(200, 75);
			this.planBox.Text = Res.getString(ResIDs.PLAN_TITLE_BORDER);

			Label actualstartLabel = new Label();

			label = Res.getActionInfo(ResIDs.TASK_TIME_ACTUAL_START_LABEL_ACTION);
			actualstartLabel.Text = label.getText();
			actualstartLabel.TextAlign = ContentAlignment.MiddleLeft;
			actualstartLabel.Name = "actualstartLabel";
			actualstartLabel.Location = new System.Drawing.Point(0,0);
			actualstartLabel.Size = new System.Drawing.Size(80, 16);

			m_actualStart = new TormeLinRichTextBox();
			m_actualStart.set_ReadOnly(true, this);
			m_actualStart.Name = "m_actualStart";
			m_actualStart.Location = new System.Drawing.Point(0,0);
			m_actualStart.Size = new System.Drawing.Size(80, 20);

			com.tormelin.util.DateTime sDate = m_model.getActualStart();
			m_actualStart.Text = SDKDisplayNames.getShortDateDisplay(sDate);
			Label actualfinishLabel = new Label();
			label = Res.getActionInfo(ResIDs.TASK_TIME_ACTUAL_FINISH_LABEL_ACTION);
			actualfinishLabel.Text = label.getText();
			actualfinishLabel.TextAlign = ContentAlignment.MiddleLeft;
			actualfinishLabel.Name = "actualfinishLabel";
			actualfinishLabel.Location = new System.Drawing.Point(0,0);
			actualfinishLabel.Size = new System.Drawing.Size(80, 16);

			m_actualFinish = new TormeLinRichTextBox();
			m_actualFinish.set_ReadOnly(true, this);
			m_actualFinish.Name = "m_actualFinish";
			m_actualFinish.Location = new System.Drawing.Point(0,0);
			m_actualFinish.Size = new System.Drawing.Size(80, 20);

			com.tormelin.util.DateTime fDate = m_model.getActualEnd();
			m_actualFinish.Text = SDKDisplayNames.getShortDateDisplay(fDate);
			Label actualworkLabel = new Label();
			label = Res.getActionInfo(ResIDs.TASK_TIME_ACTUAL_WORK_LABEL_ACTION);
			actualworkLabel.Text = label.getText();
			actualworkLabel.TextAlign = ContentAlignment.MiddleLeft;
			actualworkLabel.Name = "actualworkLabel";
			actualworkLabel.Location = new System.Drawing.Point(0,0);
			actualworkLabel.Size = new System.Drawing.Size(80, 16);

			m_actualWork = new TormeLinRichTextBox();
			m_actualWork.set_ReadOnly(true, this);
			m_actualWork.Name = "m_actualWork";
			m_actualWork.Location = new System.Drawing.Point(0,0);
			m_actualWork.Size = new System.Drawing.Size(80, 20);

			java.lang.Double aHours = m_model.getActualHours();
			m_actualWork.Text = (aHours.ToString());

			this.actualBox.Controls.AddRange(new System.Windows.Forms.Control[] {
																					actualstartLabel,
																					m_actualStart,
																					actualfinishLabel,
																					m_actualFinish,
																					actualworkLabel,
																					m_actualWork});
			this.actualBox.Location = new System.Drawing.Point(40, 40);
			this.actualBox.Name = "actualBox";
			this.actualBox.Size = new System.Drawing.Size(200, 75);
			this.actualBox.Text = Res.getString(ResIDs.ACTUAL_TITLE_BORDER);
		
			Label variancestartLabel = new Label();
			label = Res.getActionInfo(ResIDs.TASK_TIME_VARIANCE_START_LABEL_ACTION);
			variancestartLabel.Text = label.getText();
			variancestartLabel.TextAlign = ContentAlignment.MiddleLeft;
			variancestartLabel.Name = "variancestartLabel";
			variancestartLabel.Location = new System.Drawing.Point(0,0);
			variancestartLabel.Size = new System.Drawing.Size(80, 16);

			m_varianceStart = new TormeLinRichTextBox();
			m_varianceStart.Text = L10N.formatNumber(m_model.getVarianceStart());
			m_varianceStart.set_ReadOnly(true, this);
			m_varianceStart.Name = "m_varianceStart";
			m_varianceStart.Location = new System.Drawing.Point(0,0);
			m_varianceStart.Size = new System.Drawing.Size(80, 20);

			Label variancefinishLabel = new Label();
			label = Res.getActionInfo(ResIDs.TASK_TIME_VARIANCE_FINISH_LABEL_ACTION);
			variancefinishLabel.Text = label.getText();
			variancefinishLabel.TextAlign = ContentAlignment.MiddleLeft;
			variancefinishLabel.Name = "variancefinishLabel";
			variancefinishLabel.Location = new System.Drawing.Point(0,0);
			variancefinishLabel.Size = new System.Drawing.Size(80, 16);

			m_varianceFinish = new TormeLinRichTextBox();
			m_varianceFinish.Text = L10N.formatNumber(m_model.getVarianceEnd());
			m_varianceFinish.set_ReadOnly(true, this);
			m_varianceFinish.Name = "m_varianceFinish";
			m_varianceFinish.Location = new System.Drawing.Point(0,0);
			m_varianceFinish.Size = new System.Drawing.Size(80, 20);

			Label varianceworkLabel = new Label();
			label = Res.getActionInfo(ResIDs.TASK_TIME_VARIANCE_WORK_LABEL_ACTION);
			varianceworkLabel.Text = label.getText();
			varianceworkLabel.TextAlign = ContentAlignment.MiddleLeft;
			varianceworkLabel.Name = "varianceworkLabel";
			varianceworkLabel.Location = new System.Drawing.Point(0,0);
			varianceworkLabel.Size = new System.Drawing.Size(80, 16);

			m_varianceWork = new TormeLinRichTextBox();
			m_varianceWork.set_ReadOnly(true, this);
			m_varianceWork.Name = "m_varianceWork";
			m_varianceWork.Location = new System.Drawing.Point(0,0);
			m_varianceWork.Size = new System.Drawing.Size(80, 20);

			java.lang.Double varWork = m_model.getVarianceHours();
			m_varianceWork.Text =(varWork).ToString();

			this.varianceBox.Controls.AddRange( new System.Windows.Forms.Control[]{
																					  variancestartLabel,
																					  m_varianceStart,
																					  variancefinishLabel,
																					  m_varianceFinish,
																					  varianceworkLabel,
																					  m_varianceWork});
			this.varianceBox.Location = new System.Drawing.Point(40, 40);
			this.varianceBox.Name = "varianceBox";
			this.varianceBox.Size = new System.Drawing.Size(200, 75);
			this.varianceBox.Text = Res.getString(ResIDs.VARIANCE_TITLE_BORDER);
			
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		   this.planBox,
																		   this.actualBox,
																		   this.varianceBox});
			this.Name = "TaskTimeControl";
			this.planBox.ResumeLayout(false);
			this.actualBox.ResumeLayout(false);
			this.varianceBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Turns a model date into a local System.DateTime through its OA value, for presetting a
		/// calendar. The overload below is the reverse and goes back through UTC, so a date that is
		/// picked and then stored keeps the same instant.
		/// </summary>
		private System.DateTime getDateTime(com.tormelin.util.DateTime date)
		{
			System.DateTime dTime =System.DateTime.FromOADate(date.toOATime());
			return dTime.ToLocalTime();

		}

		/// <summary>
		/// Converts the picked date to UTC before taking its OA value, which mirrors the
		/// ToLocalTime in the overload above.
		/// </summary>
		private com.tormelin.util.DateTime getDateTime(System.DateTime dateTime)
		{
			System.DateTime utcTime = dateTime.ToUniversalTime();
			double cVal = utcTime.ToOADate();
			return new com.tormelin.util.DateTime(cVal);
		}

		
		/// <summary>
		/// Opens a modal dialog with a calendar preset to the model's plan start. If the user
		/// presses OK, it updates the button text and the model, and then tells the listener. The
		/// dialog is disposed whether or not the user pressed OK.
		/// </summary>
		public virtual void start_Click(System.Object sender, System.EventArgs ea)
		{
			this.m_planStartChooser = new System.Windows.Forms.MonthCalendar();
			m_planStartChooser.Name = "m_planStartChooser";
			com.tormelin.util.DateTime compDate = m_model.getPlanStart();
			m_planStartChooser.SetDate(getDateTime(compDate));
			m_planStartChooser.Size = new System.Drawing.Size(200, 200);
			m_planStartChooser.Dock=System.Windows.Forms.DockStyle.Fill;
			OkCancelDialog dlg = new OkCancelDialog(Res.getString(ResIDs.SELECT_DATE_DIALOG_TITLE));
			
			dlg.addCenterControl(m_planStartChooser);
			dlg.ShowDialog(this);            

			if(dlg.getIsOK())
			{
				// SelectionStart is the first day of the calendar's selection, which becomes the
				// new plan start.
				com.tormelin.util.DateTime date = getDateTime(m_planStartChooser.SelectionStart);
				m_planStartButton.setButtonText(SDKDisplayNames.getShortDateDisplay(date.toJavaDate()));

				m_model.setPlanStart( date); 
				// The listener gets the "StTaskEstimatedStart" property of the task's type, along
				// with the value read back from the model after the set.
				if(m_customAction !=null)
					m_customAction.propertyChanged(((com.tormelin.TypedResource) this.m_model.getTask()).getType().getProperties().find("StTaskEstimatedStart"), this.m_model.getPlanStart());
			}
			
			dlg.Dispose();

		}


		/// <summary>
		/// Works the same way as start_Click but for the plan end, and it reports the
		/// "StTaskEstimatedFinish" property.
		/// </summary>
		public virtual void  finish_Click(System.Object sender, System.EventArgs ea)
		{
			this.m_planFinishChooser = new System.Windows.Forms.MonthCalendar();
			m_planFinishChooser.Name = "m_planFinishChooser";
			m_planFinishChooser.Size = new System.Drawing.Size(200, 200);
			m_planFinishChooser.Dock=System.Windows.Forms.DockStyle.Fill;
			com.tormelin.util.DateTime compDate = m_model.getPlanEnd();
			m_planFinishChooser.SetDate(getDateTime(compDate));
			OkCancelDialog dlg = new OkCancelDialog(Res.getString(ResIDs.SELECT_DATE_DIALOG_TITLE));

			dlg.addCenterControl(m_planFinishChooser);
			dlg.ShowDialog(this);            

			if(dlg.getIsOK())
			{
				// The first selected day becomes the new plan end, converted back to UTC.
				com.tormelin.util.DateTime date = getDateTime(m_planFinishChooser.SelectionStart);
				m_planFinishButton.setButtonText(SDKDisplayNames.getShortDateDisplay(date.toJavaDate()));

				m_model.setPlanEnd( date ); 
				if(m_customAction !=null)
					m_customAction.propertyChanged(((com.tormelin.TypedResource) this.m_model.getTask()).getType().getProperties().find("StTaskEstimatedFinish"), this.m_model.getPlanEnd());
			}
			// Runs on both the OK and the cancel path.
			dlg.Dispose();

		}
		

		/// <summary>
		/// Takes the planned work typed in hours into the model and tells the listener; text that
		/// is not a number of zero or more is refused and the last value shown again.
		/// </summary>
		public virtual void  work_focusLost(System.Object sender, System.EventArgs ea)
		{
			// Starts at -1 so that a parse failure lands in the same branch as a negative number.
			// For example, "abc" and "-3" both show the warning, while "8" gives 8.0.
			double hours = -1;
			try
			{
				hours = java.lang.Double.parseDouble(m_planWork.get_Text());
			}
			catch (System.Exception)
			{
			}
			if (hours < 0)
			{
				com.elrevia.tormelin.gui.model.UserInput.showWarning(new ErrorHandlerImpl(this), Res.getString(ResIDs.TASK_NUMBER_VALUE_WARNING_MSG));
				// Puts the model's current value back in the box, replacing the rejected text.
				m_planWork.Text = (m_model.getPlanHours()).ToString();
				return;
			}
			// Only a real change updates the model and notifies the listener. For example, if the
			// model holds 8.0 and the text is "8", nothing happens.
			if (hours != m_model.getPlanHours().doubleValue())
			{
				m_model.setPlanHours(new java.lang.Double(hours));
				if(m_customAction !=null)
					m_customAction.propertyChanged(((com.tormelin.TypedResource) this.m_model.getTask()).getType().getProperties().find("StTaskEstimatedHours"), this.m_model.getPlanHours());
			}
		}


		/// <summary>
		/// Loads another task into the same control. The outer layout is switched off while the old
		/// boxes are removed and disposed, and switched back on after InitializeComponent has built
		/// new ones. The inner engines are then given the new boxes and the same constraints as in
		/// the constructor.
		/// </summary>
		public virtual void  setNewItem(com.tormelin.Task task, bool isMSP)
		{

			this.engine.SetEnabled(this, false);
			this.Controls.Clear();
			this.planBox.Dispose();
			this.actualBox.Dispose();
			this.varianceBox.Dispose();

			// Must come before InitializeComponent for the same reason as in the constructor.
			m_model.setTask( task);
			InitializeComponent();

			this.planEngine.SetEnabled(this.planBox, true);
			this.planEngine.setConstraints("planstartLabel.left=form.left+6, planstartLabel.top=form.top+24, m_planStartButton.left=planstartLabel.right+6, m_planStartButton.top=planstartLabel.top, planfinishLabel.left=form.33%, planfinishLabel.top=planstartLabel.top, m_planFinishButton.left=planfinishLabel.right+6, m_planFinishButton.top=planstartLabel.top, planworkLabel.left=form.66%, planworkLabel.top=planstartLabel.top, m_planWork.left=planworkLabel.right+6, m_planWork.top=planstartLabel.top, m_planStartButton.right=planfinishLabel.left-12, m_planFinishButton.right=planworkLabel.left-12, m_planWork.right=form.right-6");
			
			this.actualEngine.SetEnabled(this.actualBox, true);
			this.actualEngine.setConstraints("actualstartLabel.left=form.left+6, actualstartLabel.top=form.top+24, m_actualStart.left=actualstartLabel.right+6, m_actualStart.top=actualstartLabel.top, actualfinishLabel.left=form.33%, actualfinishLabel.top=actualstartLabel.top, m_actualFinish.left=actualfinishLabel.right+6, m_actualFinish.top=actualstartLabel.top, actualworkLabel.left=form.66%, actualworkLabel.top=actualstartLabel.top, m_actualWork.left=actualworkLabel.right+6, m_actualWork.top=actualstartLabel.top, m_actualStart.right=actualfinishLabel.left-12, m_actualFinish.right=actualworkLabel.left-12, m_actualWork.right=form.right-6");

			this.varianceEngine.SetEnabled(this.varianceBox, true);
			this.varianceEngine.setConstraints("variancestartLabel.left=form.left+6, variancestartLabel.top=form.top+24, m_varianceStart.left=variancestartLabel.right+6, m_varianceStart.top=variancestartLabel.top, variancefinishLabel.left=form.33%, variancefinishLabel.top=variancestartLabel.top, m_varianceFinish.left=variancefinishLabel.right+6, m_varianceFinish.top=variancestartLabel.top, varianceworkLabel.left=form.66%, varianceworkLabel.top=variancestartLabel.top, m_varianceWork.left=varianceworkLabel.right+6, m_varianceWork.top=variancestartLabel.top, m_varianceStart.right=variancefinishLabel.left-12, m_varianceFinish.right=varianceworkLabel.left-12, m_varianceWork.right=form.right-6");

			this.engine.SetEnabled(this, true);
			this.engine.setConstraints("planBox.left=form.left+6, planBox.top=form.top+6, planBox.right=form.right-6, actualBox.left=form.left+6, actualBox.top=planBox.bottom+12, actualBox.right=form.right-6, varianceBox.left=form.left+6, varianceBox.top=actualBox.bottom+12, varianceBox.right=form.right-6");

			com.tormelin.util.DateTime actualstart = m_model.getActualStart();
			com.tormelin.util.DateTime actualend = m_model.getActualEnd();
			// Applies the same OA-time-2 check as the constructor to the freshly built variance
			// boxes.
			if(actualstart.toOATime() <= 2d)
				m_varianceStart.Text = EMPTY;
			if(actualend.toOATime() <= 2d)
				m_varianceFinish.Text = EMPTY;

			if(isMSP)
			{
				this.m_planStartButton.Enabled = false;
				this.m_planFinishButton.Enabled = false;
				m_planWork.set_ReadOnly(true, this);
			}
		}
		
		/// <summary>
		/// Returns the model's value rather than anything parsed from the button text.
		/// </summary>
		public virtual System.Object getPlanStart()
		{
			return this.m_model.getPlanStart();
		}

		public virtual System.Object getPlanFinish()
		{
			return this.m_model.getPlanEnd();
		}
	
		public virtual System.Object getPlanHours()
		{
			return this.m_model.getPlanHours();
		}
		
		/// <summary>
		/// Writes the date to the actual start box and to the model. The variance boxes keep the
		/// text they were given when the controls were built.
		/// </summary>
		public virtual void setActualStart(com.tormelin.util.DateTime date)
		{
			m_actualStart.Text = SDKDisplayNames.getShortDateDisplay(date);
			this.m_model.setActualStart(date);
		}

		public virtual void setActualFinish(com.tormelin.util.DateTime date)
		{
			m_actualFinish.Text = SDKDisplayNames.getShortDateDisplay(date);
			this.m_model.setActualEnd(date);
		}

		/// <summary>
		/// The box shows val's own ToString text, while the model keeps the Double object.
		/// </summary>
		public virtual void setActualHours(java.lang.Double val)
		{
			this.m_actualWork.Text = (val).ToString();
			this.m_model.setActualHours(val);
		}

		public virtual System.Object getActualStart()
		{
			return this.m_model.getActualStart();
		}

		public virtual System.Object getActualFinish()
		{
			return this.m_model.getActualEnd();
		}

		public virtual System.Object getActualHours()
		{
			return this.m_model.getActualHours();
		}
		
		/// <summary>
		/// Gives the model a new error handler tied to this control and returns whatever the
		/// model's check returns.
		/// </summary>
		public virtual bool verifyPlanTime()
		{
			ErrorHandlerImpl handler = new ErrorHandlerImpl(this);
			return this.m_model.verifyPlanTime(handler);
		}
		
		/// <summary>
		/// Passes doChange straight to the model and returns its result.
		/// </summary>
		public virtual bool updateTaskTime(bool doChange)
		{
			return this.m_model.updateTaskTime(doChange);
		}
		
		/// <summary>
		/// Holds only one listener, so a later call replaces the earlier one.
		/// </summary>
		public virtual void  addWorkflowListener(com.elrevia.tormelin.gui.model.ItemModelListener action)
		{
			this.m_customAction = action;
		}

		/// <summary>
		/// Calls ObjectImpl.clone on this control, then returns the shallow copy made by the base
		/// MemberwiseClone.
		/// </summary>
		public new virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

	}
}
