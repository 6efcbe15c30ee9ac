/*
 * Declares an empty CustomTrigger type and two static entry points. As written, loading returns
 * null for any server, and invoking returns null for any arguments.
 */
using System;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class CustomTriggerUtil 
	{
        public class CustomTrigger 
		{
			public CustomTrigger()
				: base()
			{
			}
		}

		public static CustomTriggerUtil.CustomTrigger loadCustomTrigger(com.tormelin.Server s)
		{
			return null;
		}

		public static System.String invokeCustomTrigger(Operation op, OperationLoggingContext context, com.tormelin.File file, com.tormelin.Label lbl, com.tormelin.File.Operation operation, OperationControl control, ErrorHandler handler)
		{
			return null;
		}
    }
}
