/*
 * Registers an operation under the ID tormelin.info.stream that always reports itself unavailable
 * and disabled, and whose action does nothing.
 */
namespace com.elrevia.tormelin.gui.model.action
{
	public class InfoStreamOp : Operation
	{

		public static bool isAvailable()
		{
			return false;
		}

		public override string getID()
		{
			return "tormelin.info.stream";
		}

		public override void performAction(object source, ErrorHandler handler)
		{
		}

		public override bool isEnabled(object source, ErrorHandler handler)
		{
			return false;
		}
	}
}
