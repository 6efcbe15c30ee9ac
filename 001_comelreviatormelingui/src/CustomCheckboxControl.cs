/*
 * Binds a check box to one property of a view member by mapping two configured values, m_checked
 * and m_unchecked, to its two states. The box shows checked when the string form of the property
 * value equals that of m_checked. On the init call the state and property are remembered and a
 * click handler is attached. Clicks report the matching value to the workflow listener, and
 * doUpdateOfValue writes it back only when the state differs from the one at init.
 */
namespace com.elrevia.tormelin.gui
{
    using System;
    using com.elrevia.tormelin.gui.model;
    using com.ms.vjsharp.cor;
    using com.ms.vjsharp.lang;
    using com.tormelin;
    using System.Windows.Forms;
    
    public class CustomCheckboxControl : com.elrevia.tormelin.gui.CustomControl
    {
        /// <summary>
        /// Set by setCheckedAtt and setUncheckedAtt. m_checked must be set before any value is
        /// shown, because its ToString is called.
        /// </summary>
        private System.Object m_checked;
        private System.Object m_unchecked;
        private bool m_initChecked;
        private com.tormelin.Property m_currentProp;
        
        public CustomCheckboxControl() : 
                base()
        {
            m_initChecked = false;
            m_currentProp = null;
            setControl(new CheckBox());
        }
        
        public override void  updateControlValue(com.tormelin.ViewMember it, System.Object val)
        {
            // Example: with m_checked "Y", a value "Y" checks the box, while "N" or null clears
            // it. Because the comparison goes through ToString, the integer 1 and the string "1"
            // both match a checked value of "1".
            if (isPropertyControl())
            {
                ((CheckBox) this.getControl()).Checked = val != null && val.ToString().Equals(m_checked.ToString());
            }
        }
        
        [JavaFlags(4)]
        public override void  setControlValue(com.tormelin.ViewMember it, bool init)
        {
            if (isPropertyControl())
            {
                com.tormelin.Property prop = it.getType().getProperties().find(m_propertyName);
                System.Object propVal = it.getValue(prop);
                ((CheckBox) this.getControl()).Checked = propVal != null && propVal.ToString().Equals(m_checked.ToString());
                // Only the init call captures the baseline state and the property and attaches the
                // Click handler; each further init call attaches the handler again.
                if (init)
                {
                    m_currentProp = prop;
                    m_initChecked = ((CheckBox) this.getControl()).Checked;
                    ((CheckBox) this.getControl()).Click += new System.EventHandler(this.checkbox_Click);
                }
            }
        }
        
        [JavaFlags(4)]
        public override bool doUpdateOfValue(com.tormelin.ViewMember it, bool doChange)
        {
            if (isPropertyControl())
            {
                // Toggling back to the starting state counts as no change, so nothing is written
                // and false is returned.
                if (((CheckBox) this.getControl()).Checked != m_initChecked)
                {
                    if (doChange)
                    {
                        com.tormelin.Property prop = getPropertyOrNull(it.getType(), this.m_propertyName);
                        // Writes the configured value for the present state rather than a boolean.
                        if (((CheckBox) this.getControl()).Checked)
                            it.setValue(prop, m_checked);
                        else
                            it.setValue(prop, m_unchecked);
                    }
                    return true;
                }
                return false;
            }
            return false;
        }
        
        [JavaFlags(4)]
        public override void  setCaptionAtt(System.String val)
        {
            ((CheckBox) this.getControl()).Text = val;
        }
        
        [JavaFlags(4)]
        public override void  setAccessKeyAtt(System.Object o)
        {
        }
        
        public override void  setCheckedAtt(System.Object o)
        {
            m_checked = o;
        }
        
        public override void  setUncheckedAtt(System.Object o)
        {
            m_unchecked = o;
        }
        
        [JavaFlags(4)]
        public override void  setTextAlignAtt(System.Object value)
        {
            // Non-string values are ignored. "Center" gives BottomCenter, and any string other
            // than "Right" or "Center" gives BottomRight.
            if (__n214b0f1c28eed475ce67c68b.isInstanceOfString(value))
            {
                System.String align = __n214b0f1c28eed475ce67c68b.genCastToString(value);
                if (align.Equals("Right"))
                    ((CheckBox) this.getControl()).TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                else if (align.Equals("Center"))
                    ((CheckBox) this.getControl()).TextAlign = System.Drawing.ContentAlignment.BottomCenter;
                else
                    ((CheckBox) this.getControl()).TextAlign = System.Drawing.ContentAlignment.BottomRight;
            }
        }
        
        [JavaFlags(4)]
        public virtual void  checkbox_Click(System.Object sender, System.EventArgs ea)
        {
            // Needs both a listener and a property captured at init. It sends m_checked or
            // m_unchecked according to the box's Checked state at the moment the handler runs.
            if (m_workflowListener != null && (m_currentProp != null))
                m_workflowListener.propertyChanged(m_currentProp, !((CheckBox) this.getControl()).Checked?m_unchecked:m_checked);
        }
    }
}
