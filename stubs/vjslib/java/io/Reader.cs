// Stand-in for the J# runtime (vjslib): java.io.Reader, the base of the character readers.
namespace java.io
{
    public abstract class Reader
    {
        /// <summary>Reads up to len chars; -1 at the end.</summary>
        public abstract int read(char[] cbuf, int off, int len);

        public abstract void close();

        /// <summary>The next char, or -1 at the end.</summary>
        public virtual int read()
        {
            char[] one = new char[1];
            int n;
            while ((n = read(one, 0, 1)) == 0) { }
            return n == -1 ? -1 : one[0];
        }

        public virtual int read(char[] cbuf)
        {
            return read(cbuf, 0, cbuf.Length);
        }
    }
}
