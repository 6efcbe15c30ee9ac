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

		public static void Run(Operation op, object source, ErrorHandler handler)
		{
			Assert.True(op.isEnabled(source, handler), op.GetType().Name + " is disabled");
			op.performAction(source, handler, new DefaultOperationLoggingContext());
		}

		/// <summary>Answers the next modal dialog on top (a dialog opened from another one too):
		/// the answer fills it and says whether to press its AcceptButton or its CancelButton.</summary>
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
				(answer(top) ? top.AcceptButton : top.CancelButton).PerformClick();
			};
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
