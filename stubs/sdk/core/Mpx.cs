// Stands in for the server SDK: the message-broker (MPX) transport. A plain stand-in: servers of
// this process that enabled MPX are told of each change any of them stores (the broker is this
// process), and the change is handed to the NetMonitor's message listeners.
using System.Collections;

namespace com.tormelin
{
	internal static class MPXTransport
	{
		public const string TRANSMITTER_NAME = "in-process";

		private static readonly ArrayList s_servers = new ArrayList();

		public static void attach(Server server)
		{
			lock (s_servers)
				if (!s_servers.Contains(server))
					s_servers.Add(server);
		}

		public static void detach(Server server)
		{
			lock (s_servers)
				s_servers.Remove(server);
		}

		/// <summary>Tells listeners that a server stored a change (class, verb, view).</summary>
		public static void publish(Server server, string className, string verb, int viewID)
		{
			bool any;
			lock (s_servers)
				any = s_servers.Count > 0;
			if (!any)
				return;
			string guid = server.getRepositoryID().getCanonicalFormat();
			NetMonitor.fireMPX(new events.MPXMessageEvent(className, "Item", "Changed", verb, guid, viewID));
		}
	}
}
