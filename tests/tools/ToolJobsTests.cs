using System;
using System.IO;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.client;
using Xunit;
using File = System.IO.File;
using View = com.tormelin.View;

namespace tests.tools
{
	/// <summary>The Tools and Help menus' jobs, new-item notifications and the status bar, on a
	/// client with the project "Demo" open.</summary>
	[Collection("tormelin-server-home")]
	public class ToolJobsTests
	{
		/// <summary>Personal Options apply to the window (status bar) and the operation log
		/// (summary or details) and are kept.</summary>
		[Theory]
		[InlineData("logSummaryBtn", false)]
		[InlineData("logDetailsBtn", true)]
		public void PersonalOptionsApplyAndAreKept(string log, bool details)
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				using (Tools.Answer(f =>
				{
					Tools.Named<CheckBox>(f, "statusbarBtn").Checked = false;
					Tools.Named<RadioButton>(f, log).Checked = true;
					return f.AcceptButton;
				}))
					Tools.Run(new ToolsPersonalOptionsOp(), client.Main, client.Errors);
				Assert.Null(ClientSession.Find<TormeLinStatusBar>(client.Main));
				Assert.Equal(details, TormeLinLogger.getDefaultLogger().logDetails());
				TormeLinClientOptions options = TormeLinClientOptions.getDefault();
				options.reloadIfNeeded();
				Assert.Equal("0", options.getOption("Workspace::Show StatusBar", null));
			}
		}

		/// <summary>The lock-on-edit boxes of the change request, task, topic, requirement and
		/// folder pages set the options the client reads when it edits such items.</summary>
		[Fact]
		public void ItemPagesSetTheOptionsTheClientReads()
		{
			using (ClientSession client = new ClientSession())
			{
				Server server = client.OpenNewProject().getView().getServer();
				string[] pages = { "crTab", "taskTab", "topicTab", "requirementTab", "folderTab" };
				using (Tools.Answer(f =>
				{
					foreach (string page in pages)
						Tools.Named<CheckBox>(Tools.Named<Control>(f, page), "lockBtn").Checked = true;
					return f.AcceptButton;
				}))
					Tools.Run(new ToolsPersonalOptionsOp(), client.Main, client.Errors);
				TormeLinClientOptions options = TormeLinClientOptions.getDefault();
				options.reloadIfNeeded();
				foreach (string type in new string[] { "ChangeRequest", "Task", "Topic", "Requirement", "Folder" })
					Assert.True(ExtraPersonalOptions.getLockItemOnEdit(type, server, options, false), type);
			}
		}

		/// <summary>My Account saves the e-mail address and a new password once the password is
		/// confirmed; a confirmation that differs changes nothing.</summary>
		[Theory]
		[InlineData("secret7", true)]
		[InlineData("secret8", false)]
		public void MyAccountSavesOnceThePasswordIsConfirmed(string confirm, bool saved)
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				using (Tools.Answer(f =>
				{
					Tools.Named<TextBox>(f, "emailBox").Text = "admin@example.org";
					Tools.Named<TextBox>(f, "passwordBox").Text = "secret7";
					Tools.Named<TextBox>(f, "confirmBox").Text = confirm;
					return f.AcceptButton;
				}, Tools.Ok))
					Tools.Run(new ToolsMyAccountOp(), client.Main, client.Errors);
				Server other = new Server(client.Info);
				other.logOn("Administrator", saved ? "secret7" : "Administrator");
				Assert.Equal(saved ? "admin@example.org" : "", other.getLoggedInUser().getEmailAddress());
				other.disconnect();
			}
		}

		/// <summary>The operation log lists what was done, and Display Advanced adds the
		/// advanced entries (the log viewer among them) to the menus, the folder tree's right-click
		/// menu too, until it is turned off.</summary>
		[Fact]
		public void AdvancedMenusShowTheOperationLog()
		{
			using (ClientSession client = new ClientSession())
			{
				FolderTree tree = client.OpenNewProject().getFolderTree();
				int plain = tree.ContextMenu.MenuItems.Count;
				Menu project = client.Main.Menu.MenuItems[0];
				int entries = project.MenuItems.Count;
				Tools.Run(new MenuDisplayOp(), client.Main, client.Errors);
				try
				{
					Assert.True(client.Main.Menu.MenuItems[0].MenuItems.Count > entries);
					Assert.True(tree.ContextMenu.MenuItems.Count > plain);
					string log = null;
					using (Tools.Answer(f => { log = Tools.Named<Control>(f, "m_text").Text; return f.CancelButton; }))
						Tools.Run(new ToolsTormeLinLogOp(), client.Main, client.Errors);
					Assert.Contains("tormelin.window.display Demo", log);
				}
				finally
				{
					Tools.Run(new MenuDisplayOp(), client.Main, client.Errors);
				}
				Assert.Equal(entries, client.Main.Menu.MenuItems[0].MenuItems.Count);
			}
		}

		/// <summary>Help Topics starts the help launcher of the folder tormelin.help.dir names, and
		/// warns when that folder has none.</summary>
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void HelpTopicsStartTheHelpLauncher(bool launcher)
		{
			using (ClientSession client = new ClientSession())
			{
				string help = Path.Combine(client.Root, "help"), started = Path.Combine(help, "started");
				Directory.CreateDirectory(help);
				if (launcher)
				{
					File.WriteAllText(Path.Combine(help, "LaunchHelp.bat"), "#!/bin/sh\ntouch " + started + "\n");
					System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(help, "LaunchHelp.bat")).WaitForExit();
				}
				java.lang.System.setProperty("tormelin.help.dir", help);
				using (Tools.Answer(Tools.Ok))
					Tools.Run(new HelpTopicsOp(), client.Main, new ErrorHandlerImpl(client.Main));
				java.lang.System.getProperties().remove("tormelin.help.dir");
				Tools.Pump(500);
				Assert.Equal(launcher, File.Exists(started));
				Assert.Equal(launcher ? 0 : 1, Tools.Seen.Count);
			}
		}

		/// <summary>The About box's system information page lists the client's properties.</summary>
		[Fact]
		public void AboutBoxListsTheSystemInformation()
		{
			using (ClientSession client = new ClientSession())
			{
				int rows = 0;
				using (Tools.Answer(f =>
				{
					Tools.Named<ListBox>(f, "m_list").SelectedIndex = 1;
					Tools.Named<Button>(f, "infoButton").PerformClick();
					rows = Tools.Named<Table>(f, "table").getModel().getRowCount();
					return f.CancelButton;
				}))
					Tools.Run(new HelpAboutOp(), client.Main, client.Errors);
				Assert.True(rows > 1);
			}
		}

		/// <summary>The status bar names the user and the server of the active window and is
		/// cleared when the last window closes.</summary>
		[Fact]
		public void StatusBarFollowsTheActiveWindow()
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				StatusBar bar = ClientSession.Find<TormeLinStatusBar>(client.Main);
				Assert.Contains("Administrator", bar.Panels[4].ToolTipText);
				Assert.Contains(client.Root, bar.Panels[7].ToolTipText);
				client.Main.closeActiveView();
				Assert.Null(bar.Panels[4].ToolTipText);
				Assert.Null(bar.Panels[7].ToolTipText);
			}
		}

		private const string ITEM_TOOL = "using com.elrevia.tormelin.gui.model; using com.elrevia.tormelin.gui.model.action;"
			+ " public class ItemTool : Plugin { public override void initialize() { putValue(ACTION_INFO_KEY, new ActionInfo(\"Count\", null));"
			+ " putValue(PLUGIN_TYPE_KEY, ITEM_PLUGIN_TYPE); } public override string getID() { return \"count\"; }"
			+ " public override bool isEnabled(object s, ErrorHandler h) { return true; } public override void performAction(object s, ErrorHandler h) {"
			+ " System.Environment.SetEnvironmentVariable(\"ITEM_TOOL\", ((ItemContainer) s).getItemType().getName()); } }";

		/// <summary>An item plug-in (a dll one folder below the plug-in folder) is offered at the
		/// bottom of the item menu while the custom tools option is "1", and runs on the item list.</summary>
		[Theory]
		[InlineData("1", true)]
		[InlineData("0", false)]
		public void ItemToolsShowInTheItemMenuWhenCustomToolsAreOn(string customTools, bool shown)
		{
			using (ClientSession client = new ClientSession())
			{
				System.CodeDom.Compiler.CompilerParameters build = new System.CodeDom.Compiler.CompilerParameters(new string[] { typeof(Plugin).Assembly.Location, typeof(Server).Assembly.Location, typeof(java.util.Vector).Assembly.Location });
				build.OutputAssembly = Path.Combine(client.Root, "plugins", "count", "count.dll");
				Directory.CreateDirectory(Path.GetDirectoryName(build.OutputAssembly));
				Assert.Empty(new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(build, ITEM_TOOL).Errors);
				TormeLinClientOptions options = TormeLinClientOptions.getDefault();
				options.setOption("Workspace::CustomTools", customTools);
				options.save();
				ToolManager.setPluginsDir(Path.Combine(client.Root, "plugins"));
				try
				{
					client.OpenNewProject();
					Menu items = client.Main.Menu.MenuItems[DefaultMenus.getMenuIndex(DefaultMenus.ITEM)];
					MenuItem last = items.MenuItems[items.MenuItems.Count - 1];
					Assert.Equal(shown, last.Text == "Count");
					if (shown)
					{
						last.PerformClick();
						Assert.Equal("File", Environment.GetEnvironmentVariable("ITEM_TOOL"));
					}
				}
				finally
				{
					java.lang.System.getProperties().remove("tormelin.plugins.dir");
					ToolManager.reloadPlugins();
				}
			}
		}

		/// <summary>A change request that names the user in its notification list and that he has
		/// not read is listed once by the new-item check (what the timer runs), and its window
		/// (opened from the tray icon) shows it.</summary>
		[Fact]
		public void NewItemForTheUserIsListedOnce()
		{
			using (ClientSession client = new ClientSession())
			{
				View view = client.OpenNewProject().getView();
				Item.Type type = (Item.Type) view.getServer().getTypes().find("ChangeRequest");
				Item request = (Item) type.createItem(view.getRootFolder());
				request.setValue(type.getProperties().find("NotificationIDs"), new int[] { view.getServer().getLoggedInUser().getID() });
				request.update();
				request.modifyReadStatus(false);
				NotificationManager manager = new NotificationManager();
				manager.setNotificationUI(new SimpleNotificationUI());
				manager.notifyView(view);
				try
				{
					manager.refreshItems(type.getComponentGUID());
					manager.refreshItems(type.getComponentGUID());
					Assert.Single(manager.getAllItems(type.getComponentGUID()));
					using (NotificationFrame frame = new NotificationFrame())
					{
						frame.setNotificationItemsContext(manager);
						frame.setComponentGUID(type.getComponentGUID());
						Assert.Equal(1, ClientSession.Find<Table>(frame).getModel().getRowCount());
					}
				}
				finally
				{
					manager.disposeView(view);
				}
			}
		}

		/// <summary>The search window opens from the Tools menu (the plug-in is found beside the
		/// tests through tormelin.plugins.search.dir); with the full-text service (stubs/fulltext)
		/// set in the options, a word one file holds lists that file, and a double-click on it opens
		/// the file in the client's item editor.</summary>
		[Fact]
		public void SearchFromTheToolsMenuFindsAnItemAndOpensIt()
		{
			using (ClientSession client = new ClientSession())
			{
				View view = client.OpenNewProject().getView();
				Directory.CreateDirectory(Path.Combine(client.Root, "work"));
				foreach (string name in new string[] { "a", "b" })
				{
					string path = Path.Combine(client.Root, "work", name + ".txt");
					File.WriteAllText(path, name == "a" ? "the quick brown fox" : "nothing here");
					com.tormelin.File file = (com.tormelin.File) view.getServer().getTypes().FILE.createItem(view.getRootFolder());
					file.setName(name + ".txt");
					view.createCheckinManager().checkinFrom(file, new java.io.File(path));
				}
				System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
				probe.Start();
				int port = ((System.Net.IPEndPoint) probe.LocalEndpoint).Port;
				probe.Stop();
				System.Diagnostics.ProcessStartInfo start = new System.Diagnostics.ProcessStartInfo("mono", "\"" + FullTextService() + "\" -port " + port);
				start.UseShellExecute = false;
				start.RedirectStandardOutput = true;
				start.EnvironmentVariables["TORMELIN_SERVER_HOME"] = Path.Combine(client.Root, "server");
				System.Diagnostics.Process service = System.Diagnostics.Process.Start(start);
				java.lang.System.setProperty("tormelin.plugins.search.dir", Path.GetDirectoryName(new Uri(typeof(ToolJobsTests).Assembly.CodeBase).LocalPath));
				Form search = null;
				try
				{
					Assert.StartsWith("Listening", service.StandardOutput.ReadLine());
					TormeLinClientOptions options = TormeLinClientOptions.getDefault();
					options.setOption("Gantry Component::Server Name", "127.0.0.1:" + port);
					options.save();
					ToolManager.reloadPlugins();
					client.Main.reconfigureMenus();
					Menu tools = client.Main.Menu.MenuItems[DefaultMenus.getMenuIndex(DefaultMenus.TOOLS)];
					using (Tools.Answer(f => { Tools.Named<TextBox>(f, "userField").Text = "Administrator"; Tools.Named<TextBox>(f, "pwdField").Text = "Administrator"; return f.AcceptButton; }, Tools.Cancel))
					{
						tools.MenuItems[tools.MenuItems.Count - 1].PerformClick();
						foreach (Form f in System.Windows.Forms.Application.OpenForms)
							if (f.GetType().Name == "GantryForm")
								search = f;
						Tools.Pump(1000);
						Tools.Named<ComboBox>(search, "m_searchBox").Text = "fox";
						Tools.Named<Button>(search, "m_searchBtn").PerformClick();
						DataGridView grid = Tools.All<DataGridView>(search)[0];
						for (int i = 0; i < 100 && grid.Rows.Count == 0; i++)
							Tools.Pump(100);
						Assert.Equal(1, grid.Rows.Count);
						System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(0, 0, false);
						MouseEventArgs click = new MouseEventArgs(MouseButtons.Left, 2, cell.X + 2, cell.Y + 2, 0);
						Invoke(grid, "OnMouseDown", click);
						Invoke(grid, "OnMouseUp", click);
						Invoke(grid, "OnDoubleClick", EventArgs.Empty);
					}
					Assert.StartsWith("ItemEditorDialog", Tools.Seen[1]);
					Assert.Contains("a.txt", Tools.Seen[1]);
				}
				finally
				{
					service.Kill();
					if (search != null)
						search.Dispose();
					java.lang.System.getProperties().remove("tormelin.plugins.search.dir");
					ToolManager.reloadPlugins();
				}
			}
		}

		/// <summary>Raises a mouse event as the user's mouse does.</summary>
		private static void Invoke(Control control, string method, EventArgs e)
		{
			typeof(Control).GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new System.Type[] { e.GetType() }, null).Invoke(control, new object[] { e });
		}

		private static string FullTextService([System.Runtime.CompilerServices.CallerFilePath] string source = null)
		{
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", "stubs", "fulltext", "bin", "Debug", "net48", "fulltext-search.exe"));
		}
	}
}
