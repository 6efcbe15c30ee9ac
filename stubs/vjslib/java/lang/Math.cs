// Stand-in for the J# runtime (vjslib): java.lang.Math.
namespace java.lang
{
    public sealed class Math
    {
        private Math() { }

        public static int max(int a, int b)
        {
            return a >= b ? a : b;
        }

        public static double max(double a, double b)
        {
            return global::System.Math.Max(a, b);
        }

        public static int min(int a, int b)
        {
            return a <= b ? a : b;
        }
    }
}
