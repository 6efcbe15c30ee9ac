using CancelEventArgs = System.ComponentModel.CancelEventArgs;

namespace com.elrevia.tormelin.gui
{
    public partial class ItemEditorDialog
    {
        /// <summary>
        /// Set for a bulk edit: the changes made to the shown item go to every item of the list.
        /// </summary>
        private bool m_bulkEdit = false;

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
                    if ( !(m_bulkEdit ? applyToAll() : m_editor.apply()) )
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
         * Writes the fields changed in the editor into every item of the list and saves each;
         * the other fields of each item stay as they were. Returns false when an item failed.
         */
        private bool applyToAll()
        {
            com.elrevia.tormelin.gui.model.ItemModel model = ((AbstractItemEditor) m_editor).getItemModel();
            for ( int i = 0; i < m_itemList.size(); i++ )
            {
                com.tormelin.ViewMember item = m_itemList.getAt( i );
                try
                {
                    // The editor's controls write only what differs from the values they were
                    // filled with.
                    if ( model.doUpdateOfValuesIntoItem( item, m_handler ) )
                    {
                        item.update();
                        continue;
                    }
                }
                catch ( System.Exception e )
                {
                    m_handler.handleError( null, null, e, item, null, 0, 0, com.elrevia.tormelin.gui.model.ErrorHandler.ERROR );
                }
                item.getCache().discard();
                return false;
            }
            return true;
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
