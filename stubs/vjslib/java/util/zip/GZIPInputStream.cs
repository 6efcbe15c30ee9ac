// Stand-in for the J# runtime (vjslib): java.util.zip.GZIPInputStream over System.IO.Compression.GZipStream.
namespace java.util.zip
{
    public class GZIPInputStream : java.io.InputStream
    {
        private readonly System.IO.Compression.GZipStream m_gzip;
        private readonly java.io.InputStream m_in;

        public GZIPInputStream(java.io.InputStream input)
        {
            m_in = input;
            // GZipStream reads the gzip header only on the first read, so input that is not gzip
            // fails there with ZipException; Java's constructor reads the header at once and
            // throws then.
            m_gzip = new System.IO.Compression.GZipStream(new Source(input), System.IO.Compression.CompressionMode.Decompress);
        }

        public override int read()
        {
            sbyte[] one = new sbyte[1];
            int n = read(one, 0, 1);
            return n <= 0 ? -1 : (byte)one[0];
        }

        public override int read(sbyte[] b, int off, int len)
        {
            if (len == 0)
                return 0;
            try
            {
                byte[] buffer = new byte[len];
                int n = m_gzip.Read(buffer, 0, len);
                System.Buffer.BlockCopy(buffer, 0, b, off, n);
                return n == 0 ? -1 : n;
            }
            catch (System.IO.InvalidDataException e)
            {
                throw new ZipException(e.Message, e);
            }
        }

        public override void close()
        {
            m_gzip.Dispose();
            m_in.close();
        }

        /// <summary>The compressed bytes, read from the Java stream for GZipStream.</summary>
        private sealed class Source : System.IO.Stream
        {
            private readonly java.io.InputStream m_in;

            internal Source(java.io.InputStream input)
            {
                m_in = input;
            }

            public override int Read(byte[] buffer, int offset, int count)
            {
                sbyte[] bytes = new sbyte[count];
                int n = m_in.read(bytes, 0, count);
                if (n <= 0)
                    return 0;
                System.Buffer.BlockCopy(bytes, 0, buffer, offset, n);
                return n;
            }

            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return false; } }
            public override long Length { get { throw new System.NotSupportedException(); } }
            public override long Position { get { throw new System.NotSupportedException(); } set { throw new System.NotSupportedException(); } }
            public override void Flush() { }
            public override long Seek(long offset, System.IO.SeekOrigin origin) { throw new System.NotSupportedException(); }
            public override void SetLength(long value) { throw new System.NotSupportedException(); }
            public override void Write(byte[] buffer, int offset, int count) { throw new System.NotSupportedException(); }
        }
    }
}
