using System;
using Debug = System.Diagnostics.Debug;
using System.ComponentModel;
namespace com.elrevia.tormelin.gui.model
{
	
	using HashMap = java.util.HashMap;
	using Folder = com.tormelin.Folder;
	using Item = com.tormelin.Item;
	using Filter = com.tormelin.Filter;
	using PropertyCollection = com.tormelin.PropertyCollection;
	using Query = com.tormelin.Query;
	using Server = com.tormelin.Server;
	using View = com.tormelin.View;
	using ViewMemberCollection = com.tormelin.ViewMemberCollection;
	
	/// <summary> This class is used to volunteer tree building. Sorting of treenodes
	/// constructed via query, nested item properties (most useful), as well as
	/// other characteristics are facilitated via the constructor of this class
	/// call.
	/// 
	/// </summary>
	public class ItemTreeModel
	{
        /// <summary>
        /// Given node and builder, this method scans item nodes
        /// and constructs tree version ...
        /// </summary>
        /// <param name="root">The root.</param>
        /// <param name="builder">The builder.</param>
        /// <returns></returns>
		public virtual System.Object buildTree(ItemTreeNode root, TreeBuilder builder)
		{
			var javaThis = this;
			System.Object node = builder.createNode(root);
            javaThis.build(node, root, builder);
			return node;
		}
		
		/// <summary> Builds the child nodes of the given node.
		/// 
		/// </summary>
		/// <param name="node">the node o
		/// </param>
		/// <param name="item">the item
		/// </param>
		/// <param name="builder">the builder
		/// </param>
		private void  build(System.Object node, ItemTreeNode item, TreeBuilder builder)
		{
			var javaThis = this;
			ItemTreeNode[] children = item.getChildren();
			for (int j = 0; j < children.Length; j++)
			{
				System.Object childNode = builder.createNode(children[j]);
				builder.addChild(node, childNode);
                javaThis.build(childNode, children[j], builder);
			}
		}
		
		/// <summary> InnerClass. Node ID
		/// </summary>
		private /*internal*/ class NodeID
		{
			private com.tormelin.Server server;
			private System.String typeName;
			private com.tormelin.View view;
			private int id;
			
			private int hash;
			[EditorBrowsable(EditorBrowsableState.Never)]
			private ItemTreeModel mz;
			
			internal NodeID(ItemTreeModel a, Item item, int id)
			{
				NodeID node = this;
				mz = a;
				
				server = null;
				typeName = null;
				this.view = null;
				this.id = - 1;
				hash = 0;
				
				server = ((com.tormelin.TypedResource) item).getServer();
				typeName = ((com.tormelin.TypedResource) item).getType().getName();
				this.view = ((com.tormelin.ViewMember) item).getView();
				this.id = id;
				
				node.cacheHash();
			}

			public override int GetHashCode()
			{
				return hash;
			}
			
			private void  cacheHash()
			{
				hash = 0;
				// The hash is computed once from fields that never change after construction,
				// following the usual 31-multiplier pattern.
				hash = 31 * hash + id;
				hash = 31 * hash + this.view.GetHashCode();
				hash = 31 * hash + ((System.Object) typeName).GetHashCode();
				hash = 31 * hash + ((System.Object) server).GetHashCode();
			}
			
			public  override bool Equals(System.Object o)
			{
				if (o == null)
				{
					return false;
				}
				
				if (o is NodeID)
				{
					NodeID n = (NodeID) o;
					bool equal;
					// View and server are compared by reference, and the type name by value.
					equal = (id == n.id) && (this.view == n.view) && (server == (System.Object) n.server) && ((System.Object) typeName).Equals((System.Object) n.typeName);
					return equal;
				}
				
				return false;
			}
		}
		
		/// <summary> Given items query grouping, this method builds and returns a top
		/// level node. Once cached, this node is the parent of child nodes of
		/// same type.
		/// 
		/// </summary>
		public virtual ItemTreeNode buildTreeNodes(ViewMemberCollection items, Filter.Grouping[] gsinfo, Query query)
		{
			var javaThis = this;
			ItemTreeNode root = new ItemTreeNode(null);
			HashMap lookup = new HashMap();
			int len = items.size();
			for (int i = 0; i < len; i++)
			{
				Item item = (Item) items.getAt(i);
				if (query != null)
				{
					if (query.evaluate(null, item))
					{
						ItemTreeNode itemNode = new ItemTreeNode(item);
						NodeID nodeID = javaThis.createNodeID(item);
						// Items with the same NodeID overwrite each other, so only the last one is
						// kept.
						lookup.put(nodeID, itemNode);
					}
				}
				else
				{
					ItemTreeNode itemNode = new ItemTreeNode(item);
					NodeID nodeID = javaThis.createNodeID(item);
					lookup.put(nodeID, itemNode);
				}
			}
			
			java.util.Iterator enum_Renamed = lookup.values().iterator();
			while (enum_Renamed.hasNext())
			{
				System.Object next = enum_Renamed.next();
				ItemTreeNode node = (ItemTreeNode) next;
				Item item = node.getItem();
				ItemTreeNode parentNode = javaThis.findParentNode(item, lookup);
				if (parentNode == null)
				{
					// nodes whose parent is not in the list are only added to the
					// root when they have no parent at all
					if (javaThis.getItemParentID(item) == - 1)
					{
						root.add(node);
					}
				}
				else
				{
					parentNode.add(node);
				}
			}
            
			enum_Renamed = lookup.values().iterator();
			while (enum_Renamed.hasNext())
			{
				System.Object next = enum_Renamed.next();
				ItemTreeNode node = (ItemTreeNode) next;
				node.sort(gsinfo);
			}
			root.sort(gsinfo);
			
			return root;
		}
		
		private ItemTreeNode findParentNode(Item item, HashMap map)
		{
			var javaThis = this;
			NodeID nodeID = new NodeID(this, item, javaThis.getItemParentID(item));
			return (ItemTreeNode)map.get(nodeID);
		}

        private NodeID createNodeID(Item item)
        {
            var javaThis = this;
            return new NodeID(this, item, javaThis.getItemTreeID(item));
        }

		/// <summary> Gets the tree ID of item...
		/// 
		/// </summary>
		/// <param name="item">A parameter
		/// </param>
		/// <returns>  The TreeID value
		/// </returns>
		private int getItemTreeID(Item item)
		{
			if (item is Folder)
			{
				return item.getItemID();
			}
			else
			{
				return ((com.tormelin.TypedResource) item).getObjectID();
			}
		}
		
		/// <summary> Returns parent ID of item. This is useful for nested subitems of
		/// items, and folders. Don't tell me that folders don't have subitems...
		/// they sure do...
		/// 
		/// </summary>
		/// <param name="item">A parameter
		/// </param>
		/// <returns>  The ParentID value
		/// </returns>
		private int getItemParentID(Item item)
		{
			if (item is Folder)
			{
				var folder = (Folder) item;
                if (folder == null) return -1;
				folder = folder.getParentFolder();
				if (folder == null)
					return - 1;
				return ((Item) folder).getItemID();
			}
			else
			{
				System.String name = SDKTypeUtils.getParentIDProperyName(((com.tormelin.TypedResource) item).getType());
				if (name == null)
					return - 1;
				PropertyCollection props = ((com.tormelin.TypedResource) item).getType().getProperties();
				return ((com.tormelin.TypedResource) item).getIntegerValue(props.find(name));
			}
		}
	}
}
