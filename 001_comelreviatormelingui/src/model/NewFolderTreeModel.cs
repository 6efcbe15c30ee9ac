using System;

namespace com.elrevia.tormelin.gui.model
{
    using Folder = com.tormelin.Folder;
    using ViewMember = com.tormelin.ViewMember;

    /// <summary>
    /// The object used to build up the tree describing the folders of a project.
    /// </summary>
    public class NewFolderTreeModel
    {
    
        public NewFolderTreeModel()
        {
        }

        /// <summary>
        /// Builds a tree of type TreeModel describing the passed fodler and its children.
        /// <param name="folder">The folder to build the tree from.</param>
        /// <param name="builder">Used to make the various tree nodes.</param>
        /// </summary>
        public virtual System.Object buildTree(Folder folder, TreeBuilder builder, Folder parentFolder, NodeDescription desc)
        {
            //create the root node
            System.Object root = builder.createNode(folder);
            //get the subfolders
            Folder[] subFolders = folder.getSubFolders();
            // Subfolders are sorted by name before the children are added, so each level of the
            // tree is shown in name order.
            L10N.sort(subFolders, new FolderNameView(this));
            //build a tree of each subfolder and add it to the root
            for (int i = 0; i < subFolders.Length; i++)
            {
                // The same parent folder and description are passed down, so the new-folder entry
                // lands under the matching folder at any depth.
                System.Object child = buildTree(subFolders[i], builder, parentFolder, desc);
                builder.addChild(root, child);
            }
            //add the message “New Folder…” only to the node of the parent
            if (parentFolder != null && ((ViewMember) parentFolder).Equals(folder))
            {
                // The new-folder entry is added last, after the real subfolders, and only when the
                // parent folder equals this folder.
                System.Object node = builder.createNode(desc.getUserObject());
                addToTree(node, desc, builder);
                builder.addChild(root, node);
            }
            return root;
        }
    
        /// <summary>
        /// Adds nodes to the three based on the node description passed in
        /// <param name="node">the root node of the tree.</param>
        /// <param name="desc">the description that the new tree will be made from.</param>
        /// <param name="builder">the object used to build the nodes.</param>
        /// </summary>
        private System.Object addToTree(System.Object node, NodeDescription desc, TreeBuilder builder)
        {
            for (int i = 0; i < desc.getChildCount(); i++)
            {
                // The description's subtree is copied depth first, building a new node for each
                // user object.
                System.Object child = addToTree(builder.createNode(desc.getChildAt(i).getUserObject()), desc.getChildAt(i), builder);
                builder.addChild(node, child);
            }
            return node;
        }

        public class FolderNameView : StringView
        {
            private NewFolderTreeModel m_model;

            public FolderNameView(NewFolderTreeModel model)
            {
                m_model = model;
            }

            public virtual System.String getText(System.Object o)
            {
                return ((Folder) o).getName();
            }
        }
    }
}
