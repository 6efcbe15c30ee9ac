/*
 * A flat, fixed-height toolbar that places its buttons by building a constraint string for a
 * FormLayoutEngine. The first button is pinned to the form's top-left, and each later one sits
 * right of the one before it and shares its top and bottom. Buttons that implement IToolbarButton
 * have their keystroke registered with the default KeyActionManager when added and removed when
 * taken off. setChanging brackets a batch of additions or removals so that layout runs once at the
 * end.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using java.util;
using com.elrevia.tormelin;


namespace com.elrevia.tormelin.gui
{

	/**
	*
	* A toolbar that uses the form layout engine to arrange the buttons.
	*
	* Create a toolbar and set its client edges to true.
	*/
	public class TormeLinToolbar : ToolBar
	{
		// ------------------------------------------------------------------------
		// Constructors
		// ------------------------------------------------------------------------
		public TormeLinToolbar()
		{
			
			this.Appearance = ToolBarAppearance.Flat;
			m_buttons = new Vector();
			m_changing = false;
			m_engine = new FormLayoutEngine();
			AutoSize = false;
			// Only the height is forced to 30; the current width is kept.
			Size = new Size(this.Size.Width, 30);

            //This causes focus to travel from buttons to listview.
            addcount = 0;
            this.TabStop = false;
		}

        /// <summary>
        /// E.g. setChanging(true) suspends layout, five addButton calls then skip performLayout,
        /// and setChanging(false) clears the flag first so the single performLayout call is not
        /// skipped. Repeated true calls do not suspend again.
        /// </summary>
        public virtual void  setChanging(bool changing)
		{
			if (m_changing && !(changing))
			{
				m_changing = changing;
				ResumeLayout(false);
				performLayout();
			}
			else if (!m_changing)
			{
				if (changing)
					SuspendLayout();
			}
			m_changing = changing;
		}

        public virtual void  addButton(System.Windows.Forms.Control button)
		{
			this.Controls.Add(button);
			m_buttons.addElement(button);
			// addcount only grows, so names stay unique even after removals; the constraint string
			// refers to buttons by these names.
			button.Name = new System.Text.StringBuilder().Append("button").Append(addcount).ToString();
			addcount++;

            if (button is IToolbarButton)
            {
                IToolbarButton b = (IToolbarButton)button;
                KeyStroke k = b.getKeyStroke();
                if (k != null)
                {
                    KeyActionManager manager = KeyActionManager.getDefault();
                    manager.registerKeyAction(k, b.getAction());
                }
            }
		    this.performLayout();
		}

        public virtual void removeButton(Control button)
        {
            this.Controls.Remove(button);
            m_buttons.removeElement(button);
            if (button is IToolbarButton)
            {
                IToolbarButton b = (IToolbarButton)button;
                KeyStroke k = b.getKeyStroke();
                if (k != null)
                {
                    KeyActionManager manager = KeyActionManager.getDefault();
                    manager.removeKeyAction(k);
                }
            }
                
            this.performLayout();
        }

		// ------------------------------------------------------------------------
		// Helper methods
		// ------------------------------------------------------------------------
		private void  performLayout()
		{
			if (!m_changing)
			{
				System.String constraints = "";

				for (int ii = 0;ii < m_buttons.size(); ii++)
				{
					System.Windows.Forms.Control c = (System.Windows.Forms.Control) m_buttons.elementAt(ii);
					System.String name = c.Name;
					System.String thisConstraint;
					if (ii == 0)
					{
						// E.g. for button0 and button1:
						// "button0.left=form.left,button0.top=form.top+1,button1.left=button0.right+3,button1.top=button0.top,button1.bottom=button0.bottom".
						thisConstraint = new System.Text.StringBuilder().Append(name).Append(".left=form.left,").Append(name).Append(".top=form.top+1").ToString();
						constraints = new System.Text.StringBuilder().Append(constraints).Append(thisConstraint).ToString();
					}
					else
					{
						System.Windows.Forms.Control c2 = (System.Windows.Forms.Control) m_buttons.elementAt(ii - 1);
						System.String name2 = c2.Name;

						System.String buffer = "+3"; // Normally we want a buffer but not for separators
						// A separator on either side drops the 3 px gap.
						if( c is ToolbarSeparator || c2 is ToolbarSeparator )
							buffer = "";

						thisConstraint = new System.Text.StringBuilder().Append(",").Append(name).Append(".left=").Append(name2).Append(".right").Append(buffer).Append(",").Append(name).Append(".top=").Append(name2).Append(".top,").Append(name).Append(".bottom=").Append(name2).Append(".bottom").ToString();
						constraints = new System.Text.StringBuilder().Append(constraints).Append(thisConstraint).ToString();
					}
				}
				
				// The whole string is rebuilt from m_buttons in insertion order each time and
				// replaces the engine's previous constraints.
				m_engine.setConstraints(constraints);
				m_engine.SetEnabled(this, true);
			}
		}
        public virtual void fixEnablement()
        {
            // The walk goes over Controls rather than m_buttons, so any IToolbarButton child is
            // refreshed.
            IEnumerator iterator = this.Controls.GetEnumerator();
            while (iterator.MoveNext())
            {
                object c = iterator.Current;
                if (c is IToolbarButton)
                    ((IToolbarButton)c).fixEnablement();
            }
        }

        private Vector m_buttons;
        private bool m_changing;
        private FormLayoutEngine m_engine;
        private int addcount;
	}
}
