using com.tormelin.util;
using com.ms.vjsharp.lang;
using System;
using TormeLin = com.tormelin;

namespace com.elrevia.tormelin.url
{
    /// <summary>
    /// Each instance keeps its own settings, and the format methods call one another (formatItem
    /// uses formatFolder, which uses formatView, then formatProject, then formatServer), so a
    /// single setting such as GUID changes every URL the instance produces.
    /// </summary>
    public class TormeLinURLFormatter
    {
        // PROPERTIES THAT CONTROL FORMATTING

        /**
         * A property that controls whether URLs will be in "GUID form" or in "hostname/port number" form.
         * Valid values for this property are "yes" ("GUID form") or "no" ("hostname/port form".)
         *
         * In GUID form the server is identified by the canonical format of its repository ID,
         * followed by the parameter ";id=guid". Otherwise the server address and port number are used.
         */
        public const string GUID = "Guid";

        /**
         * User name inserted into URLs if set to a non-null and non-empty String.
         */
        public const string USER = "User";

        /**
         * Pwd property is inserted into URLs if user property is set to a non-null and non-empty String.
         * This property is handled specially -- if 'User' property is not present, 'password' property is ignored.
         */
        public const string PWD = "Pwd";

        /**
         * Encryption specified in server object (if not null) is inserted into URL if this property is set to 'yes'.
         * "yes" | "no"
         */
        public const string ENCRYPT = "Encrypt";

        /**
         * Controls how Project objects are inserted into URLs. Name-based URLs are self-documenting, but may be
         * vulnerable to change. Name-based URLs
         * may also contain non-ASCII characters, which might not interpreted correctly by clients or servers that
         * do not handle UTF-8 encoding.
         *
         * Valid values for this property are: SCHEME_NAME, SCHEME_ID
         */
        public const string PROJECT_SCHEME = "ProjectScheme";

        /**
         * Controls how View objects are inserted into URLs. See discussion of "PROJECT_SCHEME"
         * above.
         * Valid values for this property are: SCHEME_NAME, SCHEME_ID
         */
        public const string VIEW_SCHEME = "ViewScheme";

        /**
         * Controls whether ViewConfiguration is inserted into URL for a View. If a View has a non-default configuration then it
         * will be inserted into URL only if this property is set to 'yes'.
         * Valid values for this property are: "yes" | "no"
         */
        public const string VIEW_CONFIGURATION = "ViewConfiguration";

        /**
         * Controls how attributes of ViewConfiguration object (eg. label, or promotionstate or timestamp) are inserted into URL.
         * See discussion of "PROJECT_SCHEME" above.
         */
        public const string VIEW_CONFIGURATION_SCHEME = "ViewConfigurationScheme";

        /**
         * Controls how User objects are inserted into URLs. See discussion of "PROJECT_SCHEME"
         * above.
         * Valid values for this property are: SCHEME_NAME, SCHEME_ID
         */
        public const string USER_SCHEME = "UserScheme";

        /**
         * Controls how Group objects are inserted into URLs. See discussion of "PROJECT_SCHEME"
         * above.
         * Valid values for this property are: SCHEME_NAME, SCHEME_ID
         */
        public const string GROUP_SCHEME = "GroupScheme";

        /**
         * Controls how Folder objects are inserted into URLs. See discussion of the "PROJECT_SCHEME" above.
         * Valid values for this property are: SCHEME_NAME, SCHEME_ID
         */
        public const string FOLDER_SCHEME = "FolderScheme";

        /**
         * Controls how Property objects are inserted into URLs.
         * Valid values for this property are:
         * SCHEME_NAME, SCHEME_ID
         */
        public const string PROPERTY_SCHEME = "PropertyScheme";

        /**
         * Controls how Label objects are inserted into URLs. See
         * above.
         * Valid values for this property are: SCHEME_NAME, SCHEME_ID
         */
        public const string LABEL_SCHEME = "LabelScheme";

        /**
         * Controls how PromotionState objects are inserted into URLs. See
         * above.
         * Valid values for this property are: SCHEME_NAME, SCHEME_ID
         */
        public const string PROMOTION_STATE_SCHEME = "PromotionStateScheme";

        /**
         * Controls how items are inserted into URLs.
         * Valid values for this property are: SCHEME_NAME, SCHEME_ID
         */
        public const string ITEM_SCHEME = "ItemScheme";


        /// <summary>
        /// Values for the scheme keys; isNameBased treats only SCHEME_NAME as name form, so
        /// SCHEME_ID or any other value gives ID form, except in formatItem, which throws on a
        /// value that is neither.
        /// </summary>
        public const string SCHEME_NAME = "SchemeName";
        public const string SCHEME_ID = "SchemeID";

        /// <summary>
        /// Values for GUID, ENCRYPT and VIEW_CONFIGURATION; getBooleanProperty treats only YES as
        /// true, so NO, null or any other string means off.
        /// </summary>
        public const string YES = "yes";
        public const string NO = "no";

        /*
         * Revision identifier parameters
         */
        public const string REV_LABEL = "label";
        /// <summary>
        /// Parameter names that formatItem writes after '?' for a revision identifier; the ID
        /// variants are used when the identifier asks for IDs.
        /// </summary>
        public const string REV_LABEL_ID = "labelid";
        public const string REV_PSTATE = "pstate";
        public const string REV_PSTATE_ID = "pstateid";
        public const string REV_ASOF = "asof";
        public const string REV_VER = "ver";
        public const string REV_DOT = "dot";

        // Maps a "format key" (eg: "ItemScheme")
        // to a "format value" (eg: "SchemeName")
        private System.Collections.Hashtable m_formatKeys;

        /// <summary>
        /// The defaults give host:port server form with no user, password or encryption, view
        /// configurations included, and ID form for every object kind; setDefaultIDScheme fills the
        /// ten scheme keys, so all fifteen legal keys are present from the start.
        /// </summary>
        public TormeLinURLFormatter()
        {
            m_formatKeys = new System.Collections.Hashtable();
            m_formatKeys[GUID] = NO;
            // USER and PWD are stored with null values so they still appear in getFormatKeys;
            // formatServer treats null as unset.
            m_formatKeys[USER] = null;
            m_formatKeys[PWD] = null;
            m_formatKeys[ENCRYPT] = NO;
            m_formatKeys[VIEW_CONFIGURATION] = YES;
            this.setDefaultIDScheme();
        }

        /*
         * Strings
         */
        private const string EMPTY = "";
        /// <summary>
        /// Delimiters: ':' between user and password and before the port, '/' between levels, ';'
        /// before each parameter, '=' inside it, '@' after the user part, '?' before a revision or
        /// property reference, and '!' between view or group names in a hierarchy.
        /// </summary>
        private const char COLON = ':';
        private const char SLASH = '/';
        private const char SEMICOLON = ';';
        private const char EQUALS = '=';
        private const char AT = '@';
        private const char QUESTION_MARK = '?';
        private const char HIERARCHY_DELIM = '!';
        private const string GUID_SCHEME = "guid";
        private const string SCHEME_PARAM = "scheme";
        private const string ID_PARAM = "id";
        private const string PROP_PARAM = "prop";

        /// <summary>
        /// Static helper giving callers the same segment encoding used for names inside the URLs
        /// built here.
        /// </summary>
        public static string encode(string raw)
        {
            return Segment.encode(raw);
        }

        /// <summary>
        /// Only the fifteen keys known to isLegalKey are accepted, so the table never gains other
        /// keys; values, null included, are stored unchecked, and a bad scheme value shows up only
        /// later, as ID form or as an exception in formatItem.
        /// </summary>
        public virtual void setFormatProperty(string name, string value)
        {
            if (this.isLegalKey(name))
                this.m_formatKeys[name] = value;
            else
                throw new System.ArgumentException("Bad property name: " + name);
        }

        /// <summary>
        /// Returns null for an unknown key or an unset value.
        /// </summary>
        public virtual string getFormatProperty(object name)
        {
            object value = m_formatKeys[name];
            return (string)value;
        }

        /// <summary>
        /// Copies the keys into a new array, so callers cannot change the formatter through it; the
        /// order follows the Hashtable and is not fixed.
        /// </summary>
        public virtual object[] getFormatKeys()
        {
            System.Collections.Hashtable keys = this.m_formatKeys;
            object[] result = new object[keys.Count];
            keys.Keys.CopyTo(result, 0);
            return result;
        }

        /// <summary>
        /// Switches all ten scheme keys to name form at once while GUID, USER, PWD, ENCRYPT and
        /// VIEW_CONFIGURATION keep their values; call it before single setFormatProperty overrides,
        /// since it overwrites them.
        /// </summary>
        public virtual void setDefaultNameScheme()
        {
            m_formatKeys[PROJECT_SCHEME] = SCHEME_NAME;
            m_formatKeys[VIEW_SCHEME] = SCHEME_NAME;
            m_formatKeys[USER_SCHEME] = SCHEME_NAME;
            m_formatKeys[GROUP_SCHEME] = SCHEME_NAME;
            m_formatKeys[FOLDER_SCHEME] = SCHEME_NAME;
            m_formatKeys[PROPERTY_SCHEME] = SCHEME_NAME;
            m_formatKeys[LABEL_SCHEME] = SCHEME_NAME;
            m_formatKeys[PROMOTION_STATE_SCHEME] = SCHEME_NAME;
            m_formatKeys[ITEM_SCHEME] = SCHEME_NAME;
            m_formatKeys[VIEW_CONFIGURATION_SCHEME] = SCHEME_NAME;
        }

        /// <summary>
        /// Same as setDefaultNameScheme but with ID form; the constructor calls it, which makes ID
        /// form the default.
        /// </summary>
        public virtual void setDefaultIDScheme()
        {
            m_formatKeys[PROJECT_SCHEME] = SCHEME_ID;
            m_formatKeys[VIEW_SCHEME] = SCHEME_ID;
            m_formatKeys[USER_SCHEME] = SCHEME_ID;
            m_formatKeys[GROUP_SCHEME] = SCHEME_ID;
            m_formatKeys[FOLDER_SCHEME] = SCHEME_ID;
            m_formatKeys[PROPERTY_SCHEME] = SCHEME_ID;
            m_formatKeys[LABEL_SCHEME] = SCHEME_ID;
            m_formatKeys[PROMOTION_STATE_SCHEME] = SCHEME_ID;
            m_formatKeys[ITEM_SCHEME] = SCHEME_ID;
            m_formatKeys[VIEW_CONFIGURATION_SCHEME] = SCHEME_ID;
        }

        /// <summary>
        /// Lists the fifteen keys the constructor fills; a key added here without a default stays
        /// absent until set, and getFormatProperty returns null for it.
        /// </summary>
        private bool isLegalKey(string key)
        {
            return key != null
                && (StringImpl.equals(key, GUID)
                    || StringImpl.equals(key, USER)
                    || StringImpl.equals(key, PWD)
                    || StringImpl.equals(key, ENCRYPT)
                    || StringImpl.equals(key, VIEW_CONFIGURATION)
                    || StringImpl.equals(key, VIEW_CONFIGURATION_SCHEME)
                    || StringImpl.equals(key, PROJECT_SCHEME)
                    || StringImpl.equals(key, VIEW_SCHEME)
                    || StringImpl.equals(key, USER_SCHEME)
                    || StringImpl.equals(key, GROUP_SCHEME)
                    || StringImpl.equals(key, FOLDER_SCHEME)
                    || StringImpl.equals(key, PROPERTY_SCHEME)
                    || StringImpl.equals(key, LABEL_SCHEME)
                    || StringImpl.equals(key, PROMOTION_STATE_SCHEME)
                    || StringImpl.equals(key, ITEM_SCHEME));
        }

        /// <summary>
        /// True only if the stored value equals YES; null, NO or any other text reads as false, so
        /// an unset key means off.
        /// </summary>
        private bool getBooleanProperty(string name)
        {
            string value = this.getFormatProperty(name);
            return value != null && StringImpl.equals(value, YES);
        }

        /// <summary>
        /// True only for SCHEME_NAME; null, SCHEME_ID or any other value makes the callers use ID
        /// form.
        /// </summary>
        private bool isNameBased(string name)
        {
            string value = this.getFormatProperty(name);
            return value != null && StringImpl.equals(value, SCHEME_NAME);
        }

        /// <summary>
        /// Writes ';param=value' without encoding, so callers encode names first; IDs and fixed
        /// words are written as they are.
        /// </summary>
        private void appendParam(System.Text.StringBuilder buf,
                                 string param,
                                 string value)
        {
            buf.Append(SEMICOLON);
            buf.Append(param);
            buf.Append(EQUALS);
            buf.Append(value);
        }

        /// <summary>
        /// Like appendParam but starts with '?'; formatItem calls it at most once per URL, since
        /// only one revision branch runs.
        /// </summary>
        private void appendIdentifier(System.Text.StringBuilder buf,
                                      string param,
                                      string value)
        {
            buf.Append(QUESTION_MARK);
            buf.Append(param);
            buf.Append(EQUALS);
            buf.Append(value);
        }

        /// <summary>
        /// Walks getParentView up to the top, inserting each view at the front so the list runs
        /// top-down, then joins the encoded names with '!'; a view Dev whose parent Main has no
        /// parent gives 'Main!Dev'.
        /// </summary>
        private string getEncodedViewHierarchy(TormeLin.View view)
        {
            System.Collections.ArrayList views = new System.Collections.ArrayList();
            for (TormeLin.View aview = view; aview != null; aview = aview.getParentView())
                views.Insert(0, aview);

            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            for (int i = 0; i < views.Count; i++)
            {
                if (i > 0)
                    buf.Append(HIERARCHY_DELIM);
                TormeLin.View acct = (TormeLin.View)views[i];
                buf.Append(Segment.encode(acct.getName()));
            }
            return buf.ToString();
        }

        /// <summary>
        /// Like the view hierarchy, but the walk stops after the group whose isRoot is true, so
        /// that group's name comes first; root All with child Staff and grandchild Ops gives
        /// 'All!Staff!Ops' for Ops. Being static, it reads no formatter settings.
        /// </summary>
        public static string getEncodedGroupHierarchy(TormeLin.Group account)
        {
            System.Collections.ArrayList groups = new System.Collections.ArrayList();
            TormeLin.Group agroup = account;
            while (agroup != null)
            {
                groups.Insert(0, agroup);
                if (!agroup.isRoot())
                    agroup = agroup.getParent();
                else agroup = null;
            }
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            for (int i = 0; i < groups.Count; i++)
            {
                if (i > 0)
                    buf.Append(HIERARCHY_DELIM);
                TormeLin.Group acct = (TormeLin.Group)groups[i];
                buf.Append(Segment.encode(acct.getName()));
            }
            return buf.ToString();
        }

        private string getEncodedFolderHierarchy(TormeLin.Folder root, TormeLin.Folder relative, bool useID)
        {
            // With no relative folder only the root's encoded name is returned.
            if (relative == null)
                return Segment.encode(root.getName());

            System.Collections.ArrayList views = new System.Collections.ArrayList();

            // Walks up from 'relative' and stops at the folder equal to root by isEqualTo, so root
            // itself is left out; if root is never met the walk goes on to the top folder.
            TormeLin.Folder descendant;
            for (descendant = relative; descendant != null; descendant = descendant.getParentFolder())
            {
                if (((TormeLin.Item)descendant).isEqualTo((TormeLin.Item)root))
                {
                    break;
                }
                views.Insert(0, descendant);
            }

            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            // Joins the collected folders top-down with '/'; for root R containing A containing B
            // and relative B, the result is 'A/B' by name, or
            // '11;ns=Folder;scheme=id/12;ns=Folder;scheme=id' by ID when A and B have item IDs 11
            // and 12.
            for (int i = 0; i < views.Count; i++)
            {
                if (i > 0)
                    buf.Append(SLASH);
                TormeLin.Folder acct = (TormeLin.Folder)views[i];
                if (useID)
                {
                    buf.Append(System.Convert.ToString(((TormeLin.Item)acct).getItemID()));
                    this.appendParam(buf, "ns", "Folder");
                    this.appendParam(buf, SCHEME_PARAM, ID_PARAM);
                }
                else buf.Append(Segment.encode(acct.getName()));
            }
            return buf.ToString();
        }

        public virtual string formatServer(TormeLin.Server server)
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            buf.Append("tormelin");
            buf.Append(COLON);
            buf.Append(SLASH);
            buf.Append(SLASH);
            string user = this.getFormatProperty(USER);
            string pwd = this.getFormatProperty(PWD);
            bool userAdded = false;
            // PWD is used only with a non-empty USER; an empty but non-null PWD still writes the
            // colon, giving 'u1:@'.
            if (user != null && !StringImpl.equals(user, EMPTY))
            {
                buf.Append(Segment.encode(user));
                if (pwd != null)
                {
                    buf.Append(COLON);
                    buf.Append(Segment.encode(pwd));
                }
                userAdded = true;
            }
            if (this.getBooleanProperty(ENCRYPT))
            {
                TormeLin.Server.EncryptionAlgorithm enc = server.getEncryptionAlgorithm();
                if (enc != TormeLin.Server.EncryptionAlgorithm.NULL)
                {
                    this.appendParam(buf, "encrypt", enc.getDisplayName());
                    userAdded = true;
                }
            }
            if (userAdded)
                buf.Append(AT);
            if (this.getBooleanProperty(GUID))
            {
                buf.Append(server.getRepositoryID().getCanonicalFormat());
                this.appendParam(buf, ID_PARAM, GUID_SCHEME);
            }
            else
            {
                buf.Append(server.getAddress());
                buf.Append(COLON);
                buf.Append(System.Convert.ToString(server.getPort()));
            }
            return buf.ToString();
        }

        public virtual string formatProject(TormeLin.Project project)
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            TormeLin.Server server = project.getServer();
            buf.Append(this.formatServer(server));
            buf.Append(SLASH);
            if (this.isNameBased(PROJECT_SCHEME))
                buf.Append(Segment.encode(project.getName()));
            else
            {
                buf.Append(System.Convert.ToString(project.getID()));
                this.appendParam(buf, "ns", "Project");
                this.appendParam(buf, SCHEME_PARAM, ID_PARAM);
            }
            return buf.ToString();
        }

        /// <summary>
        /// Project URL, '/', then the '!'-joined view path or the view ID with ns and scheme
        /// parameters, then at most one configuration parameter when VIEW_CONFIGURATION is on and
        /// the view is not at its tip. URLs built on a view, such as folders, items, labels and
        /// promotion states, carry these parameters inside their view part.
        /// </summary>
        public virtual string formatView(TormeLin.View view)
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            TormeLin.Project project = view.getProject();
            buf.Append(this.formatProject(project));
            buf.Append(SLASH);
            if (this.isNameBased(VIEW_SCHEME))
                buf.Append(this.getEncodedViewHierarchy(view));
            else
            {
                buf.Append(System.Convert.ToString(view.getID()));
                this.appendParam(buf, "ns", "View");
                this.appendParam(buf, SCHEME_PARAM, ID_PARAM);
            }

            if (this.getBooleanProperty(VIEW_CONFIGURATION))
            {
                // VIEW_CONFIGURATION_SCHEME chooses 'cfgl' or 'cfgp' with a name against 'cfglid'
                // or 'cfgpid' with an ID; a time-based configuration always writes 'cfgd' with the
                // time as an ISO 8601 GMT string.
                bool namebased = this.isNameBased(VIEW_CONFIGURATION_SCHEME);
                TormeLin.ViewConfiguration cfg = view.getConfiguration();
                if (cfg.isTip())
                {
                    // default configuration, no params
                }
                else if (cfg.isTimeBased())
                    this.appendParam(buf, "cfgd", ISO8601.toGMTString(cfg.getTime().toJavaMsec()));
                else if (cfg.isLabelBased())
                {
                    // Name form needs the label among the view's active labels, matched by ID; if
                    // none matches, formatting ends with an exception instead of writing the ID.
                    if (namebased)
                    {
                        TormeLin.Label label = null;
                        TormeLin.Label[] labels = view.getActiveLabels();
                        for (int i = 0; i < labels.Length; i++)
                            if (labels[i].getID() == cfg.getLabel().getID())
                            {
                                label = labels[i];
                                break;
                            }
                        if (label != null)
                            this.appendParam(buf, "cfgl", Segment.encode(label.getName()));
                        else throw new System.Exception("Unknown view configuration label ID: " + cfg.getLabel().getID());
                    }
                    else this.appendParam(buf, "cfglid", System.Convert.ToString(cfg.getLabel().getID()));
                }
                else if (cfg.isPromotionStateBased())
                {
                    // Name form looks the state up by ID among the view's promotion model states
                    // and throws if it is missing, as for labels.
                    if (namebased)
                    {
                        TormeLin.PromotionState state = null;
                        int sid = cfg.getPromotionState().getID();
                        TormeLin.PromotionState[] states = view.getPromotionModel().getPromotionStates();
                        for (int i = 0; i < states.Length; i++)
                        {
                            if (states[i].getID() == sid)
                            {
                                state = states[i];
                                break;
                            }
                        }
                        if (state != null)
                            this.appendParam(buf, "cfgp", Segment.encode(state.getName()));
                        else throw new System.Exception("Unknown view configuration promotionstate ID: " +
                                                         cfg.getPromotionState().getID());
                    }
                    else this.appendParam(buf, "cfgpid", System.Convert.ToString(cfg.getPromotionState().getID()));
                }
                else throw new System.Exception("Unknown view configuration type: " + cfg); // should never occur
            }

            return buf.ToString();
        }

        /// <summary>
        /// Users always get ';ns=User', the value of the USER constant; only the ID form adds
        /// ';scheme=id'.
        /// </summary>
        public virtual string formatUser(TormeLin.User user)
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            TormeLin.Server server = user.getServer();
            buf.Append(this.formatServer(server));
            buf.Append(SLASH);
            if (this.isNameBased(USER_SCHEME))
            {
                buf.Append(Segment.encode(user.getName()));
                this.appendParam(buf, "ns", USER);
            }
            else
            {
                buf.Append(System.Convert.ToString(user.getID()));
                this.appendParam(buf, "ns", USER);
                this.appendParam(buf, SCHEME_PARAM, ID_PARAM);
            }
            return buf.ToString();
        }

        /// <summary>
        /// Groups are always written by ID, whatever the settings, e.g. '.../5;ns=Group;scheme=id'
        /// for group 5.
        /// </summary>
        public virtual string formatGroup(TormeLin.Group group)
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            TormeLin.Server server = group.getServer();
            buf.Append(this.formatServer(server));
            buf.Append(SLASH);
            buf.Append(System.Convert.ToString(group.getID()));
            this.appendParam(buf, "ns", "Group");
            this.appendParam(buf, SCHEME_PARAM, ID_PARAM);
            return buf.ToString();
        }

        /// <summary>
        /// Types are always written by encoded name with ';ns=Type' and no scheme parameter;
        /// property, filter and query URLs start with this.
        /// </summary>
        public virtual string formatType(TormeLin.Type type)
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            TormeLin.Server server = type.getServer();
            buf.Append(this.formatServer(server));
            buf.Append(SLASH);
            buf.Append(Segment.encode(type.getName()));
            this.appendParam(buf, "ns", "Type");
            return buf.ToString();
        }

        /// <summary>
        /// The relative folder is checked first, so an unrelated one throws before anything is
        /// built. A folder with no parent gives only the view URL and '/'; any other result ends in
        /// '/', e.g. folder B in A under the root, by name and without a relative folder, gives the
        /// view URL followed by '/A/B/'.
        /// </summary>
        public virtual string formatFolder(TormeLin.Folder folder, TormeLin.Folder relativeTo)
        {
            relativeTo = this.getValidRelativeFolder(folder, relativeTo);
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            TormeLin.View view = ((TormeLin.ViewMember)folder).getView();
            buf.Append(this.formatView(view));
            buf.Append(SLASH);
            if (folder.getParentFolder() != null)
            {
                bool namebased = this.isNameBased(FOLDER_SCHEME);
                // With a relative folder, the path from the root down to it is written unless it
                // is the root itself, then only the folder's own name or ID, marked ';scope=full'.
                if (relativeTo != null)
                {
                    if (relativeTo.getParentFolder() != null)
                    {
                        if (namebased)
                            buf.Append(this.getEncodedFolderHierarchy(view.getRootFolder(), relativeTo, false));
                        else buf.Append(this.getEncodedFolderHierarchy(view.getRootFolder(), relativeTo, true));
                        buf.Append(SLASH);
                    }
                    if (namebased)
                        buf.Append(Segment.encode(folder.getName()));
                    else
                    {
                        buf.Append(System.Convert.ToString(((TormeLin.Item)folder).getItemID()));
                        this.appendParam(buf, "ns", "Folder");
                        this.appendParam(buf, SCHEME_PARAM, ID_PARAM);
                    }
                    this.appendParam(buf, "scope", "full");
                }
                else
                {
                    if (namebased)
                        buf.Append(this.getEncodedFolderHierarchy(view.getRootFolder(), folder, false));
                    else buf.Append(this.getEncodedFolderHierarchy(view.getRootFolder(), folder, true));
                }
                buf.Append(SLASH);
            }
            return buf.ToString();
        }

        /// <summary>
        /// Type URL, '/', then the encoded property name or its ID, always with ';ns=Property';
        /// only the ID form adds ';scheme=id'.
        /// </summary>
        public virtual string formatProperty(TormeLin.Property property)
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            TormeLin.Type type = property.getType();
            buf.Append(this.formatType(type));
            buf.Append(SLASH);
            if (this.isNameBased(PROPERTY_SCHEME))
            {
                buf.Append(Segment.encode(property.getName()));
                this.appendParam(buf, "ns", "Property");
            }
            else
            {
                buf.Append(System.Convert.ToString(property.getID()));
                this.appendParam(buf, "ns", "Property");
                this.appendParam(buf, SCHEME_PARAM, ID_PARAM);
            }
            return buf.ToString();
        }

        /// <summary>
        /// Returns null when the item is not an Item, when no folder is given or when the folder is
        /// the item itself; returns the folder only if it is a proper ancestor, compared by
        /// reference while walking getParentFolder; any other folder throws ArgumentException.
        /// </summary>
        private TormeLin.Folder getValidRelativeFolder(TormeLin.ViewMember item, TormeLin.Folder f)
        {
            if (!(item is TormeLin.Item))
                return null;
            if (f == null)
                return null;
            if (item == f)
                return null;
            for (TormeLin.Folder parent = ((TormeLin.Item)item).getParentFolder(); parent != null; parent = parent.getParentFolder())
                if (f == parent) return f;
            throw new System.ArgumentException("The specified relative folder is not in the item's folder hierarchy.");
        }

        /// <summary>
        /// Files and folders are treated as the default namespace in name form, so formatItem
        /// leaves their ns and scheme parameters out.
        /// </summary>
        private static bool isFileOrFolder(TormeLin.ViewMember item)
        {
            if (item == null)
                return false;
            return (item is TormeLin.File || item is TormeLin.Folder);
        }

        /**
         * If 'relativeTo' is a folder in the item's folder hierarchy, the item is appended to the URL of
         * that folder and the parameter "scope=full" is added. Otherwise the item is appended to the URL of
         * its parent folder; an item without a parent folder is formatted as its view followed by a slash.
         * With the name scheme, the parameter "ns" is not inserted for "file" and "folder" items, since they
         * are assumed to be the default namespaces.
         */
        public virtual string formatItem(TormeLin.ViewMember item, TormeLin.Folder relativeTo, RevisionIdentifier identifier)
        {
            // The prefix is the relative folder's URL, else the parent folder's URL, both ending
            // in '/', else the view URL and '/' for an item without a parent folder; such a root
            // item gets no name or ID, only the revision part.
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            bool rootItem = false;
            TormeLin.Folder valid = this.getValidRelativeFolder(item, relativeTo);
            if (valid != null)
                buf.Append(this.formatFolder(valid, null));
            else
            {
                TormeLin.Folder parent = (item is TormeLin.Item ? ((TormeLin.Item)item).getParentFolder() : null);
                if (parent == null)
                {
                    buf.Append(this.formatView(item.getView()));
                    buf.Append(SLASH);
                    rootItem = true;
                }
                else
                    buf.Append(this.formatFolder(parent, null));
            }
            if (!rootItem)
            {
                // ITEM_SCHEME is compared directly here, so a value that is neither SCHEME_NAME
                // nor SCHEME_ID, null included, throws 'Bad item format' instead of falling back
                // to ID form.
                string itemnameOrScheme = this.getFormatProperty(ITEM_SCHEME);
                if (StringImpl.equals(itemnameOrScheme, SCHEME_NAME))
                {
                    /*
					 * append itemname if 'itemnameOrScheme' set to 'name', and append item id if it is set to 'id'
				   */
                    TormeLin.Property pdesc = null;
                    // The name comes from the first property of the item's type flagged as primary
                    // descriptor; a type without one throws.
                    TormeLin.Type type = ((TormeLin.TypedResource)item).getType();
                    TormeLin.Property[] props = (TormeLin.Property[])((TormeLin.TormeLinCollection)type.getProperties()).toArray(new TormeLin.Property[0]);
                    for (int i = 0; i < props.Length; i++)
                        if (props[i].isPrimaryDescriptor())
                        {
                            pdesc = props[i];
                            break;
                        }
                    if (pdesc == null)
                        throw new System.Exception("Primary descriptor not found for item of type: " + type.getDisplayName());
                    string itemname = TormeLinURLFormatter.getItemName(item, pdesc);
                    buf.Append(Segment.encode(itemname));
                    if (!isFileOrFolder(item))
                    {
                        this.appendParam(buf, "ns", type.getName());
                        this.appendParam(buf, SCHEME_PARAM, "name");
                    }
                }
                else if (StringImpl.equals(itemnameOrScheme, SCHEME_ID))
                {
                    // ID form always adds ns and scheme, even for files and folders; item 42 of a
                    // type named File under folder URL F gives F followed by
                    // '42;ns=File;scheme=id'.
                    TormeLin.Type type = ((TormeLin.TypedResource)item).getType();
                    buf.Append(System.Convert.ToString(item.getID()));
                    this.appendParam(buf, "ns", type.getName());
                    this.appendParam(buf, SCHEME_PARAM, ID_PARAM);
                }
                else throw new System.Exception("Bad item format");

                // The ';scope=full' marks that the prefix came from the relative folder rather
                // than the parent folder.
                if (valid != null)
                    this.appendParam(buf, "scope", "full");

                /* Appending separator if item is a container of another item */
                if (item is TormeLin.Folder) buf.Append(SLASH);
            }

            // At most one revision part is added: a label or promotion state by ID or name, a date
            // as an ISO 8601 GMT 'asof', a version number or a dot notation. A null label, state
            // or date adds nothing, and an identifier of no known kind throws; version 3 appends
            // '?ver=3'.
            if (identifier != null)
                if (identifier.isLabelBased())
                {
                    TormeLin.Label label = identifier.getLabel();
                    if (label != null)
                        if (identifier.useID()) this.appendIdentifier(buf, REV_LABEL_ID, System.Convert.ToString(label.getID()));
                        else this.appendIdentifier(buf, REV_LABEL, label.getName());
                }
                else if (identifier.isPromotionBased())
                {
                    TormeLin.PromotionState state = identifier.getPromotionState();
                    if (state != null)
                        if (identifier.useID()) this.appendIdentifier(buf, REV_PSTATE_ID, System.Convert.ToString(state.getID()));
                        else this.appendIdentifier(buf, REV_PSTATE, state.getName());
                }
                else if (identifier.isDateBased())
                {
                    TormeLin.util.DateTime date = identifier.getDate();
                    if (date != null)
                        this.appendIdentifier(buf, REV_ASOF, ISO8601.toGMTString(date.toJavaMsec()));
                }
                else if (identifier.isVersionBased())
                    this.appendIdentifier(buf, REV_VER, System.Convert.ToString(identifier.getVersion()));
                else if (identifier.isDotNotationBased())
                    this.appendIdentifier(buf, REV_DOT, identifier.getDotNotation());
                else throw new System.Exception("Invalid RevisionIdentifier");
            return buf.ToString();
        }

        /// <summary>
        /// View URL, '/', then the encoded label name or the label ID, always with ';ns=Label'; the
        /// view part may carry configuration parameters.
        /// </summary>
        public virtual string formatLabel(TormeLin.Label label)
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            TormeLin.View view = label.getView();
            buf.Append(this.formatView(view));
            buf.Append(SLASH);
            if (this.isNameBased(LABEL_SCHEME))
            {
                buf.Append(Segment.encode(label.getName()));
                this.appendParam(buf, "ns", "Label");
            }
            else
            {
                buf.Append(System.Convert.ToString(label.getID()));
                this.appendParam(buf, "ns", "Label");
                this.appendParam(buf, SCHEME_PARAM, ID_PARAM);
            }
            return buf.ToString();
        }

        /// <summary>
        /// The view is reached through the state's promotion model; the rest has the same shape as
        /// formatLabel with ';ns=PromotionState'.
        /// </summary>
        public virtual string formatPromotionState(TormeLin.PromotionState state)
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            TormeLin.View view = state.getPromotionModel().getView();
            buf.Append(this.formatView(view));
            buf.Append(SLASH);
            if (this.isNameBased(PROMOTION_STATE_SCHEME))
            {
                buf.Append(Segment.encode(state.getName()));
                this.appendParam(buf, "ns", "PromotionState");
            }
            else
            {
                buf.Append(System.Convert.ToString(state.getID()));
                this.appendParam(buf, "ns", "PromotionState");
                this.appendParam(buf, SCHEME_PARAM, ID_PARAM);
            }
            return buf.ToString();
        }

        /// <summary>
        /// Filters and queries are always written by ID under their type's URL, e.g. the type URL
        /// followed by '/9;ns=Filter;scheme=id'.
        /// </summary>
        public virtual string formatFilter(TormeLin.Filter filter)
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            TormeLin.Type type = filter.getType();
            buf.Append(this.formatType(type));
            buf.Append(SLASH);
            buf.Append(System.Convert.ToString(filter.getID()));
            this.appendParam(buf, "ns", "Filter");
            this.appendParam(buf, SCHEME_PARAM, ID_PARAM);
            return buf.ToString();
        }

        /// <summary>
        /// Same shape as formatFilter with ';ns=Query'.
        /// </summary>
        public virtual string formatQuery(TormeLin.Query query)
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            TormeLin.Type type = query.getType();
            buf.Append(this.formatType(type));
            buf.Append(SLASH);
            buf.Append(System.Convert.ToString(query.getID()));
            this.appendParam(buf, "ns", "Query");
            this.appendParam(buf, SCHEME_PARAM, ID_PARAM);
            return buf.ToString();
        }

        /// <summary>
        /// A text descriptor gives the value's ToString and an integer descriptor gives the integer
        /// as decimal text; any other property kind throws with its type name.
        /// </summary>
        public static string getItemName(TormeLin.ViewMember item, TormeLin.Property pdesc)
        {
            if (pdesc is TormeLin.TextProperty)
                return item.getValue(pdesc).ToString();
            else if (pdesc is TormeLin.IntegerProperty)
                return System.Convert.ToString(((TormeLin.TypedResource)item).getIntegerValue(pdesc));
            else
                throw new System.Exception("primary descriptors of type: " + pdesc.getType().getName()
                                                 + " are not supported");
        }

        /*
         * Replaces an existing property reference, and anything after it,
         * with a reference to the given property.
         */
        private string appendPropertyReference(string url, TormeLin.Property prop)
        {
            // Keeps the URL up to an existing '?prop=' and writes '?prop=' with the property name
            // after it, so 'U?prop=a' with property b becomes 'U?prop=b', while a URL without
            // '?prop=' gains it at the end.
            System.Text.StringBuilder newurl = new System.Text.StringBuilder();
            string _string = "" + QUESTION_MARK + PROP_PARAM + EQUALS;
            int idx = url.IndexOf(_string);
            if (idx > 0)
                newurl.Append(url.Substring(0, (idx) - (0)));
            else
                newurl.Append(url);
            this.appendIdentifier(newurl, PROP_PARAM, prop.getName());
            return newurl.ToString();
        }

        public override string ToString()
        {
            return ObjectImpl.jloToString(this);
        }
    }
}
