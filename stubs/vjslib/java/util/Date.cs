// Stand-in for the J# runtime (vjslib): java.util.Date, an instant in milliseconds since 1970 UTC.
namespace java.util
{
    public class Date : java.lang.Comparable
    {
        private long m_time;

        public Date() : this(java.lang.System.currentTimeMillis()) { }

        public Date(long time)
        {
            m_time = time;
        }

        public virtual long getTime()
        {
            return m_time;
        }

        public virtual void setTime(long time)
        {
            m_time = time;
        }

        public virtual bool after(Date when)
        {
            return m_time > when.m_time;
        }

        public virtual int compareTo(object o)
        {
            long other = ((Date)o).m_time;
            return m_time < other ? -1 : (m_time == other ? 0 : 1);
        }

        public override bool Equals(object obj)
        {
            Date other = obj as Date;
            return other != null && other.m_time == m_time;
        }

        public override int GetHashCode()
        {
            return (int)(m_time ^ (long)((ulong)m_time >> 32));
        }

        /// <summary>Java's text in the default time zone: "EEE MMM dd HH:mm:ss zzz yyyy".</summary>
        public override string ToString()
        {
            java.text.SimpleDateFormat f = new java.text.SimpleDateFormat("EEE MMM dd HH:mm:ss zzz yyyy", Locale.US);
            return f.format(this);
        }
    }
}
