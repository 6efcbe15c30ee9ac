using System;
using System.IO;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.client;
using Xunit;
using File = System.IO.File;
using Shortcut = com.elrevia.tormelin.gui.model.Shortcut;

namespace tests.tools
{
	/// <summary>The Project menu's jobs (close, recent projects, shortcuts, URLs, workspace, agile
	/// client, project administration, log off), run as the menu runs them on a client with the
	/// project "Demo" open.</summary>
	[Collection("tormelin-server-home")]
	public class ProjectJobsTests
	{
		/// <summary>Project, Tools and Help: the bar with no project window.</summary>
		private const int BAR_WITHOUT_PROJECT = 3;

		[Fact]
		public void CloseTakesTheWindowAwayAndTheProjectMenusWithIt()
		{
			using (ClientSession client = new ClientSession())
			{
				Server server = client.OpenNewProject().getView().getServer();
				Tools.Run(new ProjectCloseOp(), client.Main, client.Errors);
				Assert.Empty(client.Main.MdiChildren);
				Assert.Equal(BAR_WITHOUT_PROJECT, client.Main.Menu.MenuItems.Count);
				Assert.False(server.isConnected());
			}
		}

		[Fact]
		public void RecentProjectOpensTheClosedViewAgain()
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				client.Main.closeActiveView();
				Tools.Run(new ProjectRecentProjectOp(RecentProjects.getDefault().getRecentProjects()[0]), client.Main, client.Errors);
				Assert.Equal("Demo", client.Main.getActiveView().getProject().getName());
			}
		}

		/// <summary>An entry whose project is gone is offered for removal; yes removes it.</summary>
		[Fact]
		public void RecentProjectThatIsGoneIsRemovedWhenTheUserAgrees()
		{
			using (ClientSession client = new ClientSession())
			{
				View view = client.OpenNewProject().getView();
				RecentProjectItem item = RecentProjects.getDefault().getRecentProjects()[0];
				view.getProject().remove();
				client.Main.closeActiveView();
				using (Tools.Answer(Tools.Yes))
					Tools.Run(new ProjectRecentProjectOp(item), client.Main, new ErrorHandlerImpl(client.Main));
				Assert.Empty(client.Main.MdiChildren);
				Assert.DoesNotContain(item, RecentProjects.getDefault().getRecentProjects());
			}
		}

		/// <summary>Save Shortcut As writes the file chosen (".stx" added); Open Shortcut opens a
		/// window on the view it names.</summary>
		[Fact]
		public void SavedShortcutOpensTheViewAgain()
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				string path = Path.Combine(client.Root, "demo");
				using (Tools.Answer(Tools.File(path)))
					Tools.Run(new ProjectSaveShortcutOp(), client.Main, client.Errors);
				client.Main.closeActiveView();
				ProjectOpenShortcutOp open = new ProjectOpenShortcutOp();
				open.setShortcutFile(new java.io.File(path + ".stx"));
				Tools.Run(open, client.Main, client.Errors);
				Assert.True(open.getSucceeded());
				Assert.Equal("Demo", client.Main.getActiveView().getProject().getName());
			}
		}

		/// <summary>A shortcut whose component is the change packages, with none selected (no
		/// selecteditems element), opens the view it names.</summary>
		[Fact]
		public void ShortcutOfChangePackagesWithNoneSelectedOpensTheView()
		{
			using (ClientSession client = new ClientSession())
			{
				View view = client.OpenNewProject().getView();
				string path = Path.Combine(client.Root, "changes.stx");
				Shortcut.createShortcut(new java.io.File(path), client.Main, view);
				string component = "    <component guid=\"" + view.getServer().getTypes().CHANGE_PACKAGE.getComponentGUID().getCanonicalFormat() + "\" name=\"Change Package\" fullscope=\"no\" viewtype=\"list\">\r\n    </component>\r\n";
				File.WriteAllText(path, File.ReadAllText(path).Replace("  </projectshortcut>", component + "  </projectshortcut>"));
				client.Main.closeActiveView();
				ProjectOpenShortcutOp open = new ProjectOpenShortcutOp();
				open.setShortcutFile(new java.io.File(path));
				Tools.Run(open, client.Main, client.Errors);
				Assert.True(open.getSucceeded());
				Assert.Equal("Demo", client.Main.getActiveView().getProject().getName());
			}
		}

		/// <summary>Open URL selects the item the URL names; an item deleted since is offered as
		/// it was, in the view as of its last change.</summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void UrlOpensTheViewWithItsItemSelected(bool deleted)
		{
			using (ClientSession client = new ClientSession())
			{
				View view = client.OpenNewProject().getView();
				Item item = (Item) ((Item.Type) view.getServer().getTypes().find("ChangeRequest")).createItem(view.getRootFolder());
				item.update();
				string url = ServerConnectionsModel.getDefault().getApplication().toTormeLinURL(item, deleted, false);
				if (deleted)
					item.remove();
				client.Main.closeActiveView();
				using (Tools.Answer(Tools.Yes))
					Tools.Run(new OpenURLOp(url, false), client.Main, new ErrorHandlerImpl(client.Main));
				ViewComponent window = client.Main.getActiveViewComponent();
				Assert.Equal(item.getID(), window.getSelectedItems(item.getType()).getAt(0).getID());
				Assert.Equal(deleted, window.getView().getConfiguration().isTimeBased());
				Assert.Equal(deleted ? 1 : 0, Tools.Seen.Count);
			}
		}

		/// <summary>Open URL of an item the list's filter hides shows the list through a filter
		/// with no query, and selects the item.</summary>
		[Fact]
		public void UrlOfAnItemTheFilterHidesShowsAllItemsAndSelectsIt()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent window = client.OpenNewProject();
				View view = window.getView();
				Item.Type type = (Item.Type) view.getServer().getTypes().find("ChangeRequest");
				Item item = (Item) type.createItem(view.getRootFolder());
				item.update();
				QueryNode node = new QueryNode(QueryNode.Operator.AND);
				node.setQueryParts(new QueryPart[] { new QueryPart(type.getProperties().find("Synopsis"), QueryPart.Relation.STRING_CONTAINS_TEXT, "other") });
				Query query = new Query(type, false, "Other", node);
				query.update();
				Filter hiding = new Filter(type, "Hiding", Filter.Context.SERVER, false);
				hiding.appendColumn(type.getPrimaryDescriptor(), 80);
				hiding.setQuery(query);
				hiding.update();
				window.selectComponentTab(type);
				window.setCurrentFilter(type, hiding);
				string url = ServerConnectionsModel.getDefault().getApplication().toTormeLinURL(item, false, false);
				client.Main.ActiveMdiChild.Close();
				using (Tools.Answer())
					Tools.Run(new OpenURLOp(url, false), client.Main, new ErrorHandlerImpl(client.Main));
				Assert.Empty(Tools.Seen);
				Assert.Equal(item.getID(), client.Main.getActiveViewComponent().getSelectedItems(type).getAt(0).getID());
			}
		}

		/// <summary>The windows saved as Workspace1.stx... beside the server list come back at the
		/// next start, unless the workspace option is off.</summary>
		[Theory]
		[InlineData("1", 1)]
		[InlineData("0", 0)]
		public void WorkspaceComesBackAtTheNextStart(string restore, int windows)
		{
			using (ClientSession client = new ClientSession())
			{
				View view = client.OpenNewProject().getView();
				Shortcut.createShortcut(new java.io.File(ConfigFiles.getServerList().getParentFile(), "Workspace1.stx"), client.Main, view);
				TormeLinClientOptions options = TormeLinClientOptions.getDefault();
				options.setOption("Workspace::Restore Shortcuts", restore);
				options.save();
				using (TestMain next = new TestMain(new string[] { "-nosplash" }))
					Assert.Equal(windows, next.MdiChildren.Length);
			}
		}

		/// <summary>Open Agile is offered once the server names its agile web address and hands
		/// that address to the system to open (here a script standing in for the browser).</summary>
		[Fact]
		public void OpenAgileOpensTheServersAgileAddress()
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				Assert.False(new OpenAgileOp().isEnabled(client.Main, client.Errors));
				client.Main.closeActiveView();
				ServerConnectionsModel.getDefault().disconnectAllServers();
				string browser = Path.Combine(client.Root, "browser.sh"), opened = Path.Combine(client.Root, "opened");
				File.WriteAllText(browser, "#!/bin/sh\necho $0 > " + opened + "\n");
				System.Diagnostics.Process.Start("chmod", "+x " + browser).WaitForExit();
				string data = Path.Combine(client.Root, "server", "repository.xml");
				File.WriteAllText(data, File.ReadAllText(data).Replace("<v n=\"Name\" t=\"s\">Server</v>", "<v n=\"Name\" t=\"s\">Server</v><v n=\"AgileWebAddress\" t=\"s\">" + browser + "</v>"));
				client.Main.showView(SDKTypedResourceUtils.getRefreshedDefaultView(ServerConnectionsModel.getDefault().logOn(client.Context).findProject("Demo")));
				Tools.Run(new OpenAgileOp(), client.Main, client.Errors);
				Tools.Pump(1000);
				Assert.True(File.Exists(opened));
			}
		}

		/// <summary>Properties saves the project's description; Connection Properties shows the
		/// server and user of the window.</summary>
		[Fact]
		public void ProjectPropertiesSaveTheDescription()
		{
			using (ClientSession client = new ClientSession())
			{
				View view = client.OpenNewProject().getView();
				using (Tools.Answer(f => { Tools.Named<System.Windows.Forms.Control>(f, "m_description").Text = "planning"; return f.AcceptButton; }, Tools.Cancel))
				{
					Tools.Run(new ProjectPropertiesOp(), client.Main, client.Errors);
					Tools.Run(new ProjectConnectionPropsOp(), client.Main, client.Errors);
				}
				Assert.Equal("planning", view.getProject().getValue(view.getProject().getType().getProperties().find("Description")));
				Assert.Contains("Administrator", Tools.Seen[1]);
			}
		}

		/// <summary>Access Rights of the project: a user granted rights on the Folder entry keeps
		/// them after OK (the Folder type is listed once).</summary>
		[Fact]
		public void ProjectAccessRightsKeepAGrantOnTheFolderType()
		{
			using (ClientSession client = new ClientSession())
			{
				View view = client.OpenNewProject().getView();
				using (Tools.Answer(f =>
				{
					System.Windows.Forms.ListBox types = Tools.Named<System.Windows.Forms.ListBox>(f, "m_typesList");
					foreach (AclTypeObject type in types.Items)
						if (type.getTypeName() == "Folder")
						{
							types.SelectedItem = type;
							break;
						}
					Tools.Named<System.Windows.Forms.Button>(f, "m_add").PerformClick();
					Tools.Named<System.Windows.Forms.Button>(f, "m_selectAll").PerformClick();
					return f.AcceptButton;
				}, add =>
				{
					System.Windows.Forms.ListBox users = Tools.All<System.Windows.Forms.ListBox>(Tools.Named<System.Windows.Forms.Control>(add, "m_userList"))[0];
					users.SelectedIndex = users.Items.Count - 1;
					return add.AcceptButton;
				}))
					Tools.Run(new ProjectAccessRightsOp(), client.Main, client.Errors);
				ACE entry = Assert.Single(view.getProject().getRights(view.getServer().getTypes().FOLDER));
				Assert.True(entry.isGranted());
				Assert.Equal("Administrator", ((User) entry.getPrincipal()).getName());
			}
		}

		/// <summary>Delete asks, then wants the project's name typed: a wrong name deletes
		/// nothing, the right one deletes the project and closes its window.</summary>
		[Theory]
		[InlineData("Demo", true)]
		[InlineData("Dem", false)]
		public void DeleteNeedsTheProjectsNameTyped(string typed, bool deleted)
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				using (Tools.Answer(Tools.Yes, f => { Tools.Named<System.Windows.Forms.Control>(f, "m_field").Text = typed; return f.AcceptButton; }, Tools.Ok))
					Tools.Run(new ProjectDeleteOp(), client.Main, new ErrorHandlerImpl(client.Main));
				Assert.Equal(deleted, ServerConnectionsModel.getDefault().logOn(client.Context).findProject("Demo") == null);
				Assert.Equal(deleted ? 0 : 1, client.Main.MdiChildren.Length);
			}
		}

		/// <summary>Log Off (the Project menu's entry before Exit), once confirmed, closes every
		/// window of the server and disconnects it, and forgets the log-on: the next one (as the
		/// open-project tree makes it, with no user or password given) asks for the password again
		/// and refuses a wrong one.</summary>
		[Fact]
		public void LogOffClosesEveryWindowOfTheServer()
		{
			using (ClientSession client = new ClientSession())
			{
				View view = client.OpenNewProject().getView();
				client.Main.showView(view.getProject().getDefaultView());
				System.Windows.Forms.MenuItem project = client.Main.Menu.MenuItems[0];
				using (Tools.Answer(Tools.Yes))
					project.MenuItems[project.MenuItems.Count - 2].PerformClick();
				Assert.Empty(client.Main.MdiChildren);
				Assert.False(view.getServer().isConnected());
				Assert.Equal(BAR_WITHOUT_PROJECT, client.Main.Menu.MenuItems.Count);
				Assert.Single(Tools.Seen);

				LogOnContext open = new LogOnContext();
				open.setServerInfo(client.Info);
				open.setAuthenticator(new TormeLinAuthenticator(client.Main));
				open.setPasswordChooser(new TormeLinPasswordChooser(client.Main));
				open.setErrorHandler(new ErrorHandlerImpl(client.Main));
				Server server;
				using (Tools.Answer(f =>
				{
					Tools.Named<System.Windows.Forms.Control>(f, "userText").Text = "Administrator";
					Tools.Named<System.Windows.Forms.Control>(f, "pwdText").Text = "wrong";
					return f.AcceptButton;
				}, Tools.Yes, Tools.Cancel))
					server = ServerConnectionsModel.getDefault().logOn(open);
				Assert.Null(server);
				Assert.Equal(3, Tools.Seen.Count);
			}
		}
	}
}
