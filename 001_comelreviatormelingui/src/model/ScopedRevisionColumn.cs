/*
 * A history column that shows no text and marks a row with a red-arrow icon when its item matches
 * one of the view members given as in scope. The column width is only stored for the view to read
 * back.
 */
using System;
namespace com.elrevia.tormelin.gui.model{

using TormeLin = com.tormelin;
using com.elrevia.tormelin.gui.view;
using com.ms.vjsharp.lang;

public class ScopedRevisionColumn : IHistoryColumn
{
    public const System.String COLUMN_ID = ":ScopedRevision";

    public ScopedRevisionColumn(TormeLin.ViewMemberCollection filesInScope)
    {
        m_width = - 1;
        // A width of -1 stands until setWidth is called.
        m_filesInScope = filesInScope;
    }

    public virtual System.String getDisplayValue(System.Object src)
    {
        return "";
    }

    public virtual System.String getColumnDisplayName()
    {
        return Res.getString(ResIDs.SCOPED_REVISION_COLUMN_HEADING);
    }

    public virtual HAlign getHorizontalAlignment()
    {
        return HAlign.LEADING;
    }

    /// <summary>
    /// src must be an Item that is also a ViewMember, or the cast fails. A row matches only when
    /// both ID and dot notation equal those of an in-scope member, found by a linear scan;
    /// otherwise null means no icon.
    /// </summary>
    public virtual IconInfo getIcon(System.Object src)
    {
        TormeLin.Item item = (TormeLin.Item) src;
        for (int i = 0; i < m_filesInScope.size(); i++)
        {
            if (m_filesInScope.getAt(i).getID() == ((TormeLin.ViewMember) item).getID() && m_filesInScope.getAt(i).getDotNotation().Equals (((TormeLin.ViewMember) item).getDotNotation()))
                return m_icon;
        }
        return null;
    }

    public virtual bool isBold(System.Object rowObject)
    {
        return false;
    }

    public virtual System.String getColumnID()
    {
        return COLUMN_ID;
    }

    public virtual int getWidth()
    {
        return m_width;
    }

    public virtual void  setWidth(int w)
    {
        m_width = w;
    }

    public virtual bool isAdvanced()
    {
        return false;
    }
    private int m_width;
    private TormeLin.ViewMemberCollection m_filesInScope;
    private const System.String REDARROW_ICON_FILE = "red.gif";
    /// <summary>
    /// One icon instance is shared by every column instance.
    /// </summary>
    private static readonly IconInfo m_icon = new IconInfo(REDARROW_ICON_FILE);
}
}
