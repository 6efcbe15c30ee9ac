// Stand-in for the J# runtime (vjslib): java.util.zip.ZipEntry.
namespace java.util.zip
{
    public class ZipEntry
    {
        private readonly string m_name;

        public ZipEntry(string name)
        {
            // Keeps a null name; Java refuses it.
            m_name = name;
        }

        public virtual string getName()
        {
            return m_name;
        }

        public override string ToString()
        {
            return m_name;
        }
    }
}
