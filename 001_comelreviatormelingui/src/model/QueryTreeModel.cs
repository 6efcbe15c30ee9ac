/*
 * Builds a tree from a QueryNode hierarchy through a caller-supplied TreeBuilder, which creates
 * each node and attaches children, so the builder decides what the node objects are.
 */
namespace com.elrevia.tormelin.gui.model
{
	using QueryNode = com.tormelin.QueryNode;
	using QueryPart = com.tormelin.QueryPart;

	//====================================================
	// QueryTreeModel
	//====================================================
	
	/** Get data for a tree of QueryNode objects.
	*/
	public class QueryTreeModel
	{
		public virtual System.Object buildTree(QueryNode qn, TreeBuilder builder)
		{
			System.Object vbResult = null;
			
			vbResult = builder.createNode(qn);
			
			QueryNode[] queryNodeChildren = qn.getQueryNodes();
			QueryPart[] queryPartChildren = qn.getQueryParts();

			// Query parts are attached before nested query nodes, so under each node its parts
			// come first, each group in array order.
			for (int i = 0; i < queryPartChildren.Length; i++)
			{
				System.Object queryPartNode = builder.createNode(queryPartChildren[i]);
				builder.addChild(vbResult, queryPartNode);
			}
			
			for (int i = 0; i < queryNodeChildren.Length; i++)
			{
				// Each nested subtree is built completely by recursion before it is attached to
				// this node.
				System.Object node = buildTree(queryNodeChildren[i], builder);
				builder.addChild(vbResult, node);
			}
			
			return vbResult;
		}
	}
}
