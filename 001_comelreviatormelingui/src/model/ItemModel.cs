namespace com.elrevia.tormelin.gui.model
{
    #region Using Directives
    using System;
    using com.elrevia.tormelin.gui.model.customlayout;
    using com.elrevia.tormelin.gui.model.action;
    using com.elrevia.tormelin.gui.util;
    using com.elrevia.tormelin.gui.view;
    using com.tormelin;
    using com.tormelin.exceptions;
    #endregion Using Directives
	
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ItemModelListener;")]
    public partial class ItemModel : ItemModelListener
    {
        #region Constants
        private const System.String EMPTY = "";
        #endregion Constants
        #region Fields
        private ElementInfo m_currentInfo = null;
        private WorkflowHandler m_workflowHandler = null;
        private com.tormelin.Type m_lastItemType;
        private com.tormelin.View m_lastItemView;
        private com.tormelin.Server m_lastItemServer;
        private com.tormelin.ViewMember m_item = null;
        private ObjectList m_listeners = new ObjectList();
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public bool m_isProcessing = false;
        private bool m_isReadOnly = false;
        /// <summary>
        /// True only when lockForEdit took the lock for the current item. It tells unlockAfterEdit
        /// whether it must release the lock.
        /// </summary>
        private bool m_acquiredLock = false;
        /// <summary>
        /// While true, updateItemFromBindings writes values into the item but returns before
        /// validating and saving.
        /// </summary>
        private bool m_dontUpdate = false;
        private ObjectList m_bindings = new ObjectList();
        /// <summary>
        /// Set only after a successful save. It lets the lock preference release a pre-existing
        /// lock when the model moves to another item.
        /// </summary>
        private bool m_currentItemChanged = false;
        
        /// <summary>
        /// Keep track if this is a bulkEdit ItemModel used
        /// to edit a group of items. If true, new items are
        /// not committed unless a binding changed them.
        /// </summary>
        private bool bulkEdit = false;
        #endregion Fields
        #region Constructors
        public ItemModel()
        {
        }

        public ItemModel(bool bulkEdit)
        {
            this.bulkEdit = bulkEdit;
        }
        #endregion Constructors
        #region Methods
		#region Cache Handling
        /// <summary>
        /// This static cache is shared by every ItemModel and holds a single item. Any model that
        /// caches layout info overwrites or clears it for all the others.
        /// </summary>
        private static System.String m_layedOutItemKey;
        private static java.util.Vector m_layedOutPropertyNames;
        /// <summary>
        /// Get the cached list of custom properties for the given item.
        /// </summary>
        /// <param name="item"> the itemview member </param>
        public static java.util.Vector getCustomLayedOutProperties(com.tormelin.ViewMember item)
        {
            System.String cachedKey = getCachedCustomLayedOutPropertiesKey(item);
            // Returns null when the cache belongs to a different item or has never been set.
            if (com.ms.vjsharp.lang.StringImpl.equals(cachedKey, (System.Object) m_layedOutItemKey))
                return m_layedOutPropertyNames;
            return null;
        }

        private static void  setCustomLayedOutProperties(com.tormelin.ViewMember item, java.util.Vector names)
        {
            m_layedOutItemKey = getCachedCustomLayedOutPropertiesKey(item);
            m_layedOutPropertyNames = names;
        }

        /// <summary>
        /// The key is the repository canonical ID followed by the item ID. For example, "abc" and
        /// 42 give "abc42". There is no separator, so the key relies on the canonical ID's format
        /// to stay unique.
        /// </summary>
        private static System.String getCachedCustomLayedOutPropertiesKey(com.tormelin.ViewMember item)
        {
            return new System.Text.StringBuilder().Append(item.getServer().getRepositoryID().getCanonicalFormat()).Append(item.getID()).ToString();
        }

        #endregion Cache Handling

        #region Public Methods
        /// <summary>
        /// Specify the item to be modelled; performs any processing required
        /// to change the model state to the appropriate settings.
        /// </summary>
        /// <param name="item">
        /// The ViewMember instance for the item to be modelled.
        /// </param>
        /// <returns> The Rendering Info Element for the Model's item's type. </returns>
        public virtual ElementInfo setItem(ViewMember item, ErrorHandler handle, java.lang.Boolean isReadOnly)
        {
            // The lock is released for the previous item, because m_item has not been replaced
            // yet. This order must be kept.
            unlockAfterEdit();
            m_item = item;
            if (m_item == null)
            {
                initItemModel();
                return null;
            }
            // An explicit read-only flag from the caller overrides the static editability check.
            if (isReadOnly != null)
                m_isReadOnly = isReadOnly.booleanValue();
            else
                m_isReadOnly = !ItemModel.isEditable(m_item);
            // The lock is attempted only after m_isReadOnly is known, because read-only models
            // never lock. The workflow item is set and the item marked read after this.
            lockForEdit(handle);
            initItemModel();
            setWorkflowItem();
            markAsRead();
            return m_currentInfo;
        }

        /// <summary>
        /// This method attempts to load the renderer info file from the cache.
        /// It will return true only if the renderer info could be found.
        /// </summary>
        /// <returns>
        /// Whether or not the renderer file could be retrieved from cache.
        /// </returns>
        public static bool isNewLayoutInfoAvailable(com.tormelin.Item item)
        {
            // Lookup failures are swallowed and reported as "not available".
            bool result = false;
            if (item != null)
            {
                ElementInfo retrieved = null;
                try
                {
                    retrieved = RendererUtils.findRendererInfo(item);
                }
                catch (System.Exception)
                {
                }
                if (retrieved != null)
                    result = true;
                else
                    result = false;
            }
            return result;
        }

        /// <summary>
        /// This method attempts to load the renderer info file from the cache.
        /// It will return true if 1) the file could be found, 2) the file could be found
        /// but there's a parsing error or 3) if the file is not accessible.
        /// </summary>
        /// <returns>
        /// Whether or not the renderer file could be retrieved from cache.
        /// </returns>
        public virtual bool isValidLayoutInfoAvailable(ViewMember item)
        {
            // The cache is cleared first, so a null item or a failed lookup leaves no stale layout
            // or custom property list.
            cacheLayoutInfo(null, null);
            bool res = false;
            if (item == null)
            {
                return false;
            }
            try
            {
                ElementInfo retrieved = RendererUtils.findRendererInfo(item);
                cacheLayoutInfo(retrieved, item);
                if (retrieved != null)
                    res = true;
                else
                    res = false;
            }
            catch (System.Exception)
            {
                // A lookup that throws still counts as available, as the summary describes, so the
                // caller goes on and meets the error itself.
                res = true;
            }
            return res;
        }

        private void cacheLayoutInfo(ElementInfo info, ViewMember item)
        {
            // Clearing the static key invalidates the custom property cache for every model, even
            // when no new list is stored below.
            m_layedOutItemKey = null;
            if (item == null)
            {
                m_lastItemType = null;
                m_lastItemView = null;
                m_lastItemServer = null;
            }
            else
            {
                m_lastItemType = item.getType();
                m_lastItemView = item.getView();
                m_lastItemServer = item.getServer();
                if (info != null)
                {
                    java.util.Vector customNames = new java.util.Vector();
                    // The names are read against the item's own type, so layout references to
                    // properties the type lacks are dropped.
                    readLayedOutProperties(info, item.getType(), customNames);
                    setCustomLayedOutProperties(item, customNames);
                }
            }
            m_currentInfo = info;
        }

        /// <summary>
        /// Depth-first walk over the layout tree. It collects each PROPERTY attribute that names a
        /// property of the type, in document order. Duplicates are kept.
        /// </summary>
        private void readLayedOutProperties(ElementInfo info, com.tormelin.Type type, java.util.Vector names)
        {
            System.Object attrObj = info.getAttribute(com.elrevia.tormelin.gui.model.customlayout.ElementInfo.ElementAttribute.PROPERTY);
            if (attrObj != null && attrObj is System.String)
            {
                PropertyCollection pc = type.getProperties();
                Property p = pc.find((System.String) attrObj);
                if (p != null)
                    names.add(attrObj);
            }
            ElementInfo[] children = info.getChildElements();
            if (children == null)
            {
                return ;
            }
            for (int i = 0; i < children.Length; i++)
            {
                readLayedOutProperties(children[i], type, names);
            }
        }

        /// <summary>
        /// Sets up the workflow handler for the current item and its layout info. The layout is
        /// looked up again only when the item's server, type or view differ from the cached one;
        /// otherwise the cached layout is kept and its property names are stored for this item.
        /// </summary>
        private void initItemModel()
        {
            if (m_item == null)
            {
                m_workflowHandler = null;
                cacheLayoutInfo(null, null);
                return ;
            }
            setupWorkflowHandler();
            if (isCachedLayoutInfoValid())
                cacheLayoutInfo(m_currentInfo, m_item);
            else
                isValidLayoutInfoAvailable(m_item);
        }

        private bool isCachedLayoutInfoValid()
        {
            // The cached layout is valid only for the same server address and port, the same type
            // name and the same view ID as the current item. The last-item fields are all set
            // together in cacheLayoutInfo, so a non-null server implies the others are set.
            if (m_item != null && m_lastItemServer != null && com.ms.vjsharp.lang.StringImpl.equals(m_lastItemServer.getAddress(), (System.Object) m_item.getServer().getAddress()) && m_lastItemServer.getPort() == m_item.getServer().getPort() && com.ms.vjsharp.lang.StringImpl.equals(m_lastItemType.getName(), (System.Object) m_item.getType().getName()) && m_lastItemView.getID() == m_item.getView().getID())
                return true;
            return false;
        }

        public virtual bool isFromSameServer(ViewMember item)
        {
            // If no layout was ever cached, or it was cleared, no item counts as being from the
            // same server.
            if (m_lastItemServer == null)
                return false;
            if (com.ms.vjsharp.lang.StringImpl.equals(m_lastItemServer.getAddress(), (System.Object) item.getServer().getAddress()) && m_lastItemServer.getPort() == item.getServer().getPort())
                return true;
            return false;
        }

        /// <summary>
        /// Setup the ItemModel with the appropriate WorkflowHandler. This Model
        /// instance will be registered as a listener with the workflow handler.
        /// </summary>
        private void setupWorkflowHandler()
        {
            // Concrete item classes are tested first. Requirements are recognised only by type,
            // because they have no class of their own here.
            if (m_item is File)
            {
                m_workflowHandler = new FileWorkflowHandler();
            }
            else if (m_item is Folder)
            {
                m_workflowHandler = new FolderWorkflowHandler();
            }
            else if (m_item is ChangeRequest)
            {
                m_workflowHandler = new CRWorkflowHandler();
            }
            else if (m_item is Task)
            {
                m_workflowHandler = new TaskWorkflowHandler();
            }
            else if (m_item is Topic)
            {
                m_workflowHandler = new TopicWorkflowHandler();
            }
            else if (SDKTypeUtils.isRequirement(m_item.getType()))
            {
                m_workflowHandler = new RequirementWorkflowHandler();
            }
            else
            {
                m_workflowHandler = null;
            }
            if (m_workflowHandler != null)
            {
                // Registering this model lets handler notifications reach the model's own
                // listeners through propertyChanged, limitValues and enableProperty.
                m_workflowHandler.addItemModelListener(this);
            }
        }

        /// <summary>
        /// Get the ViewMember (item) instance being modeled.
        /// </summary>
        /// <returns>
        /// The ViewMember instance for the item in the model, or null if no item
        /// is being modeled.
        /// </returns>
        public virtual ViewMember getItem()
        {
            return m_item;
        }

        public virtual ElementInfo getRenderingInfo()
        {
            return m_currentInfo;
        }

        /// <summary>
        /// Add an item model listener.
        /// </summary>
        /// <param name="listener">
        /// The ItemModelListener to add.
        /// </param>
        public virtual void addItemModelListener(ItemModelListener listener)
        {
            m_listeners.add(listener);
        }

        public virtual void removeItemModelListener(ItemModelListener listener)
        {
            m_listeners.remove(listener);
        }

        public virtual void removeAllItemModelListeners()
        {
            m_listeners.clear();
        }

        /// <summary>
        /// Add an item binding.
        /// </summary>
        /// <param name="binding">
        /// The ItemBinding to add.
        /// </param>
        public virtual void addItemBinding(ItemBinding binding)
        {
            m_bindings.add(binding);
        }

        public virtual void removeItemBinding(ItemBinding binding)
        {
            m_bindings.remove(binding);
        }

        public virtual void removeAllItemBindings()
        {
            m_bindings.clear();
        }

        public virtual void propertyChanged(Property prop, System.Object value)
        {
            // Listeners are notified in the order they were added.
            for (int i = 0; i < m_listeners.size(); i++)
            {
                ((ItemModelListener) m_listeners.get(i)).propertyChanged(prop, value);
            }
        }

        public virtual void limitValues(Property prop, System.Object[] values)
        {
            for (int i = 0; i < m_listeners.size(); i++)
            {
                ((ItemModelListener) m_listeners.get(i)).limitValues(prop, values);
            }
        }

        public virtual void enableProperty(Property prop, bool enable)
        {
            for (int i = 0; i < m_listeners.size(); i++)
            {
                ((ItemModelListener) m_listeners.get(i)).enableProperty(prop, enable);
            }
        }

        public virtual System.Object getPropertyValue(Property prop)
        {
            return m_item.getValue(prop);
        }

        public virtual System.Object getPropertyValue(System.String propName)
        {
            PropertyCollection pc = m_item.getType().getProperties();
            return m_item.getValue(pc.find(propName));
        }
		
        #endregion Public Methods

        #region Editing Methods
        /// <summary>
        /// With makeChanges true, writes each binding into the item, checks required fields and
        /// saves. With false, it only compares. Returns whether a save was made or is pending. The
        /// Comment binding is held back, so a comment is saved only together with some other
        /// change.
        /// </summary>
        private bool updateItemFromBindings(bool makeChanges)
        {
            bool isChanged = false;
            ItemBinding commentBinding = null;
            System.String toErrorOn = null;
            // the display name of a required property that is left unset
            System.String oldName = null;
            if (m_item is File)
            {
                oldName = ((File) m_item).getName();
            }
            for (int i = 0; i < m_bindings.size(); i++)
            {
                ItemBinding binder = (ItemBinding) m_bindings.get(i);
                // The Comment binding is set aside here and handled after all other bindings are
                // known.
                if (com.ms.vjsharp.lang.StringImpl.equals(binder.getPropertyName(), (System.Object) "Comment"))
                {
                    commentBinding = binder;
                    continue ;
                }
                bool changedBinding = false;
                if (makeChanges)
                {
                    // Do not process read-only properties.
                    Property propInfo = null;
                    if (!com.ms.vjsharp.lang.StringImpl.equals(com.ms.vjsharp.lang.StringImpl.trim(binder.getPropertyName()), (System.Object) ItemModel.EMPTY))
                        propInfo = m_item.getType().getProperties().find(binder.getPropertyName());
                    if (propInfo != null)
                    {
                        com.tormelin.Type tt = propInfo.getType();
                        // Properties that are not user-modifiable are skipped. The exceptions are
                        // the ID-list properties named here for tasks, requirements, topics and
                        // custom or restricted types, which this editor still writes.
                        if (propInfo.isUserModifiable() || (SDKTypeUtils.isTask(tt) && com.ms.vjsharp.lang.StringImpl.equals(propInfo.getName(), (System.Object) "StTaskResourceIDs")) || (SDKTypeUtils.isRequirement(tt) && com.ms.vjsharp.lang.StringImpl.equals(propInfo.getName(), (System.Object) "ResponsibleIDs")) || (SDKTypeUtils.isTopic(tt) && com.ms.vjsharp.lang.StringImpl.equals(propInfo.getName(), (System.Object) "RecipientIDs")) || (SDKTypeUtils.isCustomComponent(tt) || SDKTypeUtils.isRestrictedType(tt)) && com.ms.vjsharp.lang.StringImpl.equals(propInfo.getName(), (System.Object) "NotificationIDs")
                        )
                        {
                            changedBinding = binder.updateItem(m_item);
                        }
                    }
                    else
                    {
                        // A binding with a blank or unknown property name is always allowed to
                        // write into the item.
                        changedBinding = binder.updateItem(m_item);
                    }
                }
                else
                {
                    changedBinding = !binder.same(m_item);
                }
                // Once any binding reports a change, isChanged stays true.
                if (changedBinding)
                    isChanged = changedBinding;
                if (makeChanges && !com.ms.vjsharp.lang.StringImpl.equals(com.ms.vjsharp.lang.StringImpl.trim(binder.getPropertyName()), (System.Object) ItemModel.EMPTY))
                {
                    Property prop = m_item.getType().getProperties().find(binder.getPropertyName());
                    if (prop != null)
                    {
                        PropertyCollection pc = m_item.getType().getProperties();
                        System.Object value = m_item.getValue(pc.find(binder.getPropertyName()));
                        // Only the last required property found empty is reported, even when
                        // several are empty.
                        if (isRequired(prop) || prop.isRequired())
                            if (value == null || com.ms.vjsharp.lang.StringImpl.equals(com.ms.vjsharp.lang.StringImpl.trim(value.ToString()), (System.Object) ItemModel.EMPTY))
                                toErrorOn = prop.getDisplayName();
                    }
                }
            }
            // Used by doUpdateOfValuesIntoItem. The values are already in the item, and the caller
            // does the save.
            if (m_dontUpdate)
                return true;
            // Always commit new items even if
            // they have not changed.
            if (!bulkEdit && m_item.isNew())
            {
                // In bulk edit mode, a new item counts as changed only if a binding changed it.
                isChanged = true;
            }
            bool shouldCommit = false;
            if (makeChanges)
            {
                if (isChanged)
                {
                    if (commentBinding != null)
                        commentBinding.updateItem(m_item);
					
                }
                else if (commentBinding != null && !commentBinding.same(m_item))
                {
                    // A comment alone is not saved. The user is warned instead, and the unsaved
                    // comment stays in the binding.
                    throw new BasicClientException(Res.getString(ResIDs.ITEM_EDITOR_COMMENT_NOT_SAVED_WARNING_MSG));
                }
                if (isChanged)
                {
                    // The required-field check runs after the comment has been applied, so a
                    // failed save leaves the new values in the item's cache.
                    if (toErrorOn != null)
                        throw new BasicClientException(Res.formatKey(ResIDs.REQUIRED_PROPERTY_FORMAT, new object[] {toErrorOn}));
                    else if (m_item is File)
                    {
                        // The name from before the bindings ran is passed along so the file update
                        // can handle a rename.
                        FileUtils.doFileUpdate((File) m_item, oldName);
                    }
                    else
                    {
                        m_item.update();
                        // reset the cached folder icons since the Locked state may have changed
                        ItemPropertyIcons.folderStates.clear();
                    }
                    m_currentItemChanged = isChanged;
                    shouldCommit = true;
                }
                else if (toErrorOn != null)
                    throw new BasicClientException(Res.formatKey(ResIDs.REQUIRED_PROPERTY_FORMAT, new object[] {toErrorOn}));
            }
            else if (isChanged)
                shouldCommit = true;
            else if (commentBinding != null)
                if (!commentBinding.same(m_item))
                    shouldCommit = true;
                else
                    shouldCommit = false;
            else
                shouldCommit = false;
            return shouldCommit;
        }

        /// <summary>
        /// The Item property has been changed either by the user through interaction
        /// with some component's GUI, or by some extra-GUI notification that some
        /// component has changed. Process the change message by setting the new
        /// property's value, updating logging categories, etc.
        /// </summary>
        /// <param name="prop">
        /// The TormeLin Property whose value has changed.
        /// </param>
        /// <param name="value">
        /// The new value for the Property.
        /// </param>
        public virtual void setPropertyValue(Property prop, System.Object value)
        {
            if (m_isProcessing)
                return ;
            m_isProcessing = true;
            propertyChanged(prop, value);
            processPropertyChange(prop, value);
            m_isProcessing = false;
        }

        /*
        * This method is needed for those UI's that update their own changes to the model, so that the sids don't 
        * reprocess the changes.
        */
        public virtual bool doUpdateOfValuesIntoItem(ViewMember item, ErrorHandler handle)
        {
            // m_item is swapped only for this call and restored afterwards. Exceptions are caught
            // and reported, so the restore always runs.
            ViewMember oldViewMember = m_item;
            m_item = item;
            m_dontUpdate = true;
            bool result = false;
            try
            {
                result = updateItemFromBindings(true);
            }
            catch (System.Exception ex)
            {
                java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex);
                handle.handleError(null, null, t, m_item, null, 0, 0, 1);
            }
            finally
            {
                m_dontUpdate = false;
            }
            m_item = oldViewMember;
            return result;
        }

        /// <summary>
        /// Update the item model.
        /// </summary>
        /// <returns> false if updating the item failed or nothing was saved; true otherwise. </returns>
        public virtual bool updateItem(ErrorHandler handle)
        {
            if (m_item != null)
            {
                // Folders that are not from history may be saved even when isEditable is false.
                if (this.isEditable() || (m_item is Folder && !((VersionedObject) m_item).isFromHistory()))
                {
                    try
                    {
                        if (updateItemFromBindings(true))
                        {
                            // In an editable model, the item is refreshed from the server after a
                            // save or a failed save, so the editor shows the stored values.
                            if (shouldDiscard())
                                refresh();
                            return true;
                        }
                        return false;
                    }
                    catch (System.Exception e)
                    {
                        java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
                        handle.handleError(null, null, t, m_item, null, 0, 0, 1);
                        if (shouldDiscard())
                            refresh();
                        return false;
                    }
                }
                else
                    return true;
            }
            return true;
        }

        /// <summary>
        /// Discards the unsaved changes of the item when the model is editable. For a new
        /// item in a read-only model, the populated property values are kept across the discard.
        /// </summary>
        public virtual void resetItem()
        {
            if (m_item != null)
            {
                if (shouldDiscard())
                    discard();
                else if (m_item.isNew())
                {
                    // Every populated, non-calculated value of a new item is copied before the
                    // discard and applied again afterwards, so the entered values survive the
                    // reset.
                    com.elrevia.tormelin.gui.util.ObjectMap map = new com.elrevia.tormelin.gui.util.ObjectMap();
                    PropertyCollection allProps = m_item.getType().getProperties();
                    Property[] propsArray = (Property[]) allProps.toArray(new Property[allProps.size()]);
                    for (int i = 0; i < propsArray.Length; i++)
                    {
                        com.tormelin.Property p = propsArray[i];
                        if (!p.isClientCalculated() && !p.isServerCalculated())
                        {
                            com.tormelin.CacheService cache = m_item.getCache();
                            Property[] arr = new Property[1];
                            arr[0] = p;
                            if (cache.isPopulated(new PropertyCollection(arr)))
                                map.put(p, m_item.getValue(p));
                        }
                    }
                    discard();
                    com.elrevia.tormelin.gui.util.ObjectIterator keyIt = map.keys();
                    while (keyIt.hasNext())
                    {
                        Property prop = (Property) keyIt.next();
                        System.Object val = map.get(prop);
                        m_item.setValue(prop, val);
                    }
                    if (shouldDiscard())
                        refresh();
                }
            }
        }

        /// <summary>
        /// This method determines if the item has any dirty propeties.
        /// </summary>
        public virtual bool isItemDirty()
        {
            return updateItemFromBindings(false);
        }

        private static bool isRequirementDisabled(ViewMember item)
        {
            PropertyCollection pc = item.getType().getProperties();
            int disabledValue = item.getIntegerValue(pc.find("Disabled"));
            // Only the value 1 counts as disabled.
            return (disabledValue == 1) ? true : false;
        }

        private void discard()
        {
            m_item.getCache().discard();
        }

        private void refresh()
        {
            m_item.getCache().refresh();
        }

        /// <summary>
        /// Determine if the item in the model supports edit actions. Items that do
        /// not support this functionality include:
        /// 1)    Items in a read-only model
        /// 2)    New files and folders
        /// 3)    Disabled requirements
        /// 4)    Items in read-only Views
        /// 5)    Items locked by another user
        /// </summary>
        /// <returns>
        /// true if the item permits editing, false otherwise.
        /// </returns>
        public virtual bool isEditable()
        {
            if (m_item == null)
                return false;
            if (SDKTypeUtils.isRequirement(m_item.getType()) && isRequirementDisabled(m_item))
                return false;
            if (m_item is File || m_item is Folder)
                if (m_item.isNew())
                    return false;
            // The view's read-only status is checked on every call, not cached.
            bool changeIsReadOnly = SDKTypeUtils.isViewRO(m_item.getView());
            bool isLockedByAnotherUserb = ItemLockingModel.isLockedByAnotherUser(m_item);
            if (m_isReadOnly == false && changeIsReadOnly == false && isLockedByAnotherUserb == false)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Set whether the model treats its item as read-only.
        /// </summary>
        public virtual void setReadOnly(bool @readonly)
        {
            m_isReadOnly = @readonly;
        }

        /// <summary>
        /// Determine if the item is readonly. This method is not equivalent to
        /// !isEditable(): folders that are not from history are never read-only.
        /// </summary>
        /// <returns>
        /// true if the item is readonly, false otherwise.
        /// </returns>
        public virtual bool isReadOnly()
        {
            // Folders not from history are not read-only, even when isEditable is false.
            if (this.isEditable())
                return false;
            else if (m_item is Folder && !((VersionedObject) m_item).isFromHistory())
            {
                return false;
            }
            return true;
        }

        private bool shouldDiscard()
        {
            // Discards and refreshes happen only in editable models, never in read-only ones.
            return !m_isReadOnly;
        }

        private void markAsRead()
        {
            ItemModel.markAsRead(m_item);
        }

        /// <summary>
        /// The Item property has been changed either by the user through interaction
        /// with some component's GUI, or by some extra-GUI notification that some
        /// component has changed. Process the change message to determine what new
        /// properties are modified by this new value.
        /// </summary>
        /// <param name="prop">
        /// The TormeLin Property whose value has changed.
        /// </param>
        /// <param name="value">
        /// The new value for the Property.
        /// </param>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public virtual void processPropertyChange(Property prop, System.Object value)
        {
            if (m_workflowHandler != null)
            {
                m_workflowHandler.processPropertyChange(prop, value);
            }
        }

        /// <summary>
        /// Check if the property is required for this type.
        /// </summary>
        public virtual bool isRequired(Property prop)
        {
            if (m_workflowHandler != null)
            {
                // This writes to the console on every required-field check.
                System.Console.Out.WriteLine("property " + prop.getDisplayName() + " is " + (!m_workflowHandler.isRequired(prop)?"not":"") + " required");
                return m_workflowHandler.isRequired(prop);
            }
            return false;
        }
        public virtual void initializeProperties()
        {
            if (m_workflowHandler != null)
            {
                m_workflowHandler.initializeProperties();
            }
            if (this.isEditable() == false)
            {
                for (int i = 0; i < m_bindings.size(); i++)
                {
                    ItemBinding binding = (ItemBinding) m_bindings.get(i);
                    binding.enableUI(false);
                }
            }
        }

        private void setWorkflowItem()
        {
            if (m_workflowHandler != null)
            {
                m_workflowHandler.setItem(m_item);
            }
        }

        private void lockForEdit(ErrorHandler handle)
        {
            // Read-only models never take locks, so m_acquiredLock stays false for them.
            if (m_isReadOnly == false)
                m_acquiredLock = ItemLockingModel.lockForEdit(m_item, handle);
        }

        private void unlockAfterEdit()
        {
            if (m_isReadOnly == false)
                ItemLockingModel.unlockAfterEdit(m_item, m_acquiredLock, m_currentItemChanged);
            // Both flags are cleared even for read-only models, so state never carries over to the
            // next item.
            m_currentItemChanged = false;
            m_acquiredLock = false;
        }

        /// <summary>
        /// Mark the given item Viewed. If the item has a ReadStatus property and
        /// is currently unread, this method will mark the item as viewed by calling
        /// modifyReadStatus() to mark the item read. If the underlying view member
        /// does not support the Property, or the item is already viewed, this
        /// method silently does nothing.
        /// </summary>
        public static void markAsRead(ViewMember item)
        {
            // Disembodied, new and restricted-type items are never marked read.
            if (item == null || item.isDisembodied() || item.isNew())
                return ;
            if (SDKTypeUtils.isRestrictedType(item.getType()))
                return ;
            // mark items read if the property is supported and item is 'unread'
            if (item.getType().getProperties().find("ReadStatus") != null && item.isUnread())
                item.modifyReadStatus(true);
        }

        /// <summary>
        /// Determine if the item supports edit actions. Items that do
        /// not support this functionality include:
        /// 1)    Items being display from history
        /// 2)    New files and folders
        /// 3)    Items in read-only Views and read-only items
        /// 4)    Items locked by another user, disabled requirements,
        ///       deleted items and items of restricted types
        /// </summary>
        /// <param name="item">
        /// The item to determine it's editableness.
        /// </param>
        /// <returns>
        /// true if the item permits editing, false otherwise.
        /// </returns>
        public static bool isEditable(ViewMember item)
        {
            if (item == null)
                return false;
            // First check for version status
            if (item.isFromHistory())
                return false;
            // New items are editable unless they are files or folders. The later checks are not
            // applied to them.
            if (item.isNew())
                return item is File || item is Folder ? false : true;
            if (com.elrevia.tormelin.gui.model.action.ItemOperation.getIsViewRO(item.getView()))
                return false;
            if (item.isReadOnly())
                return false;
            if (ItemLockingModel.isLockedByAnotherUser(item))
                return false;
            if (SDKTypeUtils.isRequirement(item.getType()) && isRequirementDisabled(item))
                return false;
            if (item.isDeleted())
                return false;
            return !SDKTypeUtils.isRestrictedType(item.getType());
        }

        /// <summary>
        /// Convenience method to allow setting Properties of type
        /// IntegerArray while limiting the size of the underlying
        /// values.
        /// </summary>
        /// <param name="item"> the view member to set the property values
        /// on. </param>
        /// <param name="propName"> the name of the IntegerArray property. </param>
        /// <param name="value"> the new array of int values. </param>
        public static void setIntegerArrayValue(ViewMember item, System.String propName, int[] value)
        {
            // If any argument is null, nothing is set.
            if (item != null && propName != null && value != null)
            {
                PropertyCollection pc = item.getType().getProperties();
                item.setIntegerArrayValue(pc.find(propName), value);
                System.String countPropName = null;
                if (com.ms.vjsharp.lang.StringImpl.equals(propName, (System.Object) "StTaskResourceIDs"))
                    countPropName = "StTaskResourceCount";
                else if (com.ms.vjsharp.lang.StringImpl.equals(propName, (System.Object) "ResponsibleIDs"))
                    countPropName = "ResponsibleCount";
                else if (com.ms.vjsharp.lang.StringImpl.equals(propName, (System.Object) "RecipientIDs"))
                    countPropName = "RecipientCount";
                // The matching count property is kept equal to the array length. For example,
                // three resource IDs set StTaskResourceCount to 3. Other property names update no
                // count.
                if (countPropName != null)
                    item.setIntegerValue(pc.find(countPropName), value.Length);
            }
        }
		
        #endregion Editing Methods

		#region CastingHelpers

        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override System.String ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }

        #endregion CastingHelpers
        #endregion Methods
    } // end of class ItemModel
} // end of namespace com.elrevia.tormelin.gui.model
