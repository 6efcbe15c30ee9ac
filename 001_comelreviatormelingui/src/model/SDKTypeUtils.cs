/*
 * Helpers for a GUI model built on the com.tormelin SDK. They sort SDK types and properties into
 * kinds, read server, view and type details out of item URLs, create new items and child items
 * with default values, and build default filters for a component type. The type checks build on
 * each other: isTabbedComponent, isCustomComponent and getSupportedTypeComponents combine
 * single-kind checks such as isFolder and isTask, and isTreeType depends on
 * getParentIDProperyName. The URL helpers share the two scheme prefixes, so getServerAddressPort,
 * getServerGUID and getTypeName return null for a URL that starts with neither.
 * createDefaultFilters first asks the FilterSpec table for predefined filters and otherwise builds
 * one temporary filter, which lets createDefaultFilter take element zero.
 */
using System;
namespace com.elrevia.tormelin.gui.model
{
	
	public partial class SDKTypeUtils
	{
		/// <summary>
		/// Generic parent-link property name, used for tree types that are not topics, tasks or
		/// requirements, and only when the type actually defines it.
		/// </summary>
		public const System.String DEFAULT_PARENT_ID = "ParentID";
		
		/// <summary>
		/// Folder name that isRegistryFolder matches exactly; SDK_System below plays the same role
		/// for projects in isSDKSystemProject.
		/// </summary>
		private const System.String SDK_Registry = "__Registry__";
		private const System.String REGISTRY_TYPE_NAME = "Registry";
		private const System.String SDK_System = "__System__";
		public const System.String NOTIFICATIONIDS_PROPERTY_NAME = "NotificationIDs";

		private static FiltColumn[] FileFolderFilterColumns;

		/// <summary>
		/// Predefined default filters; none are defined, so createDefaultFilters builds the
		/// temporary filter for every type.
		/// </summary>
		private static FilterSpec[] definedFilterSpecs = new FilterSpec[0];


		//----------------------------------------------------
		// Utility methods
		//----------------------------------------------------
		
		public static bool  hasLicenseForDefaultComponents(com.tormelin.Server server)
		{
			// Any exception thrown while reading the server's types is swallowed, so a failure
			// gives the same answer as finding no matching type.
			try
			{
				com.tormelin.TypeCollection tc = server.getTypes();
				for (int i = 0; i < tc.size(); i++)
				{
					com.tormelin.Type t = (com.tormelin.Type) tc.get(i);
					// isTabbedComponent accepts folders, so they are excluded here: the first
					// non-folder tabbed component type found returns true.
					if (isTabbedComponent(t) && !isFolder(t))
						return true;
				}
			}
			catch (System.Exception)
			{
			}
			return false;
		}

		
		/// <summary>
		/// IDs come back in the same order as the users, and an empty array gives an empty array.
		/// </summary>
		public static int[] getIdsFromUsers(com.tormelin.User[] users)
		{
			int[] ids = new int[users.Length];
			for (int i = 0; i < users.Length; i++)
				ids[i] = users[i].getID();
			return ids;
		}

		
		/// <summary>
		/// The result follows the order of names, with one lookup in the type's full property
		/// collection per name.
		/// </summary>
		public static com.tormelin.PropertyCollection getProperties(com.tormelin.Type type, System.String[] names)
		{
			com.tormelin.PropertyCollection props = new com.tormelin.PropertyCollection();
			com.tormelin.PropertyCollection allProps = type.getProperties();
			for (int i = 0; i < names.Length; i++)
				props.add(allProps.find(names[i]));
			return props;
		}
		
		
		/// <summary>
		/// A view counts as read-only if it is a recycle bin, if it is flagged read-only, or if its
		/// configuration is not the tip.
		/// </summary>
		public static bool  isViewRO(com.tormelin.View view)
		{
			return view is com.tormelin.RecycleBin || view.isReadOnly() || !view.getConfiguration().isTip();
		}
		
		/// <summary>
		/// Turns the SDK runtime exception from toTormeLinItem into null, so callers check for null
		/// instead of catching.
		/// </summary>
		public static com.tormelin.ViewMember toTormeLinItemOrNull(com.tormelin.LinkValue lv)
		{
			try
			{
				return lv.toTormeLinItem();
			}
			catch (com.tormelin.exceptions.SDKRuntimeException)
			{
				return null;
			}
		}
		
		/// <summary>
		/// True only for a folder named SDK_Registry whose parent is a root folder. For example,
		/// root/__Registry__ is true, while root/a/__Registry__ and the root itself are false.
		/// </summary>
		public static bool  isRegistryFolder(com.tormelin.Folder folder)
		{
			com.tormelin.Folder parent = folder.getParentFolder();
			if (parent == null)
				return false;
			if (parent.getParentFolder() != null)
				return false;
        return String.Equals(folder.getName(),SDK_Registry);
		}

		
		public static bool  isSDKSystemProject(com.tormelin.Project p)
		{
			// Exact, case-sensitive name comparison.
			return System.String.Equals(p.getName(), SDK_System);
		}

        /// <summary>
        /// Looks up each code in order, so the result has one slot per code at the same index.
        /// </summary>
        public static com.tormelin.EnumeratedValue[] getEnumeratedValues(com.tormelin.EnumeratedProperty p, int[] codes)
		{
			com.tormelin.EnumeratedValue[] values = new com.tormelin.EnumeratedValue[codes.Length];
			for (int i = 0; i < codes.Length; i++)
				values[i] = p.findValue(codes[i]);
			return values;
		}


		public static int[] getCodes(com.tormelin.EnumeratedValue[] values)
		{
			int[] codes = new int[values.Length];
			for (int i = 0; i < values.Length; i++)
				codes[i] = values[i].getCode();
			return codes;
		}

		/// <summary>
		/// Reads p's current value on vm as one integer. A user property gives the user's ID, an
		/// enumerated property gives the code of its first value, and any other property, a null
		/// user or an empty value list gives -1.
		/// </summary>
		public static int getCodeForEnumOrUserProp(com.tormelin.ViewMember vm, com.tormelin.Property p)
		{
			int origCode = - 1;
			if (isUserProperty(p))
			{
				com.tormelin.User user = (com.tormelin.User) vm.getValue(p);
				if (user != null)
					origCode = user.getID();
			}
			else if (p is com.tormelin.EnumeratedProperty)
			{
				com.tormelin.EnumeratedValue[] values = (com.tormelin.EnumeratedValue[]) vm.getValue(p);
				if (values.Length > 0)
					origCode = values[0].getCode();
			}
			return origCode;
		}
		
		
		public static int[] getCodes(com.tormelin.User[] values)
		{
			int[] codes = new int[values.Length];
			for (int i = 0; i < values.Length; i++)
				codes[i] = values[i].getID();
			return codes;
		}
		
		public static int[] getCodes(com.tormelin.Group[] values)
		{
			int[] codes = new int[values.Length];
			for (int i = 0; i < values.Length; i++)
				codes[i] = values[i].getID();
			return codes;
		}
		
		/// <summary>
		/// Null is not restricted; the restricted kinds are whiteboard, plan, concept, test and
		/// test run.
		/// </summary>
		public static bool  isRestrictedType(com.tormelin.Type type)
		{
			if (type == null)
				return false;
			return (isWhiteBoard(type) || isPlan(type) || isConcept(type) || isTest(type) || isTestRun(type));
		}
		
		/// <summary>
		/// Name-based counterpart of the Type overload, matched exactly and case-sensitively, so
		/// the two lists must stay in step.
		/// </summary>
		public static bool  isRestrictedType(System.String typeName)
		{
			return (System.String.Equals(typeName, "Whiteboard") || System.String.Equals(typeName, "Plan") || System.String.Equals(typeName, "Test") || System.String.Equals(typeName, "TestRun") || System.String.Equals(typeName,"Concept"));
		}

		/// <summary>
		/// Only internal links to TormeLin items are checked. Every other link counts as not
		/// restricted.
		/// </summary>
		public static bool  isRestrictedType(com.tormelin.LinkValue lv)
		{
			if (!lv.isTormeLinLink())
				return false;
			System.String url = lv.getURL();
			if (!lv.isInternalLink())
				return false;
			// The link's type is cast to Type and judged by the Type overload.
			return isRestrictedType((com.tormelin.Type) lv.getType());
		}
		
		public static System.String getALMorTormeLinUrlPrefix(System.String url)
		{
			// The ALM prefix is tested first, and a URL matching neither prefix gives null, which
			// getServerAddressPort and getServerGUID use to reject it.
			if (isALMUri(url))
				return ALMUriPrefix;
			else if (isTormeLinUri(url))
				return TormeLinUriPrefix;
			return null;
		}
		
		public static bool  isALMUri(System.String uri)
		{
			// Ordinal comparison, so the prefix must match case exactly; a null URI is false.
			if (uri != null)
				return uri.StartsWith(ALMUriPrefix, System.StringComparison.Ordinal);
			return false;
		}
		
		public static bool  isTormeLinUri(System.String uri)
		{
			if (uri != null)
				return uri.StartsWith(TormeLinUriPrefix, System.StringComparison.Ordinal);
			return false;
		}
		
		/// <summary>
		/// Takes the text after the last ";ns=" before any "?dot=" query, up to the next ';' or the
		/// end. For example, "&lt;prefix&gt;host:port/x;ns=Topic;v=1" gives "Topic". Without ";ns="
		/// or a known prefix the result is null.
		/// </summary>
		public static System.String getTypeName(System.String url)
		{
			if (isALMUri(url) || isTormeLinUri(url))
			{
				int queryStart = url.LastIndexOf("?dot=");
				if (queryStart == - 1)
					queryStart = url.Length;
				int nsIdx = url.LastIndexOf(";ns=", queryStart);
				if (nsIdx >= 0)
				{
					queryStart = url.IndexOf(";", nsIdx + 4);
					if (queryStart == - 1)
						return url.Substring(nsIdx + 4);
					else
						return url.Substring(nsIdx + 4, (queryStart) - (nsIdx + 4));
				}
			}
			return null;
		}

		
		/// <summary>
		/// Removes the prefix, cuts the rest at the first '/' and then at any '?', and splits what
		/// remains at the first ':'. For example, "&lt;prefix&gt;srv:8222/rest" gives {"srv",
		/// "8222"}. The port stays a string; isSameServer parses it.
		/// </summary>
		public static System.String[] getServerAddressPort(System.String url)
		{
			System.String alm = getALMorTormeLinUrlPrefix(url);
			if (alm == null)
				return null;
			// A URL no longer than its prefix has no server part to read, so it gives null.
			if (url.Length < alm.Length + 1)
				return null;
			url = url.Substring(alm.Length);
			//http://127.0.0.1:8222/286.207.56475/!ST15165/?dot=VIEW;ver=2616
			int slash = url.IndexOf("/");
			if (slash != - 1)
				url = url.Substring(0, (slash) - (0));
			int query = url.IndexOf("?");
			if (query != - 1)
				url = url.Substring(0, (query) - (0));
			int colon = url.IndexOf(":");
			// A server part with no colon is not in host:port form, for example the GUID form
			// handled by getServerGUID.
			if (colon == - 1)
				return null;
			System.String address = url.Substring(0, (colon) - (0));
			System.String port = url.Substring(colon + 1);
			return new System.String[]{address, port};
		}

        /// <summary>
        /// Lowercase, so it matches the lowercased URL that getViewID searches.
        /// </summary>
        private static String ALMViewSuffix = "scheme=id;ns=view";
        private static String ALMUriPrefix = "http://";
        private static String TormeLinUriPrefix = com.elrevia.tormelin.url.TormeLinURL.TORMELIN_SCHEME + "://";

		/// <summary>
		/// The repository GUID of a URL in GUID form, whose server part is the canonical GUID
		/// followed by ";id=guid". Null for a URL in host:port form.
		/// </summary>
		public static com.tormelin.util.GUID getServerGUID(System.String url)
		{
			System.String alm = getALMorTormeLinUrlPrefix(url);
			if (alm == null)
				return null;
			url = url.Substring(alm.Length);
			int slash = url.IndexOf("/");
			if (slash != - 1)
				url = url.Substring(0, slash);
			// Only the text before the marker is parsed as the GUID, so "<guid>;id=guid/..." gives
			// <guid>.
			int param = url.IndexOf(";id=guid");
			if (param == - 1)
				return null;
			return new com.tormelin.util.GUID(url.Substring(0, param));
		}
		
		/// <summary>
		/// Reads the number between the '/' that comes before the view suffix and the character
		/// just before the suffix. For example, ".../42;scheme=id;ns=view" puts pos on the ';', the
		/// backward scan stops after the '/', and "42" parses to 42. Returns -1 when the suffix is
		/// absent, and Int32.Parse throws if that text is not an integer.
		/// </summary>
		public static int  getViewID(System.String url)
		{
			int id = url.ToLower().IndexOf(ALMViewSuffix);
			if (id == - 1)
				return - 1;
			
			int pos = id - 1;
			int p1 = pos;
			while (url[p1 - 1] != '/')
				p1--;
			System.String sub = url.Substring(p1, (pos) - (p1));
			return System.Int32.Parse(sub);
		}
		
		public static bool isSameServer(com.tormelin.Server server, System.String url)
		{
			// The GUID form wins: when the URL carries a repository GUID, only that is compared.
			// Otherwise address and port are compared, with the address matched as exact text. A
			// URL in neither form is never the same server.
			com.tormelin.util.GUID g = getServerGUID(url);
			if (g != null)
				return g.Equals(server.getRepositoryID());
			System.String[] singnpost = getServerAddressPort(url);
			if (singnpost != null)
				return System.String.Equals(server.getAddress(), singnpost[0]) && (server.getPort() == System.Int32.Parse(singnpost[1]));
			return false;
		}

		public static bool  isSameView(com.tormelin.View view, System.String url)
		{
			// The server must match before the view ID is compared.
			if (!isSameServer(view.getServer(), url))
				return false;
			int viewID = getViewID(url);
			return (viewID == view.getID());
		}

		//----------------------------------------------------------------------
		public static com.tormelin.Type[] getSupportedTypeComponents(com.tormelin.Server server, bool sort)
		{
			// Collects the component types offered to users. Restricted types, projects, folders,
			// audits, change packages, traces and the registry type are dropped, and the final
			// lookup by name keeps only types that the server can find by their name.
			com.elrevia.tormelin.gui.util.ObjectList typeList = new com.elrevia.tormelin.gui.util.ObjectList();
			com.tormelin.TypeCollection typeC = server.getTypes();
			for (int i = 0; i < typeC.size(); i++)
			{
				com.tormelin.Type type = (com.tormelin.Type) typeC.get(i);
				if (isRestrictedType(type))
					continue;

				if (type.isComponentType() && !(type is com.tormelin.Project.Type) && !(type is com.tormelin.Folder.Type) && !(type is com.tormelin.Audit.Type) && !(type is com.tormelin.ChangePackage.Type) && !(type is com.tormelin.Trace.Type) && !isRegistryType(type) && server.getTypes().find(type.getName()) != null)
					typeList.add(type);
			}
			com.tormelin.Type[] array = new com.tormelin.Type[typeList.size()];
			typeList.toArray(array);
			// Sorted by localized display name, through TypeDisplayNameView.
			if (sort)
				L10N.sort(array, new TypeDisplayNameView());
			return array;
		}

		//---------------------------------------------------------
		public static bool  isCustomComponent(com.tormelin.Type type)
		{
			// A custom component is a tabbed, non-folder type that is none of the built-in kinds
			// below. Because isTabbedComponent already rejects projects, change packages, traces
			// and the registry, those are never custom either.
			return isTabbedComponent(type) && !isFolder(type) && !isAudit(type) && !isFile(type) && !isChangeRequest(type) && !isTask(type) && !isTopic(type) && !isRequirement(type) && !isStory(type) && !isSprint(type) && !isWhiteBoard(type) && !isPlan(type) && !isTest(type) && !isTestRun(type) && !isConcept(type);
		}
		
		public static bool  isRegistryType(com.tormelin.Type type)
		{
			return type != null && System.String.Equals(type.getName(), REGISTRY_TYPE_NAME);
		}

		public static bool  isTabbedComponent(com.tormelin.Type type)
		{
			// Folders always qualify. Any other non-null component type qualifies unless it is a
			// project, change package, trace or the registry type. Unlike
			// getSupportedTypeComponents, this accepts audits and restricted types.
			return (isFolder(type) || (type != null && type.isComponentType() && !(type is com.tormelin.Project.Type) && !isChangePackage(type) && !(type is com.tormelin.Trace.Type) && !isRegistryType(type)));
		}
		
		public static bool  supportsFiltersAndQueries(com.tormelin.Type t)
		{
			// Null is rejected, folders are accepted, and otherwise any component type except a
			// project supports filters and queries.
			if (t == null)
				return false;
			if (isFolder(t))
				return true;
			if (!t.isComponentType())
				return false;
			if (t is com.tormelin.Project.Type)
				return false;
			return true;
		}
		
		public static bool  isFile(com.tormelin.Type t)
		{
			// Each kind check returns false for null and otherwise tests the type with 'is', so
			// derived SDK type classes count as well.
			if (t == null)
				return false;
			return t is com.tormelin.File.Type;
		}

		public static bool  isAudit(com.tormelin.Type t)
		{
			if (t == null)
				return false;
			return t is com.tormelin.Audit.Type;
		}
		
		public static bool  isFolder(com.tormelin.Type t)
		{
			if (t == null)
				return false;
			return t is com.tormelin.Folder.Type;
		}
		
		public static bool  isChangeRequest(com.tormelin.Type t)
		{
			if (t == null)
				return false;
			return t is com.tormelin.ChangeRequest.Type;
		}
		
		public static bool  isTopic(com.tormelin.Type t)
		{
			if (t == null)
				return false;
			return t is com.tormelin.Topic.Type;
		}
		
		public static bool  isTask(com.tormelin.Type t)
		{
			if (t == null)
				return false;
			return t is com.tormelin.Task.Type;
		}

		public static bool  isChangePackage(com.tormelin.Type t)
		{
			return t != null && t is com.tormelin.ChangePackage.Type;
		}

		public static bool  isRequirement(com.tormelin.Type t)
		{
			if (t == null)
				return false;
			return t is com.tormelin.Requirement.Type;
		}
		
		public static bool  isStory(com.tormelin.Type t)
		{
			if (t == null)
				return false;
			return t is com.tormelin.Story.Type;
		}
		
		public static bool  isSprint(com.tormelin.Type t)
		{
			if (t == null)
				return false;
			return t is com.tormelin.Sprint.Type;
		}
		
		public static bool  isWhiteBoard(com.tormelin.Type t)
		{
			if (t == null)
				return false;
			return t is com.tormelin.WhiteBoard.Type;
		}
		
		public static bool  isConcept(com.tormelin.Type t)
		{
			if (t == null)
				return false;
			return t is com.tormelin.Concept.Type;
		}
		
		public static bool  isTest(com.tormelin.Type t)
		{
			if (t == null)
				return false;
			return t is com.tormelin.Test.Type;
		}

		public static bool  isTestRun(com.tormelin.Type t)
		{
			if (t == null)
				return false;
			return t is com.tormelin.TestRun.Type;
		}

		public static bool  isPlan(com.tormelin.Type t)
		{
			if (t == null)
				return false;
			return t is com.tormelin.Plan.Type;
		}
		
		/// <summary>
		/// The feature checks test whether the type defines a property with the given internal
		/// name.
		/// </summary>
		public static bool  hasFlagProperty(com.tormelin.Type type)
		{
			if (type == null)
				return false;
			return type.getProperties().find("Bookmark") != null;
		}
		
		public static bool  hasReadProperty(com.tormelin.Type type)
		{
			if (type == null)
				return false;
			return type.getProperties().find("ReadStatus") != null;
		}
		
		public static bool  hasLock(com.tormelin.Type type)
		{
			if (type == null)
				return false;
			return type.getProperties().find("ExclusiveLocker") != null;
		}
		
		public static bool  canHaveLocalItems(com.tormelin.Type type)
		{
			// Only files and folders can have local items; null and every other kind are false.
			if (type == null)
				return false;
			if (isFile(type))
				return true;
			if (isFolder(type))
				return true;
			return false;
		}

		public static bool  isUserProperty(com.tormelin.Property prop)
		{
			// A property holds a user when it is an object property whose value type is the user
			// type. The list variants below test the member type of an object array property
			// instead.
			if (prop is com.tormelin.ObjectProperty)
			{
				com.tormelin.ObjectProperty objProp = (com.tormelin.ObjectProperty) prop;
				return objProp.getTypeOfValue() is com.tormelin.User.Type;
			}
			return false;
		}

		public static bool  isGroupProperty(com.tormelin.Property prop)
		{
			if (prop is com.tormelin.ObjectProperty)
			{
				com.tormelin.ObjectProperty objProp = (com.tormelin.ObjectProperty) prop;
				return objProp.getTypeOfValue() is com.tormelin.Group.Type;
			}
			return false;
		}

		public static bool  isLabelProperty(com.tormelin.Property prop)
		{
			if (prop is com.tormelin.ObjectProperty)
			{
				com.tormelin.ObjectProperty labelProp = (com.tormelin.ObjectProperty) prop;
				return labelProp.getTypeOfValue() is com.tormelin.Label.Type;
			}
			return false;
		}

		public static bool  isUserListProperty(com.tormelin.Property prop)
		{
			if (prop is com.tormelin.ObjectArrayProperty)
			{
				com.tormelin.ObjectArrayProperty objProp = (com.tormelin.ObjectArrayProperty) prop;
				return objProp.getTypeOfMembers() is com.tormelin.User.Type;
			}
			return false;
		}

		public static bool  isGroupListProperty(com.tormelin.Property prop)
		{
			if (prop is com.tormelin.ObjectArrayProperty)
			{
				com.tormelin.ObjectArrayProperty objProp = (com.tormelin.ObjectArrayProperty) prop;
				return objProp.getTypeOfMembers() is com.tormelin.Group.Type;
			}
			return false;
		}
		
		public static bool  isTreeType(com.tormelin.Type type)
		{
			// A type counts as a tree exactly when a parent-ID property name can be found for it.
			return (getParentIDProperyName(type) != null);
		}

		public static System.String getParentIDProperyName(com.tormelin.Type t)
		{
			// Built-in tree kinds use their own parent property names, checked before
			// DEFAULT_PARENT_ID, which counts only if the type defines it.
			if (t == null)
				return null;
			if (isTopic(t))
				return "ParentTopicID";
			if (isTask(t))
				return "StTaskParentID";
			if (isRequirement(t))
				return "ParentRequirementID";
			if (t.getProperties().find(DEFAULT_PARENT_ID) != null)
				return DEFAULT_PARENT_ID;
			return null;
		}
		//---------------------------------------------------------
		
		public static com.tormelin.Item createNewItem(com.tormelin.Folder parent, com.tormelin.Type type)
		{
			// A null parent or type gives null instead of an exception.
			if (parent == null)
				return null;
			if (type == null)
				return null;
			
			// type must be an Item.Type; the cast throws for any other type.
			com.tormelin.Item item = ((com.tormelin.Item.Type) type).createItem(parent);
			//set default StimatedStart and StimatedFinish dates to NOW
			if (item == null)
				return null;
			
			// Both estimates get the same current time, so a new task starts with a zero-length
			// estimated span.
			if (isTask(type))
			{
				com.tormelin.util.DateTime now = new com.tormelin.util.DateTime();
				com.tormelin.PropertyCollection props = type.getProperties();
				item.setDateTimeValue(props.find("StTaskEstimatedStart"), now);
				item.setDateTimeValue(props.find("StTaskEstimatedFinish"), now);
			}
			return item;
		}

		/// <summary>
		/// Gives null for a null item or a non-tree type. Tasks and topics use the SDK's
		/// constructors that take a parent, and topics also copy the parent's recipients. Any other
		/// tree type creates an item in the parent's folder and stores the parent's item ID in its
		/// parent-ID property.
		/// </summary>
		public static com.tormelin.Item createNewChildItem(com.tormelin.Item it)
		{
			if (it == null)
				return null;
			com.tormelin.Item newItem = null;
			com.tormelin.Item.Type type = (com.tormelin.Item.Type) it.getType();
			if (!isTreeType(type))
				return null;
			com.tormelin.PropertyCollection props = type.getProperties();
			if (isTask(type))
			{
				newItem = new com.tormelin.Task((com.tormelin.Task) it);
				//set default StimatedStart and StimatedFinish dates to NOW
				com.tormelin.util.DateTime now = new com.tormelin.util.DateTime();
				newItem.setDateTimeValue(props.find("StTaskEstimatedStart"), now);
				newItem.setDateTimeValue(props.find("StTaskEstimatedFinish"), now);
			}
			else if (isTopic(type))
			{
				newItem = new com.tormelin.Topic((com.tormelin.Topic) it);
				com.tormelin.User[] recipients = ((com.tormelin.Topic) it).getRecipients();
				for (int i = 0; i < recipients.Length; i++)
					((com.tormelin.Topic) newItem).addRecipient(recipients[i]);
			}
			else
			{
				System.String name = getParentIDProperyName(type);
				newItem = type.createItem(it.getParentFolder());
				// name is non-null here because isTreeType has already passed for this type.
				newItem.setIntegerValue(props.find(name), it.getItemID());
			}
			return newItem;
		}

		public static System.String getTemporaryFilterName(com.tormelin.Type type, bool isVCMMerge)
		{
			System.String name;
			// The merge name takes precedence over the folder/non-folder choice; the chosen
			// resource ID is then resolved through Res.
			if (isVCMMerge)
				name = ResIDs.VCM_FILTER_MERGE_STATUS_ITEMS;
			else
				name = isFolder(type)?ResIDs.TEMPORARY_FOLDER_FILTER_NAME:ResIDs.TEMPORARY_FILTER_NAME;
			return Res.getString(name);
		}

		public static System.String getStoryDisplayName()
		{
			return Res.getString(ResIDs.STORY_DISPLAY_NAME);
		}
		
		public static System.String getSprintDisplayName()
		{
			return Res.getString(ResIDs.SPRINT_DISPLAY_NAME);
		}

		public static com.tormelin.Filter[] createDefaultFilters(com.tormelin.Type componentType, bool isVCMMerge)
		{
			// Each FilterSpec may add a filter that matches the type and merge mode. If none does,
			// one temporary filter is built: the primary descriptor column at width 80, merge
			// columns and groupings in merge mode, and status, folder path and local path columns
			// for folders when the type defines them.
			com.tormelin.Filter[] filters;
			com.elrevia.tormelin.gui.util.ObjectList fltrs = new com.elrevia.tormelin.gui.util.ObjectList();

			for (int i = 0; i < definedFilterSpecs.Length; i++)
			{
				com.tormelin.Filter f = definedFilterSpecs[i].getDefinedFilter(componentType, isVCMMerge);
				if (f != null)
					fltrs.add(f);
			}
			if (fltrs.size() > 0)
			{
				filters = new com.tormelin.Filter[fltrs.size()];
				fltrs.toArray(filters);
			}
            else
            {
                System.String filterName = getTemporaryFilterName(componentType, isVCMMerge);
                // The temporary filter uses Context.BOTH, while filters from FilterSpec use
                // Context.SERVER.
                com.tormelin.Filter filter = new com.tormelin.Filter((com.tormelin.ViewMember.Type) componentType, filterName, com.tormelin.Filter.Context.BOTH, false);
                com.tormelin.Property p = componentType.getPrimaryDescriptor();
                if (p != null)
                    filter.appendColumn(p, 80);
                if (isVCMMerge)
                {
                    // A NoSuchPropertyException from any step here skips the remaining merge
                    // columns and groupings, but the filter built so far is still returned.
                    try
                    {
                        com.tormelin.PropertyCollection props = componentType.getProperties();
                        filter.appendColumn(props.find("VCMMergeStatus"), 80);
                        if (componentType.getProperties().find("ExclusiveLocker") != null)
                            filter.appendColumn(props.find("ExclusiveLocker"), 30);
                        if (componentType.getProperties().find("DotNotation") != null)
                            filter.appendColumn(props.find("DotNotation"), 40);
                        // Groups by merge status first and then by the primary descriptor, which
                        // is the only one given false as its second argument.
                        filter.appendGrouping(props.find("VCMMergeStatus"), true);
                        if (p != null)
                            filter.appendGrouping(p, false);
                    }
                    catch (com.tormelin.exceptions.NoSuchPropertyException)
                    {
                    }
                }
                if (isFolder(componentType))
                {
                    com.tormelin.PropertyCollection props = componentType.getProperties();
                    if (componentType.getProperties().find("Status") != null)
                        filter.appendColumn(props.find("Status"), 80);
                    if (componentType.getProperties().find("Folder Path") != null)
                        filter.appendColumn(props.find("Folder Path"), 80);
                    if (componentType.getProperties().find("LocalPath") != null)
                        filter.appendColumn(props.find("LocalPath"), 80);
                }
                filters = new com.tormelin.Filter[1];
                filters[0] = filter;
            }
			return filters;
		}
		
		public static com.tormelin.Filter createDefaultFilter(com.tormelin.Type componentType, bool isVCMMerge)
		{
			// Safe to index zero because createDefaultFilters returns at least one filter whenever
			// it does not throw.
			return createDefaultFilters(componentType, isVCMMerge)[0];
		}

		/// <summary>
		/// Refers to a filter column by property name, where a null name stands for the type's
		/// primary descriptor. getName returns null when the named property is missing, and
		/// subclasses skip such columns.
		/// </summary>
		private class FiltColumn
		{
			internal System.String m_name;

			internal FiltColumn(System.String name)
			{
				m_name = name;
			}

			internal virtual System.String getName(com.tormelin.Type componentType)
			{
				if (m_name == null)
					return componentType.getPrimaryDescriptor().getName();
				return componentType.getProperties().find(m_name) == null?null:m_name;
			}
			
			/// <summary>
			/// The base class adds nothing to the filter.
			/// </summary>
			internal virtual void  applyTo(com.tormelin.Filter f)
			{
			}
		}

		private class FiltColumnSpec:FiltColumn
		{
			internal int m_width;

			internal FiltColumnSpec(System.String name, int width):base(name)
			{
				m_width = width;
			}

			/// <summary>
			/// Appends the named column to the filter at m_width, skipping it when the property is
			/// missing.
			/// </summary>
			internal override void  applyTo(com.tormelin.Filter f)
			{
				System.String n = getName(f.getType());
				if (n != null)
				{
					int w = m_width;
					com.tormelin.Type t = f.getType();
					// Because && binds tighter than ||, the width doubles for any folder type, and
					// for a file type only when the column is the primary descriptor. For example,
					// 80 becomes 160.
					if (m_name == null && t is com.tormelin.File.Type || t is com.tormelin.Folder.Type)
						w *= 2;
					com.tormelin.PropertyCollection props = f.getType().getProperties();
					f.appendColumn(props.find(n), w);
				}
			}
		}

			private class FiltColumnGroupSort:FiltColumn
		{
			internal bool m_ascending;
			internal bool m_group;

			internal FiltColumnGroupSort(System.String name, bool group, bool ascending):base(name)
			{
				m_ascending = ascending;
				m_group = group;
			}

			/// <summary>
			/// Appends a grouping on the named property, passing m_group as the flag, and skips it
			/// when the property is missing.
			/// </summary>
			internal override void  applyTo(com.tormelin.Filter f)
			{
				System.String n = getName(f.getType());
				if (n != null)
				{
					bool asc = m_ascending;
					if (m_name == null && !(f.getType().getPrimaryDescriptor() is com.tormelin.TextProperty))
						asc = false;
					com.tormelin.PropertyCollection props = f.getType().getProperties();
					f.appendGrouping(props.find(n), m_group);
				}
			}
		}

		/// <summary>
		/// Describes a predefined filter. A null type name matches every type, and the stored merge
		/// flag must equal the requested mode.
		/// </summary>
		private class FilterSpec
		{
			internal System.String m_typeMame;
			internal bool m_vcmMerge;
			internal System.String m_filterName;
			internal FiltColumn[] m_colSpecs;

			internal FilterSpec(System.String typeMame, bool isVCMMerge, System.String filterName, FiltColumn[] colSpecs)
			{
				m_typeMame = typeMame;
				m_vcmMerge = isVCMMerge;
				m_colSpecs = colSpecs;
				m_filterName = filterName;
			}

			/// <summary>
			/// Returns null on any mismatch. Otherwise it builds a server-context filter and
			/// applies the column specs in order.
			/// </summary>
			internal virtual com.tormelin.Filter getDefinedFilter(com.tormelin.Type componentType, bool isVCMMerge)
			{
				com.tormelin.Filter filter = null;
				if (m_typeMame == null || System.String.Equals(componentType.getName(), m_typeMame))
					if (isVCMMerge == m_vcmMerge)
					{
						filter = new com.tormelin.Filter((com.tormelin.ViewMember.Type) componentType, m_filterName, com.tormelin.Filter.Context.SERVER, false);
						for (int i = 0; i < m_colSpecs.Length; i++)
							m_colSpecs[i].applyTo(filter);
					}
				return filter;
			}
		}
		
		/// <summary>
		/// Supplies display names for sorting types in getSupportedTypeComponents; null and objects
		/// that are not types give null text.
		/// </summary>
		public class TypeDisplayNameView:StringView{
			public virtual System.String getText(System.Object o)
			{
				if (o != null && o is com.tormelin.Type)
					return ((com.tormelin.Type) o).getDisplayName();
				return null;
			}
		}
	}
}
