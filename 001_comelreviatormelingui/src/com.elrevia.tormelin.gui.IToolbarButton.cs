/*
 * Declares what a toolbar button exposes: tooltip text, a KeyStroke, an Action to run, and a
 * fixEnablement call.
 */
using System;
namespace com.elrevia.tormelin.gui
{
    
    
    [com.ms.vjsharp.cor.JavaInterface]
    public interface IToolbarButton
    {
        void  fixEnablement();
        
        System.String getToolTip();
        
        KeyStroke getKeyStroke();
        
        Action getAction();
    }
}
