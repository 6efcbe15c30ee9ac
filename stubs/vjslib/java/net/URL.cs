// Stand-in for the J# runtime (vjslib): java.net.URL, parsed as Java does into protocol, host,
// port (-1 when absent), path, query and ref; file:, jar:, http: and https: can be opened.
namespace java.net
{
    public sealed class URL
    {
        private static readonly string[] s_protocols = { "http", "https", "ftp", "file", "jar", "mailto", "gopher", "netdoc" };

        private readonly string m_protocol;
        private readonly string m_authority;
        private readonly string m_host = "";
        private readonly int m_port = -1;
        private readonly string m_path;
        private readonly string m_query;
        private readonly string m_ref;

        public URL(string spec)
        {
            if (spec == null)
                throw new MalformedURLException("null");
            string s = spec.Trim();
            int colon = s.IndexOf(':');
            int slash = s.IndexOf('/');
            if (colon <= 0 || (slash >= 0 && slash < colon))
                throw new MalformedURLException("no protocol: " + spec);
            m_protocol = s.Substring(0, colon).ToLowerInvariant();
            if (System.Array.IndexOf(s_protocols, m_protocol) < 0)
                throw new MalformedURLException("unknown protocol: " + m_protocol);
            string rest = s.Substring(colon + 1);
            int hash = rest.IndexOf('#');
            if (hash >= 0)
            {
                m_ref = rest.Substring(hash + 1);
                rest = rest.Substring(0, hash);
            }
            if (m_protocol == "jar")
            {
                if (rest.IndexOf("!/") < 0)
                    throw new MalformedURLException("no !/ in spec");
                m_path = rest;
                return;
            }
            int question = rest.IndexOf('?');
            if (question >= 0)
            {
                m_query = rest.Substring(question + 1);
                rest = rest.Substring(0, question);
            }
            if (rest.StartsWith("//"))
            {
                int end = rest.IndexOf('/', 2);
                m_authority = end < 0 ? rest.Substring(2) : rest.Substring(2, end - 2);
                rest = end < 0 ? "" : rest.Substring(end);
                string hostPort = m_authority.Substring(m_authority.LastIndexOf('@') + 1);
                int portColon = hostPort.LastIndexOf(':');
                if (portColon >= 0 && hostPort.IndexOf(']', portColon) < 0)
                {
                    string port = hostPort.Substring(portColon + 1);
                    if (port.Length > 0 && !int.TryParse(port, System.Globalization.NumberStyles.None, System.Globalization.CultureInfo.InvariantCulture, out m_port))
                        throw new MalformedURLException("For input string: \"" + port + "\"");
                    if (port.Length == 0)
                        m_port = -1;
                    hostPort = hostPort.Substring(0, portColon);
                }
                m_host = hostPort;
            }
            m_path = rest;
        }

        public string getProtocol()
        {
            return m_protocol;
        }

        public string getHost()
        {
            return m_host;
        }

        public int getPort()
        {
            return m_port;
        }

        public string getPath()
        {
            return m_path;
        }

        public string getQuery()
        {
            return m_query;
        }

        /// <summary>The path and, after '?', the query.</summary>
        public string getFile()
        {
            return m_query == null ? m_path : m_path + "?" + m_query;
        }

        public URLConnection openConnection()
        {
            return new URLConnection(this);
        }

        public java.io.InputStream openStream()
        {
            return openConnection().getInputStream();
        }

        public override bool Equals(object obj)
        {
            URL other = obj as URL;
            // Equality compares the full text only, so two URLs whose host names resolve to the
            // same address are unequal here; Java's URL.equals and hashCode resolve the hosts and
            // treat such URLs as equal.
            return other != null && other.ToString() == ToString();
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        /// <summary>protocol ":" ["//" authority] file ["#" ref].</summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(m_protocol).Append(':');
            if (!string.IsNullOrEmpty(m_authority))
                sb.Append("//").Append(m_authority);
            sb.Append(getFile());
            if (m_ref != null)
                sb.Append('#').Append(m_ref);
            return sb.ToString();
        }
    }
}
