/*
 * Declares an editor over one ViewMember. setItem, with or without a read-only flag, can throw
 * CannotEditItemException. apply, reset and isDirty deal with pending edits. Property change
 * listeners can be added or removed, either for all properties or for one named property.
 * getSupportsUpdateOfValues sits beside doUpdateOfValues for an item, an ErrorHandler is set from
 * outside, and getComponent returns a plain Object.
 */
using System;
using java.beans;

namespace com.elrevia.tormelin.gui.model
{
    
    
    [com.ms.vjsharp.cor.JavaInterface]
    public interface IItemEditor
    {
        com.tormelin.ViewMember getItem();
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/quavavio/tormelin/gui/basic/CannotEditItemException;")]
        void  setItem(com.tormelin.ViewMember item);
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;com/quavavio/tormelin/gui/basic/CannotEditItemException;")]
        void  setItem(com.tormelin.ViewMember item, bool readOnly);
        
        System.Object getComponent();
        
        bool apply();
        
        void  reset();
        
        bool isDirty();
        
        void  addPropertyChangeListener(PropertyChangeListener listener);
        
        void  addPropertyChangeListener(System.String propertyName, PropertyChangeListener listener);
        
        void  removePropertyChangeListener(PropertyChangeListener listener);
        
        void  removePropertyChangeListener(System.String propertyName, PropertyChangeListener listener);
        
        void  setReadOnly(bool @readonly);
        
        bool isReadOnly();
        
        void  setErrorHandler(ErrorHandler handler);
        
        bool getSupportsUpdateOfValues();
        
        bool doUpdateOfValues(com.tormelin.ViewMember item);
    }
}
