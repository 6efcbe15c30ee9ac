// Stand-in for the J# runtime (vjslib): java.util.Calendar, the field numbers and the default
// calendar.
namespace java.util
{
    public abstract class Calendar
    {
        public const int YEAR = 1;
        public const int MONTH = 2;
        public const int WEEK_OF_YEAR = 3;
        public const int DAY_OF_MONTH = 5;
        public const int DAY_OF_YEAR = 6;
        public const int DAY_OF_WEEK = 7;
        public const int HOUR_OF_DAY = 11;
        public const int MINUTE = 12;
        public const int SECOND = 13;
        public const int MILLISECOND = 14;

        /// <summary>A Gregorian calendar at the current time in the default zone and locale.</summary>
        public static Calendar getInstance()
        {
            return new GregorianCalendar();
        }

        public abstract int get(int field);

        public abstract void set(int field, int value);

        public abstract void add(int field, int amount);

        public abstract void roll(int field, bool up);

        public abstract Date getTime();

        public abstract void setTime(Date date);

        public abstract int getFirstDayOfWeek();
    }
}
