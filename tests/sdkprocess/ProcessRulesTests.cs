using System;
using System.IO;
using com.tormelin;
using com.elrevia.tormelin.gui.model;
using com.tormelin.diff;
using Xunit;

namespace tests.sdkprocess
{
	/// <summary>Rules of the SDK stand-in's process half the client's jobs rest on: queries
	/// select items by their property values (item lists, select by query, check-out all), child
	/// items sit under their parents, a queued share becomes a change of the committed package,
	/// and the three-way merge of a checkout into a modified working file.</summary>
	[Collection("tormelin-server-home")]
	public class ProcessRulesTests : IDisposable
	{
		private readonly string m_root;

		public ProcessRulesTests()
		{
			m_root = Path.Combine(Path.GetTempPath(), "sdkp-tests-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_root);
			Environment.SetEnvironmentVariable("TORMELIN_SERVER_HOME", Path.Combine(m_root, "server"));
		}

		public void Dispose()
		{
			try
			{
				Directory.Delete(m_root, true);
			}
			catch (IOException)
			{
			}
		}

		private static ChangeRequest newCR(Server server, Folder folder, string synopsis, ChangeRequest.Status status)
		{
			ChangeRequest cr = (ChangeRequest) server.getTypes().CHANGE_REQUEST.createItem(folder);
			cr.setValue(cr.getType().getProperties().find("Synopsis"), synopsis);
			cr.setStatus(status);
			cr.update();
			return cr;
		}

		/// <summary>A stored query of open change requests whose synopsis mentions "crash" (case
		/// ignored), or any that are in progress, selects exactly the matching ones.</summary>
		[Fact]
		public void StoredQuerySelectsItemsByTheirValues()
		{
			Server server = logOn();
			Project project = new Project(server, "P", Path.Combine(m_root, "work"), null);
			project.update();
			Folder root = project.getDefaultView().getRootFolder();
			ChangeRequest.Type type = server.getTypes().CHANGE_REQUEST;
			Property status = type.getProperties().find("Status");
			Property synopsis = type.getProperties().find("Synopsis");

			ChangeRequest openCrash = newCR(server, root, "Crash on start", ChangeRequest.Status.OPEN);
			ChangeRequest openOther = newCR(server, root, "Wrong colour", ChangeRequest.Status.OPEN);
			ChangeRequest fixedCrash = newCR(server, root, "crash on exit", ChangeRequest.Status.FIXED);
			ChangeRequest working = newCR(server, root, "Slow", ChangeRequest.Status.IN_PROGRESS);

			QueryNode openAndCrash = new QueryNode(QueryNode.Operator.AND);
			openAndCrash.setQueryParts(new QueryPart[] {
				new QueryPart(status, QueryPart.Relation.EQUAL_TO, new java.lang.Integer(ChangeRequest.Status.OPEN.getID())),
				new QueryPart(synopsis, QueryPart.Relation.STRING_CONTAINS_TEXT, "CRASH", true) });
			QueryNode either = new QueryNode(QueryNode.Operator.OR);
			either.setQueryParts(new QueryPart[] { new QueryPart(status, QueryPart.Relation.EQUAL_TO, new java.lang.Integer(ChangeRequest.Status.IN_PROGRESS.getID())) });
			either.setQueryNodes(new QueryNode[] { openAndCrash });
			new Query(type, true, "open crashes or working", either).update();

			Query stored = type.getQueries()[0];
			Assert.True(stored.evaluate(null, openCrash));
			Assert.False(stored.evaluate(null, openOther));
			Assert.False(stored.evaluate(null, fixedCrash));
			Assert.True(stored.evaluate(null, working));
		}

		private static Server logOn()
		{
			ServerInfo info = new ServerInfo();
			info.setHost("localhost");
			info.setPort(49201);
			Server server = new Server(info);
			server.logOn("Administrator", "Administrator");
			return server;
		}

		/// <summary>A child made the way the client makes one (New Child Requirement, New Sub-task,
		/// Respond) is found under its parent by the client's tree helpers and by the item.</summary>
		[Theory]
		[InlineData("Requirement", "Name")]
		[InlineData("Task", "StTaskName")]
		[InlineData("Topic", "Title")]
		public void ChildItemsSitUnderTheirParent(string typeName, string nameProperty)
		{
			Server server = logOn();
			Project project = new Project(server, "P", Path.Combine(m_root, "work"), null);
			project.update();
			Folder root = project.getDefaultView().getRootFolder();
			com.tormelin.Type type = server.getTypes().find(typeName);
			Item parent = SDKTypeUtils.createNewItem(root, type);
			parent.setValue(type.getProperties().find(nameProperty), "parent");
			parent.update();
			Item child = SDKTypeUtils.createNewChildItem(parent);
			child.setValue(type.getProperties().find(nameProperty), "child");
			child.update();

			IViewMembers children = SDKTreeItemUtils.getChildrenOnlyTree(parent);
			Assert.Equal(1, children.size());
			Assert.Equal(child.getID(), children.getAt(0).getID());
			Assert.Equal(child.getID(), ((TreeItem) parent).getChildren()[0].getID());
		}

		/// <summary>A share queued on a check-in manager becomes the change of the package its
		/// commit makes, whose target is the new share (what drag and drop reads back).</summary>
		[Fact]
		public void QueuedShareIsTheChangeOfTheCommittedPackage()
		{
			Server server = logOn();
			Project project = new Project(server, "P", Path.Combine(m_root, "work"), null);
			project.update();
			View view = project.getDefaultView();
			Folder target = new Folder(view.getRootFolder(), "docs", "docs");
			target.update();
			ChangeRequest cr = newCR(server, view.getRootFolder(), "shared", ChangeRequest.Status.OPEN);

			CheckinManager manager = view.createCheckinManager();
			manager.shareTo(cr, target);
			Assert.Equal(1, manager.size());
			manager.commit();

			Item share = ((Change) manager.getChangePackage().getChanges().get(0)).getTargetItem();
			Assert.Equal(target.getID(), share.getParentFolder().getID());
			Assert.Equal(cr.getObjectID(), share.getObjectID());
			Assert.NotEqual(cr.getID(), share.getID());
		}

		/// <summary>Changes made on one side only are taken; the same block changed differently on
		/// both sides is written between conflict markers and reported as a conflict.</summary>
		[Theory]
		[InlineData("a\nB\nc\nd\n", "a\nb\nc\nD\n", false, "a\nB\nc\nD\n")]
		[InlineData("a\nMINE\nc\n", "a\nTHEIRS\nc\n", true, "a\n<<<<<<< mine.txt\nMINE\n=======\nTHEIRS\n>>>>>>> theirs.txt\nc\n")]
		public void ThreeWayMergeTakesOneSidedChangesAndMarksConflicts(string mine, string theirs, bool conflict, string merged)
		{
			string ancestor = "a\nb\nc\nd\n";
			if (conflict)
				ancestor = "a\nb\nc\n";
			TormeLinMerge.FileDetails[] files = new TormeLinMerge.FileDetails[4];
			string[] names = { "mine.txt", "base.txt", "theirs.txt", "result.txt" };
			string[] texts = { mine, ancestor, theirs, "" };
			for (int i = 0; i < 4; i++)
			{
				string path = Path.Combine(m_root, names[i]);
				System.IO.File.WriteAllText(path, texts[i]);
				files[i] = new TormeLinMerge.FileDetails(new java.io.File(path), com.tormelin.util.Encoding.forName("UTF-8"));
			}
			TormeLinMerge merge = new TormeLinMerge();
			merge.setEOL(com.tormelin.File.EOLFormat.FIXED_LF);

			Assert.Equal(conflict, merge.merge(files[0], files[1], files[2], files[3]));
			Assert.Equal(merged, System.IO.File.ReadAllText(Path.Combine(m_root, "result.txt")));
		}
	}
}
