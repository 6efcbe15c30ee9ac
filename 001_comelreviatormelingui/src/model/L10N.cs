using System;
using java.text;
using java.util;
using StringImpl = com.ms.vjsharp.lang.StringImpl;
using QuickSort = com.tormelin.util.QuickSort;
using SortCompare = com.tormelin.util.SortCompare;

namespace com.elrevia.tormelin.gui.model
{
	/**
	 * L10N provides various localization helpers.
	 */
	
	public class L10N
	{
		private const string SINGLE_ARG = "{0}";
		private static Collator m_collator = null;
		
		/// <summary>
		/// File properties that follow the working file, by name, mapped to the file state they
		/// apply to (see SDKDisplayNames.displayEmptyString). None are listed.
		/// </summary>
		public static readonly com.elrevia.tormelin.gui.util.ObjectMap SYNCH_PROPERTIES = new com.elrevia.tormelin.gui.util.ObjectMap();
		
		/**
		 * Method formatNumber
		 *
		 * @return  java.lang.String
		 */
		public static String formatNumber(java.lang.Number n)
		{
			// Formats through a single-argument message pattern so the number gets the default
			// locale's grouping and digits.
			return java.text.MessageFormat.format(SINGLE_ARG, new Object[] {n});
		} // method formatNumber
		
		
		/**
		 * Method formatInt
		 *
		 * @return  java.lang.String
		 */
		public static String formatInt(int n)
		{
			return formatNumber(new java.lang.Integer(n));
		} // method formatInt
		
		
		// --- sort array of CAPs
		public static void  sort(object[] data, StringView view)
		{
			// The collator may be null, in which case comparison falls back to lowercase ordinal
			// order.
			Collator coll = getCollator();
			QuickSort.sortArray(data, new CollatorCompare(view, coll));
		}


		public class CollatorCompare : SortCompare
		{
			public virtual int compare(object a, object b)
			{
				String s1 = view.getText(a);
				String s2 = view.getText(b);
				// A null text sorts as an empty string rather than failing.
				if (s1 == null)
					s1 = "";
				if (s2 == null)
					s2 = "";
				if (coll != null)
					return coll.compare(s1, s2);
				else
					return StringImpl.compareTo(StringImpl.toLowerCase(s1), StringImpl.toLowerCase(s2));
			}
			public readonly /*final*/ Collator coll;
			public readonly /*final*/ StringView view; public CollatorCompare(StringView view, Collator coll)
			{
				this.view = view;
				this.coll = coll;
			}
		}

		public class ToStringView : StringView
		{
			public virtual string getText(object o)
			{
				return o.ToString();
			}
		}
		public static void  sort(String[] data)
		{
			sort(data, new ToStringView());
		}
		
		/**
		 * Return the instance of Collator appropriate for the
		 * locale
		 *
		 * @return the (caching) Collator
		 */
		public static Collator getCollator()
		{
			// Returns the cached field, which is only ever null here; createCollator does not
			// store its result.
			return m_collator;
		}

		public static Collator createCollator(bool caseSensitive)
		{
			Locale locale = Locale.getDefault();
			String language = locale.getLanguage();
			Collator coll = null;

			// English gets no collator at all, so callers use the lowercase comparison instead.
			if (!StringImpl.equals(language, "en"))
			{
				coll = Collator.getInstance(locale);
				if (coll != null)
				{
					// PRIMARY ignores case and accents, while IDENTICAL tells apart every
					// difference.
					coll.setStrength(caseSensitive ? Collator.IDENTICAL : Collator.PRIMARY);

					// Japanese uses full decomposition so compatibility forms such as half-width
					// characters compare equal to their normal forms.
					if (StringImpl.equals(language, "ja"))
						coll.setDecomposition(Collator.FULL_DECOMPOSITION);
					else
						coll.setDecomposition(Collator.CANONICAL_DECOMPOSITION);
				}
			}
			return coll;
		}
	}
}
