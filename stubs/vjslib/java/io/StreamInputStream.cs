// Stand-in for the J# runtime (vjslib): an InputStream reading a .NET stream (files, sockets,
// URLs, archives).
namespace java.io
{
    internal sealed class StreamInputStream : InputStream
    {
        private readonly System.IO.Stream m_stream;

        internal StreamInputStream(System.IO.Stream stream)
        {
            m_stream = stream;
        }

        public override int read()
        {
            try
            {
                return m_stream.ReadByte();
            }
            catch (System.IO.IOException e)
            {
                throw new IOException(e.Message, e);
            }
        }

        public override int read(sbyte[] b, int off, int len)
        {
            if (len == 0)
                return 0;
            try
            {
                int n = m_stream.Read((byte[])(object)b, off, len);
                return n == 0 ? -1 : n;
            }
            catch (System.IO.IOException e)
            {
                throw new IOException(e.Message, e);
            }
        }

        /// <summary>
        /// For a socket with data waiting this gives 1, not the count of waiting bytes that Java's
        /// socket stream reports.
        /// </summary>
        public override int available()
        {
            if (m_stream.CanSeek)
                return (int)System.Math.Min(int.MaxValue, m_stream.Length - m_stream.Position);
            System.Net.Sockets.NetworkStream net = m_stream as System.Net.Sockets.NetworkStream;
            return net != null && net.DataAvailable ? 1 : 0;
        }

        public override void close()
        {
            m_stream.Close();
        }
    }
}
