/*
 * Holds the state behind a work-record editor for one task: the record being edited, every record
 * of that task, and the remaining work last known. Callers supply these through the setters, then
 * call updateWorkRecord to copy the entered values into the record. processResponsibleUserChange
 * and processWorkChange each compute a new remaining-work figure and push it to every registered
 * listener through updateRemainingWork. The first also stores that figure in m_prevWork, which the
 * second subtracts from. Neither pushes anything while no listener is registered.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.lang;
using java.util;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
    public class WorkRecordModel
    {
        private const string EMPTY = "";
        private const double ZERO_VALUE = 0;
        private com.tormelin.Task m_task;
        private com.tormelin.WorkRecord m_record;
        private com.tormelin.WorkRecord[] m_allRecords;
        private ObjectList m_listeners;
        /// <summary>
        /// Hours of work remaining before the current entry, used as the base that
        /// processWorkChange subtracts from; -1 from the constructor means the figure is not known
        /// yet.
        /// </summary>
        private double m_prevWork;
        
        public WorkRecordModel()
            : base()
        {
            this.m_allRecords = null;
            this.m_listeners = new com.elrevia.tormelin.gui.util.ObjectList();
            // A negative start keeps processWorkChange silent until a real figure is set, because
            // it only acts on a value above zero.
            this.m_prevWork = -1;
            return;
        }
        
        public virtual void setTask(com.tormelin.Task task)
        {
            this.m_task = task;
            return;
        }
        
        public virtual com.tormelin.Task getTask()
        {
            return this.m_task;
        }
        
        public virtual void setRecord(com.tormelin.WorkRecord record)
        {
            this.m_record = record;
            return;
        }
        
        public virtual void addWorkRecordModelListener(WorkRecordModelListener listener)
        {
            this.m_listeners.add(listener);
            return;
        }
        
        public virtual void removeWorkRecordModelListener(WorkRecordModelListener listener)
        {
            this.m_listeners.remove(listener);
            return;
        }
        
        public virtual void setPreviousWorkRemaining(double value)
        {
            this.m_prevWork = value;
            return;
        }
        
        public virtual void setAllRecords(com.tormelin.WorkRecord[] records)
        {
            this.m_allRecords = records;
            return;
        }
        
        /// <summary>
        /// Copies the form values onto the record set by setRecord, turning the hour counts into
        /// time spans, and returns that same record. With no record set, nothing is written and
        /// null is returned.
        /// </summary>
        public virtual com.tormelin.WorkRecord updateWorkRecord(User user, com.tormelin.util.Date date, double work, double remaining, string comment)
        {
            if (this.m_record != null)
            {
                this.m_record.setWorkPerformedBy(user);
                this.m_record.setDateWorkedOn(date);
                this.m_record.setTimeWorked(com.tormelin.util.TimeSpan.fromHours(work));
                this.m_record.setEstimatedTimeRemaining(com.tormelin.util.TimeSpan.fromHours(remaining));
                this.m_record.setNotes(comment);
            }
            return this.m_record;
        }
        
        /// <summary>
        /// Finds the given user's most recent record among all records and takes its estimated
        /// remaining time. Example: the user's records dated Monday with 6 hours left and Wednesday
        /// with 2 hours left yield 2. Because the test is strictly after, a later record with the
        /// same date does not replace the first one found.
        /// </summary>
        public virtual void processResponsibleUserChange(User user)
        {
            // With no record list or no listener the call does nothing at all, and m_prevWork is
            // left unchanged.
            if (this.m_allRecords != null && this.m_listeners.size() > 0)
            {
                java.util.Date latestDate = null;
                // Stays 0 when the user is null or owns no record, and that 0 is then both stored
                // and sent to listeners.
                double remaining = 0;
                if (user != null)
                {
                    for (int i = 0; i < this.m_allRecords.Length; i++)
                    {
                        WorkRecord record = this.m_allRecords[i];
                        if (user.Equals(record.getWorkPerformedBy()))
                        {
                            if (latestDate != null)
                            {
                                java.util.Date workedOn = record.getDateWorkedOn().toDateTime().toJavaDate();
                                if (workedOn.after(latestDate))
                                {
                                    remaining = record.getEstimatedTimeRemaining().toHours();
                                    latestDate = workedOn;
                                }
                            }
                            else
                            {
                                remaining = record.getEstimatedTimeRemaining().toHours();
                                latestDate = record.getDateWorkedOn().toDateTime().toJavaDate();
                            }
                        }
                    }
                }
                // Stored so that later processWorkChange calls subtract from this user's figure.
                this.m_prevWork = remaining;
                for (int i = 0; i < this.m_listeners.size(); i++)
                {
                    ((WorkRecordModelListener)this.m_listeners.get(i)).updateRemainingWork(remaining);
                }
            }
            return;
        }
        
        /// <summary>
        /// Sends the previous remaining work minus the hours just entered, floored at zero.
        /// Example: 5 hours previous and 2 entered give 3, while 8 entered give 0 rather than -3.
        /// Skipped entirely when the previous figure is 0 or unknown.
        /// </summary>
        public virtual void processWorkChange(double value)
        {
            if (this.m_prevWork > 0 && this.m_listeners.size() > 0)
            {
                double remaining = java.lang.Math.max(this.m_prevWork - value, 0);
                for (int i = 0; i < this.m_listeners.size(); i++)
                {
                    ((WorkRecordModelListener)this.m_listeners.get(i)).updateRemainingWork(remaining);
                }
            }
            return;
        }
        
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
        public new virtual object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [JavaFlags(4227073)]
        public override string ToString()
        {
            return ObjectImpl.jloToString(this);
        }
    }
}
