/*
 * Sort cell holding an int array, compared by contents rather than by array reference.
 */
namespace com.elrevia.tormelin.gui.model.sort
{
    using System.Runtime.CompilerServices;

    using System;
    using com.elrevia.tormelin.gui.model.sort;
    using com.tormelin;

    using java.lang;
    using System = global::System;
    public class IntArrayCellValue : com.elrevia.tormelin.gui.model.sort.CellValue
    {
        public IntArrayCellValue(int[] val, System.String display) : base(val, display)
        {
        }
        /// <summary>
        /// Equal only for another IntArrayCellValue with the same length and the same ints in
        /// order; a null argument returns false before any cast.
        /// </summary>
        public override bool Equals(System.Object o)
        {
            if (o == null)
                return false;
            if (o is IntArrayCellValue)
            {
                IntArrayCellValue iacv = (IntArrayCellValue) o;
                int[] array1 = (int[]) this.m_val;
                int[] array2 = (int[]) iacv.m_val;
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
        /// Hash combines elements left to right: for {2, 3}, 0*37+2 = 2, then 2*37+3 = 77; an empty
        /// array hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            int[] intArray = (int[]) m_val;
            int result = 0;
            for (int i=0; i<intArray.Length; i++)
                result = (result * 37) + intArray[i];
            return result;
        }
    }
}
