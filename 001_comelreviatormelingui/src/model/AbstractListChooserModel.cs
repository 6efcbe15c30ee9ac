/*
 * Backs a two-sided list picker with three lists: the items to choose from, the chosen items in
 * the user's order, and the "advanced" items, as the subclass's isAdvanced decides, that are not
 * selected. Advanced items join the choose-from list only while show-advanced is on. initFromArray
 * loads the lists, addToSelection and removeFromSelection move items between them, moveSelection
 * reorders the chosen list, and setShowAdvanced shows or hides the advanced items. Every change to
 * the choose-from list re-sorts it through the subclass's StringView, while the chosen list keeps
 * its own order.
 */
using com.elrevia.tormelin.gui.util;

namespace com.elrevia.tormelin.gui.model
{
    public abstract class AbstractListChooserModel : IListPickerModel
    {
        /// <summary>
        /// Holds the advanced items that are currently unselected, whether they are shown or not;
        /// selecting an item drops it from here and deselecting it adds it back.
        /// </summary>
        private ObjectList m_advancedVector;
        private ObjectList m_selectedVector;
        private ObjectList m_selectFromVector;
        /// <summary>
        /// initFromArray does not reset this flag, so reloading the lists keeps the current
        /// show-advanced setting.
        /// </summary>
        private bool m_isAdvanced;
        
        public abstract bool supportsAdvanced();
        
        [com.ms.vjsharp.cor.JavaFlags(1028)]
        public abstract bool isAdvanced(object o);
        
        [com.ms.vjsharp.cor.JavaFlags(1028)]
        public abstract StringView getStringView();

        public AbstractListChooserModel()
        {
            m_selectFromVector = new ObjectList();
            m_selectedVector = new ObjectList();
            m_advancedVector = new ObjectList();
            m_isAdvanced = false;
        }
        
        public virtual int getSelectedSize()
        {
            return m_selectedVector.size();
        }
                
        public virtual object getSelectedElementAt(int pos)
        {
            return m_selectedVector.get(pos);
        }
                
        public virtual int getSelectFromSize()
        {
            return m_selectFromVector.size();
        }
        
        public virtual object getSelectFromElementAt(int pos)
        {
            return m_selectFromVector.get(pos);
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual void initFromArray(object[] list)
        {
            // Replaces all three lists, so any earlier selection is dropped; list must not be
            // null.
            m_selectFromVector = new ObjectList();
            m_selectedVector = new ObjectList();
            m_advancedVector = new ObjectList();
            
            for (int i = 0; i < list.Length; i++)
            {
                if (isAdvanced(list[i]))
                {
                    m_advancedVector.add(list[i]);
                    
                    // An advanced item enters the choose-from list only while advanced items are
                    // shown.
                    if (m_isAdvanced)
                        m_selectFromVector.add(list[i]);
                }
                else
                    m_selectFromVector.add(list[i]);
            }
            
            sort();
        }

        public virtual object[] getUnused()
        {
            object[] unused = new object[m_selectFromVector.size()];
            m_selectFromVector.toArray(unused);
            return unused;
        }
                
        public virtual void addToSelection(object obj)
        {
            // Appends the item at the end of the chosen list.
            addSelectedProperty(obj, m_selectedVector.size());
        }
        
        private void addSelectedProperty(object property, int index)
        {
            // Only items that the model knows about and that are not yet chosen are accepted;
            // others are ignored without error. A hidden advanced item can still be chosen,
            // because the advanced pool is checked too.
            if (m_selectFromVector.contains(property) || m_advancedVector.contains(property))
                if (!m_selectedVector.contains(property))
                {
                    // The index is clamped: -3 becomes 0, and 10 with 4 items chosen becomes 4,
                    // which is the end of the list.
                    if (index < 0)
                        index = 0;

                    if (index > m_selectedVector.size())
                        index = m_selectedVector.size();

                    m_selectedVector.insert(property, index);

                    m_selectFromVector.remove(property);
                    // The item is also removed from the advanced pool so that the pool only ever
                    // holds unselected items.
                    if (isAdvanced(property))
                        m_advancedVector.remove(property);

                    sort();
                }
        }
        
        public virtual void removeFromSelection(object property)
        {
            // An unknown item gives index -1, which removeSelectedPropertyAt ignores.
            removeSelectedPropertyAt(m_selectedVector.indexOf(property));
        }

        private void removeSelectedPropertyAt(int index)
        {
            if (index >= 0 && index < m_selectedVector.size())
            {
                object obj = m_selectedVector.get(index);
                m_selectedVector.removeAt(index);

                // The removed item goes back to the choose-from list and, if it is advanced, into
                // the advanced pool as well.
                if (!m_selectFromVector.contains(obj))
                    m_selectFromVector.add(obj);

                if (isAdvanced(obj))
                    m_advancedVector.add(obj);

                sort();
            }
        }

        public virtual object[] getSelected()
        {
            object[] selected = new object[m_selectedVector.size()];
            m_selectedVector.toArray(selected);
            return selected;
        }
                        
        /// <summary>
        /// The target index refers to positions before the item is taken out. With [A,B,C,D],
        /// moving A to 3 lowers the index to 2, giving [B,C,A,D]; moving A to 4 gives [B,C,D,A]. An
        /// item that is not in the chosen list is ignored.
        /// </summary>
        public virtual void moveSelection(object o, int index)
        {
            if (index < 0)
                index = 0;

            if (index > m_selectedVector.size())
                index = m_selectedVector.size();

            int index2 = m_selectedVector.indexOf(o);

            if (index2 >= 0)
            {
                if (index > index2)
                    index -= 1;

                m_selectedVector.removeAt(index2);
                m_selectedVector.insert(o, index);
            }
        }

        public virtual bool getShowAdvanced()
        {
            return m_isAdvanced;
        }
        
        public virtual void setShowAdvanced(bool value)
        {
            if (value)
            {
                if (!m_isAdvanced)
                {
                    // Adds each advanced item that is not already listed; if advanced items are
                    // already shown, nothing changes.
                    for (int i = 0; i < m_advancedVector.size(); i++)
                        if (!m_selectFromVector.contains(m_advancedVector.get(i)))
                            m_selectFromVector.add(m_advancedVector.get(i));

                    m_isAdvanced = value;
                    sort();
                }
            }
            else if (m_isAdvanced)
            {
                // Removes every advanced item from the choose-from list; this does nothing unless
                // advanced items were being shown.
                for (int i = 0; i < m_advancedVector.size(); i++)
                    if (m_selectFromVector.contains(m_advancedVector.get(i)))
                        m_selectFromVector.remove(m_advancedVector.get(i));

                m_isAdvanced = value;
                sort();
            }
        }

        /// <summary>
        /// Rebuilds the choose-from list as a new list in the order given by the subclass's
        /// StringView.
        /// </summary>
        private void sort()
        {
            int len = m_selectFromVector.size();
            object[] array = new object[len];
            m_selectFromVector.toArray(array);
            L10N.sort(array, getStringView());
            m_selectFromVector = new ObjectList();
            
            for (int i = 0; i < array.Length; i++)
                m_selectFromVector.add(array[i]);
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        public new virtual object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
