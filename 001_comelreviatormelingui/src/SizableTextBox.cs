namespace com.elrevia.tormelin.gui {
    using System.Windows.Forms;
    using Size = System.Drawing.Size;
    
    /// <summary> 
    /// A Text Box extension which works with a SizableDialog.  This class meerly
    /// provides a setter and getter for a preferred size and indication of whether or
    /// not to actually use the preferred size.
    /// </summary>
    public class SizableTextBox : TormeLinRichTextBox, SizableComponent {
        /// <summary>
        /// Until setPreferredSize is called, the control's current Size is reported.
        /// </summary>
        private Size prefSize = Size.Empty;
        private bool usePref = false;
        
        public SizableTextBox() : base() {
        }
        
        // see SizableComponent.getPreferredSize
        public virtual Size getPreferredSize() {
            // Once a size has been set, it is returned even if it is Size.Empty.
            return !usePref?Size:prefSize;
        }
        
        // see SizableComponent.setPreferredSize
        public virtual void  setPreferredSize(Size size) {
            prefSize = size;
            usePref = true;
        }
    }
}
