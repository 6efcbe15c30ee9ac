// Stand-in for the J# runtime (vjslib): java.lang.Boolean.
namespace java.lang
{
    public sealed class Boolean
    {
        public static readonly Boolean TRUE = new Boolean(true);
        public static readonly Boolean FALSE = new Boolean(false);

        private readonly bool m_value;

        public Boolean(bool value)
        {
            m_value = value;
        }

        /// <summary>True only for "true" in any case; anything else, null included, is false.</summary>
        public Boolean(string s) : this(s != null && string.Equals(s, "true", global::System.StringComparison.OrdinalIgnoreCase)) { }

        public static Boolean valueOf(bool b)
        {
            return b ? TRUE : FALSE;
        }

        public bool booleanValue()
        {
            return m_value;
        }

        public override bool Equals(object obj)
        {
            Boolean other = obj as Boolean;
            return other != null && other.m_value == m_value;
        }

        public override int GetHashCode()
        {
            return m_value ? 1231 : 1237;
        }

        public override string ToString()
        {
            return m_value ? "true" : "false";
        }
    }
}
