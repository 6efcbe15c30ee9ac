/*
 * Declares chart operations identified by int codes: running one, checking whether it is enabled
 * or toggled on, plus the toolbar chart component.
 */
using System;
namespace com.elrevia.tormelin.gui.model
{
    
    
    [com.ms.vjsharp.cor.JavaInterface]
    public interface ChartContext
    {
        void  execChartOp(int operation);
        
        bool isChartOpEnabled(int operation);
        
        bool isChartToggleOpOn(int operation);
        
        System.Object getToolbarChartComponent();
    }
}
