
namespace com.elrevia.tormelin.gui.model.action {
	
	/// <summary>Toggle operation that shows a view in a perspective.    
	/// The source can be a ViewPerspectiveContext.</summary>
	public class ViewPerspectiveOp:com.elrevia.tormelin.gui.model.action.ToggleOperation
	{
        /// <summary>
        /// Perspective identifier; it also forms the suffix of the operation ID, so each
        /// perspective gets its own command.
        /// </summary>
        public readonly string m_perspective;
		
		/// <summary>Returns a ViewPerspectiveOp with the given perspective.</summary>
        public ViewPerspectiveOp(System.String perspective)
            : base()
        {
            m_perspective = perspective;
        }

		/// <summary> Returns the id of the operation.</summary>
        public override System.String getID()
        {
            return "tormelin.view.perspective" + "." + m_perspective;
        }
		
		/// <summary>Returns true if operation is toggled on, false otherwise.</summary>
		/// <param name="source">The source of the command.
		/// </param>
		/// <param name="h">The error handler.
		/// </param>
		public override bool isToggleOn(System.Object source, com.elrevia.tormelin.gui.model.ErrorHandler h)
		{
			// The perspective shown by a ViewPerspectiveContext source takes precedence; otherwise
			// the one recorded for the source is used. The check is null-tolerant, so a null
			// perspective on both sides counts as a match.
			ViewPerspectiveContext viewContext = getViewPerspectiveContext(source);

			string currPerspective = null;
			ViewPerspectiveContext.Perspective viewPerspective = null;

			if (viewContext != null)
			{
				viewPerspective = viewContext.getShownPerspective();
			}

			if (viewPerspective != null)
			{
				currPerspective = viewPerspective.getID();
			}
			else
			{
				currPerspective = com.elrevia.tormelin.gui.DialogUtils.getViewPerspective(source);
			}
			
			return com.ms.vjsharp.lang.StringImpl.equals(m_perspective, currPerspective);
		}
		
		/// <summary>Returns true if operation is enabled, false otherwise.</summary>
		public override bool isEnabled(System.Object source, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			return true;
		}
		
		/// <summary>Performs the action for this configuration command.</summary>
		/// <param name="source">The source of the command.
		/// </param>
		/// <param name="handler">the error handler.
		/// </param>
		public override void  performAction(System.Object source, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			ViewPerspectiveContext viewContext = getViewPerspectiveContext(source);

			if (viewContext != null)
			{
				// A ViewPerspectiveContext source switches itself. Any other source goes through
				// DialogUtils.
				viewContext.showPerspective(m_perspective);
			}
			else
			{
				com.elrevia.tormelin.gui.DialogUtils.showViewPerspective(source, m_perspective, null);
			}

			TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(this.getID()).append(" ").append(m_perspective).ToString());
		}
		
		private ViewPerspectiveContext getViewPerspectiveContext(System.Object source)
		{
			if (source is ViewPerspectiveContext)
			{
				return (ViewPerspectiveContext) source;
			}

			return null;
		}
	}
}
