using System.IO;
using System.Reflection;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.tools;
using Xunit;
using static tests.lists.ListsWindow;

namespace tests.lists
{
	/// <summary>The project windows: details pane or embedded editors, refreshing,
	/// arranging the windows.</summary>
	[Collection("tormelin-server-home")]
	public class WindowJobsTests
	{
		/// <summary>No embedded item editors are hosted, so the item toolbar's Details, Embedded
		/// Editors and Dialog-or-Editor toggles stay disabled and off, and do nothing.</summary>
		[Fact]
		public void EditorTogglesStayOffWithoutEmbeddedEditors()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a");
				Select(crs, 0);
				foreach (ToggleOperation op in new ToggleOperation[] { new ChangeDetailsViewOp(), new ChangeEmbeddedEditorsViewOp(), new UseDialogOrEmbeddedEditorOp() })
				{
					Run(op, crs);
					Assert.False(op.isEnabled(crs, null));
					Assert.False(op.isToggleOn(crs, null));
				}
				Assert.Equal("Detail", w.Window.getSelectedDetailsPane());
			}
		}

		/// <summary>Refresh Component (with or without collapsing) reads the list again, Refresh the
		/// whole view with its folders; automatic refresh does the same once a running task ends.</summary>
		[Fact]
		public void RefreshShowsWhatTheServerGainedBehindTheWindow()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a");
				w.Cr("b");
				Run(new WindowComponentCollapseOp(false), w.Client.Main);
				Assert.Equal(2, crs.getAllItems().size());
				w.Cr("c");
				Run(new WindowComponentCollapseOp(true), w.Client.Main);
				Assert.Equal(3, crs.getAllItems().size());

				new Folder(w.Window.getView().getRootFolder(), "sub", null).update();
				w.Cr("d");
				Run(new WindowFullRefreshOp(), w.Client.Main);
				Assert.Equal(4, crs.getAllItems().size());
				Assert.Equal("sub", w.Window.getFolderTree().Nodes[0].Nodes[0].Text);

				object auto = typeof(TestMain).GetField("m_autoRefresh", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w.Client.Main);
				AutoRefreshContext context = ((AutoRefresh) auto).m_context;
				context.queueRefresh();
				MessageFilterImpl.setIsRunningTask(true);
				w.Cr("e");
				Assert.Equal(4, crs.getAllItems().size());
				MessageFilterImpl.setIsRunningTask(false);
				Assert.Equal(5, crs.getAllItems().size());
				Assert.False(context.isRefreshQueued());
			}
		}

		/// <summary>A dialog a menu's task opens, closed by Cancel or by its close box, leaves no
		/// task running that would hold automatic refresh back.</summary>
		[Fact]
		public void ACancelledDialogLeavesNoTaskRunning()
		{
			using (ListsWindow w = new ListsWindow())
			{
				using (Tools.Answer(Tools.Cancel, f => null))
					for (int i = 0; i < 2; i++)
					{
						new OpMenuItem("", null, new ToolsPersonalOptionsOp(), w.Client.Main, new ErrorHandlerImpl(w.Client.Main)).PerformClick();
						Assert.True(MessageFilterImpl.setIsRunningTask(true, false));
						MessageFilterImpl.setIsRunningTask(false, false);
					}
				Assert.Equal(2, Tools.Seen.Count);
			}
		}

		/// <summary>With the server pushing changes (MPX), the window reads again by itself what
		/// changed: the list an item was added to, the folder tree a folder was added to; a server
		/// that turns push on only after the window set its refresh type is followed too.</summary>
		[Fact]
		public void PushedChangesRefreshTheWindowByThemselves()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a");
				TormeLinClientOptions options = TormeLinClientOptions.getDefault();
				options.setOption("Workspace::Instant Refresh Min Time", "1");
				options.save();
				w.Client.Main.resetAutoRefresh();
				w.Cr("b");
				Assert.True(Until(() => crs.getAllItems().size() == 2));
				new Folder(w.Window.getView().getRootFolder(), "sub", null).update();
				Assert.True(Until(() => w.Window.getFolderTree().Nodes[0].Nodes.Count == 1));

				Server server = w.Window.getView().getServer();
				server.disableMPX();
				w.Client.Main.resetAutoRefresh();
				server.enableMPX();
				w.Cr("c");
				Assert.True(Until(() => crs.getAllItems().size() == 3));
			}
		}

		/// <summary>Handles the window's events until the condition holds (true) or 5 s passed.</summary>
		private static bool Until(System.Func<bool> condition)
		{
			System.DateTime end = System.DateTime.Now.AddSeconds(5);
			while (!condition() && System.DateTime.Now < end)
			{
				System.Windows.Forms.Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return condition();
		}

		[Fact]
		public void WindowsAreTiledCascadedAndTheirIconsArranged()
		{
			using (ListsWindow w = new ListsWindow())
			{
				TestMain main = w.Client.Main;
				Project other = ProjectModel.createNewProject(w.Window.getView().getServer(), "Other", "", Path.Combine(w.Client.Root, "other"), null);
				main.showView(SDKTypedResourceUtils.getRefreshedDefaultView(other));
				Form[] windows = main.MdiChildren;
				Assert.Equal(2, windows.Length);

				Run(new WindowTileVerticallyOp(), main);
				Assert.Equal(windows[0].Height, windows[1].Height);
				Assert.NotEqual(windows[0].Left, windows[1].Left);
				Run(new WindowTileHorizontallyOp(), main);
				Assert.Equal(windows[0].Width, windows[1].Width);
				Assert.NotEqual(windows[0].Top, windows[1].Top);
				Run(new WindowCascadeOp(), main);
				Assert.Equal(windows[0].Size, windows[1].Size);
				Assert.NotEqual(windows[0].Location, windows[1].Location);

				foreach (Form window in windows)
					window.WindowState = FormWindowState.Minimized;
				windows[0].Location = new System.Drawing.Point(300, 10);
				Run(new WindowArrangeIconsOp(), main);
				Assert.NotEqual(300, windows[0].Left);
			}
		}

		/// <summary>After another project window closed, the remaining window (made small again)
		/// still takes a selection in its list on a row that is neither first nor last.</summary>
		[Fact]
		public void TheListTakesSelectionAfterAnotherWindowClosed()
		{
			using (ListsWindow w = new ListsWindow())
			{
				ItemsPane crs = w.Crs("a", "b", "c");
				Project other = ProjectModel.createNewProject(w.Window.getView().getServer(), "Other", "", Path.Combine(w.Client.Root, "other"), null);
				w.Client.Main.showView(SDKTypedResourceUtils.getRefreshedDefaultView(other));
				Run(new ProjectCloseOp(), w.Client.Main);
				// The remaining window is laid out again as the message loop goes on.
				System.Windows.Forms.Application.DoEvents();
				Select(crs, 1);
				Assert.Equal("b,", w.Syn(crs.getSelectedItems()));
			}
		}
	}
}
