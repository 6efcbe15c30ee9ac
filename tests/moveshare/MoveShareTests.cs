using System;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.items;
using tests.views;
using Xunit;
using Shortcut = com.elrevia.tormelin.gui.model.Shortcut;

namespace tests.moveshare
{
	/// <summary>Move, Share and Bulk Update from the item menu, run on the item list with its
	/// selection, and a second launch of the client with -openurl or -shortcut.</summary>
	[Collection("tormelin-server-home")]
	public class MoveShareTests
	{
		[Fact]
		public void MoveTakesTheItemsToTheFolderPickedInTheView()
		{
			using (Items s = new Items())
			{
				Folder sub = (Folder) s.New("Folder", "Name", "sub");
				Item a = s.New("ChangeRequest", "Synopsis", "a"), b = s.New("ChangeRequest", "Synopsis", "b");
				s.Answer(Pick("sub"), Items.Press("b0"));
				s.Run(new ItemMoveOp(), s.Select("ChangeRequest", a, b), new ErrorHandlerImpl(s.Client.Main));
				Assert.Empty(s.Unanswered);
				Assert.Equal(sub.getID(), s.Fresh(a).getParentFolder().getID());
				Assert.Equal(sub.getID(), s.Fresh(b).getParentFolder().getID());
			}
		}

		[Fact]
		public void ShareTakesTheItemsToAFolderOfAnotherProjectsView()
		{
			using (Items s = new Items())
			{
				Project other = ProjectModel.createNewProject(s.View.getServer(), "Other", "", System.IO.Path.Combine(s.Client.Root, "other"), null);
				Folder target = Answers.NewFolder(SDKTypedResourceUtils.getRefreshedDefaultView(other).getRootFolder(), "target");
				Item a = s.New("ChangeRequest", "Synopsis", "a"), b = s.New("ChangeRequest", "Synopsis", "b");
				s.Answer(Pick("target"), Items.Press("b0"));
				s.Run(new ItemShareOp(), s.Select("ChangeRequest", a, b), new ErrorHandlerImpl(s.Client.Main));
				Assert.Empty(s.Unanswered);
				Assert.Equal(new[] { "a", "b" }, Synopses(target, s.Type("ChangeRequest")));
				Assert.Equal(s.View.getRootFolder().getID(), s.Fresh(a).getParentFolder().getID());
			}
		}

		/// <summary>The folder that holds the items, or a share of them, ends the operation
		/// before its confirmation.</summary>
		[Fact]
		public void AFolderThatHoldsTheItemsOrASharedCopyIsRefused()
		{
			using (Items s = new Items())
			{
				Folder sub = (Folder) s.New("Folder", "Name", "sub");
				Item a = s.New("ChangeRequest", "Synopsis", "a"), b = s.New("ChangeRequest", "Synopsis", "b");
				s.Answer(Pick("sub"), Items.Press("b0"));
				s.Run(new ItemShareOp(), s.Select("ChangeRequest", a, b), new ErrorHandlerImpl(s.Client.Main));

				s.Answer(Pick("sub"), Pick(s.View.getRootFolder().getName()));
				s.Run(new ItemShareOp(), s.Select("ChangeRequest", a, b), new ErrorHandlerImpl(s.Client.Main));
				s.Run(new ItemMoveOp(), s.Select("ChangeRequest", a, b), new ErrorHandlerImpl(s.Client.Main));
				Assert.Empty(s.Unanswered);
				Assert.Equal(0, s.Pending);
				Assert.Equal(new[] { "a", "b" }, Synopses((Folder) s.Fresh(sub), s.Type("ChangeRequest")));
				Assert.Equal(s.View.getRootFolder().getID(), s.Fresh(a).getParentFolder().getID());
			}
		}

		[Fact]
		public void BulkUpdateWritesTheChangedFieldToEveryItemAndKeepsTheirOtherFields()
		{
			using (Items s = new Items())
			{
				Item a = s.New("ChangeRequest", "Synopsis", "a"), b = s.New("ChangeRequest", "Synopsis", "b");
				s.Answer(Items.Press("okBtn", "categoryTextBox", "ui"));
				s.Run(new ItemBulkEditOp(), s.Select("ChangeRequest", a, b));
				Assert.Empty(s.Unanswered);
				Assert.Equal("ui", Items.Value(s.Fresh(a), "Category"));
				Assert.Equal("ui", Items.Value(s.Fresh(b), "Category"));
				Assert.Equal("a", Items.Value(s.Fresh(a), "Synopsis"));
				Assert.Equal("b", Items.Value(s.Fresh(b), "Synopsis"));
			}
		}

		/// <summary>A second start with -openurl hands the URL to the client started before it and
		/// returns, and that client's window opens the item.</summary>
		[Fact]
		public void SecondLaunchWithOpenUrlOpensTheItemInTheFirstClientsWindow()
		{
			using (Items s = new Items())
			{
				Item item = s.New("ChangeRequest", "Synopsis", "opened");
				string url = ServerConnectionsModel.getDefault().getApplication().toTormeLinURL(item, false, false);
				ViewComponent opened = SecondLaunch(s, null, "-openurl", url);
				Assert.Empty(s.Unanswered);
				Assert.Equal(item.getID(), opened.getSelectedItems(item.getType()).getAt(0).getID());
			}
		}

		/// <summary>A second start from another folder with a -shortcut relative to it: the client
		/// started before opens that file's view.</summary>
		[Fact]
		public void SecondLaunchWithARelativeShortcutOpensItInTheFirstClientsWindow()
		{
			using (Items s = new Items())
			{
				string dir = System.IO.Path.Combine(s.Client.Root, "shortcuts");
				System.IO.Directory.CreateDirectory(dir);
				Shortcut.createShortcut(new java.io.File(dir, "atlas.stx"), s.Client.Main, s.View);
				ViewComponent opened = SecondLaunch(s, dir, "-shortcut", "atlas.stx");
				Assert.Empty(s.Unanswered);
				Assert.Equal(s.View.getID(), opened.getView().getID());
			}
		}

		/// <summary>Starts the client as Main starts it; once its window shows, a second start with
		/// these arguments runs from the folder given (null: this one), as a process of its own
		/// there, and must end. Returns the project window the first client then opens (after the
		/// logon to its server).</summary>
		private static ViewComponent SecondLaunch(Items s, string from, params string[] args)
		{
			s.Answer(Items.Press("okBtn", "userText", "Administrator", "pwdText", "Administrator"));
			TestMain first = null;
			ViewComponent opened = null;
			bool ended = false;
			int ticks = 0;
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				TestMain started = TormeLinDesktopContext.getDesktop() as TestMain;
				if (first == null && started != null && started != s.Client.Main && started.Visible)
				{
					first = started;
					// The forwarded request runs on this thread, after the second start ended.
					string cwd = Environment.CurrentDirectory, userDir = java.lang.System.getProperty("user.dir");
					Environment.CurrentDirectory = from ?? cwd;
					java.lang.System.setProperty("user.dir", from ?? userDir);
					System.Threading.Thread second = new System.Threading.Thread(() => Program.Main(args));
					second.IsBackground = true;
					second.Start();
					ended = second.Join(10000);
					Environment.CurrentDirectory = cwd;
					java.lang.System.setProperty("user.dir", userDir);
				}
				else if (first != null && (opened = first.getActiveViewComponent()) != null || ++ticks > 300)
				{
					// Ends Program.Main: its window goes, or (never shown) its message loop.
					timer.Dispose();
					if (first != null)
						first.Dispose();
					else
						System.Windows.Forms.Application.ExitThread();
				}
			};
			timer.Start();
			Program.Main(new string[] { "-nosplash" });
			Assert.True(first != null, "the started client did not show");
			Assert.True(ended, "the second launch did not end");
			Assert.True(opened != null, "the started client opened no window");
			return opened;
		}

		/// <summary>Selects the folder of that name in the dialog's tree, opening the tree's nodes
		/// as a user does, and presses OK.</summary>
		private static Func<Form, bool> Pick(string folder)
		{
			return form =>
			{
				TreeView tree = (TreeView) Items.Find(form, "m_tree");
				tree.SelectedNode = Node(tree.Nodes, folder);
				((Button) Items.Find(form, "okBtn")).PerformClick();
				return true;
			};
		}

		private static TreeNode Node(TreeNodeCollection nodes, string folder)
		{
			foreach (TreeNode node in nodes)
			{
				node.Expand();
				if (node.Tag is Folder && ((Folder) node.Tag).getName() == folder)
					return node;
				TreeNode found = Node(node.Nodes, folder);
				if (found != null)
					return found;
			}
			return null;
		}

		private static string[] Synopses(Folder folder, Item.Type type)
		{
			object[] items = folder.getItems(type).toArray();
			string[] synopses = new string[items.Length];
			for (int i = 0; i < items.Length; i++)
				synopses[i] = (string) Items.Value((TypedResource) items[i], "Synopsis");
			Array.Sort(synopses);
			return synopses;
		}
	}
}
