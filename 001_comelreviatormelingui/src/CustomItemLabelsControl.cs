/*
 * Hosts an ItemLabelTree that is bound to an item only on non-init setControlValue calls, so it
 * stays empty until the first refresh; it never writes values back.
 */
using com.tormelin;

namespace com.elrevia.tormelin.gui
{
    public class CustomItemLabelsControl : CustomControl
    {

        public CustomItemLabelsControl()
        {
            this.setControl(new ItemLabelTree());
        }

        public override void setControlValue(com.tormelin.ViewMember it, bool init)
        {
            if (!init)
            {
                ((ItemLabelTree)this.getControl()).setItem(it);
            }
        }

        public override bool doUpdateOfValue(com.tormelin.ViewMember it, bool doChange)
        {
            return false;
        }
    }
}
