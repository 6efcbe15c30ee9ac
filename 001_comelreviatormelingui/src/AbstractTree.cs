using System;
using System.Windows.Forms;
using System.Drawing;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui
{	
	/// <summary>
	/// Base tree control whose nodes, labels, fonts and icons are supplied by subclasses
	/// through getImageIndex, getTreeView, sameObject, getIconStripNames, buildTreeNodes
	/// and getShowRootNodes.
	/// </summary>
	public abstract class AbstractTree : System.Windows.Forms.TreeView
	{
		private System.ComponentModel.Container components = null;
        private System.Drawing.Font m_boldFont = null;
        private System.Drawing.Font m_regularFont = null;
		/// <summary>
		/// Tree builder used to rebuild this tree.
		/// </summary>
		public TreeBuilder m_builder = new TreeNodeBuilder();
		private bool m_suspend = false;
        public ErrorHandlerImpl m_handler;
		
		public AbstractTree()
		{
			m_handler = new ErrorHandlerImpl(this);
			InitializeComponent();

            // These handlers are wired before the image list and fonts are set up, and they stay
            // attached for the life of the control.
            BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(before_Selection);
            AfterSelect += new System.Windows.Forms.TreeViewEventHandler(after_Selection);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(mouse_Down);

			//setup the ImageStrip.
			String [] iconNames = getIconStripNames();
			// When no names are returned the tree has no ImageList, so any image index set later
			// in applyNodeUI refers to no image.
			if (iconNames != null)
			{
				ImageList = new System.Windows.Forms.ImageList();
				for (int i=0; i<iconNames.Length; i++) 
				{
					// AddStrip cuts each bitmap into images of the list's ImageSize width and
					// appends them, so indices run on across strips in name order; a missing
					// resource is skipped and shifts the indices of every later strip.
					Bitmap ib = createIcon(iconNames[i]);
					if (ib != null) ImageList.Images.AddStrip(ib);
				}
			}
			
			//setup the fonts
            
			m_regularFont = this.Font;
			m_boldFont = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.Font = m_boldFont;
		}
		
		public virtual TreeBuilder getTreeBuilder() 
		{
			return m_builder;
		}
		
		private Bitmap createIcon(String name)
		{
			System.Reflection.Assembly assembly = this.GetType().Assembly;
			// The type overload prefixes the namespace of the runtime subclass, so the name
			// "x.bmp" resolves to "<that namespace>.images.x.bmp" in the subclass's assembly.
			System.IO.Stream stream = assembly.GetManifestResourceStream(this.GetType(), 
                                                                         "images." + name);
			if (stream == null) return null;	// failed to get image from DLL
			return new Bitmap(stream);
		}
        #region Component Designer generated code
	
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Mono answers SelectedNode without a handle (a closed dialog's tree) with the node set
		/// before the first handle, and selects that node again on a new handle: keep the node
		/// selected when the handle goes, for both.
		/// </summary>
		private TreeNode m_selectedOnDestroy = null;

		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// The selected node is read before the base handler tears the handle down, and it is
			// restored only if the handle is really gone afterwards.
			if (m.Msg == 0x0002) m_selectedOnDestroy = this.SelectedNode;
			base.WndProc(ref m);
			if (m.Msg == 0x0002 && !this.IsHandleCreated) this.SelectedNode = m_selectedOnDestroy;
		}

		protected override void CreateHandle()
		{
			// The node is reselected only while it still belongs to this tree; a node removed
			// since the handle was lost is ignored.
			if (m_selectedOnDestroy != null && m_selectedOnDestroy.TreeView == this) this.SelectedNode = m_selectedOnDestroy;
			base.CreateHandle();
		}
        
		/// <summary>
		/// Required method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}

		#endregion
		
		public virtual void SuspendTreeRefresh() 
		{
			// A plain flag, not a counter: one ResumeTreeRefresh ends any number of suspends.
			m_suspend = true;
		}
		
		public virtual void ResumeTreeRefresh() 
		{
			m_suspend = false;
			// Resuming always rebuilds, even if nothing changed while suspended.
			refreshTree();
		}
		
		public virtual void refreshTree() 
		{
			// While suspended, calls are dropped rather than queued; ResumeTreeRefresh performs
			// the single catch-up rebuild.
			if (m_suspend) return;
			
			try
			{
				// The finally block pairs these calls with ResumeLayout and EndUpdate even when
				// buildTreeNodes or a subclass view throws.
				BeginUpdate();
				SuspendLayout();
				
				Nodes.Clear();
				TreeNode tn = buildTreeNodes();
                
				// The root is styled here as well as its descendants, because it may be hidden and
				// only its children added below.
				applyNodeUI(tn);
				updateNodeUI(tn.Nodes);
				
				if (getShowRootNodes() == true) Nodes.Add(tn);
				else
				{
					TreeNodeCollection col = tn.Nodes;
					int size = col.Count;
					for (int i=0; i<size; i++) Nodes.Add(col[i]);
				}
			}
			finally
			{
				ResumeLayout();
				EndUpdate();
			}
		}
		
		public virtual void mouse_Down(object obj, MouseEventArgs args) 
		{
			if (args.Button.Equals(MouseButtons.Right)) 
			{
				Point p = new Point(args.X, args.Y);
				this.PointToClient(p);
				TreeNode nd = GetNodeAt(p);
				if(nd==null) return;           
				// Selection moves only when the click falls on the node's own text and icon
				// bounds, not merely on its row, so a right-click elsewhere keeps the current
				// selection.
				if (nd.Bounds.Contains(p) && this.SelectedNode!=nd) this.SelectedNode = nd;
			}
		}
        
		public virtual void before_Selection(object obj , TreeViewCancelEventArgs args)
		{
			TreeNode nd  = this.SelectedNode;
			if (nd!=null) 
			{
				// The outgoing node loses its manual highlight here, and after_Selection paints
				// the incoming one, so only one node carries highlight colours.
				nd.BackColor=base.BackColor;
				nd.ForeColor = base.ForeColor;
			}
		}
		
		public virtual void after_Selection(object obj , TreeViewEventArgs args) 
		{
			TreeNode nd  = this.SelectedNode;
			if (nd!= null) 
			{
				nd.BackColor=System.Drawing.SystemColors.Highlight;
				nd.ForeColor = System.Drawing.SystemColors.HighlightText;
			}
		}
		
		public virtual object getDragUserObject(ItemDragEventArgs args) 
		{
			if (args == null) return null;
			
			Object item = args.Item;
			if (item == null) return null;
			
			// Only tree nodes yield their Tag; any other dragged item gives null.
			if (item is System.Windows.Forms.TreeNode) {
				System.Windows.Forms.TreeNode nd = (System.Windows.Forms.TreeNode)item;
				Object o = nd.Tag;
				return o;
			}
			return null;
		}
		
		public virtual object getUserObject(System.Windows.Forms.TreeNode nd) 
		{
			if (nd == null) return null;
			return nd.Tag;
		}
		
		public virtual Object  getSelectedUserObject() 
		{
			TreeNode nd = this.SelectedNode;
			if(nd == null) return null;
			return nd.Tag;
		}
		
		public virtual bool setSelectedUserObject(Object o, bool scrollToItem) 
		{
			// Lookup goes through findNode, so it may expand parents along a subclass-supplied
			// path even when no node matches.
			TreeNode nd = findNode(o);
			if (nd != null) 
			{
				this.SelectedNode = nd;
				if (scrollToItem) nd.EnsureVisible();
				return true;
			}
			return false;
		}
		
		public virtual bool setSelectedUserObject(Object o) 
		{
			return setSelectedUserObject(o,true);
		}
		
		public virtual void removeNode(Object o) 
		{
			removeNode(o, this.Nodes);
		}
		
		private void removeNode(Object o, TreeNodeCollection col) 
		{
			int size = col.Count;
			// At each level at most one matching child is removed and its subtree is not searched,
			// but the loop in the caller continues, so matches in other branches are also removed.
			for(int i=0; i<size; i++) 
			{
				TreeNode child = col[i];
				if(child != null && sameObject(o, child.Tag)) {
					col.Remove(child);
					return;
				}
				removeNode(o, child.Nodes);
			}
		}
		
		public virtual java.util.Vector[] getNodeNamesAndObjects(Object o) 
		{
			// Returning null makes findNode fall back to a full depth-first search. An override
			// returns two parallel vectors, names in [0] and objects in [1], with index 0
			// describing the top node.
			return null;
		}
		
		public virtual java.util.Vector collectExpandedObjects() 
		{
			java.util.Vector v = new java.util.Vector();
			TreeNode n = getTopNode();
			// The search starts below the top node, so the top node itself is never recorded, and
			// only the first root is visited when several roots are shown.
			if (n != null) collectExpandedObjects(v, n.Nodes);
			return v;
		}
		
		private void collectExpandedObjects(java.util.Vector v, TreeNodeCollection nodes) 
		{
			int size = nodes.Count;
			for (int i=0; i<size; i++) 
			{
				TreeNode node = nodes[i];
				// Collapsed nodes end the descent, so the list is in pre-order and every parent
				// comes before its children; expandObjects relies on this to expand parents first.
				if (node.IsExpanded) 
				{
					v.addElement(node.Tag);
					collectExpandedObjects(v, node.Nodes);
				}
			}
		}
		
		public virtual void expandObjects(java.util.Vector expandedlist) 
		{
			java.util.Enumeration e = expandedlist.elements();
			while (e.hasMoreElements()) 
			{
				Object o = e.nextElement();
				// Nodes are found again through sameObject on their tags, which lets a list
				// collected before refreshTree be applied to the rebuilt nodes.
				TreeNode n = findNode(o);
				if (n!=null) n.Expand();
			}
		}
		
		public virtual TreeNode findNode(System.Object o) 
		{
			java.util.Vector[] v = getNodeNamesAndObjects(o);
			if (v == null) return findNode(o, this.Nodes);
			
			java.util.Vector names = v[0];
			java.util.Vector objects = v[1];
			TreeNode n = null;
			
			TreeNode tn = getTopNode();
			if (tn == null) return null;
			
			System.String s = (System.String)names.get(0);
			// The first path name must equal the top node's text. For example, names
			// ["Root","A","B"] match top "Root", then its child "A" whose tag matches objects[1],
			// then returns "B" matched against objects[2].
			if (s.Equals(tn.Text)) 
			{
				if (names.size() == 1) 
				{
					if (sameObject(o, tn.Tag)) n = tn;
				}
				else n = findNodeUsingPath(tn, names, objects, 1);
			}
			return n;
		}
		
		public virtual TreeNode findNode(Object f, TreeNodeCollection col) 
		{
			int size = col.Count;
			for(int i=0; i<size; i++) 
			{
				TreeNode child = col[i];
				// A pre-order search: a node is checked before its children, and the first match
				// wins.
				if(child!=null && sameObject(f, child.Tag)) return child;
				TreeNode nd = findNode(f, child.Nodes);
				if(nd != null)return nd;
			}
			return null;
		}
		
		private TreeNode findNodeUsingPath(TreeNode parent, java.util.Vector nodeNames, 
                                           java.util.Vector nodeObjects, int pathIndex) 
		{
			// Each parent along the path is expanded before its children are scanned, even when
			// the path then fails to match.
			parent.Expand();
			System.String name = (System.String)nodeNames.get(pathIndex);
			Object o = nodeObjects.get(pathIndex);
			
			TreeNodeCollection nodes = parent.Nodes;
			int childSize = nodes.Count;
			for (int i=0 ; i<childSize ; i++) 
			{
				TreeNode child = nodes[i];
				System.String ctname = child.Text;
				// The name and the object must both match; a child with the right text but another
				// object is passed over.
				if (ctname.Equals(name) && sameObject(o, child.Tag)) 
				{
					if (pathIndex == nodeNames.size() - 1) return child;
					return findNodeUsingPath(child, nodeNames, nodeObjects, pathIndex + 1);
				}
			}
			return null;
		}
		
		public virtual TreeNode getTopNode() 
		{
			TreeNodeCollection col = this.Nodes;
			if (col.Count == 0) return null;
			TreeNode theNode = col[0];
			TreeNode lastResult = theNode;
			// This walks Parent links up to the root, which is the first entry of Nodes.
			while (theNode != null) 
			{
				lastResult = theNode;
				theNode = theNode.Parent;
			}
			return lastResult;
		}
		
		public virtual void updateNodeUI() 
		{
			updateNodeUI(this.Nodes);
		}
		
		public virtual void updateNodeUI(TreeNodeCollection col) 
		{
			int size = col.Count;
			for (int i=0; i<size; i++) 
			{
				TreeNode node = col[i];
				if (node != null) 
				{
					applyNodeUI(node);
					updateNodeUI(node.Nodes);
				}
			}
		}
		
		public virtual void updateNodeUI(TreeNode node)
		{
			applyNodeUI(node);
			updateNodeUI(node.Nodes);
		}

        public virtual void applyNodeUI(TreeNode nd) 
        {
            Object o = nd.Tag;
            // Nodes without a tag keep whatever text, font and icon they were built with.
            if (o == null) return;
            TreeNodeView v = getTreeView();
            nd.Text = v.getText(o);
            nd.NodeFont = (v.isBold(o) == false) ? m_regularFont : m_boldFont;
            int idx = getImageIndex(v.getNodeType(o));
            // The same index is used for both states, so the icon does not change when the node is
            // selected.
            nd.ImageIndex = idx;
            nd.SelectedImageIndex = idx;
        }

		/// <summary>
		/// This must return an index into the images appended from getIconStripNames, in strip
		/// order.
		/// </summary>
		public abstract int getImageIndex(Object nodeType);
		public abstract TreeNodeView getTreeView();
		public abstract bool sameObject(Object argument, Object tag);
		public abstract String[] getIconStripNames();
		/// <summary>
		/// The returned node is the root; refreshTree decides whether it or only its children are
		/// shown, as getShowRootNodes directs.
		/// </summary>
		public abstract TreeNode buildTreeNodes();
		public abstract bool getShowRootNodes();
	}
}
