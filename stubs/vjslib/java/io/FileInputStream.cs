// Stand-in for the J# runtime (vjslib): java.io.FileInputStream over System.IO.FileStream.
namespace java.io
{
    public class FileInputStream : InputStream
    {
        private readonly InputStream m_in;

        /// <summary>
        /// A null File throws .NET's NullReferenceException here, where Java throws
        /// NullPointerException.
        /// </summary>
        public FileInputStream(File file) : this(file.getPath()) { }

        /// <summary>A missing file, a folder or one that can't be read throws FileNotFoundException.</summary>
        public FileInputStream(string name)
        {
            try
            {
                m_in = new StreamInputStream(new System.IO.FileStream(name, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite));
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException || e is System.ArgumentException)
            {
                // A null name raises ArgumentNullException, which derives from ArgumentException,
                // so it ends here as FileNotFoundException; Java throws NullPointerException.
                throw new FileNotFoundException(name + " (" + e.Message + ")", e);
            }
        }

        public override int read()
        {
            return m_in.read();
        }

        public override int read(sbyte[] b, int off, int len)
        {
            return m_in.read(b, off, len);
        }

        public override int available()
        {
            return m_in.available();
        }

        public override void close()
        {
            m_in.close();
        }
    }
}
