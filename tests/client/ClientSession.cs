using System;
using System.IO;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.tormelin;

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
			Server server = ServerConnectionsModel.getDefault().logOn(Context);
			Project project = ProjectModel.createNewProject(server, "Demo", "", Path.Combine(Root, "work"), null);
			View view = SDKTypedResourceUtils.getRefreshedDefaultView(project);
			Main.showView(view);
			return Main.getViewComponent(view);
		}

		public void Dispose()
		{
			Main.Dispose();
			try
			{
				Directory.Delete(Root, true);
			}
			catch (IOException)
			{
			}
		}
	}
}
