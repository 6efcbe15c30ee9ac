/*
 * Runs the item label attach operation on the files behind the selected links. The wrapped
 * ItemLabelAttachOp is set to labels-only mode and reports this operation's ID. The base class's
 * performFileOpAction drives it against the container.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using com.tormelin;
    using com.elrevia.tormelin.gui.model;
    public class LinkFileAttachLabelOp : com.elrevia.tormelin.gui.model.action.BulkLinkFileOperation
    {
        public LinkFileAttachLabelOp() : base()
        {
            m_op = new com.elrevia.tormelin.gui.model.action.LinkFileAttachLabelOp.AnonymousItemLabelAttachOp(this);
            ((com.elrevia.tormelin.gui.model.action.ItemLabelAttachOp)m_op).setLabelsOnly(true);
        }
        
        /// <summary>
        /// Returns 0 when performFileOpAction reports success and 2 otherwise; the selected array
        /// is not read here.
        /// </summary>
        public override int doLinksAction(com.elrevia.tormelin.gui.model.ILinkContainer container, com.elrevia.tormelin.gui.model.LinkWrapper[] selected, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            if (performFileOpAction(container, m_op, h))
            {
                return 0;
            }
            else
            {
            }
            return 2;
        }
        
        public override String getID()
        {
            return "tormelin.link.file.attach.label";
        }
        
        /// <summary>
        /// Overrides only getID, so the inner attach operation reports the outer operation's ID.
        /// </summary>
        private class AnonymousItemLabelAttachOp : com.elrevia.tormelin.gui.model.action.ItemLabelAttachOp
        {
            public override String getID()
            {
                return enclosingInstance.getID();
            }
            public AnonymousItemLabelAttachOp(LinkFileAttachLabelOp enclosingInstance)
            {
                InitBlock(enclosingInstance);
            }
            private void  InitBlock(LinkFileAttachLabelOp enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }
            private LinkFileAttachLabelOp enclosingInstance;
        }
    }
}
