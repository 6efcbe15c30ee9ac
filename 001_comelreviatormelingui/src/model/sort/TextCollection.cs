/*
 * Keeps one display string per list row for a property and compares rows by those strings. It uses
 * the L10N collator for the grouping's case setting, or ordinal comparison when no collator comes
 * back. The constructor fills the strings in list order, and reorder moves them to follow the
 * sorted list.
 */
using System;
using java.text;
using java.util;
using com.tormelin;
using static com.tormelin.Filter;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui.model.sort
{
	public class TextCollection : PropertySortCollection
	{
		private String[] m_dest;
		private bool m_ascending = true;
		private Collator m_collator = null;
		private static String EMPTY = "";
		
		public TextCollection(ViewMemberList list, Grouping info, com.tormelin.Property prop) :
			base(list, info, prop)
		{
			m_collator = L10N.createCollator(info.isCaseSensitive());
			m_ascending = info.isAscending();
			int size = list.size();
			m_dest = new String[size];
			String val = null;
			// Lowercasing is needed only when there is no collator to deal with case itself.
			bool toLower = m_collator == null && !info.isCaseSensitive();
			
			// For Folder Path, the display value is worked out again only when the parent folder
			// differs from the previous row's, so consecutive rows in one folder share a single
			// string instance. Disembodied items get the shared empty string and clear the
			// remembered folder.
			if ("Folder Path".Equals(prop.getName())) {
				com.tormelin.Folder folder = null;
				for (int i = 0; i < size; i++) {
					Item item = (Item)list.getAt(i);
					if (item.isDisembodied()) {
						val = EMPTY;
						folder = null;
					} else {
						com.tormelin.Folder newFolder = item.getParentFolder();
						if (!ReferenceEquals(folder, newFolder)) {
							folder = newFolder;
							val = SDKDisplayNames.getDisplayValue(item, prop);
							if (toLower) {
								val = val.ToLower(System.Globalization.CultureInfo.CurrentCulture);
							}
						}
					}
					m_dest[i] = val;
				}
			} else {
				for (int i = 0; i < size; i++) {
					val = SDKDisplayNames.getDisplayValue(list.getAt(i), prop);
					if (toLower) {
						val = val.ToLower(System.Globalization.CultureInfo.CurrentCulture);
					}
					m_dest[i] = val;
				}
			}
		}
		
		public override void reorder(java.lang.Integer[] map)
		{
			String[] temp = new String[map.Length];
			for (int i = 0; i < map.Length; i++) {
				temp[i] = m_dest[map[i].intValue()];
			}
			m_dest = temp;
		}
		
		public override int compareDest(int x, int y)
		{
			String n1, n2;
			// Descending order swaps the operands instead of negating the result.
			if (m_ascending) {
				n1 = m_dest[x]; n2 = m_dest[y];
			}
			else {
				n1 = m_dest[y]; n2 = m_dest[x];
			}
			// The same string instance, such as a shared folder path, or two nulls, gives 0
			// without calling the collator.
			if (ReferenceEquals(n1, n2)){
				return 0;
			}
			if (m_collator != null) {
				return m_collator.compare(n1, n2);
			}			
			return String.CompareOrdinal(n1, n2);
		}		
	}
}
