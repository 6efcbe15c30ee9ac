namespace com.elrevia.tormelin.gui {
    
    using com.tormelin;
    
    using com.elrevia.tormelin.gui.model;
    
    using com.ms.vjsharp.cor;
    
    using System.Windows.Forms;
    using Label = System.Windows.Forms.Label;
    using System.Drawing;
    
    // * CustomStaticControl is the model for a TormeLinLabel. The tag
    // * specifies the lable text, alignement, and related property name.
    // *-
    public class CustomStaticControl : CustomControl {
        private string m_initValue;
        
        public CustomStaticControl() {
            this.setControl(new TormeLinLabel());
            ((Label)this.getControl()).UseMnemonic = false;
            // Default behavior - may be changed using textAlign attribute
            ((Label)this.getControl()).TextAlign = ContentAlignment.MiddleLeft;
        }
        
        /// <summary>
        /// The value is shown with the display rules of the configured property; if the item type
        /// has no such property, the label is left unchanged.
        /// </summary>
        public override void updateControlValue(ViewMember it, object val) {
            if (this.isPropertyControl()) {
                Property v = this.getPropertyOrNull(it.getType(), this.m_propertyName);
                
                if (v == null) {
                    return;
                }
                
                // A null display string leaves the previous label text in place rather than
                // blanking it.
                string text = SDKDisplayNames.getObjectDisplay(val, v);
                
                if (text != null) {
                    ((TormeLinLabel)this.getControl()).setLabelText(text);
                }
            }
        }
        
        [JavaFlags(4)]
        public override void setControlValue(ViewMember it, bool init) {
            if (this.isPropertyControl()) {
                Property v = this.getPropertyOrNull(it.getType(), this.m_propertyName);
                
                if (v == null) {
                    return;
                }
                
                // Unlike updateControlValue, this reads the value from the item itself rather than
                // from a value passed in.
                string text = SDKDisplayNames.getDisplayValue(((TypedResource)it), v);
                
                if (text != null) {
                    ((TormeLinLabel)this.getControl()).setLabelText(text);
                }
                
                // Only the initial load records the baseline; later refreshes leave it alone, so
                // doUpdateOfValue still compares against the first shown text.
                if (init) {
                    this.m_initValue = text;
                }
            }
        }
        
        // * No point in doing anything on change. This is a static field.
        // * @see CustomControl#doUpdateOfValue(ViewMember it, boolean doChange)
        // *-
        [JavaFlags(4)]
        public override bool doUpdateOfValue(ViewMember it, bool doChange) {
            // Reports a change when the label text no longer matches the text captured at init;
            // with no text captured at init (no such property, or no display text) none is reported.
            if (this.isPropertyControl()) {
                // If this is a static control everything but the
                // initial values should come from the item
                string str = ((TormeLinLabel)this.getControl()).getLabelText();
                
                // original value of compared to initial text
                if (this.m_initValue != null && !this.m_initValue.Equals(str)) {
                    return true;
                }
            }
            return false;
        }
        
        [JavaFlags(4)]
        public override void setCaptionAtt(string value) {
            ((TormeLinLabel)this.getControl()).setLabelText(value);
        }
        
        [JavaFlags(4)]
        public override void setTextAlignAtt(object value) {
            Label l = ((Label)this.getControl());
            string v = value.ToString();
            if (v != null)
                if (v.Equals("Right")) {
                    // Any value other than "Right" or "Center", including differences in case,
                    // falls through to left alignment. All three choices also replace the
                    // MiddleLeft default with a Bottom alignment.
                    l.TextAlign = ContentAlignment.BottomRight;
                } else if (v.Equals("Center")) {
                    l.TextAlign = ContentAlignment.BottomCenter;
                } else {
                    l.TextAlign = ContentAlignment.BottomLeft;
                }
        }
        
        public override void enableUI(bool enabled) {
            // this control has no user interface elements that need to
            // respond to being disabled
        }
    }
}
