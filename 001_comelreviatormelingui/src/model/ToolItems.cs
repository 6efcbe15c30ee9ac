using com.tormelin.util;

namespace com.elrevia.tormelin.gui.model
{
	/// <summary>
	/// This wrapper class is used to associate an IViewMembers with an arbitrary
	/// source-type integer. Usually a constant of this class to indicate some UI
	/// behavior.
	/// </summary>
	/// <seealso cref="com.tormelin.ViewMember">
	/// </seealso>
	/// <seealso cref="com.tormelin.View#getMemberVersions(com.tormelin.ViewDate)">
	/// </seealso>
	/// <seealso cref="com.tormelin.View#getMemberVersions(com.tormelin.View)">
	/// </seealso>
	/// <seealso cref="com.tormelin.ViewMemberCollection#getHistory()">
	/// </seealso>
	/// <seealso cref="HistoryTable">
	/// </seealso>
	public class ToolItems
	{
		/// <summary>
		/// The UNRELATED and SAME constants are used to indicate which tool has
		/// indicated to a HistoryTable subscriber that some item or set of items
		/// has been selected. If this constant is set then REDIRECT indicates
		/// whether, the HistoryTable contents shoud be immediately redirected to
		/// another query-type because the number of items in the ItemList is
		/// different from the number of items the table is currently showing.
		/// 
		/// In particlar the two representation constants are never redirected, because the user can page
		/// through these queries, whereas there are no GUI elements for adding new
		/// rows to the local or repository result sets.
		/// </summary>
		/// <seealso cref="HistoryTable">
		/// </seealso>
		
		/// <summary> If this tool did not perform a query on this HistoryTable, then
		/// this constant is used to indicate that fact.
		/// </summary>
		/// <seealso cref="HistoryTable#setDisplayMode(int)">
		/// </seealso>
		public const int UNRELATED = 0;
		/// <summary> If this tool performed a query on this HistoryTable, and there
		/// is only one row in the ItemList, then this constant is used indicate
		/// that that this tool selected the same version that is already being
		/// displayed. This is only used by an IViewMemberHistoryQuery tool such
		/// as HistoryPanel.
		/// 
		/// If the ItemList being passed to ToolItems has exactly one item
		/// and this sourceType indicator is set, then it will be converted to
		/// UNRELATED.
		/// </summary>
		/// <seealso cref="HistoryTable#setDisplayMode(int)">
		/// </seealso>
		public const int SAME = 1;
		/// <summary> This constant is reserved for a future, behind-the-scenes, source-
		/// type version of IRepositoryQueryTool, in the same spirit as the
		/// UNRELATED and SAME constants.
		/// </summary>
		public const int ADDED = 2;
		/// <summary> This constant is reserved for a future, behind-the-scenes, source-
		/// type version of ILocalQueryTool, in the same spirit as the
		/// UNRELATED and SAME constants.
		/// </summary>
		public const int DELETED = 3;
		/// <summary> If some tool somewhere ever queries a recent history table and
		/// based on that set of versions infers that some material properties of
		/// that item have changed such that this object is substantially 'the
		/// same', even if its name has changed, and if possibly the other history
		/// went back far enough, and/or its attachment criteria would show other
		/// objects like this one as well, such that it might want to 'switch' to
		/// those past versions to show those items, and maybe all the intervening
		/// history that used to be enclosed with this one, then the publisher will
		/// set this flag and expect that any subscriber to such a ToolItems event
		/// will call History.getEnclosingViewMemberHistory.getEnclosedHistory or
		/// IViewMember.getHistory.viewOfThorough.
		/// </summary>
		public const int SAME_TIP = 4;
		/// <summary> A representation constant: the items come from a local (working
		/// folder) query, so a single file is compared with its working file.
		/// </summary>
		public const int WORKING = 5;
		/// <summary> A representation constant: the items come from a repository query,
		/// so of two files the second one's working file is the one compared.
		/// </summary>
		public const int REMOTE = 6;
		
		/// <summary>
		/// A list of the items to be displayed in HistoryTable.
		/// 
		/// </summary>
		private IViewMembers m_items;
		
		/// <summary>
		/// This constant indicates how the items selected by a ToolItems constructed
		/// by an ILocalQueryTool or an IRepositoryQueryTool should be interpreted.
		/// The values it takes on are one of the constants defined in this class.
		/// 
		/// </summary>
		public int m_sourceType;
		
		
		/// <summary>
		/// A zero-arg constructor to build items consisting of no items and
		/// UNRELATED as the sourceType
		/// 
		/// </summary>
		public ToolItems()
		{
			// The default is an empty list with UNRELATED, so getItems never returns null.
			m_items = new ViewMemberList();
			m_sourceType = UNRELATED;
		}
		
		
		/// <summary>Constructor for ToolItems.</summary>
		/// <param name="items">The items that will be displayed in the HistoryTable
		/// <param name="sourceType">The flag that tells HistoryTable how to interpret
		/// the values found in the items parameter.
		/// </param>
		public ToolItems(IViewMembers items, int sourceType)
		{
			// Null is rejected, so every instance holds a list.
			if (items == null)
				throw new java.lang.IllegalArgumentException("no items");
			
			// Only 0..6 (UNRELATED through REMOTE) are accepted. A new constant above REMOTE
			// needs this bound raised.
			if (sourceType < UNRELATED || sourceType > REMOTE)
				throw new java.lang.IllegalArgumentException("unknown sourceType");
			
			m_items = items;

			// SAME with exactly one item is stored as UNRELATED. For example, (1 item, SAME)
			// stores 0, while (3 items, SAME) keeps 1. This runs after validation, so only
			// accepted values are converted.
			if (sourceType == SAME && items.size() == 1)
				sourceType = UNRELATED;

			m_sourceType = sourceType;
		}
		
		/// <summary>Returns this ToolItems items to be displayed by HistoryTable</summary>
		/// <returns> IViewMembers
		/// </returns>
		public virtual IViewMembers getItems()
		{
			// Returns the same list instance given to the constructor, so changes to it show here.
			return m_items;
		}
		
		
		/// <summary>Returns this ToolItems sourceType, which hints to HistoryTable
		/// how to interpret its items.
		/// </summary>
		/// <returns> int
		/// </returns>
		public virtual int getSourceType()
		{
			return m_sourceType;
		}
	}
}
