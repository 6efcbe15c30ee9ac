// Stand-in for the J# runtime (vjslib): java.util.zip.ZipFile over System.IO.Compression.
namespace java.util.zip
{
    public class ZipFile
    {
        private readonly string[] m_names;

        /// <summary>Reads the archive's directory; a missing or broken archive throws an IOException.</summary>
        public ZipFile(string name)
        {
            try
            {
                // Closes the archive right after reading the names, unlike Java's ZipFile, which
                // keeps it open until close().
                using (System.IO.Compression.ZipArchive zip = new System.IO.Compression.ZipArchive(System.IO.File.OpenRead(name)))
                {
                    m_names = new string[zip.Entries.Count];
                    for (int i = 0; i < m_names.Length; i++)
                        m_names[i] = zip.Entries[i].FullName;
                }
            }
            catch (System.Exception e) when (e is System.IO.FileNotFoundException || e is System.IO.DirectoryNotFoundException)
            {
                throw new java.io.FileNotFoundException(name, e);
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException || e is System.IO.InvalidDataException || e is System.ArgumentException)
            {
                throw new ZipException(e.Message, e);
            }
        }

        /// <summary>The entries in archive order.</summary>
        public virtual Enumeration entries()
        {
            Vector v = new Vector();
            foreach (string n in m_names)
                v.addElement(new ZipEntry(n));
            return v.elements();
        }
    }
}
