/*
 * A toolbar button that, when clicked, either pops up its context menu or runs the button's own
 * operation, depending on whether the menu context reports the click position as a menu click. The
 * constructor loads the normal image and an optional rollover image through IconCache, then hooks
 * the click, enter and leave events. Entering and leaving swap between the two images only when a
 * rollover image exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using Shortcut = com.elrevia.tormelin.gui.model.action.Shortcut;

namespace com.elrevia.tormelin.gui {
public class OpMenuToolbarButton : OpToolbarButton
{
	private ContextMenu m_popupMenu = null;
	private IToolbarMenuContext m_menuContext = null;
	private Image m_icon;
	private Image m_rolloverIcon = null;

	public OpMenuToolbarButton(ActionInfo info, Shortcut shortcut, Operation op,Object context, ErrorHandler h, ContextMenu popup, IToolbarMenuContext menuContext)
		: base(info,shortcut,menuContext.getIcon(),op,context,h)
	{
		disableAction(true);
		m_popupMenu  = popup;
		m_menuContext = menuContext;

		m_icon=IconCache.getIcon(m_menuContext.getIcon());
		if (m_menuContext.getRolloverIcon()!=null)
			m_rolloverIcon=IconCache.getIcon(m_menuContext.getRolloverIcon());

		this.MouseClick += new MouseEventHandler(this.clicked);
		this.MouseEnter += new EventHandler(this.mouseEntered);
		this.MouseLeave += new EventHandler(this.mouseLeft);
	}

	private void clicked(Object sender, MouseEventArgs e)
	{
		// The popup is anchored 18 pixels in from the left at the button's full height, so it
		// opens just below the button's bottom edge.
		if( m_menuContext.isMenuClick(e.X,e.Y) )
		{
			// show the menu
			m_popupMenu.Show(this,new Point(18,this.Size.Height));
		}
		else
		{
			// do the default action
			buttonClicked();
		}
	}

	private void mouseEntered(Object sender, EventArgs e)
	{
		if(m_rolloverIcon!=null)
			this.Image = m_rolloverIcon;
	}

	private void mouseLeft(Object sender, EventArgs e)
	{
		if(m_rolloverIcon!=null)
			this.Image = m_icon;
	}
}
}
