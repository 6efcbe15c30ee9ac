/*
 * Placeholder control whose widget is an empty UserControl: setControlValue does nothing and
 * doUpdateOfValue always reports no change, so nothing is written back.
 */
using System.Windows.Forms;

using com.tormelin;
using com.elrevia.tormelin;

namespace com.elrevia.tormelin.gui
{
    public class CustomEOLSettingsControl : CustomControl
    {

        public CustomEOLSettingsControl()
        {
            this.setControl((System.Windows.Forms.UserControl)new System.Windows.Forms.UserControl());
        }

        public override void setControlValue(com.tormelin.ViewMember it, bool init)
        {
        }

        public override bool doUpdateOfValue(com.tormelin.ViewMember it, bool doChange)
        {
            return false;
        }
    }
}
