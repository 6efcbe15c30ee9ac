/*
 * Sort cell holding a byte array, compared by contents rather than by array reference.
 */
namespace com.elrevia.tormelin.gui.model.sort
{
    using System.Runtime.CompilerServices;

    using System;
    using com.elrevia.tormelin.gui.model.sort;
    using com.tormelin;

    using java.lang;
    using System = global::System;
    public class ByteArrayCellValue : com.elrevia.tormelin.gui.model.sort.CellValue
    {
        public ByteArrayCellValue(sbyte[] val, System.String display):base(val, display)
        {
        }
        /// <summary>
        /// Equal only when the other object is also a ByteArrayCellValue with the same length and
        /// the same bytes in order; a null argument fails the type test and returns false.
        /// </summary>
        public override bool Equals(System.Object o)
        {
            if (o is ByteArrayCellValue)
            {
                ByteArrayCellValue bacv = (ByteArrayCellValue) o;
                sbyte[] array1 = (sbyte[]) this.m_val;
                sbyte[] array2 = (sbyte[]) bacv.m_val;
                if (array1.Length != array2.Length)
                    return false;
                int length = array1.Length;
                for (int i = 0; i < length; i++)
                    if (array1[i] != array2[i])
                        return false;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Hash folds each byte in as unsigned 0..255, so for {1, -1}: 0*37+1 = 1, then 1*37+255 =
        /// 292.
        /// </summary>
        public override int GetHashCode()
		{
            sbyte[] byteArray = (sbyte[]) m_val;
            int result = 0;
            for (int i=0; i<byteArray.Length; i++)
                result = (result * 37) + (byteArray[i] & 0xff);
            return result;
        }
    }
}
