// Stand-in for the J# runtime (vjslib): java.util.Locale. The default comes from the current
// culture; the invariant culture (as under LANG=C) counts as en_US.
namespace java.util
{
    public sealed class Locale
    {
        public static readonly Locale US = new Locale("en", "US", "");

        private readonly string m_language;
        private readonly string m_country;
        private readonly string m_variant;

        public Locale(string language, string country, string variant)
        {
            if (language == null || country == null || variant == null)
                throw new java.lang.NullPointerException();
            m_language = language.ToLowerInvariant();
            m_country = country.ToUpperInvariant();
            m_variant = variant;
        }

        public static Locale getDefault()
        {
            // Java's default is set from the user.language and user.country system properties and
            // stays until setDefault; here it is rebuilt from the current culture on every call,
            // so it follows later changes to CurrentCulture.
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
            if (string.IsNullOrEmpty(culture.Name))
                return US;
            string[] parts = culture.Name.Split('-');
            string country = "";
            for (int i = 1; i < parts.Length; i++)
            {
                if (parts[i].Length == 2 || (parts[i].Length == 3 && char.IsDigit(parts[i][0])))
                    country = parts[i];
            }
            return new Locale(parts[0], country, "");
        }

        public string getLanguage()
        {
            return m_language;
        }

        public string getCountry()
        {
            return m_country;
        }

        public string getVariant()
        {
            return m_variant;
        }

        /// <summary>The language's name, or its code when this system doesn't know it.</summary>
        public string getDisplayLanguage()
        {
            if (m_language.Length == 0)
                return "";
            try
            {
                return System.Globalization.CultureInfo.GetCultureInfo(m_language).DisplayName;
            }
            catch (System.ArgumentException)
            {
                return m_language;
            }
        }

        /// <summary>The country's name, or its code when this system doesn't know it.</summary>
        public string getDisplayCountry()
        {
            if (m_country.Length == 0)
                return "";
            try
            {
                return new System.Globalization.RegionInfo(m_country).DisplayName;
            }
            catch (System.ArgumentException)
            {
                return m_country;
            }
        }

        public string getDisplayVariant()
        {
            return m_variant;
        }

        /// <summary>Java's form: "Language (Country,Variant)", leaving out the empty parts.</summary>
        public string getDisplayName()
        {
            string language = getDisplayLanguage();
            string country = getDisplayCountry();
            string variant = getDisplayVariant();
            string inner = country.Length > 0 && variant.Length > 0 ? country + "," + variant : country + variant;
            if (language.Length == 0)
                return inner;
            return inner.Length == 0 ? language : language + " (" + inner + ")";
        }

        public override bool Equals(object obj)
        {
            Locale other = obj as Locale;
            return other != null && other.m_language == m_language && other.m_country == m_country && other.m_variant == m_variant;
        }

        public override int GetHashCode()
        {
            return com.ms.vjsharp.lang.StringImpl.hashCode(ToString());
        }

        /// <summary>Java's form: language, "_" country, "_" variant, e.g. "en_US".</summary>
        public override string ToString()
        {
            bool l = m_language.Length > 0, c = m_country.Length > 0, v = m_variant.Length > 0;
            string result = m_language;
            if (c || (l && v))
                result += "_" + m_country;
            if (v && (l || c))
                result += "_" + m_variant;
            return result;
        }
    }
}
