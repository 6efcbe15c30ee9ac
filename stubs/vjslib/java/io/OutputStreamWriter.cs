// Stand-in for the J# runtime (vjslib): java.io.OutputStreamWriter, encoding chars with a Java
// charset name.
namespace java.io
{
    public class OutputStreamWriter : Writer
    {
        private readonly OutputStream m_out;
        private readonly System.Text.Encoder m_encoder;

        public OutputStreamWriter(OutputStream output) : this(output, System.Text.Encoding.Default) { }

        /// <summary>An unknown charset name throws UnsupportedEncodingException.</summary>
        public OutputStreamWriter(OutputStream output, string charsetName) : this(output, Charsets.forName(charsetName)) { }

        private OutputStreamWriter(OutputStream output, System.Text.Encoding encoding)
        {
            m_out = output;
            m_encoder = encoding.GetEncoder();
        }

        /// <summary>
        /// Each call encodes and passes its bytes straight to the stream; Java's writer buffers
        /// them until its buffer fills or it is flushed.
        /// </summary>
        public override void write(char[] cbuf, int off, int len)
        {
            byte[] bytes = new byte[m_encoder.GetByteCount(cbuf, off, len, false)];
            int n = m_encoder.GetBytes(cbuf, off, len, bytes, 0, false);
            m_out.write(com.ms.vjsharp.lang.StringImpl.toSigned(bytes), 0, n);
        }

        public override void flush()
        {
            byte[] rest = new byte[16];
            int n = m_encoder.GetBytes(new char[0], 0, 0, rest, 0, true);
            if (n > 0)
                m_out.write(com.ms.vjsharp.lang.StringImpl.toSigned(rest), 0, n);
            m_out.flush();
        }

        public override void close()
        {
            flush();
            m_out.close();
        }
    }
}
