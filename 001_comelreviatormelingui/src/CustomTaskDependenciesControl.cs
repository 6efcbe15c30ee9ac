namespace com.elrevia.tormelin.gui {
    
    
    using com.elrevia.tormelin.gui.model;
    
    using com.tormelin;
    
    using com.ms.vjsharp.cor;

    // * CustomTaskDependenciesControl is the model for the Task Dependencies
    // * control.
    // * @see TaskDependenciesControl
    // *-
    public class CustomTaskDependenciesControl : CustomControl {
        
        public CustomTaskDependenciesControl(ViewMember item)
            : base() {
            this.setControl(new TaskDependenciesControl((Task)item));
        }
        
        // * Defaut behavior:
        // * We don't really need to touch these. We're just going to be transient.
        // *-
        [JavaFlags(4)]
        public override void setControlValue(ViewMember it, bool init) {
            // The init pass is skipped because the constructor already bound the control to its
            // task; later passes rebind it to the new item.
            if (!init)
                // their embedded BigList will need to get reset
                ((TaskDependenciesControl)this.getControl()).setNewItem((Task)it);
        }
        
        [JavaFlags(4)]
        public override bool doUpdateOfValue(ViewMember it, bool doChange) {
            // This control never reports a pending change to the item.
            return false;
        }
    }
}
