/*
 * Drives the client's own model classes against an in-process server, giving each test instance a
 * fresh temp root whose server and client home variables point inside it. Every log-on goes
 * through ServerConnectionsModel with an error handler that turns any client error or message into
 * an exception. addFile builds the common start (project, folder, added file), which the tests
 * then change on disk or on the server before reading back status, revision and history. Dispose
 * removes the connection and deletes the folder.
 */
using System;
using System.IO;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using Xunit;
using File = com.tormelin.File;

namespace tests.sdk
{
	/// <summary>The in-process server behind the SDK stand-in, driven through the client's own
	/// classes: logging on (ServerConnectionsModel), making a project and a folder (ProjectModel,
	/// FolderModel), adding, checking in and out a file and its history (FileUtils), and the
	/// working-file status rules.</summary>
	[Collection("tormelin-server-home")]
	public class ServerRoundTripTests : IDisposable
	{
		/// <summary>
		/// Unique per instance (a new GUID), so tests never see each other's server data or working
		/// files.
		/// </summary>
		private readonly string m_root;
		private readonly string m_work;
		/// <summary>
		/// The one connection description every logOn in a test uses; its description is m_root, so
		/// it differs for each test.
		/// </summary>
		private readonly ServerInfo m_info = new ServerInfo();
		private readonly Errors m_errors = new Errors();

		/// <summary>Fails the test on any error the client reports.</summary>
		private sealed class Errors : ErrorHandler
		{
			/// <summary>
			/// Throws instead of choosing an option, so an error the client reports fails the test
			/// from inside the client call.
			/// </summary>
			public ErrorHandlerOption handleError(string title, string message, java.lang.Throwable error, object source, ErrorHandlerOption[] options, int defaultIndex, int closeIndex, int type)
			{
				throw new Exception("client error: " + message + " " + error);
			}

			/// <summary>
			/// Messages are treated like errors: a test that makes the client ask anything fails.
			/// </summary>
			public ErrorHandlerOption handleMessage(string title, object message, ErrorHandlerOption[] options, int defaultIndex, int closeIndex, int type)
			{
				throw new Exception("client message: " + message);
			}

			/// <summary>
			/// The remaining members are no-ops, and the handler reports no accumulated errors.
			/// </summary>
			public int getAccumulatedErrorCount() { return 0; }
			public void addOption(string message, bool[] result) { }
			public void markFramesDisconnected(Server server, bool refresh) { }
			public bool checkServerNeedsRefresh(java.lang.Throwable error) { return false; }
		}

		/// <summary>
		/// Sets the home variables before any log-on. They are process-wide, which is why the class
		/// sits in a shared xUnit collection that never runs these tests in parallel.
		/// </summary>
		public ServerRoundTripTests()
		{
			m_root = Path.Combine(Path.GetTempPath(), "sdk-tests-" + Guid.NewGuid().ToString("N"));
			m_work = Path.Combine(m_root, "work");
			Environment.SetEnvironmentVariable("TORMELIN_SERVER_HOME", Path.Combine(m_root, "server"));
			Environment.SetEnvironmentVariable("TORMELIN_CLIENT_HOME", Path.Combine(m_root, "client"));
			m_info.setDescription(m_root);
			m_info.setHost("localhost");
			m_info.setPort(49201);
			ServerConnectionsModel.getDefault().setApplication(new com.elrevia.tormelin.gui.view.GUIApplication("tests"));
		}

		public void Dispose()
		{
			// The default model outlives this instance, so the connection is dropped before its
			// folders are deleted.
			ServerConnectionsModel.getDefault().remove(m_info);
			// A folder still in use is left behind rather than failing an otherwise passing test.
			try
			{
				Directory.Delete(m_root, true);
			}
			catch (IOException)
			{
			}
		}

		/// <summary>
		/// Returns null when the server refuses the credentials; WrongPasswordIsRefused relies on
		/// this.
		/// </summary>
		private Server logOn(string user, string password)
		{
			LogOnContext context = new LogOnContext();
			context.setServerInfo(m_info);
			context.setUserName(user);
			context.setPassword(password);
			context.setAuthenticator(new TormeLinAuthenticator(null));
			context.setPasswordChooser(new TormeLinPasswordChooser(null));
			context.setErrorHandler(m_errors);
			return ServerConnectionsModel.getDefault().logOn(context);
		}

		private static CheckinContext checkinContext()
		{
			// Check-in settings that keep the lock as it was.
			return new FileCheckinOp.DefaultCheckinContext(null, ViewMember.LockType.UNCHANGED.getID(), null, false);
		}

		/// <summary>A project "P" working in m_work with a folder "src" holding "a.txt", added
		/// from a working file holding <paramref name="text"/>.</summary>
		private File addFile(Server server, string text)
		{
			Project project = ProjectModel.createNewProject(server, "P", "", m_work, null);
			Folder src = FolderModel.createNewFolder(project.getDefaultView().getRootFolder(), "src", "", "", null);
			File file = (File) server.getTypes().FILE.createItem(src);
			file.setName("a.txt");
			Directory.CreateDirectory(src.getPath());
			System.IO.File.WriteAllText(file.getFullName(), text);
			// The working file is written before the add, and the add must report success.
			Assert.True(FileUtils.add(new AddContextAdapter(checkinContext()), file, null, null));
			return file;
		}

		/// <summary>
		/// Traces revision 1 ("one") to revision 2 ("two"), with the status going CURRENT,
		/// MODIFIED, MISSING and back to CURRENT.
		/// </summary>
		[Fact]
		public void FileGoesInAndOutAndKeepsItsHistoryAcrossAServerStart()
		{
			Server server = logOn("Administrator", "Administrator");
			File file = addFile(server, "one");
			Assert.Equal(File.Status.CURRENT, file.getStatus());

			System.IO.File.WriteAllText(file.getFullName(), "two");
			Assert.Equal(File.Status.MODIFIED, file.getStatus());
			Assert.True(FileUtils.checkin(checkinContext(), file, null, null));
			Assert.Equal(2, file.getRevisionNumber());

			System.IO.File.Delete(file.getFullName());
			Assert.Equal(File.Status.MISSING, file.getStatus());
			CheckoutContext checkout = FileUtils.createDefaultCheckoutContext(file.getView().getProject());
			Assert.True(FileUtils.checkout(checkout, file, null, m_errors));
			Assert.Equal("two", System.IO.File.ReadAllText(file.getFullName()));
			Assert.Equal(File.Status.CURRENT, file.getStatus());
			// Dropping the connection makes the next logOn start fresh, so what follows is read
			// from what the server stored.
			ServerConnectionsModel.getDefault().remove(m_info);

			Server again = logOn("Administrator", "Administrator");
			Folder src = again.findProject("P").getDefaultView().getRootFolder().getSubFolders()[0];
			File stored = (File) src.getItems(again.getTypes().FILE).getAt(0);
			Assert.Equal("a.txt", stored.getName());
			Assert.Equal(File.Status.CURRENT, stored.getStatus());
			ViewMemberCollection history = stored.getHistory();
			Assert.Equal(2, history.size());
			// History index 1 holds revision 1, so the two entries come newest first.
			File first = (File) history.getAt(1);
			Assert.Equal(1, first.getRevisionNumber());
			// Checking out the older revision with the extra flag set puts its text back into the
			// working file.
			Assert.True(FileUtils.checkout(checkout, first, null, m_errors, true));
			Assert.Equal("one", System.IO.File.ReadAllText(stored.getFullName()));
		}

		[Fact]
		public void WrongPasswordIsRefused()
		{
			Assert.Null(logOn("Administrator", "wrong"));
			// A refusal does not stop a correct log-on on the same connection description.
			Assert.NotNull(logOn("Administrator", "Administrator"));
		}

		/// <summary>The automatic refresh's question: an item another connection adds or changes
		/// asks for a refresh of the folder's list until the list is read again.</summary>
		[Fact]
		public void ChangesFromAnotherConnectionAskForARefreshUntilRead()
		{
			Server mine = logOn("Administrator", "Administrator");
			Folder root = ProjectModel.createNewProject(mine, "P", "", m_work, null).getDefaultView().getRootFolder();
			Item.Type type = mine.getTypes().CHANGE_REQUEST;
			// Reads the list once, so each later refresh flag comes only from the other
			// connection's work.
			root.refreshItems(type, null, -1);
			// A second Server on the same description acts as another user's connection.
			Server other = new Server(m_info);
			other.logOn("Administrator", "Administrator");
			ChangeRequest cr = (ChangeRequest) other.getTypes().CHANGE_REQUEST.createItem(other.findProject("P").getDefaultView().getRootFolder());
			cr.update();
			Assert.True(root.isRefreshItemsRequired(type, null, -1));
			root.refreshItems(type, null, -1);
			Assert.False(root.isRefreshItemsRequired(type, null, -1));
			cr.setValue(cr.getType().getProperties().find("Synopsis"), "changed");
			cr.update();
			Assert.True(root.isRefreshItemsRequired(type, null, -1));
			// The second connection is closed here; Dispose removes only the first.
			other.disconnect();
		}

		/// <summary>A newer revision checked in from elsewhere leaves the working file out of date,
		/// or to be merged when it was edited too; a differing working file nobody recorded is
		/// unknown.</summary>
		[Theory]
		[InlineData(true, false, false, 3)]
		[InlineData(true, true, false, 1)]
		[InlineData(false, true, true, 6)]
		public void StatusFollowsTheWorkingFileAndTheViewsRevision(bool newerRevision, bool localEdit, bool unrecorded, int expectedStatus)
		{
			Server server = logOn("Administrator", "Administrator");
			File file = addFile(server, "base");
			// Checks in "theirs" from a file outside the working folder, so the view's revision
			// moves while the working file still holds "base".
			if (newerRevision)
			{
				string elsewhere = Path.Combine(m_root, "elsewhere.txt");
				System.IO.File.WriteAllText(elsewhere, "theirs");
				CheckinManager manager = file.getView().createCheckinManager();
				manager.checkinFrom(file, new java.io.File(elsewhere));
				manager.commit();
			}
			// The sync record is deleted before any edit, so the differing file has no record of
			// where it came from.
			if (unrecorded)
				file.deleteSyncInfo(new java.io.File(file.getFullName()));
			if (localEdit)
				System.IO.File.WriteAllText(file.getFullName(), "mine");
			Assert.Equal(expectedStatus, file.getStatus().getID());
		}
	}
}
