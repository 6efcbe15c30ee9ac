/*
 * Declares one notification that passes the FilterAndQueryManager that changed.
 */
using com.elrevia.tormelin.gui.view;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface FilterAndQueryManagerListener
    {
        void  changed(FilterAndQueryManager manager);
    }
}
