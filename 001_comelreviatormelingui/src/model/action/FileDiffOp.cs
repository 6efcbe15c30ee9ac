using System;

using java.io;
using java.lang;

using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.util;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action
{
    /// <summary>
    /// Provides the File diff operation for Local vs. Remote and Remote vs. Remote
    /// </summary>
    public class FileDiffOp : BulkItemsOperation
    {
        public FileDiffOp() : base()
        {
        }

        /// <summary>
        /// Returning true keeps the focus on the diff result.
        /// </summary>
        public override bool keepFocus()
        {
            return true;
        }

        /// <summary>Returns the ID of the action. It is the globbaly referenced name of the operation.</summary>
        /// <returns>the id string</returns>
        public override System.String getID()
        {
            return "tormelin.file.diff";
        }

        /// <summary>
        /// Subclasses should override this method to return a "collection" of valid items from
        /// the input list of items.  The list is read-only so subclasses return a new list
        /// containing only the valid items that are to be processed.
        /// The list 'skipped' is used ot return info to the caller on which items were skipped
        /// and why.
        /// </summary>
        /// <param name="list">List of items to be evaluated for validity</param>
        /// <param name="skipped">List of skipped items</param>
        /// <returns>
        /// vaild list consisted of item(s) which should be performed the operation upon
        /// </returns>
        public override IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped)
        {
            // Every item is passed through unchanged; isEnabled has already limited the selection
            // to one or two files.
            return list;
        }

        /// <summary>Determine whether the operation is enabled by checking the file's
        /// status as retrieved from the server.</summary>
        /// <param name="list">List of items</param>
        /// <returns>file's status</returns>
        public override bool isEnabled(IViewMembers list)
        {
            if (list == null)
                return false;
            int count = list.size();
            // A single file can be compared with its local copy only if that copy exists and is
            // known to the server.
            if (count == 1)
            {
                ViewMember item = list.getAt(0);
                if (item is com.tormelin.File)
                {
                    com.tormelin.File file = (com.tormelin.File) item;
                    try
                    {
                        int fstat = file.getStatus().getID();
                        // File is MISSING or NEW, we can't diff these
                        return (fstat == com.tormelin.File.Status.MISSING.getID()
                            || fstat == com.tormelin.File.Status.NEW.getID()) ? false : true;
                    }
                    catch (java.io.IOException e)
                    {
                        // If the status cannot be read, the diff is disabled.
                        return false;
                    }
                }
                return false;
            }
            else if (list.size() == 2)//diff with 2 files or the 2 revisions of the same file 
            {
                // Two items can be diffed only when both are files, whether they are two files or
                // two revisions of one file.
                return ((list.getAt(0) is com.tormelin.File) && (list.getAt(1) is com.tormelin.File)) ? true : false;
            }
            return false;
        }

        /// <summary>
        /// Subclasses should override this method and place all of their operation behavior
        /// in this method.  The method should return true if the operation was successful which
        /// allows the default implementation to call post-handlers after the completion of the
        /// bulk op (if they exist).
        /// </summary>
        /// <param name="container">View holding the items</param>
        /// <param name="validItems">valide item list</param>
        /// <param name="h">Error handler to be used</param>
        /// <returns>true</returns>
        public override bool doBulkOperation(ItemContainer container, IViewMembers validItems, ErrorHandler h)
        {
            OperationListenerManager m = OperationListenerManager.getManager();
            // The link-diff ID is never the ID this class returns, so isLinkDiff is always false
            // here; the test is true only in a subclass that overrides getID.
            bool isLinkDiff = getID().Equals("tormelin.link.file.diff") && validItems.size() == 1;

            if ((validItems.size() == 1) && (!isLinkDiff))
            {
                ViewMember item = validItems.getAt(0);
                if (item is com.tormelin.File)
                {
                    com.tormelin.File file = (com.tormelin.File) item;
                    try
                    {
                        bool useEOL = FileUtils.getClientAutoEOL() != null;
                        int fstat = file.getStatus().getID();
                        if (fstat != com.tormelin.File.Status.MISSING.getID() &&
                            fstat != com.tormelin.File.Status.NEW.getID())
                            m_context.diffLocalRemote(container, h, new java.io.File(file.getFullName()),
                                                       file, useEOL);
                        // A MISSING or NEW file is not diffed, yet the method still returns true.
                        return true;
                    }
                    catch (java.io.IOException e)
                    {
                        m_context.showError(e);
                        return false;
                    }
                }
            }
            //compare two same file to view remote if there are only two revision or
            //choosent two revision in the file's history to diff.
            //show local if the file is new this way if a new file is add to a local view and another new file was added to the server
            //the new file will not be visable to select for comparison.
            else if ((validItems.size() == 2) || isLinkDiff)
            {
                com.tormelin.File file = (validItems.getAt(0) is com.tormelin.File) ? (com.tormelin.File) validItems.getAt(0) : null;
                com.tormelin.File file1 = null;
                if (isLinkDiff)
                {
                    file1 = file;
                    // Link diff compares the selected file with an earlier revision taken from its
                    // history.
                    com.tormelin.Item[] items = (com.tormelin.Item[]) ((com.tormelin.ViewMember) file1).getHistory().toArray(new com.tormelin.Item[0]);
                    int diff = ((com.tormelin.ViewMember) file1).getViewVersion() - 1;

                    // The index is history length minus (view version - 1); with 5 history entries
                    // and view version 3, the index is 3. If the index is out of range, file stays
                    // the selected item, so the file is compared with itself.
                    int index = items.Length - diff;
                    if (index < items.Length)
                        file = (com.tormelin.File) items[index];
                }
                else
                    file1 = (validItems.getAt(1) is com.tormelin.File) ? (com.tormelin.File) validItems.getAt(1) : null;
                if (file != null && file1 != null)
                {
                    try
                    {
                        bool useEOL = FileUtils.getClientAutoEOL() != null;

                        // New files exist only on disk, so two new files are compared locally, and
                        // one new file is compared with the other side's server revision.
                        if (file.isNew() && file1.isNew())
                        {
                            m_context.diffLocal(container, h, new java.io.File(file.getFullName()),
                                                Res.formatKey(ResIDs.DIFF_LOCAL_FILE_TITLE,
                                                              new System.Object[]{file.getFullName()}), false,
                                                new java.io.File(file1.getFullName()),
                                                Res.formatKey(ResIDs.DIFF_LOCAL_FILE_TITLE,
                                                              new System.Object[]{file1.getFullName()}), false);
                        }
                        else if (file.isNew())
                            m_context.diffLocalRemote(container, h, new java.io.File(file.getFullName()),
                                                       file1, useEOL);
                        else if (file1.isNew())
                            m_context.diffLocalRemote(container, h, new java.io.File(file1.getFullName()),
                                                       file, useEOL);
                        else
                            m_context.diffRemote(container, h, file, file1, useEOL);
                        return true;
                    }
                    catch (java.io.IOException e)
                    {
                        // Any IO failure is reported as a file that could not be found.
                        m_context.showWarning(Res.getString(ResIDs.DIFF_CANNOT_FIND_FILE_WARNING_MSG));
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>Subclasses can override this method to provide alternate segregations of data, such
        /// as how the Diff view expects each file and its history to come in their own group, etc.
        /// Subclasses returning more than one group must also inform the system which item(s) in the
        /// group should receive the primary focus when the group is completed.</summary>
        /// <param name="selection">User's selected items</param>
        /// <returns>IViewMembers groups</returns>
        public override IViewMembers[] segregate(IViewMembers selection)
        {
            // The whole selection becomes one group, so both files go to a single diff.
            IViewMembers[] groups = new IViewMembers[1];
            groups[0] = selection;
            return groups;
        }
    }
}
