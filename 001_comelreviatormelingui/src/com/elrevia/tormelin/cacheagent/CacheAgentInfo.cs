/*
 * Holds one cache agent's addresses, GUIDs, host name, port and root flag; the fields are set only
 * in the constructor and are read through virtual getters.
 */
namespace com.elrevia.tormelin.cacheagent
{
	public class CacheAgentInfo
	{
		private string m_caAddresses;
		private string[] m_caGUIDs;
		private string m_caHostName;
		private short m_caPort;
		private bool m_bIsRootCA;
		public CacheAgentInfo(string caAddresses, string[] caGUIDs, string caHostName, short caPort, bool isRootCA)
		{
			this.m_caAddresses = null;
			this.m_caGUIDs = null;
			this.m_caHostName = null;
			this.m_caPort = 0;
			this.m_bIsRootCA = false;
			m_caAddresses = caAddresses;
			m_caGUIDs = caGUIDs;
			m_caHostName = caHostName;
			m_caPort = caPort;
			m_bIsRootCA = isRootCA;
		}
		public virtual string getAddresses()
		{
			return m_caAddresses;
		}
		/// <summary>
		/// Returns the stored array itself, so a caller that changes its elements changes this
		/// object's GUIDs.
		/// </summary>
		public virtual string[] getGUIDs()
		{
			return m_caGUIDs;
		}
		public virtual string getHostName()
		{
			return m_caHostName;
		}
		public virtual short getPort()
		{
			return m_caPort;
		}
		public virtual bool isRootCA()
		{
			return m_bIsRootCA;
		}
	}
}
