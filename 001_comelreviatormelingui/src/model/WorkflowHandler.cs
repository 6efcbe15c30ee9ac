/*
 * Abstract base for objects that apply workflow rules to a single item. Subclasses decide how a
 * property change is processed, which properties are required and how properties are first set up,
 * and call the helpers here to pass results on. propertyChanged, limitValues and enableProperty
 * each forward their arguments to every registered ItemModelListener in registration order.
 * setItem must be given a non-null item before subclass logic can use m_item.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.lang;
using java.util;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
    public abstract class WorkflowHandler
    {
        /// <summary>
        /// Listeners that receive the relayed notifications; a Vector, so adds and removes go
        /// through its synchronized methods.
        /// </summary>
        [JavaFlags(4)]
        public Vector m_listeners;
        /// <summary>
        /// The item the rules apply to; assigned only through setItem, which rejects null.
        /// </summary>
        [JavaFlags(4)]
        public ViewMember m_item;
        [JavaFlags(1028)]
        public abstract void processPropertyChange(Property prop, object value);
        
        public abstract bool isRequired(Property prop);
        
        public abstract void initializeProperties();
        
        public WorkflowHandler()
            : base()
        {
            this.m_listeners = new java.util.Vector();
            return;
        }
        
        public virtual void addItemModelListener(ItemModelListener listener)
        {
            this.m_listeners.addElement(listener);
            return;
        }
        
        public virtual void removeItemModelListener(ItemModelListener listener)
        {
            this.m_listeners.removeElement(listener);
            return;
        }
        
        public virtual void removeAllItemModelListeners()
        {
            this.m_listeners.removeAllElements();
            return;
        }
        
        /// <summary>
        /// Tells each listener, in registration order, that prop now holds value.
        /// </summary>
        public virtual void propertyChanged(Property prop, object value)
        {
            for (int i = 0; i < this.m_listeners.size(); i++)
            {
                ((ItemModelListener)this.m_listeners.elementAt(i)).propertyChanged(prop, value);
            }
            return;
        }
        
        /// <summary>
        /// Passes the allowed values for prop on to each listener, for example to narrow a choice
        /// list.
        /// </summary>
        public virtual void limitValues(Property prop, object[] values)
        {
            for (int i = 0; i < this.m_listeners.size(); i++)
            {
                ((ItemModelListener)this.m_listeners.elementAt(i)).limitValues(prop, values);
            }
            return;
        }
        
        /// <summary>
        /// Tells each listener whether prop should be editable.
        /// </summary>
        public virtual void enableProperty(Property prop, bool enable)
        {
            for (int i = 0; i < this.m_listeners.size(); i++)
            {
                ((ItemModelListener)this.m_listeners.elementAt(i)).enableProperty(prop, enable);
            }
            return;
        }
        
        public virtual void setItem(com.tormelin.ViewMember item)
        {
            // Null is rejected up front with an unchecked exception, so this method can never
            // clear m_item once it is set.
            if (item == null)
            {
                throw new RuntimeException("Item cannot be null");
            }
            this.m_item = item;
            return;
        }
        
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
        public new virtual object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [JavaFlags(4227073)]
        public override string ToString()
        {
            return ObjectImpl.jloToString(this);
        }
    }
}
