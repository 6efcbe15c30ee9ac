// Stand-in for the J# runtime (vjslib): java.io.ByteArrayOutputStream over a MemoryStream.
namespace java.io
{
    public class ByteArrayOutputStream : OutputStream
    {
        private readonly System.IO.MemoryStream m_buffer = new System.IO.MemoryStream();

        public override void write(int b)
        {
            m_buffer.WriteByte((byte)b);
        }

        public override void write(sbyte[] b, int off, int len)
        {
            // A bad off or len throws .NET's ArgumentException here, not Java's
            // IndexOutOfBoundsException.
            m_buffer.Write((byte[])(object)b, off, len);
        }

        public virtual sbyte[] toByteArray()
        {
            return com.ms.vjsharp.lang.StringImpl.toSigned(m_buffer.ToArray());
        }

        public virtual int size()
        {
            return (int)m_buffer.Length;
        }
    }
}
