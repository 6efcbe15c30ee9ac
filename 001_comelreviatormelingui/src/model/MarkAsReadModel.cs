using System;

namespace com.elrevia.tormelin.gui.model
{
    using Item = com.tormelin.Item;
    using ViewMember = com.tormelin.ViewMember;

    /// <summary>
    /// markReadModel is the model that defines markAsRead type control.
    /// It contians a reference to an ItemContainer to set and define
    /// the item to markAsRead that is drive by the idle event manager.
    /// </summary>
    /// <version>  	2.0
    /// </version>
    public partial class MarkAsReadModel : com.elrevia.tormelin.gui.util.IdleEventListener
    {
        /// <summary>  Value indicating how to do marking as read.</summary>
        public const int MARK_READ_MANUAL = 0;

        /// <summary>  Mark read when it is selected on the view.</summary>
        public const int MARK_READ_ON_SELECTION = 1;

        /// <summary>  Mark read when the select occured x amount of time ago.</summary>
        public const int MARK_READ_ON_INTERVAL = 2;

        private ItemContainer m_container = null;

        private com.tormelin.Type m_type = null;

        private Item m_itemToMarkRead = null;

        /// <summary>  Default constructor</summary>
        public MarkAsReadModel()
        {
            this.m_container = null;
            this.m_type = null;
            this.m_itemToMarkRead = null;
        }

        /// <summary> Called by the idle event manager when the event time has passed.  markAsRead the selected
        /// item.
        /// </summary>
        public virtual void  idleEvent()
        {
            this.markSelectedItemRead();
        }

        ///  <summary> Set the item container that we are working with.</summary>
        /// <param name="container">
        /// </param>
        public virtual void  setItemContainer(ItemContainer container)
        {
            this.m_container = container;
            // The item type is taken once here, when the container is set, and is cleared when the
            // container is cleared.
            this.m_type = (this.m_container == null) ? null : this.m_container.getItemType();
        }

        /// <summary>  Get the item container that we are working with.</summary>
        public virtual ItemContainer getItemContainer()
        {
            return this.m_container;
        }

        /// <summary>  In the event the settings are changed this needs to be called to update the idle event manager.</summary>
        public virtual void  updateMarkRead()
        {
            bool doInterval = false;
            // Any item waiting from an earlier selection is dropped first, so an older selection
            // is never marked read by a later idle event.
            this.m_itemToMarkRead = null;
            if (this.m_container != null)
            {
                int mode = getMarkReadOnSelection();
                if (mode != MARK_READ_MANUAL)
                {
                    IViewMembers sel = this.m_container.getSelectedItems();
                    // Only the first selected member counts; a multiple selection marks just that
                    // first one.
                    ViewMember vm = sel.getAt(0);
                    // Members that are not items, and items already read, leave nothing waiting,
                    // so the listener is removed below.
                    if (vm is Item)
                    {
                        Item item = (Item) vm;
                        if (item.isUnread())
                        {
                            if (mode == MARK_READ_ON_SELECTION)
                            {
                                markItemRead(item);
                            }
                            else if (mode == MARK_READ_ON_INTERVAL)
                            {
                                this.m_itemToMarkRead = item;
                                doInterval = true;
                            }
                        }
                    }
                }
            }
        
            if (doInterval)
            {
                // The listener is added only in interval mode with an unread item waiting; in
                // every other case it is removed, so a change of settings takes effect at once.
                com.elrevia.tormelin.gui.util.IdleEventManager.addListener(this, getMarkReadInterval(), true);
            }
            else
            {
                com.elrevia.tormelin.gui.util.IdleEventManager.removeListener(this);
            }
        }

        /// <summary>  The mark-as-read mode the personal options hold for the container's item type;
        /// manual when there is no type or the options cannot be read.</summary>
        private int getMarkReadOnSelection()
        {
            if (this.m_type == null)
                return MARK_READ_MANUAL;
            try
            {
                com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
                opts.reloadIfNeeded();
                if (ExtraPersonalOptions.getReadOnSelectChangeActivated(this.m_type.getName(), this.m_type.getServer(), opts, false))
                    return MARK_READ_ON_SELECTION;
                if (ExtraPersonalOptions.getSelectedItemTimerActivated(this.m_type.getName(), this.m_type.getServer(), opts, false))
                    return MARK_READ_ON_INTERVAL;
            }
            catch (System.Exception)
            {
            }
            return MARK_READ_MANUAL;
        }

        /// <summary>  The delay before a selected item is marked read, in milliseconds. The option
        /// holds seconds and defaults to 15.</summary>
        private int getMarkReadInterval()
        {
            int seconds = DEFAULT_MARK_READ_SECONDS;
            try
            {
                com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
                opts.reloadIfNeeded();
                seconds = ExtraPersonalOptions.getSelectedItemTimerInterval(this.m_type.getName(), this.m_type.getServer(), opts, DEFAULT_MARK_READ_SECONDS);
            }
            catch (System.Exception)
            {
            }
            return seconds * 1000;
        }

        private const int DEFAULT_MARK_READ_SECONDS = 15;

        /// <summary>  MarkAsRead the item that was remembered for the idle event.</summary>
        public virtual void  markSelectedItemRead()
        {
            markItemRead(this.m_itemToMarkRead);
        }

        /// <summary>  MarkAsRead a passed in item.</summary>
        public virtual void  markItemRead(Item item)
        {
            // New or disembodied items are skipped, and so are items whose type has no ReadStatus
            // property.
            if (item != null && !item.isNew() && !item.isDisembodied())
            {
                com.tormelin.Type type = item.getType();
                if (type.getProperties().find("ReadStatus") != null)
                {
                    item.modifyReadStatus(true);
                    // The container is refreshed only after the read status changes, so the view
                    // shows the item's new state.
                    this.m_container.refreshProperties(new ViewMemberList(item));
                }
            }
        }
    }
}
