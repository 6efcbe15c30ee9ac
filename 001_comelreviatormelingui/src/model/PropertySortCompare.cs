/*
 * Sorts objects by the display names of their properties. compare hands off to compareProperties,
 * which looks up each Property's display name and compares the two names. It returns 0 whenever
 * either argument is not a Property.
 */
namespace com.elrevia.tormelin.gui.model
{
	using System;
	using SortCompare = com.tormelin.util.SortCompare;
	
	//====================================================
	// PropertySortCompare
	//====================================================
	/** Compare objects that have properties
	*/
	public class PropertySortCompare : SortCompare
	{
		public virtual int compare(Object a, Object b)
		{
			return compareProperties(a, b);
		}
		
		//====================================================
		// PropertySortCompare.compareProperties
		//====================================================
		
		private static java.text.Collator m_collator = null;
		
		public static int compareProperties(Object a, Object b)
		{
			if (a is com.tormelin.Property && b is com.tormelin.Property)
			{
				com.tormelin.Property p1 = (com.tormelin.Property) a;
				com.tormelin.Property p2 = (com.tormelin.Property) b;
				
				String strA = SDKDisplayNames.getPropertyDisplayName(p1);
				String strB = SDKDisplayNames.getPropertyDisplayName(p2);
				
				// With no collator set, both names are lowercased in the current culture and
				// compared by character code, so "apple" sorts before "Banana".
				if (m_collator == null)
					return String.CompareOrdinal(strA.ToLower(System.Globalization.CultureInfo.CurrentCulture), strB.ToLower(System.Globalization.CultureInfo.CurrentCulture));
				else
					return m_collator.compare(strA, strB);
			}
			else
				return 0;
		}
	}
}
