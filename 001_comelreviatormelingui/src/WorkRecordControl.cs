/*
 * Edits one work record in a form: who did the work, the date, hours worked, hours still remaining
 * and a comment, all backed by a WorkRecordModel. The constructor gives the task to the model
 * before InitializeComponent runs, because InitializeComponent reads that task's server to fill
 * the user combo and to limit the comment length. The controls are then placed by name through a
 * constraint layout. setWorkRecord copies a record into the fields, and updateWorkRecord parses
 * them back through the model, converting dates between the model's UTC values and the local dates
 * shown. m_userChangedRemaining is set by typing in the remaining field; it stops work-hour edits
 * from rewriting the remaining estimate and turns on the zero-remaining confirmation in
 * validateWorkRecord.
 */
using System;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.util;
using com.tormelin;
using com.tormelin.util;
using Label = System.Windows.Forms.Label;

namespace com.elrevia.tormelin.gui
{
    public partial class WorkRecordControl : UserControl, WorkRecordModelListener
    {
        private const string EMPTY = "";
        /// <summary>
        /// Initial value of the work and remaining fields, which Double.toString shows as "0.0".
        /// </summary>
        private const double ZERO_VALUE = 0.0;

        // model
        private WorkRecordModel m_model;
        /// <summary>
        /// Kept so that getSelectedUser can turn the combo's selected value back into a User.
        /// </summary>
        private UserPropertyEditorModel m_userModel;

        // controls
        private ComboPropertyEditor m_respCombo;

        private Button m_dateButton;
        private TormeLinRichTextBox m_workField, m_remainingField, m_comment;
        private MonthCalendar m_dateChooser;

        // labels
        private Label respLabel;

        private Label dateLabel;
        private Label workLabel;
        private Label remLabel;

        /// <summary>
        /// Set by remaining_Down on any key press in the remaining field, including keys that
        /// change nothing, such as arrows. Setting the field's text from code does not raise
        /// KeyDown, so it leaves this flag unchanged.
        /// </summary>
        private bool m_userChangedRemaining;

        /// <summary>
        /// Each date_Click replaces this with a new dialog, and Dispose releases whichever one it
        /// holds last.
        /// </summary>
        private OkCancelDialog dialog;

        /** the engine to layout the controls */
        private FormLayoutEngine engine;

        /**
         * Create an instance of this object.
         */
        public WorkRecordControl(Task task)
        {
            m_model = new WorkRecordModel();
            m_userChangedRemaining = false;
            engine = new FormLayoutEngine();

            // The task must be set before InitializeComponent, which casts it to TypedResource to
            // reach the server; without it that step fails.
            m_model.setTask(task);
            m_model.addWorkRecordModelListener(this);
            InitializeComponent();

            /*
            * Add the layout for the larger easy display.
            */
            String largest = UIUtils.largestLength(new Control[]
                {
                    respLabel, dateLabel, workLabel, remLabel
                });

            // The names in the constraint string match the Name values given in
            // InitializeComponent, and workHoursLabel, remHoursLabel and comLabel exist only under
            // those names, with no field. The largest string is spliced in where a control name
            // belongs, so the four editors share one left edge 6 pixels past it. Because the
            // comment's bottom is tied to the form's bottom, the comment box takes up any extra
            // height.
            engine.SetEnabled(this, true);
            engine.setConstraints(
                "respLabel.left=form.left+6, respLabel.top=form.top+6, " +
                "m_respCombo.top=form.top+6, m_respCombo.right=form.right-6, " +

                "dateLabel.left=form.left+6, dateLabel.top=m_respCombo.bottom+6, " +
                "m_dateButton.top=dateLabel.top, m_dateButton.right=form.right-6, " +
                "workLabel.left=form.left+6, workLabel.top=m_dateButton.bottom+6, " +
                "m_workField.top=workLabel.top, workHoursLabel.right=form.right-6, " +
                "workHoursLabel.top=workLabel.top, m_workField.right=workHoursLabel.left-6, " +
                "remLabel.left=form.left+6, remLabel.top=m_workField.bottom+6, " +
                "m_remainingField.top=remLabel.top, remHoursLabel.right=form.right-6, " +
                "remHoursLabel.top=remLabel.top, m_remainingField.right=remHoursLabel.left-6, " +

                "m_dateButton.left=" + largest + ".right+6, " +
                "m_respCombo.left=" + largest + ".right+6, " +
                "m_workField.left=" + largest + ".right+6, " +
                "m_remainingField.left=" + largest + ".right+6, " +

                "comLabel.left=form.left+6, comLabel.top=m_remainingField.bottom+6, " +
                "m_comment.left=form.left+6, m_comment.top=comLabel.bottom+1, " +
                "m_comment.right=form.right-6, m_comment.bottom=form.bottom-6");

            //Set the tab order

            TabOrder.setTabOrder(
                "respLabel, m_respCombo, dateLabel, m_dateButton, workLabel, m_workField, " +
                "workHoursLabel, remLabel, m_remainingField, remHoursLabel, comLabel, m_comment",
                this);
        }

        /// <summary>
        /// Expects a record with a performer, a date and both hour values, because each is read
        /// without a null check. Hours are shown through Double.toString, so 2.5 hours appears as
        /// "2.5".
        /// </summary>
        public virtual void setWorkRecord(WorkRecord record)
        {
            m_model.setRecord(record);
            m_respCombo.setSelectedValue(record.getWorkPerformedBy().getID());

            //Note that we need to use the getDateTime() method below because the model stores
            //the date as a GMT date. So when we present it to the user it needs to be turned
            //into the local timezone.
            m_dateChooser.SetDate(getDateTime(record.getDateWorkedOn().toDateTime()));
            // The button text is formatted from the UTC form of the calendar's local selection,
            // which is the same conversion that date_Click and updateWorkRecord use.
            m_dateButton.Text = SDKDisplayNames.getShortDateDisplay(getDateTime(m_dateChooser.SelectionStart));

            ((RichTextBox) m_workField).Text = (java.lang.Double.toString(record.getTimeWorked().toHours()));

            ((RichTextBox) m_remainingField).Text = (java.lang.Double.toString(record.getEstimatedTimeRemaining().toHours()));

            ((RichTextBox) m_comment).Text = (record.getNotes());
        }

        /// <summary>
        /// Creates every control at 0,0, since the layout engine positions them afterwards. The
        /// user combo is built from the task's server together with the session user's ID. The
        /// comment's MaxLength comes from the "StWorkComment" property of the server's work record
        /// type, and the cast fails if that property is not a TextProperty. Only the work field's
        /// LostFocus, the remaining field's KeyDown, the combo's SelectedIndexChanged and the date
        /// button's Click are wired to handlers.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual void InitializeComponent()
        {
            this.SuspendLayout();

            //Get the responsible user info
            Server server = ((TypedResource) m_model.getTask()).getServer();
            int userID = server.getSession().getUser().getID();

            //Responsible user combo box
            m_respCombo = new ComboPropertyEditor();

            m_respCombo.setModel(m_userModel =
                                 new UserPropertyEditorModel(server, userID));
            m_respCombo.Location = new System.Drawing.Point(0, 0);
            m_respCombo.Name = "m_respCombo";
            m_respCombo.Size = new System.Drawing.Size(80, 20);
            m_respCombo.TabIndex = 0;

            //The user status label
            respLabel = new Label();
            ActionInfo action =
                Res.getActionInfo(ResIDs.WORK_RECORD_USER_NAME_LABEL_ACTION);
            respLabel.Text = action.getText();
            respLabel.Location = new System.Drawing.Point(0, 0);
            respLabel.Name = "respLabel";
            respLabel.Size = new System.Drawing.Size(80, 16);

            m_respCombo.getComboBox().SelectedIndexChanged +=
                new System.EventHandler(user_Changed);

            // The month calendar
            m_dateChooser = new MonthCalendar();
            m_dateChooser.Name = "m_dateChooser";
            m_dateChooser.Size = new System.Drawing.Size(200, 200);

            // The date button that the calendar will attach to
            m_dateButton = new Button();
            m_dateButton.Location = new System.Drawing.Point(0, 0);
            m_dateButton.Name = "m_dateButton";
            m_dateButton.Size = new System.Drawing.Size(80, 16);
            m_dateButton.TabIndex = 1;

            // This is needed for the date choosing functionality to work
            m_dateButton.Click += new System.EventHandler(date_Click);

            // The date label
            dateLabel = new Label();
            action = Res.getActionInfo(ResIDs.WORK_RECORD_DATE_LABEL_ACTION);

            dateLabel.Text = action.getText();
            dateLabel.Location = new System.Drawing.Point(0, 0);
            dateLabel.Name = "dateLabel";
            dateLabel.Size = new System.Drawing.Size(80, 16);

            //Work field
            m_workField = new TormeLinRichTextBox();
            ((RichTextBox) m_workField).Text = (java.lang.Double.toString(ZERO_VALUE));
            m_workField.Location = new System.Drawing.Point(0, 0);
            m_workField.Name = "m_workField";
            m_workField.Size = new System.Drawing.Size(80, 20);
            m_workField.TabIndex = 2;
            m_workField.LostFocus += new System.EventHandler(work_focusLost);

            //Work label
            workLabel = new Label();
            action = Res.getActionInfo(ResIDs.WORK_RECORD_WORK_LABEL_ACTION);
            workLabel.Text = action.getText();
            workLabel.Location = new System.Drawing.Point(0, 0);
            workLabel.Name = "workLabel";
            workLabel.Size = new System.Drawing.Size(80, 16);

            // Hours label next to work field
            Label workHoursLabel = new Label();
            action = Res.getActionInfo(ResIDs.WORK_RECORD_HOURS_LABEL_ACTION);
            workHoursLabel.Text = action.getText();

            workHoursLabel.Location = new System.Drawing.Point(0, 0);

            workHoursLabel.Name = "workHoursLabel";
            workHoursLabel.Size = new System.Drawing.Size(80, 16);

            //Remaining field
            m_remainingField = new TormeLinRichTextBox();
            ((RichTextBox) m_remainingField).Text = (java.lang.Double.toString(ZERO_VALUE));
            m_remainingField.Location = new System.Drawing.Point(0, 0);
            m_remainingField.Name = "m_remainingField";
            m_remainingField.Size = new System.Drawing.Size(80, 20);
            m_remainingField.TabIndex = 3;

            m_remainingField.KeyDown += new System.Windows.Forms.KeyEventHandler(this.remaining_Down);

            //Remaining label
            remLabel = new Label();
            action = Res.getActionInfo(ResIDs.WORK_RECORD_REMAINING_WORK_LABEL_ACTION);
            remLabel.Text = action.getText();
            remLabel.Location = new System.Drawing.Point(0, 0);

            remLabel.Name = "remLabel";
            remLabel.Size = new System.Drawing.Size(80, 16);

            // Hours label next to remaining field
            Label remHoursLabel = new Label();
            action = Res.getActionInfo(ResIDs.WORK_RECORD_HOURS_LABEL_ACTION);
            remHoursLabel.Text = action.getText();
            
            remHoursLabel.Location = new System.Drawing.Point(0, 0);
            
            remHoursLabel.Name = "remHoursLabel";
            remHoursLabel.Size = new System.Drawing.Size(80, 16);

            com.tormelin.Type type = server.getTypes().WORK_RECORD;
            com.tormelin.TextProperty textProp =
                (com.tormelin.TextProperty)type.getProperties().find("StWorkComment");
            m_comment = new TormeLinRichTextBox();
            m_comment.set_Multiline(true);
            m_comment.ScrollBars = RichTextBoxScrollBars.Vertical;
            m_comment.AcceptsTab = false;
            m_comment.WordWrap = true;
            ((RichTextBox) m_comment).MaxLength = textProp.getMaxLength();
            m_comment.Location = new System.Drawing.Point(0, 0);
            m_comment.Name = "m_comment";
            m_comment.Size = new System.Drawing.Size(150, 75);

            // Start adding controls to place below
            Label comLabel = new Label();
            action = Res.getActionInfo(ResIDs.WORK_RECORD_COMMENTS_LABEL_ACTION);
            comLabel.Text = action.getText();

            comLabel.Location = new System.Drawing.Point(0, 0);

            comLabel.Name = "comLabel";
            comLabel.Size = new System.Drawing.Size(80, 16);

            Control.ControlCollection cc = Controls;

            cc.AddRange(new Control[]
                {
                    respLabel, m_respCombo, dateLabel, m_dateButton, workLabel,
                    m_workField, workHoursLabel, remLabel, m_remainingField,
                    remHoursLabel, comLabel, m_comment
                });

            // Set all the other stuff
            Size = new System.Drawing.Size(300, 250);
            Name = "WorkRecordControl";

            //Complete the size
            this.ResumeLayout(false);
        }

        public virtual void setPreviousWorkRemaining(double value)
        {
            m_model.setPreviousWorkRemaining(value);
        }

        /// <summary>
        /// When doChange is true, the model immediately re-runs its responsible-user handling with
        /// the current combo choice, as a selection change would.
        /// </summary>
        public virtual void setAllRecords(WorkRecord[] records, bool doChange)
        {
            m_model.setAllRecords(records);

            if (doChange)
            {
                m_model.processResponsibleUserChange(getSelectedUser());
            }
        }

        /// <summary>
        /// setWorkRecord selects the performer's ID in the combo, and the user model maps the
        /// selected value back to a User.
        /// </summary>
        private User getSelectedUser()
        {
            return m_userModel.findUser(m_respCombo.getSelectedValue());
        }

        /// <summary>
        /// parseDouble throws on text that is not a number, so validateWorkRecord should pass
        /// first. The chosen local date is converted to UTC before it reaches the model.
        /// </summary>
        public virtual WorkRecord updateWorkRecord()
        {
            return m_model.updateWorkRecord(getSelectedUser(),
                                            getDateTime(m_dateChooser.SelectionStart).toDate(),
                                            java.lang.Double.parseDouble(m_workField.get_Text()),
                                            java.lang.Double.parseDouble(m_remainingField.get_Text()),
                                            m_comment.get_Text());
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual void user_Changed(object sender, System.EventArgs ea)
        {
            m_model.processResponsibleUserChange(getSelectedUser());
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual void date_Click(object sender, System.EventArgs ea)
        {
            // Display a dialog to contain the date chooser.

            dialog = new OkCancelDialog(Res.getString(ResIDs.SELECT_DATE_DIALOG_TITLE));
            // The same calendar control is reused in every dialog, so its selection is put back
            // when the dialog is cancelled.
            SelectionRange previousRange = m_dateChooser.SelectionRange;
            // One calendar instance is hosted in each new dialog, so its selection carries over
            // between clicks.
            dialog.addCenterControl(m_dateChooser);
            // ShowDialog is modal, so the OK check below runs only after the dialog closes.
            dialog.ShowDialog(this);

            // Change the text on the button.
            if (dialog.getIsOK())
                m_dateButton.Text =
                    SDKDisplayNames.getShortDateDisplay(getDateTime(m_dateChooser.SelectionStart));
            else
                m_dateChooser.SelectionRange = previousRange;
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && (dialog != null))
                dialog.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Any key counts as the user editing the remaining hours, even if the text ends up
        /// unchanged.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual void remaining_Down(object sender, KeyEventArgs ea)
        {
            m_userChangedRemaining = true;
        }

        /// <summary>
        /// Work hours and remaining hours must be numbers of zero or more. Remaining hours the
        /// user set to zero are confirmed first.
        /// </summary>
        public virtual bool validateWorkRecord()
        {
            ErrorHandlerImpl handler = new ErrorHandlerImpl(this);
            // A failed parse leaves -1, so text such as "abc" and a typed "-2" both lead to the
            // same warning and return false.
            double work = -1;
            double remaining = -1;
            try
            {
                work = java.lang.Double.parseDouble(m_workField.get_Text());
            }
            catch (System.Exception)
            {
            }
            if (work < 0)
            {
                UserInput.showWarning(handler, Res.getString(ResIDs.ENTER_WORK_HOURS_ERROR_MSG));
                m_workField.Focus();
                return false;
            }
            try
            {
                remaining = java.lang.Double.parseDouble(m_remainingField.get_Text());
            }
            catch (System.Exception)
            {
            }
            if (remaining < 0)
            {
                UserInput.showWarning(handler, Res.getString(ResIDs.ENTER_REMAINING_WORK_HOURS_ERROR_MSG));
                m_remainingField.Focus();
                return false;
            }
            // A zero that came from setWorkRecord or updateRemainingWork passes without asking;
            // only a zero in a field the user has typed in is confirmed, and the result of
            // yesNoWarn becomes the validation result.
            if (remaining == 0 && m_userChangedRemaining)
                return UserInput.yesNoWarn(handler, Res.getString(ResIDs.ENTERED_0_REMAINING_HOURS_WARNING_MSG));
            return true;
        }

        /// <summary>
        /// Hours typed as work lower the remaining estimate, until the user edits the remaining
        /// hours himself; text that is not a number is left for validateWorkRecord.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual void work_focusLost(object sender, System.EventArgs ea)
        {
            // Once the user has typed in the remaining field, changes to the work hours no longer
            // touch it.
            if (m_userChangedRemaining)
                return;
            try
            {
                // A parse failure is swallowed, so leaving the field with bad text changes nothing
                // here.
                m_model.processWorkChange(java.lang.Double.parseDouble(m_workField.get_Text()));
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Setting Text from code raises no KeyDown, so this does not mark the value as changed by
        /// the user.
        /// </summary>
        public virtual void updateRemainingWork(double value)
        {
            ((RichTextBox) m_remainingField).Text = (java.lang.Double.toString(value));
        }

        /*
        * This method is used because the workrecord model only deals with dates in
        * the GMT/UTC timezone. So when presenting to the user (i.e. the date chooser
        * or u.i.) the date should be displayed as a date in the local timezone.
        */

        private System.DateTime getDateTime(com.tormelin.util.DateTime date)
        {
            //Gets a System.DateTime object in the GMT/UTC timezone
            System.DateTime gmtTime = System.DateTime.FromOADate(date.toOATime());

            //Converts it to the local time zone
            return gmtTime.ToLocalTime();
        }

        /*
        * This method is used because any date picked by the user should be in the GMT/UTC
        * timezone, before going into the model.
        */

        private com.tormelin.util.DateTime getDateTime(System.DateTime dateTime)
        {
            //Converts the given DateTime object (assumed to be local time) to GMT/UTC time
            System.DateTime utcTime = dateTime.ToUniversalTime();
            // An OA date counts days from 30 December 1899, with the time of day as the fraction;
            // noon on 1 January 1900 is 2.5.
            double oaDate = utcTime.ToOADate();
            return new com.tormelin.util.DateTime(oaDate);
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        public new virtual object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }

    /// <summary>
    /// A user control holding only an empty components container, which Dispose releases when
    /// disposing is true.
    /// </summary>
    public class WSItemOptions : UserControl
    {
        private System.ComponentModel.Container components;

        public WSItemOptions()
        {
            components = null;
            InitializeComponent();
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        public new virtual object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }
}
