// Stand-in for the J# runtime (vjslib): java.text.Collator over the culture's CompareInfo.
namespace java.text
{
    public class Collator : java.util.Comparator
    {
        public const int PRIMARY = 0;
        public const int SECONDARY = 1;
        public const int TERTIARY = 2;
        public const int IDENTICAL = 3;
        public const int NO_DECOMPOSITION = 0;
        public const int CANONICAL_DECOMPOSITION = 1;
        public const int FULL_DECOMPOSITION = 2;

        private readonly System.Globalization.CompareInfo m_compare;
        private int m_strength = TERTIARY;
        private int m_decomposition = NO_DECOMPOSITION;

        private Collator(System.Globalization.CompareInfo compare)
        {
            m_compare = compare;
        }

        public static Collator getInstance()
        {
            return getInstance(java.util.Locale.getDefault());
        }

        public static Collator getInstance(java.util.Locale locale)
        {
            System.Globalization.CultureInfo culture;
            try
            {
                culture = System.Globalization.CultureInfo.GetCultureInfo(locale.getCountry().Length > 0 ? locale.getLanguage() + "-" + locale.getCountry() : locale.getLanguage());
            }
            catch (System.ArgumentException)
            {
                culture = System.Globalization.CultureInfo.InvariantCulture;
            }
            return new Collator(culture.CompareInfo);
        }

        /// <summary>PRIMARY tells only base letters apart, SECONDARY also accents, TERTIARY also case; IDENTICAL all.</summary>
        public virtual void setStrength(int strength)
        {
            if (strength < PRIMARY || strength > IDENTICAL)
                throw new java.lang.IllegalArgumentException("Incorrect comparison level.");
            m_strength = strength;
        }

        public virtual void setDecomposition(int mode)
        {
            if (mode < NO_DECOMPOSITION || mode > FULL_DECOMPOSITION)
                throw new java.lang.IllegalArgumentException("Wrong decomposition mode.");
            m_decomposition = mode;
        }

        public virtual int compare(string source, string target)
        {
            if (m_decomposition != NO_DECOMPOSITION)
            {
                System.Text.NormalizationForm form = m_decomposition == FULL_DECOMPOSITION ? System.Text.NormalizationForm.FormKD : System.Text.NormalizationForm.FormD;
                source = source.Normalize(form);
                target = target.Normalize(form);
            }
            System.Globalization.CompareOptions options = m_strength == PRIMARY
                ? System.Globalization.CompareOptions.IgnoreCase | System.Globalization.CompareOptions.IgnoreNonSpace | System.Globalization.CompareOptions.IgnoreKanaType | System.Globalization.CompareOptions.IgnoreWidth
                : m_strength == SECONDARY ? System.Globalization.CompareOptions.IgnoreCase : System.Globalization.CompareOptions.None;
            // Without decomposition a null string reaches CompareInfo.Compare, which orders it
            // before any other string, while Java's collator throws NullPointerException.
            int result = System.Math.Sign(m_compare.Compare(source, target, options));
            if (result == 0 && m_strength == IDENTICAL)
                result = System.Math.Sign(string.CompareOrdinal(source, target));
            return result;
        }

        public virtual int compare(object a, object b)
        {
            // A non-string argument fails the cast with InvalidCastException, where Java's
            // collator throws ClassCastException.
            return compare((string)a, (string)b);
        }

        public virtual bool equals(string source, string target)
        {
            return compare(source, target) == 0;
        }
    }
}
