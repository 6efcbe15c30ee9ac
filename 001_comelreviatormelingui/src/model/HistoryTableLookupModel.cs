/*
 * Finds items by view version, scanning from the last item backward so the latest match wins; -1
 * means no item matched.
 */
namespace com.elrevia.tormelin.gui.model
{
	public class HistoryTableLookupModel:TableLookupModel
	{
		public HistoryTableLookupModel(ViewMemberList items):base(items)
		{
			m_items = items;
		}
		
		public override int indexInItemList(int versionVersion)
		{
			int i = ((com.tormelin.TormeLinCollection) m_items).size() - 1;
			while (i >= 0 && m_items.getAt(i).getViewVersion() != versionVersion)
				i += - 1;
			return i;
		}
		
		/// <summary>
		/// The id must be a VersionedObject, and its view version is what the scan searches for.
		/// </summary>
		public override int indexInItemList(object id)
		{
			int i = ((com.tormelin.TormeLinCollection) m_items).size() - 1;
			com.tormelin.VersionedObject obj = (com.tormelin.VersionedObject) id;
			
			int desiredVersion = obj.getViewVersion();
			while (i >= 0 && m_items.getAt(i).getViewVersion() != desiredVersion)
				i += - 1;
			return i;
		}
		
		private ViewMemberList m_items;
	}
}
