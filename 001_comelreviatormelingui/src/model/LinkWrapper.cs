using System;
using com.tormelin;
using com.tormelin.util;
using com.ms.vjsharp.lang;

namespace com.elrevia.tormelin.gui.model
{
    /// <summary>
    /// LinkWrapper can be thought of as a window into a link, showing details that are important.
    /// The LinkWrapper refers to the item in the project you're interested in as me_, and the
    /// other item as you_.
    /// </summary>
    public class LinkWrapper //extends Object
    {
        /// <summary>
        /// isSource tells which end of the link or trace the item sits on; getResolvedOpposite
        /// picks the other end from it.
        /// </summary>
        public LinkWrapper(System.Int32 itemID, System.Object linkObject, System.Boolean isSource)
            : base()
        {
            m_itemID = itemID;
            m_linkObject = linkObject;
            m_itemIsSource = isSource;
        }

        /// <summary>
        /// Indicates if the item from which this LinkWrapper came is pinned
        /// to the source LinkValue in this link.
        /// </summary>
        public virtual System.Boolean isItemSourceOfLink()
        {
            return this.m_itemIsSource;
        }

        /// <summary>
        /// Returns the underlying link, which can be of any type.
        /// To determine the type, use isStandardLink or isTrace.
        /// </summary>
        public virtual System.Object getLinkObject()
        {
            return this.m_linkObject;
        }

        /// <summary>
        /// Returns true if the underlying linkObject is a
        /// com.tormelin.Link; false otherwise.
        /// </summary>
        public virtual System.Boolean isStandardLink()
        {
            return (m_linkObject is Link);
        }

        /// <summary>
        /// Returns true if the underlying linkObject is com.tormelin.Trace;
        /// false otherwise.
        /// </summary>
        /// <returns>True if the Object underyling this wrapper is a Trace.</returns>
        public virtual System.Boolean isTrace()
        {
            return (m_linkObject is Trace);
        }

        /// <summary>
        /// Returns true if the underlying linkObject is
        /// com.tormelin.LinkToTraceAdapter; false otherwise.
        /// </summary>
        public virtual System.Boolean isLinkAdapter()
        {
            return (m_linkObject is LinkToTraceAdapter);
        }

        /// <summary>
        /// Returns the ID of the item that created this LinkWrapper,
        /// and the candidate to be me_.
        /// </summary>
        public virtual System.Int32 getItemID()
        {
            return m_itemID;
        }

        /// <summary>
        /// Returns the view of the Link/Trace, or null if the underlying link object
        /// cannot provide it (i.e. link adapter).
        /// </summary>
        public virtual View getView()
        {
            if (m_linkObject is Link)
            {
                Link l = (Link)m_linkObject;
                return l.getView();
            }
            else if (m_linkObject is Trace)
            {
                Trace t = (Trace)m_linkObject;
                return t.getView();
            }
            return null;
        }

        /// <summary>
        /// Signifies the you_ item or null not in the view or server connection is lost.
        /// </summary>
        /// <returns>The object, or null if not in the view or server connection is lost.</returns>
        public virtual ViewMember getResolvedOpposite()
        {
            // A cached opposite is dropped when its server disconnects, and is not retried after
            // that because resolving was already attempted.
            if (m_resolvedChild != null)
            {
                if (!m_resolvedChild.getServer().isConnected())
                    m_resolvedChild = null;
            }
            else if (!m_triedResolving)
            {
                // Marked before resolving so a failed or null resolution is not repeated on every
                // call.
                m_triedResolving = true;

                if (m_linkObject is Link)
                {
                    Link l = (Link)m_linkObject;
                    Link.Endpoint ep = l.getChildEndpoint();
                    m_resolvedChild = ep.resolve();
                }
                else if (m_linkObject is LinkToTraceAdapter)
                {
                    LinkToTraceAdapter lta = (LinkToTraceAdapter)m_linkObject;
                    Link l = lta.getLink();
                    Link.Endpoint ep = l.getChildEndpoint();
                    m_resolvedChild = ep.resolve();
                }
                else
                {
                    // Anything that is neither a Link nor an adapter is assumed to be a Trace;
                    // other objects throw here.
                    Trace t = (Trace)m_linkObject;
                    LinkValue lv = (m_itemIsSource) ? t.getTarget() : t.getSource();

                    System.String url = lv.getURL();
                    // Trace ends are resolved by URL only when that server is connected; otherwise
                    // the opposite stays null.
                    if (ServerConnectionsModel.isServerConnected(url))
                        m_resolvedChild = ServerConnectionsModel.resolve(url);
                }
            }
            return m_resolvedChild;
        }

        /// <summary>
        /// Returns the type of the you_ candidate. If the target type
        /// is invalid or the underlying link is something other than a trace,
        /// or a LinkAdapter, the method returns <b>null</b>.
        /// </summary>
        /// <returns>The type of the you_ candidate.</returns>
        public virtual System.String getOppositeTypeName()
        {
            if (m_linkObject is Link)
            {
                Link l = (Link)m_linkObject;
                // For links, the child endpoint is always treated as the opposite, whatever
                // isSource holds.
                Link.Endpoint ep = l.getChildEndpoint();
                return ep.getType().getName();
            }
            else
            {
                // A LinkToTraceAdapter is not a Trace, so passing one here fails the cast.
                Trace t = (Trace)m_linkObject;
                LinkValue lv = LinkSupport.getOppositeLinkValue(t, this.m_itemIsSource);
                return getTypeName(lv);
            }
        }

        /// <summary>
        /// Returns the creation timestamp on the wrapped Link or Trace object.
        /// </summary>
        /// <returns>The creation time.</returns>
        public virtual com.tormelin.util.DateTime getCreatedTime()
        {
            if (m_linkObject is Link)
            {
                Link l = (Link)m_linkObject;
                return l.getCreatedTime();
            }
            else if (m_linkObject is Trace)
            {
                Trace t = (Trace)m_linkObject;
                return t.getCreatedTime();
            }
            return null;
        }

        /// <summary>
        /// Given a LinkValue, the static method returns any dot notation it might
        /// contain.
        /// </summary>
        public static System.String getDotNotation(LinkValue lv)
        {
            if (lv.isTormeLinLink())
            {
                System.String url = lv.getURL();

                // This is hacky, but it's better than nothing.
                System.Int32 dotpos = url.LastIndexOf(DOT_NOTATION_PREFIX1, StringComparison.Ordinal);
                if (dotpos >= 0)
                    return url.Substring(dotpos + DOT_NOTATION_PREFIX1_LEN);

                dotpos = url.LastIndexOf(DOT_NOTATION_PREFIX2, StringComparison.Ordinal);
                if (dotpos >= 0)
                    return url.Substring(dotpos + DOT_NOTATION_PREFIX2_LEN);
            }
            return EMPTY_STRING;
        }

        /// <summary>
        /// Given a LinkValue, the static method gets the type name extension of the
        /// underlying item, or returns null if the URL contains no type.
        /// </summary>
        public static System.String getTypeName(LinkValue lv)
        {
            if (lv.isTormeLinLink())
            {
                System.String url = lv.getURL();
                System.String retval = SDKTypeUtils.getTypeName(url);
                if (retval == null)
                    return null;

                // If anything else in the URL that our SDK types extensions might have caused us to
                // return a bogus type name, we should catch it here. (i.e. dot notation)
                //
                for (System.Int32 i = 0; i < nonTypeNames.Length; i++)
                    if (System.String.Equals(retval, nonTypeNames[i], StringComparison.OrdinalIgnoreCase))
                        return null;
                return retval;
            }
            return null;
        }

        /// <summary>
        /// Given a LinkValue, the static method determines if it's type file.
        /// </summary>
        public static System.Boolean isFileType(LinkValue lv)
        {
            // A null type name compares unequal, so links with no type are never file type.
            return System.String.Equals("File", getTypeName(lv), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Given a LinkValue, the static method determines if it's type process.
        /// </summary>
        public static System.Boolean isProcessType(LinkValue lv)
        {
            System.String typeName = getTypeName(lv);
            return ((System.String.Equals("ChangeRequest", typeName, StringComparison.OrdinalIgnoreCase)
                || System.String.Equals("Requirement", typeName, StringComparison.OrdinalIgnoreCase)
                || System.String.Equals("Task", typeName, StringComparison.OrdinalIgnoreCase)) ? true : false);
        }
        //------------------------------------------------------------------------------------------
        // JavaDoc Comment Copied From Super.
        // Please see the corresponding super-type implementation for more details.
        //------------------------------------------------------------------------------------------
        public virtual Object MemberwiseClone()
        {
            ObjectImpl.clone((Object) this);
            return base.MemberwiseClone();
        }
        //------------------------------------------------------------------------------------------
        // JavaDoc Comment Copied From Super.
        // Please see the corresponding super-type implementation for more details.
        //------------------------------------------------------------------------------------------
        public override System.String ToString()
        {
            return ObjectImpl.jloToString((Object) this);
        }

        private const System.String EMPTY_STRING = "";
        private const System.String DOT_NOTATION_PREFIX1 = "?dot=";
        private const System.Int32 DOT_NOTATION_PREFIX1_LEN = 5;
        private const System.String DOT_NOTATION_PREFIX2 = "&dot=";
        private const System.Int32 DOT_NOTATION_PREFIX2_LEN = 5;
        private System.Int32 m_itemID;

        // "real" type is Link, LinkToTraceAdapter or com.tormelin.Trace
        private System.Object m_linkObject;

        private System.Boolean m_itemIsSource;
        private ViewMember m_resolvedChild;
        private System.Boolean m_triedResolving;

        private static readonly System.String[] nonTypeNames = new System.String[]{"CN:", "BD:", "BL:", "MD:", "SP:"};
    }
}
