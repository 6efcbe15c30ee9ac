/*
 * Formats, parses and sorts locales for a locale picker. toString turns a locale into a
 * hyphen-joined tag, and parseLocale reads such a tag back, splitting on '-' or '_' and checking
 * each part with validTag. localeDisplay pairs the locale's display name with that tag through a
 * resource format. sortLocales orders an array in place with a collator-backed comparator.
 * INVARIANT, the locale with all three parts empty, stands for the default and is shown as a
 * resource string instead of an empty tag.
 */
using System;
using com.tormelin;
using com.tormelin.util;
using com.ms.vjsharp.lang;

namespace com.elrevia.tormelin.gui.model
{
    public class LocalePickerModel //extends Object
    {
        private const System.String EMPTY = "";

        public LocalePickerModel()
            : base()
        {
        }

        /// <summary>
        /// Builds the picker label from two arguments: the locale's display name first, then the
        /// tag that toString produces.
        /// </summary>
        public static System.String localeDisplay(java.util.Locale l)
        {
            System.Object[] args = new System.Object[2];
            args[0] = l.getDisplayName();
            args[1] = toString(l);
            return Res.formatKey(ResIDs.LOCALE_DISPLAY, args);
        }

        /// <summary>
        /// Converts the Locale to a form most likely to be 
        /// parseable to the Locale constructor.
        /// </summary>
        public static System.String toString(java.util.Locale locale)
        {
            // A null locale yields an empty string rather than an exception.
            if (locale == null)
                return EMPTY;

            if (locale.Equals(INVARIANT))
                return Res.getString(ResIDs.DEFAULT_LOCALE);

            System.String language = locale.getLanguage();
            System.String country = locale.getCountry();
            System.String variant = locale.getVariant();

            System.Boolean hasLanguage = (EMPTY.Length == language.Length) ? false : true;
            System.Boolean hasCountry = (EMPTY.Length == country.Length) ? false : true;
            System.Boolean hasVariant = (EMPTY.Length == variant.Length) ? false : true;

            System.Text.StringBuilder result = new System.Text.StringBuilder(language);

            // A country slot is written when there is a country, or when a language and a variant
            // are both present, so the variant stays in third place; language "en" with variant
            // "x" and no country gives "en-" here and "en--x" after the variant. A country alone
            // gives "-US".
            if ((hasCountry) || ((hasLanguage) && (hasVariant)))
            {
                result.Append('-').Append(country);
            }

            if (hasVariant)
            {
                // A variant with neither language nor country is dropped, so such a locale gives
                // an empty string.
                if ((hasLanguage) || (hasCountry))
                {
                    result.Append('-').Append(variant);
                }
            }
            return result.ToString();
        }

        public static java.util.Locale parseLocale(System.String pattern)
        {
            // A null pattern means the default locale. An empty pattern yields no tokens and so
            // builds a locale equal to INVARIANT.
            if (pattern == null)
                return INVARIANT;

            System.String language = EMPTY;
            System.String country = EMPTY;
            System.String variant = EMPTY;

            // The parts are language, country and variant, in that order. Any tokens after the
            // third are ignored.
            java.util.StringTokenizer st = new java.util.StringTokenizer(pattern, "-_");

            if (st.hasMoreTokens())
            {
                language = st.nextToken();
                if (!validTag(language))
                {
                    // Any part that fails validTag makes the whole parse return null rather than a
                    // partial locale.
                    return null;
                }
            }

            if (st.hasMoreTokens())
            {
                country = st.nextToken();
                if (!validTag(country))
                {
                    return null;
                }
            }

            if (st.hasMoreTokens())
            {
                variant = st.nextToken();
                if (!validTag(variant))
                {
                    return null;
                }
            }
            return new java.util.Locale(language, country, variant);
        }

        /// <summary>
        /// A tag is accepted only if it has at most 8 characters, all ASCII letters or digits. An
        /// empty string passes because the loop never runs.
        /// </summary>
        private static System.Boolean validTag(System.String tag)
        {
            if (tag == null)
                return false;

            if (tag.Length > 8)
                return false;

            for (System.Int32 i = 0; i < tag.Length; i++)
            {
                System.Char c = tag[i];
                if (!validTagChar(c))
                    return false;
            }

            return true;
        }

        private static System.Boolean validTagChar(System.Char c)
        {
            return ((('a' <= c) && (c <= 'z'))
                 || (('A' <= c) && (c <= 'Z'))
                 || (('0' <= c) && (c <= '9')) ? true : false);
        }

        public static void sortLocales(java.util.Locale[] locs)
        {
            // Uses the collator for the default locale, so the sort order follows the current
            // user's language.
            java.text.Collator col = java.text.Collator.getInstance();
            // Sorts the array in place through QuickSort, comparing elements with sortLocale.
            QuickSort.sortArray((System.Object[])locs, new sortLocale(col));
        }

        /// <summary>
        /// Comparator that casts both arguments to Locale and passes them to compareLocale with the
        /// stored collator.
        /// </summary>
        public class sortLocale : SortCompare
        {
            
            public readonly java.text.Collator col;
            
            public virtual System.Int32 compare(System.Object a, System.Object b)
            {
                return (LocalePickerModel.compareLocale((java.util.Locale)a, (java.util.Locale)b, col));
            }

            public sortLocale(java.text.Collator a)
                : base()
            {
                col = a;
            }

            //------------------------------------------------------------------------------------------
            // JavaDoc Comment Copied From Super.
            // Please see the corresponding super-type implementation for more details.
            //------------------------------------------------------------------------------------------
            public virtual Object MemberwiseClone()
            {
                ObjectImpl.clone((Object)this);
                return base.MemberwiseClone();
            }
            //------------------------------------------------------------------------------------------
            // JavaDoc Comment Copied From Super.
            // Please see the corresponding super-type implementation for more details.
            //------------------------------------------------------------------------------------------
            public override System.String ToString()
            {
                return ObjectImpl.jloToString(this);
            }
        }

        public static System.Int32 compareLocale(java.util.Locale la, java.util.Locale lb, java.text.Collator col)
        {
            // Compares by display language first, then by display country, then by display
            // variant. A later field decides only when all earlier ones compare equal, so "English
            // (United States)" sorts before "French (Canada)" whatever the countries are.
            System.Int32 res = col.compare(la.getDisplayLanguage(), lb.getDisplayLanguage());
            if (res != 0)
                return res;

            res = col.compare(la.getDisplayCountry(), lb.getDisplayCountry());
            if (res != 0)
                return res;

            res = col.compare(la.getDisplayVariant(), lb.getDisplayVariant());
            return res;
        }
        //------------------------------------------------------------------------------------------
        // JavaDoc Comment Copied From Super.
        // Please see the corresponding super-type implementation for more details.
        //------------------------------------------------------------------------------------------
        public virtual Object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        //------------------------------------------------------------------------------------------
        // JavaDoc Comment Copied From Super.
        // Please see the corresponding super-type implementation for more details.
        //------------------------------------------------------------------------------------------
        public override System.String ToString()
        {
            return ObjectImpl.jloToString(this);
        }

        /// <summary>
        /// The three-empty-part locale that toString maps to the default-locale string and that
        /// parseLocale returns for null.
        /// </summary>
        public static readonly java.util.Locale INVARIANT = new java.util.Locale(EMPTY, EMPTY, EMPTY);
    }
}
