// Stand-in for the J# runtime (vjslib): java.io.FileOutputStream over System.IO.FileStream.
namespace java.io
{
    /// <summary>
    /// Writing after close throws .NET's ObjectDisposedException here, unlike Java, which throws
    /// IOException.
    /// </summary>
    public class FileOutputStream : OutputStream
    {
        private readonly OutputStream m_out;

        public FileOutputStream(File file) : this(file.getPath(), false) { }

        public FileOutputStream(string name) : this(name, false) { }

        /// <summary>Creates or truncates the file (or appends); a folder or a missing parent throws FileNotFoundException.</summary>
        public FileOutputStream(string name, bool append)
        {
            try
            {
                m_out = new StreamOutputStream(new System.IO.FileStream(name, append ? System.IO.FileMode.Append : System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.Read));
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException || e is System.ArgumentException)
            {
                throw new FileNotFoundException(name + " (" + e.Message + ")", e);
            }
        }

        public override void write(int b)
        {
            m_out.write(b);
        }

        public override void write(sbyte[] b, int off, int len)
        {
            m_out.write(b, off, len);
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
