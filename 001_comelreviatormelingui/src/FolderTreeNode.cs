/*
 * Builds folder tree nodes on demand. Each node starts with one blank placeholder child so it
 * shows an expand mark. loadChildren replaces the placeholder with child nodes sorted by name,
 * then recurses down to the requested depth.
 */
using System;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.tormelin;

namespace com.elrevia.tormelin.gui
{
    /// <summary>
    /// Node that always adds a lazy loader on the first pass, and loads the
    /// grandchildren of the given folder on the second pass.
    /// </summary>
    public class FolderTreeNode : TreeNode
    {
        private const String EMPTY = "";

        private Folder m_folder;
        private IFolderTreeModel m_model;
        private bool m_showNIV;
        /// <summary>
        /// Set once the placeholder has been replaced, so each node fetches its folder's children
        /// at most once.
        /// </summary>
        private bool m_loaded = false;

        public FolderTreeNode(Folder f, IFolderTreeModel model, bool showNIV)
        {
            m_folder = f;
            m_model = model;
            m_showNIV = showNIV;
            this.Tag = f;
            TreeNode lazyLoader = new TreeNode();
            Nodes.Add(lazyLoader);
        }

        /// <summary>
        /// the depth in the tree to load children.
        /// </summary>
        public virtual bool loadChildren(int depth)
        {
            // Depth counts levels. Depth 2 loads this node's children and calls depth 1 on each
            // child to load its children; the next calls get depth 0 and stop. Returns true if any
            // node in that range loaded.
            if (depth <= 0)
            {
                return false;
            }

            bool modifiedChildren = false;

            // Load children
            if (m_loaded == false)
            {
                Folder[] children = m_model.getChildren(m_folder, m_showNIV);

                L10N.sort(children, new FolderNameView());

                TreeNodeCollection child1s = this.Nodes;
                // Clearing removes the placeholder, so a folder with no subfolders is left with no
                // child nodes and no expand mark.
                child1s.Clear();
                for (int i = 0; i < children.Length; i++)
                {
                    FolderTreeNode child = new FolderTreeNode(children[i], m_model, m_showNIV);
                    child1s.Add(child);
                }
                m_loaded = true;
                modifiedChildren = true;
            }

            // Load grandchildren (and lower)
            TreeNodeCollection child2s = this.Nodes;
            int numChild2s = child2s.Count;
            // Already-loaded children are still visited on later calls, since deeper levels may
            // not be loaded yet.
            for (int i = 0; i < numChild2s; ++i)
            {
                TreeNode child2 = child2s[i];
                if (child2 is FolderTreeNode)
                {
                    if (((FolderTreeNode) child2).loadChildren(depth - 1))
                    {
                        modifiedChildren = true;
                    }
                }
            }

            return modifiedChildren;
        }

        /// <summary>
        /// Supplies each folder's name as the text used to order folders when sorting.
        /// </summary>
        private class FolderNameView : StringView
        {
            public virtual String getText(Object o)
            {
                return ((Folder) o).getName();
            }
        }
    }
}
