/*
 * Wraps an ItemAttachmentsControl as a CustomControl, forwarding item changes, value updates,
 * workflow listeners and enabling to that inner control.
 */
namespace com.elrevia.tormelin.gui
{
    using com.elrevia.tormelin.gui.model;
    using com.ms.vjsharp.cor;
    using com.tormelin;
    
    public class CustomAttachmentsControl : com.elrevia.tormelin.gui.CustomControl
    {
        public CustomAttachmentsControl(com.tormelin.ViewMember item) : 
                base()
        {
            ItemAttachmentsControl ic = new ItemAttachmentsControl();
            // Registered before setItem; the other methods cast getControl() back to
            // ItemAttachmentsControl and depend on this setup.
            setControl(ic);
            ic.setItem(item);
        }
        
        [JavaFlags(4)]
        public override void  setControlValue(com.tormelin.ViewMember it, bool init)
        {
            // The constructor already set the item, so an init call does nothing.
            if (!init)
            {
                ItemAttachmentsControl ic = (ItemAttachmentsControl) this.getControl();
                ic.setItem(it);
            }
        }
        
        [JavaFlags(4)]
        public override bool doUpdateOfValue(com.tormelin.ViewMember it, bool doChange)
        {
            ItemAttachmentsControl ic = (ItemAttachmentsControl) this.getControl();
            // The doChange flag and the result are passed through from updateAttachments
            // unchanged.
            return ic.updateAttachments(doChange);
        }
        
        public override void  addWorkflowListener(com.elrevia.tormelin.gui.model.ItemModelListener action)
        {
            // The listener goes to both this control and the inner one.
            base.addWorkflowListener(action);
            ItemAttachmentsControl ic = (ItemAttachmentsControl) this.getControl();
            ic.addWorkflowListener(action);
        }
        
        public override void  enableUI(bool enabled)
        {
            ItemAttachmentsControl ic = (ItemAttachmentsControl) this.getControl();
            ic.enableControls(enabled);
        }
    }
}
