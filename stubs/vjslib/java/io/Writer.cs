// Stand-in for the J# runtime (vjslib): java.io.Writer, the base of the character writers.
namespace java.io
{
    public abstract class Writer
    {
        public abstract void write(char[] cbuf, int off, int len);

        public virtual void write(string s)
        {
            write(s, 0, s.Length);
        }

        public virtual void write(string s, int off, int len)
        {
            write(s.ToCharArray(off, len), 0, len);
        }

        public virtual void write(char[] cbuf)
        {
            write(cbuf, 0, cbuf.Length);
        }

        public virtual void write(int c)
        {
            write(new char[] { (char)c }, 0, 1);
        }

        public virtual void flush() { }

        /// <summary>
        /// Java's flush and close are abstract; here close only calls flush.
        /// </summary>
        public virtual void close()
        {
            flush();
        }
    }
}
