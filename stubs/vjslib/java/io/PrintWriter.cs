// Stand-in for the J# runtime (vjslib): java.io.PrintWriter, printing values as Java text onto
// another Writer.
namespace java.io
{
    public class PrintWriter : Writer
    {
        private readonly Writer m_out;

        public PrintWriter(Writer output)
        {
            m_out = output;
        }

        public PrintWriter(OutputStream output) : this(new OutputStreamWriter(output)) { }

        /// <summary>
        /// Errors from the writer below propagate here; Java's PrintWriter catches IOException and
        /// reports it only through checkError.
        /// </summary>
        public override void write(char[] cbuf, int off, int len)
        {
            m_out.write(cbuf, off, len);
        }

        public override void write(string s)
        {
            m_out.write(s);
        }

        public virtual void print(string s)
        {
            write(s ?? "null");
        }

        public virtual void print(object o)
        {
            write(com.ms.vjsharp.lang.StringImpl.valueOf(o));
        }

        public virtual void println()
        {
            write(java.lang.System.getProperty("line.separator"));
        }

        public virtual void println(string s)
        {
            print(s);
            println();
        }

        public virtual void println(object o)
        {
            print(o);
            println();
        }

        public override void flush()
        {
            m_out.flush();
        }

        public override void close()
        {
            m_out.close();
        }
    }
}
