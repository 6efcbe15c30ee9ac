namespace com.elrevia.tormelin.gui
{
	using System.Windows.Forms;
	using com.elrevia.tormelin.gui.model;

	/// <summary>
	/// Builds plain TreeNode trees for the tree models: each node carries its user object as Tag,
	/// from which AbstractTree takes its text and icon.
	/// </summary>
	public class TreeNodeBuilder : TreeBuilder
	{
		public TreeNodeBuilder()
		{
		}

		public virtual System.Object createNode(System.Object userObject)
		{
			TreeNode node = new TreeNode();
			node.Tag = userObject;
			return node;
		}

		public virtual void addChild(System.Object parentNode, System.Object childNode)
		{
			((TreeNode)parentNode).Nodes.Add((TreeNode)childNode);
		}
	}
}
