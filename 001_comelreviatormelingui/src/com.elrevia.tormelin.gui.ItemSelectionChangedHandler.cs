/*
 * Declares the delegate signature for item selection events: a source object plus
 * ItemSelectionChangedEventArgs.
 */
using System;
namespace com.elrevia.tormelin.gui
{
    
    
    public delegate void  ItemSelectionChangedHandler(System.Object source, ItemSelectionChangedEventArgs e);
}
