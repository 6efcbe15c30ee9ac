/*
 * Walks an IViewMembers list by index, and each read of Current fetches the element at the current
 * position from the list.
 */
using System;
using System.Collections;
using com.elrevia.tormelin.gui.model;
using com.tormelin;

namespace com.elrevia.tormelin.gui
{
    //*********************************************************************
    /**
     * Class to enumerate the Items connected to model IViewMembers. 
     */
    public class ItemsEnumerator : IEnumerator
    {
        private IViewMembers m_items = null;
        private int m_index = -1;
        private int m_lastIndex = 0;
        // method, constructor
        public ItemsEnumerator(IViewMembers items)
            : base()
        {
            m_items = items;
            // The size is read only once, so later changes to the list length go unseen; an empty
            // list gives -1, so the first MoveNext returns false.
            m_lastIndex = items.size() - 1;
        }
        // methods
        public virtual void Reset()
        {
            // -1 marks the position before the first element, and the next MoveNext moves to index
            // 0.
            m_index = -1;
        }
        public virtual bool MoveNext()
        {
            if (m_index >= m_lastIndex)
            {
                return false;
            }
            m_index++;
            return true;
        }
        public virtual Object Current
        {
            get { return m_items.getAt(m_index); }
        }
    }
}
