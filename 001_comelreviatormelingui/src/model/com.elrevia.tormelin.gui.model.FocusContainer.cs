/*
 * Declares focus queries for a container, a reset with an override flag, a way to get the focused
 * container, and a shared default color.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface FocusContainer
    {
        
        public static readonly java.awt.Color DEFAULT_NON_FOCUSED_COLOR;
        
        bool isFocusedContainer();
        
        bool isFocusableContainer();
        
        void  resetFocus(bool over_ride_focus_state);
        
        FocusContainer focusedContainer();
    }
}
