/*
 * Exposes report files packed in a "/Reports.zip" resource found next to this class. The
 * constructor opens the archive once. getAllFiles then turns each archive entry into a "jar:" URL
 * string wrapped in a File. getFileInputStream opens such a string as a URL. If the resource is
 * absent or cannot be opened, the archive stays null and getAllFiles returns null.
 */
using java.util.zip;

using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;

namespace com.elrevia.tormelin.gui.model
{
    public class ReportZipFile : ReportLocation
    {
        private const string REPORTS_ZIP_FILE = "/Reports.zip";

        /// <summary>
        /// Null when the resource was not found or opening it threw IOException; getAllFiles tests
        /// for this.
        /// </summary>
        private ZipFile m_zipFile = null;

        public ReportZipFile(ObjectMap typeTemplateNames)
            : base(typeTemplateNames)
        {
            this.m_zipFile = getReportZipFile();
        }

        [JavaFlags(4)]
        public override java.io.File[] getAllFiles()
        {
            if (m_zipFile == null)
            {
                // Returns null rather than an empty array, so callers must check for null.
                return null;
            }

            ObjectList list = new ObjectList();
            {
                ZipEntry entry = null;
                java.util.Enumeration e = null;
                // The resource URL is looked up again here so it can prefix every entry path.
                java.net.URL reportZipFileURL = com.ms.vjsharp.lang.ObjectImpl.getClass(this).getResource(REPORTS_ZIP_FILE);
                for (e = m_zipFile.entries(); e.hasMoreElements();)
                {
                    entry = (ZipEntry)e.nextElement();
                    // For an entry named "x.rpt" the path is "jar:" + resource URL + "!/x.rpt";
                    // getFileInputStream can open that string as a URL.
                    list.add(new java.io.File("jar:" + reportZipFileURL + "!/" + entry.getName()));
                }
            }

            java.io.File[] tmpArray = null;
            {
                int size = list.size();
                tmpArray = new java.io.File[size];
                // The array is sized to the list first, so toArray fills it in place.
                list.toArray(tmpArray);
            }
            return tmpArray;
        }//end getAllFiles

        [JavaFlags(4)]
        [JavaThrownExceptions("1;java/io/IOException;")]
        public override java.io.InputStream getFileInputStream(string url)
        {
            // Accepts any URL string, including the jar form built by getAllFiles; a malformed
            // string throws from the URL constructor.
            java.net.URL u = new java.net.URL(url);
            return u.openStream();
        }//end getFileInputStream

        private ZipFile getReportZipFile()
        {
            java.net.URL reportZipFileURL = com.ms.vjsharp.lang.ObjectImpl.getClass(this).getResource(REPORTS_ZIP_FILE);
            ZipFile file = null;
            if (reportZipFileURL != null)
            {
                try
                {
                    // Treats the URL's file part as a file system path; an IOException is
                    // swallowed and leaves the result null.
                    file = new ZipFile(reportZipFileURL.getFile());
                }
                catch (java.io.IOException)
                {
                }
            }
            return file;
        }//end getReportZipFile
    }//end class ReportZipFile
}//end namespace
