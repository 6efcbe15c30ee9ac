/*
 * Stub operations are enabled only while the shared static flag is set; performing one just warns
 * that its ID is not implemented.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using com.tormelin.util;

	public abstract class StubOperation : Operation
	{
		public static bool enableStubs;

		public override bool isEnabled(Object o,ErrorHandler h)
		{
			return enableStubs;
		}

		public override void performAction(Object o,ErrorHandler h)
		{
			UserInput.showWarning(h,"Not implemented: " + getID());
		}
	}
}
