/*
 * Shows access rights as a check-box tree. Once an ACL type object and an entry source are set,
 * buildTreeNodes asks the type object's model for its groups and hangs one node per group under a
 * fresh root. Each group node holds one PermissionToggle node per permission, and every toggle
 * gets the same entry source. The nested NodeView supplies display text for those nodes, and the
 * other overrides turn off images and icon strips and compare node objects by reference.
 * Expand-all and collapse-all requests go straight to the control's own ExpandAll and CollapseAll.
 */
using System;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
    /// <summary>
    /// The tree that displays access control information.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/ICollapsable;")]
    public class AdminTree : AbstractTree, com.elrevia.tormelin.gui.model.ICollapsable
    {
        private const string EMPTY = "";

        /// <summary>
        /// The top-level object.
        /// </summary>
        private com.elrevia.tormelin.gui.model.AclTypeObject m_typeObject;
        
        /// <summary>
        /// Callback which sets the permissions in the ACE that we represent.
        /// </summary>
        private com.elrevia.tormelin.gui.model.AclEntrySource m_source;

        /// <summary>
        /// The tree's root node.
        /// </summary>
        private System.Windows.Forms.TreeNode m_root;

        /// <summary>
        /// Constructs the tree.
        /// </summary>
        public AdminTree()
        {
            m_typeObject = null;
            m_source = null;
            m_root = null;

            // Gives every node a check box, so the permission nodes built below can be ticked.
            this.CheckBoxes = true;

            // A placeholder root, so getRoot returns an empty node rather than null before
            // buildTreeNodes has run.
            m_root = new System.Windows.Forms.TreeNode();
        }

        public virtual void setAclType(com.elrevia.tormelin.gui.model.AclTypeObject @object)
        {
            m_typeObject = @object;
        }

        public virtual com.elrevia.tormelin.gui.model.AclTypeObject getAclType()
        {
            return m_typeObject;
        }

        public virtual void setAclSource(com.elrevia.tormelin.gui.model.AclEntrySource source)
        {
            m_source = source;
        }

        public virtual com.elrevia.tormelin.gui.model.AclEntrySource getAclSource()
        {
            return m_source;
        }

        /// <summary>
        /// Returns the root made by the latest buildTreeNodes call, or the empty one from the
        /// constructor if it has not run yet.
        /// </summary>
        public virtual System.Windows.Forms.TreeNode getRoot()
        {
            return m_root;
        }
        
        /// <summary>
        /// Forces the tree to expand all child nodes.
        /// </summary>
        public virtual void expandAll()
        {
            this.ExpandAll();
        }

        /// <summary>
        /// Forces the tree to collapse all child nodes.
        /// </summary>
        public virtual void collapseAll()
        {
            this.CollapseAll();
        }
        
        /// <summary>
        ///  Check whether an individual node supports expand all.
        /// </summary>
        /// <returns>Return true if it does.</returns>
        public virtual bool canExpandAll()
        {
            // Always true here and in canCollapseAll, so expand-all and collapse-all are offered
            // for every node.
            return true;
        }
        
        /// <summary>
        ///  Check whether an individual node supports collapse all.
        /// </summary>
        /// <returns>Return true if it does.</returns>
        public virtual bool canCollapseAll()
        {
            return true;
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override int getImageIndex(object type)
        {
            // No node gets an image: -1 is returned whatever the type.
            return -1;
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override System.Windows.Forms.TreeNode buildTreeNodes()
        {
            // Each build starts from a new root, so nodes from an earlier build are dropped rather
            // than added to.
            m_root = new System.Windows.Forms.TreeNode();

            // If either the entry source or the type object is missing, the empty root is
            // returned, so both setters must be called before building.
            if (m_source != null && m_typeObject != null)
            {
                com.elrevia.tormelin.gui.model.AccessRightsModel model = m_typeObject.getModel();
                
                // The model's group order sets the order of the group nodes. For example, two
                // groups with three and one permissions give a root with two group nodes and four
                // toggle leaves.
                String[] groups = model.getGroups();
                int tempLoopCnt6;
                for (tempLoopCnt6 = 0; tempLoopCnt6 < groups.Length; tempLoopCnt6++)
                {
                    // The group node carries the display name, not the group key; the key is still
                    // what fetches the permissions below.
                    System.Object group = m_builder.createNode(model.getGroupName(groups[tempLoopCnt6]));
                    m_builder.addChild(m_root, group);

                    com.elrevia.tormelin.gui.model.AccessRightsInfo[] permissions = model.getPermissions(groups[tempLoopCnt6]);
                    int tempLoopCnt4;
                    for (tempLoopCnt4 = 0; tempLoopCnt4 < permissions.Length; tempLoopCnt4++)
                    {
                        // Each toggle gets the action's text, the permission's mask and the shared
                        // entry source.
                        PermissionToggle item = new PermissionToggle(permissions[tempLoopCnt4].getActionInfo().getText(), permissions[tempLoopCnt4].getMask(), m_source);
                        System.Object permission = m_builder.createNode(item);
                        m_builder.addChild(group, permission);
                    }
                }
            }

            return m_root;
        }
        
        [com.ms.vjsharp.cor.JavaFlags(32)]
        [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/view/TreeNodeView;")]
        [com.ms.vjsharp.cor.InnerAttribute]
        public class NodeView : com.elrevia.tormelin.gui.view.TreeNodeView
        {
            [com.ms.vjsharp.cor.JavaFlags(32770)]
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            private com.elrevia.tormelin.gui.AdminTree m_tree;
            
            /// <summary>
            /// Null shows as empty text, and a PermissionToggle shows its own text. Anything else,
            /// such as the group names given to createNode, shows through ToString.
            /// </summary>
            public virtual System.String getText(System.Object userObject)
            {
                if (userObject == null)
                    return "";
                else if (userObject is com.elrevia.tormelin.gui.PermissionToggle)
                    return ((com.elrevia.tormelin.gui.PermissionToggle)userObject).getText();
                return userObject.ToString();
            }
            
            /// <summary>
            /// No node is bold and none has a node type.
            /// </summary>
            public virtual bool isBold(System.Object userObject)
            {
                return false;
            }
            
            public virtual System.Object getNodeType(System.Object userObject)
            {
                return null;
            }
            
            public NodeView(com.elrevia.tormelin.gui.AdminTree tree)
            {
                m_tree = tree;
                if (tree == null)
                    com.ms.vjsharp.lang.ObjectImpl.getClass(tree);
            }
            
            [com.ms.vjsharp.cor.JavaFlags(4227077)]
            [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
            public virtual System.Object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }
            
            [com.ms.vjsharp.cor.JavaFlags(4227073)]
            public override System.String ToString()
            {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            }
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override com.elrevia.tormelin.gui.view.TreeNodeView getTreeView()
        {
            // A new view is made on every call, each bound to this tree.
            return new com.elrevia.tormelin.gui.AdminTree.NodeView(this);
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool sameObject(System.Object argument, System.Object tag)
        {
            // Reference comparison: two distinct objects with equal contents do not count as the
            // same.
            if (argument == tag)
                return true;
            return false;
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override System.String[] getIconStripNames()
        {
            // An empty array, so the tree names no icon strips.
            return new System.String[0];
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool getShowRootNodes()
        {
            // Returns false for the show-root-nodes setting the base class reads.
            return false;
        }
    }
}
