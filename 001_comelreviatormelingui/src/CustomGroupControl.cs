/*
 * Frames other custom controls in a GroupBox: addChild places each child's widget inside the box,
 * and setCaptionAtt sets the box title. It holds no item value, so setControlValue does nothing
 * and doUpdateOfValue always reports no change, which leaves the group out of any write-back.
 */
using System;


namespace com.elrevia.tormelin.gui
{
    public class CustomGroupControl : CustomControl
    {

        /// <summary>
        /// These default to Left and Top; the align setters replace them only with non-null
        /// strings.
        /// </summary>
        private System.String m_hAlign;
        private System.String m_vAlign;

        public CustomGroupControl()
        {
            this.m_hAlign = "Left";
            this.m_vAlign = "Top";
            // FlatStyle.System lets the operating system draw the box frame and caption.
            this.setControl(new System.Windows.Forms.GroupBox());
            ((System.Windows.Forms.GroupBox)this.getControl()).FlatStyle = System.Windows.Forms.FlatStyle.System;

        }

        public override void setControlValue(com.tormelin.ViewMember it, bool init)
        {
            // internal control, just sits there and does nothing
        }

        public override bool doUpdateOfValue(com.tormelin.ViewMember it, bool doChange)
        {
            return false;
        }

        public override void setHAlignAtt(System.String value)
        {
            System.String s = value;
            if (s != null)
            {
                this.m_hAlign = s;
            }
        }

        public override void setVAlignAtt(System.String value)
        {
            System.String s = value;
            if (s != null)
            {
                this.m_vAlign = s;
            }
        }

        public override void setBorderAtt(System.String value)
        {
            System.String s = value;
            if (s != null)
            {
                if ((s.Equals("None")))
                {
                }
                else if ((s.Equals("Solid")))
                {
                }
            }
        }

        public override void setTextAlignAtt(System.Object value)
        {
            System.String s = value.ToString();
            if (s != null)
            {
                if ((s.Equals("Right")))
                {
                }
                else if ((s.Equals("Center")))
                {
                }
            }
        }

        public override void setCaptionAtt(System.String value)
        {
            ((System.Windows.Forms.GroupBox)this.getControl()).Text = value;
        }

        public virtual void setLabelPositionAtt(System.String value)
        {
            System.String s = value.ToString();
            if (s != null)
            {
                if ((s.Equals("Above")))
                {
                }
                else if ((s.Equals("Below")))
                {
                }
            }
        }

        /// <summary>
        /// Adds the child's underlying widget to the box's Controls, which makes the box its
        /// parent; the child keeps its own Location, now measured from the box.
        /// </summary>
        public virtual void addChild(com.elrevia.tormelin.gui.CustomControl control)
        {
            ((System.Windows.Forms.GroupBox)this.getControl()).Controls.Add(control.getControl());
        }
    }
}
