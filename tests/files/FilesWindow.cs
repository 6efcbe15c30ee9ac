using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.client;
using Xunit;
using File = com.tormelin.File;
using Application = System.Windows.Forms.Application;
using Timer = System.Windows.Forms.Timer;

namespace tests.files
{
	/// <summary>A started client with the new project "Demo" open on its Files list, the given
	/// files added to its root folder (content: name without extension + "1"). Runs the file jobs
	/// as a user starts them: the list's, history's or folder's right-click menu, or a toolbar
	/// operation on the list's selection, answering the dialogs they open in order; any other
	/// dialog is closed and fails the test in Done().</summary>
	sealed class FilesWindow : IDisposable
	{
		const BindingFlags ANY = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
		public readonly ClientSession Client = new ClientSession();
		public readonly ViewComponent Window;
		public readonly string Dir;
		readonly Queue<Action<Form>> m_answers = new Queue<Action<Form>>();
		readonly List<Form> m_seen = new List<Form>();
		readonly List<string> m_unexpected = new List<string>();
		readonly Timer m_timer = new Timer();

		public FilesWindow(params string[] files)
		{
			m_timer.Interval = 50;
			m_timer.Tick += delegate { answer(); };
			m_timer.Start();
			Window = Client.OpenNewProject();
			Dir = Window.getCurrentFolder().getPath();
			Directory.CreateDirectory(Dir);
			foreach (string name in files)
				Write(name, Path.GetFileNameWithoutExtension(name) + "1");
			if (files.Length > 0)
				Quick(new FileAddOp(false), files);
		}

		/// <summary>The control's type and those inside it, to tell an unexpected dialog.</summary>
		static string types(Control c)
		{
			string s = c.GetType().Name + "(";
			foreach (Control child in c.Controls)
				s += types(child);
			return s + ")";
		}

		void answer()
		{
			foreach (Form form in Application.OpenForms)
			{
				if (!form.Modal || !form.Visible || m_seen.Contains(form) || (form is ProgressMeter && !(bool) field(form, "m_done")))
					continue;
				m_seen.Add(form);
				if (m_answers.Count > 0)
					m_answers.Dequeue()(form);
				else
				{
					m_unexpected.Add(form.GetType().Name + " " + form.Text + " " + types(form));
					form.Close();
				}
				return;
			}
		}

		/// <summary>Answers for the next dialogs, in the order they open.</summary>
		public void Answer(params Action<Form>[] answers)
		{
			foreach (Action<Form> a in answers)
				m_answers.Enqueue(a);
		}

		public static Action<Form> Ok(Action<Form> fill)
		{
			return f => { fill(f); ((Button) f.AcceptButton).PerformClick(); };
		}

		/// <summary>Presses the message dialog's button for the option.</summary>
		public static Action<Form> Press(ErrorHandlerOption option)
		{
			return f => find<Button>(f, c => option.Equals(c.Tag)).PerformClick();
		}

		public static T Named<T>(Control root, string name) where T : Control
		{
			return find<T>(root, c => c.Name == name);
		}

		static T find<T>(Control root, Predicate<Control> match) where T : Control
		{
			foreach (Control c in root.Controls)
			{
				if (c is T && match(c))
					return (T) c;
				T found = find<T>(c, match);
				if (found != null)
					return found;
			}
			return null;
		}

		public static object field(object o, string name)
		{
			for (System.Type t = o.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, ANY);
				if (f != null)
					return f.GetValue(o);
			}
			throw new MissingFieldException(name);
		}

		public void Write(string name, string text)
		{
			System.IO.File.WriteAllText(Path.Combine(Dir, name), text + "\n");
		}

		public string Read(string name)
		{
			string path = Path.Combine(Dir, name);
			return System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path).Trim() : null;
		}

		/// <summary>The Files list, read again.</summary>
		public ItemsPane Pane()
		{
			Window.selectComponentTab(Window.getView().getServer().getTypes().FILE);
			ItemsPane pane = Window.getSelectedTypeViewer();
			pane.refresh(false, false);
			return pane;
		}

		public ViewMemberList Items(params string[] names)
		{
			ViewMemberList list = new ViewMemberList();
			IViewMembers all = Pane().getAllItems();
			for (int i = 0; i < all.size(); i++)
				if (Array.IndexOf(names, ((File) all.getAt(i)).getName()) >= 0)
					list.add(all.getAt(i));
			return list;
		}

		public File File(string name)
		{
			return (File) Items(name).getAt(0);
		}

		public ItemsPane Select(params string[] names)
		{
			ViewMemberList items = Items(names);
			ItemsPane pane = Window.getSelectedTypeViewer();
			pane.setSelectedItems(items);
			Assert.Equal(names.Length, pane.getSelectedItems().size());
			return pane;
		}

		/// <summary>Runs the operation of that type from the control's right-click menu.</summary>
		public static void Run(Control control, System.Type op)
		{
			OpMenuItem item = menuItem(control.ContextMenu, op);
			Assert.True(item != null, op.Name + " is not on the menu");
			item.fixEnablement();
			Assert.True(item.Enabled, op.Name + " is disabled");
			item.PerformClick();
		}

		public static bool Enabled(Control control, System.Type op)
		{
			OpMenuItem item = menuItem(control.ContextMenu, op);
			item.fixEnablement();
			return item.Enabled;
		}

		static OpMenuItem menuItem(Menu menu, System.Type op)
		{
			foreach (MenuItem item in menu.MenuItems)
			{
				if (item is OpMenuItem && field(item, "m_op").GetType() == op)
					return (OpMenuItem) item;
				OpMenuItem sub = menuItem(item, op);
				if (sub != null)
					return sub;
			}
			return null;
		}

		/// <summary>Runs a toolbar operation on the named files, as its button does.</summary>
		public void Quick(Operation op, params string[] names)
		{
			op.performAction(Select(names), Client.Errors, new DefaultOperationLoggingContext());
		}

		/// <summary>The History tab of the file, with the revisions selected.</summary>
		public HistoryComponent History(string name, params int[] revisions)
		{
			Select(name);
			Window.setSelectedDetailsPane("History");
			HistoryComponent history = (HistoryComponent) field(field(Window, "m_details"), "historyComponent");
			ViewMemberList selected = new ViewMemberList();
			IViewMembers all = history.getItemHistory();
			for (int i = 0; i < all.size(); i++)
				if (Array.IndexOf(revisions, all.getAt(i).getRevisionNumber()) >= 0)
					selected.add(all.getAt(i));
			history.setSelectedItems(selected);
			Assert.Equal(revisions.Length, history.getSelectedItems().size());
			return history;
		}

		public object DetailsTab(string tab, string component)
		{
			Window.setSelectedDetailsPane(tab);
			return field(field(Window, "m_details"), component);
		}

		/// <summary>Sets the client's alternate editor ("Editor") or compare tool ("Compare") to a
		/// script that writes the text of each file it is given, one line each, to the log.</summary>
		public string Tool(string kind)
		{
			string log = Path.Combine(Client.Root, kind + ".log");
			string script = Path.Combine(Client.Root, kind + ".sh");
			System.IO.File.WriteAllText(script, "for a in \"$@\"; do tr '\\n' ' ' < \"$a\"; echo; done > " + log + ".tmp; mv " + log + ".tmp " + log + "\n");
			TormeLinClientOptions options = TormeLinClientOptions.getDefault();
			options.setOption("File Component::Use Alternate " + kind, "1");
			options.setOption("File Component::" + kind + " Path", "/bin/sh");
			options.setOption("File Component::" + kind + " Options", script + (kind == "Editor" ? " $file" : " $file1 $file2"));
			options.save();
			return log;
		}

		/// <summary>The lines the tool wrote, once it has run (it runs on its own).</summary>
		public static string[] ToolLog(string log)
		{
			for (int i = 0; i < 200 && !System.IO.File.Exists(log); i++)
				System.Threading.Thread.Sleep(50);
			if (!System.IO.File.Exists(log))
				return new string[0];
			string[] lines = System.IO.File.ReadAllLines(log);
			System.IO.File.Delete(log);
			for (int i = 0; i < lines.Length; i++)
				lines[i] = lines[i].Trim();
			return lines;
		}

		/// <summary>Fails on dialogs nobody expected and answers never used.</summary>
		public void Done()
		{
			Assert.Empty(m_unexpected);
			Assert.Empty(m_answers);

		}

		public void Dispose()
		{
			m_timer.Dispose();
			TormeLinClientOptions options = TormeLinClientOptions.getDefault();
			options.setOption("File Component::Use Alternate Editor", null);
			options.setOption("File Component::Use Alternate Compare", null);
			Client.Dispose();
		}
	}
}
