/*
 * A menu item whose check mark tracks the state of a ToggleOperation; both constructors end in the
 * one that keeps the operation for later checks.
 */
using System;
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui
{
	public class ToggleOpMenuItem : OpMenuItem
	{
		public ToggleOpMenuItem
		(
			ActionInfo info,
			Shortcut shortcut,
			ToggleOperation op,
			Object context,
			com.elrevia.tormelin.gui.model.ErrorHandler h
		) : this( info.getText(), shortcut, op, context, h )
		{
		}

		//constructor #2
		public ToggleOpMenuItem
		(
            String text,
			Shortcut shortcut,
			ToggleOperation op,
			Object context,
			com.elrevia.tormelin.gui.model.ErrorHandler h
		) : base( text, shortcut, op, context, h )
		{
			m_toggleOp = op;
		}

		public override void fixEnablement()
		{
			base.fixEnablement();
			// After the base enablement pass, the check mark is read again from the operation for
			// the current context and handler.
			Checked = m_toggleOp.isToggleOn( m_context, m_handler );
		}
		private ToggleOperation m_toggleOp = null;
	}
}
