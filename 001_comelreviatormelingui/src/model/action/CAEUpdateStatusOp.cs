using System;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>Perform Update Status for a checked out file.</summary>
	public class CAEUpdateStatusOp : Operation
	{
		/// <summary>Create a new instance.</summary>
		public CAEUpdateStatusOp(bool searchHistory)
		{
		} //CAEUpdateStatusOp

		/// <summary>
		/// Always false, so this operation is never offered.
		/// </summary>
		public static bool isAvailable()
		{
			return false;
		} //isAvailable

		public override System.String getID()
		{
			return "tormelin.cae.updatestatus";
		} //getID

		/// <summary>
		/// Does nothing; isEnabled is always false as well.
		/// </summary>
		public override void performAction(System.Object source, ErrorHandler handler)
		{
		} //performAction

		public override bool isEnabled(System.Object source, ErrorHandler handler)
		{
			return false;
		} //isEnabled
	} //CAEUpdateStatusOp
} //namespace com.elrevia.tormelin.gui.model.action
