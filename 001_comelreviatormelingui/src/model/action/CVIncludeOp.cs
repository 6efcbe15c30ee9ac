/*
 * Toggle that includes or excludes the selected changes of a change container by setting each
 * change's enabled flag. The toggle reads as on only when every selected change is non-null and
 * enabled. An empty selection counts as on, but isEnabled keeps the action off in that case.
 */
using System;
namespace com.elrevia.tormelin.gui.model.action
{
	
	public class CVIncludeOp:ToggleOperation
	{
		public override bool  isToggleOn(System.Object source, ErrorHandler h)
		{
			if (source != null  &&  source is IChangeContainer)
			{
				IChangeContainer container = (IChangeContainer) source;
				com.tormelin.Change[] changes = container.getSelectedChanges();
				// A single null or disabled change turns the whole toggle off; for example, two
				// enabled changes and one disabled change reads as off.
				for (int ii = 0; ii < changes.Length; ii++)
					if (changes[ii] == null || !changes[ii].isEnabled())
						return false;

				return true;
			}
			
			return false;
		}
		public override System.String getID()
		{
			return "tormelin.changeviewer.include";
		}

		/// <summary>
		/// Flips the toggle: when every selected change is included they are all excluded,
		/// otherwise they are all included.
		/// </summary>
		public override void  performAction(System.Object source, ErrorHandler handler)
		{
			if (source is IChangeContainer)
			{
				// This is computed before any change is modified, so a mixed selection gets fully
				// included rather than flipped change by change.
				bool include = !isToggleOn(source, handler);
				com.tormelin.Change[] changes = ((IChangeContainer) source).getSelectedChanges();
				for (int ii = 0; ii < changes.Length; ii++)
					if (changes[ii] != null)
						changes[ii].setEnabled(include);
			}
		}
		public override bool keepFocus()
		{
			return true;
		}
		
		public override bool  isEnabled(System.Object source, ErrorHandler handler)
		{
			if (source != null  &&  source is IChangeContainer)
			{
				IChangeContainer container = (IChangeContainer) source;
				return container.getSelectedChanges().Length > 0;
			}
			
			return false;
		}
	}
}
