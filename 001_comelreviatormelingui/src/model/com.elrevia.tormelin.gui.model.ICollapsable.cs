/*
 * Declares expand-all and collapse-all actions, each paired with a query for whether it can run.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface ICollapsable
    {
        void  expandAll();
        
        void  collapseAll();
        
        bool canExpandAll();
        
        bool canCollapseAll();
    }
}
