// Stand-in for the J# runtime (vjslib): java.text.ParsePosition.
namespace java.text
{
    /// <summary>
    /// Lacks Java's error index.
    /// </summary>
    public class ParsePosition
    {
        private int m_index;

        public ParsePosition(int index)
        {
            m_index = index;
        }

        public virtual int getIndex()
        {
            return m_index;
        }

        public virtual void setIndex(int index)
        {
            m_index = index;
        }
    }
}
