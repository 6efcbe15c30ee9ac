using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;

namespace tests.tools
{
	/// <summary>Runs operations as the menus do and answers the modal dialogs they open.</summary>
	public static class Tools
	{
		/// <summary>The dialogs answered since the last Answer call, in order: type name and the
		/// texts of their controls.</summary>
		public static readonly List<string> Seen = new List<string>();

		/// <summary>Runs the operation as OpMenuItem does.</summary>
		public static void Run(Operation op, object source, ErrorHandler handler)
		{
			op.performAction(source, handler, new DefaultOperationLoggingContext());
		}

		/// <summary>Answers the next modal dialogs in order: each answer gets its dialog once it is
		/// up (after the code that opened it has handed over, so it may open further ones) and gives
		/// the button to press. A dialog with no answer left is cancelled (and listed as "extra").
		/// Disposing the result stops answering.</summary>
		public static IDisposable Answer(params Func<Form, IButtonControl>[] answers)
		{
			Queue<Func<Form, IButtonControl>> queue = new Queue<Func<Form, IButtonControl>>(answers);
			List<Form> answered = new List<Form>();
			Seen.Clear();
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					if (!form.Modal || !form.Visible || form is ProgressMeter || answered.Contains(form))
						continue;
					answered.Add(form);
					Func<Form, IButtonControl> answer = queue.Count > 0 ? queue.Dequeue() : null;
					Seen.Add((answer == null ? "extra " : "") + form.GetType().Name + " " + string.Join("|", All<Control>(form).ConvertAll(c => c.Text)));
					form.BeginInvoke((MethodInvoker) delegate
					{
						try
						{
							IButtonControl button = answer == null ? form.CancelButton : answer(form);
							if (button != null)
								button.PerformClick();
						}
						catch (Exception e)
						{
							Seen.Add("failed " + e.Message);
						}
						if (form.Visible && !form.IsDisposed)
							form.Close();
					});
					return;
				}
			};
			timer.Start();
			return timer;
		}

		public static IButtonControl Ok(Form f) { return f.AcceptButton; }
		public static IButtonControl Cancel(Form f) { return f.CancelButton; }

		/// <summary>The first button of a message (yes/no) dialog: yes.</summary>
		public static IButtonControl Yes(Form f) { return (Button) f.Controls.Find("b0", true)[0]; }

		public static T Named<T>(Control c, string name) where T : Control
		{
			return (T) c.Controls.Find(name, true)[0];
		}

		/// <summary>Gives the file name to a file dialog (under Mono a form with a name box).</summary>
		public static Func<Form, IButtonControl> File(string path)
		{
			return f =>
			{
				foreach (ComboBox box in All<ComboBox>(f))
					if (box.DropDownStyle == ComboBoxStyle.DropDown)
						box.Text = path;
				return f.AcceptButton;
			};
		}

		public static List<T> All<T>(Control c) where T : Control
		{
			List<T> list = new List<T>();
			foreach (Control child in c.Controls)
			{
				if (child is T)
					list.Add((T) child);
				list.AddRange(All<T>(child));
			}
			return list;
		}

		/// <summary>Lets the message loop run for a while (timers, invokeLater, async results).</summary>
		public static void Pump(int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}
	}
}
