namespace com.elrevia.tormelin.gui.model
{
    #region Using Directives
    using System;
    using com.elrevia.tormelin.gui.util;
    using com.elrevia.tormelin.gui.model.action;
    using com.tormelin;
    using com.tormelin.exceptions;
    #endregion Using Directives
	
    /// <summary>
    /// Takes and releases exclusive locks on items around editing, following the
    /// personal lock options. New items and files are never locked here.
    /// </summary>
	
    public class ItemLockingModel
    {
        #region Private Data
        private const System.String SDK_FALSE = "0";
        #endregion Private Data
		
        #region Constructors
        /// <summary>
        /// Only static members are used, so no instance is ever created.
        /// </summary>
        private ItemLockingModel()
        {
        }
        #endregion Constructors
		
        #region Methods
        /// <summary>
        /// Returns true only when this call took a new exclusive lock. It returns false for a null,
        /// new or file item, when the options cannot be loaded, when the lock-on-edit preference is
        /// off, when another user holds the lock, when the user already holds it, or when the
        /// server refuses it. Pass the result to unlockAfterEdit so that only locks taken here are
        /// released.
        /// </summary>
        public static bool lockForEdit(ViewMember item, ErrorHandler handler)
        {
            if (item == null) 
            {
                return false;
            }
			
            // locking is skipped for new items and for files
            if (item.isNew() || item is File) 
                return false;
            
            TormeLinClientOptions opt = null;
            // If the client options cannot be loaded or reloaded, editing continues without a lock
            // instead of failing.
            try
            {
                opt = TormeLinClientOptions.getDefault();
                opt.reloadIfNeeded();
            }
            catch (System.Exception)
            {
                return false;
            }

            com.tormelin.Type it = item.getType();
            System.String typeName = it.getName();
			
            bool locked = false;
            // The last argument is the default used when no preference is stored for this item
            // type, so locking is off unless the user enabled it.
            if  (ExtraPersonalOptions.getLockItemOnEdit(typeName, item.getServer(), opt, false))
            {
                bool anotherLocked = isLockedByAnotherUser(item);
                if (anotherLocked) 
                {
                    // Editing is not blocked here. The user gets a message and the caller gets
                    // false, so no lock is recorded.
                    handler.handleMessage(null, Res.getString(ResIDs.ITEM_EXCLUSIVE_LOCK_ERROR_MSG), null, 0, 0, 1);
                    return false;
                }                
				// A lock the user already holds is left alone, and false is returned. Otherwise
				// unlockAfterEdit would release a lock that existed before editing began.
				if (!isMyLock(item))
				{
					try
					{
						item.putLock(ViewMember.LockType.EXCLUSIVE, false);
						locked = true;
					}
					catch (ServerException)
					{
						// A refused lock is treated as not acquired, so the caller will not try to
						// release it later.
						locked = false;
					}
					return locked;
				}
			}
			return false;
		}
		
		
        /// <summary>
        /// A lock taken by lockForEdit is always released. A lock the user held before editing is
        /// released only when the item changed and the clear-lock-after-edit preference is set for
        /// its type. New items and files are skipped, which matches lockForEdit.
        /// </summary>
        public static void unlockAfterEdit(ViewMember item, bool acquiredLock, bool itemChanged)
        {
            if (item == null)
            {
                return ;
            }
            if (item.isNew() || item is File)
                return ;
            // The lock taken for this edit is released whatever the preferences say.
            if (acquiredLock)
            {
                item.unlock();
                return ;
            }
            if (itemChanged)
            {
                TormeLinClientOptions opt = null;
                try
                {
                    opt = TormeLinClientOptions.getDefault();
                    opt.reloadIfNeeded();
                }
                catch (System.Exception)
                {
                    // If the options cannot be loaded, any existing lock is kept.
                    return ;
                }
                com.tormelin.Type it = item.getType();
                System.String typeName = it.getName();
                bool unlock = ExtraPersonalOptions.getClearItemLockAfterEdit(typeName, item.getServer(), opt, false);
                // Checking isMyLock first means this never tries to release a lock held by another
                // user.
                if (unlock && isMyLock(item))
                {
                    item.unlock();
                }
            }
        }
		
        /// <summary>
        /// Compares against the user logged in to the item's own server. With several servers
        /// connected, the same person can count as a different user.
        /// </summary>
        private static bool isLoggedUser(User user, ViewMember item)
        {
            return user.Equals(item.getServer().getLoggedInUser());
        }
		
        /// <summary>
        /// Method to determine if the view member is locked by current logged in user
        /// </summary>
        /// <param name="item">
        /// The ViewMember to be determined.
        /// </param>
        /// <returns>
        /// true if item locked by logged in user, false otherwise.
        /// </returns>
        public static bool isMyLock(ViewMember item)
        {
            User lockedBy = getLockedBy(item);
            return (!(lockedBy == null) && isLoggedUser(lockedBy, item));
        }
		
        /// <summary>
        /// Method to determine if the view member is locked by another user.
        /// </summary>
        /// <param name="item">
        /// The ViewMember to be determined.
        /// </param>
        /// <returns>
        /// true if item locked by another user (not current logged in user), false otherwise.
        /// </returns>
        public static bool isLockedByAnotherUser(ViewMember item)
        {
            User lockedBy = getLockedBy(item);
            return (!(lockedBy == null) && (!isLoggedUser(lockedBy, item)));
        }
		
        /// <summary>
        /// Returns null both for a null item and for an unlocked item.
        /// </summary>
        public static User getLockedBy(ViewMember item)
        {
            if (item != null)
            {
                return item.getLocker();
            }
            return null;
        }
		#endregion Methods

		#region CastingHelpers

        /// <summary>
        /// Cloning goes through the J# runtime object helpers so that Java clone semantics apply to
        /// this class.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        /// <summary>
        /// The string form comes from the J# runtime's java.lang.Object implementation, not from
        /// .NET.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override System.String ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }

		#endregion CastingHelpers

    } // end of class ItemLockingModel
} // end of namespace com.elrevia.tormelin.gui.model
