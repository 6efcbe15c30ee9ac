// Stand-in for the J# runtime (vjslib): java.net.ServerSocket over a TcpListener.
namespace java.net
{
    public class ServerSocket
    {
        private readonly System.Net.Sockets.TcpListener m_listener;

        /// <summary>Listens on the port (0 for any free one) of bindAddr (null for all).</summary>
        public ServerSocket(int port, int backlog, InetAddress bindAddr)
        {
            m_listener = new System.Net.Sockets.TcpListener(bindAddr == null ? System.Net.IPAddress.Any : bindAddr.m_address, port);
            try
            {
                m_listener.Start(backlog > 0 ? backlog : 50);
            }
            catch (System.Net.Sockets.SocketException e)
            {
                throw Socket.translate(e);
            }
        }

        /// <summary>Waits for the next connection.</summary>
        public virtual Socket accept()
        {
            try
            {
                return new Socket(m_listener.AcceptTcpClient());
            }
            catch (System.Net.Sockets.SocketException e)
            {
                throw Socket.translate(e);
            }
            catch (System.ObjectDisposedException)
            {
                throw new SocketException("Socket closed");
            }
            catch (System.InvalidOperationException)
            {
                throw new SocketException("Socket closed");
            }
        }

        public virtual int getLocalPort()
        {
            return ((System.Net.IPEndPoint)m_listener.LocalEndpoint).Port;
        }

        public virtual void close()
        {
            m_listener.Stop();
        }
    }
}
