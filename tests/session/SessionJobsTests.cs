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
	/// <summary>What a session keeps and what it gives up: the cache agent and advanced menu
	/// settings, a configuration chosen before the project existed, and input held back while a
	/// task runs; each run as the menus run it.</summary>
	[Collection("tormelin-server-home")]
	public class SessionJobsTests
	{
		/// <summary>Clicks a menu entry of the operation as the main menu makes it: OpMenuItem runs
		/// it inside UIUtils.waitAndRun, which holds input back and shows what the operation throws.</summary>
		private static void menu(Operation op, TestMain main)
		{
			new OpMenuItem("", null, op, main, new ErrorHandlerImpl(main)).PerformClick();
		}

		/// <summary>Whether the message filters swallow a message of that id sent to the control.</summary>
		private static bool swallowed(Control control, int id)
		{
			Message m = Message.Create(control.Handle, id, IntPtr.Zero, IntPtr.Zero);
			return System.Windows.Forms.Application.FilterMessage(ref m);
		}

		/// <summary>What OpMenuItem hands to UIUtils.waitAndRun, with something done first while
		/// the task runs.</summary>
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
				m_during();
				m_op.performAction(m_main, new ErrorHandlerImpl(m_main), new DefaultOperationLoggingContext());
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
					menu(new ToolsPersonalOptionsOp(), client.Main);
					menu(new ToolsPersonalOptionsOp(), client.Main);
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

		/// <summary>The advanced menus come back at the next start as Exit left them.</summary>
		[Fact]
		public void AdvancedMenusAreKeptForTheNextStart()
		{
			using (ClientSession client = new ClientSession())
			{
				try
				{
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
					menu(new ViewSelectCfgOp(), client.Main);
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
					UIUtils.waitAndRun(client.Main, new Task(new ToolsPersonalOptionsOp(), client.Main, () =>
					{
						click = swallowed(client.Main, 0x0201);
						key = swallowed(client.Main, 0x0100);
						frame = swallowed(client.Main, 0x00A1);
						paint = swallowed(client.Main, 0x000F);
					}), null, false);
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
					menu(new ProjectSaveShortcutOp(), client.Main);
					menu(new ProjectNewOp(), client.Main);
				}
				Assert.Equal(2, Tools.Seen.Count);
				Assert.False(chooser);
				Assert.False(wizard);
			}
		}
	}
}
