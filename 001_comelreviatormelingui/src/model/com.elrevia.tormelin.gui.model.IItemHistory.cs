/*
 * Extends ItemContainer with a source ViewMember, its history as IViewMembers, and a dataChanged
 * notification.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ItemContainer;")]
    public interface IItemHistory : ItemContainer
    {
        com.tormelin.ViewMember getSourceItem();
        
        IViewMembers getItemHistory();
        
        void  dataChanged();
    }
}
