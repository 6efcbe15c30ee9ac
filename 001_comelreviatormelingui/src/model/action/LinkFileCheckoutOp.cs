/*
 * Runs the file check-out operation on the files behind the selected links. The view configuration
 * choice is turned off in the wrapped FileCheckoutOp. The wrapped operation reports this
 * operation's ID, and the base class's performFileOpAction drives it.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using com.tormelin;
    using com.elrevia.tormelin.gui.model;
    public class LinkFileCheckoutOp : com.elrevia.tormelin.gui.model.action.BulkLinkFileOperation
    {
        public LinkFileCheckoutOp() : base()
        {
            m_op = new com.elrevia.tormelin.gui.model.action.LinkFileCheckoutOp.AnonymousFileCheckoutOp(this);
            ((com.elrevia.tormelin.gui.model.action.FileCheckoutOp)m_op).showViewConfiguration(false);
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
            return "tormelin.link.file.checkout";
        }
        
        /// <summary>
        /// Only getID is overridden, so the inner check-out reports the outer operation's ID.
        /// </summary>
        private class AnonymousFileCheckoutOp : com.elrevia.tormelin.gui.model.action.FileCheckoutOp
        {
            public override String getID()
            {
                return enclosingInstance.getID();
            }
            public AnonymousFileCheckoutOp(LinkFileCheckoutOp enclosingInstance)
            {
                InitBlock(enclosingInstance);
            }
            private void  InitBlock(LinkFileCheckoutOp enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }
            private LinkFileCheckoutOp enclosingInstance;
        }
    }
}
