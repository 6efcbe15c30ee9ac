namespace com.elrevia.tormelin.gui.model
{
	using ObjectList = com.elrevia.tormelin.gui.util.ObjectList;
	
	/// <summary> This class is a node in a tree, with a CheckBox, and has a value of selected or not selected.
	/// 
	/// </summary>
	public class CheckboxNode
	{
		/// <summary> This method is needed to change the name of a node.
		/// 
		/// </summary>
		virtual public void  setName(System.String name)
		{
			m_name = name;
		}
		
		/// <summary> This holds the name that is displayed in the tree.
		/// 
		/// </summary>
		private System.String m_name;
		
		/// <summary> This holds the object that the node represents.
		/// 
		/// </summary>
		private System.Object m_object;
		
		/// <summary> This holds whether or not the CheckBox is checked in the tree.
		/// 
		/// </summary>
		private bool m_selected;
		
		/// <summary> This holds whether or not a node is enabled or disabled.
		/// 
		/// </summary>
		private bool m_enabled;
		
		/// <summary> This holds the children of the node.
		/// 
		/// </summary>
		private ObjectList m_children;
		
		/// <summary> This constructor creates a node for the given object.  
		/// It is assumed that the node is enabled to begin with.
		/// 
		/// </summary>
		/// <param name="object_Renamed">  This is the object that the checkbox represents
		/// </param>
		/// <param name="name">    This is the name of the check box
		/// </param>
		/// <param name="selected">This says whether or not the node is selected initially
		/// 
		/// </param>
		public CheckboxNode(System.Object object_Renamed, System.String name, bool selected)
		{
			// New nodes start enabled even when not selected; a parent's selection only affects
			// them once setSelected is called on it.
			m_enabled = true;
			m_children = new ObjectList();
			m_selected = selected;
			m_object = object_Renamed;
			m_name = name;
		}
		
		/// <summary> This method returns the object that is bound to the CheckboxNode object. 
		/// 
		/// </summary>
		/// <returns> The Object bound to this CheckboxNode
		/// </returns>
		public virtual System.Object getObject()
		{
			return m_object;
		}
		
		/// <summary> This method gets whether or not the the node is selected.
		/// 
		/// </summary>
		/// <returns> True if the node is selected, false if not.
		/// 
		/// </returns>
		public virtual bool isSelected()
		{
			return m_selected;
		}
		
		/// <summary> This method sets the node as selected or not selected.
		/// 
		/// </summary>
		/// <param name="selected">Set to true if the node should be selected, false if not
		/// 
		/// </param>
		public virtual void  setSelected(bool selected)
		{
			// Only this node's flag changes; the children are then enabled or disabled to match,
			// so unchecking a parent greys out its direct children without unchecking them.
			m_selected = selected;
			// Need to enable Children if parent is enabled/disabled.
			enableChildren(m_selected);

		}
		
		/// <summary> This method gets whether or not the node is enabled.
		/// 
		/// </summary>
		/// <returns> True if the node is enabled, false otherwise
		/// 
		/// </returns>
		public virtual bool isEnabled()
		{
			return m_enabled;
		}
		
		/// <summary> This method sets the node to be either enabled or disabled.
		/// 
		/// </summary>
		/// <param name="enabled">True to enable the node, false to disable
		/// 
		/// 
		/// </param>
		public virtual void  setEnabled(bool enabled)
		{
			m_enabled = enabled;
		}

		/// <summary> This method gets the text to be displayed next to the checkbox.
		/// 
		/// </summary>
		/// <returns> The text to be displayed
		/// 
		/// </returns>
		public override System.String ToString()
		{
			return m_name;
		}
		
		/// <summary> This method determines whether or not two CheckboxNodes are equal, based on their objects
		/// and their names.
		/// 
		/// </summary>
		/// <param name="obj">An object to check against
		/// 
		/// </param>
		public  override bool Equals(System.Object obj)
		{
			// Equals is overridden without GetHashCode, so two equal nodes may land in different
			// buckets of a hash-based collection.
			if (obj is CheckboxNode)
			{
				CheckboxNode node = (CheckboxNode) obj;
				// getObject() is dereferenced on the other node, so comparing against a node built
				// with a null object throws rather than returning false.
				if (node.getObject().Equals(getObject()) && node.ToString().Equals(ToString()))
					return true;
			}
			return false;
		}
		
		/// <summary> This method sets the children of a node to be either enabled or disabled.
		/// 
		/// </summary>
		/// <param name="enable">True to enable, false to disable
		/// 
		/// </param>
		public virtual void  enableChildren(bool enable)
		{
			// Only direct children are touched; grandchildren keep their own enabled state because
			// setEnabled does not recurse.
			System.Int32 max = m_children.size();
			for (System.Int32 i = 0; i < max; i++)
			{
				CheckboxNode node = (CheckboxNode) m_children.get(i);
				node.setEnabled(enable);
			}
		}
		
		/// <summary> This method adds a child CheckboxNode to the list of children of a node.
		/// 
		/// </summary>
		/// <param name="child">A CheckboxNode made to be a child of the node
		/// 
		/// </param>
		public virtual void  addChild(CheckboxNode child)
		{
			m_children.add(child);
		}
		
		/// <summary> This method removes a child CheckboxNode from the list of children of an node.
		/// 
		/// </summary>
		/// <param name="child">The CheckboxNode to remove as a node
		/// 
		/// </param>
		public virtual void  removeChild(CheckboxNode child)
		{
			// Removal goes through ObjectList, which may match by the Equals above, so a different
			// node with the same object and name can be removed instead.
			m_children.remove(child);
		}

		/// <summary> This method returns the ObjectList of children that the node has.
		/// 
		/// </summary>
		/// <returns> The node's children
		/// 
		/// </returns>
		public virtual ObjectList getChildren()
		{
			// The live list is returned, so callers that add to it bypass addChild and later
			// enable calls still reach those nodes.
			return m_children;
		}

		/// <summary>
		/// 
		/// </summary>
		/// <exception cref="CloneNotSupportedException">Clone not supported</exception>
		/// <returns></returns>
		public virtual System.Object MemberwiseClone()
		{
			// The runtime clone check runs first so a non-cloneable type fails the Java way before
			// the shallow copy; the copy shares m_children with the original.
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
