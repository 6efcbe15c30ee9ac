/*
 * Declares how a list item is shown: an IconInfo and display text, each computed from the item
 * itself.
 */
using System;
namespace com.elrevia.tormelin.gui
{
    
    
    [com.ms.vjsharp.cor.JavaInterface]
    public interface ListRenderer
    {
        com.elrevia.tormelin.gui.view.IconInfo getIcon(System.Object item);
        
        System.String getDisplayText(System.Object item);
    }
}
