/*
 * A toolbar button, drawn as a push-style checkbox, that runs a ToggleOperation on click and shows
 * the operation's on/off state as its checked state. A click goes through buttonClicked, which
 * hands a Runnable to UIUtils.waitAndRun. The Runnable calls back into actionPerformed, which runs
 * the operation only while the button is enabled. fixEnablement refreshes both Enabled and Checked
 * from the operation.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui
{
	public  class ToggleOpToolbarButton : CheckBox, IToolbarButton, Action, SizableComponent
	{
		private const String TOOLTIP_SHORTCUT_SEPARATOR = "    ";

		public ToggleOpToolbarButton
		(
			ActionInfo			info,
			com.elrevia.tormelin.gui.model.action.Shortcut			shortcut,
			IconInfo			icon,
			ToggleOperation		op,
			Object				context,
			ErrorHandler		h
		)
		{
			Image = IconCache.getIcon ( icon );
			m_toggleOp = op;
			m_context  = context;
			m_handler  = h;
			// The tooltip is the action's text plus, when a key stroke exists, four spaces and the
			// key stroke's display text.
			m_toolTip  = info.getToolTip();
			if ( shortcut != null )
				m_keyStroke = ButtonFactory.getKeyStroke ( shortcut );
			if ( m_keyStroke != null )
				m_toolTip += TOOLTIP_SHORTCUT_SEPARATOR + m_keyStroke.getDisplayText();

 			System.Windows.Forms.ToolTip toolTipProvider = new System.Windows.Forms.ToolTip();
            toolTipProvider.SetToolTip ( this, m_toolTip );
 			toolTipProvider.ShowAlways = true ;
			this.Click += new System.EventHandler ( clicked );
			FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			Appearance = System.Windows.Forms.Appearance.Button;
			TabStop = false;
			// Clearing Selectable keeps the button from taking focus when clicked.
			SetStyle( System.Windows.Forms.ControlStyles.Selectable, false );
		}

		void clicked  ( System.Object sender, System.EventArgs e )
		{
			buttonClicked();
		}

		public virtual String getToolTip ()
		{
			return m_toolTip;
		}

		public virtual KeyStroke getKeyStroke ()
		{
			return m_keyStroke;
		}

		public virtual Action getAction ()
		{
			return this;
		}

		public virtual void buttonClicked()
		{
			if ( m_toggleOp != null )
			{
				java.lang.Runnable run = new ToggleOpToolbarButtonAnonymousInnerClassHelper ( this );

				Control ctrl = null;
				// The context is passed to waitAndRun only when it is a Control; otherwise null is
				// passed.
				if ( m_context is Control )
					ctrl = (Control) m_context;

				UIUtils.waitAndRun ( ctrl, run, null, false );
			}
		}

		public virtual void  actionPerformed ( Object source )
		{
			if ( m_toggleOp != null && ( Enabled  == true))
				m_toggleOp.performAction ( m_context, m_handler, new DefaultOperationLoggingContext ( ) );
		}
	
		public virtual void fixEnablement ()
		{
			bool enabled = false;
			// Any exception from isEnabled leaves the button disabled.
			try
			{
				if ( m_toggleOp != null )
					enabled = m_toggleOp.isEnabled ( m_context, m_handler );
			}
			catch ( System.Exception )
			{
			}
			// Checked is read from the operation after Enabled is set, and is false when there is
			// no operation.
			Enabled = enabled;
			if ( m_toggleOp != null )
				Checked = m_toggleOp.isToggleOn ( m_context, m_handler );
			else
				Checked = false;
		}

		public virtual System.Drawing.Size getPreferredSize ()
		{
			return new System.Drawing.Size ( 25, 25 );
		}

		private ToggleOperation m_toggleOp  = null;
		private String m_toolTip;
		public Object m_context  = null;

		public ErrorHandler m_handler  = null;
		private KeyStroke m_keyStroke = null;

		/// <summary>
		/// Set by OnMouseEnter and cleared by OnMouseLeave; OnPaint reads it.
		/// </summary>
		private bool m_hovering = false;
		protected override void OnPaint( System.Windows.Forms.PaintEventArgs e )
		{
			base.OnPaint( e );
			// When the button is neither hovered nor checked, the popup border is painted over in
			// the background color so the button looks flat.
			if ( !m_hovering && !Checked )
				ControlPaint.DrawBorder( e.Graphics, ClientRectangle, this.BackColor, System.Windows.Forms.ButtonBorderStyle.Solid );
		}
		
		protected override void OnMouseEnter ( EventArgs e )
		{
			m_hovering = true;
			base.OnMouseEnter( e );
		}

		protected override void OnMouseLeave ( EventArgs e )
		{
			m_hovering = false;
			base.OnMouseLeave( e );
		}

		public class ToggleOpToolbarButtonAnonymousInnerClassHelper : java.lang.Runnable
		{
			public ToggleOpToolbarButtonAnonymousInnerClassHelper ( ToggleOpToolbarButton paramref__1 ) : base()
			{
				_ToggleOpToolbarButton = paramref__1;
			}

			public virtual void  run ()
			{
				_ToggleOpToolbarButton.actionPerformed ( this );
			}
			private ToggleOpToolbarButton _ToggleOpToolbarButton;
		}
	}
}
