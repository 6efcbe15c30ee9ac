using System;
using System.Collections.Generic;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.client;
using Xunit;
using View = com.tormelin.View;

namespace tests.items
{
	/// <summary>A project window with items made on the server, the item lists the user picks
	/// them in, and answers to the dialogs the operations open.</summary>
	public sealed class Items : IDisposable
	{
		public readonly ClientSession Client = new ClientSession();
		public readonly ViewComponent Window;
		/// <summary>Dialogs that came up with no answer left, or stayed open after theirs or
		/// whose answer threw (they were closed).</summary>
		public readonly List<string> Unanswered = new List<string>();
		private readonly Queue<Func<Form, bool>> m_answers = new Queue<Func<Form, bool>>();
		private readonly List<Form> m_seen = new List<Form>();
		private readonly Timer m_timer = new Timer();

		public Items()
		{
			Window = Client.OpenNewProject();
			m_timer.Interval = 50;
			m_timer.Tick += delegate
			{
				foreach (Form form in System.Windows.Forms.Application.OpenForms)
				{
					if (!form.Modal || !form.Visible || form is ProgressMeter || m_seen.Contains(form))
						continue;
					m_seen.Add(form);
					Func<Form, bool> answer = m_answers.Count > 0 ? m_answers.Dequeue() : null;
					// Answered outside the tick, so dialogs the answer opens get answered too.
					form.BeginInvoke((MethodInvoker) delegate
					{
						try
						{
							if (answer != null && answer(form) && (!form.Visible || form.DialogResult != DialogResult.None))
								return;
							Unanswered.Add(form.GetType().Name);
						}
						catch (Exception e)
						{
							Unanswered.Add(form.GetType().Name + ": " + e);
						}
						form.Close();
					});
					return;
				}
			};
			m_timer.Start();
		}

		/// <summary>Answers the next dialogs in order; an answer returns false to close its
		/// dialog instead.</summary>
		public void Answer(params Func<Form, bool>[] answers)
		{
			foreach (Func<Form, bool> a in answers)
				m_answers.Enqueue(a);
		}

		/// <summary>Answers not used yet.</summary>
		public int Pending { get { return m_answers.Count; } }

		/// <summary>Sets the named fields, then presses the named button.</summary>
		public static Func<Form, bool> Press(string button, params string[] fieldValues)
		{
			return form =>
			{
				for (int i = 0; i + 1 < fieldValues.Length; i += 2)
				{
					Control c = Find(form, fieldValues[i]);
					if (c is CheckBox)
						((CheckBox) c).Checked = fieldValues[i + 1] == "1";
					else
						c.Text = fieldValues[i + 1];
				}
				((Button) Find(form, button)).PerformClick();
				return true;
			};
		}

		public static Control Find(Control control, string name)
		{
			if (control.Name == name)
				return control;
			foreach (Control child in control.Controls)
			{
				Control found = Find(child, name);
				if (found != null)
					return found;
			}
			return null;
		}

		public View View { get { return Window.getView(); } }

		public Item.Type Type(string name)
		{
			return (Item.Type) View.getServer().getTypes().find(name);
		}

		/// <summary>A new item in the root folder with one property set, stored on the server.</summary>
		public Item New(string type, string property, string value)
		{
			Item item = SDKTypeUtils.createNewItem(View.getRootFolder(), Type(type));
			item.setValue(item.getType().getProperties().find(property), value);
			item.update();
			return item;
		}

		/// <summary>A file added from a new working file in the root folder.</summary>
		public File AddFile(string name)
		{
			Folder root = View.getRootFolder();
			System.IO.Directory.CreateDirectory(root.getPath());
			System.IO.File.WriteAllText(System.IO.Path.Combine(root.getPath(), name), name);
			File file = (File) Type("File").createItem(root);
			file.setName(name);
			CheckinManager manager = View.createCheckinManager();
			manager.checkin(file);
			manager.commit();
			return file;
		}

		/// <summary>The item as the server holds it now; null when it is gone.</summary>
		public Item Fresh(ViewMember item)
		{
			return View.findItem((Item.Type) item.getType(), item.getID());
		}

		public static object Value(TypedResource item, string property)
		{
			object value = item.getValue(item.getType().getProperties().find(property));
			return value == null ? null : value.ToString();
		}

		/// <summary>The list of the type, read again, with the items selected.</summary>
		public ItemsPane Select(string type, params ViewMember[] items)
		{
			Window.selectComponentTab(Type(type));
			ItemsPane pane = Window.getSelectedTypeViewer();
			pane.refresh(false, false);
			pane.setSelectedItems(new ViewMemberList(items));
			return pane;
		}

		/// <summary>Runs the operation as a menu entry does, with the session's failing error
		/// handler or the one given.</summary>
		public void Run(Operation op, object source, ErrorHandler handler = null)
		{
			Assert.True(op.isEnabled(source, Client.Errors), op.GetType().Name + " is disabled");
			op.performAction(source, handler ?? Client.Errors, new DefaultOperationLoggingContext());
		}

		public void Dispose()
		{
			m_timer.Dispose();
			Client.Dispose();
		}
	}
}
