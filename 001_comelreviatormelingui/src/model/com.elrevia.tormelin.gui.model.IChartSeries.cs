/*
 * Declares a chart series with a display name and a value computed for a given context object.
 */
using System;
namespace com.elrevia.tormelin.gui.model
{
    
    
    [com.ms.vjsharp.cor.JavaInterface]
    public interface IChartSeries
    {
        System.String getDisplayName();
        
        System.Object getValue(System.Object context) ;
    }
}
