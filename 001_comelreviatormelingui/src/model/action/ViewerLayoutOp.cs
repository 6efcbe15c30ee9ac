using com.tormelin.viewcomparemerge;
using ViewComponent = com.elrevia.tormelin.gui.model.ViewComponent;

namespace com.elrevia.tormelin.gui.model.action {
	using MergePreview = com.tormelin.viewcomparemerge.MergePreview;
	
	using ViewComponent = com.elrevia.tormelin.gui.model.ViewComponent;
	
	/// <summary>Toggle operation that displays views in horizontal/vertical layout.    
	/// The source can be a ViewComponent or an ILayout.</summary>
	public class ViewerLayoutOp:com.elrevia.tormelin.gui.model.action.ToggleOperation
	{
		/// <summary> Returns true if layout is vertical; false if horizontal.</summary>
		/// <param name="source">the invocation source, it can be a ViewComponent or an
		/// ILayout.
		/// </param>
		/// <param name="handler">the error handler.
		/// </param>
		public override bool isToggleOn(System.Object source, com.elrevia.tormelin.gui.model.ErrorHandler h)
		{
			ILayout layout = getLayout(source);
			return layout != null && layout.isLayoutVertical();
		}
		
		/// <summary>Returns the id of this operation.</summary>
		public override System.String getID()
		{
			return "tormelin.itemlist.changelayout";
		}
		
		/// <summary>Performs the action for this operation.</summary>
		/// <param name="source">the invocation source, it can be a ViewComponent or an
		/// ILayout.
		/// </param>
		/// <param name="handler">the error handler.
		/// </param>
		public override void  performAction(System.Object source, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			// XOR with true flips the flag; despite its name, bFalse holds true.
			bool bFalse = true;
			ILayout layout = getLayout(source);

			if (layout != null)
			{
				layout.setLayoutVertical(layout.isLayoutVertical()^bFalse);
				TormeLinLogger.getDefaultLogger().logMessage(this.getID());
			}
		}
		
		/// <summary>Returns true if operation is enabled, false otherwise.</summary>
		/// <param name="source">the invocation source, it can be a ViewComponent or an
		/// ILayout.
		/// </param>
		/// <param name="handler">the error handler.
		/// </param>
		public override bool isEnabled(System.Object source, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			return getLayout(source) != null;
		}
		
		/// <summary>Get the layout for this operation.  It can be set explicitly, or
		/// one can be resolved the invocation source.
		/// </summary>
		/// <param name="source">the invocation source, which can be a ViewComponent or an
		/// ILayout.
		/// </param>
		public static ILayout getLayout(System.Object source)
		{
			if (source is ILayout)
			{
				return (ILayout) source;
			}
			
			ViewComponent vc = ViewComponent.getViewComponent(source);
			
			return vc is ILayout? (ILayout) vc: null;
		}
	}
}
