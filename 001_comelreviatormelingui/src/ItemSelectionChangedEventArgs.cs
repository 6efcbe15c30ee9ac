/*
 * Carries the old and new item selections to handlers of a selection change, both fixed at
 * construction and read through getters.
 */
using System;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
    //*********************************************************************
    /**
     * Event arguments associated with the ItemSelectionChangedEvent. It contains both the old
     * and new selection.
     */
    public class ItemSelectionChangedEventArgs : System.EventArgs
    {
        private IViewMembers m_new = null;
        public virtual IViewMembers getNewSelection()
        {
            return m_new;
        }
        private IViewMembers m_old = null;
        public virtual IViewMembers getOldSelection()
        {
            return m_old;
        }
        /// <summary>
        /// Old selection comes first and new second, and both are stored without null checks.
        /// </summary>
        public ItemSelectionChangedEventArgs(IViewMembers oldSelection, IViewMembers newSelection)
            : base()
        {
            m_new = newSelection;
            m_old = oldSelection;
        }
    }
}
