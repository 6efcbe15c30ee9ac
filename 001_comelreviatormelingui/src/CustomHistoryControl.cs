/*
 * Shows a HistoryComponent bound to the item given at construction; later non-init setControlValue
 * calls rebind it to the passed item, and the control never writes values back.
 */
using com.tormelin;


namespace com.elrevia.tormelin.gui
{
    public class CustomHistoryControl : CustomControl
    {
        public CustomHistoryControl(com.tormelin.ViewMember item)
        {
            this.setControl(new HistoryComponent());
            ((HistoryComponent)this.getControl()).setItem(item);

        }

        public override void setControlValue(com.tormelin.ViewMember it, bool init)
        {
            if (!init)
            {
                ((HistoryComponent)this.getControl()).setItem(it);
            }
        }

        public override bool doUpdateOfValue(com.tormelin.ViewMember it, bool doChange)
        {
            return false;
        }
    }
}
