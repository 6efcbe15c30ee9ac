/*
 * Identifies a folder or file by the item ID of its nearest saved ancestor plus the names of the
 * new, unsaved items below that ancestor. This lets a location be named before it has an ID of its
 * own. The create methods climb parent links to build this pair. Equals and GetHashCode both use
 * the ID and the names, so equal paths give equal hashes.
 */
using System;
using com.elrevia.tormelin.gui.util;

using Folder = com.tormelin.Folder;
using File = com.tormelin.File;
using TypedResource = com.tormelin.TypedResource;
using ViewMember = com.tormelin.ViewMember;

namespace com.elrevia.tormelin.gui.model
{
	public class FolderTreePath
	{
        private static readonly System.String[] EMPTY = new System.String[] { };

        // NIV path support
        private int m_itemID;
        private System.String[] m_path;

        /// <summary>
        /// A null path throws. The array is stored as given, not copied, so a caller's later
        /// changes to it show here.
        /// </summary>
        public FolderTreePath(int itemID, System.String[] path)
        {
            this.m_itemID = -1;
            this.m_path = null;
            this.m_itemID = itemID;
            if (path == null)
            {
                throw new java.lang.RuntimeException("path may not be null");
            }
            this.m_path = path;
        }

        public static FolderTreePath createPathForFolder(Folder f)
        {
            // A null folder gives ID -1 and an empty path.
            if(f == null) return new FolderTreePath(-1, EMPTY); 
            System.Collections.ArrayList v = new System.Collections.ArrayList();
			int id = collectPaths(v, f);
            System.String[] path = ((System.String[])v.ToArray(typeof(System.String)));
            return new FolderTreePath(id, path);
        }

        public static FolderTreePath createPathForFile(File f)
        {
            if(f == null) return new FolderTreePath(-1, EMPTY);
            System.Collections.ArrayList v = new System.Collections.ArrayList();
            // The file name is added first, so collectPaths, which inserts at the front, leaves it
            // last. For example, file "a.txt" in new folder "n" under saved folder 7 gives ID 7
            // and path ["n", "a.txt"].
            v.Add(f.getName());
			int id = collectPaths(v, f.getParentFolder());
            System.String[] path = ((System.String[])v.ToArray(typeof(System.String)));
            return new FolderTreePath(id, path);
        }

        /// <summary>
        /// Walks up from f and inserts each new folder's name at index 0, so the names end up in
        /// top-down order. It stops at the first saved folder and returns that folder's ID. A saved
        /// f gives its own ID and adds no name. A null f, or a chain with no saved folder, returns
        /// -1.
        /// </summary>
        private static int collectPaths(System.Collections.ArrayList p, Folder f)
        {
            if (f == null)
                return -1;
            Folder temp = f;
            int id = -1;
            while (temp != null)
            {
                if (temp.isNew())
                {
                    p.Insert(0, temp.getName());
                    temp = temp.getParentFolder();
                }
                else
                {
                    id = temp.getItemID();
                    break;
                }
            }
            return id;
        }

        public virtual int getRootItemID()
        {
            return m_itemID;
        }

        public virtual System.String[] getNIVPath()
        {
            return m_path;
        }

        public override bool Equals(System.Object other)
        {
            if (other == null) return false;
            if(other is FolderTreePath)
            {
                FolderTreePath pOther = (FolderTreePath)other;
                if(m_itemID != pOther.m_itemID) return false;
                int length1 = m_path.Length;
                int length2 = pOther.m_path.Length;
                if(length1 != length2) return false;
                // Names are compared in order, so the same names in a different order are not
                // equal.
                for(int i=0; i<length1; i++)
                    if(!m_path[i].Equals(pOther.m_path[i])) 
                        return false;
                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            int result = this.m_itemID;
            
            if (m_path != null)
                for (int i = 0; i < m_path.Length; ++i)
                {
                    // The ID plus the sum of the name hashes; equal paths always produce the same
                    // sum.
                    result += m_path[i].GetHashCode();
                }
            return result;
        }
	}
}
