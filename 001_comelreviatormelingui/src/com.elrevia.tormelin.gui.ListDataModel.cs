/*
 * Declares indexed read access to a list, through getSize and getItemAt by position.
 */
using System;
namespace com.elrevia.tormelin.gui
{
    
    
    [com.ms.vjsharp.cor.JavaInterface]
    public interface ListDataModel
    {
        System.Object getItemAt(int index);
        
        int getSize();
    }
}
