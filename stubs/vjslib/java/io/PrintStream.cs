// Stand-in for the J# runtime (vjslib): java.io.PrintStream, here the console behind System.out.
namespace java.io
{
    public class PrintStream : OutputStream
    {
        private readonly System.IO.TextWriter m_out;

        internal PrintStream(System.IO.TextWriter output)
        {
            m_out = output;
        }

        /// <summary>
        /// Each byte becomes one char 0-255; Java passes raw bytes on, so multi-byte text decodes.
        /// </summary>
        public override void write(int b)
        {
            m_out.Write((char)(b & 0xff));
        }

        public virtual void print(string s)
        {
            m_out.Write(s ?? "null");
        }

        public virtual void print(object o)
        {
            m_out.Write(com.ms.vjsharp.lang.StringImpl.valueOf(o));
        }

        public virtual void println(string s)
        {
            print(s);
            m_out.Write(java.lang.System.getProperty("line.separator"));
        }

        public virtual void println(object o)
        {
            print(o);
            m_out.Write(java.lang.System.getProperty("line.separator"));
        }

        public override void flush()
        {
            m_out.Flush();
        }
    }
}
