/*
 * Builds a lazily expanded tree of a server's projects, views and folders through a
 * caller-supplied TreeBuilder. Each create method records a depth in m_level and adds sorted
 * project nodes. When deeper levels are allowed, each node gets a DUMMY child so it shows as
 * expandable. The caller is then expected to fill nodes on expansion with addViewNodes,
 * addChildFolder and addChildFolderNodes, which check the recorded depth. So a create method must
 * run first, and the most recent one decides which add methods do anything.
 */
using System;

namespace com.elrevia.tormelin.gui.model
{
    public class ProjectViewFolderTreeModel
    {
        /// <summary>
        /// Shared sentinel placed under expandable nodes; callers can recognise placeholder
        /// children by reference equality with this object.
        /// </summary>
        public static readonly System.Object DUMMY = new System.Object();
    
        /// <summary>
        /// Depths 1, 2 and 3: projects only, projects with views, and projects with views and
        /// folders.
        /// </summary>
        private const int PROJECT_LEVEL = 1;
        private const int VIEW_LEVEL = PROJECT_LEVEL + 1;
        private const int FOLDER_LEVEL = VIEW_LEVEL + 1;

        /// <summary>
        /// Starts at PROJECT_LEVEL, so the add methods return null until a create method has raised
        /// the depth.
        /// </summary>
        private int m_level;
    
        public ProjectViewFolderTreeModel()
        {
            m_level = PROJECT_LEVEL;
        }
    
        public virtual System.Object createProjectTree(com.tormelin.Server s, TreeBuilder builder)
        {
            return buildProjectsTree(s, null, builder, ProjectViewFolderTreeModel.PROJECT_LEVEL);
        }
    
        public virtual System.Object createProjectViewTree(com.tormelin.Server s, TreeBuilder builder)
        {
            return buildProjectsTree(s, null, builder, ProjectViewFolderTreeModel.VIEW_LEVEL);
        }
    
        public virtual System.Object createProjectViewFolderTree(com.tormelin.Server s, TreeBuilder builder)
        {
            return buildProjectsTree(s, null, builder, ProjectViewFolderTreeModel.FOLDER_LEVEL);
        }
    
        /// <summary>
        /// The create methods always pass a null root, so a node for the server itself becomes the
        /// root.
        /// </summary>
        private System.Object buildProjectsTree(com.tormelin.Server s, System.Object root, TreeBuilder builder, int level)
        {
            if (s == null)
                return null;
    
            if (root == null)
                root = builder.createNode(s);
    
            // Set only after the null-server check, so a null server leaves the previous depth in
            // force.
            m_level = level;
    
            // Projects are re-read from the server on every build and sorted by name before nodes
            // are added.
            com.tormelin.Project[] projects = SDKTypedResourceUtils.getRefreshedProjects(s);
    
            com.tormelin.util.QuickSort.sortArray(projects, new ProjectViewFolderSortCompare());
    
            for (int i = 0; i < projects.Length; i++)
            {
                System.Object prjNode = builder.createNode(projects[i]);
                builder.addChild(root, prjNode);
                // At VIEW_LEVEL or FOLDER_LEVEL each project gets a placeholder so its views can
                // be loaded when it is expanded.
                if (m_level >= ProjectViewFolderTreeModel.VIEW_LEVEL)
                {
                    System.Object dummyNode = builder.createNode(ProjectViewFolderTreeModel.DUMMY);
                    builder.addChild(prjNode, dummyNode);
                }
            }
    
            return root;
        }
        /// <summary>
        /// Adds a view tree node.
        /// </summary>
        ///
        /// <param name="view">
        ///            The view instance.
        ///
        /// </param>
        /// <param name="node">
        ///            The project tree node.
        ///
        /// </param>
        /// <param name="builder">
        ///            The default tree builder instance.
        ///
        /// </param>
        /// <returns> The project tree node, if successful. Returns null otherwise.
        ///
        /// </returns>
        public virtual System.Object addViewNodes(com.tormelin.View view, System.Object node, TreeBuilder builder)
        {
            // Returns null when the tree was built for projects only, so view expansion is a no-op
            // in that mode.
            if ((node == null) || (view == null) || (m_level < ProjectViewFolderTreeModel.VIEW_LEVEL))
                return null;
    
            System.Object viewNode = builder.createNode(view);
            builder.addChild(node, viewNode);
    
            // Derived views are added recursively, each level sorted by name; only views with no
            // derived views get a folder placeholder, and only at FOLDER_LEVEL.
            com.tormelin.View[] derivedViews = view.getDerivedViews();
            if (derivedViews.Length > 0)
            {
                com.tormelin.util.QuickSort.sortArray(derivedViews, new ProjectViewFolderSortCompare());
                for (int i = 0; i < derivedViews.Length; i++)
                {
                    addViewNodes(derivedViews[i], viewNode, builder);
                }
            }
            else
            {
                if (m_level >= ProjectViewFolderTreeModel.FOLDER_LEVEL)
                {
                    System.Object dummyNode = builder.createNode(ProjectViewFolderTreeModel.DUMMY);
                    builder.addChild(viewNode, dummyNode);
                }
            }
            // Returns the parent node passed in, not the new view node.
            return node;
        }
    
        public virtual System.Object addChildFolder(com.tormelin.View view, System.Object node, TreeBuilder builder)
        {
            // Adds the view's root folder only at FOLDER_LEVEL, for a view whose ID is not -1 and
            // that is accessible; otherwise returns null and adds nothing.
            if ((m_level >= ProjectViewFolderTreeModel.FOLDER_LEVEL) && (view.getID() != - 1) && view.isAccessible())
            {
                com.tormelin.Folder f = view.getRootFolder();
    
                System.Object folderNode = builder.createNode(f);
                builder.addChild(node, folderNode);
    
                // A placeholder is added only when the root folder has subfolders, so empty
                // folders do not show as expandable.
                if (f.getSubFolders().Length > 0)
                {
                    System.Object dummyNode = builder.createNode(ProjectViewFolderTreeModel.DUMMY);
                    builder.addChild(folderNode, dummyNode);
                }
                return node;
            }
            return null;
        }
    
        public virtual System.Object addChildFolderNodes(com.tormelin.Folder folder, System.Object node, TreeBuilder builder)
        {
            if ((node == null) || (folder == null) || (m_level < ProjectViewFolderTreeModel.FOLDER_LEVEL))
            {
                return null;
            }
    
            // Unlike the view methods, this walks the whole subtree at once, sorting each level by
            // name.
            com.tormelin.Folder[] derivedFolders = folder.getSubFolders();
            com.tormelin.util.QuickSort.sortArray(derivedFolders, new ProjectViewFolderSortCompare());
            for (int i = 0; i < derivedFolders.Length; i++)
            {
                com.tormelin.Folder f = derivedFolders[i];
                // Registry folders are skipped together with everything beneath them.
                if (SDKTypeUtils.isRegistryFolder(f))
                {
                    continue;
                }
                System.Object folderNode = builder.createNode(f);
                builder.addChild(node, folderNode);
                addChildFolderNodes(f, folderNode, builder);
            }
            return node;
        }
    }
}
