/*
 * Switches the embedded editor of the source's view component on or off, and isToggleOn reports
 * the current setting. The editor is found through ViewComponent.getViewComponent. When there is
 * no editor, the operation is disabled, reads as off and does nothing.
 */
using System;

namespace com.elrevia.tormelin.gui.model.action
{
	using com.tormelin.util;


	public class UseDialogOrEmbeddedEditorOp : ToggleOperation
	{
		public override String getID()
		{
			return "tormelin.detailspane.usedialogorembeddededitor";
		}

		public override void performAction(Object source,ErrorHandler handler)
		{
			// XOR with this constant true inverts the current useEditor flag: true becomes false
			// and false becomes true.
			bool write = true;
			UseDialogOrEmbeddedEditorOp op 
				= (UseDialogOrEmbeddedEditorOp)this;

			EmbeddedEditorContext editor = op.getEmbeddedEditor(source);

			if(editor != null)
			{			
				// An empty list is passed as every member slot of the hook events, so listeners
				// receive no items.
				ViewMemberList deprecatedParam = new ViewMemberList();
				OperationListenerManager manager 
					= OperationListenerManager.getManager();

				// pre
				manager.preHookItems(
					new PreItemsOpEvent(source,deprecatedParam,this));

				// work
				editor.setUseEditor(editor.useEditor()^write);

				// post
				manager.postHookItems(new PostItemsOpEvent(
					source,deprecatedParam,deprecatedParam,deprecatedParam,this));	
	
				TormeLinLogger.getDefaultLogger().logMessage(getID());
			}			
		}

		public override bool isEnabled(Object source,ErrorHandler handler) 
		{
			UseDialogOrEmbeddedEditorOp op 
				= (UseDialogOrEmbeddedEditorOp)this;
			return (op.getEmbeddedEditor(source) != null);
		}

		public override bool isToggleOn(Object source,ErrorHandler h)
		{			
			UseDialogOrEmbeddedEditorOp op 
				= (UseDialogOrEmbeddedEditorOp)this;

			EmbeddedEditorContext editor = op.getEmbeddedEditor(source);
						
			return (editor != null && editor.useEditor());
		}

		private EmbeddedEditorContext getEmbeddedEditor(Object source)
		{			
			ViewComponent vc = ViewComponent.getViewComponent(source);
			return (vc == null) ? null : vc.getEmbeddedEditor();
		}
	}
}
