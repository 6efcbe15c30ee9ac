namespace com.elrevia.tormelin.gui.model
{
	/// <summary>
	/// String helpers for the converted code, with the Java meanings of the calls they replace.
	/// </summary>
	public class StringSupport
	{
		/// <summary>
		/// Ordinal comparison; two nulls are equal.
		/// </summary>
		public static bool Equals(System.String a, System.String b)
		{
			return System.String.Equals(a, b, System.StringComparison.Ordinal);
		}

		public static bool EqualsIgnoreCase(System.String a, System.String b)
		{
			return System.String.Equals(a, b, System.StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Lower-case hexadecimal digits of the value read as unsigned, as Integer.toHexString
		/// gives them.
		/// </summary>
		public static System.String ToHexString(int value)
		{
			return System.Convert.ToString(value, 16);
		}
	}
}
