// Stand-in for the J# runtime (vjslib): java.net.URLConnection, reading a URL: http(s) through
// HttpWebRequest, file: from disk, jar:file:...!/entry from the zip archive.
namespace java.net
{
    public class URLConnection
    {
        private readonly URL m_url;
        private readonly System.Collections.Generic.List<string[]> m_requestProperties = new System.Collections.Generic.List<string[]>();
        private System.Net.WebResponse m_response;
        private int m_status;
        private bool m_connected;

        internal URLConnection(URL url)
        {
            m_url = url;
        }

        /// <summary>Sets a request header; only before the connection is made.</summary>
        public virtual void setRequestProperty(string key, string value)
        {
            if (m_connected)
                throw new java.lang.IllegalStateException("Already connected");
            m_requestProperties.Add(new string[] { key, value });
        }

        private bool isHttp()
        {
            return m_url.getProtocol() == "http" || m_url.getProtocol() == "https";
        }

        private void connect()
        {
            if (m_connected)
                return;
            m_connected = true;
            // For file: and jar: URLs nothing is opened here, so a missing file shows only in
            // getInputStream and getHeaderField gives null, while Java's file connection opens the
            // file on connect and reports headers such as content-length.
            if (!isHttp())
                return;
            System.Net.HttpWebRequest request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(m_url.ToString());
            foreach (string[] p in m_requestProperties)
                request.Headers[p[0]] = p[1];
            try
            {
                m_response = request.GetResponse();
                m_status = (int)((System.Net.HttpWebResponse)m_response).StatusCode;
            }
            catch (System.Net.WebException e)
            {
                m_response = e.Response;
                if (m_response == null)
                    throw new java.io.IOException(e.Message, e);
                m_status = (int)((System.Net.HttpWebResponse)m_response).StatusCode;
            }
        }

        /// <summary>A response header, connecting first; null when absent or not http.</summary>
        public virtual string getHeaderField(string name)
        {
            try
            {
                connect();
            }
            catch (java.io.IOException)
            {
                return null;
            }
            return m_response == null ? null : m_response.Headers[name];
        }

        /// <summary>The content; an http error status throws IOException (FileNotFoundException for 404).</summary>
        public virtual java.io.InputStream getInputStream()
        {
            connect();
            if (isHttp())
            {
                if (m_status >= 400)
                {
                    if (m_status == 404 || m_status == 410)
                        throw new java.io.FileNotFoundException(m_url.ToString());
                    throw new java.io.IOException("Server returned HTTP response code: " + m_status + " for URL: " + m_url);
                }
                return new java.io.StreamInputStream(m_response.GetResponseStream());
            }
            if (m_url.getProtocol() == "file")
                return new java.io.FileInputStream(System.Uri.UnescapeDataString(m_url.getPath()));
            if (m_url.getProtocol() == "jar")
                return openJarEntry(m_url.getPath());
            throw new UnknownServiceException("protocol doesn't support input");
        }

        private static java.io.InputStream openJarEntry(string spec)
        {
            int bang = spec.IndexOf("!/");
            URL archive = new URL(spec.Substring(0, bang));
            string entryName = spec.Substring(bang + 2);
            // A jar: URL whose archive is not a file: URL throws IOException here, whereas Java's
            // jar handler also fetches archives over http.
            if (archive.getProtocol() != "file")
                throw new java.io.IOException("jar archive not on disk: " + archive);
            string path = System.Uri.UnescapeDataString(archive.getPath());
            System.IO.Compression.ZipArchive zip;
            try
            {
                zip = new System.IO.Compression.ZipArchive(System.IO.File.OpenRead(path));
            }
            catch (System.Exception e) when (e is System.IO.IOException || e is System.UnauthorizedAccessException || e is System.IO.InvalidDataException)
            {
                throw new java.io.FileNotFoundException(path, e);
            }
            System.IO.Compression.ZipArchiveEntry entry = zip.GetEntry(entryName);
            if (entry == null)
            {
                zip.Dispose();
                throw new java.io.FileNotFoundException("JAR entry " + entryName + " not found in " + path);
            }
            System.IO.MemoryStream content = new System.IO.MemoryStream();
            using (System.IO.Stream s = entry.Open())
                s.CopyTo(content);
            zip.Dispose();
            content.Position = 0;
            return new java.io.StreamInputStream(content);
        }
    }
}
