namespace com.elrevia.tormelin.gui.model
{
	using System;
	using com.tormelin;
	using java.util;
	
	//====================================================
	// PropertyTranslationsModel
	//====================================================
	
	public class PropertyTranslationsModel
	{
		public PropertyTranslationsModel()
		{
			m_primaryTrans = null;
			m_enums = null;
			m_locales = new Locale[0];
		}
		
		public virtual void setTranslationsDisplay(Translations translations)
		{
			m_primaryTrans = translations;
			// Both setters regather, so m_locales always reflects whichever of translations and
			// enum values has been set so far.
			gatherLocales(m_primaryTrans, m_enums);
		}
		
		public virtual Translations getTranslationsDisplay()
		{
			return m_primaryTrans;
		}
		
		public virtual void setEnumValues(EnumeratedValue[] enums)
		{
			m_enums = enums;
			gatherLocales(m_primaryTrans, m_enums);
		}
		
		// code should not modify returned array
		public virtual EnumeratedValue[] getEnumValues()
		{
			return m_enums;
		}
		
		public virtual java.util.Locale[] getLocales()
		{
			return m_locales;
		}
		
		// returns unqualified default name, should *NEVER* return localized name
		public virtual String getDefaultName()
		{
			return (m_primaryTrans != null) ? m_primaryTrans.getDefault() : EMPTY;
		}
		
		public virtual String getTranslatedName(java.util.Locale locale)
		{
			return (m_primaryTrans != null) ? m_primaryTrans.getTranslation(locale) : EMPTY;
		}
		
		//====================================================
		// PropertyTranslationsModel.updateTranslatedName
		//====================================================
		
		// a blank/empty name removes the translations for the locale
		public virtual void updateTranslatedName(java.util.Locale loc, String name)
		{
			// empty string (0-length) means nothing is set, so it can be removed,
			// except for invariant, which we need to show as empty if it doesn't exist;
			// in that case we don't want to remove it but just explicitly set it to empty
			if (loc != null)
			{
				// The invariant locale is set to an empty string instead of being removed, so it
				// still shows as an empty entry.
				if (name.Length > 0 || loc.Equals(INVARIANT))
				{
					m_primaryTrans.setTranslation(loc, name);
				}
				else
				{
					// A zero-length name for any other locale removes that locale, not just its
					// text.
					m_primaryTrans.removeLocale(loc);
				}
			}
		}
		
		public virtual void removeFromTranslations(java.util.Locale l)
		{
			// m_primaryTrans must be set before this call; m_locales is not regathered here, so it
			// can still list the removed locale.
			m_primaryTrans.removeLocale(l);
			if (m_enums != null)
			{
				for (int i = 0; i < m_enums.Length; i++)
				{
					m_enums[i].getDisplayNameTranslations().removeLocale(l);
				}
			}
		}
		
		// --------
		// privates
		
		private const String EMPTY = "";
		
		/** Localized "Invariant Culture" */
		public static readonly java.util.Locale INVARIANT = new java.util.Locale("", "", "");
		
		// represents the Type Property Translations or the Property Translations
		private Translations m_primaryTrans;
		
		// if present, represents the Property Enumerated Values
		private EnumeratedValue[] m_enums;
		
		// list of locales, to avoid repeated gathering
		private java.util.Locale[] m_locales;
		
		private void gatherLocales(Translations display, EnumeratedValue[] enums)
		{
			java.util.Vector v = new java.util.Vector();
			if (display != null)
				gather(display, v);
			if (enums != null)
			{
				for (int i = 0; i < enums.Length; i++)
				{
					// Every enumerated value must have non-null display name translations, or
					// gather fails.
					gather(enums[i].getDisplayNameTranslations(), v);
				}
			}
			java.util.Locale[] locs = new java.util.Locale[v.size()];
			v.copyInto(locs);
			m_locales = locs;
		}
		
		private void gather(com.tormelin.Translations t, java.util.Vector v)
		{
			Locale[] tr = t.getLocales();

			for (int j = 0; j < tr.Length; j++)
			{
				// Vector.contains uses equals, so each locale appears once, kept in the order it
				// was first seen.
				if (!v.contains(tr[j]))
					v.addElement(tr[j]);
			}
		}
	}
}
