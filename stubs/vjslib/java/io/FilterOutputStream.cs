// Stand-in for the J# runtime (vjslib): java.io.FilterOutputStream, passing bytes on to another stream.
namespace java.io
{
    public class FilterOutputStream : OutputStream
    {
        protected OutputStream @out;

        public FilterOutputStream(OutputStream output)
        {
            @out = output;
        }

        public override void write(int b)
        {
            @out.write(b);
        }

        public override void flush()
        {
            @out.flush();
        }

        /// <summary>Flushes, then closes the stream underneath.</summary>
        public override void close()
        {
            try
            {
                flush();
            }
            catch (IOException) { }
            @out.close();
        }
    }
}
