// Stand-in for the J# runtime (vjslib): java.util.Arrays' sorting: stable, by natural order or a
// Comparator.
namespace java.util
{
    public sealed class Arrays
    {
        private Arrays() { }

        public static void sort(object[] a)
        {
            sort(a, null);
        }

        /// <summary>A stable merge sort; equal elements keep their order, as Java guarantees.</summary>
        public static void sort(object[] a, Comparator c)
        {
            object[] tmp = new object[a.Length];
            mergeSort(a, tmp, 0, a.Length, c);
        }

        private static void mergeSort(object[] a, object[] tmp, int lo, int hi, Comparator c)
        {
            if (hi - lo < 2)
                return;
            int mid = (lo + hi) >> 1;
            mergeSort(a, tmp, lo, mid, c);
            mergeSort(a, tmp, mid, hi, c);
            if (compare(a[mid - 1], a[mid], c) <= 0)
                return;
            System.Array.Copy(a, lo, tmp, lo, hi - lo);
            int i = lo, j = mid, k = lo;
            while (i < mid && j < hi)
                a[k++] = compare(tmp[j], tmp[i], c) < 0 ? tmp[j++] : tmp[i++];
            while (i < mid)
                a[k++] = tmp[i++];
            while (j < hi)
                a[k++] = tmp[j++];
        }

        /// <summary>By the comparator, else by natural order: Java's string order for strings, else Comparable.</summary>
        internal static int compare(object x, object y, Comparator c)
        {
            if (c != null)
                return c.compare(x, y);
            if (x is string)
                return com.ms.vjsharp.lang.StringImpl.compareTo((string)x, (string)y);
            java.lang.Comparable comparable = x as java.lang.Comparable;
            if (comparable != null)
                return comparable.compareTo(y);
            System.IComparable net = x as System.IComparable;
            if (net != null)
                return net.CompareTo(y);
            throw new java.lang.ClassCastException(x == null ? "null" : x.GetType().FullName);
        }
    }
}
