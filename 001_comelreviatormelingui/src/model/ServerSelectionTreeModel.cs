using com.ms.vjsharp.lang;
using com.tormelin;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui.model
{
    /// <summary>
    /// build a tree of ServerInfo's, and create a blank node under each server
    /// that will get expanded by the people using this model.
    /// </summary>
    public class ServerSelectionTreeModel
    {
        private const string EMPTY = "";
        public ServerSelectionTreeModel(){}
        /// <summary>
        /// Creates a tree structure from the ServerInfoCollection, the rootnode
        /// should  be fully expanded if you want to see the tree at all.
        /// </summary>
        public virtual object buildTree(object rootNode, ServerInfoCollection list, TreeBuilder builder)
        {
            // Only TCP servers appear in the tree; servers of other connection types are never
            // shown.
            ServerInfo[] infos = ServerInfoModel.getTCPServers(list);
            for(int i=0;i < infos.Length;i++)
            {
                // each childnode is a server, the child has a child too.
                object childNode = builder.createNode(infos[i]);
                builder.addChild(rootNode, childNode);
                // The blank child makes each server node expandable before its projects are
                // loaded; whoever expands the node replaces it.
                builder.addChild(childNode, builder.createNode( EMPTY ));			
            }
            return rootNode;
        }
        // Adds a server node under the given node and returns it.
        public virtual object addServer(object node, ServerInfo newServer, TreeBuilder builder)
        {
            // Unlike buildTree, no blank child is added here, so the new node has no placeholder
            // until its projects are loaded.
            object childNode = builder.createNode(newServer);
            builder.addChild(node, childNode);
            return childNode;
        }

        public virtual object loadServerProjects(object node, Server newServer, TreeBuilder builder)
        {
            // Need to get the projects from the Server object...
            Project[] projects = SDKTypedResourceUtils.getRefreshedProjects(newServer);
            // sort them before we add them...
            QuickSort.sortArray((object[])projects, new ProjectViewFolderSortCompare());
            // Projects are added in sorted order; an empty project list leaves the node without
            // children.
            for(int i = 0; i < projects.Length; i++)
                builder.addChild(node, builder.createNode(projects[i]));

            return node;
        }
    }
}
