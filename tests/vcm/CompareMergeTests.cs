using System;
using System.IO;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using com.tormelin.viewcomparemerge;
using tests.client;
using tests.tools;
using tests.views;
using Xunit;
using View = com.tormelin.View;
using File = com.tormelin.File;
using MergeAction = com.tormelin.viewcomparemerge.MergeAction;

namespace tests.vcm
{
	/// <summary>View compare/merge: the wizard, the session window and its Session and Difference
	/// menus, run as the menus run them, their dialogs answered.</summary>
	[Collection("tormelin-server-home")]
	public class CompareMergeTests
	{
		/// <summary>The project's view with the files (content "one") and a change request, and a
		/// branching child view of it sharing them, showing in the client's window.</summary>
		private static View[] parentAndChild(ClientSession client, params string[] names)
		{
			client.OpenNewProject();
			View parent = client.Main.getActiveView();
			foreach (string name in names)
			{
				File file = (File) parent.getServer().getTypes().FILE.createItem(parent.getRootFolder());
				file.setName(name);
				checkin(parent, file, "one\n");
			}
			ChangeRequest cr = (ChangeRequest) type(parent, "ChangeRequest").createItem(parent.getRootFolder());
			cr.setValue(cr.getType().getProperties().find("Synopsis"), "one");
			cr.update();
			View child = parent.createChildViewShareTheseItems("Child", "", parent.getRootFolder(), Path.Combine(client.Root, "child"), ViewConfiguration.createTip(), false, new TypeCollection(new com.tormelin.Type[] { type(parent, "File"), type(parent, "ChangeRequest") }));
			child.update();
			client.Main.showView(child);
			return new View[] { parent, child };
		}

		private static Item.Type type(View view, string name)
		{
			return (Item.Type) view.getServer().getTypes().find(name);
		}

		/// <summary>The view's item of that type and name (the first of the type with none).</summary>
		private static Item item(View view, string typeName, string name)
		{
			ViewMemberCollection items = view.getRootFolder().getItems(type(view, typeName));
			for (int i = 0; i < items.size(); i++)
				if (name == null || ((Item) items.get(i)).getDisplayName() == name)
					return (Item) items.get(i);
			return null;
		}

		/// <summary>The wizard's answer for a promote to the parent (the root of the view tree).</summary>
		private static void promote(Form f)
		{
			promote(f, tree => tree.Nodes[0]);
		}

		/// <summary>The wizard's answer for a promote to the view of the node picked in its view tree.</summary>
		private static void promote(Form f, Func<ViewTree, TreeNode> node)
		{
			merge(f, "Promote", node);
		}

		/// <summary>The wizard's answer for a merge of that type with the view of the node picked.</summary>
		private static void merge(Form f, string type, Func<ViewTree, TreeNode> node)
		{
			((RadioButton) Answers.Named(f, type)).Checked = true;
			Answers.Click(f, "m_next");
			ViewTree tree = ClientSession.Find<ViewTree>(f);
			tree.SelectedNode = node(tree);
			Answers.Click(f, "m_finish");
		}

		/// <summary>The MD5 of the text as a file's content.</summary>
		private static com.tormelin.util.MD5 md5(string text)
		{
			com.tormelin.util.MD5 md5 = new com.tormelin.util.MD5();
			md5.computeBufferMD5((sbyte[]) (Array) System.Text.Encoding.ASCII.GetBytes(text));
			return md5;
		}

		/// <summary>The window's list of the type, with the item selected.</summary>
		private static ItemsPane select(ClientSession client, Item item)
		{
			ViewComponent window = client.Main.getActiveViewComponent();
			window.selectComponentTab(item.getType());
			window.getSelectedTypeViewer().setSelectedItems(new ViewMemberList(item));
			return window.getSelectedTypeViewer();
		}

		private static File fileIn(View view)
		{
			return (File) item(view, "File", "a.txt");
		}

		private static void checkin(View view, File file, string text)
		{
			string path = Path.GetTempFileName();
			System.IO.File.WriteAllText(path, text);
			CheckinManager manager = view.createCheckinManager();
			manager.checkinFrom(file, new java.io.File(path));
			manager.commit();
			System.IO.File.Delete(path);
		}

		private static ItemsPane list(ClientSession client)
		{
			return client.Main.getActiveViewComponent().getSelectedTypeViewer();
		}

		[Fact]
		public void PromoteFromTheViewMenuCommitsTheChildsChangeToTheParent()
		{
			using (ClientSession client = new ClientSession())
			{
				View[] views = parentAndChild(client, "a.txt");
				checkin(views[1], fileIn(views[1]), "two\n");
				Answers.Run(new ViewCompareMergeOp(), client.Main, client.Errors, promote);
				MergePreview preview = (MergePreview) client.Main.getActiveView();
				Assert.Equal(views[0].getID(), preview.getSession().getTargetView().getID());
				Assert.Equal(VCMSessionData.MERGE, DialogUtils.getViewPerspective(list(client)));
				Assert.True(DefaultMenus.getMenuIndex(DefaultMenus.DIFFERENCE) >= 0);

				Answers.Run(new VCMSessionCommitOp(), list(client), client.Errors, Answers.Ok);
				Assert.True(preview.getSession().isCommitted());
				Assert.Equal(fileIn(views[1]).getMD5(), fileIn(views[0]).getMD5());
				Assert.Equal(2, fileIn(views[0]).getRevisionNumber());

				// The commit is the views' last common point: a later change in the child is a
				// change in the source only.
				checkin(views[1], fileIn(views[1]), "three\n");
				client.Main.showView(views[1]);
				Answers.Run(new ViewCompareMergeOp(), client.Main, client.Errors, promote);
				Session session = ((MergePreview) client.Main.getActiveView()).getSession();
				Assert.Equal("Changed in source", session.getDifferencesForTargetItem(fileIn(views[0])).getDifferenceType().ToString());
			}
		}

		/// <summary>A rebase after a file was deleted in the child lists that deletion (ignored by
		/// default), not an addition in the parent, and its commit leaves the file deleted.</summary>
		[Fact]
		public void ARebaseKeepsTheChildsDeletion()
		{
			using (ClientSession client = new ClientSession())
			{
				View[] views = parentAndChild(client, "a.txt", "d.txt");
				item(views[1], "File", "d.txt").remove();
				Answers.Run(new ViewCompareMergeOp(), client.Main, client.Errors, f => merge(f, "Rebase", tree => tree.Nodes[0]));
				ItemDifference d = ((MergePreview) client.Main.getActiveView()).getSession().getDifferencesForSourceItem(item(views[0], "File", "d.txt"));
				Assert.Equal("Deleted in target", d.getDifferenceType().ToString());
				Assert.Equal(MergeAction.IGNORE, d.getAction());
				Answers.Run(new VCMSessionCommitOp(), list(client), client.Errors, Answers.Ok);
				Assert.Null(item(views[1], "File", "d.txt"));
			}
		}

		/// <summary>From an item's menu the session holds only the selected item; a file changed
		/// on both sides waits for a merge, which keeps Commit off and shows the file in the
		/// compare perspective; an action chosen for it lets the commit go.</summary>
		[Fact]
		public void AnUnresolvedDifferenceBlocksTheCommitUntilAnActionIsChosen()
		{
			using (ClientSession client = new ClientSession())
			{
				View[] views = parentAndChild(client, "a.txt", "b.txt");
				checkin(views[1], fileIn(views[1]), "two\n");
				checkin(views[1], (File) item(views[1], "File", "b.txt"), "two\n");
				checkin(views[0], fileIn(views[0]), "three\n");
				Answers.Run(new ViewCompareMergeItemOp(), select(client, fileIn(views[1])), client.Errors, promote);
				Session session = ((MergePreview) client.Main.getActiveView()).getSession();
				Assert.Single(session.getDifferences());

				ItemsPane files = select(client, fileIn(views[0]));
				files.setSelectedItems(new ViewMemberList());
				Assert.False(new VCMSessionCommitChangesOp().isEnabled(files, client.Errors));
				Answers.Run(new VCMSessionCommitChangesOp(), files, new ErrorHandlerImpl(client.Main), f => Answers.Choose(f, ErrorHandlerOption.YES));
				Assert.Equal(VCMSessionData.COMPARE, DialogUtils.getViewPerspective(files));
				Assert.Equal("a.txt", files.getSelectedItems().getAt(0).getDisplayName());
				Assert.Equal(2, fileIn(views[0]).getRevisionNumber());
				// Its merge status shows unresolved (the strip's 1st icon), then resolved (2nd).
				Property status = files.getFilter().getGroupings()[0].getProperty();
				Assert.Equal(0, com.elrevia.tormelin.gui.view.ItemPropertyIcons.getItemIcon(files.getSelectedItems().getAt(0), status).getIndex());

				// Merge chosen again finds the same conflicts: still unresolved.
				Answers.Run(new VCMItemMergeActionOp(MergeAction.IGNORE, session), files, client.Errors);
				Answers.Run(new VCMItemMergeActionOp(MergeAction.MERGE, session), files, client.Errors);
				Assert.False(new VCMSessionCommitChangesOp().isEnabled(files, client.Errors));
				Answers.Run(new VCMItemMergeActionOp(MergeAction.OVERWRITE, session), files, client.Errors);
				Assert.True(new VCMSessionCommitChangesOp().isEnabled(files, client.Errors));
				Assert.Equal(1, com.elrevia.tormelin.gui.view.ItemPropertyIcons.getItemIcon(files.getSelectedItems().getAt(0), status).getIndex());
			}
		}

		/// <summary>A session started from the folder menu holds the folder's items. The test
		/// perspective adds the Folder and item menus to the Session and Difference menus (and its
		/// working folder); the merge perspective has neither.</summary>
		[Fact]
		public void ThePerspectiveSwitchChangesTheMenus()
		{
			using (ClientSession client = new ClientSession())
			{
				View[] views = parentAndChild(client, "a.txt");
				checkin(views[1], fileIn(views[1]), "two\n");
				Answers.Run(new ViewCompareMergeItemOp(), client.Main.getActiveViewComponent().getFolderTree(), client.Errors, promote);
				Assert.Single(((MergePreview) client.Main.getActiveView()).getSession().getDifferences());
				ItemsPane files = select(client, fileIn(views[0]));
				Assert.Equal(-1, DefaultMenus.getMenuIndex(DefaultMenus.FOLDER));
				Answers.Run(new ViewPerspectiveOp(VCMSessionData.TEST), files, client.Errors);
				Assert.True(DefaultMenus.getMenuIndex(DefaultMenus.FOLDER) >= 0);
				Assert.True(DefaultMenus.getMenuIndex(DefaultMenus.ITEM) >= 0);
				Assert.True(DefaultMenus.getMenuIndex(DefaultMenus.SESSION) >= 0);
				Assert.True(new VCMSessionWorkingFolderOp().isEnabled(files, client.Errors));
				Answers.Run(new ViewPerspectiveOp(VCMSessionData.MERGE), files, client.Errors);
				Assert.Equal(-1, DefaultMenus.getMenuIndex(DefaultMenus.FOLDER));
				Assert.True(DefaultMenus.getMenuIndex(DefaultMenus.DIFFERENCE) >= 0);
			}
		}

		/// <summary>A change request changed on both sides needs its values picked: the Difference
		/// menu's Properties offers each side's value, and the commit writes the one picked.</summary>
		[Fact]
		public void PickedPropertyValuesResolveAndCommitAPropertyMerge()
		{
			using (ClientSession client = new ClientSession())
			{
				View[] views = parentAndChild(client);
				Property synopsis = type(views[0], "ChangeRequest").getProperties().find("Synopsis");
				// The child changes first: it branches then, from the parent as it was.
				foreach (View view in new View[] { views[1], views[0] })
				{
					Item cr = item(view, "ChangeRequest", null);
					cr.setValue(synopsis, view.getName());
					cr.update();
				}
				Answers.Run(new ViewCompareMergeItemOp(), select(client, item(views[1], "ChangeRequest", null)), client.Errors, promote);
				Session session = ((MergePreview) client.Main.getActiveView()).getSession();
				Assert.False(session.canCommit());
				ItemsPane crs = select(client, item(views[0], "ChangeRequest", null));
				Answers.Run(new VCMItemPropertiesOp(session), crs, client.Errors, f =>
				{
					Assert.Equal(new object[] { "Child", "Demo" }, new System.Collections.ArrayList(((ComboBox) Answers.Named(f, "Synopsis")).Items).ToArray());
					Answers.Ok(f);
				});
				Assert.True(session.canCommit());
				Answers.Run(new VCMSessionCommitOp(), crs, client.Errors, Answers.Ok);
				Assert.Equal("Child", item(views[0], "ChangeRequest", null).getValue(synopsis));
			}
		}

		/// <summary>An exported session (.vcmx, not a shortcut) of a folder opens again in a
		/// session window with the folder's differences and the actions chosen, resolved or not
		/// as they were.</summary>
		[Fact]
		public void AnExportedSessionOpensAgainInASessionWindow()
		{
			using (ClientSession client = new ClientSession())
			{
				View[] views = parentAndChild(client, "a.txt");
				checkin(views[1], fileIn(views[1]), "two\n");
				Answers.Run(new ViewCompareMergeItemOp(), client.Main.getActiveViewComponent().getFolderTree(), client.Errors, promote);
				ItemsPane files = select(client, fileIn(views[0]));
				Answers.Run(new VCMItemMergeActionOp(MergeAction.NEEDS_REVIEW, ((MergePreview) client.Main.getActiveView()).getSession()), files, client.Errors);
				string path = Path.Combine(client.Root, "promote.vcmx");
				using (Tools.Answer(Tools.File(path)))
					Tools.Run(new VCMSessionSaveAsOp(true), files, client.Errors);
				Answers.Run(new VCMSessionCloseOp(false), files, new ErrorHandlerImpl(client.Main), f => Answers.Choose(f, ErrorHandlerOption.NO));
				Assert.False(client.Main.getActiveView() is MergePreview);

				ProjectOpenShortcutOp open = new ProjectOpenShortcutOp();
				open.setShortcutFile(new java.io.File(path));
				Tools.Run(open, client.Main, client.Errors);
				Session session = ((MergePreview) client.Main.getActiveView()).getSession();
				Assert.Single(session.getDifferences());
				ItemDifference restored = session.getDifferencesForTargetItem(fileIn(views[0]));
				Assert.Equal(MergeAction.NEEDS_REVIEW, restored.getAction());
				Assert.True(restored.isUnresolved());
				Assert.Equal(VCMSessionData.MERGE, DialogUtils.getViewPerspective(client.Main));
			}
		}

		/// <summary>The differences report writes a line for each difference (kind and action)
		/// and, in detail, its differing properties.</summary>
		[Fact]
		public void TheDifferencesReportListsEachDifference()
		{
			using (ClientSession client = new ClientSession())
			{
				View[] views = parentAndChild(client, "a.txt", "b.txt");
				checkin(views[1], fileIn(views[1]), "two\n");
				Answers.Run(new ViewCompareMergeOp(), client.Main, client.Errors, promote);
				string path = Path.Combine(client.Root, "report.txt");
				using (Tools.Answer(Tools.File(path)))
					Tools.Run(new VCMSessionReportOp(true, true), select(client, fileIn(views[0])), client.Errors);
				string[] lines = System.IO.File.ReadAllLines(path);
				Assert.Equal(4, lines.Length);
				Assert.StartsWith("File\ta.txt\tChanged in source\tOverwrite", lines[2]);
				Assert.StartsWith("\tMD5\t", lines[3]);
			}
		}

		/// <summary>Merge Content runs the merge tool set in the personal options on the file
		/// changed on both sides; its result resolves the difference and is what the commit
		/// checks in.</summary>
		[Fact]
		public void MergeContentWithTheMergeToolResolvesAndCommitsItsResult()
		{
			using (ClientSession client = new ClientSession())
			{
				View[] views = parentAndChild(client, "a.txt");
				checkin(views[1], fileIn(views[1]), "two\n");
				checkin(views[0], fileIn(views[0]), "three\n");
				string script = Path.Combine(client.Root, "merge.sh");
				System.IO.File.WriteAllText(script, "cat \"$1\" \"$2\" > \"$3\"\n");
				TormeLinClientOptions options = TormeLinClientOptions.getDefault();
				options.setOption("File Component::Use Alternate Merge", "1");
				options.setOption("File Component::Merge Path", "/bin/sh");
				options.setOption("File Component::Merge Options", script + " $branchtip $usertip $resultfile");
				try
				{
					Answers.Run(new ViewCompareMergeOp(), client.Main, client.Errors, promote);
					ItemsPane files = select(client, fileIn(views[0]));
					Answers.Run(new VCMItemMergeFileContent(), files, new ErrorHandlerImpl(client.Main), f => Answers.Choose(f, ErrorHandlerOption.YES));
					Answers.Run(new VCMSessionCommitOp(), files, client.Errors, Answers.Ok);
				}
				finally
				{
					options.setOption("File Component::Use Alternate Merge", null);
				}
				Assert.Equal(md5("two\nthree\n"), fileIn(views[0]).getMD5());
			}
		}

		/// <summary>The wizard keeps Finish from closing on a view the merge type can't pair
		/// with the current one (here the child itself, for a promote from the child).</summary>
		[Fact]
		public void TheWizardRefusesAViewTheTypeCannotPair()
		{
			using (ClientSession client = new ClientSession())
			{
				parentAndChild(client, "a.txt");
				bool refused = false;
				Answers.Run(new ViewCompareMergeOp(), client.Main, client.Errors, f =>
				{
					promote(f, tree => tree.Nodes[0].Nodes[0]);
					refused = f.Visible;
					f.Close();
				});
				Assert.True(refused);
				Assert.False(client.Main.getActiveView() is MergePreview);
			}
		}

		/// <summary>The list's item of that name, or null.</summary>
		private static Item shown(ItemsPane list, string name)
		{
			IViewMembers items = list.getAllItems();
			for (int i = 0; i < items.size(); i++)
				if (items.getAt(i).getDisplayName() == name)
					return (Item) items.getAt(i);
			return null;
		}

		/// <summary>A file added only in the child shows in the promote session's file list with
		/// its difference, takes a merge action there, and the commit adds it to the parent.</summary>
		[Fact]
		public void AFileOnlyInTheChildShowsInTheSessionAndIsCommitted()
		{
			using (ClientSession client = new ClientSession())
			{
				View[] views = parentAndChild(client, "a.txt");
				File added = (File) type(views[1], "File").createItem(views[1].getRootFolder());
				added.setName("b.txt");
				checkin(views[1], added, "new\n");
				Answers.Run(new ViewCompareMergeOp(), client.Main, client.Errors, promote);
				Session session = ((MergePreview) client.Main.getActiveView()).getSession();
				ItemsPane files = select(client, fileIn(views[0]));
				Item b = shown(files, "b.txt");
				Assert.NotNull(b);
				Assert.Equal("Added in source", session.getDifferencesForMergedItem(b).getDifferenceType().ToString());
				files.setSelectedItems(new ViewMemberList(b));
				Assert.True(new VCMItemMergeActionOp(MergeAction.IGNORE, session).isEnabled(files, client.Errors));

				Answers.Run(new VCMSessionCommitOp(), files, client.Errors, Answers.Ok);
				Assert.Equal(added.getMD5(), ((File) item(views[0], "File", "b.txt")).getMD5());

				// The parent's copy keeps the child's history: a later change in the child is
				// a change in the source only.
				checkin(views[1], added, "newer\n");
				client.Main.showView(views[1]);
				Answers.Run(new ViewCompareMergeOp(), client.Main, client.Errors, promote);
				session = ((MergePreview) client.Main.getActiveView()).getSession();
				Assert.Equal("Changed in source", session.getDifferencesForTargetItem(item(views[0], "File", "b.txt")).getDifferenceType().ToString());
			}
		}

		/// <summary>The session's lists show the merge filter, grouped by merge status: a file
		/// changed in the child shows the changed status, an unchanged one the unchanged status.
		/// The toolbar box shows that filter, and Reset Current Settings keeps it.</summary>
		[Fact]
		public void TheSessionListShowsEachItemsMergeStatus()
		{
			using (ClientSession client = new ClientSession())
			{
				View[] views = parentAndChild(client, "a.txt", "b.txt");
				checkin(views[1], fileIn(views[1]), "two\n");
				Answers.Run(new ViewCompareMergeOp(), client.Main, client.Errors, promote);
				ItemsPane files = select(client, fileIn(views[0]));
				Property status = files.getFilter().getGroupings()[0].getProperty();
				Assert.Equal("VCMMergeStatus", status.getName());
				// The strip's 5th and 3rd icons: changed, unchanged.
				Assert.Equal(4, com.elrevia.tormelin.gui.view.ItemPropertyIcons.getItemIcon(shown(files, "a.txt"), status).getIndex());
				Assert.Equal(2, com.elrevia.tormelin.gui.view.ItemPropertyIcons.getItemIcon(shown(files, "b.txt"), status).getIndex());
				Assert.Same(files.getFilter(), files.getFilterChooser().getSelectedFilter());
				Answers.Run(new ResetSettingsOp(), files, new tests.lists.Answering());
				Assert.Equal("VCMMergeStatus", files.getFilter().getGroupings()[0].getProperty().getName());
			}
		}

		/// <summary>With no merge tool set, Merge Content runs the built-in merge on a file changed
		/// on both sides in different lines; its result, as the user kept it, is what the commit
		/// checks in.</summary>
		[Fact]
		public void MergeContentWithTheBuiltInMergeCommitsItsResult()
		{
			using (ClientSession client = new ClientSession())
			{
				View[] views = parentAndChild(client, "a.txt");
				checkin(views[0], fileIn(views[0]), "1\n2\n3\n");
				checkin(views[1], fileIn(views[1]), "X\n2\n3\n");
				checkin(views[0], fileIn(views[0]), "1\n2\nY\n");
				Answers.Run(new ViewCompareMergeOp(), client.Main, client.Errors, promote);
				ItemsPane files = select(client, fileIn(views[0]));
				// No conflicts told, the result shown, kept.
				Answers.Run(new VCMItemMergeFileContent(), files, new ErrorHandlerImpl(client.Main), Answers.Ok, Answers.Ok, f => Answers.Choose(f, ErrorHandlerOption.YES));
				Answers.Run(new VCMSessionCommitOp(), files, client.Errors, Answers.Ok);
				Assert.Equal(md5("X\n2\nY\n"), fileIn(views[0]).getMD5());
			}
		}
	}
}
