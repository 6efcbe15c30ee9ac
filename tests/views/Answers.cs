using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.tormelin;
using tests.client;
using View = com.tormelin.View;

namespace tests.views
{
	/// <summary>Answers the modal dialogs the client opens, in order, one action each. An action
	/// runs after its dialog is up, so it may press buttons that open further dialogs (answered by
	/// the next actions). Progress meters are left alone; a dialog with no action left is closed and
	/// counted in Unexpected; an action that throws closes its dialog and is kept in Failure.</summary>
	public sealed class Answers : IDisposable
	{
		private readonly Queue<Action<Form>> m_actions;
		private readonly List<Form> m_seen = new List<Form>();
		private readonly Timer m_timer = new Timer();
		public int Unexpected;
		public Exception Failure;

		public Answers(params Action<Form>[] actions)
		{
			m_actions = new Queue<Action<Form>>(actions);
			m_timer.Interval = 50;
			m_timer.Tick += delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					if (!form.Modal || !form.Visible || form is ProgressMeter || m_seen.Contains(form))
						continue;
					m_seen.Add(form);
					Action<Form> action = m_actions.Count > 0 ? m_actions.Dequeue() : null;
					form.BeginInvoke((MethodInvoker) delegate
					{
						try
						{
							if (action == null)
							{
								Unexpected++;
								form.Close();
							}
							else
								action(form);
						}
						catch (Exception e)
						{
							Failure = Failure ?? e;
							form.Close();
						}
					});
					return;
				}
			};
			m_timer.Start();
		}

		public void Dispose()
		{
			m_timer.Dispose();
		}

		/// <summary>Runs the operation from the source as its menu does, its dialogs answered in
		/// order; fails on an answer that throws or a dialog left unanswered.</summary>
		public static void Run(com.elrevia.tormelin.gui.model.action.Operation op, object source, ErrorHandler handler, params Action<Form>[] answers)
		{
			using (Answers dialogs = new Answers(answers))
			{
				op.performAction(source, handler, new com.elrevia.tormelin.gui.model.action.DefaultOperationLoggingContext());
				Xunit.Assert.Null(dialogs.Failure);
				Xunit.Assert.Equal(0, dialogs.Unexpected);
			}
		}

		/// <summary>The control of that name inside the control, depth first.</summary>
		public static Control Named(Control control, string name)
		{
			foreach (Control child in control.Controls)
			{
				Control found = child.Name == name ? child : Named(child, name);
				if (found != null)
					return found;
			}
			return null;
		}

		public static void Click(Control control, string name)
		{
			((Button) Named(control, name)).PerformClick();
		}

		public static void Ok(Form form)
		{
			form.AcceptButton.PerformClick();
		}

		/// <summary>Presses the button of that option in a message.</summary>
		public static void Choose(Form form, ErrorHandlerOption option)
		{
			foreach (Control button in Named(form, "buttonPanel").Controls)
				if (button.Tag == option)
					((Button) button).PerformClick();
		}

		/// <summary>A child view "Child" of the window's view, shown in that window.</summary>
		public static View Child(ClientSession client)
		{
			View parent = client.Main.getActiveView();
			View child = new View(parent, true, false, "Child", "", parent.getRootFolder(), System.IO.Path.Combine(client.Root, "child"), ViewConfiguration.createTip(), false);
			child.update();
			return child;
		}

		public static Folder NewFolder(Folder parent, string name)
		{
			return FolderModel.createNewFolder(parent, name, "", "", new NodeDescription(null, name, null));
		}
	}
}
