// Stand-in for the J# runtime (vjslib): java.util.GregorianCalendar over System.DateTime, keeping
// the wall time of its time zone. Months count from 0, days of the week from Sunday = 1.
namespace java.util
{
    /// <summary>
    /// Uses System.DateTime's proleptic Gregorian calendar throughout, without Java's switch to
    /// Julian dates before the changeover. It throws for any field outside its switches, such as
    /// WEEK_OF_YEAR in get, set and roll, which Java supports.
    /// </summary>
    public class GregorianCalendar : Calendar
    {
        private const long EpochTicks = 621355968000000000L;
        private readonly TimeZone m_zone;
        private readonly int m_firstDayOfWeek;
        private System.DateTime m_local;

        public GregorianCalendar()
        {
            m_zone = TimeZone.getDefault();
            m_firstDayOfWeek = (int)System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek + 1;
            setTime(new Date());
        }

        public override Date getTime()
        {
            long wall = (m_local.Ticks - EpochTicks) / 10000L;
            long utc = wall - m_zone.getOffset(wall - m_zone.getRawOffset());
            return new Date(utc);
        }

        public override void setTime(Date date)
        {
            long t = date.getTime();
            m_local = new System.DateTime(EpochTicks + (t + m_zone.getOffset(t)) * 10000L);
        }

        /// <summary>Sunday = 1 ... Saturday = 7, from the locale.</summary>
        public override int getFirstDayOfWeek()
        {
            return m_firstDayOfWeek;
        }

        public override int get(int field)
        {
            switch (field)
            {
                case YEAR: return m_local.Year;
                case MONTH: return m_local.Month - 1;
                case DAY_OF_MONTH: return m_local.Day;
                case DAY_OF_YEAR: return m_local.DayOfYear;
                case DAY_OF_WEEK: return (int)m_local.DayOfWeek + 1;
                case HOUR_OF_DAY: return m_local.Hour;
                case MINUTE: return m_local.Minute;
                case SECOND: return m_local.Second;
                case MILLISECOND: return m_local.Millisecond;
            }
            throw new java.lang.IllegalArgumentException("field " + field);
        }

        /// <summary>Leniently: a value out of range carries into the larger fields.</summary>
        public override void set(int field, int value)
        {
            System.DateTime d = m_local;
            switch (field)
            {
                case YEAR: m_local = d.AddYears(value - d.Year); return;
                // Applied at once with the day clamped: moving the 31st to a 30-day month gives
                // that month's 30th, where Java's lenient calendar overflows to the next month's
                // 1st.
                case MONTH: m_local = d.AddMonths(value - (d.Month - 1)); return;
                case DAY_OF_MONTH: m_local = d.AddDays(value - d.Day); return;
                case DAY_OF_YEAR: m_local = d.AddDays(value - d.DayOfYear); return;
                // Moves within a Sunday-to-Saturday week, where Java places the day in the week
                // that starts on getFirstDayOfWeek.
                case DAY_OF_WEEK: m_local = d.AddDays(value - ((int)d.DayOfWeek + 1)); return;
                case HOUR_OF_DAY: m_local = d.AddHours(value - d.Hour); return;
                case MINUTE: m_local = d.AddMinutes(value - d.Minute); return;
                case SECOND: m_local = d.AddSeconds(value - d.Second); return;
                case MILLISECOND: m_local = d.AddMilliseconds(value - d.Millisecond); return;
            }
            throw new java.lang.IllegalArgumentException("field " + field);
        }

        /// <summary>Adds with carry; a month or year step keeps the day, clamped to the month's last.</summary>
        public override void add(int field, int amount)
        {
            switch (field)
            {
                case YEAR: m_local = m_local.AddYears(amount); return;
                case MONTH: m_local = m_local.AddMonths(amount); return;
                case WEEK_OF_YEAR: m_local = m_local.AddDays(7.0 * amount); return;
                case DAY_OF_MONTH:
                case DAY_OF_YEAR:
                case DAY_OF_WEEK: m_local = m_local.AddDays(amount); return;
                case HOUR_OF_DAY: m_local = m_local.AddHours(amount); return;
                case MINUTE: m_local = m_local.AddMinutes(amount); return;
                case SECOND: m_local = m_local.AddSeconds(amount); return;
                case MILLISECOND: m_local = m_local.AddMilliseconds(amount); return;
            }
            throw new java.lang.IllegalArgumentException("field " + field);
        }

        /// <summary>
        /// One step up or down in the field alone, wrapping inside the larger field: the day of
        /// the week stays in its week, the day of the month in its month.
        /// </summary>
        public override void roll(int field, bool up)
        {
            int step = up ? 1 : -1;
            switch (field)
            {
                case DAY_OF_WEEK:
                {
                    int index = ((int)m_local.DayOfWeek + 1 - m_firstDayOfWeek + 7) % 7;
                    int next = (index + step + 7) % 7;
                    m_local = m_local.AddDays(next - index);
                    return;
                }
                case DAY_OF_MONTH:
                {
                    int days = System.DateTime.DaysInMonth(m_local.Year, m_local.Month);
                    int next = (m_local.Day - 1 + step + days) % days + 1;
                    m_local = m_local.AddDays(next - m_local.Day);
                    return;
                }
                case DAY_OF_YEAR:
                {
                    int days = System.DateTime.IsLeapYear(m_local.Year) ? 366 : 365;
                    int next = (m_local.DayOfYear - 1 + step + days) % days + 1;
                    m_local = m_local.AddDays(next - m_local.DayOfYear);
                    return;
                }
                case MONTH:
                {
                    int next = (m_local.Month - 1 + step + 12) % 12 + 1;
                    m_local = m_local.AddMonths(next - m_local.Month);
                    return;
                }
            }
            throw new java.lang.IllegalArgumentException("field " + field);
        }
    }
}
