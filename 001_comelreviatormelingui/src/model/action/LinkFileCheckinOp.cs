/*
 * Runs the file check-in operation on the files behind the selected links. The constructor builds,
 * once, a FileCheckinOp subclass that reports this operation's ID. The base class's
 * performFileOpAction drives it against the container.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using com.tormelin;
    using com.elrevia.tormelin.gui.model;
    using CheckinOptions = com.tormelin.CheckinOptions;
    public class LinkFileCheckinOp : com.elrevia.tormelin.gui.model.action.BulkLinkFileOperation
    {
        public LinkFileCheckinOp() : base()
        {
            m_op = new com.elrevia.tormelin.gui.model.action.LinkFileCheckinOp.AnonymousFileCheckinOp(this);
        }
        
        /// <summary>
        /// Adds nothing to the base check, so enabling follows BulkLinkFileOperation.
        /// </summary>
        public override bool isEnabled(com.elrevia.tormelin.gui.model.ILinkContainer container, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            return base.isEnabled(container, h);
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
            return "tormelin.link.file.checkin";
        }
        
        /// <summary>
        /// Only getID is overridden to return the outer ID; check-in behaviour is inherited
        /// unchanged.
        /// </summary>
        private class AnonymousFileCheckinOp : com.elrevia.tormelin.gui.model.action.FileCheckinOp
        {
            public override String getID()
            {
                return enclosingInstance.getID();
            }
            public AnonymousFileCheckinOp(LinkFileCheckinOp enclosingInstance)
            {
                InitBlock(enclosingInstance);
            }
            private void  InitBlock(LinkFileCheckinOp enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }
            private LinkFileCheckinOp enclosingInstance;
        }
    }
}
