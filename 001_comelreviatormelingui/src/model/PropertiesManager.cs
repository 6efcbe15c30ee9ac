/*
 * Records the starting values of an owner's properties and later compares them with the owner's
 * current values, either only to report changes or to write them and call update. Only keys
 * recorded through addInitialValue are compared. The owner must be set with setPropertiesOwner
 * first. A change to the "Comment" property is held back and written only when some other property
 * changed or the owner reports itself modified.
 */
using System;
using System.Collections;

namespace com.elrevia.tormelin.gui.model
{
    public class PropertiesManager
    {
        public PropertiesManager()
        {
            m_owner = null;
            m_initialValues = new com.elrevia.tormelin.gui.util.Hashtable();
        }
        /// <summary>
        /// Called by subclasses to handle all of the properties
        /// which changed generically.
        /// </summary>
        /// <param name="doChange"> Whether or not to change the value specified.
        /// </param>
        /// <returns> True if successful, false otherwise.</returns>
        public virtual bool doUpdateOfValues(bool doChange)
        {
            // With no owner set there is nothing to compare, so nothing is reported as changed.
            if (m_owner == null)
            {
                return false;
            }
    
            System.String oldComment = "";
            System.String newComment = "";
            bool pendingChange = false;
            com.elrevia.tormelin.gui.util.Hashtable props = m_owner.getSetValues();
            java.util.Enumeration propNames = m_initialValues.keys();
            while (propNames.hasMoreElements())
            {
                System.Object property = propNames.nextElement();
                System.Object newValue = props.get(property);
                bool same = true;
                Object initialValue = m_initialValues.get(property);
                // Two strings are compared through SDKDisplayNames.isCRLFEqual; any other pair
                // uses Equals on the initial value, which addInitialValue never lets be null.
                if (newValue is System.String && initialValue is System.String)
                    same = SDKDisplayNames.isCRLFEqual((System.String)newValue, (System.String)initialValue);
                else
                    same = initialValue.Equals(newValue);
                if (!same)
                {
                    // The comment is only remembered here; it is written after the loop so a
                    // comment change alone does not count as a pending change.
                    if (property.Equals("Comment"))
                    {
                        oldComment = ((String)initialValue);
                        newComment = ((String)newValue);
                    }
                    else
                    {
                        if (doChange)
                            m_owner.setPropertyValue(property, newValue);
                        // Set whether or not doChange is true, so a check-only call still reports
                        // other changed properties.
                        pendingChange = true;
                    }
                }
            }
    
            bool valuesChanged = false;
    
            if (doChange)
            {
                // Call update() on the SDK object even if we didn't make any direct
                // change, in case a change was made by one of the subclasses.
                if (pendingChange || m_owner.isModified())
                    if (!oldComment.Equals(newComment))
                        m_owner.setPropertyValue("Comment", newComment);
    
                // The result comes from the owner's update, told whether this method set any
                // property.
                valuesChanged = m_owner.update(pendingChange);
            }
            else
            {
                // A check-only call ignores a comment change when nothing else differs and the
                // owner is not modified.
                if (pendingChange || m_owner.isModified())
                    valuesChanged = true;
                else
                    valuesChanged = false;
            }
    
            return valuesChanged;
        }
    
        public virtual void  setPropertiesOwner(PropertiesOwner owner)
        {
            m_owner = owner;
        }
    
        public virtual void  addInitialValue(System.Object key, System.Object value)
        {
            // Null keys or values are dropped, which keeps doUpdateOfValues from calling Equals on
            // a null initial value.
            if (key == null || value == null)
                return ;
            m_initialValues.put(key, value);
        }
    
        public virtual System.Object getInitialValue(System.Object key)
        {
            if (key == null)
                return null;
            return m_initialValues.get(key);
        }
    
        /// <summary>
        /// Clears the recorded values; afterwards only the owner's isModified can make
        /// doUpdateOfValues report a change.
        /// </summary>
        public virtual void  clearInitialValues()
        {
            m_initialValues.clear();
        }

        private const System.String EMPTY = "";
        private PropertiesOwner m_owner;
        public com.elrevia.tormelin.gui.util.Hashtable m_initialValues;
    }
}
