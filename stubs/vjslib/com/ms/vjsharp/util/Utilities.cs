// Stand-in for the J# runtime (vjslib): com.ms.vjsharp.util.Utilities.
namespace com.ms.vjsharp.util
{
    public sealed class Utilities
    {
        private Utilities() { }

        /// <summary>Java's float to int: toward zero, NaN gives 0, out of range saturates.</summary>
        public static int floatToInt(float f)
        {
            if (float.IsNaN(f))
                return 0;
            if (f >= int.MaxValue)
                return int.MaxValue;
            if (f <= int.MinValue)
                return int.MinValue;
            return (int)f;
        }
    }
}
