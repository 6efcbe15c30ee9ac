// Stand-in for the J# runtime (vjslib): java.util.TimeZone; the default one is this machine's zone.
namespace java.util
{
    public abstract class TimeZone
    {
        private string m_id;

        protected TimeZone(string id)
        {
            m_id = id;
        }

        public static TimeZone getDefault()
        {
            return new LocalZone();
        }

        public virtual string getID()
        {
            return m_id;
        }

        /// <summary>The zone's offset from UTC without daylight saving, in milliseconds.</summary>
        public abstract int getRawOffset();

        /// <summary>The zone's offset from UTC at the given instant, in milliseconds.</summary>
        public abstract int getOffset(long date);

        /// <summary>The short name of the zone: its id when short, else "GMT" and the offset ("GMT+01:00").</summary>
        internal virtual string shortName(long date)
        {
            if (m_id != null && m_id.Length <= 5 && m_id.Length >= 3 && getOffset(date) == getRawOffset())
                return m_id;
            int minutes = getOffset(date) / 60000;
            if (minutes == 0)
                return "GMT";
            char sign = minutes < 0 ? '-' : '+';
            minutes = System.Math.Abs(minutes);
            return "GMT" + sign + (minutes / 60).ToString("00") + ":" + (minutes % 60).ToString("00");
        }

        private sealed class LocalZone : TimeZone
        {
            private readonly System.TimeZoneInfo m_zone = System.TimeZoneInfo.Local;

            internal LocalZone() : base(System.TimeZoneInfo.Local.Id == "Local" ? "UTC" : System.TimeZoneInfo.Local.Id) { }

            public override int getRawOffset()
            {
                return (int)m_zone.BaseUtcOffset.TotalMilliseconds;
            }

            public override int getOffset(long date)
            {
                return (int)m_zone.GetUtcOffset(utc(date)).TotalMilliseconds;
            }

            private static System.DateTime utc(long date)
            {
                return new System.DateTime(date * 10000L + 621355968000000000L, System.DateTimeKind.Utc);
            }

            /// <summary>The system's abbreviation (such as CET or CEST) when it gives one.</summary>
            internal override string shortName(long date)
            {
                string name = m_zone.IsDaylightSavingTime(utc(date)) ? m_zone.DaylightName : m_zone.StandardName;
                if (name != null && name.Length >= 3 && name.Length <= 5 && name.ToUpperInvariant() == name && name.IndexOf(' ') < 0)
                    return name;
                return base.shortName(date);
            }
        }
    }
}
