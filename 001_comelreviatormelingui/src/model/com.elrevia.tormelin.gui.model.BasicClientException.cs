/*
 * Runtime exception that logs itself as soon as it is built with a message: the message with the
 * current local wall time, then each line of the current stack trace, then a separator line. The
 * parameterless constructor is private, so code outside this class can only use the logging one.
 */
using System;

namespace com
{
	
	namespace elrevia
	{
		
		namespace tormelin
		{
			
			namespace gui
			{
				namespace model
				{
					public class BasicClientException : java.lang.RuntimeException
					{
						private BasicClientException()
						{
							
						}
						public BasicClientException(System.String message) : base(message)
						{
							TormeLinLogger.getDefaultLogger().logError(new System.Text.StringBuilder().Append(message).Append(" wall time ").Append(com.tormelin.util.DateTime.now().toLocalString()).ToString());
							System.String[] stack = com.elrevia.tormelin.gui.util.RuntimeEnvironment.getStackTrace();
							for (int i = 0; i < stack.Length; i++)
							{
								TormeLinLogger.getDefaultLogger().logError(stack[i].ToString());
							}
							TormeLinLogger.getDefaultLogger().logError("------------------------------------------------------------------------------------");
						}
						public override System.Object MemberwiseClone()
						{
							return base.MemberwiseClone();
						}
					}
				}
			}
		}
	}
}
