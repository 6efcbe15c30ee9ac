/*
 * Keeps two user lists for a chooser: the users still available and the chosen users in caller-set
 * order. Each add or remove moves a user between the lists and re-sorts the available list with
 * L10N.sort. The sort key comes from the nested UserNameStringView, whose getText calls the
 * virtual getUserName, so a subclass can change it. initializeUsers replaces both lists.
 */
using System;

namespace com.elrevia.tormelin.gui.model
{
	
	public class UserListChooserModel
	{
		
		private System.Collections.ArrayList m_selectFromList;
		private System.Collections.ArrayList m_selectedList;

		
		public UserListChooserModel()
		{
			m_selectFromList = new System.Collections.ArrayList();
			m_selectedList = new System.Collections.ArrayList();
		}
		
		
		/// <summary>
		/// The suspended-account filter asks the first user's server whether the feature is
		/// supported, and it is skipped for an empty array. Selected users leave the available list
		/// and are appended in order, even when they are absent from all.
		/// </summary>
		public virtual void initializeUsers(com.tormelin.User[] all, com.tormelin.User[] selected)
		{
			if (all.Length > 0)
			{
				com.tormelin.Server server = all[0].getServer();
				
				{
					// filter out suspended accounts
					if (server.getSupportedFeatures().supportsReleaseSixteenZeroFeatures())
					{
						System.Collections.ArrayList temp_collection = new System.Collections.ArrayList();
						for (int i = 0; i < all.Length; i++)
						{
							if (!com.tormelin.User.Status.SUSPENDED.Equals(all[i].getAccountStatus()))
								temp_collection.Add(all[i]);
						}
						all = ((com.tormelin.User[]) temp_collection.ToArray(typeof(com.tormelin.User)));
					}
				}
			}
			m_selectFromList = new System.Collections.ArrayList();
			m_selectedList = new System.Collections.ArrayList();
			
			for (int i = 0; i < all.Length; i++)
				m_selectFromList.Add(all[i]);
			
			for (int i = 0; i < selected.Length; i++)
			{
				m_selectFromList.Remove(selected[i]);
				m_selectedList.Add(selected[i]);
			}
			sort();
		}
		
		
		public virtual com.tormelin.User[] getUnusedUsers()
		{
			com.tormelin.User[] unused = new com.tormelin.User[m_selectFromList.Count];
			m_selectFromList.CopyTo(unused, 0);
			return unused;
		}
		
		
		public virtual com.tormelin.User[] getSelectedUsers()
		{
			com.tormelin.User[] sel = new com.tormelin.User[m_selectedList.Count];
			m_selectedList.CopyTo(sel, 0);
			return sel;
		}

		public virtual void  addSelectedUser(com.tormelin.User user)
		{
			addSelectedUser(user, m_selectedList.Count);
		}
		/// <summary>
		/// Only an available, not yet selected user is moved. The index is clamped to 0..Count, so
		/// -1 inserts first and 99 appends.
		/// </summary>
		public virtual void  addSelectedUser(com.tormelin.User user, int index)
		{
			if (m_selectFromList.Contains(user) && !m_selectedList.Contains(user))
			{
				if (index < 0)
					index = 0;
				if (index > m_selectedList.Count)
					index = m_selectedList.Count;
				m_selectedList.Insert(index, user);
				m_selectFromList.Remove(user);
				sort();
			}
		}

		/// <summary>
		/// An unknown user gives index -1, which removeSelectedUserAt ignores.
		/// </summary>
		public virtual void  removeSelectedUser(com.tormelin.User user)
		{
			removeSelectedUserAt(m_selectedList.IndexOf(user));
		}
		
		
		/// <summary>
		/// Out-of-range indexes do nothing. A removed user goes back to the available list, which
		/// is re-sorted.
		/// </summary>
		public virtual void  removeSelectedUserAt(int index)
		{
			if (index >= 0 && index < m_selectedList.Count)
			{
				com.tormelin.User removed = (com.tormelin.User) m_selectedList[index];
				m_selectedList.RemoveAt(index);
				if (!m_selectFromList.Contains(removed))
					m_selectFromList.Add(removed);
				sort();
			}
		}

		/// <summary>
		/// The index is clamped, then lowered by one when moving later, because removing the old
		/// entry shifts later ones. With A, B, C, moving A to 3 yields B, C, A. Unselected users
		/// are ignored.
		/// </summary>
		public virtual void  moveSelectedProperty(com.tormelin.User user, int index)
		{
			if (index < 0)
				index = 0;
			if (index > m_selectedList.Count)
				index = m_selectedList.Count;
			int oldIndex = m_selectedList.IndexOf(user);
			if (oldIndex >= 0)
			{
				if (index > oldIndex)
					--index;
				m_selectedList.RemoveAt(oldIndex);
				m_selectedList.Insert(index, user);
			}
		}
		
		
		public virtual System.String getUserName(com.tormelin.User user)
		{
			return user.getName();
		}
		
		
		/// <summary>
		/// Rebuilds m_selectFromList as a new list in the order given by L10N.sort.
		/// </summary>
		private void  sort()
		{
			com.tormelin.User[] managers = new com.tormelin.User[m_selectFromList.Count];
			m_selectFromList.CopyTo(managers, 0);
			L10N.sort(managers, new UserNameStringView(this));
			m_selectFromList = new System.Collections.ArrayList();
			for (int i = 0; i < managers.Length; i++)
				m_selectFromList.Add(managers[i]);
		}
		
		public class UserNameStringView:StringView
		{
			public UserNameStringView(UserListChooserModel enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			private void  InitBlock(UserListChooserModel enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private UserListChooserModel enclosingInstance;
			public UserListChooserModel Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
			public virtual System.String getText(System.Object o)
			{
				return Enclosing_Instance.getUserName((com.tormelin.User) o);
			}
		}
	}
}
