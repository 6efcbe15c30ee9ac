/*
 * Runs actions bound to key combinations for every control registered with a manager. getDefault
 * returns one shared, lazily created manager, though the public constructor also allows separate
 * ones. On KeyDown, the modifiers and key code become a KeyStroke that is looked up in the action
 * map. A match is run through UIUtils.waitAndRun and flagged, so the following KeyPress is marked
 * handled and its character is suppressed. KeyStroke equality and hashing decide which stroke
 * matches.
 */
using System;
using System.Collections;
using com.elrevia.tormelin.gui.util;
using java.util;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
	//------------------------------------------------------------------------------
	public class KeyActionManager
	{
		/// <summary>
		/// Keyed by KeyStroke. Registering an equal stroke replaces its action.
		/// </summary>
		private com.elrevia.tormelin.gui.util.Hashtable m_actionsMap;
		private Vector m_registered;
		/// <summary>
		/// One delegate instance per handler is kept, so the -= in removeControl detaches exactly
		/// the delegates added in registerControl.
		/// </summary>
		private System.Windows.Forms.KeyEventHandler m_keyEventHandler;
		private System.Windows.Forms.KeyPressEventHandler m_keyPressHandler;
		/// <summary>
		/// This flag is shared by all registered controls. keyDown sets it and the next keyPress
		/// clears it.
		/// </summary>
		private bool m_handled = false;

		private static KeyActionManager m_singleton = null;
		private static Object sync = new Object();

		/* -------------------------------------------------
		 * Constructor method for KeyActionManager	
		 * -------------------------------------------------*/
		public KeyActionManager()
		{
			m_actionsMap = new com.elrevia.tormelin.gui.util.Hashtable();
			m_registered = new Vector();
			m_keyEventHandler = new System.Windows.Forms.KeyEventHandler(keyDown);
			m_keyPressHandler = new System.Windows.Forms.KeyPressEventHandler(keyPress);
		}

		/* ------------------------------------------------------------------
		 * getDefault(): KeyActionManager	
		 * @exception 
		 * @return KeyActionManager
		 * ------------------------------------------------------------------*/
		public static KeyActionManager getDefault()
		{
			// The outer check skips the lock once the manager exists. The inner check stops two
			// threads that both passed the outer check from each creating one.
			if (m_singleton == null)
			{
				lock (sync)
				{
					if (m_singleton == null)
						m_singleton = new KeyActionManager();
				}
			}
			return m_singleton;
		}

		/* ------------------------------------------------------------------
		 * registerKeyAction(key: KeyStroke, action: Action): void	
		 * @param key
		 * @param action
		 * @return void
		 * ------------------------------------------------------------------*/
		public virtual void registerKeyAction(KeyStroke key, Action action)
		{
			m_actionsMap.put(key, action);
		}

		/* ------------------------------------------------------------------
		 * removeKeyAction(key: KeyStroke): void	
		 * @param key
		 * @return void
		 * ------------------------------------------------------------------*/
		public virtual void removeKeyAction(KeyStroke key)
		{
			m_actionsMap.remove(key);
		}

		/* ------------------------------------------------------------------
		 * clearKeyActions(): void	
		 * @exception 
		 * @return void
		 * ------------------------------------------------------------------*/
		public virtual void clearKeyActions()
		{
			m_actionsMap.clear();
		}

		/* ------------------------------------------------------------------
		 * getRegisteredKeys(): KeyStroke[]	
		 * @exception 
		 * @return KeyStroke[]
		 * ------------------------------------------------------------------*/
		public virtual KeyStroke[] getRegisteredKeys()
		{
			// Returns a copy of the keys in the map's enumeration order. Changing the array does
			// not change the registrations.
			Vector v = new Vector();
			java.util.Enumeration enu = m_actionsMap.keys();
			while (enu.hasMoreElements())
				v.addElement(enu.nextElement());
			int size = v.size();
			KeyStroke[] result = new KeyStroke[size];
			v.copyInto(result);
			return result;
		}

		/* ------------------------------------------------------------------
		 * registerControl(c: Control): void	
		 * @param c
		 * @return void
		 * ------------------------------------------------------------------*/
		public virtual void registerControl(System.Windows.Forms.Control c)
		{
			// A control is hooked once, however often it is registered, so removeControl
			// unhooks it fully.
			if (!m_registered.contains(c))
			{
				m_registered.addElement(c);
				c.KeyDown += m_keyEventHandler;
				c.KeyPress += m_keyPressHandler;
			}
		}

		/* ------------------------------------------------------------------
		 * removeControl(c: Control): void	
		 * @param c
		 * @return void
		 * ------------------------------------------------------------------*/
		public virtual void removeControl(System.Windows.Forms.Control c)
		{
			if (m_registered.contains(c))
			{
				m_registered.removeElement(c);
				c.KeyDown -= m_keyEventHandler;
				c.KeyPress -= m_keyPressHandler;
			}
		}

		/* ------------------------------------------------------------------
		 * keyDown(sender: Object, e: KeyEventArgs): void	
		 * @param sender
		 * @param e
		 * @return void
		 * ------------------------------------------------------------------*/
		private void keyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Reset on every KeyDown, so a stroke with no action never suppresses the KeyPress
			// that follows.
			m_handled = false;
			// KeyStroke drops any modifier mix outside its accepted set. For example, Ctrl+Alt+X
			// becomes plain X and matches an action registered for X.
			KeyStroke ks = new KeyStroke(e.Modifiers, e.KeyCode);
			object action = m_actionsMap.get(ks);
			if (action != null && action is Action)
			{
				Object source = sender;
				// The sender becomes the action's source, and the sender is also passed as the
				// parent control when it is a Control.
				java.lang.Runnable runner = new ActionRunner(action, source);
				System.Windows.Forms.Control parent = null;
				if (sender is System.Windows.Forms.Control)
					parent = (System.Windows.Forms.Control)sender;
				UIUtils.waitAndRun(parent, runner, null, false);
				m_handled = true;
			}
		}
	
		/* ------------------------------------------------------------------
		 * keyPress(sender: Object, e: KeyPressEventArgs): void	
		 * @param sender
		 * @param e
		 * @return void
		 * ------------------------------------------------------------------*/
		private void keyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (m_handled)
			{
				// Setting Handled on the KeyPress stops the character reaching the control. Keys
				// that raise no KeyPress leave the flag set until the next KeyDown resets it.
				e.Handled = true;
				m_handled = false;
			}
		}

		//------------------------------------------------------------------------------
		public class ActionRunner : java.lang.Runnable
		{
			public readonly object m_action;
			public readonly object m_source;

			public ActionRunner(object action, object source)
			{
				m_action = action;
				m_source = source;
			}

			public virtual void run()
			{
				((Action)m_action).actionPerformed(m_source);
			}
		}
	}
}
