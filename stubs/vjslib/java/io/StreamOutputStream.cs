// Stand-in for the J# runtime (vjslib): an OutputStream writing a .NET stream (files, sockets).
namespace java.io
{
    internal sealed class StreamOutputStream : OutputStream
    {
        private readonly System.IO.Stream m_stream;

        internal StreamOutputStream(System.IO.Stream stream)
        {
            m_stream = stream;
        }

        public override void write(int b)
        {
            try
            {
                m_stream.WriteByte((byte)b);
            }
            catch (System.IO.IOException e)
            {
                throw new IOException(e.Message, e);
            }
        }

        public override void write(sbyte[] b, int off, int len)
        {
            try
            {
                m_stream.Write((byte[])(object)b, off, len);
            }
            catch (System.IO.IOException e)
            {
                throw new IOException(e.Message, e);
            }
        }

        /// <summary>As in Java, flushing a stream that is already closed does nothing.</summary>
        public override void flush()
        {
            if (m_stream.CanWrite)
                m_stream.Flush();
        }

        public override void close()
        {
            m_stream.Close();
        }
    }
}
