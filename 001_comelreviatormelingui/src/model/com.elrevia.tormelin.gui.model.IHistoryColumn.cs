/*
 * Extends ITableColumn with a string column ID, an advanced flag, and a width that can be read and
 * set.
 */
using System;
namespace com.elrevia.tormelin.gui.model
{
    
    
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ITableColumn;")]
    public interface IHistoryColumn : ITableColumn
    {
        System.String getColumnID();
        
        bool isAdvanced();
        
        int getWidth();
        
        void  setWidth(int w);
    }
}
