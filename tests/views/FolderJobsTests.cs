/*
 * Runs the Folder menu's jobs with the folder tree as their source and checks folders on the
 * server, in the tree and on disk. Answers.Run takes the job, the source, an error handler and the
 * answers for the dialogs in the order they open; Answers.NewFolder, Child, Choose and Ok make
 * folders, a child view and replies. Where a job also asks a question, an ErrorHandlerImpl on the
 * main window takes the place of the session's error handler, so the question can be answered yes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using tests.client;
using Xunit;
using View = com.tormelin.View;

namespace tests.views
{
	/// <summary>The Folder menu's jobs, run as the folder tree's menu runs them (the tree as
	/// source) with their dialogs answered.</summary>
	[Collection("tormelin-server-home")]
	public class FolderJobsTests
	{
		/// <summary>
		/// Folder names in the order given, so whole lists of subfolders can be compared.
		/// </summary>
		private static string[] names(Folder[] folders)
		{
			return Array.ConvertAll(folders, f => f.getName());
		}

		[Fact]
		public void NewFolderWizardAddsTheFolderToServerAndTree()
		{
			using (ClientSession client = new ClientSession())
			{
				FolderTree tree = client.OpenNewProject().getFolderTree();
				Answers.Run(new FolderNewOp(), tree, client.Errors, f =>
				{
					WizardDialog wizard = (WizardDialog) f;
					// Next is clicked while it is enabled, at most 4 times, typing Sub into any
					// page that has a name box; Finish is then clicked.
					for (int page = 0; wizard.getNextButton().Enabled && page < 4; page++)
					{
						Control name = Answers.Named(f, "m_name");
						if (name != null)
							name.Text = "Sub";
						wizard.getNextButton().PerformClick();
					}
					wizard.getFinishButton().PerformClick();
				});
				Folder root = client.Main.getActiveView().getRootFolder();
				Assert.Equal(new string[] { "Sub" }, names(root.getSubFolders()));
				// With no working folder given, the new folder's path is its name under the root's
				// path.
				Assert.Equal(Path.Combine(root.getPath(), "Sub"), root.getSubFolders()[0].getPath());
				// The tree shows the folder as the first child of its root node.
				Assert.Equal("Sub", tree.Nodes[0].Nodes[0].Text);
			}
		}

		/// <summary>A new folder's working folder beside its parent's, named with the parent's
		/// name as prefix, is kept as that folder, not cut as if it were below the parent.</summary>
		[Fact]
		public void NewFolderKeepsAWorkingFolderBesideTheParents()
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				Folder root = client.Main.getActiveView().getRootFolder();
				// Worked example: a root path of C:\w\P gives C:\w\P2, which starts with the
				// parent's path but lies beside it, not below it.
				string beside = root.getPath() + "2";
				Folder sub = FolderModel.createNewFolder(root, "Sub", "", beside, null);
				// The full path is compared, so a relative path stored for the folder still has to
				// point to the very same folder.
				Assert.Equal(beside, Path.GetFullPath(sub.getPath()));
			}
		}

		[Fact]
		public void CreateWorkingFoldersMakesTheWholeTreeOnDisk()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent window = client.OpenNewProject();
				Folder b = Answers.NewFolder(Answers.NewFolder(client.Main.getActiveView().getRootFolder(), "A"), "B");
				// Making folders on the server leaves the disk untouched until the job runs.
				Assert.False(Directory.Exists(b.getPath()));
				// The refresh puts A and B in the tree, so the job covers them from the tree.
				window.fullRefresh();
				Answers.Run(new FolderWorkingFoldersOp(), window.getFolderTree(), client.Errors);
				Assert.True(Directory.Exists(b.getPath()));
			}
		}

		/// <summary>Launching the file manager needs a desktop; here only the rule of its enablement
		/// is checked: the local folder must exist.</summary>
		[Fact]
		public void OpenLocalFolderNeedsTheWorkingFolder()
		{
			using (ClientSession client = new ClientSession())
			{
				FolderTree tree = client.OpenNewProject().getFolderTree();
				string path = tree.getSelectedFolder().getPath();
				// The root's working folder does not exist at first, so the job is not offered;
				// once the folder is made it is.
				Assert.False(new FolderOpenOp().isEnabled(tree, client.Errors));
				Directory.CreateDirectory(path);
				Assert.True(new FolderOpenOp().isEnabled(tree, client.Errors));
			}
		}

		[Fact]
		public void DeleteLocalRemovesTheWorkingFolderOnly()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent window = client.OpenNewProject();
				Folder root = client.Main.getActiveView().getRootFolder();
				Folder a = Answers.NewFolder(root, "A");
				// A file is put in the folder, so the delete must remove a folder that is not
				// empty.
				System.IO.File.WriteAllText(Path.Combine(Directory.CreateDirectory(a.getPath()).FullName, "f.txt"), "x");
				window.fullRefresh();
				window.getFolderTree().setSelectedFolder(a);
				Answers.Run(new ItemDeleteOp(true), window.getFolderTree(), new ErrorHandlerImpl(client.Main), f => Answers.Choose(f, ErrorHandlerOption.YES));
				Assert.False(Directory.Exists(a.getPath()));
				// A stays on the server; only its folder on disk is gone.
				Assert.Equal(new string[] { "A" }, names(root.getSubFolders()));
			}
		}

		[Fact]
		public void NotInViewFoldersAreShownAndAddedWithTheirParents()
		{
			using (ClientSession client = new ClientSession())
			{
				FolderTree tree = client.OpenNewProject().getFolderTree();
				Folder root = client.Main.getActiveView().getRootFolder();
				// L and M exist on disk only, M inside L.
				Directory.CreateDirectory(Path.Combine(root.getPath(), "L", "M"));
				Answers.Run(new ShowNIVFoldersOp(), tree, client.Errors);
				Assert.True(tree.getShowNIVFolders());
				TreeNode m = tree.Nodes[0].Nodes[0].Nodes[0];
				Assert.Equal("M", m.Text);
				// The node for M holds a new folder, one not yet stored in the view.
				Assert.True(((Folder) m.Tag).isNew());
				tree.SelectedNode = m;
				Answers.Run(new AddNIVFoldersOp(), tree, client.Errors);
				// A new logon reads the project back, so L and M are seen as the server now keeps
				// them, M still inside L.
				View view = SDKTypedResourceUtils.getRefreshedDefaultView(ServerConnectionsModel.getDefault().logOn(client.Context).findProject("Demo"));
				Folder l = view.getRootFolder().getSubFolders()[0];
				Assert.Equal("L", l.getName());
				Assert.Equal(new string[] { "M" }, names(l.getSubFolders()));
			}
		}

		[Fact]
		public void FolderLabelsAttachANewLabelAndDetachAnother()
		{
			using (ClientSession client = new ClientSession())
			{
				ViewComponent window = client.OpenNewProject();
				View view = client.Main.getActiveView();
				Folder a = Answers.NewFolder(view.getRootFolder(), "A");
				view.createViewLabel("VL", "", null, false, false);
				window.fullRefresh();
				window.getFolderTree().setSelectedFolder(a);
				// Three answers: the labels dialog, the name dialog its New button opens, and OK
				// for the one more dialog that follows.
				Answers.Run(new FolderLabelsOp(), window.getFolderTree(), client.Errors, f =>
				{
					ItemLabelTree labels = (ItemLabelTree) Answers.Named(f, "m_tree");
					labels.SelectedNode = labels.Nodes[0];
					Answers.Click(f, "m_newLabel");
					foreach (TreeNode node in labels.Nodes[0].Nodes)
						if (((com.tormelin.Label) node.Tag).getName() == "VL")
							labels.SelectedNode = node;
					// VL, the label made for the view, is detached, and the labels dialog is left
					// with Cancel.
					Answers.Click(f, "m_detachLabel");
					((OkCancelDialog) f).cancelBtn.PerformClick();
				},
				f => { Answers.Named(f, "m_nameTxt").Text = "New"; Answers.Ok(f); },
				Answers.Ok);
				// A keeps one label, the new one, and not VL.
				com.tormelin.Label label = Assert.Single(a.getAttachedLabels());
				Assert.Equal("New", label.getName());
			}
		}

		/// <summary>Branch on change is offered in a child view; the whole tree or only the folder
		/// gets it.</summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void BehaviorSetsBranchOnChangeOnTheFolderOrItsTree(bool wholeTree)
		{
			using (ClientSession client = new ClientSession())
			{
				client.OpenNewProject();
				Answers.NewFolder(Answers.NewFolder(client.Main.getActiveView().getRootFolder(), "A"), "B");
				// The child view is made active, since the test reads Branch on change in a child
				// view.
				View child = Answers.Child(client);
				client.Main.setActiveView(child);
				Folder a = child.getRootFolder().getSubFolders()[0];
				FolderTree tree = client.Main.getActiveViewComponent().getFolderTree();
				tree.setSelectedFolder(a);
				Action<Form> yes = f => Answers.Choose(f, ErrorHandlerOption.YES);
				Answers.Run(new FolderBehaviorOp(), tree, new ErrorHandlerImpl(client.Main), f =>
				{
					((CheckBox) Answers.Named(f, "m_branchItem")).Checked = true;
					((CheckBox) Answers.Named(f, "m_folderTree")).Checked = wholeTree;
					Answers.Ok(f);
				}, yes, yes);
				Assert.True(a.getBehavior().isBranchOnChange());
				// The subfolder B gets branch on change only when the whole tree was chosen.
				Assert.Equal(wholeTree, a.getSubFolders()[0].getBehavior().isBranchOnChange());
			}
		}
	}
}
