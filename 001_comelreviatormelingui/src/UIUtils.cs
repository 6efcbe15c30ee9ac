using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// Helpers shared by the client's controls: measuring and lining up controls for the form
	/// layout constraints, finding a control's window, and running work on the UI thread.
	/// </summary>
	public class UIUtils
	{
		private UIUtils()
		{
		}

		/// <summary>
		/// The form holding the control; for an MDI child, the main window that holds it.
		/// </summary>
		public static Form findTopForm(Control control)
		{
			if (control == null)
				return null;
			Form form = control.FindForm();
			while (form != null && form.MdiParent != null)
				form = form.MdiParent;
			return form;
		}

		/// <summary>
		/// The window a dialog for the given object should be owned by, or null when the object is
		/// not a control placed on a form.
		/// </summary>
		public static IWin32Window findControlWindow(object component)
		{
			if (component is Control)
				return findTopForm((Control)component);
			return null;
		}

		/// <summary>
		/// A sizable component gives its own preferred size and a label is sized to its text.
		/// Buttons, check boxes and radio buttons fit their text with room for the frame or box,
		/// but are never made smaller than they are; any other control keeps its current size.
		/// </summary>
		public static Size getPreferredSize(Control control)
		{
			if (control is SizableComponent)
				return ((SizableComponent)control).getPreferredSize();
			if (control is Label)
				return control.GetPreferredSize(Size.Empty);
			if (control is ButtonBase)
			{
				Size text = TextRenderer.MeasureText(control.Text, control.Font);
				int margin = (control is Button) ? 16 : 24;
				return new Size(Math.Max(control.Width, text.Width + margin), Math.Max(control.Height, text.Height + 8));
			}
			return control.Size;
		}

		/// <summary>
		/// The name of the widest of the controls, for use in layout constraints; the first one
		/// wins a tie.
		/// </summary>
		public static string largestLength(Control[] controls)
		{
			Control largest = null;
			int width = -1;
			for (int i = 0; i < controls.Length; i++)
			{
				int w = getPreferredSize(controls[i]).Width;
				if (w > width)
				{
					width = w;
					largest = controls[i];
				}
			}
			return largest == null ? "" : largest.Name;
		}

		/// <summary>
		/// Constraints that put the given side of every control on that side of the widest one,
		/// e.g. "b.left=a.left,c.left=a.left" when a is the widest of a, b and c.
		/// </summary>
		public static string lineUp(Control[] controls, string side)
		{
			string largest = largestLength(controls);
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < controls.Length; i++)
			{
				if (controls[i].Name.Equals(largest))
					continue;
				if (sb.Length > 0)
					sb.Append(",");
				sb.Append(controls[i].Name).Append(".").Append(side).Append("=").Append(largest).Append(".").Append(side);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Null text becomes an empty string.
		/// </summary>
		public static string getSafeText(string text)
		{
			return text == null ? "" : text;
		}

		/// <summary>
		/// Runs the task on the control's UI thread once the current events are handled; a control
		/// without a window yet runs it once its window is made. Safe to call from any thread.
		/// </summary>
		public static void invokeLater(Control control, java.lang.Runnable runnable)
		{
			if (control.IsHandleCreated)
				control.BeginInvoke(new MethodInvoker(runnable.run));
			else
				new LaterRunner(control, runnable);
		}

		public static void waitAndRun(Control parent, java.lang.Runnable runnable)
		{
			waitAndRun(parent, runnable, null, false);
		}

		/// <summary>
		/// Runs the task now with the wait cursor shown and user input held back by the message
		/// filter. Errors go to the caller when throwErrors is set, otherwise they are reported
		/// against the parent. The focus control, if any, gets the focus back afterwards.
		/// </summary>
		public static void waitAndRun(Control parent, java.lang.Runnable runnable, Control focusControl, bool throwErrors)
		{
			Cursor previous = Cursor.Current;
			Cursor.Current = Cursors.WaitCursor;
			MessageFilterImpl filter = MessageFilterImpl.getMessageFilter();
			// Nested calls leave the filter to the outermost one.
			bool started = !filter.isRunning();
			if (started)
				filter.start();
			try
			{
				runnable.run();
			}
			catch (Exception e)
			{
				if (throwErrors)
					throw;
				new ErrorHandlerImpl(parent).handleError(null, null, e, null, null, 0, 0, com.elrevia.tormelin.gui.model.ErrorHandler.ERROR);
			}
			finally
			{
				if (started)
					filter.stop();
				Cursor.Current = previous;
				if (focusControl != null)
					focusControl.Focus();
			}
		}

		private class LaterRunner
		{
			private Control m_control;
			private java.lang.Runnable m_runnable;

			public LaterRunner(Control control, java.lang.Runnable runnable)
			{
				m_control = control;
				m_runnable = runnable;
				m_control.HandleCreated += new EventHandler(handleCreated);
			}

			private void handleCreated(object sender, EventArgs e)
			{
				m_control.HandleCreated -= new EventHandler(handleCreated);
				m_control.BeginInvoke(new MethodInvoker(m_runnable.run));
			}
		}
	}
}
