/*
 * Parses URI strings into scheme, user info, host, port, path, query and fragment, and resolves
 * URL segments to users and to views of a project. The URI constructor runs parse, which takes the
 * string apart from the outside in with split: the scheme ends at the first "://", the authority
 * runs up to the next "/", and the fragment and query are cut from the right. Every parse failure
 * is reported as a MalformedURLException. parseQuery turns a query string into a Hashtable.
 * UserResolver supplies user choices through AbstractResolver's overrides. ViewResolver finds a
 * view by its '!'-separated parent chain or by ID, can pin it to a label, date or promotion state,
 * and may return its root folder.
 */
using System;
using com.ms.vjsharp.lang;
using java.net;
using java.util;
using com.elrevia.tormelin;
using com.tormelin;
namespace com.elrevia.tormelin.url
{
    
    
    [com.ms.vjsharp.cor.JavaFlags(32)]
    public class URI
    {
        /// <summary>
        /// These are the separators parse uses; SLASH_SLASH is the only one whose absence is an
        /// error.
        /// </summary>
        private const System.String SLASH_SLASH = "://";
        private const System.String SLASH = "/";
        private const System.String QUERY = "?";
        private const System.String FRAGMENT = "#";
        /// <summary>
        /// After a successful construction, scheme, host and port are always set, because parse and
        /// parseHostPort throw otherwise. userinfo, querypart and fragment stay null when their
        /// part is absent, and path stays "" when no '/' follows the authority.
        /// </summary>
        private System.String scheme;
        private System.String userinfo;
        private System.String host;
        private int port;
        private System.String path;
        private System.String querypart;
        private System.String fragment;
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/net/MalformedURLException;")]
        public URI(System.String uri):base()
        {
            // Defaults are set before parse runs, so any part that parse does not reach keeps
            // these values.
            this.scheme = null;
            this.userinfo = null;
            this.host = null;
            this.port = - 1;
            this.path = "";
            this.querypart = null;
            this.fragment = null;
            this.parse(uri);
        }
        
        public virtual System.String getRawPath()
        {
            return this.path;
        }
        
        public virtual System.String getRawFragment()
        {
            return this.fragment;
        }
        
        /// <summary>
        /// Null when there is no '?'; the fragment is split off first, so the query never includes
        /// it.
        /// </summary>
        public virtual System.String getRawQuery()
        {
            return this.querypart;
        }
        
        /// <summary>
        /// parse throws when there is no "://", so every instance built by the constructor has a
        /// non-null scheme (possibly "") and this returns true.
        /// </summary>
        public virtual bool isAbsolute()
        {
            bool absolute;
            if (this.scheme == null)
                absolute = false;
            else
                absolute = true;
            return absolute;
        }
        
        /// <summary>
        /// The text before the first "://", which can be empty, as in "://h:1".
        /// </summary>
        public virtual System.String getScheme()
        {
            return this.scheme;
        }
        
        /// <summary>
        /// The authority text before its first '@', or null when there is no '@'.
        /// </summary>
        public virtual System.String getRawUserInfo()
        {
            return this.userinfo;
        }
        
        /// <summary>
        /// The authority text after any user info and before the first ':'.
        /// </summary>
        public virtual System.String getHost()
        {
            return this.host;
        }
        
        /// <summary>
        /// The parsed port; it is never left at -1 once construction succeeds.
        /// </summary>
        public virtual int getPort()
        {
            return this.port;
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/net/MalformedURLException;")]
        private void  parse(System.String uri)
        {
            // The leftmost "://" is used, so a "://" later in the path or query cannot end the
            // scheme.
            System.String[] halves = URI.split(uri, URI.SLASH_SLASH, true);
            // A missing "://" is the only way halves[1] is null here; the error message is
            // formatted with the whole input.
            if (halves[1] == null)
            {
                System.String msg = ResIDs.NO_SCHEME_SPECIFIED_ERROR;
                System.Object[] args = new System.Object[1];
                args[0] = uri;
                throw new MalformedURLException(Res.formatKey(msg, args));
            }
            this.scheme = halves[0];
            if (halves[1] != null)
            {
                halves = URI.split(halves[1], URI.SLASH, true);
                this.parseAuthority(halves[0], uri);
                if (halves[1] != null)
                {
                    // The fragment is cut first, at the last '#', so a '?' inside the fragment
                    // never starts the query. The query then begins at the last '?' of what
                    // remains. Example: "a?b#c?d" gives fragment "c?d", query "b" and path "/a".
                    halves = URI.split(halves[1], URI.FRAGMENT, false);
                    this.fragment = halves[1];
                    halves = URI.split(halves[0], URI.QUERY, false);
                    this.querypart = halves[1];
                    // The '/' consumed by the authority split is put back, so "a/b" becomes
                    // "/a/b".
                    this.path = new System.Text.StringBuilder().Append("/").Append(halves[0]).ToString();
                }
            }
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/net/MalformedURLException;")]
        private void  parseAuthority(System.String auth, System.String uri)
        {
            // Only the first '@' separates user info from host and port.
            int at = StringImpl.indexOf(auth, '@');
            if (at == - 1)
                this.parseHostPort(auth, uri);
            else
            {
                this.userinfo = StringImpl.substring(auth, 0, at);
                this.parseHostPort(StringImpl.substring(auth, at + 1), uri);
            }
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/net/MalformedURLException;")]
        private void  parseHostPort(System.String hostport, System.String uri)
        {
            // The first ':' separates host from port, and a port is mandatory. Unlike the other
            // errors here, the message for a missing port carries no URI argument.
            int i = StringImpl.indexOf(hostport, ':');
            if (i == - 1)
                throw new MalformedURLException(Res.getString(ResIDs.PORT_MUST_BE_SPECIFIED_ERROR));
            this.host = StringImpl.substring(hostport, 0, i);
            System.String p = StringImpl.substring(hostport, i + 1);
            try
            {
                // Any integer that parseInt accepts is kept, with no range check here. An empty or
                // non-numeric port, as in "h:" or "h:x", throws.
                this.port = java.lang.Integer.parseInt(p);
            }
            catch (System.Exception)
            {
                System.String msg = ResIDs.INVALID_PORT_ERROR;
                System.Object[] args = new System.Object[1];
                args[0] = uri;
                throw new MalformedURLException(Res.formatKey(msg, args));
            }
        }
        
        /// <summary>
        /// Splits source at one occurrence of pattern, into the two-element array [before, after].
        /// The first occurrence is used when leftToRight is true, the last otherwise. A null second
        /// element means the pattern was not found, while "" means the pattern ended the string;
        /// parse relies on this difference. Example: split("a/b/c", "/", true) is ["a", "b/c"],
        /// with false it is ["a/b", "c"], and split("abc", "/", true) is ["abc", null].
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(8)]
        public static System.String[] split(System.String source, System.String pattern, bool leftToRight)
        {
            System.String[] ret = new System.String[2];
            ret[0] = null;
            ret[1] = null;
            int p = - 1;
            if (leftToRight)
                p = StringImpl.indexOf(source, pattern);
            else
                p = StringImpl.lastIndexOf(source, pattern);
            if (p == - 1)
            {
                ret[0] = source;
                ret[1] = null;
                return ret;
            }
            ret[0] = StringImpl.substring(source, 0, p);
            // sp is the index just past the match; when it reaches the end, the after part is ""
            // rather than null.
            int sp = p + StringImpl.length(pattern);
            if (sp >= StringImpl.length(source))
                ret[1] = "";
            else
                ret[1] = StringImpl.substring(source, sp);
            return ret;
        }
        
        /// <summary>
        /// Builds a Hashtable that maps decoded names to decoded values from an '&amp;'-separated
        /// query; a null query gives an empty table. Example: "a=1&amp;b&amp;c=&amp;a=2" maps a to
        /// "2", b to "" and c to "". The later a replaces the earlier one because Hashtable.put
        /// overwrites.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/net/MalformedURLException;")]
        public static Hashtable parseQuery(System.String query)
        {
            Hashtable queryParams = new Hashtable();
            if (query != null)
            {
                // StringTokenizer returns no empty tokens, so "a=1&&b=2" yields just two pairs.
                StringTokenizer tok = new StringTokenizer(query, "&");
                while (tok.hasMoreTokens())
                {
                    System.String pair = tok.nextToken();
                    int pairLength = StringImpl.length(pair);
                    // Only the first '=' splits a pair, so "k=x=y" gives name "k" and value "x=y"
                    // before decoding.
                    int equalsIndex = StringImpl.indexOf(pair, '=');
                    if (equalsIndex == - 1)
                        queryParams.put(Segment.decode(pair), "");
                    else if (equalsIndex >= pairLength - 1)
                        queryParams.put(Segment.decode(StringImpl.substring(pair, 0, equalsIndex)), "");
                    else
                        queryParams.put(Segment.decode(StringImpl.substring(pair, 0, equalsIndex)), Segment.decode(StringImpl.substring(pair, equalsIndex + 1)));
                }
            }
            return queryParams;
        }
        
        /// <summary>
        /// ObjectImpl.clone runs on this before Object.MemberwiseClone makes the shallow copy that
        /// is returned.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        public virtual System.Object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        /// <summary>
        /// The text comes from ObjectImpl.jloToString, not from the parsed parts.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override System.String ToString()
        {
            return ObjectImpl.jloToString(this);
        }
    }
}
namespace com.elrevia.tormelin.url
{
    
    
    /// <summary>
    /// Supplies the user-specific overrides of AbstractResolver. context must be a
    /// com.tormelin.Server, or the cast in getChoices throws InvalidCastException.
    /// </summary>
    [com.ms.vjsharp.cor.JavaFlags(32)]
    public class UserResolver : AbstractResolver
    {
        
        public UserResolver()
        {
        }
        
        /// <summary>
        /// Each choice is a com.tormelin.User; sameName and getID cast back to that type.
        /// </summary>
        public override System.Object[] getChoices(System.Object context)
        {
            return ((com.tormelin.Server) context).getUsers();
        }
        
        /// <summary>
        /// Compares the user's name with segment.getSegment() using StringImpl.equals.
        /// </summary>
        public override bool sameName(System.Object choice, Segment segment)
        {
            return StringImpl.equals(((com.tormelin.User) choice).getName(), segment.getSegment());
        }
        
        public override int getID(System.Object choice)
        {
            return ((com.tormelin.User) choice).getID();
        }
        
        /// <summary>
        /// The not-found messages differ only by whether the lookup was by name or by ID; both are
        /// resource strings with no arguments.
        /// </summary>
        public override System.String nameNotFoundMessage()
        {
            return Res.getString(ResIDs.USER_NOT_FOUND_MSG);
        }
        
        public override System.String idNotFoundMessage()
        {
            return Res.getString(ResIDs.USER_ID_NOT_FOUND_MSG);
        }
    }
}
namespace com.elrevia.tormelin.url
{
    
    
    /// <summary>
    /// Finds a view of a project from a URL segment, and hands the Label and PromotionState
    /// namespaces to shared resolvers.
    /// </summary>
    [com.ms.vjsharp.cor.JavaFlags(32)]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/url/Resolver;")]
    public class ViewResolver : Resolver
    {
        /// <summary>
        /// These are static, so they are created once and shared by all ViewResolver instances.
        /// </summary>
        private static Resolver ITEM_RESOLVER = new ItemResolver();
        private static Resolver LABEL_RESOLVER = new LabelResolver();
        private static Resolver PROMOTIONSTATE_RESOLVER = new PromotionStateResolver();
        
        public ViewResolver()
        {
        }
        
        /// <summary>
        /// Only "Label" and "PromotionState" get their own resolvers; null or any other namespace
        /// falls back to the item resolver.
        /// </summary>
        public virtual Resolver getResolver(System.String @namespace)
        {
            if (@namespace == null)
            {
                return ViewResolver.ITEM_RESOLVER;
            }
            else if (StringImpl.equals(@namespace, "Label"))
            {
                return ViewResolver.LABEL_RESOLVER;
            }
            else if (StringImpl.equals(@namespace, "PromotionState"))
            {
                return ViewResolver.PROMOTIONSTATE_RESOLVER;
            }
            return ViewResolver.ITEM_RESOLVER;
        }
        
        /// <summary>
        /// Walks from the view up through getParentView, comparing names from the last entry to the
        /// first. Example: for view C, whose parent B has parent A with no parent, ["A","B","C"]
        /// matches, but ["B","C"] does not because A is left over, and ["X","A","B","C"] does not
        /// because "X" is left over.
        /// </summary>
        private static bool isMatch(View view, System.String[] names)
        {
            View current = view;
            int nameLength = names.Length;
            int i = nameLength - 1;
            // The loop stops when either the names or the parent chain run out.
            for (; i >= 0 && current != null; current = current.getParentView(), -- i)
            {
                System.String expectedName = names[i];
                System.String actualName = current.getName();
                if (!StringImpl.equals(actualName, expectedName))
                    return false;
            }
            // Both must run out together, so the names must spell the full path from a root view;
            // an empty names array never matches a non-null view.
            if (current != null || i >= 0)
                return false;
            return true;
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("2;java/net/MalformedURLException;com/elrevia/tormelin/url/ResourceNotFoundException;")]
        public virtual System.Object resolve(System.Object context, System.String name, int id, Segment segment, bool lastSegment, bool trailingSlash, Hashtable queryParams)
        {
            Debug.debug(new java.lang.StringBuffer().append("looking for view, last=").append(lastSegment).append(" trail=").append(trailingSlash).ToString());
            // context must be a com.tormelin.Project, and the view list is fetched through
            // getRefreshedViews on every call.
            com.tormelin.Project project = (com.tormelin.Project) context;
            com.tormelin.View foundView = null;
            com.tormelin.View[] viewsInProject = com.elrevia.tormelin.gui.model.SDKTypedResourceUtils.getRefreshedViews(project);
            // The path to match comes from the raw segment, not from name; name only picks the
            // mode. Splitting on '!' happens before decoding, so only '!' characters in the raw
            // text separate levels. Example: raw "Main!Child" matches a view named Child whose
            // parent is Main, where Main has no parent.
            System.String[] parts = Segment.tokenize(segment.getRawSegment(), '!');
            for (int i = 0; i < parts.Length; ++ i)
            {
                parts[i] = Segment.decode(parts[i]);
            }
            // The first view in array order that matches wins; when name is null, the match is on
            // id instead.
            for (int i = 0; i < viewsInProject.Length; ++ i)
            {
                View currentView = viewsInProject[i];
                if (name != null)
                {
                    if (ViewResolver.isMatch(currentView, parts))
                    {
                        foundView = currentView;
                        break;
                    }
                }
                else
                {
                    if (id == currentView.getID())
                    {
                        foundView = currentView;
                        break;
                    }
                }
            }
            // The not-found message quotes name in name mode and id otherwise.
            if (foundView == null)
            {
                System.String message = "";
                if (name != null)
                {
                    System.String format = Res.getString(ResIDs.VIEW_NOT_FOUND_MSG);
                    System.Object[] args = new System.Object[1];
                    args[0] = name;
                    message = java.text.MessageFormat.format(format, args);
                }
                else
                {
                    System.String format = Res.getString(ResIDs.VIEW_ID_NOT_FOUND_MSG);
                    System.Object[] args = new System.Object[1];
                    args[0] = new java.lang.Integer(id);
                    message = java.text.MessageFormat.format(format, args);
                }
                throw new ResourceNotFoundException(message);
            }
            // Configuration is applied before the trailing-slash check, so a returned root folder
            // belongs to the configured view.
            foundView = this.configureView(foundView, segment);
            // Only a last segment written with a trailing slash returns getRootFolder(); every
            // other case returns the View itself.
            if (lastSegment)
            {
                if (trailingSlash)
                    return foundView.getRootFolder();
            }
            return foundView;
        }
        
        [com.ms.vjsharp.cor.JavaThrownExceptions("2;java/net/MalformedURLException;com/elrevia/tormelin/url/ResourceNotFoundException;")]
        private com.tormelin.View configureView(com.tormelin.View view, Segment segment)
        {
            // The index order here decides which lookup runs below: 0 is label name, 1 label ID, 2
            // date, 3 promotion state name and 4 promotion state ID.
            System.String[] configParams = new System.String[5];
            configParams[0] = segment.getParameter("cfgl");
            configParams[1] = segment.getParameter("cfglid");
            configParams[2] = segment.getParameter("cfgd");
            configParams[3] = segment.getParameter("cfgp");
            configParams[4] = segment.getParameter("cfgpid");
            // At most one configuration parameter is allowed. With none, the view is returned
            // unchanged; two or more, such as cfgl together with cfgd, throw MalformedURLException
            // naming the segment's source.
            int numberOfViewConFigParams = 0;
            for (int i = 0; i < configParams.Length; i++)
				if (configParams[i] != null)
					numberOfViewConFigParams++;
            if (numberOfViewConFigParams == 0)
                return view;
            if (numberOfViewConFigParams > 1)
            {
                System.String msg = ResIDs.TOO_MANY_VIEW_CONFIG_PARAMS;
                System.Object[] args = new System.Object[1];
                args[0] = segment.getSource();
                throw new MalformedURLException(Res.formatKey(msg, args));
            }
            // Exactly one entry is non-null at this point, so exactly one of these lookups runs
            // and sets viewCfg.
            com.tormelin.ViewConfiguration viewCfg = null;
            if (configParams[0] != null)
                viewCfg = ViewResolver.configByLabelName(view, configParams[0]);
            if (configParams[1] != null)
                viewCfg = ViewResolver.configByLabelID(view, configParams[1]);
            if (configParams[2] != null)
                viewCfg = ViewResolver.configByDate(view, configParams[2]);
            if (configParams[3] != null)
                viewCfg = ViewResolver.configByPromotionName(view, configParams[3]);
            if (configParams[4] != null)
                viewCfg = ViewResolver.configByPromotionID(view, configParams[4]);
            Debug.debug(new java.lang.StringBuffer().append("GOT VIEWCONFIG: ").append(viewCfg).ToString());
            // The result is a new View built from the found view and the configuration; the view
            // passed in is returned as is only when no parameter was given.
            return new com.tormelin.View(view, viewCfg);
        }
        
        /// <summary>
        /// Returns a configuration for the first label whose name equals name. If no label matches,
        /// it throws ResourceNotFoundException quoting name.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("2;java/net/MalformedURLException;com/elrevia/tormelin/url/ResourceNotFoundException;")]
        private static com.tormelin.ViewConfiguration configByLabelName(com.tormelin.View source, System.String name)
        {
            System.Object[] labels = source.fetchAllLabels();
            for (int i = 0; i < labels.Length; i++)
            {
                if (StringImpl.equals(((com.tormelin.Label) labels[i]).getName(), name))
                    return com.tormelin.ViewConfiguration.createFrom((com.tormelin.Label) labels[i]);
            }
            System.String msg = ResIDs.LABEL_NOT_FOUND_MSG;
            System.Object[] args = new System.Object[1];
            args[0] = name;
            throw new ResourceNotFoundException(Res.formatKey(msg, args));
        }
        
        /// <summary>
        /// name is parsed as an integer before the labels are fetched. The first label with that ID
        /// wins, and the error message quotes the original text.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("2;java/net/MalformedURLException;com/elrevia/tormelin/url/ResourceNotFoundException;")]
        private static com.tormelin.ViewConfiguration configByLabelID(com.tormelin.View source, System.String name)
        {
            int targetLabelID = TormeLinURL.parseInt(name).intValue();
            System.Object[] labels = source.fetchAllLabels();
            for (int i = 0; i < labels.Length; i++)
            {
                if (((com.tormelin.Label) labels[i]).getID() == targetLabelID)
                    return com.tormelin.ViewConfiguration.createFrom((com.tormelin.Label) labels[i]);
            }
            System.String msg = ResIDs.LABEL_ID_NOT_FOUND_MSG;
            System.Object[] args = new System.Object[1];
            args[0] = name;
            throw new ResourceNotFoundException(Res.formatKey(msg, args));
        }
        
        /// <summary>
        /// Builds the configuration directly from the long returned by ISO8601.parse, so unlike the
        /// other lookups it has no not-found case.
        /// </summary>
        private static com.tormelin.ViewConfiguration configByDate(com.tormelin.View source, System.String name)
        {
            long dt = com.tormelin.util.ISO8601.parse(name);
            return com.tormelin.ViewConfiguration.createFrom(new com.tormelin.util.DateTime(dt));
        }
        
        /// <summary>
        /// Performs the same search as configByLabelName, over the states returned by the view's
        /// promotion model.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("2;java/net/MalformedURLException;com/elrevia/tormelin/url/ResourceNotFoundException;")]
        private static com.tormelin.ViewConfiguration configByPromotionName(com.tormelin.View source, System.String name)
        {
            System.Object[] ps = source.getPromotionModel().getPromotionStates();
            for (int i = 0; i < ps.Length; i++)
            {
                if (StringImpl.equals(((com.tormelin.PromotionState) ps[i]).getName(), name))
                    return com.tormelin.ViewConfiguration.createFrom((com.tormelin.PromotionState) ps[i]);
            }
            System.String msg = ResIDs.PROMOTION_STATE_NOT_FOUND_MSG;
            System.Object[] args = new System.Object[1];
            args[0] = name;
            throw new ResourceNotFoundException(Res.formatKey(msg, args));
        }
        
        /// <summary>
        /// Works like configByLabelID, but matches the IDs of the promotion model's states.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("2;java/net/MalformedURLException;com/elrevia/tormelin/url/ResourceNotFoundException;")]
        private static com.tormelin.ViewConfiguration configByPromotionID(com.tormelin.View source, System.String name)
        {
            int targetPSID = TormeLinURL.parseInt(name).intValue();
            System.Object[] ps = source.getPromotionModel().getPromotionStates();
            for (int i = 0; i < ps.Length; i++)
            {
                if (((com.tormelin.PromotionState) ps[i]).getID() == targetPSID)
                    return com.tormelin.ViewConfiguration.createFrom((com.tormelin.PromotionState) ps[i]);
            }
            System.String msg = ResIDs.PROMOTION_STATE_ID_NOT_FOUND_MSG;
            System.Object[] args = new System.Object[1];
            args[0] = name;
            throw new ResourceNotFoundException(Res.formatKey(msg, args));
        }
        
        /// <summary>
        /// ObjectImpl.clone runs on this before Object.MemberwiseClone makes the shallow copy that
        /// is returned.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual System.Object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override System.String ToString()
        {
            return ObjectImpl.jloToString(this);
        }
    }
}
