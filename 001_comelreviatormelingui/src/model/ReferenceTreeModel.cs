/*
 * Builds a tree of an item's shares through a TreeBuilder, under a root created from null. The
 * share array is read as a flattened tree in which each entry's derived count gives how many child
 * subtrees follow it.
 */
namespace com.elrevia.tormelin.gui.model
{
	using Item = com.tormelin.Item;
	using Share = com.tormelin.Share;
	using ViewMember = com.tormelin.ViewMember;

	/** Get data for a tree of Share objects.
	 */
	public class ReferenceTreeModel
	{
		public virtual System.Object buildTree(Item item, TreeBuilder builder)
		{
			System.Object root = builder.createNode(null);
			
			// A null or new item yields only the empty root.
			if (item != null && !(item).isNew())
			{
				Share[] refs = ((ViewMember)item).getAllShares();
				int stop = refs.Length;
				int indexPos = 0;
				while (indexPos < stop)
					indexPos += buildNodes(builder, root, refs, indexPos);
			}
			return root;
		}
		
		/// <summary>
		/// Returns how many array entries this subtree used, so the caller can skip past it. For
		/// [A(2), B(0), C(1), D(0)], A takes B (1 entry) and then C with D (2 entries), returning
		/// 4.
		/// </summary>
		private int buildNodes(TreeBuilder builder, System.Object parent, Share[] refs, int pos)
		{
			int numSubNodes = 1; // for me
			int numDerivedChildren = refs[pos].getDerivedCount();
			
			System.Object item = builder.createNode(refs[pos]);
			
			for (int i = 0; i < numDerivedChildren; i++)
				numSubNodes += buildNodes(builder, item, refs, pos + numSubNodes);
			builder.addChild(parent, item);
			return numSubNodes;
		}
	}
}
