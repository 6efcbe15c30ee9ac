// Stand-in for the J# runtime (vjslib): java.net.InetAddress over System.Net.IPAddress.
namespace java.net
{
    public class InetAddress
    {
        private readonly string m_host;
        internal readonly System.Net.IPAddress m_address;

        internal InetAddress(string host, System.Net.IPAddress address)
        {
            m_host = host;
            m_address = address;
        }

        /// <summary>A literal address as it is, else the first IPv4 (or any) address the name resolves to.</summary>
        public static InetAddress getByName(string host)
        {
            if (string.IsNullOrEmpty(host))
                return new InetAddress("localhost", System.Net.IPAddress.Loopback);
            System.Net.IPAddress literal;
            if (System.Net.IPAddress.TryParse(host, out literal))
                return new InetAddress(null, literal);
            try
            {
                System.Net.IPAddress[] all = System.Net.Dns.GetHostAddresses(host);
                foreach (System.Net.IPAddress a in all)
                {
                    if (a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                        return new InetAddress(host, a);
                }
                if (all.Length > 0)
                    return new InetAddress(host, all[0]);
            }
            catch (System.Net.Sockets.SocketException)
            {
            }
            throw new UnknownHostException(host);
        }

        public static InetAddress getLocalHost()
        {
            string name = System.Net.Dns.GetHostName();
            try
            {
                return getByName(name);
            }
            catch (UnknownHostException)
            {
                // An unresolvable local host name falls back to the loopback address here; Java's
                // getLocalHost throws UnknownHostException instead.
                return new InetAddress(name, System.Net.IPAddress.Loopback);
            }
        }

        /// <summary>The raw address bytes, most significant first.</summary>
        public virtual sbyte[] getAddress()
        {
            return com.ms.vjsharp.lang.StringImpl.toSigned(m_address.GetAddressBytes());
        }

        public virtual string getHostAddress()
        {
            return m_address.ToString();
        }

        public override bool Equals(object obj)
        {
            InetAddress other = obj as InetAddress;
            return other != null && other.m_address.Equals(m_address);
        }

        public override int GetHashCode()
        {
            return m_address.GetHashCode();
        }

        /// <summary>Java's form: "host/address", the host empty when not known.</summary>
        public override string ToString()
        {
            return (m_host ?? "") + "/" + m_address;
        }
    }
}
