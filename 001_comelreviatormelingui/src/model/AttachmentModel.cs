/*
 * Holds an editable list of a view member's attachments and records pending additions, removals
 * and content changes until updateAttachments writes them back. setItem loads the member's
 * attachments into m_data. addNewAttachment, removeAttachment and updateAttachment change m_data
 * together with the m_new, m_remove and m_modified lists. updateAttachments then rebuilds the
 * member's attachment array from its current attachments plus those lists, while static helpers
 * read the nested Attachment entries from plain Object references.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.tormelin;
using java.util;
namespace com.elrevia.tormelin.gui.model
{
	public class AttachmentModel
	{
		private const System.String TEMP_FILE_SUFFIX = "tmp";
		private com.tormelin.ViewMember m_item;
		/// <summary>
		/// Next temporary ID for attachments created with ID -1. It starts at -2 and counts down,
		/// and clearAll does not reset it.
		/// </summary>
		private int m_nextNewAttachmentID;
		private java.util.Vector m_new;
		private java.util.Vector m_remove;
		private java.util.Vector m_modified;
		/// <summary>
		/// Attachments as currently shown, including pending new ones and excluding removed ones.
		/// </summary>
		private java.util.Vector m_data;

		public AttachmentModel()
		{
			m_item = null;
			m_nextNewAttachmentID =  - 2;
			m_new = new java.util.Vector();
			m_remove = new java.util.Vector();
			m_modified = new java.util.Vector();
			m_data = new java.util.Vector();
		}
		
		public virtual void  setItem(com.tormelin.ViewMember item)
		{
			// Loading a member discards any pending changes for the previous one.
			clearAll();
			m_item = item;
			com.tormelin.Content[] atts = item.getAttachments();
			for (int i = 0; i < atts.Length; i++)
				addAttachment(atts[i].getName(), atts[i].getID(), atts[i]);
		}
		
		/// <summary>
		/// Swaps the member without clearing pending changes, so a later updateAttachments writes
		/// them to this member.
		/// </summary>
		public virtual void  setInternalItem(com.tormelin.ViewMember item)
		{
			m_item = item;
		}
		
		private void  addAttachment(System.String name, int id, com.tormelin.Content content)
		{
			m_data.addElement(new AttachmentModel.Attachment(this, name, id, content));
		}
		
		public virtual void  addNewAttachment(System.String name, int id, com.tormelin.Content content)
		{
			AttachmentModel.Attachment a = new AttachmentModel.Attachment(this, name, id, content);
			m_new.addElement(a);
			m_data.addElement(a);
		}
		
		/// <summary>
		/// Vector removals match through Attachment.Equals on name and ID. The object stays in
		/// m_remove even if it was new, and updateAttachments skips its negative ID.
		/// </summary>
		public virtual void  removeAttachment(System.Object remove)
		{
			m_remove.addElement(remove);
			m_data.removeElement(remove);
			m_modified.removeElement(remove);
			m_new.removeElement(remove);
		}
		
		/// <summary>
		/// Non-Attachment arguments are ignored. Only attachments with a non-negative ID go into
		/// m_modified, once each; a new attachment already carries its updated content in m_new.
		/// </summary>
		public virtual void  updateAttachment(System.Object update, com.tormelin.Content content)
		{
			if (update is AttachmentModel.Attachment)
			{
				int index = m_data.indexOf(update);
				if (index == - 1)
					throw new java.lang.RuntimeException("Unable to locate attachment to update");
				((AttachmentModel.Attachment) m_data.elementAt(index)).update(content);
				if (((AttachmentModel.Attachment) update).getID() >= 0 && !m_modified.contains(update))
					m_modified.addElement(update);
			}
		}
		
		public virtual java.util.Vector getAttachmentData()
		{
			// Returns the model's own vector, so changes made by the caller alter the model's
			// list.
			return m_data;
		}
		
		public virtual System.Object[] getAttachmentArray()
		{
			System.Object[] rval = new System.Object[m_data.size()];
			m_data.copyInto(rval);
			return rval;
		}
		
		public static System.String getAttachmentName(System.Object att)
		{
			if (att is AttachmentModel.Attachment)
				return ((AttachmentModel.Attachment) att).getName();
			else
				return null;
		}
		
		public static int getAttachmentID(System.Object att)
		{
			if (att is AttachmentModel.Attachment)
				return ((AttachmentModel.Attachment) att).getID();
			else
				return - 1;
		}
		
		public static com.tormelin.Content getContent(System.Object att)
		{
			if (att is AttachmentModel.Attachment)
				return ((AttachmentModel.Attachment) att).getContent();
			else
				return null;
		}

		public virtual com.tormelin.Content getAttachmentByID(int id)
		{
			for (int i = 0; i < m_data.size(); i++)
			{
				AttachmentModel.Attachment a = (AttachmentModel.Attachment) m_data.elementAt(i);
				if (a.getID() == id)
					return a.getContent();
			}
			return null;
		}
		
		public static com.tormelin.Content getAttachmentByID(com.tormelin.ViewMember item, int attachmentID)
		{
			com.tormelin.Content[] atts = item.getAttachments();
			for (int i = 0; i < atts.Length; i++)
			{
				if (atts[i].getID() == attachmentID)
					return atts[i];
			}
			return null;
		}
		
		
		public virtual void  clearAll()
		{
			m_data.removeAllElements();
			m_new.removeAllElements();
			m_remove.removeAllElements();
			m_modified.removeAllElements();
		}
		
		private AttachmentModel.Attachment getModifiedAttachment(int id)
		{
			for (int i = 0; i < m_modified.size(); i++)
			{
				AttachmentModel.Attachment att = (AttachmentModel.Attachment) m_modified.elementAt(i);
				if (att.getID() == id)
					return att;
			}
			return null;
		}
		
		/// <summary>
		/// Returns whether any change is pending; with doChange false, nothing is written. For
		/// example, current IDs [3, 4] with 4 modified, 3 removed and one new entry with ID -2
		/// produce IDs [4, -2], using the modified content for 4.
		/// </summary>
		public virtual bool updateAttachments(bool doChange)
		{
			if (m_new.size() == 0 && m_remove.size() == 0 && m_modified.size() == 0)
				return false;
			if (doChange)
			{
				// ids and conts stay parallel, so a removal by ID drops the matching content at
				// the same index.
				System.Collections.ArrayList ids = new System.Collections.ArrayList(5);
				System.Collections.ArrayList conts = new System.Collections.ArrayList(5);
				com.tormelin.Content[] current = m_item.getAttachments();
				for (int i = 0; i < current.Length; i++)
				{
					com.tormelin.Content c = current[i];
					int id = c.getID();
					AttachmentModel.Attachment modified = getModifiedAttachment(id);
					if (modified != null)
						c = modified.getContent();
					ids.Add((System.Int32) id);
					conts.Add(c);
				}
				for (int i = 0; i < m_remove.size(); i++)
				{
					AttachmentModel.Attachment rem = (AttachmentModel.Attachment) m_remove.elementAt(i);
					System.Int32 rid = rem.getID();
					if (rem.getID() < 0)
						continue;
					int index = ids.IndexOf(rid);
					if (index >= 0)
					{
						ids.RemoveAt(index);
						conts.RemoveAt(index);
					}
				}
				for (int i = 0; i < m_new.size(); i++)
				{
					AttachmentModel.Attachment att = (AttachmentModel.Attachment) m_new.elementAt(i);
					ids.Add((System.Int32) att.getID());
					conts.Add(att.getContent());
				}
				com.tormelin.Content[] atts = new com.tormelin.Content[conts.Count];
				conts.CopyTo(atts);
				m_item.setAttachments(atts);
			}
			return true;
		}
		
		public static void  copyAttachments(com.tormelin.ViewMember from, com.tormelin.ViewMember to, ErrorHandler h)
		{
			com.tormelin.Content[] atts = from.getAttachments();
			// A null or empty source leaves the target's attachments unchanged.
			if (atts == null || atts.Length == 0)
				return ;
			to.setAttachments(atts);
		}

		private class Attachment
		{
			private int m_id;
			private System.String m_name;
			private com.tormelin.Content m_content;

			public Attachment(AttachmentModel owner, System.String name, int id, com.tormelin.Content attachment)
			{
				m_name = name;
				// ID -1 marks a new attachment, which takes the owner's next negative temporary
				// ID, e.g. -2 and then -3.
				if (id == - 1)
				{
					id = owner.m_nextNewAttachmentID;
					owner.m_nextNewAttachmentID = owner.m_nextNewAttachmentID - 1;
				}
				m_id = id;
				m_content = attachment;
			}

			public virtual System.String getName()
			{
				return m_name;
			}

			public virtual int getID()
			{
				return m_id;
			}

			public override System.String ToString()
			{
				return m_name;
			}

			public virtual com.tormelin.Content getContent()
			{
				return m_content;
			}

			/// <summary>
			/// Two attachments are equal when both name and ID match, and the model's Vector
			/// lookups and removals rely on this.
			/// </summary>
			public override bool Equals(System.Object obj)
			{
				if (obj is AttachmentModel.Attachment)
				{
					AttachmentModel.Attachment other = (AttachmentModel.Attachment) obj;
					if (System.String.Equals(other.getName(), m_name) && other.getID() == m_id)
						return true;
				}
				return false;
			}

			public override int GetHashCode()
			{
				return base.GetHashCode();
			}

			/// <summary>
			/// Takes the name from the new content as well, which also changes what Equals
			/// compares.
			/// </summary>
			public virtual void  update(com.tormelin.Content c)
			{
				m_name = c.getName();
				m_content = c;
			}
		}
	}
}
