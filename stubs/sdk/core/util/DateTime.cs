// Stands in for the server SDK: com.tormelin.util.DateTime, Date, TimeSpan, DateTimeFormat and
// ISO8601, over System.DateTime (times kept in UTC).
using System.Globalization;

namespace com.tormelin.util
{
	/// <summary>A point in time (UTC). Zero OLE time (1899-12-30) stands for "no time".</summary>
	public partial class DateTime
	{
		/// <summary>Marks "now, by the server's clock" where a time is asked for.</summary>
		public static readonly DateTime CURRENT_SERVER_TIME = new DateTime(new System.DateTime(1, 1, 1, 0, 0, 0, System.DateTimeKind.Utc));

		private static readonly System.DateTime JAVA_EPOCH = new System.DateTime(1970, 1, 1, 0, 0, 0, System.DateTimeKind.Utc);

		internal readonly System.DateTime m_value;

		public DateTime()
		{
			m_value = System.DateTime.UtcNow;
		}

		internal DateTime(System.DateTime value)
		{
			m_value = value.Kind == System.DateTimeKind.Local ? value.ToUniversalTime() : System.DateTime.SpecifyKind(value, System.DateTimeKind.Utc);
		}

		/// <summary>From milliseconds since 1970-01-01 UTC (Java time).</summary>
		public DateTime(long javaMsec)
		{
			m_value = JAVA_EPOCH.AddMilliseconds(javaMsec);
		}

		/// <summary>From an OLE Automation time (days since 1899-12-30, UTC).</summary>
		public DateTime(double oaTime)
		{
			m_value = System.DateTime.SpecifyKind(System.DateTime.FromOADate(oaTime), System.DateTimeKind.Utc);
		}

		public DateTime(java.util.Date date) : this(date.getTime())
		{
		}

		public static DateTime now()
		{
			return new DateTime();
		}

		internal System.DateTime toSystem()
		{
			return m_value;
		}

		public virtual DateTime add(TimeSpan span)
		{
			return new DateTime(m_value.AddTicks(span.m_ticks));
		}

		public virtual DateTime subtract(TimeSpan span)
		{
			return new DateTime(m_value.AddTicks(-span.m_ticks));
		}

		public virtual int compareTo(DateTime other)
		{
			return m_value.CompareTo(other.m_value);
		}

		public virtual Date toDate()
		{
			return new Date(m_value.Date);
		}

		public virtual java.util.Date toJavaDate()
		{
			return new java.util.Date(toJavaMsec());
		}

		public virtual long toJavaMsec()
		{
			return (m_value.Ticks - JAVA_EPOCH.Ticks) / System.TimeSpan.TicksPerMillisecond;
		}

		public virtual double toOATime()
		{
			return m_value.ToOADate();
		}

		public virtual string toLocalString()
		{
			return m_value.ToLocalTime().ToString(CultureInfo.CurrentCulture);
		}

		public override bool Equals(object obj)
		{
			return obj is DateTime && ((DateTime) obj).m_value == m_value;
		}

		public override int GetHashCode()
		{
			return m_value.GetHashCode();
		}

		public override string ToString()
		{
			return toLocalString();
		}
	}

	/// <summary>A calendar date (no time of day).</summary>
	public partial class Date
	{
		internal readonly System.DateTime m_value;

		public Date()
		{
			m_value = System.DateTime.UtcNow.Date;
		}

		internal Date(System.DateTime value)
		{
			m_value = System.DateTime.SpecifyKind(value.Date, System.DateTimeKind.Utc);
		}

		public virtual bool isBefore(Date other)
		{
			return m_value < other.m_value;
		}

		public virtual DateTime toDateTime()
		{
			return new DateTime(m_value);
		}

		public override bool Equals(object obj)
		{
			return obj is Date && ((Date) obj).m_value == m_value;
		}

		public override int GetHashCode()
		{
			return m_value.GetHashCode();
		}

		public override string ToString()
		{
			return m_value.ToString("d", CultureInfo.CurrentCulture);
		}
	}

	/// <summary>A length of time, in 100ns ticks.</summary>
	public partial class TimeSpan
	{
		internal readonly long m_ticks;

		internal TimeSpan(long ticks)
		{
			m_ticks = ticks;
		}

		public static TimeSpan fromTicks(long ticks)
		{
			return new TimeSpan(ticks);
		}

		public static TimeSpan fromSeconds(double seconds)
		{
			return new TimeSpan((long) (seconds * System.TimeSpan.TicksPerSecond));
		}

		public static TimeSpan fromHours(double hours)
		{
			return new TimeSpan((long) (hours * System.TimeSpan.TicksPerHour));
		}

		public static TimeSpan fromDays(double days)
		{
			return new TimeSpan((long) (days * System.TimeSpan.TicksPerDay));
		}

		public static TimeSpan fromWeeks(double weeks)
		{
			return fromDays(weeks * 7);
		}

		internal long getTicks()
		{
			return m_ticks;
		}

		/// <summary>The whole hours of the span (days included).</summary>
		public virtual int getHoursPart()
		{
			return (int) (m_ticks / System.TimeSpan.TicksPerHour);
		}

		public virtual int compareTo(TimeSpan other)
		{
			return m_ticks.CompareTo(other.m_ticks);
		}

		public override bool Equals(object obj)
		{
			return obj is TimeSpan && ((TimeSpan) obj).m_ticks == m_ticks;
		}

		public override int GetHashCode()
		{
			return m_ticks.GetHashCode();
		}

		public override string ToString()
		{
			return new System.TimeSpan(m_ticks).ToString();
		}
	}

	/// <summary>Formats times for display in the local time zone.</summary>
	public partial class DateTimeFormat
	{
		public virtual string format(DateTime time)
		{
			return time.toSystem().ToLocalTime().ToString(CultureInfo.CurrentCulture);
		}
	}

	/// <summary>ISO 8601 times as Java milliseconds.</summary>
	public sealed partial class ISO8601
	{
		private ISO8601()
		{
		}

		public static long parse(string text)
		{
			System.DateTime t = System.DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
			return new DateTime(t).toJavaMsec();
		}

		public static string toGMTString(long javaMsec)
		{
			return new DateTime(javaMsec).toSystem().ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'", CultureInfo.InvariantCulture);
		}
	}
}
