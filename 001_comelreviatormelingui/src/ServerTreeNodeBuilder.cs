/*
 * Supplies the tree's node factory: each node it creates is a ServerTreeNode whose Tag holds the
 * given user object.
 */
namespace com.elrevia.tormelin.gui
{
	using com.elrevia.tormelin;
	
	/// <summary>  Builds the ServerTreeNode type.
	/// </summary>
	public class ServerTreeNodeBuilder : TreeNodeBuilder
	{
		public ServerTreeNodeBuilder() : base()
		{
		}
		
		public override System.Object createNode(System.Object userObject)
		{
			ServerTreeNode node = new ServerTreeNode();
			node.Tag = userObject;
			return node;
		}
	}
}
