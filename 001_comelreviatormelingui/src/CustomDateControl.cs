/*
 * Edits a date-time property of a view item through two up-down pickers, one for the calendar day
 * and one for the time of day, hosted side by side in a UserControl. setControlValue loads the
 * property value into the pickers and, on the init call, records a baseline and only then hooks
 * ValueChanged, so later picker edits reach the workflow listener through dateTime_Changed.
 * doUpdateOfValue compares getDateTime, which merges both pickers into one UTC OA value, with that
 * baseline and writes back only when asked. Values are kept as UTC OA times and shown in local
 * time.
 */
using System;

using com.tormelin;

using com.elrevia.tormelin.gui;
using com.tormelin.util;
using com.elrevia.tormelin;

namespace com.elrevia.tormelin.gui
{
    public class CustomDateControl : CustomControl
    {
        private string m_dateTime;

        /// <summary>
        /// Baseline that doUpdateOfValue compares against; set on an init call from the property
        /// value, or from the pickers when the property held neither date type.
        /// </summary>
        private com.tormelin.util.DateTime m_initDate;

        private System.Windows.Forms.DateTimePicker m_datePicker;
        private System.Windows.Forms.DateTimePicker m_timePicker;
        /// <summary>
        /// Property resolved by the last setControlValue call; dateTime_Changed reports changes
        /// only while it is non-null.
        /// </summary>
        private com.tormelin.Property m_currentProp;

        public CustomDateControl(string date)
        {

            this.m_dateTime = "Both";
            this.m_currentProp = null;
            this.m_dateTime = date;
            this.m_datePicker = new System.Windows.Forms.DateTimePicker();
            this.m_timePicker = new System.Windows.Forms.DateTimePicker();

            this.setControl(new System.Windows.Forms.UserControl());

            this.m_datePicker.ShowUpDown = true;
            this.m_timePicker.ShowUpDown = true;

            this.m_datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.m_timePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;

            this.m_datePicker.Name = "datePicker";
            this.m_timePicker.Name = "timePicker";

            // The date picker spans x 0 to 104 and the time picker starts at 120; the layout
            // constraints below then place the time picker 6 pixels right of the date picker.
            this.m_datePicker.Location = new System.Drawing.Point(0, 0);
            this.m_datePicker.Size = new System.Drawing.Size(104, 20);
            this.m_timePicker.Location = new System.Drawing.Point(120, 0);
            this.m_timePicker.Size = new System.Drawing.Size(96, 20);

            this.m_datePicker.TabIndex = 0;
            this.m_timePicker.TabIndex = 1;

            System.Windows.Forms.Control.ControlCollection controls = ((System.Windows.Forms.UserControl)this.getControl()).Controls;

            System.Windows.Forms.Control[] enabled = {
this.m_datePicker, this.m_timePicker};

            controls.AddRange(enabled);
            com.elrevia.tormelin.gui.FormLayoutEngine layoutEngine;
            layoutEngine = new com.elrevia.tormelin.gui.FormLayoutEngine();
            layoutEngine.SetEnabled(this.getControl(), true);
            layoutEngine.setConstraints("datePicker.left=form.left, datePicker.top=form.top, timePicker.left=datePicker.right+6, timePicker.top=form.top");

        }

        public override void updateControlValue(com.tormelin.ViewMember it, object val)
        {
            if (this.isPropertyControl())
            {
                com.tormelin.util.DateTime d = ((com.tormelin.util.DateTime)val);
                // A zero OA time is replaced with the current moment, so a zero value shows as
                // now.
                if (d != null && d.toOATime() == 0.0d)
                {
                    d = new com.tormelin.util.DateTime(new java.util.Date());
                }
                if (d != null)
                {
                    // FromOADate yields an unspecified-kind value, which ToLocalTime treats as
                    // UTC; both pickers get the full value and each shows only its own part
                    // through its format.
                    this.m_datePicker.Value = System.DateTime.FromOADate(d.toOATime()).ToLocalTime();
                    this.m_timePicker.Value = System.DateTime.FromOADate(d.toOATime()).ToLocalTime();
                }
            }
        }

        public override void setControlValue(com.tormelin.ViewMember it, bool init)
        {
            if (this.isPropertyControl())
            {
                // Looks up the named property on the item's type; when it is not found, the
                // pickers stay unchanged and no baseline is taken here.
                com.tormelin.Property p = this.getPropertyOrNull(it.getType(), this.m_propertyName);
                this.m_currentProp = p;
                if (p != null)
                {

                    System.Object o = it.getValue(p);
                    if (o is com.tormelin.util.DateTime)
                    {
                        com.tormelin.util.DateTime d = ((com.tormelin.util.DateTime)o);
                        if (d.toOATime() == 0.0d)
                        {
                            d = new com.tormelin.util.DateTime(new java.util.Date());
                        }
                        if (init)
                        {
                            this.m_initDate = d;
                        }

                        this.m_datePicker.Value = System.DateTime.FromOADate(d.toOATime()).ToLocalTime();
                        this.m_timePicker.Value = System.DateTime.FromOADate(d.toOATime()).ToLocalTime();
                    }
                    // A date-only value hides the time picker and copies the date picker's value
                    // into it, so getDateTime keeps the same time of day rather than mixing in an
                    // older one.
                    if (o is com.tormelin.util.Date)
                    {
                        com.tormelin.util.Date d1 = (com.tormelin.util.Date)o;
                        if (d1.toDateTime().toOATime() == 0.0d)
                        {
                            d1 = new com.tormelin.util.Date();
                        }
                        if (init)
                        {
                            // The baseline is rebuilt as a DateTime from Java milliseconds, so it
                            // has the same type as for date-time values.
                            this.m_initDate = new com.tormelin.util.DateTime(d1.toDateTime().toJavaMsec());
                        }
                        this.m_datePicker.Value = System.DateTime.FromOADate(d1.toDateTime().toOATime()).ToLocalTime();
                        this.m_timePicker.Value = this.m_datePicker.Value;
                        this.m_timePicker.Visible = false;

                    }
                }
            }
            // Handlers are added only after the pickers are filled above, so loading the initial
            // value raises no propertyChanged; each init call adds them once more.
            if (init && this.isPropertyControl())
            {
                com.tormelin.Property p = this.getPropertyOrNull(it.getType(), this.m_propertyName);
                this.m_currentProp = p;
                if (p != null)
                {
                    if (this.m_initDate == null)
                    {
                        this.m_initDate = new com.tormelin.util.DateTime(this.getDateTime());
                    }
                    this.m_timePicker.ValueChanged += new System.EventHandler(this.dateTime_Changed);
                    this.m_datePicker.ValueChanged += new System.EventHandler(this.dateTime_Changed);
                }
            }
        }

        public override bool doUpdateOfValue(com.tormelin.ViewMember it, bool doChange)
        {

            if (this.isPropertyControl())
            {
                com.tormelin.Property p = this.getPropertyOrNull(it.getType(), this.m_propertyName);

                if (p != null)
                {
                    double d = this.getDateTime();

                    // Exact comparison of OA doubles, so any edit, even one second, counts as a
                    // change; with doChange false this is a pure dirty check.
                    if (d != this.m_initDate.toOATime())
                    {

                        if (doChange)
                        {

                            it.setDateTimeValue(p, new com.tormelin.util.DateTime(d));
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        public override void setDateTimeAtt(System.Object value)
        {
            System.String s = value.ToString();
            if (s != null)
            {
                this.m_dateTime = s;
            }
        }

        private void dateTime_Changed(System.Object sender, System.EventArgs e)
        {
            // Each picker raises its own event, so editing both sends two notifications, each
            // carrying the merged value.
            if (this.m_workflowListener != null && this.m_currentProp != null)
            {
                this.m_workflowListener.propertyChanged(this.m_currentProp, (object)new com.tormelin.util.DateTime(this.getDateTime()));
            }
        }

        public virtual double getDateTime()
        {

            System.DateTime time = this.m_timePicker.Value;
            System.DateTime date = this.m_datePicker.Value;

            // Takes year, month and day from the date picker and hour through millisecond from the
            // time picker; a date picker on some day at 00:00 and a time picker at 09:15:30 give
            // that day at 09:15:30.
            System.DateTime dt = new System.DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second, time.Millisecond);
            // The new value has unspecified kind, so ToUniversalTime treats it as local; at UTC+2
            // a shown 09:15 is returned as the OA value for 07:15 UTC.
            dt = dt.ToUniversalTime();
            return dt.ToOADate();
        }
    }
}
