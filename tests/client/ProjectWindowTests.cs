using System;
using System.IO;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.tormelin;
using Xunit;

namespace tests.client
{
	/// <summary>The start and the way to a project, as Main and the wizards go: TestMain made with
	/// a command line, the in-process server added to the server list (ServerInfoModel), logged on
	/// to (ServerConnectionsModel), a project made on it (ProjectModel, as NewProjectWizard) and
	/// opened again from the server (as OpenProjectWizard), each shown in a project window.</summary>
	[Collection("tormelin-server-home")]
	public class ProjectWindowTests : IDisposable
	{
		private readonly string m_root = Path.Combine(Path.GetTempPath(), "client-tests-" + Guid.NewGuid().ToString("N"));

		/// <summary>Fails the test on any error the client reports.</summary>
		private sealed class Errors : ErrorHandler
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

		public ProjectWindowTests()
		{
			Environment.SetEnvironmentVariable("TORMELIN_SERVER_HOME", Path.Combine(m_root, "server"));
			Environment.SetEnvironmentVariable("TORMELIN_CLIENT_HOME", Path.Combine(m_root, "client"));
		}

		public void Dispose()
		{
			try
			{
				Directory.Delete(m_root, true);
			}
			catch (IOException)
			{
			}
		}

		[Fact]
		public void NewProjectOpensAgainInAWindowShowingItsRootFolder()
		{
			TestMain main = new TestMain(new string[] { "-nosplash" });
			main.Show();
			Errors errors = new Errors();
			ServerInfo info = new ServerInfo();
			info.setDescription("Local server");
			info.setHost("localhost");
			info.setPort(49201);
			Assert.True(ServerInfoModel.addServerInfo(new ServerInfoCollection(), info, errors));
			Assert.NotNull(new ServerInfoCollection(ConfigFiles.getServerList()).find("Local server"));

			LogOnContext context = new LogOnContext();
			context.setServerInfo(info);
			context.setUserName("Administrator");
			context.setPassword("Administrator");
			context.setAuthenticator(new TormeLinAuthenticator(main));
			context.setPasswordChooser(new TormeLinPasswordChooser(main));
			context.setErrorHandler(errors);
			Server server = ServerConnectionsModel.getDefault().logOn(context);
			Project project = ProjectModel.createNewProject(server, "Demo", "", Path.Combine(m_root, "work"), null);
			main.showView(SDKTypedResourceUtils.getRefreshedDefaultView(project));
			main.closeActiveView();

			server = ServerConnectionsModel.getDefault().logOn(context);
			View view = SDKTypedResourceUtils.getRefreshedDefaultView(server.findProject("Demo"));
			main.showView(view);
			ViewComponent window = main.getViewComponent(view);
			Assert.Equal(view.getRootFolder().getID(), window.getCurrentFolder().getID());
			Assert.Equal("Demo", window.getFolderTree().Nodes[0].Text);
			main.Dispose();
		}
	}
}
