namespace com.elrevia.tormelin.gui.model
{
	
	/// <summary>A model that describes a folder hierarchy.
	/// Uses a TreeBuilder to make the data structure required by TreeArea
	/// </summary>
	public class ChildFoldersTreeModel
	{
		
		public ChildFoldersTreeModel()
		{
			
		}
		
		/// <summary>Recursive function to build a node for the object and add nodes for each child description, thus building the tree
		/// </summary>
		/// <param name="obj">The object which this node represents
		/// </param>
		/// <param name="desc">The description whose children are added
		/// </param>
		/// <param name="builder">The TreeBuilder that creates the nodes
		/// </param>
		public virtual System.Object buildTree(System.Object obj, NodeDescription desc, TreeBuilder builder)
		{
			// Depth-first: each child subtree is fully built before it is attached to its parent
			// node. The root is created from obj, while children use their descriptions' user
			// objects.
			System.Object node = builder.createNode(obj);
			for (System.Int32 i = 0; i < desc.getChildCount(); i++)
			{
				// Recursion depth equals the depth of the description tree, so a very deep
				// hierarchy can exhaust the stack.
				System.Object node2 = buildTree(desc.getChildAt(i).getUserObject(), desc.getChildAt(i), builder);
				builder.addChild(node, node2);
			}
			return node;
		}
		
		
		/// <exception cref="CloneNotSupportedException">Clone not supported</exception>
		/// <returns></returns>
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		/// <summary></summary>
		/// <returns></returns>
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
