/*
 * Base for operations that also report an on/off state for a given source.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using com.tormelin.util;

	public abstract class ToggleOperation : Operation
	{
		public abstract bool isToggleOn(Object source,ErrorHandler h);
	}
}
