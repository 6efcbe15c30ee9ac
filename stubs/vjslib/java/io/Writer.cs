// Stand-in for the J# runtime (vjslib): java.io.Writer, the base of the character writers.
namespace java.io
{
    public abstract class Writer
    {
        public abstract void write(string s);

        public virtual void flush() { }

        public virtual void close()
        {
            flush();
        }
    }
}
