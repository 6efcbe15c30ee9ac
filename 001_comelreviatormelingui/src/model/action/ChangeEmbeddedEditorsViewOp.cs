/*
 * Toggle that shows the embedded editor pane of the view component found from the source. It is on
 * while the pane shows, the opposite of the details-view toggle, so for any source with an editor
 * exactly one of the two is on. It is enabled only when the component has editors.
 */
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class ChangeEmbeddedEditorsViewOp : ToggleOperation 
	{
		public override string getID() 
		{
			return "tormelin.detailspane.embeddededitorsview";
		}

		public override void performAction(object source, ErrorHandler handler)
		{
			ChangeEmbeddedEditorsViewOp this_ = this;
			EmbeddedEditorContext editor;
			if (((editor = this_.getEmbeddedEditor(source)) != null))
			{
				ViewMemberList items = new ViewMemberList();
				OperationListenerManager listenerManager = OperationListenerManager.getManager();
				// An empty item list is passed to the pre and post hooks because the pane change
				// touches no items.
				listenerManager.preHookItems(new PreItemsOpEvent(source, items, this));
				editor.showPane(true);
				listenerManager.postHookItems(new PostItemsOpEvent(source, items, items, items, this));
				TormeLinLogger.getDefaultLogger().logMessage(getID());
			}
		}

		public override bool isEnabled(object source, ErrorHandler handler)
		{
			ChangeEmbeddedEditorsViewOp this_ = this;
			EmbeddedEditorContext editor = this_.getEmbeddedEditor(source);
			return (editor != null && editor.hasEditors());
		}

		public override bool isToggleOn(object source, ErrorHandler h)
		{
			ChangeEmbeddedEditorsViewOp this_ = this;
			EmbeddedEditorContext editor = this_.getEmbeddedEditor(source);
			return (editor != null && editor.isShowing());
		}

		private EmbeddedEditorContext getEmbeddedEditor(object source)
		{
			ViewComponent viewComp = ViewComponent.getViewComponent(source);
			return (viewComp == null ? null : viewComp.getEmbeddedEditor());
		}
	}
}
