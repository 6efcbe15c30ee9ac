/*
 * Adapts a file-diff operation to the link pane. The action is offered only when the selection
 * contains files and exactly one link is selected. Running it hands an inner DiffOp to
 * performFileOpAction, and that DiffOp shares this action's context and reports the outer action's
 * ID.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    public class LinkFileDiffOp : BulkLinkFileOperation
    {
        public LinkFileDiffOp()
        {
            m_op = new DiffOp(this);
            // The inner operation gets the outer action's m_context, so it must be created first,
            // in the line above.
            this.m_op.m_context = this.m_context;
        }

        public override bool isEnabled(ILinkContainer linkWindow, ErrorHandler errorHandler) {
            return this.containsFiles(linkWindow, false) && linkWindow.getSelectedWrappedLinks().Length == 1;
        }

        public override int doLinksAction(ILinkContainer linkWindow, LinkWrapper[] selectedLinks, ErrorHandler errorHandler) {
            int n;
            // A successful file operation returns 0 and a failed one returns 2.
            if (this.performFileOpAction(linkWindow, this.m_op, errorHandler)) {
                n = 0;
            }
            else {
                n = 2;
            }
            return n;
        }

        public override string getID() {
            return "tormelin.link.file.diff";
        }

        public override bool keepFocus() {
            return true;
        }

        public class DiffOp : FileDiffOp
        {
            private LinkFileDiffOp m_owner;

            public DiffOp(LinkFileDiffOp owner) {
                m_owner = owner;
            }

            public override string getID() {
                // Reports the outer action's ID, so the operation is identified as
                // "tormelin.link.file.diff".
                return this.m_owner.getID();
            }
        }
    }
}
