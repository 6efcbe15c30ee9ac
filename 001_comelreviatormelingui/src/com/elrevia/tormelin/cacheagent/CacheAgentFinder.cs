/*
 * Cache agent lookup for a server; the shown method returns null for any input.
 */
using com.elrevia.tormelin.gui.util;
namespace com.elrevia.tormelin.cacheagent
{
	public class CacheAgentFinder
	{
		public static CacheAgentInfo[] findCacheAgents(string serverGUID, Hashtable msgBrokerProperties)
		{
			return null;
		}
	}
}
