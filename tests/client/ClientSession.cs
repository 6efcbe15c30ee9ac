using System;
using System.IO;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.tormelin;

// One test collection at a time: Mono crashed (SIGSEGV) once when collections started together
// loading assemblies on several threads.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace tests.client
{
	/// <summary>Fails the test on any error the client reports.</summary>
	public sealed class FailingErrorHandler : ErrorHandler
	{
		public ErrorHandlerOption handleError(string title, string message, java.lang.Throwable error, object source, ErrorHandlerOption[] options, int defaultIndex, int closeIndex, int type)
		{
			throw new Exception("client error: " + message + " " + error);
		}

		public ErrorHandlerOption handleMessage(string title, object message, ErrorHandlerOption[] options, int defaultIndex, int closeIndex, int type)
		{
			throw new Exception("client message: " + message);
		}

		public int getAccumulatedErrorCount() { return 0; }
		public void addOption(string message, bool[] result) { }
		public void markFramesDisconnected(Server server, bool refresh) { }
		public bool checkServerNeedsRefresh(java.lang.Throwable error) { return false; }
	}

	/// <summary>The client as Main starts it, logged on as the administrator to the in-process
	/// server, with a new project "Demo" open in a project window; server and client homes in a
	/// temporary folder. Tests that use it go in the "tormelin-server-home" collection.</summary>
	public sealed class ClientSession : IDisposable
	{
		public readonly string Root = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));
		public readonly FailingErrorHandler Errors = new FailingErrorHandler();
		public readonly TestMain Main;
		public readonly ServerInfo Info = new ServerInfo();
		public readonly LogOnContext Context = new LogOnContext();

		public ClientSession()
		{
			Environment.SetEnvironmentVariable("TORMELIN_SERVER_HOME", Path.Combine(Root, "server"));
			Environment.SetEnvironmentVariable("TORMELIN_CLIENT_HOME", Path.Combine(Root, "client"));
			// The client's options are kept once per process: start from this home's (none yet).
			TormeLinClientOptions.getDefault().loadDefault();
			Main = new TestMain(new string[] { "-nosplash" });
			Main.Show();
			Info.setDescription("Local server");
			Info.setHost("localhost");
			Info.setPort(49201);
			Context.setServerInfo(Info);
			Context.setUserName("Administrator");
			Context.setPassword("Administrator");
			Context.setAuthenticator(new TormeLinAuthenticator(Main));
			Context.setPasswordChooser(new TormeLinPasswordChooser(Main));
			Context.setErrorHandler(Errors);
		}

		/// <summary>Logs on and creates the project "Demo" (as NewProjectWizard does), then shows
		/// its default view in a project window.</summary>
		public ViewComponent OpenNewProject()
		{
			// A server cached by an earlier client in this process belongs to that client's
			// application, which this one's URL resolving does not see.
			ServerConnectionsModel.getDefault().remove(Info);
			Server server = ServerConnectionsModel.getDefault().logOn(Context);
			Project project = ProjectModel.createNewProject(server, "Demo", "", Path.Combine(Root, "work"), null);
			View view = SDKTypedResourceUtils.getRefreshedDefaultView(project);
			Main.showView(view);
			return Main.getViewComponent(view);
		}

		public void Dispose()
		{
			ServerConnectionsModel.getDefault().disconnectAllServers();
			Main.Dispose();
			try
			{
				Directory.Delete(Root, true);
			}
			catch (IOException)
			{
			}
		}

		/// <summary>Answers the next modal dialogs the client opens (progress meters close by
		/// themselves and are left alone), one answer each in order: the answer fills the dialog and says whether to press its AcceptButton (true) or its
		/// CancelButton (false). Call it before the code that opens them.</summary>
		public static void AnswerDialogs(params Func<System.Windows.Forms.Form, bool>[] answers)
		{
			System.Collections.Generic.Queue<Func<System.Windows.Forms.Form, bool>> queue = new System.Collections.Generic.Queue<Func<System.Windows.Forms.Form, bool>>(answers);
			System.Collections.Generic.List<System.Windows.Forms.Form> answered = new System.Collections.Generic.List<System.Windows.Forms.Form>();
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
				{
					if (!form.Modal || !form.Visible || form is ProgressMeter || answered.Contains(form))
						continue;
					answered.Add(form);
					System.Windows.Forms.IButtonControl button = queue.Dequeue()(form) ? form.AcceptButton : form.CancelButton;
					if (queue.Count == 0)
						timer.Dispose();
					button.PerformClick();
					// A dialog that refuses the answer (OK disabled, input rejected) is closed, so
					// the test fails instead of waiting.
					if (form.Visible)
						form.Close();
					return;
				}
			};
			timer.Start();
		}

		/// <summary>The first control of type T in the control, depth first.</summary>
		public static T Find<T>(System.Windows.Forms.Control control) where T : System.Windows.Forms.Control
		{
			if (control is T)
				return (T) control;
			foreach (System.Windows.Forms.Control child in control.Controls)
			{
				T found = Find<T>(child);
				if (found != null)
					return found;
			}
			return null;
		}
	}
}
