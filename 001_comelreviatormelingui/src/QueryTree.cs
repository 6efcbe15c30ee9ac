using System;

namespace com
{
	namespace elrevia
	{
		namespace tormelin
		{
			namespace gui
			{
				/// <summary> This class represents a tree that can display query
				/// information.  This is simply a convenienct bean for the
				/// use to simply add.  It already defines images that
				/// can be used for the query elements, and provides a model
				/// for default manipulation of the tree.
				/// </summary>
				[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/SizableComponent;")]
				public class QueryTree : AbstractTree, SizableComponent
				{
					private System.ComponentModel.Container components;
					
					/// <summary> The root information to be displayed</summary>
					private com.tormelin.QueryNode m_root;
					private System.Windows.Forms.TreeNode m_rootNode;
					
					/// <summary> The graphical view object</summary>
					private com.elrevia.tormelin.gui.view.QueryTreeView m_view;
					
					/// <summary> The model for building the query information</summary>
					private com.elrevia.tormelin.gui.model.QueryTreeModel m_model;
					
					/// <summary> Error handler</summary>
					private com.elrevia.tormelin.gui.model.ErrorHandler m_handler;
					
					/// <summary> Defines default query tree</summary>
					public QueryTree() : base()
					{
						// Placeholder until buildTreeNodes() runs. item_Drag compares against it,
						// and drag_Drop uses its type as the data format, so it must not be null.
						m_rootNode = new System.Windows.Forms.TreeNode();
						m_view = new com.elrevia.tormelin.gui.view.QueryTreeView();
						m_model = new com.elrevia.tormelin.gui.model.QueryTreeModel();
						m_handler = new ErrorHandlerImpl(this);
						InitializeComponent();
						// Without AllowDrop the DragEnter, DragOver and DragDrop handlers are
						// never raised.
						this.AllowDrop = true;
						ItemDrag += new System.Windows.Forms.ItemDragEventHandler(item_Drag);
						this.DragEnter += new System.Windows.Forms.DragEventHandler(drag_Enter);
						this.DragDrop += new System.Windows.Forms.DragEventHandler(drag_Drop);
						this.DragOver += new System.Windows.Forms.DragEventHandler(drag_Over);
					}
					
					[com.ms.vjsharp.cor.JavaFlags(4)]
					protected override void  Dispose(bool disposing)
					{
						if (disposing)
						{
							if (components != null)
							{
								components.Dispose();
							}
						}
						base.Dispose(disposing);
					}
					
					private void  InitializeComponent()
					{
						components = new System.ComponentModel.Container();
					}
					
					public virtual com.tormelin.QueryNode getRootNode()
					{
						return m_root;
					}
					
					public virtual void  setRootNode(com.tormelin.QueryNode node)
					{
						// Only stores the root; the tree shows it once buildTreeNodes() runs.
						m_root = node;
					}
					
					public virtual void  setType(com.tormelin.Type type)
					{
						m_view.setType(type);
					}
					
					public virtual System.Object getSelectedObject()
					{
						return getSelectedUserObject();
					}
					
					public virtual void  selectQueryNode(com.tormelin.QueryNode node)
					{
						setSelectedUserObject(node);
					}
					
					public virtual void  selectedNodeChanged()
					{
						System.Windows.Forms.TreeNode node = this.SelectedNode;
						if (node != null)
						{
							applyNodeUI(node);
						}
					}
					
					public virtual void  setSelectedNodeObject(System.Object obj)
					{
						System.Windows.Forms.TreeNode node = this.SelectedNode;
						if (node != null)
						{
							node.Tag = obj;
							applyNodeUI(node);
						}
					}
					
					/// <summary> Adds a query node to the current selection.  If the selection is a query
					/// node, then the object is simply added to it.  If the selection is a query
					/// part then whatever is passed in is added as a sibling of the node.
					/// 
					/// The detection of what class type is being added is rudementary.  It checks for
					/// QueryPart, then QueryNode - else it returns immediately.
					/// 
					/// </summary>
					/// <param name="obj"> the object to add as a sibling or child to the current selecting object.
					/// </param>
					public virtual void  addNode(System.Object obj)
					{
						System.Windows.Forms.TreeNode node = this.SelectedNode;
						if (node != null)
						{
							// The model parent is the selected QueryNode itself, or, for a
							// selected part, the QueryNode held by its parent tree node. Objects
							// that are neither a part nor a node are ignored.
							System.Object o = node.Tag;
							com.tormelin.QueryNode parent = null;
							if (o is com.tormelin.QueryNode)
								parent = (com.tormelin.QueryNode) o;
							else
							{
								System.Windows.Forms.TreeNode p = node.Parent;
								parent = (com.tormelin.QueryNode) p.Tag;
								node = p;
							}
							
							if (obj is com.tormelin.QueryPart)
							{
								com.tormelin.QueryPart pa = (com.tormelin.QueryPart) obj;
								addQueryPart(node, parent, pa);
								node.Expand();
							}
							else if (obj is com.tormelin.QueryNode)
							{
								com.tormelin.QueryNode pa = (com.tormelin.QueryNode) obj;
								addQueryNode(node, parent, pa);
								node.Expand();
							}
						}
					}
					
					/// <summary> Replaces a query part in the tree.  It is assumed that the
					/// node being replaced is selected.  It is also assumed
					/// that the "node" being replaced is a part.  The parent
					/// is assumed to be a query node.
					/// 
					/// </summary>
					/// <param name="part"> the part to replace the current selection with
					/// </param>
					public virtual void  replaceQueryPart(com.tormelin.QueryPart part)
					{
						System.Windows.Forms.TreeNode node = this.SelectedNode;
						if (node != null)
						{
							System.Object o = node.Tag;
							if (o is com.tormelin.QueryPart)
							{
								com.tormelin.QueryPart pa = (com.tormelin.QueryPart) o;
								System.Windows.Forms.TreeNode parentnode = node.Parent;
								com.tormelin.QueryNode parent = (com.tormelin.QueryNode) parentnode.Tag;
								// The matching part is found by reference and only the first match
								// is replaced. The tree node's tag is updated too, so model and
								// tree agree.
								com.tormelin.QueryPart[] parts = parent.getQueryParts();
								for (int i = 0; i < parts.Length; i++)
								{
									if (parts[i] == pa)
									{
										parts[i] = part;
										node.Tag = part;
										break;
									}
								}
							}
							// Runs even when the selection is not a part.
							applyNodeUI(node);
						}
					}
					
					/// <summary> Adds a query PART - which cannot have children - to the parts of the
					/// given query node, and adds a tree node for it below the given tree node.
					/// 
					/// </summary>
					private void  addQueryPart(System.Windows.Forms.TreeNode node, com.tormelin.QueryNode parent, com.tormelin.QueryPart part)
					{
						com.tormelin.QueryPart[] qp = parent.getQueryParts();
						// The array grows by one and the new entry goes last. For example, 3 parts
						// become 4, with the new part at index 3.
						com.tormelin.QueryPart[] finals = new com.tormelin.QueryPart[qp.Length + 1];
						System.Array.Copy(qp, 0, finals, 0, qp.Length);
						finals[finals.Length - 1] = part;
						parent.setQueryParts(finals);
						addQueryPart(node, part, getTreeBuilder());
					}
					
					private void  addQueryNode(System.Windows.Forms.TreeNode parentnode, com.tormelin.QueryNode parent, com.tormelin.QueryNode node)
					{
						com.tormelin.QueryNode[] qn = parent.getQueryNodes();
						com.tormelin.QueryNode[] finals = new com.tormelin.QueryNode[qn.Length + 1];
						System.Array.Copy(qn, 0, finals, 0, qn.Length);
						finals[finals.Length - 1] = node;
						parent.setQueryNodes(finals);
						addQueryNode(parentnode, node, getTreeBuilder());
					}
					
					private System.Object addQueryPart(System.Windows.Forms.TreeNode node, com.tormelin.QueryPart part, com.elrevia.tormelin.gui.model.TreeBuilder builder)
					{
						System.Object o = builder.createNode(part);
						builder.addChild(node, o);
						applyNodeUI((System.Windows.Forms.TreeNode) o);
						// Returns the parent tree node, not the newly created child.
						return node;
					}
					
					private System.Object addQueryNode(System.Windows.Forms.TreeNode node, com.tormelin.QueryNode qn, com.elrevia.tormelin.gui.model.TreeBuilder builder)
					{
						// The whole subtree under qn is built through the model, not just one
						// node.
						System.Object o = m_model.buildTree(qn, builder);
						builder.addChild(node, o);
						applyNodeUI((System.Windows.Forms.TreeNode) o);
						return node;
					}
					
					/// <summary> Removes the selected node from the tree, unless it has no parent.
					/// </summary>
					public virtual void  removeSelectedNode()
					{
						System.Windows.Forms.TreeNode node = this.SelectedNode;
						if (node != null)
						{
							// The root has no parent, so it can never be removed here.
							System.Windows.Forms.TreeNode parent = node.Parent;
							if (parent != null)
								removeNode(parent, node);
						}
					}
					
					
					private void  removeNode(System.Windows.Forms.TreeNode parent, System.Windows.Forms.TreeNode removenode)
					{
						// The parent's tag must be a QueryNode. Every entry that is the same
						// reference as the removed object is dropped. For example, [a, b, c]
						// without b gives [a, c].
						com.tormelin.QueryNode pa = (com.tormelin.QueryNode) parent.Tag;
						System.Object o = removenode.Tag;
						if (o is com.tormelin.QueryPart)
						{
							com.tormelin.QueryPart part = (com.tormelin.QueryPart) o;
							com.tormelin.QueryPart[] parts = pa.getQueryParts();
							System.Collections.ArrayList v = new System.Collections.ArrayList();
							for (int i = 0; i < parts.Length; i++)
							{
								if (part != parts[i])
									v.Add(parts[i]);
							}
							com.tormelin.QueryPart[] finals = new com.tormelin.QueryPart[v.Count];
							v.CopyTo(finals, 0);
							pa.setQueryParts(finals);
							// The tree node is detached only after the model array is rewritten.
							removenode.Nodes.Clear();
							removenode.Remove();
						}
						else if (o is com.tormelin.QueryNode)
						{
							com.tormelin.QueryNode removeNode = (com.tormelin.QueryNode) o;
							com.tormelin.QueryNode[] nodes = pa.getQueryNodes();
							System.Collections.ArrayList v = new System.Collections.ArrayList();
							for (int i = 0; i < nodes.Length; i++)
							{
								if (removeNode != nodes[i])
									v.Add(nodes[i]);
							}
							com.tormelin.QueryNode[] finals = new com.tormelin.QueryNode[v.Count];
							v.CopyTo(finals, 0);
							pa.setQueryNodes(finals);
							removenode.Nodes.Clear();
							removenode.Remove();
						}
					}
					
					[com.ms.vjsharp.cor.JavaFlags(4)]
					public override int getImageIndex(System.Object type)
					{
						// Indices are positions in the QueryTree.gif strip, so the order here must
						// match it. Unknown types give -1.
						if (type == com.elrevia.tormelin.gui.view.QueryTreeView.AND_UNSELECTED)
							return 0;
						if (type == com.elrevia.tormelin.gui.view.QueryTreeView.AND_SELECTED)
							return 1;
						if (type == com.elrevia.tormelin.gui.view.QueryTreeView.OR_UNSELECTED)
							return 2;
						if (type == com.elrevia.tormelin.gui.view.QueryTreeView.OR_SELECTED)
							return 3;
						if (type == com.elrevia.tormelin.gui.view.QueryTreeView.QUERY_PART_UNSELECTED)
							return 4;
						if (type == com.elrevia.tormelin.gui.view.QueryTreeView.QUERY_PART_SELECTED)
							return 5;
						if (type == com.elrevia.tormelin.gui.view.QueryTreeView.NOT_UNSELECTED)
							return 6;
						if (type == com.elrevia.tormelin.gui.view.QueryTreeView.NOT_SELECTED)
							return 7;
						return - 1;
					}
					
					[com.ms.vjsharp.cor.JavaFlags(4)]
					public override System.Windows.Forms.TreeNode buildTreeNodes()
					{
						// An empty placeholder keeps m_rootNode non-null when there is no root.
						if (m_root == null)
							return (m_rootNode = new System.Windows.Forms.TreeNode());
						else
						{
							m_rootNode = (System.Windows.Forms.TreeNode) m_model.buildTree(m_root, getTreeBuilder());
							return m_rootNode;
						}
					}
					
					[com.ms.vjsharp.cor.JavaFlags(4)]
					public override com.elrevia.tormelin.gui.view.TreeNodeView getTreeView()
					{
						return m_view;
					}
					
					[com.ms.vjsharp.cor.JavaFlags(4)]
					public override bool sameObject(System.Object argument, System.Object tag)
					{
						// Calls Equals on argument, so argument must not be null.
						return argument.Equals(tag);
					}
					
					[com.ms.vjsharp.cor.JavaFlags(4)]
					public override System.String[] getIconStripNames()
					{
						return new System.String[]{"QueryTree.gif"};
					}
					
					[com.ms.vjsharp.cor.JavaFlags(4)]
					public override bool getShowRootNodes()
					{
						return true;
					}
					
					/// <summary> Drag handler</summary>
					public virtual void  item_Drag(System.Object obj, System.Windows.Forms.ItemDragEventArgs args)
					{
						// Drags the selected node rather than args.Item, and the root is never
						// dragged.
						System.Windows.Forms.TreeNode copy = this.SelectedNode;
						if (copy != null)
						{
							if (copy == m_rootNode)
								return ;
							else
							{
								// The old parent is read before the drag, because drag_Drop
								// attaches a newly built node and this one must still be removed
								// from its old place.
								System.Windows.Forms.TreeNode parent = copy.Parent;
								// Blocks until the drop finishes. Removal follows only a completed
								// Move, so a refused drop leaves the node in place.
								System.Windows.Forms.DragDropEffects e = this.DoDragDrop(copy, System.Windows.Forms.DragDropEffects.Move);
								if (e.Equals(System.Windows.Forms.DragDropEffects.Move))
									removeNode(parent, copy);
							}
						}
					}
					
					/// <summary> Drag handler</summary>
					public virtual void  drag_Enter(System.Object obj, System.Windows.Forms.DragEventArgs args)
					{
						canAcceptDrop(args);
					}
					
					
					
					/// <summary> Drag handler</summary>
					public virtual void  drag_Over(System.Object obj, System.Windows.Forms.DragEventArgs args)
					{
						canAcceptDrop(args);
					}
					
					private void  canAcceptDrop(System.Windows.Forms.DragEventArgs args)
					{
						// Drag coordinates are in screen space. Only QueryNode targets accept a
						// drop, because parts cannot hold children.
						System.Drawing.Point cp = this.PointToClient(new System.Drawing.Point(args.X, args.Y));
						System.Windows.Forms.TreeNode node = this.GetNodeAt(cp);
						if (node != null && node.Tag is com.tormelin.QueryNode)
						{
							setEffectsAllowed(args);
						}
						else
							args.Effect = System.Windows.Forms.DragDropEffects.None;
					}
					
					/// <summary> Check the effect allowed</summary>
					public virtual void  setEffectsAllowed(System.Windows.Forms.DragEventArgs args)
					{
						// Move is set only when the source allows it. Otherwise Effect is left
						// unchanged.
						if ((args.AllowedEffect & System.Windows.Forms.DragDropEffects.Move).Equals(System.Windows.Forms.DragDropEffects.Move))
							args.Effect = System.Windows.Forms.DragDropEffects.Move;
					}
					
					/// <summary> Drag handler</summary>
					public virtual void  drag_Drop(System.Object obj, System.Windows.Forms.DragEventArgs args)
					{
						// Effect holds the last DragOver decision.
						if (args.Effect.Equals(System.Windows.Forms.DragDropEffects.None))
							return ;
						
						System.Drawing.Point cp = this.PointToClient(new System.Drawing.Point(args.X, args.Y));
						System.Windows.Forms.TreeNode item = this.GetNodeAt(cp);
						com.tormelin.QueryNode node = null;
						if (item != null)
						{
							node = (com.tormelin.QueryNode) item.Tag;
							if (node == null)
							{
								args.Effect = System.Windows.Forms.DragDropEffects.None;
								return ;
							}
						}
						else
						{
							args.Effect = System.Windows.Forms.DragDropEffects.None;
							return ;
						}
						
						// Only TreeNode data is taken, which excludes drops from other sources.
						if (args.Data.GetDataPresent(m_rootNode.GetType()))
						{
							System.Windows.Forms.TreeNode copynode = (System.Windows.Forms.TreeNode) args.Data.GetData(m_rootNode.GetType());
							// A drop onto the node's current parent is refused. The None effect
							// also stops item_Drag from removing the node.
							if (item.Equals(copynode.Parent))
							{
								args.Effect = System.Windows.Forms.DragDropEffects.None;
								return ;
							}
							// A drop onto the node itself or one of its descendants is refused.
							for (System.Windows.Forms.TreeNode t = item; t != null; t = t.Parent)
							{
								if (t == copynode)
								{
									args.Effect = System.Windows.Forms.DragDropEffects.None;
									return ;
								}
							}
							
							System.Object o = copynode.Tag;
							if (o is com.tormelin.QueryPart)
							{
								com.tormelin.QueryPart part = (com.tormelin.QueryPart) o;
								addQueryPart(item, node, part);
							}
							else if (o is com.tormelin.QueryNode)
							{
								com.tormelin.QueryNode querynode = (com.tormelin.QueryNode) o;
								addQueryNode(item, node, querynode);
							}
						}
					}
					
					public virtual System.Drawing.Size getPreferredSize()
					{
						// Fixed 400x300 preferred size for the tree.
						return new System.Drawing.Size(400, 300);
					}
				}
			}
		}
	}
}
