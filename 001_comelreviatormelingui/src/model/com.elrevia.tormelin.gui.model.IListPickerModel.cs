/*
 * Declares a picker model with two lists. The selected list can be added to, reordered by index
 * and removed from. Both the selected list and the select-from list are read by size and position,
 * and getSelected and getUnused return arrays. An advanced flag has a getter and a setter,
 * alongside supportsAdvanced.
 */
using System;
namespace com.elrevia.tormelin.gui.model
{
    
    
    [com.ms.vjsharp.cor.JavaInterface]
    public interface IListPickerModel
    {
        void  addToSelection(System.Object obj);
        
        void  moveSelection(System.Object obj, int index);
        
        void  removeFromSelection(System.Object obj);
        
        void  setShowAdvanced(bool show);
        
        bool getShowAdvanced();
        
        bool supportsAdvanced();
        
        System.Object[] getSelected();
        
        System.Object[] getUnused();
        
        int getSelectedSize();
        
        System.Object getSelectedElementAt(int pos);
        
        int getSelectFromSize();
        
        System.Object getSelectFromElementAt(int pos);
    }
}
