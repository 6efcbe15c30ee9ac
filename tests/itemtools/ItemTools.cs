using System;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.client;
using Xunit;
using File = com.tormelin.File;
using Label = com.tormelin.Label;
using View = com.tormelin.View;

namespace tests.itemtools
{
	/// <summary>Helpers for the item tool jobs: items made through the SDK, the item list of their
	/// type with them selected, and an Operation run as the menus run it (enabled first).</summary>
	static class Tools
	{
		public static Item Item(ViewComponent vc, string type, string descriptor, string text)
		{
			Item.Type t = (Item.Type) vc.getView().getServer().getTypes().find(type);
			Item item = t.createItem(vc.getView().getRootFolder());
			item.setValue(t.getProperties().find(descriptor), text);
			item.update();
			return item;
		}

		public static Item Cr(ViewComponent vc, string synopsis)
		{
			return Item(vc, "ChangeRequest", "Synopsis", synopsis);
		}

		public static File AddFile(ViewComponent vc, string name, string text)
		{
			Folder root = vc.getView().getRootFolder();
			File file = (File) vc.getView().getServer().getTypes().FILE.createItem(root);
			file.setName(name);
			System.IO.Directory.CreateDirectory(root.getPath());
			System.IO.File.WriteAllText(file.getFullName(), text);
			Assert.True(FileUtils.add(new AddContextAdapter(new FileCheckinOp.DefaultCheckinContext(null, ViewMember.LockType.UNCHANGED.getID(), null, false)), file, null, null));
			return file;
		}

		/// <summary>The list of the type's tab, read again, with the items selected.</summary>
		public static ItemsPane Pane(ViewComponent vc, com.tormelin.Type type, params ViewMember[] selected)
		{
			vc.selectComponentTab(type);
			ItemsPane pane = vc.getSelectedTypeViewer();
			pane.refresh(false, false);
			pane.selectItems(new ViewMemberList(selected));
			return pane;
		}

		public static ItemsPane Pane(ViewComponent vc, params ViewMember[] selected)
		{
			return Pane(vc, selected[0].getType(), selected);
		}

		/// <summary>Shows the pane's items with a new public filter of these columns (and a grouping).</summary>
		public static void Filter(ItemsPane pane, string group, params string[] columns)
		{
			com.tormelin.Type type = pane.getType();
			Filter.Column[] cols = new Filter.Column[columns.Length];
			for (int i = 0; i < cols.Length; i++)
				cols[i] = new Filter.Column(type.getProperties().find(columns[i]), 80);
			Filter filter = new Filter((ViewMember.Type) type, "Tools", com.tormelin.Filter.Context.BOTH, true);
			filter.setColumns(cols);
			if (group != null)
				filter.appendGrouping(type.getProperties().find(group), true);
			filter.update();
			pane.refreshFiltersList();
			pane.setFilter(filter);
			pane.refresh(false, false);
		}

		public static void Run(Operation op, object source, ErrorHandler handler)
		{
			try
			{
				Assert.True(op.isEnabled(source, handler), op.GetType().Name + " is disabled");
				op.performAction(source, handler, new DefaultOperationLoggingContext());
			}
			finally
			{
				foreach (Timer timer in s_answers)
					timer.Dispose();
				s_answers.Clear();
			}
		}

		private static readonly System.Collections.Generic.List<Timer> s_answers = new System.Collections.Generic.List<Timer>();

		/// <summary>Answers the next modal dialog on top (a dialog opened from another one too):
		/// the answer fills it and says whether to press its AcceptButton or its CancelButton.
		/// Answers not used by the end of the next Run are dropped.</summary>
		public static void Answer(Func<Form, bool> answer)
		{
			Form below = null;
			foreach (Form form in System.Windows.Forms.Application.OpenForms)
				if (form.Modal && form.Visible)
					below = form;
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				FormCollection forms = System.Windows.Forms.Application.OpenForms;
				Form top = forms.Count == 0 ? null : forms[forms.Count - 1];
				if (top == null || top == below || !top.Modal || !top.Visible || top is ProgressMeter)
					return;
				timer.Dispose();
				s_answers.Remove(timer);
				bool accept = false;
				try
				{
					accept = answer(top);
				}
				finally
				{
					(accept ? top.AcceptButton : top.CancelButton).PerformClick();
				}
			};
			s_answers.Add(timer);
			timer.Start();
		}

		public static T Named<T>(Control control, string name) where T : Control
		{
			if (control is T && control.Name == name)
				return (T) control;
			foreach (Control child in control.Controls)
			{
				T found = Named<T>(child, name);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>A handler that answers every message with its default option and keeps the
		/// messages, for the paths that report to the user instead of failing.</summary>
		public sealed class Recorder : ErrorHandler
		{
			public readonly System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();

			public ErrorHandlerOption handleError(string title, string message, java.lang.Throwable error, object source, ErrorHandlerOption[] options, int defaultIndex, int closeIndex, int type)
			{
				throw new Exception("client error: " + message + " " + error);
			}

			public ErrorHandlerOption handleMessage(string title, object message, ErrorHandlerOption[] options, int defaultIndex, int closeIndex, int type)
			{
				Messages.Add(Convert.ToString(message));
				return options == null ? null : options[defaultIndex];
			}

			public int getAccumulatedErrorCount() { return 0; }
			public void addOption(string message, bool[] result) { }
			public void markFramesDisconnected(Server server, bool refresh) { }
			public bool checkServerNeedsRefresh(java.lang.Throwable error) { return false; }
		}
	}
}
