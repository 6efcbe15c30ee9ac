namespace com.elrevia.tormelin.gui {
    
    using com.elrevia.tormelin.gui.model;
    
    
    using com.tormelin;
    
    using com.ms.vjsharp.cor;
    
    // * CustomTaskWorkControl is the model for the TaskWorkControl.
    // * @see TaskWorkControl
    // *-
    public class CustomTaskWorkControl : CustomControl {
        private com.tormelin.Task m_task;
        
        public CustomTaskWorkControl(ViewMember item)
            : base() {
            this.m_task = null;
            this.setControl(new TaskWorkControl((com.tormelin.Task)item));
            if (!this.showWorkTab((com.tormelin.Task)item))
                this.getControl().Visible = false;
        }
        
        // * Defaut behavior:
        // * We don't really need to touch these. We're just going to be transient.
        // *-
        [JavaFlags(4)]
        public override void setControlValue(ViewMember it, bool init) {
            if (!init) {
                ((TaskWorkControl)this.getControl()).setNewItem((com.tormelin.Task)it);
                // Visibility is recomputed on every item switch, because the new task may differ
                // in whether it has subtasks or work records.
                if (this.showWorkTab((com.tormelin.Task)it))
                    this.getControl().Visible = true;
                else
                    this.getControl().Visible = false;
            }
        }
        
        [JavaFlags(4)]
        public override bool doUpdateOfValue(ViewMember it, bool doChange) {
            return ((TaskWorkControl)this.getControl()).updateWorkRecords(doChange);
        }
        
        // * We dont want to show the WorkTab for projects, but only for
        // * the Tasks without subTasks
        // * @param item the current Task
        // *-
        private bool showWorkTab(com.tormelin.Task task) {
            // The work tab is shown for new or disembodied tasks, for any task that already has
            // work records, and for leaf tasks. It is hidden only for an existing parent task with
            // no work records of its own.
            if (((TypedResource)task).isNew())
                return true;
            if (((ViewMember)task).isDisembodied())
                return true;
            if (task.getWorkRecordCount() > 0)
                return true;
            if (((TreeItem)task).getChildren().Length == 0)
                return true;
            return false;
        }
        
        public override void addWorkflowListener(com.elrevia.tormelin.gui.model.ItemModelListener action) {
            base.addWorkflowListener(action);
            ((TaskWorkControl)this.getControl()).addWorkflowListener(action);
        }
    }
}
