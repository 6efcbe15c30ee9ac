using System;
using System.Collections;
using System.Windows.Forms;

using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using Shortcut = com.elrevia.tormelin.gui.model.action.Shortcut;

namespace com.elrevia.tormelin.gui {

	/// <summary>
	/// OpMenuItem is a <code>MenuItem</code> that runs an
	/// <code>Operation</code> with its context and error handler.
	/// @see Operation
	/// @see ErrorHandler
	/// </summary>
	public class OpMenuItem : MenuItem {

		/// <summary>
		/// The Operation to run when this button is clicked.
		/// </summary>
		private Operation m_op = null;
		/// <summary>
		/// The data associated with this button's operation when it's
		/// perfomred.
		/// </summary>
		public Object m_context = null;
		/// <summary>
		/// A handler to be passed to this OpMenuItem's Operation when it's
		/// performed.
		/// </summary>
		public ErrorHandler m_handler = null;


		public OpMenuItem(ActionInfo info, Shortcut shortcut, Operation op, Object context, ErrorHandler h)
			: this(info.getText(),shortcut,op,context,h)
		{
		}

		  /// <summary>
		  /// Constructs an OpMenuItem with the specified text, shortcut,
		  /// Operation, context, and handler.  When <code>m_op</code> is
		  /// performed, <code>context</code> and <code>handler</code> will
		  /// be passed to the Operation.
		  /// </summary>
		  public OpMenuItem(String text, Shortcut shortcut, Operation op, Object context, ErrorHandler h)
		  {
			m_op = op;
			m_context = context;
			m_handler = h;
			this.Click += new EventHandler(OpMenuItem_Click);
			this.Popup += new EventHandler(fixContextMenu);
			this.Text = text;
			this.Shortcut = ButtonFactory.getShortcut(shortcut);
		  }

		/// <summary>
		/// On popup, enablement is recomputed for this item and all its descendants, so it reflects
		/// the current context.
		/// </summary>
		private void fixContextMenu(Object source,EventArgs e)
		{
			fixEnablement((Menu)this);
		}

		  /// <summary>
		  /// Sets the enablement of this menu item based upon the status of
		  /// its <code>Operation</code> and its <code>context</code>.
		  /// @see Operation#isEnabled
		  /// </summary>
		  public virtual void fixEnablement()
		  {
			// Any exception from isEnabled leaves the item disabled rather than propagating into
			// menu handling.
			bool enabled=false;
			try
			{
				// note that isEnabled(...) can be very expenssive,
				// depending of the fetch-depth of the TypedResources that
				// are part of the context
				enabled = m_op.isEnabled(m_context, m_handler);
			}
			catch (Exception)
			{
			}
			Enabled=enabled;
		  }

		  private void OpMenuItem_Click(Object sender, EventArgs e)
		  {
			if (m_op != null)
			{
				// note:
				// -op can  be very expensive,
				// depending of the fetch-depth of the TypedResources that
				// are part of the context
				// - always use the wait cursor
				UIUtils.waitAndRun(m_context is Control ? (Control)m_context : null, new PerformActionRunnable(this), null, false);
			}
		  }

		  public static void fixEnablement(Menu menu)
		  {
			// Walks the menu tree depth-first. Each OpMenuItem re-evaluates itself, and plain
			// menus are only traversed.
			if (menu == null) return;

			if (menu is OpMenuItem )
				((OpMenuItem)menu).fixEnablement();

			Menu.MenuItemCollection comps = menu.MenuItems;
			IEnumerator items=comps.GetEnumerator();
			while(items.MoveNext())
			{
				fixEnablement((Menu)items.Current);
			}
		  }

		  private class PerformActionRunnable : java.lang.Runnable
		  {
			private OpMenuItem m_item;

			public PerformActionRunnable(OpMenuItem item)
			{
				m_item = item;
			}

			public virtual void run()
			{
			  // m_op is not null-checked here; the click handler only schedules this runnable when
			  // m_op is set.
			  m_item.m_op.performAction(m_item.m_context, m_item.m_handler, new DefaultOperationLoggingContext());
			}
		  }
}
}
