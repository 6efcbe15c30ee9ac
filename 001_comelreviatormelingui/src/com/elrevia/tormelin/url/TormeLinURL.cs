/*
 * Turns a tormelin URI into an object. The resolve path checks the scheme, reads the user name,
 * password and encryption choice from the user info, and builds a ServerInfo. That ServerInfo
 * comes either straight from host and port or from probing the servers a ServerFinder lists for a
 * matching repository GUID. The code then gets a server from the context's factory or from
 * ServerConnectionsModel, logs on if needed, and splits the path into segments. A chain of
 * Resolver objects takes the segments one at a time, starting from a shared static root, and each
 * result becomes the context for the next segment.
 */
namespace com.elrevia.tormelin.url;

using System;
using System.Collections;
using com.tormelin;
using com.tormelin.util;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.model;

using Server = com.tormelin.Server;
/// <summary> Class encapsulating a tormelin url.
/// </summary>
public class TormeLinURL
{
	/// <summary>
	/// Separates name from password in the user info and host from port; SLASH splits the path into
	/// segments and detects a trailing slash.
	/// </summary>
	private const char COLON = ':';
	private const char SLASH = '/';

	/// <summary>*
	/// The tormelin key used in the scheme part of the url.
	/// </summary>
	public const System.String TORMELIN_SCHEME = "tormelin";

	/// <summary>*
	/// The query parameter to specify the stream encryption algorithm.
	/// </summary>
	public const System.String ENCRYPT_PARAM = "encrypt";

	/// <summary>*
	/// The key to tell the URL how to interpret the resources.
	/// </summary>
	public const System.String SCHEME_LOOKUP_PARAM = "scheme";

	/// <summary>*
	/// The key to tell the URL how to interpret the resources.
	/// </summary>
	public const System.String ID_SCHEME_PARAM = "id";

	/// <summary>*
	/// The key to specify a resource by its name.
	/// </summary>
	public const System.String NAME_SCHEME_PARAM = "name";

	/// <summary>*
	/// Namespace query parameter (optional for path segments)
	/// </summary>
	public const System.String NAMESPACE_PARAM = "ns";

	public const System.String SCOPE_PARAM = "scope";

	public const System.String SCOPE_VALUE_LOCAL = "local";

	public const System.String SCOPE_VALUE_FULL = "full";

	public const System.String ENCRYPTION_RC4 = "RC4";

	public const System.String ENCRYPTION_RC2_CFB = "RC2_CFB";

	public const System.String ENCRYPTION_RC2_CBC = "RC2_CBC";

	public const System.String ENCRYPTION_RC2_ECB = "RC2_ECB";

	/// <summary>*
	/// Base namespaces.
	/// </summary>
	public const System.String NS_PROJECT = "Project";

	public const System.String NS_VIEW = "View";

	public const System.String NS_TYPE = "Type";

	public const System.String NS_USER = "User";

	public const System.String NS_GROUP = "Group";

	public const System.String NS_LABEL = "Label";

	public const System.String NS_PROMOTIONSTATE = "PromotionState";

	public const System.String NS_FOLDER = "Folder";

	public const System.String NS_FILE = "File";

	public const System.String NS_PROPERTY = "Property";

	public const System.String NS_FILTER = "Filter";

	public const System.String NS_QUERY = "Query";

	/// <summary>*
	/// Special query parameter keys (can be applied to leaf path segments).
	/// </summary>
	public const System.String CONFIG_LABEL = "cfgl";
	public const System.String CONFIG_LABEL_ID = "cfglid";

	public const System.String CONFIG_DATE = "cfgd";

	public const System.String CONFIG_PROMOTIONSTATE = "cfgp";
	public const System.String CONFIG_PROMOTIONSTATE_ID = "cfgpid";
	
	/// <summary>
	/// Used only when a host:port candidate from the GUID lookup has no port part.
	/// </summary>
	public const int DEFAULT_PORT = 49201;

	/// <summary>
	/// Set once by the constructor and read by the instance resolve and the getters.
	/// </summary>
	private URI m_uri = null;
	private const bool DEFAULT_COMPRESSION = true;
	/// <summary>
	/// Shared starting point of every segment walk; the first segment's namespace is looked up on
	/// it.
	/// </summary>
	private static Resolver ROOT_RESOLVER = new RootResolver();

	/// <summary> Allocate a tormelin URL based on the input string description.
	/// </summary>
	public TormeLinURL(System.String url)
	{
		m_uri = new URI(url);
	}

	/// <summary> Find the resource referred to by the url.</summary>
	public virtual System.Object resolve(ResolveContext ctx)
	{
		// Each call runs the full sequence again: server lookup or creation, logon check and
		// segment walk.
		return TormeLinURL.resolve(m_uri, ctx);
	}

	/// <summary>
	/// Return the raw host.
	/// </summary>
	public virtual System.String getHost()
	{
		return m_uri.getHost();
	}

	/// <summary>
	/// Return the port.
	/// </summary>
	public virtual int getPort()
	{
		return m_uri.getPort();
	}

	/// <summary>
	/// Return the query.
	/// </summary>
	public virtual System.String getQuery()
	{
		return m_uri.getRawQuery();
	}

	/// <summary>
	/// Static implementation of parseQuery.
	/// </summary>
	public static java.util.Hashtable parseQuery(System.String query)
	{
		return URI.parseQuery(query);
	}

	/// <summary>
	/// Static implementation of resolve.
	/// </summary>
	public static System.Object resolve(System.String uri, ResolveContext ctx)
	{
		return TormeLinURL.resolve(new URI(uri), ctx);
	}

	/// <summary>
	/// Static implementation of resolve.
	/// </summary>
	private static System.Object resolve(URI uri, ResolveContext ctx)
	{
		ServerFactory factory = ctx.getServerFactory();
		TormeLinAuthenticator authenticator = ctx.getAuthenticator();
		ServerFinder finder = ctx.getServerFinder();

		// Relative URIs fail first, since a scheme and host are needed for everything after.
		if (!uri.isAbsolute())
		{
			throw new java.net.MalformedURLException(Res.getString(ResIDs.URI_MUST_BE_ABSOLUTE_ERROR));
		}

		// The scheme comparison is case-sensitive, so "TORMELIN" is rejected.
		if (!TORMELIN_SCHEME.Equals(uri.getScheme()))
		{
			throw new java.net.MalformedURLException(Res.formatKey(ResIDs.INVALID_SCHEME_ERROR, new System.Object[]{TORMELIN_SCHEME, uri.getScheme()}));
		}

		Server server = null;
		System.String username = null;
		System.String password = null;
		System.String encryptionParam = null;
		Server.EncryptionAlgorithm encryption = null;
		if (uri.getRawUserInfo() != null)
		{
			// The user info is read as a Segment so an encrypt parameter can accompany the name;
			// the raw segment text then holds the name and an optional password.
			Segment userSegment = new Segment(uri.getRawUserInfo());
			if (userSegment.hasParameter(ENCRYPT_PARAM))
				encryptionParam = userSegment.getParameter(ENCRYPT_PARAM);

			// An unrecognised algorithm name throws here, before any server is contacted; an
			// absent parameter gives null.
			encryption = getEncryptionAlg(encryptionParam);

			System.String userInfo = userSegment.getRawSegment();
			if (userInfo != null && userInfo.Length > 0)
			{
				System.String[] parts = new System.String[2];
				// With no colon parts[1] stays null, so "alice" yields username alice and a null
				// password.
				Segment.split(parts, userInfo, TormeLinURL.COLON);

				username = Segment.decode(parts[0]);

				if (parts[1] != null)
				{
					password = Segment.decode(parts[1]);
				}
			}
		}
		
		Debug.debug("username: " + username);
		// The password itself is never written to the debug log, only whether one was given.
		Debug.debug("password: " + (password == null ? "null" : "********"));
		Debug.debug("encrypt : " + encryptionParam);

		ServerInfo vals = createServerInfo(username, password, encryptionParam, uri.getHost(), uri.getPort(), finder);

		// Without a factory a new server is built from vals; with one, the password is handed over
		// as a char array, or null when absent.
		if (factory == null)
		{
			Debug.debug("no server factory");
			server = ServerConnectionsModel.newServer(vals);
		}
		else
		{
			System.Char[] pwd = ((System.Object) password == null)?null:password.ToCharArray();
			server = factory.getServer(username, pwd, vals);
		}

		// A factory returning no server ends resolution with null rather than an exception.
		if (server == null)
			return null;

		if (!server.isLoggedOn())
		{
			// The authenticator is asked only when the name or password is missing; with both
			// present logOn is called directly, and with one missing and no authenticator a
			// RuntimeException is thrown.
			if ((System.Object) username == null || (System.Object) password == null)
			{
				if (authenticator != null)
				{
					PasswordAuthentication pa = authenticator.requestPasswordAuthentication(vals, username);

					username = pa.getUserName();
					password = new System.String(pa.getPassword());
				}
				else
				{
					throw new java.lang.RuntimeException("No authentication handler available");
				}
			}
			server.logOn(username, password);
		}

		System.String path = uri.getRawPath();

		System.String[] segments = Segment.splitHierarchy(path, TormeLinURL.SLASH);

		if (Debug.isDebugEnabled())
		{
			Debug.debug("RAW PATH: " + path);
			for (int i = 0; i < segments.Length; i++)
				Debug.debug(i + " : " + segments[i]);
		}

		// An empty path gives false, so the length check also guards the index.
		bool trailingSlash = path.Length > 0 && path[path.Length - 1] == TormeLinURL.SLASH;

		// The query string is parsed once here and the same table goes to every resolver; the walk
		// starts at segment 0 with the server as context.
		return TormeLinURL.resolve(ROOT_RESOLVER, server, segments, 0, segments.Length == 1, trailingSlash, URI.parseQuery(uri.getRawQuery()));
	}
    
    /*@return the valid server as host:port or null*/
    private static System.String getValidServer( System.String[] possible, GUID guid )
    {
        // Candidates are probed in order by connecting and reading the repository id, and the
        // first match is returned as its original host:port text. Any exception, such as a bad
        // port number or a failed connection, is swallowed and the next candidate is tried.
        // Example: for ["a:x", "b"] the first fails to parse, and "b" is probed at 49201. Returns
        // null when nothing matches.
        System.String valid = null;
        for (int i=0; i<possible.Length; i++)
        {
            System.String serverAndPort = possible[i];
            try 
            {
                System.String[] hostAndPort = URI.split( serverAndPort, ":", true );
                int port = DEFAULT_PORT;
                if (hostAndPort[1] != null)
                    port = System.Int32.Parse(hostAndPort[1]);

                Server srv = ServerConnectionsModel.newServer(hostAndPort[0], port);
                srv.connect();
                com.tormelin.util.GUID otherGuid = srv.getRepositoryID();
                srv.disconnect();
                if (otherGuid.Equals(guid))
                {
                    valid = serverAndPort;
                    break;
                }
            }
            catch (System.Exception thr) 
            {
            }
        }
        return valid;
    }
    
	/// <summary> Return the encryption algorithm matching the input string or null.
	/// </summary>
	private static Server.EncryptionAlgorithm getEncryptionAlg(System.String alg)
	{
		// Null means no encryption was requested. Matching ignores case, so "rc2_cbc" gives
		// RC2_CBC; any other text throws MalformedURLException.
		if (alg == null)
			return null;

		System.String check = alg;
		if (System.String.Equals(check, ENCRYPTION_RC4, StringComparison.OrdinalIgnoreCase))
			return Server.EncryptionAlgorithm.RC4;
		if (System.String.Equals(check, ENCRYPTION_RC2_CFB, StringComparison.OrdinalIgnoreCase))
			return Server.EncryptionAlgorithm.RC2_CFB;
		if (System.String.Equals(check, ENCRYPTION_RC2_CBC, StringComparison.OrdinalIgnoreCase))
			return Server.EncryptionAlgorithm.RC2_CBC;
		if (System.String.Equals(check, ENCRYPTION_RC2_ECB, StringComparison.OrdinalIgnoreCase))
			return Server.EncryptionAlgorithm.RC2_ECB;

		throw new java.net.MalformedURLException(Res.formatKey(ResIDs.INVALID_ENCRYPTION_ALG_ERROR, new System.Object[]{alg}));
	}

	/// <summary>Test to see if the segment contains parameters which specify how to parse
	/// the segment text.
	/// </summary>
	public static java.lang.Integer getSegmentID(Segment segment)
	{
		// With scheme=id the segment text is parsed as an integer through parseInt, so "0x1F"
		// gives 31. The values name and pdesc return null, so the segment is resolved by its text.
		// Without a scheme parameter the result is also null, and any other value throws.
		System.String lookup = segment.getParameter(TormeLinURL.SCHEME_LOOKUP_PARAM);
		if ((System.Object) lookup != null)
		{
			if (lookup.Equals(ID_SCHEME_PARAM))
				return parseInt(segment.getSegment());
			if (lookup.Equals(NAME_SCHEME_PARAM))
				return null;
			if (lookup.Equals("pdesc"))
				return null;
			else
				throw new java.net.MalformedURLException(Res.formatKey(ResIDs.UNKNOWN_SCHEME_ERROR, new System.Object[]{SCHEME_LOOKUP_PARAM, lookup}));
		}
		return null;
	}

	/// <summary>**
	/// Return the ServerInfo object for the host and port, or, when the host
	/// carries id=guid, for a listed server with that repository id.
	/// </summary>
	private static ServerInfo createServerInfo(System.String username, System.String password, System.String alg, System.String hostinfo, int p, ServerFinder finder)
	{
		// The encryption name is validated again here, so a bad value throws even on this path.
		int port = p;
		Server.EncryptionAlgorithm algorithm = getEncryptionAlg(alg);
        System.String server = null;

		Segment info = new Segment(hostinfo);
		System.String scheme = info.getParameter(ID_SCHEME_PARAM);
		// When the host carries id=guid, the host text is read as a GUID and the servers the
		// finder lists for it are probed; if none matches, a RuntimeException naming the GUID is
		// thrown.
		if (scheme != null && scheme.Equals("guid"))
		{
			System.String id = info.getSegment();
            
            com.tormelin.util.GUID guid = new com.tormelin.util.GUID(id);
			server = getValidServer( finder.lookup(guid), guid );
            if (server == null)
            {
                throw new java.lang.RuntimeException(Res.formatKey(ResIDs.UNABLE_TOLOCATE_SERVER_ERROR, new System.Object[] { guid.getCanonicalFormat() }));
            }

            String[] hostAndPort = URI.split( server, ":", true );
            ServerInfo vals = new ServerInfo();
            vals.setDescription(server);
            vals.setConnectionType(6);
            vals.setHost(hostAndPort[0]);
            // The port comes from the matching candidate string, not from the URI port passed in.
            vals.setPort((hostAndPort[1] != null) ? System.Int32.Parse(hostAndPort[1]) : DEFAULT_PORT);
            vals.setCompression(DEFAULT_COMPRESSION);
            vals.setEncryption(algorithm);
            return vals;
        }

		ServerInfo vals1 = new ServerInfo();
		// For an ordinary host the description is host:port, built from the URI's host and port as
		// given.
		vals1.setDescription(hostinfo + ":" + port);
		vals1.setConnectionType(6);
		vals1.setHost(hostinfo);
		vals1.setPort(port);
		vals1.setCompression(DEFAULT_COMPRESSION);
		vals1.setEncryption(algorithm);
		return vals1;
	}
    
    public static java.lang.Integer parseInt(System.String pattern)
    {
        // Text with a 0x or 0X prefix is read as hex, so "0x10" gives 16 and "0xFFFFFFFF" gives
        // -1. Any other text is parsed as decimal, and text that is not a number throws.
        if (pattern.StartsWith("0x")||pattern.StartsWith("0X"))
            return new java.lang.Integer(Int32.Parse(pattern.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier ));
        else
            return new java.lang.Integer(Int32.Parse(pattern));

    }

	/// <summary>
	/// Query the namespaces for a resolver and query each of them in turn until something is returned
	/// or there are no more resolvers.
	/// </summary>
	private static System.Object resolve(Resolver r, System.Object context, System.String[] segments, int index, bool lastSegment, bool trailingSlash, java.util.Hashtable queryParams)
	{
		Debug.debug("=========== resolve ===========");

		Debug.debug("resolver: " + r);

		// Ends the recursion: once every segment is consumed, the context from the last resolver
		// is the answer. A path that yields no segments therefore returns the server itself.
		if (index >= segments.Length)
		{
			Debug.debug("resolve called with index past the end");
			return context;
		}

		Debug.debug("resolve at: " + segments[index]);

		Segment current = new Segment( segments[index] );
		System.String ns = null;

		if (current.hasParameter(NAMESPACE_PARAM))
			ns = current.getParameter(NAMESPACE_PARAM);

		// When an id is parsed the name becomes null, so resolvers get either a name with id -1 or
		// an id with a null name.
		java.lang.Integer idval = TormeLinURL.getSegmentID(current);

		int id = -1;
		System.String name = current.getSegment();
		if (idval != null)
		{
			id = idval.intValue();
			name = null;
		}

		Debug.debug("ns = " + ns);
		Debug.debug("name: " + name);
		Debug.debug("id = " + id);

		// The previous resolver chooses the resolver for this segment by its ns parameter, which
		// is null when absent; an unknown namespace is a malformed URL.
		Resolver resolver = r.getResolver(ns);
		if (resolver == null)
		{
			Debug.debug("No resolver for: " + ns + " (" + r.GetType().FullName + ")");
			throw new java.net.MalformedURLException(Res.formatKey(ResIDs.INVALID_NAMESPACE_ERROR, new System.Object[]{ns}));
		}

		// True for every segment but the last, and for the last only when the URL ended with a
		// slash.
		bool slashflag = index != segments.Length - 1 || trailingSlash;
		Debug.debug("checking resolver : " + resolver.GetType().FullName + " last=" + (index == segments.Length - 1) + " trail=" + slashflag + " trailpassed: " + trailingSlash);

		System.Object result = resolver.resolve(context, name, id, current, index == segments.Length - 1, slashflag, queryParams);

		// A null from any resolver stops the walk, and the whole URL resolves to null.
		if (result == null)
		{
			Debug.debug("didn't find it: " + name);
			return null;
		}
		Debug.debug("Resolver found: " + result);

		// The resolver that matched becomes the parent for the next segment, and its result
		// becomes the context that segment is resolved in.
		return TormeLinURL.resolve(resolver, result, segments, index + 1, index == segments.Length, trailingSlash, queryParams);
	}
}
