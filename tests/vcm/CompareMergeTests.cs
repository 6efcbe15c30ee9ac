using System;
using System.IO;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using com.tormelin.viewcomparemerge;
using tests.client;
using tests.views;
using Xunit;
using View = com.tormelin.View;
using File = com.tormelin.File;

namespace tests.vcm
{
	/// <summary>View compare/merge: the wizard, the session window and its Session and Difference
	/// menus, run as the menus run them, their dialogs answered.</summary>
	[Collection("tormelin-server-home")]
	public class CompareMergeTests
	{
		private static void run(Operation op, object source, ErrorHandler handler, params Action<Form>[] answers)
		{
			using (Answers dialogs = new Answers(answers))
			{
				op.performAction(source, handler, new DefaultOperationLoggingContext());
				Assert.Null(dialogs.Failure);
				Assert.Equal(0, dialogs.Unexpected);
			}
		}

		/// <summary>The project's view with a file a.txt ("one"), and a branching child view of it
		/// showing the client's window.</summary>
		private static View[] parentAndChild(ClientSession client)
		{
			client.OpenNewProject();
			View parent = client.Main.getActiveView();
			File file = (File) parent.getServer().getTypes().FILE.createItem(parent.getRootFolder());
			file.setName("a.txt");
			checkin(parent, file, "one\n");
			View child = parent.createChildViewShareTheseItems("Child", "", parent.getRootFolder(), Path.Combine(client.Root, "child"), ViewConfiguration.createTip(), false, new TypeCollection(new com.tormelin.Type[] { parent.getServer().getTypes().FILE }));
			child.update();
			client.Main.showView(child);
			return new View[] { parent, child };
		}

		private static File fileIn(View view)
		{
			return (File) view.getRootFolder().getItems((Item.Type) view.getServer().getTypes().FILE).get(0);
		}

		private static void checkin(View view, File file, string text)
		{
			string path = Path.GetTempFileName();
			System.IO.File.WriteAllText(path, text);
			CheckinManager manager = view.createCheckinManager();
			manager.checkinFrom(file, new java.io.File(path));
			manager.commit();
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
				View[] views = parentAndChild(client);
				checkin(views[1], fileIn(views[1]), "two\n");
				run(new ViewCompareMergeOp(), client.Main, client.Errors, f =>
				{
					((RadioButton) Answers.Named(f, "Promote")).Checked = true;
					Answers.Click(f, "m_next");
					ViewTree tree = ClientSession.Find<ViewTree>(f);
					tree.SelectedNode = tree.Nodes[0];
					Answers.Click(f, "m_finish");
				});
				MergePreview preview = (MergePreview) client.Main.getActiveView();
				Assert.Equal(views[0].getID(), preview.getSession().getTargetView().getID());
				Assert.Equal(VCMSessionData.MERGE, DialogUtils.getViewPerspective(list(client)));
				Assert.True(DefaultMenus.getMenuIndex(DefaultMenus.DIFFERENCE) >= 0);

				run(new VCMSessionCommitOp(), list(client), client.Errors, Answers.Ok);
				Assert.True(preview.getSession().isCommitted());
				Assert.Equal(fileIn(views[1]).getMD5(), fileIn(views[0]).getMD5());
				Assert.Equal(2, fileIn(views[0]).getRevisionNumber());
			}
		}
	}
}
