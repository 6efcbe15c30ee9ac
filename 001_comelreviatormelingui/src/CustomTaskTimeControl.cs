namespace com.elrevia.tormelin.gui {
    
    using com.elrevia.tormelin.gui.model;
    
    
    using com.tormelin;
    
    using com.tormelin.util;
    
    using com.ms.vjsharp.cor;
    
    // * CustomTaskTimeControl provides the UI for displaying and editing the
    // * Start Date, Percent Complete, Duration, Finish Date, and Total Effort
    // * coustom control.
    // * <p>
    // * <b> Restriction:  This control cannot appear more than once in a view.
    // * </b>
    // * @see TaskTimeControl
    // *-
    public class CustomTaskTimeControl : CustomControl {
        private com.tormelin.Task m_task;
        
        public CustomTaskTimeControl(ViewMember item)
            : base() {
            this.m_task = null;
            this.m_task = (com.tormelin.Task)item;
            // Tasks that originate from Microsoft Project are flagged so the time control can
            // treat them differently. Origins are compared by ID, not by reference.
            bool msProjOrigin =
                (this.m_task.getOrigin().getID() == com.tormelin.Task.Origin.MSPROJECT.getID());
            this.setControl(new TaskTimeControl(this.m_task, msProjOrigin));
        }
        // * Defaut behavior:
        // * We don't really need to touch these. We're just going to be transient.
        // *-
        [JavaFlags(4)]
        public override void setControlValue(ViewMember it, bool init) {
            // As with the constructor, the init pass is skipped; only a later item switch
            // recomputes the origin flag and rebinds the control.
            if (!init) {
                this.m_task = (com.tormelin.Task)it;
                bool msProjOrigin =
                    (this.m_task.getOrigin().getID() == com.tormelin.Task.Origin.MSPROJECT.getID());
                ((TaskTimeControl)this.getControl()).setNewItem(this.m_task, msProjOrigin);
            }
        }
        
        [JavaFlags(4)]
        public override bool doUpdateOfValue(ViewMember it, bool doChange) {
            // The embedded control both detects changes and, when doChange is true, applies them.
            return ((TaskTimeControl)this.getControl()).updateTaskTime(doChange);
        }
        
        /// <summary>
        /// The listener is registered both here and on the inner control, so property changes from
        /// either level reach the model.
        /// </summary>
        public override void addWorkflowListener(com.elrevia.tormelin.gui.model.ItemModelListener action) {
            base.addWorkflowListener(action);
            ((TaskTimeControl)this.getControl()).addWorkflowListener(action);
        }
    }
}
