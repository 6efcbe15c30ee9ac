/*
 * The item-properties edit operation used in a history window: it answers true to forHistory and
 * registers under its own id.
 */
namespace com.elrevia.tormelin.gui.model.action
{
  using System;

  /**
  * Action class for Edit item properties.
  */
    public class HistoryItemEditOp : ItemEditOp
    {
        public HistoryItemEditOp()
        {
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool forHistory()
        {
            return true;
        }

        public override System.String getID()
        {
            return "tormelin.history.props"; //$NON-NLS-1$
        }
    }
}
