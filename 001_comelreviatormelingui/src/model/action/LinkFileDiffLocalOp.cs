/*
 * Runs the file diff operation on the files behind the selected links, through a wrapped
 * FileDiffOp that reports this operation's ID. It is enabled only when containsExistingWorkingFile
 * finds a working file for the container's selection.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using com.tormelin;
    using com.elrevia.tormelin.gui.model;
    public class LinkFileDiffLocalOp : com.elrevia.tormelin.gui.model.action.BulkLinkFileOperation
    {
        public LinkFileDiffLocalOp() : base()
        {
            m_op = new com.elrevia.tormelin.gui.model.action.LinkFileDiffLocalOp.AnonymousFileDiffOp(this);
            // The inner operation gets whatever m_context this object holds when the constructor
            // runs. A context assigned later is not passed on by this line.
            m_op.m_context = this.m_context;
        }
        
        public override bool isEnabled(com.elrevia.tormelin.gui.model.ILinkContainer container, ErrorHandler h)
        {
            // The false argument is passed through unchanged to the base class test.
            return containsExistingWorkingFile(container, false);
        }
        
        /// <summary>
        /// Returns 0 when performFileOpAction succeeds and 2 otherwise; the selected array is not
        /// read here.
        /// </summary>
        public override int doLinksAction(com.elrevia.tormelin.gui.model.ILinkContainer container, com.elrevia.tormelin.gui.model.LinkWrapper[] selected, ErrorHandler h)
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
            return "tormelin.link.file.diff.local";
        }
        
        public override bool  keepFocus()
        {
            return true;
        }
        
        private class AnonymousFileDiffOp : com.elrevia.tormelin.gui.model.action.FileDiffOp
        {
            public override String getID()
            {
                return enclosingInstance.getID();
            }
            public AnonymousFileDiffOp(LinkFileDiffLocalOp enclosingInstance)
            {
                InitBlock(enclosingInstance);
            }
            private void  InitBlock(LinkFileDiffLocalOp enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }
            private LinkFileDiffLocalOp enclosingInstance;
        }
    }
}
