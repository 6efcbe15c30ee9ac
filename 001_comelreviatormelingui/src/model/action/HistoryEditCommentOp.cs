/*
 * A history-window action that edits the comment of one revision. It is enabled for a single
 * selected item whose type is not restricted, and items marked new are rejected.
 * performSingleItemAction shows a CommentComponent filled with the current comment and saves the
 * edited text on the revision only when the user confirms and the text differs, then tells a
 * history window to reload. It reports END when a comment was saved and SKIP when the dialog was
 * cancelled or nothing changed.
 */
namespace com.elrevia.tormelin.gui.model.action
{
  using System;

  /**
  * Action class for Edit Comment operations.
  */
    public class HistoryEditCommentOp : MultiItemsOperation
    {
        public override System.String getID()
        {
            return "tormelin.history.editcomment"; //$NON-NLS-1$
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override System.String getSkippedMessage()
        {
            return null;
        } //- getSkippedMessage

        /**
        * Return the operation name.
        */
        public override System.String getOperationDisplayName()
        {
            return ""; //$NON-NLS-1$
        } //- getOperationDisplayName

        /**
        * Return the display name of the item.
        */
        public override System.String getItemDisplayName(com.tormelin.ViewMember item)
        {
            return ((com.tormelin.TypedResource)item).ToString();
        } //- getItemDisplayName

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool actionStarted(com.elrevia.tormelin.gui.model.ItemContainer c, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            return true;
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override void actionEnded(com.elrevia.tormelin.gui.model.ItemContainer c, com.elrevia.tormelin.gui.model.action.PostItemsOpEvent @event, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool isEnabledForROView()
        {
            return true;
        }

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool isItemEnabled(com.tormelin.ViewMember item)
        {
            // Any item that is not new qualifies here; the type test is in isEnabled.
            if (((com.tormelin.TypedResource)item).isNew())
                return false;

            return true;
        } //- isItemEnabled

        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override bool isEnabled(com.elrevia.tormelin.gui.model.ItemContainer c, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            bool result = true;
            IViewMembers vmList = c.getSelectedItems();
            // Exactly one selected item is required.
            result = (vmList.size() == 1? true:false);

            if (result)
                result = com.elrevia.tormelin.gui.model.SDKTypeUtils.isRestrictedType(((com.tormelin.TypedResource)vmList.getAt(0)).getType()) ^ result;
            return result;
        }



        [com.ms.vjsharp.cor.JavaFlags(4)]
        public override int performSingleItemAction(com.tormelin.ViewMember item, bool last, com.elrevia.tormelin.gui.model.ItemContainer container, com.elrevia.tormelin.gui.model.action.OperationControl progress, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            // Returns 1 for a null or new item, before any dialog is shown.
            if (item == null || (((com.tormelin.TypedResource)item).isNew()))
                return 1;

            string oldComment = item.getComment();

            // get the new comment from a dlg
            com.elrevia.tormelin.gui.CommentComponent comment = new com.elrevia.tormelin.gui.CommentComponent();
            // The dialog opens with the current comment so the user edits it rather than retyping
            // it.
            comment.setText(oldComment);

            // put up the comment dlg
            String title = Res.getString(ResIDs.EDIT_COMMENT_TITLE);

            if (m_context.showOKCancel (comment, container, title, null))
            {
                string newComment = comment.getText();
                // When isCRLFEqual reports the old and new text equal, nothing is saved and the
                // item ends as SKIP.
                if (!SDKDisplayNames.isCRLFEqual(newComment, oldComment))
                {
                    // Writes the comment on this revision on the server side.
                    item.updateRevisionComment(newComment);
                    item.getComment();

                    com.elrevia.tormelin.gui.model.IItemHistory hw = null;
                    if (container is com.elrevia.tormelin.gui.model.IItemHistory)
                        hw = (com.elrevia.tormelin.gui.model.IItemHistory) container;

                    // Only a history window is told to reload; other containers get no notice.
                    if (hw != null)
                        hw.dataChanged();

                    return OperationComponent.END;
                }
                else
                {
                    return OperationComponent.SKIP;
                }
            }
            else
            {
                // Cancelling the dialog also ends as SKIP.
                return OperationComponent.SKIP;
            }
        } //- performSingleItemAction

    
    [com.ms.vjsharp.cor.JavaFlags(4)]
    public override bool useProgressDialog() {
      // Returns false for useProgressDialog.
      return false;
    } //- useProgressDialog
  }
}
