using System;
using System.IO;
using com.tormelin;
using Xunit;
using File = com.tormelin.File;

namespace tests.sdk
{
	/// <summary>The in-process server behind the SDK stand-in: logging on, making a folder and a
	/// file, checking it in and out, its history, and the working-file status rules.</summary>
	[Collection("tormelin-server-home")]
	public class ServerRoundTripTests : IDisposable
	{
		private readonly string m_root;
		private readonly string m_work;

		public ServerRoundTripTests()
		{
			m_root = Path.Combine(Path.GetTempPath(), "sdk-tests-" + Guid.NewGuid().ToString("N"));
			m_work = Path.Combine(m_root, "work");
			Environment.SetEnvironmentVariable("TORMELIN_SERVER_HOME", Path.Combine(m_root, "server"));
			Environment.SetEnvironmentVariable("TORMELIN_CLIENT_HOME", Path.Combine(m_root, "client"));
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

		private static Server logOn(string user, string password)
		{
			ServerInfo info = new ServerInfo();
			info.setDescription("local");
			info.setHost("localhost");
			info.setPort(49201);
			Server server = new Server(info);
			server.connect();
			server.logOn(user, password);
			return server;
		}

		/// <summary>A project "P" whose root working folder is m_work, with a folder "src" and
		/// a file "a.txt" added there from a working file holding <paramref name="text"/>.</summary>
		private File addFile(Server server, string text)
		{
			Folder root = new Folder(server);
			root.setName("P");
			root.setDefaultPathFragment(m_work);
			Project project = new Project(server, "P", m_work, root);
			project.update();
			View view = project.getDefaultView();
			Folder src = new Folder(view.getRootFolder(), "src", "src");
			src.update();
			File file = (File) server.getTypes().FILE.createItem(src);
			file.setName("a.txt");
			Directory.CreateDirectory(src.getPath());
			System.IO.File.WriteAllText(file.getFullName(), text);
			checkin(file, "first");
			return file;
		}

		private static void checkin(File file, string reason)
		{
			CheckinManager manager = file.getView().createCheckinManager();
			CheckinOptions options = new CheckinOptions(file.getView());
			options.setCheckinReason(reason);
			manager.setOptions(options);
			manager.checkin(new File[] { file });
			manager.commit();
		}

		private static string contentOf(File revision, string path)
		{
			CheckoutOptions options = new CheckoutOptions(revision.getView());
			options.setForceCheckout(true);
			CheckoutManager manager = revision.getView().createCheckoutManager(options);
			manager.checkoutTo(revision, new java.io.File(path));
			return System.IO.File.ReadAllText(path);
		}

		[Fact]
		public void FileGoesInAndOutAndKeepsItsHistoryAcrossAServerStart()
		{
			Server server = logOn("Administrator", "Administrator");
			File file = addFile(server, "one");
			Assert.Equal(File.Status.CURRENT, file.getStatus());

			System.IO.File.WriteAllText(file.getFullName(), "two");
			Assert.Equal(File.Status.MODIFIED, file.getStatus());
			checkin(file, "second");
			Assert.Equal(2, file.getRevisionNumber());

			System.IO.File.Delete(file.getFullName());
			Assert.Equal(File.Status.MISSING, file.getStatus());
			file.getView().createCheckoutManager().checkout(file);
			Assert.Equal("two", System.IO.File.ReadAllText(file.getFullName()));
			Assert.Equal(File.Status.CURRENT, file.getStatus());
			server.disconnect();

			Server again = logOn("Administrator", "Administrator");
			Folder src = again.findProject("P").getDefaultView().getRootFolder().getSubFolders()[0];
			File stored = (File) src.getItems(again.getTypes().FILE).getAt(0);
			Assert.Equal("a.txt", stored.getName());
			Assert.Equal(File.Status.CURRENT, stored.getStatus());
			ViewMemberCollection history = stored.getHistory();
			Assert.Equal(2, history.size());
			File first = (File) history.getAt(1);
			Assert.Equal("first", first.getComment());
			Assert.Equal("one", contentOf(first, Path.Combine(m_root, "first.txt")));
			Assert.Equal("second", ((File) history.getAt(0)).getComment());
			again.disconnect();
		}

		[Fact]
		public void WrongPasswordIsRefusedAsTheClientExpects()
		{
			com.tormelin.exceptions.ServerException refused = Assert.ThrowsAny<com.tormelin.exceptions.ServerException>(() => logOn("Administrator", "wrong"));
			Assert.Equal("CStServerException", refused.getClassName());
			Assert.NotEqual(1010, refused.getErrorCode());
		}

		/// <summary>A newer revision checked in from elsewhere leaves the working file out of date,
		/// or to be merged when it was edited too; a working file nobody recorded is unknown.</summary>
		[Theory]
		[InlineData(true, false, 3)]
		[InlineData(true, true, 1)]
		public void StatusFollowsTheWorkingFileAndTheViewsRevision(bool newerRevision, bool localEdit, int expectedStatus)
		{
			Server server = logOn("Administrator", "Administrator");
			File file = addFile(server, "base");
			if (newerRevision)
			{
				string elsewhere = Path.Combine(m_root, "elsewhere.txt");
				System.IO.File.WriteAllText(elsewhere, "theirs");
				CheckinManager manager = file.getView().createCheckinManager();
				manager.checkinFrom(file, new java.io.File(elsewhere));
				manager.commit();
			}
			if (localEdit)
				System.IO.File.WriteAllText(file.getFullName(), "mine");
			Assert.Equal(expectedStatus, file.getStatus().getID());
			server.disconnect();
		}

		[Fact]
		public void UnrecordedWorkingFileThatDiffersIsUnknown()
		{
			Server server = logOn("Administrator", "Administrator");
			File file = addFile(server, "base");
			file.deleteSyncInfo(new java.io.File(file.getFullName()));
			System.IO.File.WriteAllText(file.getFullName(), "other");
			Assert.Equal(File.Status.UNKNOWN, file.getStatus());
			server.disconnect();
		}
	}
}
