/*
 * Opens the sort and group dialog of a linked-item view and logs the filter in use. It accepts any
 * ILinkedItem source and ignores null or other sources, both when enabling and when performing.
 */
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using com.tormelin;
    using com.elrevia.tormelin.gui.model;
    public class LinkedItemSortAndGroupOp : com.elrevia.tormelin.gui.model.action.Operation
    {
        public LinkedItemSortAndGroupOp() : base()
        {
        }
        
        public override String getID()
        {
            return "tormelin.itemlist.sortandgroup";
        }
        
        public override void  performAction(System.Object source, com.elrevia.tormelin.gui.model.ErrorHandler handler)
        {
            if (source == null)
            {
                return ;
            }
            else
            {
            }
            if (source is com.elrevia.tormelin.gui.model.ILinkedItem)
            {
                com.elrevia.tormelin.gui.model.ILinkedItem litem = (com.elrevia.tormelin.gui.model.ILinkedItem)source;
                // The dialog is shown before the filter is read, so the log line uses the filter
                // found after the dialog call returns.
                litem.showSortDialog();
                // No log line is written when the item has no filter. Example log line: the
                // operation ID, a space, then the filter's name.
                if (((com.elrevia.tormelin.gui.model.ILinkedItem)source).getFilter() != null)
                {
                    TormeLinLogger.getDefaultLogger().logMessage(new System.Text.StringBuilder().Append(getID()).Append(" ").Append(((com.elrevia.tormelin.gui.model.ILinkedItem)source).getFilter().getName()).ToString());
                }
                else
                {
                }
            }
            else
            {
            }
        }
        
        /// <summary>
        /// Returns true for any non-null ILinkedItem; no selection or permission is checked.
        /// </summary>
        public override bool isEnabled(System.Object source, com.elrevia.tormelin.gui.model.ErrorHandler handler)
        {
            if (source == null)
            {
                return false;
            }
            else
            {
            }
            if (source is com.elrevia.tormelin.gui.model.ILinkedItem)
            {
                return true;
            }
            else
            {
            }
            return false;
        }
    }
}
