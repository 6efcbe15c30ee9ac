/*
 * Base for replay operations that reads the selection from a ReplayContext source and resolves it
 * to a view or a change package. Any other source or selection yields null, which subclasses use
 * to disable themselves or skip work.
 */
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public abstract class CPReplayOp : Operation 
	{
		public virtual View getSelectedView(object source)
		{
			ReplayContext rContext = getReplayContext(source);
			if (rContext != null)
			{
				object selected = rContext.getSelected();
				if (selected is View)
				{
					return (View) selected;
				}
				// A selected change package stands for the view it belongs to.
				if (selected is ChangePackage)
				{
					return ((ViewMember) (ChangePackage) selected).getView();
				}
			}
			return null;
		}

		public virtual ChangePackage getSelectedChangePackage(object source)
		{
			ReplayContext rContext = getReplayContext(source);
			if (rContext != null)
			{
				object selected = rContext.getSelected();
				if (selected is ChangePackage)
				{
					return (ChangePackage) selected;
				}
			}
			return null;
		}

		public virtual ReplayContext getReplayContext(object source)
		{
			return (source is ReplayContext ? (ReplayContext) source : null);
		}
	}
}
