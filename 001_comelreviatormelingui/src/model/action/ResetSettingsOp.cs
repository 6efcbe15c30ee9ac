/*
 * Resets the current filter of an item list after the user confirms a warning that names the
 * filter. Only sources that implement IFilteredItems are handled, and isEnabled accepts the same
 * sources. Afterwards the filter that is then current is logged, if there is one.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using com.elrevia.tormelin.gui.model;
    using com.tormelin;
    using TormeLinLogger = com.elrevia.tormelin.gui.model.TormeLinLogger;
    
    public class ResetSettingsOp : Operation
    {
        public ResetSettingsOp()
        {
        }
        
        public override string getID()
        {
            return "tormelin.itemlist.resetfilter";
        }
        
        public override void  performAction(object source, ErrorHandler handler)
        {
            // Null or non-IFilteredItems sources are ignored, which matches isEnabled.
            if (source == null)
                return ;
            if (source is IFilteredItems)
            {
                var items = (IFilteredItems) source;
                var filterName = items.getFilter();
                if (filterName != null)
                {
                    var msg = Res.formatKey(ResIDs.RESET_FILTER_CONFIRM_MSG, new object[]{filterName.getName()});
                    // The filter is reset only when the user confirms the warning with OK.
                    if (m_context.okCancelWarn(msg))
                        items.resetCurrentFilter();
                }
                // The filter is read again after a possible reset, so the logged name is the one
                // current afterwards, and nothing is logged when it is null.
                if (((IFilteredItems) source).getFilter() != null)
                    TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + ((IFilteredItems) source).getFilter().getName());
            }
        }
        
        public override bool isEnabled(object source, ErrorHandler handler)
        {
            if (source == null)
                return false;
            if (source is IFilteredItems)
                return true;
            return false;
        }
    }
}
