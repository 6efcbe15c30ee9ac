/*
 * Wraps a selection and a full item set so they can be passed wherever an ItemContainer is
 * expected. Two IViewMembers references, the selected items and all items, plus an optional parent
 * object, are fixed by the constructors or replaced together through setItems. The getters just
 * return them. Selection and change callbacks do nothing. The container reports itself as
 * invisible, single-select and always initialized.
 */
using System;
using Type = com.tormelin.Type;
using ViewMember = com.tormelin.ViewMember;
using TypedResource = com.tormelin.TypedResource;
using ItemContainer = com.elrevia.tormelin.gui.model.ItemContainer;
using IViewMembers = com.elrevia.tormelin.gui.model.IViewMembers;
using ViewMemberList = com.elrevia.tormelin.gui.model.ViewMemberList;
using ObjectImpl = com.ms.vjsharp.lang.ObjectImpl;
using NullPointerException = java.lang.NullPointerException;

namespace com.elrevia.tormelin.gui
{
    
    //------------------------------------------------------------------------------
    // ItemContainerComponentHelper
    //------------------------------------------------------------------------------
    /// <summary> 
    /// Helper class for implementing an ItemContainer inside of a Java
    /// Component.  This is needed since Component's can be sub-classed and
    /// therefore can't be <code>final</code>.
    /// </summary>
    /// <seealso cref="ItemContainer">
    /// </seealso>
    public class ItemContainerComponentHelper : ItemContainer
    {
        /// <summary>
        /// With one list, the same reference serves as both the selection and the full set, so
        /// getSelectedItems and getAllItems return the same object.
        /// </summary>
        public ItemContainerComponentHelper(System.Object parent, IViewMembers list)
        {
            //@java.transient
            m_parent = null;
            m_list = list;
            m_all = list;
            m_parent = parent;
        }
        public ItemContainerComponentHelper(System.Object parent, IViewMembers list, IViewMembers all)
        {
            //@java.transient
            m_parent = null;
            m_list = list;
            m_all = all;
            m_parent = parent;
        }
        /// <summary>
        /// No parent is stored here, so getParent returns null for helpers built this way; the list
        /// again doubles as both selection and full set.
        /// </summary>
        public ItemContainerComponentHelper(ViewMemberList selected)
        {
            //@java.transient
            m_parent = null;
            m_list = selected;
            m_all = selected;
        }
        
        /// <summary>
        /// Replaces both lists at once and leaves the parent as it was.
        /// </summary>
        public virtual void  setItems(IViewMembers list, IViewMembers all)
        {
            m_list = list;
            m_all = all;
        }
        
        // --- Map Component-Helper methods to ItemContainer methods ---
        
        public virtual System.Object getParent()
        {
            return m_parent;
        }
        
        /// <summary>
        /// Fixed answer: the helper never reports itself as visible, and getAllowsMultiSelect below
        /// is likewise always false.
        /// </summary>
        public virtual bool isVisible()
        {
            return false;
        }
        
        /// <summary>
        /// This and the callbacks below have empty bodies, so the held lists change only through
        /// the constructors or setItems.
        /// </summary>
        public virtual void  selectAll()
        {
        }
        
        public virtual bool getAllowsMultiSelect()
        {
            return false;
        }
        
        public virtual IViewMembers getSelectedItems()
        {
            return m_list;
        }
        
        public virtual IViewMembers getAllItems()
        {
            return m_all;
        }
        
        public virtual void  refreshProperties(IViewMembers items)
        {
        }
        
        public virtual void  itemsRemoved(IViewMembers items)
        {
        }
        
        public virtual void  itemsAdded(IViewMembers items)
        {
        }
        
        public virtual void  selectItems(IViewMembers items)
        {
        }
        
        public virtual void  setSelectedItems(IViewMembers items)
        {
        }

        ///<summary> Method from ItemContainer interface.  It gets the type of the items
        ///          whose properties will be presented in the attributes panel.
        ///   </summary> 
        public virtual Type getItemType()
        {
            // A null or empty selection yields null instead of failing.
            if (m_list == null || m_list.size() == 0)
                return null;
            // Only index 0 is examined, so a mixed selection reports the first item's type; the
            // cast throws if that element is not a TypedResource.
            return ((TypedResource) m_list.getAt(0)).getType();
        }
        
        public virtual bool isInitialized()
        {
            // Always true, because the lists are supplied when the helper is constructed.
            return true;
        }
        
        ///<java-modifiers> protected </java-modifiers>
        public virtual object MemberwiseClone()
        { com.ms.vjsharp.lang.ObjectImpl.clone(this); return base.MemberwiseClone();; }

        ///<java-modifiers> public </java-modifiers>
        public override System.String ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
        
        //-------------------------------------------------------------------------
        // Instance Variables
        //-------------------------------------------------------------------------
        private IViewMembers m_list = null;
        /// <summary>
        /// May be the same reference as m_list when a single-list constructor was used.
        /// </summary>
        private IViewMembers m_all = null;
        private System.Object m_parent = null;
    }
}
