// Stands in for the full-text search server the search plug-in (003) talks to. A console program:
//   mono fulltext-search.exe -port <port> [-server <host>:<port>]
// serves the search web service on http://127.0.0.1:<port>/ (point the plug-in's option "Server
// Name" at 127.0.0.1:<port>) over the repository of the SDK stand-in (TORMELIN_SERVER_HOME);
// -server is where the client reaches that server (shortcuts that open a hit name it; default
// localhost:49201). Runs until the process is stopped.
using System;

namespace fulltext
{
	internal static class Program
	{
		private static int Main(string[] args)
		{
			int port = -1;
			string host = "localhost";
			int serverPort = 49201;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "-port")
					port = int.Parse(args[i + 1]);
				else if (args[i] == "-server")
				{
					string[] parts = args[i + 1].Split(':');
					host = parts[0];
					if (parts.Length > 1)
						serverPort = int.Parse(parts[1]);
				}
			}
			if (port < 0)
			{
				Console.Error.WriteLine("usage: fulltext-search.exe -port <port> [-server <host>:<port>]");
				return 2;
			}
			Service service = new Service(port, new ItemIndex(host, serverPort));
			service.start();
			Console.WriteLine("Listening on http://127.0.0.1:" + port + "/");
			service.run();
			return 0;
		}
	}
}
