// Stand-in for the J# runtime (vjslib): java.util.SimpleTimeZone, a zone at a fixed offset.
namespace java.util
{
    public class SimpleTimeZone : TimeZone
    {
        private readonly int m_rawOffset;

        public SimpleTimeZone(int rawOffset, string id) : base(id)
        {
            m_rawOffset = rawOffset;
        }

        public override int getRawOffset()
        {
            return m_rawOffset;
        }

        public override int getOffset(long date)
        {
            return m_rawOffset;
        }
    }
}
