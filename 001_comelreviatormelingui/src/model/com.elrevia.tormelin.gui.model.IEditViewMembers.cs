/*
 * Extends IViewMembers with a current index and edited flags per index. getAllEdited returns an
 * IViewMembers chosen by a bool edited argument.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/IViewMembers;")]
    public interface IEditViewMembers : IViewMembers
    {
        void  setCurrentIndex(int index);
        
        int getCurrentIndex();
        
        void  setEdited(int index);
        
        bool getEdited(int index);
        
        IViewMembers getAllEdited(bool edited);
    }
}
