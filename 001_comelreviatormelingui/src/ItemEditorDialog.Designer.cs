using CancelEventArgs = System.ComponentModel.CancelEventArgs;

namespace com.elrevia.tormelin.gui
{
    public partial class ItemEditorDialog
    {
        /// <summary>
        /// OK saves the current item's changes; the dialog stays open when they cannot be saved.
        /// </summary>
        public override bool isValidInput()
        {
            return applyChanges();
        }

        /**
         * Saves the editor's changes, if it has any it may save, and records the item in the
         * edit list. Returns false when saving failed.
         */
        private bool applyChanges()
        {
            if ( m_isUpdating )
                return false;
            m_isUpdating = true;
            try
            {
                bool changed = !m_editor.isReadOnly() && m_editor.isDirty();
                if ( changed )
                {
                    if ( !m_editor.apply() )
                        return false;
                    m_isNewItem = false;
                }
                updateEditList( changed );
                return true;
            }
            finally
            {
                m_isUpdating = false;
            }
        }

        /**
         * Moves to the item at the index, once the current item's changes are saved.
         */
        private void showItemAt( int index )
        {
            if ( index < 0 || index >= m_itemList.size() || !applyChanges() )
                return;
            m_currentItemIndex = index;
            setItem( getCurrentItem() );
            enableButtons();
        }

        private void nextBtn_Click( object sender, System.EventArgs e )
        {
            showItemAt( m_currentItemIndex + 1 );
        }

        private void prevBtn_Click( object sender, System.EventArgs e )
        {
            showItemAt( m_currentItemIndex - 1 );
        }

        private void applyBtn_Click( object sender, System.EventArgs e )
        {
            if ( applyChanges() )
                enableButtons();
        }

        /**
         * Drops the unsaved changes and shows the item as stored.
         */
        private void resetBtn_Click( object sender, System.EventArgs e )
        {
            m_editor.reset();
            setItem( getCurrentItem() );
            enableButtons();
        }

        /**
         * Closing other than through OK drops the changes not yet saved.
         */
        private void closing( object sender, CancelEventArgs e )
        {
            m_cancelSelected = !getIsOK();
            if ( m_cancelSelected )
                m_editor.reset();
        }
    }
}
