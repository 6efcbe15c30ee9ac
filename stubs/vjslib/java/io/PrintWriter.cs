// Stand-in for the J# runtime (vjslib): java.io.PrintWriter writing lines to another Writer.
namespace java.io
{
    public class PrintWriter : Writer
    {
        private readonly Writer m_out;

        public PrintWriter(Writer output)
        {
            m_out = output;
        }

        public override void write(string s)
        {
            m_out.write(s);
        }

        public virtual void println(string s)
        {
            m_out.write(s + System.Environment.NewLine);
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
