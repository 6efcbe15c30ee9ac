/*
 * Extends ISortTableModel for rows that can be groups. It adds an IconInfo per row object and
 * column, checks for whether an object is a group or is expanded, and expandCollapse on an object.
 */
using System;
using com.elrevia.tormelin.gui.view;
namespace com.elrevia.tormelin.gui.model
{
    
    
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ISortTableModel;")]
    public interface IGroupTableModel : ISortTableModel
    {
        IconInfo getPropertyIcon(System.Object o, int col);
        
        bool isGroup(System.Object o);
        
        bool isExpanded(System.Object o);
        
        void  expandCollapse(System.Object o);
    }
}
