using Button = System.Windows.Forms.Button;
using IWin32Window = System.Windows.Forms.IWin32Window;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Control = System.Windows.Forms.Control;
using FormStartPosition = System.Windows.Forms.FormStartPosition;
using IButtonControl = System.Windows.Forms.IButtonControl;
using CancelEventHandler = System.ComponentModel.CancelEventHandler;
using IViewMembers = com.elrevia.tormelin.gui.model.IViewMembers;
using EditViewMembers = com.elrevia.tormelin.gui.model.EditViewMembers;
using IItemEditor = com.elrevia.tormelin.gui.model.IItemEditor;
using ActionInfo = com.elrevia.tormelin.gui.model.action.ActionInfo;
using ItemViewUtils = com.elrevia.tormelin.gui.view.ItemViewUtils;
using ViewMember = com.tormelin.ViewMember;

namespace com.elrevia.tormelin.gui
{
    /**
     * ItemEditorDialog is a modal, moveable dialog, that permits the user
     * to modify a SourceRepository ViewMember.
     * <P>
     * It offers OK, Cancel, Apply, Reset, Prev and Next buttons, where
     * Prev and Next permit the user to move to the next and previous items
     * in a collection of selected items.
     */
    public partial class ItemEditorDialog : OkCancelDialog
    {
        private const string EMPTY = "";
        private const string SDK_FALSE = "0";
        private const string CANNOT_EDIT_EXCEPTION =
            "The selected item cannot be edited.";
        IViewMembers               m_itemList;
        /// <summary>
        /// Both indexes are -1 until initDialog. m_currentItemIndex must stay within 0 to size-1 of
        /// m_itemList, since getCurrentItem reads that position.
        /// </summary>
        int                        m_firstItemIndex   = -1;
        int                        m_currentItemIndex = -1;

        public Button              m_next;
        public Button              m_prev;
        public Button              m_apply;
        public Button              m_reset;
        private bool               m_isUpdating       = false;
        private bool               m_isNewItem        = false;
        private IItemEditor        m_editor           = null;
        /// <summary>
        /// Baseline from getReadStatus: -1, 0 or 1.
        /// </summary>
        private int                m_initialReadStatus;
        
        /*
         * Indicates the last action the user took while this dilaog was displayed
         */
        private bool                m_cancelSelected   = false;

        /// <summary>
        /// Returns null when no window is found for component, and then nothing is shown. Otherwise
        /// the returned dialog has already been shown modally and disposed, so only plain fields
        /// such as the item indexes are meaningful to read from it.
        /// </summary>
        public static ItemEditorDialog createItemEditorDialog(
            object component,
            IItemEditor editor,
            IViewMembers list,
            int firstItemIndex,
            bool forceReadOnly)
        {
            ItemEditorDialog dlg = null;
            IWin32Window win = UIUtils.findControlWindow( component );
            if ( win != null )
            {
                // component is the parent frame
                dlg =
                    new ItemEditorDialog( editor, list, firstItemIndex, forceReadOnly );

                // The initial size becomes the minimum, so the dialog can grow but never shrink
                // below its layout.
                dlg.MinimumSize = dlg.Size;
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.ShowDialog( win );
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here.
                dlg.Dispose();
            }
            return dlg;
        }

        /// <summary>
        /// Same contract as the overload above: null if no window is found, otherwise already shown
        /// and disposed.
        /// </summary>
        public static ItemEditorDialog createItemEditorDialog(
            object component,
            IItemEditor editor,
            IViewMembers list,
            int firstItemIndex,
            bool forceReadOnly,
            bool bulkEdit)
        {
            ItemEditorDialog dlg = null;
            IWin32Window win = UIUtils.findControlWindow( component );
            if ( win != null )
            {
                // component is the parent frame
                dlg = new ItemEditorDialog( editor,
                    list,
                    firstItemIndex,
                    forceReadOnly,
                    bulkEdit );

                dlg.MinimumSize = dlg.Size;
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.ShowDialog( win );
                dlg.Dispose();
            }
            return dlg;
        }

        /**
         *
         * @param editor IItemEditor
         * @param list IViewMembers
         * @param firstItemIndex int
         * @param isHistory boolean
         */
        public ItemEditorDialog(
            IItemEditor editor,
            IViewMembers list,
            int firstItemIndex,
            bool isHistory)
            : base( "" )
        {
            // m_editor must be set before initDialog, which reads it through setItem and the
            // button setup.
            m_editor = editor;
            m_handler = new ErrorHandlerImpl(this);
            initDialog( list, firstItemIndex, isHistory );
        }
        public ItemEditorDialog(
            IItemEditor editor,
            IViewMembers list,
            int firstItemIndex,
            bool isHistory,
            bool bulkEdit)
            : this(editor, list, firstItemIndex, isHistory)
        {
            m_bulkEdit = bulkEdit;
        }

        //
        //  Cleanup any resources being used.
        //
        protected override void Dispose(bool disposing)
        {
            base.Dispose( disposing );
        }

        /// <summary>
        /// force marks the current item as edited regardless of read status. The current index is
        /// pushed to the list on every call. Lists that are not EditViewMembers are left untouched.
        /// </summary>
        private void updateEditList( bool force )
        {
            if ( m_itemList is EditViewMembers )
            {
                EditViewMembers elist = (EditViewMembers) m_itemList;
                // Set the edit flag if the read status has changed.
                if ( force || readStatusChanged() )
                    elist.setEdited(m_currentItemIndex);
                elist.setCurrentIndex( m_currentItemIndex );
            }
        }
        private void setItem(ViewMember item)
        {
            // refresh TormeLin Item, not needed for created ones or in readonly mode
            if ( !item.isNew() && !m_editor.isReadOnly() )
            {
                item.getCache().refresh();
            }

            saveInitialReadStatus( item );
            m_editor.setItem( item );
            updateEditList( false );
        }

        /// <summary>
        /// setReadOnly must come before setItem, which skips the cache refresh in read-only mode.
        /// </summary>
        private void initDialog( IViewMembers list, int firstItemIndex, bool isHistory )
        {
            m_itemList = list;
            m_firstItemIndex = firstItemIndex;
            m_currentItemIndex = firstItemIndex;

            ViewMember item = list.getAt( firstItemIndex );
            try
            {
                m_editor.setReadOnly( isHistory );
                setItem( item );
            }
            catch ( com.quavavio.tormelin.gui.basic.CannotEditItemException )
            {
                // The dialog is not built for an item that cannot be edited; the caller gets a
                // RuntimeException with a fixed message.
                throw new java.lang.RuntimeException(CANNOT_EDIT_EXCEPTION);
            }
            // Removes the base dialog's controls. createExtendedButtons adds OK and Cancel back
            // together with the new buttons.
            this.Controls.Clear();
            createExtendedButtons();
            // With a single item there is nothing to step through, so Previous and Next are
            // hidden.
            if ( list.size() == 1 )
            {
                if ( m_next != null )
                    m_next.Visible = false;
                if ( m_prev != null )
                    m_prev.Visible = false;
            }
            // If we are adding a new item
            if ( item.isNew() && !(item is com.tormelin.File ) )
            {
                m_isNewItem = true;
                if ( m_apply != null )
                    m_apply.Enabled = true;
                if ( m_reset != null )
                    m_reset.Enabled = true;
            }

            // The editor's component must be a Control. Its Name is spliced into the layout
            // constraints and tab order below, so it has to be set and differ from the button
            // names.
            Control theControl = (Control) m_editor.getComponent();
            addCenterControl( theControl );
            string controlName = theControl.Name;

            // Bottom row, right to left: Reset, Apply, Cancel, OK, each 6 px apart, then a 36 px
            // gap before Next and 6 px more to Previous. The editor fills from 6 px inside the
            // top, left and right edges down to 6 px above Cancel. Names here must equal the
            // controls' Name values.
            string constraints =
            "m_reset.right=form.right-6, " +
            "m_reset.bottom=form.bottom-6, " +

            "m_apply.right=m_reset.left-6, " +
            "m_apply.bottom=form.bottom-6, " +

            "cancelBtn.right=m_apply.left-6," +
            "cancelBtn.bottom=form.bottom-6," +
            "okBtn.right=cancelBtn.left-6," +
            "okBtn.bottom=form.bottom-6," +

            "m_next.right=okBtn.left-36, " +
            "m_next.bottom=form.bottom-6, " +

            "m_prev.right=m_next.left-6, " +
            "m_prev.bottom=form.bottom-6, " +

            ""+controlName+".top=form.top+6," +
            ""+controlName+".left=form.left+6," +
            ""+controlName+".right=form.right-6," +
            ""+controlName+".bottom=cancelBtn.top-6";
            setConstraints( constraints );
            TabOrder.setTabOrder("okBtn, cancelBtn, m_apply, m_reset, "+ controlName+", m_prev, m_next", this);
            enableButtons();
            setTitleForItem( item );

            this.Closing += new CancelEventHandler(this.closing);
            this.Icon = UIDefaults.getDefaultTormeLinIcon();
            // Enter triggers OK and Esc triggers Cancel.
            this.AcceptButton = (IButtonControl)okBtn;
            this.CancelButton = (IButtonControl)cancelBtn;
        }

        /**
         * @return 1 if read/unread, 0 if read, -1 if N/A
         */
        private int getReadStatus( ViewMember item )
        {
            // 1 when the item is unread and 0 when read. -1 for a non-Item, or a new, historical
            // or disembodied item, or a type without a ReadStatus property.
            if ( !(item is com.tormelin.Item ) )
                return -1;

            // Get ReadStatus for type Artifact
            com.tormelin.Item sdkItem = (com.tormelin.Item) item;

            // A ReadStatus property should exist in the property table for all types that are derived from Artifact
            if ( sdkItem == null
                || sdkItem.isNew()
                || sdkItem.isFromHistory()
                || sdkItem.isDisembodied() )
                return -1;

            if ( sdkItem.getType().getProperties().find("ReadStatus") == null )
                return -1;

            if ( sdkItem.isUnread() )
                return 1;
            else
                return 0;
        }

        /**
         * Save the inital read status of the item we are editing. We save this separately because
         * it is so weird and we need to handle it as a special case. It is read from the item
         * about to be shown, before the editor marks it read.
         */
        private void saveInitialReadStatus( ViewMember item )
        {
            m_initialReadStatus = getReadStatus( item );
        }

        /**
         * @return true if the item read status has changed since we loaded it, return false otherwise
         * If the item has not been loaded it returns false.
         */
        private bool readStatusChanged()
        {
            // Two -1 values compare equal, so an item without a read status never counts as
            // changed.
            return m_initialReadStatus != getReadStatus( m_editor.getItem() );
        }


        private bool isNewFileOrFolder( ViewMember item )
        {
            if ( item is com.tormelin.File && item.isNew() )
                return true;
            if ( item is com.tormelin.Folder && item.isNew() )
                return true;
            return false;
        }

        /**
         * @return the list of ViewMembers for this ItemEditorDialog
         */
        public virtual IViewMembers getItems()
        {
            return m_itemList;
        }

        /**
         * @return list index of the first item for this ItemEditorDialog
         */
        public virtual int getFirstItemIndex()
        {
            return m_firstItemIndex;
        }

        /**
         * @return list index of the current item for this ItemEditorDialog
         */
        public virtual int getCurrentItemIndex()
        {
            return m_currentItemIndex;
        }

        /// <summary>
        /// Buttons are placed at 0,0; setConstraints in initDialog positions them by these Name
        /// values. okBtn and cancelBtn are re-added here after initDialog cleared the form.
        /// </summary>
        private void createExtendedButtons()
        {
            this.SuspendLayout();
            m_next = new Button();
            ActionInfo actionInfo =
                Res.getActionInfo(ResIDs.ITEM_PROP_DIALOG_NEXT_BUTTON_ACTION);
            m_next.Name = EMPTY + "m_next";
            m_next.Location = new Point( 0, 0 );
            m_next.Size = new Size( 72, 24 );
            m_next.Text = actionInfo.getText();
            m_next.Click += new System.EventHandler(this.nextBtn_Click );

            m_prev = new Button();
            actionInfo = Res.getActionInfo(
                ResIDs.ITEM_PROP_DIALOG_PREVIOUS_BUTTON_ACTION );
            m_prev.Name = EMPTY + "m_prev";
            m_prev.Location = new Point( 0, 0 );
            m_prev.Size = new Size( 72, 24 );
            m_prev.Text = actionInfo.getText();
            m_prev.Click += new System.EventHandler(this.prevBtn_Click );

            m_apply = new Button();
            actionInfo = Res.getActionInfo( ResIDs.ITEM_PROP_DIALOG_APPLY_BUTTON_ACTION );
            m_apply.Name = EMPTY + "m_apply";
            m_apply.Location = new Point( 0, 0 );
            m_apply.Size = new Size( 72, 24 );
            m_apply.Text = actionInfo.getText();
            m_apply.Click += new System.EventHandler(this.applyBtn_Click );

            m_reset = new Button();
            actionInfo = Res.getActionInfo( ResIDs.ITEM_PROP_DIALOG_RESET_BUTTON_ACTION );
            m_reset.Name = EMPTY + "m_reset";
            m_reset.Location = new Point( 0, 0 );
            m_reset.Size = new Size( 72, 24 );
            m_reset.Text = actionInfo.getText();
            m_reset.Click += new System.EventHandler(this.resetBtn_Click );

            this.Controls.Add( m_prev );
            this.Controls.Add( m_next );
            this.Controls.Add( okBtn );
            this.Controls.Add( cancelBtn );
            this.Controls.Add( m_apply );
            this.Controls.Add( m_reset );
            this.ResumeLayout(false);
            // In read-only mode Apply and Reset start disabled; enableButtons recomputes them
            // afterwards.
            if ( m_editor.isReadOnly() )
            {
                m_apply.Enabled = false;
                m_reset.Enabled = false;
            }
        }

        private bool canUpdateItem( ViewMember item )
        {
            bool isUpdatable = true;
            // XOR with true negates: a new File or Folder gives true^true = false, and any other
            // item gives true.
            return isNewFileOrFolder(item)^isUpdatable;
        }

        /**
         * @return the current ViewMember we're displaying
         */
        private ViewMember getCurrentItem()
        {
            return (ViewMember) m_itemList.getAt( m_currentItemIndex );
        }

        /**
         * enables the buttons
         */
        public virtual void enableButtons()
        {
            bool isUpdatable;
            ViewMember item = getCurrentItem();
            // OK and Apply need an updatable item and a writable editor.
            isUpdatable = canUpdateItem( item ) && !m_editor.isReadOnly() ? true : false;
            cancelBtn.Enabled = true;
            // With 3 items, for example, Next is off at index 2 and Previous is off at index 0.
            m_next.Enabled = m_currentItemIndex < m_itemList.size() - 1
                ? true
                : false;
            m_prev.Enabled = m_currentItemIndex > 0 ? true : false;
            okBtn.Enabled = isUpdatable;
            m_apply.Enabled = isUpdatable;
            // Reset is disabled for new items whatever the read-only state.
            m_reset.Enabled = !item.isNew();
            setTitleForItem( item );
        }

        private string getItemText( ViewMember item )
        {
            return ItemViewUtils.getBasicTitleForItem(item);
        }

        /**
         * Set the text for the dialog title to the name of the object we are
         * revising.
         */
        private void setTitleForItem( ViewMember item )
        {
            // readOnly XOR true: the flag passed is true when the editor is writable.
            bool isUpdatable = true;
            if (m_editor != null)
                this.Text = ItemViewUtils.getCompleteTitleForItem(item, m_editor.isReadOnly() ^ isUpdatable);
            else
                this.Text = EMPTY;
        }
    }
}
