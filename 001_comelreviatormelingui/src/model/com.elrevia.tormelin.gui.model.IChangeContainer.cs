/*
 * Declares access to selected changes and change packages, either as arrays or as the first one.
 * It also offers two ToolItems getters, three checks for target, source or process item selection,
 * and an Item.
 */
using com.tormelin;
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface IChangeContainer
    {
        Change[] getSelectedChanges();
        
        ChangePackage[] getSelectedChangePackages();
        
        Change getFirstSelectedChange();
        
        ChangePackage getFirstSelectedChangePackage();
        
        ToolItems getToolItems();
        
        ToolItems getToolItemsEx();
        
        bool isTargetSelected();
        
        bool isSourceSelected();
        
        bool isProcessItemSelected();

        Item getItem();
    }
}
