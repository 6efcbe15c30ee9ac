using System;
using System.Windows.Forms;
using com.elrevia.tormelin.cacheagent;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.client;
using tests.tools;
using Xunit;
using View = com.tormelin.View;
using Action = System.Action;

namespace tests.session
{
	/// <summary>What a session keeps and what it gives up: log off, the cache agent and advanced
	/// menu settings, a configuration chosen before the project existed, and input held back while
	/// a task runs; each run as the menus run it.</summary>
	[Collection("tormelin-server-home")]
	public class SessionJobsTests
	{
		/// <summary>Runs the operation as OpMenuItem does: inside UIUtils.waitAndRun, which holds
		/// input back and shows what the operation throws.</summary>
		private static void menu(Operation op, TestMain main, Action during)
		{
			UIUtils.waitAndRun(main, new Task(op, main, during), null, false);
		}

		/// <summary>Whether the message filters swallow a message of that id sent to the control.</summary>
		private static bool swallowed(Control control, int id)
		{
			Message m = Message.Create(control.Handle, id, IntPtr.Zero, IntPtr.Zero);
			return System.Windows.Forms.Application.FilterMessage(ref m);
		}

		private sealed class Task : java.lang.Runnable
		{
			private readonly Operation m_op;
			private readonly TestMain m_main;
			private readonly Action m_during;

			public Task(Operation op, TestMain main, Action during)
			{
				m_op = op;
				m_main = main;
				m_during = during;
			}

			public void run()
			{
				if (m_during != null)
					m_during();
				m_op.performAction(m_main, new ErrorHandlerImpl(m_main), new DefaultOperationLoggingContext());
			}
		}

		/// <summary>After Log Off the next log-on (as the open-project tree makes it, with no user
		/// or password given) asks for the password again and refuses a wrong one.</summary>
		[Fact]
		public void LogOffForgetsTheLogOn()
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				using (Tools.Answer(Tools.Yes))
					menu(new ProjectLogOffOp(), client.Main, null);
				LogOnContext open = new LogOnContext();
				open.setServerInfo(client.Info);
				open.setAuthenticator(new TormeLinAuthenticator(client.Main));
				open.setPasswordChooser(new TormeLinPasswordChooser(client.Main));
				open.setErrorHandler(new ErrorHandlerImpl(client.Main));
				Server server;
				using (Tools.Answer(f =>
				{
					Tools.Named<Control>(f, "userText").Text = "Administrator";
					Tools.Named<Control>(f, "pwdText").Text = "wrong";
					return f.AcceptButton;
				}, Tools.Yes, Tools.Cancel))
					server = ServerConnectionsModel.getDefault().logOn(open);
				Assert.Null(server);
				Assert.Equal(3, Tools.Seen.Count);
			}
		}

		/// <summary>A known cache agent typed in Personal Options is kept: the panel shows it
		/// again, and a server added afterwards takes it.</summary>
		[Fact]
		public void KnownCacheAgentIsKept()
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				using (Tools.Answer(f =>
				{
					Tools.Named<CheckBox>(f, "m_useCAforFileContent").Checked = true;
					Tools.Named<RadioButton>(f, "m_knownCA").Checked = true;
					Tools.Named<Control>(f, "m_address").Text = "agent.example.org";
					Tools.Named<NumericUpDown>(f, "m_port").Value = 5201;
					return f.AcceptButton;
				}, f =>
				{
					Assert.True(Tools.Named<RadioButton>(f, "m_knownCA").Checked);
					Assert.Equal("agent.example.org", Tools.Named<Control>(f, "m_address").Text);
					return f.CancelButton;
				}))
				{
					menu(new ToolsPersonalOptionsOp(), client.Main, null);
					menu(new ToolsPersonalOptionsOp(), client.Main, null);
				}
				try
				{
					Assert.DoesNotContain(Tools.Seen, s => s.StartsWith("failed"));
					ServerInfo added = new ServerInfo();
					added.setDescription("Added");
					CacheAgentProperties.applyDefaultCAProps(added);
					Assert.False(added.getAutoLocateCacheAgent());
					Assert.Equal("agent.example.org", added.getMPXCacheAgentAddress());
					Assert.Equal(5201, added.getMPXCacheAgentPort());
					// The options file holds them for the next start.
					TormeLinClientOptions saved = new TormeLinClientOptions();
					saved.loadDefault();
					Assert.Equal("agent.example.org", saved.getOption("Cache Agent::Address", null));
				}
				finally
				{
					// The manager keeps its settings for the process.
					CacheAgentManager.getManager().saveCacheAgentProps(new CacheAgentProperties());
				}
			}
		}

		/// <summary>The advanced menus come back at the next start as Exit left them, and the
		/// toggle reaches the folder tree's right-click menu too.</summary>
		[Fact]
		public void AdvancedMenusAreKeptAndReachTheFolderTree()
		{
			using (ClientSession client = new ClientSession())
			{
				FolderTree tree = client.OpenNewProject().getFolderTree();
				int plain = tree.ContextMenu.MenuItems.Count;
				try
				{
					Tools.Run(new MenuDisplayOp(), client.Main, client.Errors);
					Assert.True(tree.ContextMenu.MenuItems.Count > plain);
					// As ProjectExitOp writes it.
					TormeLinClientOptions options = TormeLinClientOptions.getDefault();
					options.setOption(ExtraPersonalOptions.WORKSPACE_SHOW_ADVANCED_DISPLAY, "1");
					options.save();
					DefaultMenus.m_showAdvancedMenus = false;
					using (TestMain next = new TestMain(new string[] { "-nosplash" }))
						Assert.True(DefaultMenus.m_showAdvancedMenus);
				}
				finally
				{
					DefaultMenus.m_showAdvancedMenus = false;
				}
			}
		}

		/// <summary>A configuration from before the project existed is refused by the server and
		/// shown as its error; the window stays on the view as it was.</summary>
		[Fact]
		public void ConfigurationBeforeTheProjectIsRefused()
		{
			using (ClientSession client = new ClientSession())
			{
				View view = client.OpenNewProject().getView();
				using (Tools.Answer(f =>
				{
					Tools.Named<RadioButton>(f, "timeConfig").Checked = true;
					Tools.Named<DateTimePicker>(f, "datePicker").Value = DateTime.Now.AddYears(-1);
					return f.AcceptButton;
				}, Tools.Yes))
					menu(new ViewSelectCfgOp(), client.Main, null);
				Assert.Equal(2, Tools.Seen.Count);
				Assert.Contains("did not exist", Tools.Seen[1]);
				Assert.True(client.Main.getActiveView().getConfiguration().isTip());
				Assert.Same(view, client.Main.getActiveView());
			}
		}

		/// <summary>While an operation runs from the menu, mouse clicks, keys and clicks on the
		/// window frame are held back; other messages, and input after the task, go through.</summary>
		[Fact]
		public void InputIsHeldBackWhileATaskRuns()
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				bool click = false, key = false, frame = false, paint = true;
				using (Tools.Answer(Tools.Cancel))
					menu(new ToolsPersonalOptionsOp(), client.Main, () =>
					{
						click = swallowed(client.Main, 0x0201);
						key = swallowed(client.Main, 0x0100);
						frame = swallowed(client.Main, 0x00A1);
						paint = swallowed(client.Main, 0x000F);
					});
				Assert.True(click && key && frame);
				Assert.False(paint);
				Assert.False(swallowed(client.Main, 0x0201));
			}
		}

		/// <summary>A wizard or file chooser that a task opens takes input while it is up.</summary>
		[Fact]
		public void DialogsATaskOpensTakeInput()
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				bool chooser = true, wizard = true;
				using (Tools.Answer(f => { chooser = swallowed(f, 0x0201); return f.CancelButton; }, f => { wizard = swallowed(f, 0x0201); return f.CancelButton; }))
				{
					menu(new ProjectSaveShortcutOp(), client.Main, null);
					menu(new ProjectNewOp(), client.Main, null);
				}
				Assert.Equal(2, Tools.Seen.Count);
				Assert.False(chooser);
				Assert.False(wizard);
			}
		}
	}
}
