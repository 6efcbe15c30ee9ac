/*
 * Toggle that hides the embedded editor pane of the view component found from the source. It is on
 * whenever the pane is not showing, which is the reverse of the embedded-editors toggle, and it is
 * enabled only when the component has editors.
 */
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class ChangeDetailsViewOp : ToggleOperation 
	{
		public override string getID() 
		{
			return "tormelin.detailspane.detailsview";
		}

		public override void performAction(object source, ErrorHandler handler)
		{
			ChangeDetailsViewOp this_ = this;
			EmbeddedEditorContext editor;
			if (((editor = this_.getEmbeddedEditor(source)) != null))
			{
				ViewMemberList items = new ViewMemberList();
				OperationListenerManager listenerManager = OperationListenerManager.getManager();
				// Listeners get pre and post item events around the pane change with an empty item
				// list, because no items are acted on.
				listenerManager.preHookItems(new PreItemsOpEvent(source, items, this));
				editor.showPane(false);
				listenerManager.postHookItems(new PostItemsOpEvent(source, items, items, items, this));
				TormeLinLogger.getDefaultLogger().logMessage(getID());
			}
		}

		public override bool isEnabled(object source, ErrorHandler handler)
		{
			ChangeDetailsViewOp this_ = this;
			EmbeddedEditorContext editor = this_.getEmbeddedEditor(source);
			return (editor != null && editor.hasEditors());
		}

		public override bool isToggleOn(object source, ErrorHandler h)
		{
			ChangeDetailsViewOp this_ = this;
			EmbeddedEditorContext editor = this_.getEmbeddedEditor(source);
			return (editor != null && !editor.isShowing());
		}

		private EmbeddedEditorContext getEmbeddedEditor(object source)
		{
			ViewComponent viewComp = ViewComponent.getViewComponent(source);
			// Sources that do not map to a view component give null, which disables the toggle and
			// makes performAction do nothing.
			return (viewComp == null ? null : viewComp.getEmbeddedEditor());
		}
	}
}
