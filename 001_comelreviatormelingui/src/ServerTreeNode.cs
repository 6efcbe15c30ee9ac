namespace com.elrevia.tormelin.gui
{
	using System;
	using System.Windows.Forms;
	using com.elrevia.tormelin;
	using com.tormelin;
	
	/// <summary>  ServerTreeNode provides implementation for a tree node designed
	/// to function along with ServerSelectionTree.  The ServerTreeNode itself is
	/// not a generic tree node in that it can only work along with 
	/// ServerSelectionTree.  
	/// </summary>
	public class ServerTreeNode : TreeNode
	{
		private const System.String EMPTY = "";
		private Server m_server = null;
		/// <summary>
		/// Starts as an empty string, so the server label format is never given null until
		/// setUserInfo(null) is called.
		/// </summary>
		private System.String m_userInfo = EMPTY;
		/// <summary>
		/// A flag set by callers; it is independent of TreeNode.IsExpanded.
		/// </summary>
		private bool m_expanded = false;
		
		public ServerTreeNode() : base()
		{
		}
		
		public virtual void  setServer(Server s)
		{
			m_server = s;
		}
		
		public virtual Server getServer()
		{
			return m_server;
		}
		
		public virtual void  setUserInfo(System.String info)
		{
			m_userInfo = info;
		}
		
		public virtual System.String getUserInfo()
		{
			return m_userInfo;
		}
		
		public virtual void  setExpanded(bool val)
		{
			m_expanded = val;
		}
		
		public virtual bool hasExpanded()
		{
			return m_expanded;
		}
		
		public virtual System.Object MemberwiseClone()
		{
			System.Object clone = base.MemberwiseClone();
			return clone;
		}
	}
}
