// Stand-in for the J# runtime (vjslib): java.net.Socket, a TCP client over System.Net.Sockets.
namespace java.net
{
    public class Socket
    {
        private readonly System.Net.Sockets.TcpClient m_client;
        private java.io.InputStream m_in;
        private java.io.OutputStream m_out;

        public Socket(string host, int port) : this(InetAddress.getByName(host), port) { }

        /// <summary>Connects at once; a refused connection throws ConnectException.</summary>
        public Socket(InetAddress address, int port)
        {
            m_client = new System.Net.Sockets.TcpClient(address.m_address.AddressFamily);
            try
            {
                m_client.Connect(address.m_address, port);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                m_client.Close();
                throw translate(e);
            }
        }

        internal Socket(System.Net.Sockets.TcpClient connected)
        {
            m_client = connected;
        }

        internal static SocketException translate(System.Net.Sockets.SocketException e)
        {
            switch (e.SocketErrorCode)
            {
                case System.Net.Sockets.SocketError.ConnectionRefused:
                case System.Net.Sockets.SocketError.TimedOut:
                    return new ConnectException("Connection refused: " + e.Message, e);
                case System.Net.Sockets.SocketError.HostUnreachable:
                case System.Net.Sockets.SocketError.NetworkUnreachable:
                    return new NoRouteToHostException(e.Message, e);
            }
            return new SocketException(e.Message, e);
        }

        public virtual java.io.InputStream getInputStream()
        {
            // After close this throws .NET's ObjectDisposedException, where Java throws
            // SocketException.
            if (m_in == null)
                m_in = new java.io.StreamInputStream(m_client.GetStream());
            return m_in;
        }

        public virtual java.io.OutputStream getOutputStream()
        {
            if (m_out == null)
                m_out = new java.io.StreamOutputStream(m_client.GetStream());
            return m_out;
        }

        public virtual void close()
        {
            m_client.Close();
        }
    }
}
