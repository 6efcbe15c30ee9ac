/*
 * Supplies a history-table column that shows each view member's view version as a right-aligned
 * number. It can also mark rows with the shared m_icon. A row gets the icon when it is a File
 * revision whose revision number and object ID match the revision that the workspace status
 * reports for the column's source file. The source item is set through the constructor or
 * setSourceItem and is read only by getIcon.
 */
using System;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.view;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
    [JavaInterfaces("1;com/elrevia/tormelin/gui/model/IHistoryColumn;")]
    public class ViewVersionColumn : IHistoryColumn
    {
        public const string COLUMN_ID = ":ViewVersion";

        private const string REDARROW_ICON_FILE = "red.gif";

        private static readonly com.elrevia.tormelin.gui.view.IconInfo m_icon;

        private int m_width;

        private com.tormelin.ViewMember m_sourceItem;

        public ViewVersionColumn(com.tormelin.ViewMember sourceItem)
        {
            this.m_width = -1;
            this.m_sourceItem = null;
            this.m_sourceItem = sourceItem;
        }

        public virtual void setSourceItem(com.tormelin.ViewMember sourceItem)
        {
            this.m_sourceItem = sourceItem;
        }

        public virtual string getDisplayValue(object src)
        {
            // Null and non-ViewMember rows show an empty string.
            bool flag = src == null || !(src is com.tormelin.ViewMember);
            string result;
            if (flag)
            {
                result = "";
            }
            else
            {
                com.tormelin.ViewMember viewMember = (com.tormelin.ViewMember)src;
                result = java.lang.Integer.toString(viewMember.getViewVersion());
            }
            return result;
        }

        public virtual string getColumnDisplayName()
        {
            return Res.getString(ResIDs.REVISION_COLUMN_HEADING);
        }

        public virtual bool isBold(object rowObject)
        {
            return false;
        }

        public virtual HAlign getHorizontalAlignment()
        {
            return HAlign.TRAILING;
        }

        /// <summary>
        /// All of these must hold for the icon: the row is a non-disembodied File, a source item is
        /// set, and the source file's status is not MISSING. The workspace status must also be
        /// found for the source file's full path, using the server's file-name case sensitivity.
        /// Any exception on this path, including a failed cast of the row or the source item,
        /// yields null.
        /// </summary>
        public virtual IconInfo getIcon(object src)
        {
            try
            {
                bool flag = src == null || !(src is com.tormelin.Item);
                IconInfo result;
                if (flag)
                {
                    result = null;
                }
                else
                {
                    com.tormelin.Item item = (com.tormelin.Item)src;
                    bool flag2 = !((com.tormelin.ViewMember)item).isDisembodied() && item is com.tormelin.File && this.m_sourceItem != null;
                    if (flag2)
                    {
                        com.tormelin.File file = (com.tormelin.File)this.m_sourceItem;
                        int id = file.getStatus().getID();
                        bool flag3 = id != com.tormelin.File.Status.MISSING.getID();
                        if (flag3)
                        {
                            View view = file.getView();
                            FileBasedStatusManager fileStatusManager = view.getFileStatusManager();
                            bool caseSensitiveFileNames = file.getServer().getClientContext().getCaseSensitiveFileNames();
                            com.tormelin.File.WorkspaceSync statusInformation = fileStatusManager.getStatusInformation(new java.io.File(file.getFullName()), caseSensitiveFileNames);
                            // Without workspace status information for the source file, no row
                            // gets the icon.
                            bool flag4 = statusInformation == null;
                            if (flag4)
                            {
                                result = null;
                                return result;
                            }
                            com.tormelin.File.Revision revisionIdentifier = statusInformation.getRevisionIdentifier();
                            // Both the revision number and the object ID must match before the
                            // icon is shown.
                            bool flag5 = revisionIdentifier.getRevisionNumber() == item.getRevisionNumber() && revisionIdentifier.getObjectID() == item.getObjectID();
                            if (flag5)
                            {
                                result = ViewVersionColumn.m_icon;
                                return result;
                            }
                        }
                    }
                    result = null;
                }
                return result;
            }
            catch (Exception d)
            {
                java.lang.Throwable t0, t1;
                t0 = t1 = ThrowableWrapper.wrapThrowable(d);
            }
            return null;
        }

        public virtual string getColumnID()
        {
            return COLUMN_ID;
        }

        public virtual int getWidth()
        {
            return this.m_width;
        }

        public virtual void setWidth(int w)
        {
            this.m_width = w;
        }

        public virtual bool isAdvanced()
        {
            return false;
        }

        [JavaFlags(4227077)]
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [JavaFlags(4227073)]
        public override string ToString()
        {
            return ObjectImpl.jloToString(this);
        }
    }
}
