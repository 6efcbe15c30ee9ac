/*
 * Declares a getter and setter for whether the layout is vertical.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface ILayout
    {
        bool isLayoutVertical();
        
        void  setLayoutVertical(bool val);
    }
}
