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
	public class ProjectWindowTests
	{
		[Fact]
		public void NewProjectOpensAgainInAWindowShowingItsRootFolder()
		{
			using (ClientSession client = new ClientSession())
			{
				Assert.True(ServerInfoModel.addServerInfo(new ServerInfoCollection(), client.Info, client.Errors));
				Assert.NotNull(new ServerInfoCollection(ConfigFiles.getServerList()).find("Local server"));
				client.OpenNewProject();
				client.Main.closeActiveView();

				Server server = ServerConnectionsModel.getDefault().logOn(client.Context);
				View view = SDKTypedResourceUtils.getRefreshedDefaultView(server.findProject("Demo"));
				client.Main.showView(view);
				ViewComponent window = client.Main.getViewComponent(view);
				Assert.Equal(view.getRootFolder().getID(), window.getCurrentFolder().getID());
				Assert.Equal("Demo", window.getFolderTree().Nodes[0].Text);
			}
		}
	}
}
