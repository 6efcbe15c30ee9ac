/*
 * Toggle operation that switches a change-package details context to the panel given at
 * construction. It is enabled only when the source is a CPDetailsContext, and it shows as on when
 * that context's shown details have the same ID as this panel.
 */
using System;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class CPDetailsOp : ToggleOperation 
	{

		public readonly System.String m_panel;

		public CPDetailsOp(System.String panel)
		{
			this.m_panel = panel;
		}

		public override string getID() 
		{
			// The panel is appended after a dot, so each panel gets its own operation ID, and that
			// ID is also what gets logged.
			return "tormelin.change.package.details" + "." + m_panel;
		}

		public override bool isToggleOn(object source, ErrorHandler h)
		{
			CPDetailsOp this_ = this;
			CPDetailsContext detailsContext = this_.getCPDetailsContext(source);
			return detailsContext != null && String.Equals(m_panel, detailsContext.getShownDetails().getID());
		}

		public override bool isEnabled(object source, ErrorHandler handler)
		{
			CPDetailsOp this_ = this;
			return this_.getCPDetailsContext(source) != null;
		}

		public override void performAction(object source, ErrorHandler handler)
		{
			CPDetailsOp this_ = this;
			CPDetailsContext detailsContext;
			if (((detailsContext = this_.getCPDetailsContext(source)) != null))
			{
				detailsContext.showDetails(m_panel);
				TormeLinLogger.getDefaultLogger().logMessage(getID());
			}
		}

		private CPDetailsContext getCPDetailsContext(object source)
		{
			return (source is CPDetailsContext ? (CPDetailsContext) source : null);
		}
	}
}
