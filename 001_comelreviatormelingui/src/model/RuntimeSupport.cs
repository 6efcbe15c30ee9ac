namespace com.elrevia.tormelin.gui.model
{
	/// <summary>
	/// Runtime helpers for the converted code.
	/// </summary>
	public class RuntimeSupport
	{
		/// <summary>
		/// The identity hash code of an object, whatever its class makes of GetHashCode.
		/// </summary>
		public static int GetHashCode(System.Object o)
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o);
		}
	}
}
