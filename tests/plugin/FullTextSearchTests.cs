using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using com.elrevia.gantry;
using com.elrevia.gantry.gui.model;
using com.tormelin;
using Xunit;
using File = com.tormelin.File;

namespace tests.plugin
{
	/// <summary>The search plug-in's searcher and result model against the full-text search
	/// stand-in (stubs/fulltext, started on a free port of 127.0.0.1) over a repository holding two
	/// files, one of them with the word "fox".</summary>
	[Collection("tormelin-server-home")]
	public class FullTextSearchTests : IDisposable
	{
		private readonly string m_root;
		private readonly Process m_service;
		private readonly FullTextSearcher m_searcher;

		public FullTextSearchTests()
		{
			m_root = Path.Combine(Path.GetTempPath(), "plugin-tests-" + Guid.NewGuid().ToString("N"));
			string home = Path.Combine(m_root, "server");
			Environment.SetEnvironmentVariable("TORMELIN_SERVER_HOME", home);
			Environment.SetEnvironmentVariable("TORMELIN_CLIENT_HOME", Path.Combine(m_root, "client"));
			addFiles("the quick brown fox", "nothing to see here");

			int port;
			m_service = StartService(home, out port);
			try
			{
				Assert.StartsWith("Listening", m_service.StandardOutput.ReadLine() ?? "exited");
				m_searcher = new FullTextSearcher();
				m_searcher.setURL("127.0.0.1:" + port);
				Assert.True(m_searcher.validateCredentials("Administrator", "Administrator"));
			}
			catch (Exception)
			{
				// xunit does not dispose a class whose constructor failed.
				Dispose();
				throw;
			}
		}

		public void Dispose()
		{
			m_service.Kill();
			m_service.WaitForExit();
			try
			{
				Directory.Delete(m_root, true);
			}
			catch (IOException)
			{
			}
		}

		/// <summary>Starts the full-text service stand-in for the server home on a free port of
		/// 127.0.0.1; its first output line tells that it listens.</summary>
		internal static Process StartService(string home, out int port)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint) probe.LocalEndpoint).Port;
			probe.Stop();
			ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + standIn() + "\" -port " + port);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			start.EnvironmentVariables["TORMELIN_SERVER_HOME"] = home;
			Process service = Process.Start(start);
			service.BeginErrorReadLine();
			return service;
		}

		private static string standIn([CallerFilePath] string source = null)
		{
			return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", "stubs", "fulltext", "bin", "Debug", "net48", "fulltext-search.exe"));
		}

		/// <summary>A project whose root folder holds a.txt and b.txt with these contents.</summary>
		private void addFiles(string a, string b)
		{
			ServerInfo info = new ServerInfo();
			info.setHost("localhost");
			info.setPort(49201);
			Server server = new Server(info);
			server.logOn("Administrator", "Administrator");
			string work = Path.Combine(m_root, "work");
			Directory.CreateDirectory(work);
			Folder root = new Folder(server);
			root.setName("P");
			Project project = new Project(server, "P", work, root);
			project.update();
			View view = project.getDefaultView();
			string[][] files = { new[] { "a.txt", a }, new[] { "b.txt", b } };
			foreach (string[] f in files)
			{
				string path = Path.Combine(work, f[0]);
				System.IO.File.WriteAllText(path, f[1]);
				File file = (File) server.getTypes().FILE.createItem(view.getRootFolder());
				file.setName(f[0]);
				view.createCheckinManager().checkinFrom(file, new java.io.File(path));
			}
			server.disconnect();
		}

		private static GantrySearchContext query(string text)
		{
			GantrySearchContext context = new GantrySearchContext();
			context.setSearchString(text);
			return context;
		}

		[Fact]
		public void searchListsTheItemHoldingTheWordOnly()
		{
			SearchResults results = m_searcher.search(query("fox"), 0);

			Assert.Equal(new[] { "a.txt" }, results.getResults().Select(r => r.getDisplayName()));
			Assert.Equal(1, results.getTotalHits());
		}

		private sealed class Populated : SearchListener
		{
			public readonly AutoResetEvent done = new AutoResetEvent(false);

			public void searchFired()
			{
			}

			public void populate()
			{
				done.Set();
			}
		}

		/// <summary>A next page the service refuses still ends the paging for the listeners, and
		/// the model stays on the page it was on, free to page forward again.</summary>
		[Fact]
		public void refusedNextPageEndsThePagingOnThePageItWasOn()
		{
			GantryResultModel model = new GantryResultModel();
			Populated listener = new Populated();
			model.addSearchListener(listener);
			GantrySearchContext context = query("fox nothing");
			context.setPageSize(1);
			model.search(m_searcher, context);
			Assert.True(listener.done.WaitOne(30000));
			Assert.Equal(1, model.getShowingEndVal());

			context.setSearchString("(fox");
			model.searchForward();

			Assert.True(listener.done.WaitOne(30000));
			Assert.Equal(1, model.getShowingEndVal());
			Assert.True(model.canSearchForward());
		}

		/// <summary>A query the service refuses (a SOAP fault) still ends the search for the
		/// listeners, and the model drops the last page instead of keeping it.</summary>
		[Fact]
		public void refusedQueryEndsTheSearchWithNoPage()
		{
			GantryResultModel model = new GantryResultModel();
			Populated listener = new Populated();
			model.addSearchListener(listener);
			model.search(m_searcher, query("fox"));
			Assert.True(listener.done.WaitOne(30000));
			Assert.Equal(1, model.getRowCount());

			model.search(m_searcher, query("(fox"));

			Assert.True(listener.done.WaitOne(30000));
			Assert.Equal(0, model.getRowCount());
			Assert.Equal("", model.getSearchString());
			Assert.False(model.canSearchForward());
		}
	}
}
