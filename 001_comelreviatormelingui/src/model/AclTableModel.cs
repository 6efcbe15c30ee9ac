using System;
using java.util;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui.model
{

/// <summary>
/// A table model for ACL's
/// </summary>
public class AclTableModel : ITableModel
{
	private const String EMPTY = "";

	public AclTableModel()
	{
		m_list = null;
		m_columns = null;
		m_server = null;
		m_listeners = new Vector();

		createColumns();
	}

	/// <summary>
	/// Get the acl
	/// </summary>
	public virtual com.tormelin.ACE[] getAcl()
	{
		return m_list;
	}

	/// <summary>
	/// Set the acl for the model.
	/// </summary>
	public virtual void setAcl(com.tormelin.ACE[] acl)
	{
		m_list = acl;
	}

	/// <summary>
	/// Change the server.
	/// </summary>
	public virtual void setServer(com.tormelin.Server server)
	{
		m_server = server;
	}

	/// <summary>
	/// Get the server.
	/// </summary>
	public virtual com.tormelin.Server getServer()
	{
		return m_server;
	}

	/**
	 * Adds a model list for listeners.
	 */
	public virtual void addAclModelListener(AclModelListener l)
	{
		// Duplicates are allowed here, unlike in AclEntrySource, and a listener added twice is
		// notified twice.
		m_listeners.addElement(l);
	}

	public virtual void removeAclModelListener(AclModelListener l)
	{
		m_listeners.removeElement(l);
	}

	/**
	 * Event that the acl model has changed.
	 */
	public virtual void fireAclModelChanged()
	{
		for (int i = 0; i < m_listeners.size(); i++)
		{
			AclModelListener l = (AclModelListener)m_listeners.elementAt(i);
			// Listeners get the current array, not a copy of it.
			l.aclModelChanged(m_list);
		}
	}

	/**
	 * Insert an array before the location specified.
	 */
	public virtual void insertAcl(com.tormelin.ACE entry, int to)
	{
		Vector tempList = new Vector();

		for (int i = 0; i < m_list.Length; i++)
			tempList.addElement(m_list[i]);

		// Insert at the specified index
		tempList.insertElementAt(entry, to);

		m_list = new com.tormelin.ACE[tempList.size()];
			tempList.copyInto(m_list);

		fireAclModelChanged();
	}

	/**
	 * Remove an element from the array.
	 */
	public virtual void removeAcl(int index)
	{
		Vector tempList = new Vector();

		for (int i = 0; i < m_list.Length; i++)
			tempList.addElement(m_list[i]);

		// Remove at the specified index
		tempList.removeElementAt(index);

		m_list = new com.tormelin.ACE[tempList.size()];
			tempList.copyInto(m_list);

		fireAclModelChanged();
	}

	/**
	 * Move the entry requested up.
	 */
	public virtual bool moveUp(int index)
	{
		// Row 0 cannot move up, so false means nothing changed and no event was sent.
		if (index <= 0 || index >= m_list.Length)
			return false;

		com.tormelin.ACE tempEntry = m_list[index];
		m_list[index] = m_list[index-1];
		m_list[index-1] = tempEntry;

		fireAclModelChanged();

		return true;
	}

	/**
	 * Move the entry requested down.
	 */
	public virtual bool moveDown(int index)
	{
		// The last row cannot move down; for example, with 3 rows only index 0 or 1 returns true.
		if (index < 0 || index+1 >= m_list.Length)
			return false;

		com.tormelin.ACE tempEntry = m_list[index];
		m_list[index] = m_list[index+1];
		m_list[index+1] = tempEntry;

		fireAclModelChanged();

		return true;
	}

  	/**
   	 * Add a new entry to the list.
	 */
	public virtual void addACE(com.tormelin.ACE entry)
	{
		int asize = m_list.Length;
		com.tormelin.ACE[] newlist = new com.tormelin.ACE[asize+1];

		java.lang.System.arraycopy(m_list, 0, newlist, 0, asize);

		// Add entry at the end
		newlist[asize] = entry;

		m_list = newlist;

		fireAclModelChanged();
	}

  	/**
   	 * Remvoe the specified entry.
	 */
	public virtual void removeACE(int index)
	{
		int asize = m_list.Length;
		com.tormelin.ACE[] newlist = new com.tormelin.ACE[asize-1];

		// Copy everything but the removed element.
		for (int i = 0; i < asize; i++)
		{
			// Element index is skipped and later elements shift down by one, so removing index 1
			// from [a,b,c] gives [a,c].
			if (i < index)
				newlist[i] = m_list[i];
			else if (i > index) 
				newlist[i-1] = m_list[i];
		}
			
		m_list = newlist;

		fireAclModelChanged();
	}

  	/**
   	 * Return the entry specified.
   	 */
	public virtual com.tormelin.ACE getEntry(int index)
	{
		if (index < 0 || index >= m_list.Length)
			return null;
		
		return m_list[index];
	}

  	/**
   	 * Get an index for the given entry.
	 */
	public virtual int getEntryLocation(com.tormelin.ACE entry)
	{
		// Matching uses Equals, so the first equal entry wins, not only the same reference.
		for (int i = 0; i < m_list.Length; i++)
			if (entry.Equals(m_list[i]))
				return i;

		return -1;
	}

	/*
	 * All ITableModel interface methods
	 */

	/**
	 * Return the number of rows in the array.
	 */
	public virtual int getRowCount()
	{
		// Only the row count allows a null list; the other row methods need the list to be set.
		if (m_list == null)
			return 0;

		return m_list.Length;
	}

	/**
	 * Get the number of columns configured.
	 */
	public virtual int getColumnCount()
	{
		return m_columns.Length;
	}

	/**
	 * Return the table column at a particular index.
	 */
	public virtual ITableColumn getTableColumn(int col)
	{
		return m_columns[col];
	}

	/**
	 * Return the object that represents the row reference.
	 */
	public virtual Object getRowObject(int row)
	{
		if (row >= 0 && row < m_list.Length)
			return m_list[row];

		return null;
	}

	/**
	 * Creates the column list.
	 */
	private void createColumns()
	{
		// The column order here sets the table's column order: access first, then name.
		m_columns = new ITableColumn[2];

		m_columns[0] = new AccessColumn(this);
		m_columns[1] = new NameColumn(this);
	}
	
	/**
	 * Helper method to create a user name string from the integer id.
	 */
	private String getUserName(int id)
	{
		// Although this is optional, it is not illegal for an ACL entry to have no principal ID
		if (id == -1)
			return EMPTY;

		if (m_server == null)
			return EMPTY;

		com.tormelin.User u = null;
		com.tormelin.User[] users = m_server.getUsers();
		
		for (int i = 0; i < users.Length; i++)
		{
			if (users[i].getID() == id)
			{
				u = users[i];
				break;
			}
		}

		if (u == null)
		{
			m_server.refreshUsers();
			users = m_server.getUsers();

			for (int i = 0; i < users.Length; i++)
			{
				if (users[i].getID() == id)
				{
					u = users[i];
					break;
				}
			}
		}

		// An ID still not found after the refresh is shown in hex through the unknown-ID message.
		if (u == null)
			return Res.formatKey(ResIDs.ACLMODEL_UNKNOWN_ID, new Object[] { java.lang.Integer.toHexString(id) });

		// Deleted users still show their name, marked as deleted, so existing entries stay
		// readable.
		if (u.isDeleted())
			return Res.formatKey(ResIDs.ACCESS_RIGHTS_DELETED, new Object[] { u.getName() } );

		return u.getName();
	}

	/**
	 * Helper method to create a group name from an integer id.
	 */
	private String getGroupName(int id)
	{
		// Although this is optional, it is not illegal for an ACL entry to have no principal ID
		if (id == -1)
			return EMPTY;

		if (m_server == null)
			return EMPTY;

		com.tormelin.Group group = null;
		com.tormelin.Group[] groups = m_server.getGroups();
		
		for (int i = 0; i < groups.Length; i++)
		{
			if (groups[i].getID() == id)
			{
				group = groups[i];
				break;
			}
		}

		if (group == null)
		{
			m_server.refreshGroups();
			groups = m_server.getGroups();

			for (int i = 0; i < groups.Length; i++)
			{
				if (groups[i].getID() == id)
				{
					group = groups[i];
					break;
				}
			}
		}

		if (group == null)
			return Res.formatKey(ResIDs.ACLMODEL_UNKNOWN_ID, new Object[] { java.lang.Integer.toHexString(id) });

		if (group.isDeleted())
			return Res.formatKey(ResIDs.ACCESS_RIGHTS_DELETED, new Object[] { group.getName() } );

		return group.getName();
	}

	private com.tormelin.ACE[]	m_list;
	private ITableColumn[]		m_columns;
	private com.tormelin.Server	m_server;
	private Vector				m_listeners;

	/**
	 * Access column for ACL model, showing whether an entry grants or denies.
	 */
	public class AccessColumn : ITableColumn
	{
		public virtual String getDisplayValue(Object rowObject)
		{
			if (rowObject == null || !(rowObject is com.tormelin.ACE))
				return EMPTY;

			if (((com.tormelin.ACE)rowObject).isGranted())
				return Res.getString(ResIDs.ACL_GRANTED_VALUE);

			return Res.getString(ResIDs.ACL_DENIED_VALUE);
		}

		public virtual String getColumnDisplayName()
		{
			return Res.getString(ResIDs.ACL_ACCESS_COLUMN_NAME);
		}

		public virtual HAlign getHorizontalAlignment()
		{
			return HAlign.LEADING;
		}

		public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(Object rowObject)
		{
			return null;
		}

		public virtual bool isBold(Object rowObject)
		{
			return false;
		}

		public AccessColumn(AclTableModel model)
		{
			this.m_model = model;
		}

		private AclTableModel m_model;
	}// AccessColumn

	/**
	 * Name column for ACL model.
	 */
	public class NameColumn : ITableColumn
	{
		public virtual String getDisplayValue(Object rowObject)
		{
			if (rowObject == null || !(rowObject is com.tormelin.ACE))
				return EMPTY;

			com.tormelin.ACE entry = (com.tormelin.ACE)rowObject;

			// Group entries are wrapped in the group name format so they can be told apart from
			// users with the same name.
			if (entry.isGroup())
				return Res.formatKey(ResIDs.GROUP_NAME_FORMAT, new Object[] { this.m_model.getGroupName(entry.getPrincipal().getID()) });
      
			return this.m_model.getUserName(entry.getPrincipal().getID());
		}

		public virtual String getColumnDisplayName()
		{
			return Res.getString(ResIDs.ACL_NAME_COLUMN_NAME);
		}

		public virtual HAlign getHorizontalAlignment()
		{
			return HAlign.LEADING;
		}

		public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(Object rowObject)
		{
			return null;
		}

		public virtual bool isBold(Object rowObject)
		{
			return false;
		}

		public NameColumn(AclTableModel model)
		{
			this.m_model = model;
		}

		private AclTableModel m_model;
	}// NameColumn

}// AclTableModel

}
