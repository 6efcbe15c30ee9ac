namespace com.elrevia.tormelin.gui.util
{
	/// <summary> Defines logical identifiers for specifying label update behavior.
	///
	/// </summary>
	public class LabelScopes
	{
		/// <summary> Label scope identifier for specifying that a labeling operation
		/// applies to the item only.
		///
		/// </summary>
		public const int ScopeItemOnly = 0;
		/// <summary> Label scope identifier for specifying that a labeling operation
		/// applies to the item and its contents.
		///
		/// </summary>
		public const int ScopeItemAndContents = 1;
		/// <summary> Label scope identifier for specifying that a labeling operation
		/// applies to the item and its subtree (descendants in the viewpoint).
		///
		/// </summary>
		public const int ScopeItemTree = 2;
	}
}
