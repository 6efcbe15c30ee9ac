// Stand-in for the J# runtime (vjslib): java.io.InputStream, bytes as J#'s signed bytes.
namespace java.io
{
    public abstract class InputStream
    {
        /// <summary>The next byte as 0-255, or -1 at the end.</summary>
        public abstract int read();

        public virtual int read(sbyte[] b)
        {
            return read(b, 0, b.Length);
        }

        /// <summary>Reads up to len bytes; -1 at the end, 0 only when len is 0.</summary>
        public virtual int read(sbyte[] b, int off, int len)
        {
            if (len == 0)
                return 0;
            int c = read();
            if (c == -1)
                return -1;
            b[off] = (sbyte)c;
            int i = 1;
            for (; i < len; i++)
            {
                c = read();
                if (c == -1)
                    break;
                b[off + i] = (sbyte)c;
            }
            return i;
        }

        public virtual int available()
        {
            return 0;
        }

        public virtual bool markSupported()
        {
            return false;
        }

        public virtual void close() { }
    }
}
