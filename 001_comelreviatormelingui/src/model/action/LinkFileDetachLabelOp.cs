/*
 * Runs the item label detach operation on the files behind the selected links. The wrapped
 * ItemLabelDetachOp reports this operation's ID, and the base class's performFileOpAction drives
 * it against the container.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using com.tormelin;
    using com.elrevia.tormelin.gui.model;
    public class LinkFileDetachLabelOp : com.elrevia.tormelin.gui.model.action.BulkLinkFileOperation
    {
        public LinkFileDetachLabelOp() : base()
        {
            m_op = new com.elrevia.tormelin.gui.model.action.LinkFileDetachLabelOp.AnonymousItemLabelDetachOp(this);
        }
        
        /// <summary>
        /// Returns 0 when performFileOpAction succeeds and 2 otherwise; the selected array is not
        /// read here.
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
            return "tormelin.link.file.detach.label";
        }
        
        /// <summary>
        /// Only getID is overridden, so the inner detach reports the outer operation's ID.
        /// </summary>
        private class AnonymousItemLabelDetachOp : com.elrevia.tormelin.gui.model.action.ItemLabelDetachOp
        {
            public override String getID()
            {
                return enclosingInstance.getID();
            }
            public AnonymousItemLabelDetachOp(LinkFileDetachLabelOp enclosingInstance)
            {
                InitBlock(enclosingInstance);
            }
            private void  InitBlock(LinkFileDetachLabelOp enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }
            private LinkFileDetachLabelOp enclosingInstance;
        }
    }
}
