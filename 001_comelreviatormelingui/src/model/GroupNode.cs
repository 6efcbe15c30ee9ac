/*
 * Groups a flat, index-ordered list of items into a tree of collapsible rows. A leaf node
 * (five-argument constructor, null children) covers the item indices from m_first up to m_first +
 * m_length, and a group node (three-argument constructor) starts with an empty child array that
 * addChild fills. The static helpers walk a top-level node array to convert between visible row
 * numbers and item indices. Each node shows one header row; an expanded node adds its children's
 * rows, or one row per item for a leaf. Each node also keeps an identifier made of the names on
 * the path from the root to it.
 */
using System;
using System.Windows.Forms;
using com.ms.vjsharp.cor;
namespace com.elrevia.tormelin.gui.model
{
	public class GroupNode
	{
		public GroupNode(string name, int first, int len, object sample, com.tormelin.Property prop)
		{
			m_children = null;
			m_expanded = false;
			m_first = 0;
			m_length = 0;
			m_descendentNodes = 0;
			m_parent = null;
			m_sample = null;
			m_identifier = null;
			m_prop = null;
			GroupNode enclosingInstance = this;
			m_name = name;
			m_children = null;
			m_first = first;
			m_length = len;
			m_sample = sample;
			m_prop = prop;
			enclosingInstance.createObjectIdentifier();
		}
		public GroupNode(string name, object sample, com.tormelin.Property prop)
		{
			m_children = null;
			m_expanded = false;
			m_first = 0;
			m_length = 0;
			m_descendentNodes = 0;
			m_parent = null;
			m_sample = null;
			m_identifier = null;
			m_prop = null;
			GroupNode enclosingInstance = this;
			m_name = name;
			m_children = null;
			m_first = 0;
			m_length = 0;
			// The empty array, not null, is what marks this node as a group, even before it has
			// any children.
			m_children = new GroupNode[0];
			m_sample = sample;
			m_prop = prop;
			enclosingInstance.createObjectIdentifier();
		}
		virtual public com.tormelin.Property getProperty()
		{
			return m_prop;
		}
		virtual public object getSampleValue()
		{
			return m_sample;
		}
		virtual public bool isLeaf()
		{
			return m_children == null;
		}
		virtual public string getText()
		{
			return m_name;
		}
		virtual public void  inc()
		{
			m_length++;
		}
		virtual public int getLength()
		{
			return m_length;
		}
		/// <summary>
		/// A group's first index is its first child's, found by following first children down to a
		/// leaf.
		/// </summary>
		virtual public int firstIndex()
		{
			if (isLeaf())
				return m_first;
			else
				return m_children[0].firstIndex();
		}
		virtual public int numLeaves()
		{
			if (isLeaf())
				return m_length;
			else
			{
				int count = 0;
				for (var i = 0; i < m_children.Length; i++)
					count += m_children[i].numLeaves();
				return count;
			}
		}
		virtual public int depth()
		{
			if (m_parent == null)
				return 0;
			else
				return 1 + m_parent.depth();
		}
		virtual public GroupNode getParent()
		{
			return m_parent;
		}
		private void  setParent(GroupNode p)
		{
			GroupNode enclosingInstance = this;
			m_parent = p;
			enclosingInstance.createObjectIdentifier();
		}
		/// <summary>
		/// Grows the child array by one and keeps children in insertion order, which firstIndex and
		/// lastIndex rely on. The node must be a group, because a leaf's child array is null.
		/// setParent rebuilds only the child's own identifier, so descendants added earlier keep
		/// theirs until cacheObjectIdentifiers runs.
		/// </summary>
		virtual public void  addChild(GroupNode node)
		{
			int oldLen = m_children.Length;
			GroupNode[] temp = new GroupNode[oldLen + 1];
			java.lang.System.arraycopy((System.Array) m_children,0, (System.Array) temp, 0,oldLen);
			temp[oldLen] = node;
			m_children = temp;
			node.setParent(this);
		}
		virtual public bool isExpanded()
		{
			return m_expanded;
		}
		virtual public void  expand(bool value)
		{
			m_expanded = value;
		}
		virtual public GroupNode[] getChildren()
		{
			return m_children;
		}
		/// <summary>
		/// A collapsed node takes one row. An expanded group takes its header plus its children's
		/// rows, and an expanded leaf takes its header plus one row per item.
		/// </summary>
		virtual public int visibleRows()
		{
			if (isExpanded())
			{
				if (!isLeaf())
				{
					int sum = 1;
					for (var i = 0; i < m_children.Length; i++)
						sum += m_children[i].visibleRows();
					return sum;
				}
				else
					return m_length + 1;
			}
			else
				return 1;
		}
		/// <summary>
		/// Turns a visible row into an item index, with sum counting the rows still to skip.
		/// Example: an expanded leaf with first 10 and length 3 takes rows 0 to 3, and row 2 gives
		/// 10 + 2 - 1 = 11. A header row returns -1 and stores its node in groupOut[0]. A row past
		/// the end also returns -1 but leaves groupOut untouched.
		/// </summary>
		public static int mapRow(GroupNode[] nodeList, int index, GroupNode[] groupOut)
		{
			int sum = index;
			for (int i = 0; i < nodeList.Length; i++)
			{
				GroupNode node = nodeList[i];
				int visRows = node.visibleRows();
				if (sum == 0)
				{
					groupOut[0] = node;
					return -1;
				}
				else if ((sum - visRows) >= 0)
					sum -= visRows;
				else if (node.isLeaf())
					return node.m_first + sum - 1;
				else
					return mapRow(node.getChildren(), sum - 1, groupOut);
			}
			return - 1;
		}
		/// <summary>
		/// Makes the same walk as mapRow but returns depth: 0 for a top-level header, 1 for an item
		/// in a top-level leaf, one more per group level entered, and -1 past the end.
		/// </summary>
		public static int rowDepth(GroupNode[] nodeList, int index)
		{
			if (nodeList == null)
				return 0;
			int sum = index;
			for (int i = 0; i < nodeList.Length; i++)
			{
				GroupNode node = nodeList[i];
				int visRows = node.visibleRows();
				if (sum == 0)
					return 0;
				else if ((sum - visRows) >= 0)
					sum -= visRows;
				else if (node.isLeaf())
					return 1;
				else
					return 1 + rowDepth(node.getChildren(), sum - 1);
			}
			return - 1;
		}
		/// <summary>
		/// Expands the node whose range holds the index, then the matching nodes below it,
		/// following only the first match at each level. Returns true if any node changed from
		/// collapsed to expanded.
		/// </summary>
		public static bool expandGroupNodeForIndex(GroupNode[] nodes, int index)
		{
			bool changed = false;
			for (int i = 0; i < nodes.Length; i++)
			{
				GroupNode g = nodes[i];
				if (index >= g.firstIndex() && index < lastIndex(g))
				{
					if (!g.isExpanded())
					{
						g.expand(true);
						changed = true;
					}
					if (!g.isLeaf())
						changed |= expandGroupNodeForIndex(g.getChildren(), index);
					break;
				}
			}
			return changed;
		}
		/// <summary>
		/// Adds up each node's visible rows until it reaches the node holding the index. Example: a
		/// collapsed leaf covering items 0 to 4, then an expanded leaf with first 5 and length 3,
		/// puts item 6 at 1 + 1 + (6 - 5) = 3. If no node holds the index, the result is the total
		/// row count.
		/// </summary>
		public static int getRowForIndex(GroupNode[] nodes, int index)
		{
			int currentRow = 0;
			// for each of the top-level nodes
			for (int i = 0; i < nodes.Length; i++)
			{
				int first = nodes[i].firstIndex();
				int len = nodes[i].getLength();
				// is the node expanded?
				if (nodes[i].isExpanded())
				{
					// is the node a leaf node?
					if (!nodes[i].isLeaf())
					{
						currentRow += 1; // the row for the node
						currentRow += getRowForIndex(nodes[i].getChildren(), index);
					}
					else if (index >= first && index < (first + len))
					{
						currentRow += 1;
						currentRow += (index - first);
					}
					else
					{
						currentRow += 1;
						currentRow += len;
					}
				}
				else
					        currentRow += 1;
				if (index >= first && index < lastIndex(nodes[i]))
					return currentRow;
			}
			return currentRow;
		}
		/// <summary>
		/// Returns the exclusive end of the node's range, taken from the last leaf reached through
		/// the last child at each level.
		/// </summary>
		public static int lastIndex(GroupNode node)
		{
			GroupNode current = node;
			while (!current.isLeaf())
			{
				GroupNode[] childs = current.getChildren();
				current = childs[childs.Length - 1];
			}
			return current.firstIndex() + current.getLength();
		}
		virtual public void  setObjectIdentifier(object obj)
		{
			m_identifier = obj;
		}
		virtual public object getObjectIdentifier()
		{
			return m_identifier;
		}
		/// <summary>
		/// Inserts each parent's name at the front, so the array runs from the root down to this
		/// node.
		/// </summary>
		private void  createObjectIdentifier()
		{
			java.util.Vector vec = new java.util.Vector();
			vec.addElement(getText());
			GroupNode temp = this;
			while (temp.getParent() != null)
			{
				temp = temp.getParent();
				vec.insertElementAt(temp.getText(), 0);
			}
			string[] identifier;
			int i;
			identifier = new string[vec.size()];
			for (i = vec.size() - 1; i >= 0; i += - 1)
				identifier[i] = (string) vec.elementAt(i);
			setObjectIdentifier(identifier);
		}
		/// <summary>
		/// Rebuilds identifiers for a whole tree once all parents are set; a leaf's null children
		/// end the recursion.
		/// </summary>
		public static void  cacheObjectIdentifiers(GroupNode[] nodes)
		{
			if (nodes != null)
			{
				for (int i = 0; i < nodes.Length; i++)
				{
					nodes[i].createObjectIdentifier();
					cacheObjectIdentifiers(nodes[i].getChildren());
				}
			}
		}
		[JavaFlags(4227077)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		public override string ToString()
		{
			return new java.lang.StringBuffer().append("GroupNode [").append(m_name).append("]").ToString();
		}
		private GroupNode[] m_children;
		private bool m_expanded;
		private int m_first;
		private int m_length;
		private int m_descendentNodes;
		private string m_name;
		private GroupNode m_parent;
		private object m_sample;
		private object m_identifier; // an array of node names, from root node to
		// this node (inclusive)
		private com.tormelin.Property m_prop;
	}
}
