// Stand-in for the J# runtime (vjslib): java.io.FileWriter, a file written in the default encoding.
namespace java.io
{
    public class FileWriter : OutputStreamWriter
    {
        public FileWriter(File file) : base(new FileOutputStream(file)) { }

        public FileWriter(string name) : base(new FileOutputStream(name)) { }
    }
}
