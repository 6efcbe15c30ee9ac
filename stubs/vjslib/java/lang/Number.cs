// Stand-in for the J# runtime (vjslib): java.lang.Number, the base of the boxed numbers.
namespace java.lang
{
    public abstract class Number
    {
        public abstract int intValue();

        public abstract long longValue();

        public abstract double doubleValue();

        public virtual short shortValue()
        {
            return (short)intValue();
        }
    }
}
