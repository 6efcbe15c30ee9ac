/*
 * Loads a custom VCM XML document, holds it as an ElementInfo tree and two in-memory maps, and
 * writes it back to disk. LoadSource parses the file and checks the root, then LoadCustomVCM walks
 * the tree to fill m_definedTypes (custom merge types by name) and m_orderedTypeCache (ordered
 * merge-type lists keyed by server, project or view). Readers such as getOrderedVCMMergeTypes use
 * only the maps, falling back from a view to its parent views, then its project, then the server.
 * Editing methods change only the maps, and save writes only m_customInfo. So createCustomInfo
 * must rebuild the tree from the maps before save for those edits to reach the file.
 */
#region Namespaces

using System;

using com.elrevia.tormelin.gui.model.customVCM;
using com.elrevia.tormelin.gui.util;
using com.tormelin;
using com.tormelin.util;
using com.tormelin.viewcomparemerge;
using com.tormelin.xml;

using java.io;
using java.lang;
using java.text;
using java.util;

#endregion

namespace com.elrevia.tormelin.gui.model.customVCM
{
    /// <summary>A representation of the Custom VCM XML file.</summary>
    public partial class CustomVCMInfo
    {
        #region Constructors

        /// <summary>Parse and load the Rule option file from disk.</summary>
        /// <param name="file">The Rule file on disk to load.
        /// </param>
        public CustomVCMInfo(java.io.File file)
        {
            // The fields are set before load so LoadSource finds a dictionary. m_dictionary is
            // created once here and kept across later loads, while LoadSource recreates both maps
            // on every load.
            this.m_customInfo = null;
            this.m_ruleDoc = null;
            this.m_dictionary = new CustomVCMAttributeDictionary();
            this.m_definedTypes = new ObjectMap();
            this.m_orderedTypeCache = new ObjectMap();
            // Errors from opening or parsing the file are not caught here, so they propagate out
            // of the constructor.
            load(file);
        }

        /// <summary>Create an empty CustomVCMInfo.</summary>
        public CustomVCMInfo()
        {
            this.m_customInfo = null;
            this.m_ruleDoc = null;
            this.m_dictionary = new CustomVCMAttributeDictionary();
            this.m_definedTypes = new ObjectMap();
            this.m_orderedTypeCache = new ObjectMap();
            // The built-in source is an XML declaration and an empty custom-vcm root with version
            // 1.0. The empty instance therefore goes through the same parse path as a file and
            // ends with a root tree and two empty maps.
            string src = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><" + "custom-vcm" + " version=\"1.0\"/>";
            try
            {
                // The string is encoded as UTF-8 to match the encoding the declaration names.
                ByteArrayInputStream stream = new ByteArrayInputStream(com.ms.vjsharp.lang.StringImpl.getBytes(src, Encoding.UTF_8.getPlatformName()));
                LoadSource(stream);
            }
            catch (XMLException e)
            {
                // Checked parse and I/O failures become a RuntimeException whose message is
                // "internal error: " followed by the exception text.
                throw new RuntimeException(MessageFormat.format(CustomVCMInfo.INTERNAL_FORMAT, new object[] { e.ToString() }));
            }
            catch (IOException e)
            {
                throw new RuntimeException(MessageFormat.format(CustomVCMInfo.INTERNAL_FORMAT, new object[] { e.ToString() }));
            }
        }

        #endregion Constructors

        #region Public Instance Methods

        /// <summary>
        /// Replaces all loaded state with the file's content. The buffered stream is closed in the
        /// finally block even when parsing throws, and parse exceptions still propagate to the
        /// caller.
        /// </summary>
        public virtual void load(java.io.File file)
        {
            BufferedInputStream bin = null;
            try
            {
                bin = new BufferedInputStream(new FileInputStream(file));
                LoadSource(bin);
            }
            finally
            {
                // bin stays null if opening the file throws before the assignment, so the check
                // avoids calling close on null.
                if (bin != null) bin.close();
            }
        }

        /// <summary>
        /// The document is built first, so a parse exception leaves the earlier state untouched. If
        /// the root-name check then fails, the instance keeps a null m_customInfo and empty maps
        /// rather than its previous content.
        /// </summary>
        private void LoadSource(InputStream src)
        {
            this.m_ruleDoc = XMLDocument.build(src, true);
            this.m_customInfo = null;
            this.m_definedTypes = new ObjectMap();
            this.m_orderedTypeCache = new ObjectMap();
            XMLElement root = this.m_ruleDoc.getRootElement();
            // The root name must equal "custom-vcm" exactly; the comparison is case-sensitive.
            if ("custom-vcm".Equals(root.getName()) == false)
                throw new RuntimeException(CustomVCMInfo.MUST_BE_ROOT);
            this.m_customInfo = new ElementInfo(CustomVCMElements.TYPE_CUSTOM_VCM, this.m_dictionary);
            this.m_customInfo.parse(root);
            // Maps are filled only after the whole tree has been parsed into m_customInfo.
            LoadCustomVCM();
        }

        /// <summary>
        /// Root children are handled in document order, and any type other than the two known ones
        /// throws. Order matters: ProcessOrderedTypes resolves custom names through m_definedTypes.
        /// If the available-types element comes before the defined-types element, its custom names
        /// find nothing and are dropped.
        /// </summary>
        private void LoadCustomVCM()
        {
            if (this.m_customInfo != null)
            {
                ElementInfo[] children = this.m_customInfo.getChildElements();
                if (children != null)
                {
                    for (int i = 0; i < children.Length; i++)
                    {
                        ElementInfo childInfo = children[i];
                        if (childInfo.getType() == CustomVCMElements.TYPE_DEFINED_CUSTOM_TYPES)
                            LoadDefinedTypes(childInfo);
                        else if (childInfo.getType() == CustomVCMElements.TYPE_AVAILABLE_VCM_TYPES)
                            LoadOrderedCache(childInfo);
                        else
                            throw new RuntimeException(MessageFormat.format(CustomVCMInfo.INVALID_ELEMENT_FORMAT, new object[]
					{ childInfo.getType().getName() }));
                    }
                }
            }
        }

        /// <summary>
        /// Every child must be a custom-vcm-type element. Any other element type aborts the load
        /// with a RuntimeException naming it.
        /// </summary>
        private void LoadDefinedTypes(ElementInfo info)
        {
            ElementInfo[] children = info.getChildElements();
            if (children != null)
            {
                for (int i = 0; i < children.Length; i++)
                {
                    ElementInfo childInfo = children[i];
                    if (childInfo.getType() == CustomVCMElements.TYPE_CUSTOM_VCM_TYPE)
                        LoadCustomVCMType(childInfo);
                    else
                        throw new RuntimeException(MessageFormat.format(CustomVCMInfo.INVALID_ELEMENT_FORMAT, new object[]
				    { childInfo.getType().getName() }));
                }
            }
        }

        /// <summary>
        /// Name and parent are required, and the parent id must match one of the four built-in
        /// types in findMergeType, so a custom type cannot be based on another custom type.
        /// Children of other types are ignored here, unlike at the root and defined-types levels,
        /// where they throw.
        /// </summary>
        private void LoadCustomVCMType(ElementInfo info)
        {
            object name = info.getAttribute(CustomVCMElements.ATTRIBUTE_NAME);
            object parentID = info.getAttribute(CustomVCMElements.ATTRIBUTE_PARENT);

            if (name == null)
                throw new RuntimeException(MessageFormat.format(CustomVCMInfo.REQUIRED_ATTRIBUTE_NOT_FOUND_FORMAT,
                    new object[] { CustomVCMElements.ATTRIBUTE_NAME.getName() }));
            if (parentID == null)
                throw new RuntimeException(MessageFormat.format(CustomVCMInfo.REQUIRED_ATTRIBUTE_NOT_FOUND_FORMAT,
                    new object[] { CustomVCMElements.ATTRIBUTE_PARENT.getName() }));

            // The casts rely on the dictionary parsing the name attribute to a string and the
            // parent attribute to an Integer.
            string typeName = (string)CustomVCMElements.ATTRIBUTE_NAME.parse(name.ToString());
            Integer pid = (Integer)CustomVCMElements.ATTRIBUTE_PARENT.parse(parentID.ToString());
            MergeType parentMT = findMergeType(pid.intValue());

            if (parentMT == null)
                throw new RuntimeException(MessageFormat.format(CustomVCMInfo.PARENT_MERGE_TYPE_NOT_FOUND_FORMAT, new object[] { typeName }));

            CustomVCMMergeType mt = new CustomVCMMergeType(typeName, parentMT);

            ElementInfo[] children = info.getChildElements();
            if (children != null)
            {
                for (int i = 0; i < children.Length; i++)
                {
                    ElementInfo child = children[i];

                    if (child.getType() == CustomVCMElements.TYPE_DESCRIPTION)
                    {
                        // An element without text leaves the description unset.
                        if (child.getValue() != null) mt.setDescription(child.getValue());
                    }
                    else if (child.getType() == CustomVCMElements.TYPE_ALL_DIFFERENCE_TYPES)
                    {
                        ElementInfo[] dts = child.getChildElements();
                        if (dts != null)
                        {
                            for (int j = 0; j < dts.Length; j++)
                            {
                                ElementInfo dt = dts[j];
                                // Entries are skipped silently when the id is missing, the id maps
                                // to no DifferenceType, or the merge-action id is missing or
                                // unresolved. An override is added only when both resolve.
                                if (dt.getType() == CustomVCMElements.TYPE_DIFFERENCE_TYPE)
                                {
                                    object id = dt.getAttribute(CustomVCMElements.ATTRIBUTE_ID);
                                    object mergeActionID = dt.getAttribute(CustomVCMElements.ATTRIBUTE_MERGE_ACTION_ID);
                                    if (id != null)
                                    {
                                        Integer iMergeActionID = null;
                                        if (mergeActionID != null) iMergeActionID = (Integer)CustomVCMElements.ATTRIBUTE_MERGE_ACTION_ID.parse(mergeActionID.ToString());

                                        Integer difftid = (Integer)CustomVCMElements.ATTRIBUTE_ID.parse(id.ToString());
                                        DifferenceType diffType = DifferenceTypeProperty.toDifferenceType(new EnumeratedValue(difftid.intValue(), ""));
                                        if (diffType != null)
                                        {
                                            MergeAction mergeAction = null;
                                            if (iMergeActionID != null)
                                                mergeAction = MergeAction.fromID(iMergeActionID.intValue());
                                            if (mergeAction != null) mt.addDifferenceTypeActionOverride(diffType, mergeAction);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (child.getType() == CustomVCMElements.TYPE_INCLUDED_ITEM_TYPES)
                    {
                        ElementInfo[] children2 = child.getChildElements();
                        if (children2 != null)
                        {
                            for (int j = 0; j < children2.Length; j++)
                            {
                                ElementInfo item = children2[j];
                                // Only item-type children with text are added; other children and
                                // empty values are ignored.
                                if (item.getType() == CustomVCMElements.TYPE_ITEM_TYPE)
                                {
                                    string itemName = item.getValue();
                                    if (itemName != null) mt.addIncludedItemTypeName(itemName);
                                }
                            }
                        }
                    }
                    else if (child.getType() == CustomVCMElements.TYPE_VCM_OPTIONS)
                    {
                        ElementInfo[] children2 = child.getChildElements();
                        if (children2 != null)
                        {
                            for (int j = 0; j < children2.Length; j++)
                            {
                                // The option element's own type is not checked. Any child with
                                // both a name and a value attribute becomes an option, with the
                                // value parsed to a java Boolean.
                                ElementInfo option = children2[j];
                                object optionName = option.getAttribute(CustomVCMElements.ATTRIBUTE_NAME);
                                object optionValue = option.getAttribute(CustomVCMElements.ATTRIBUTE_VALUE);
                                if (optionName != null && optionValue != null)
                                {
                                    string oName = (string) CustomVCMElements.ATTRIBUTE_NAME.parse(optionName.ToString());
                                    java.lang.Boolean oValue = (java.lang.Boolean)CustomVCMElements.ATTRIBUTE_VALUE.parse(optionValue.ToString());
                                    mt.addOption(oName, oValue.booleanValue());
                                }
                            }
                        }
                    }
                }
            }
            // The type is stored under its name only after all its children are read.
            this.m_definedTypes.put(mt.getName(), mt);
        }

        /// <summary>
        /// Builds cache keys from the nesting. Lists directly under the server go under SERVER_ID,
        /// and lists under a project with id 7 go under "PROJECT7". Lists under a view with id 12
        /// go under "VIEW12", so the key holds only the prefix and the view id. Projects or views
        /// without an id attribute are skipped with everything beneath them.
        /// </summary>
        private void LoadOrderedCache(ElementInfo info)
        {
            ElementInfo[] children = info.getChildElements();
            // An element with no children adds nothing to the cache.
            if (children == null) return; // Nothing to do
            // The count is checked before child types are examined, so any two children throw,
            // whatever their types.
            if (children.Length > 1) throw new RuntimeException(MULTIPLE_SERVER_ELEMENTS);
            for (int i = 0; i < children.Length; i++)
            {
                ElementInfo child = children[i];
                if (child.getType() == CustomVCMElements.TYPE_SERVER)
                {
                    ElementInfo[] children2 = child.getChildElements();
                    if (children2 != null)
                    {
                        for (int j = 0; j < children2.Length; j++)
                        {
                            ElementInfo childInfo = children2[j];
                            if (childInfo.getType() == CustomVCMElements.TYPE_PROJECT)
                            {
                                object pid = childInfo.getAttribute(CustomVCMElements.ATTRIBUTE_ID);
                                if (pid != null)
                                {
                                    Integer projectID = (Integer)CustomVCMElements.ATTRIBUTE_ID.parse(pid.ToString());
                                    ElementInfo[] grandChildren = childInfo.getChildElements();
                                    if (grandChildren != null)
                                    {
                                        for (int k = 0; k < grandChildren.Length; k++)
                                        {
                                            ElementInfo grandChildInfo = grandChildren[k];
                                            if (grandChildInfo.getType() == CustomVCMElements.TYPE_VIEW)
                                            {
                                                object vid = grandChildInfo.getAttribute(CustomVCMElements.ATTRIBUTE_ID);
                                                if (vid != null)
                                                {
                                                    Integer viewID = (Integer)CustomVCMElements.ATTRIBUTE_ID.parse(vid.ToString());
                                                    ElementInfo[] greatGrandChildren = grandChildInfo.getChildElements();
                                                    if (greatGrandChildren != null)
                                                    {
                                                        for (int l = 0; l < greatGrandChildren.Length; l++)
                                                        {
                                                            ElementInfo greatGrandChildInfo = greatGrandChildren[l];
                                                            if (greatGrandChildInfo.getType() == CustomVCMElements.TYPE_ORDERED_VCM_TYPES)
                                                            {
                                                                ProcessOrderedTypes(greatGrandChildInfo, VIEW_PREFIX + viewID.intValue());
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else if (grandChildInfo.getType() == CustomVCMElements.TYPE_ORDERED_VCM_TYPES)
                                            {
                                                ProcessOrderedTypes(grandChildInfo, PROJECT_PREFIX + projectID.intValue());
                                            }
                                        }
                                    }
                                }
                            }
                            else if (childInfo.getType() == CustomVCMElements.TYPE_ORDERED_VCM_TYPES)
                            {
                                ProcessOrderedTypes(childInfo, SERVER_ID);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the list in document order. Integer text is looked up as a built-in id, and ids
        /// that match none of the four built-ins are dropped. Other text is looked up as a custom
        /// type name and dropped if it is not defined. The list is stored even when empty. An empty
        /// list is still an ObjectList, so it stops the fallback in getOrderedVCMMergeTypes.
        /// </summary>
        private void ProcessOrderedTypes(ElementInfo info, string hashID)
        {
            ElementInfo[] children = info.getChildElements();
            ObjectList list = new ObjectList();
            if (children != null)
            {
                for (int i = 0; i < children.Length; i++)
                {
                    ElementInfo child = children[i];
                    if (child.getType() == CustomVCMElements.TYPE_VCM_TYPE)
                    {
                        string value = child.getValue();
                        if (value != null)
                            if (this.isInteger(value))
                            {
                                // A built in merge type and not a custom definition
                                MergeType mt = findMergeType(Integer.parseInt(value));
                                if (mt != null) list.add(mt);
                            }
                            else
                            {
                                // A custom type
                                object myCustomMergeType = this.m_definedTypes.get(value);
                                if (myCustomMergeType != null)
                                    list.add(myCustomMergeType);
                            }
                    }
                }
            }
            this.m_orderedTypeCache.put(hashID, list);
        }

        /// <summary>
        /// The key comes from getOrderedHashKey, so a server, project or view maps to its prefixed
        /// key, and any other object maps to its ToString text.
        /// </summary>
        public virtual void putOrderedTypes(object obj, ObjectList v)
        {
            string key = this.getOrderedHashKey(obj);
            this.m_orderedTypeCache.put(key, v);
        }

        /// <summary>
        /// After removal, getOrderedVCMMergeTypes for that view falls back to its parent views,
        /// project or server.
        /// </summary>
        public virtual void removeOrderedTypes(object obj)
        {
            string key = this.getOrderedHashKey(obj);
            this.m_orderedTypeCache.remove(key);
        }

        /// <summary>
        /// True when the whole value reads as a decimal integer, e.g. "12" or "-3" but not "12a".
        /// </summary>
        private bool isInteger(string value)
        {
            // Only a leading sign is allowed, so " 12" or "1,000" fail. Values outside the int
            // range also fail; for example, "3000000000" is then looked up as a custom type name
            // instead.
            int result;
            return System.Int32.TryParse(value, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out result);
        }

        /// <summary>
        /// Returns null for any id that matches none of the four built-ins. LoadCustomVCMType
        /// throws on null, while ProcessOrderedTypes skips the entry.
        /// </summary>
        private MergeType findMergeType(int id)
        {
            MergeType result = null;
            if (id == MergeType.PROMOTE.toInt())
                result = MergeType.PROMOTE;
            else if (id == MergeType.REBASE.toInt())
                result = MergeType.REBASE;
            else if (id == MergeType.REPLICATE.toInt())
                result = MergeType.REPLICATE;
            else if (id == MergeType.COMPARE.toInt())
                result = MergeType.COMPARE;
            return result;
        }

        /// <summary>
        /// Only m_customInfo is written, not the maps. The serialized text is reparsed into
        /// m_ruleDoc and written from that document, so the output passes through the XML parser.
        /// </summary>
        public virtual void save(java.io.File file)
        {
            StringBuffer bldr = new StringBuffer();
            bldr.append("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\r\n");
            if (this.m_customInfo != null)
                this.m_customInfo.serialize(bldr);
            ByteArrayInputStream stream = new ByteArrayInputStream(com.ms.vjsharp.lang.StringImpl.getBytes(bldr.ToString(), Encoding.UTF_8.getPlatformName()));
            this.m_ruleDoc = XMLDocument.build((InputStream)stream, true);
            this.m_ruleDoc.write(file);
        }

        public virtual ElementInfo getCustomInfo()
        {
            return this.m_customInfo;
        }

        /// <summary>
        /// Null is accepted; a non-null tree must have the custom-vcm root type. The maps are not
        /// updated and keep the content from the last load.
        /// </summary>
        public virtual void setCustomInfo(ElementInfo info)
        {
            if ((info != null) &&
                (info.getType() != CustomVCMElements.TYPE_CUSTOM_VCM)) 
                throw new RuntimeException(CustomVCMInfo.MUST_BE_ROOT);
            this.m_customInfo = info;
        }

        /// <summary>
        /// Replaces m_customInfo with a tree built from the current maps. The defined-types element
        /// is always written first, and the available-types element is added second only when
        /// requested. This order matches what LoadCustomVCM needs to resolve custom names on
        /// reload.
        /// </summary>
        public virtual void createCustomInfo(Server server, bool includeAvailable)
        {
            m_customInfo = ElementInfo.create(CustomVCMElements.TYPE_CUSTOM_VCM, m_dictionary);
            m_customInfo.setAttribute(CustomVCMElements.ATTRIBUTE_VERSION, "1.0");
            int numChildren = (!includeAvailable ? 1 : 2);
            ElementInfo[] children = new ElementInfo[numChildren];
            children[0] = createDefinedCustomTypesInfo();
            if (includeAvailable)
                children[1] = createAvailableTypesInfo(server);
            m_customInfo.setChildElements(children);
        }

        /// <summary>
        /// Each custom type builds its own element through getElementInfo. Entries follow the map's
        /// key iteration order, not sorted order, and map values that are not CustomVCMMergeType
        /// are skipped.
        /// </summary>
        private ElementInfo createDefinedCustomTypesInfo()
        {
            ElementInfo definedInfo = ElementInfo.create(CustomVCMElements.TYPE_DEFINED_CUSTOM_TYPES, m_dictionary);
            ObjectIterator keys = m_definedTypes.keys();
            ObjectList list = new ObjectList();
            while (keys.hasNext())
            {
                object key = keys.next();
                object val = m_definedTypes.get(key);
                if (val is CustomVCMMergeType)
                {
                    ElementInfo info = ((CustomVCMMergeType)val).getElementInfo(m_dictionary);
                    list.add(info);
                }
            }
            ElementInfo[] children = new ElementInfo[list.size()];
            list.toArray(children);
            definedInfo.setChildElements(children);
            return definedInfo;
        }

        /// <summary>
        /// A null server yields an empty available-types element. Otherwise the server element
        /// holds the server's own ordered list, when cached, followed by one project element per
        /// refreshed project. Each project element holds its list and one view element per
        /// refreshed view. Projects and views are written even without cached lists. Cache entries
        /// for projects or views the server no longer returns are not written.
        /// </summary>
        private ElementInfo createAvailableTypesInfo(Server server)
        {
            ElementInfo avalInfo = ElementInfo.create(CustomVCMElements.TYPE_AVAILABLE_VCM_TYPES, m_dictionary);
            if (server != null)
            {
                ElementInfo serverInfo = ElementInfo.create(CustomVCMElements.TYPE_SERVER, m_dictionary);
                ObjectList projectList = new ObjectList();
                string hashID = this.getOrderedHashKey(server);
                ElementInfo serverTypesInfo = this.getOrderedMergeTypeInfo(hashID);
                if (serverTypesInfo != null)
                    projectList.add(serverTypesInfo);
                foreach (Project proj in SDKTypedResourceUtils.getRefreshedProjects(server))
                {
                    ElementInfo projectInfo = ElementInfo.create(CustomVCMElements.TYPE_PROJECT, m_dictionary);
                    projectInfo.setAttribute(CustomVCMElements.ATTRIBUTE_ID, new Integer(proj.getID()));
                    ObjectList viewList = new ObjectList();
                    hashID = this.getOrderedHashKey(proj);
                    ElementInfo projTypesInfo = this.getOrderedMergeTypeInfo(hashID);
                    if (projTypesInfo != null) viewList.add(projTypesInfo);
                    foreach (View view in SDKTypedResourceUtils.getRefreshedViews(proj))
                    {
                        ElementInfo viewInfo = ElementInfo.create(CustomVCMElements.TYPE_VIEW, m_dictionary);
                        viewInfo.setAttribute(CustomVCMElements.ATTRIBUTE_ID, new Integer(view.getID()));
                        ObjectList viewTypesList = new ObjectList();
                        hashID = this.getOrderedHashKey(view);
                        ElementInfo viewTypesInfo = this.getOrderedMergeTypeInfo(hashID);
                        if (viewTypesInfo != null) viewTypesList.add(viewTypesInfo);
                        // A view element ends up with zero or one ordered-types child.
                        int count = viewTypesList.size();
                        ElementInfo[] children = new ElementInfo[count];
                        viewTypesList.toArray(children);
                        viewInfo.setChildElements(children);
                        viewList.add(viewInfo);
                    }
                    int size = viewList.size();
                    ElementInfo[] descs = new ElementInfo[size];
                    viewList.toArray(descs);
                    projectInfo.setChildElements(descs);
                    projectList.add(projectInfo);
                }
                int num = projectList.size();
                ElementInfo[] typesAndProjects = new ElementInfo[num];
                projectList.toArray(typesAndProjects);
                serverInfo.setChildElements(typesAndProjects);
                avalInfo.setChildElements(new ElementInfo[] { serverInfo });
            }
            return avalInfo;
        }

        /// <summary>
        /// Returns null when no list is cached under the key, so the caller omits the element. An
        /// empty cached list still yields an ordered-types element with no children, which reloads
        /// as an empty list and keeps blocking the fallback.
        /// </summary>
        private ElementInfo getOrderedMergeTypeInfo(string key)
        {
            object vec = this.m_orderedTypeCache.get(key);
            if (vec is ObjectList)
            {
                ObjectList v = (ObjectList)vec;
                ElementInfo info = ElementInfo.create(CustomVCMElements.TYPE_ORDERED_VCM_TYPES, m_dictionary);
                if (v.size() > 0)
                {
                    int num = v.size();
                    ElementInfo[] children = new ElementInfo[num];
                    for (int j = 0; j < v.size(); j++)
                    {
                        object mType = v.get(j);
                        children[j] = ElementInfo.create(CustomVCMElements.TYPE_VCM_TYPE, m_dictionary);
                        // Built-in types are written as their integer id and custom types as their
                        // name, matching the isInteger branch in ProcessOrderedTypes. Any other
                        // object gets an element with no value, which the load skips.
                        if (mType is MergeType)
                            children[j].setValue(Integer.toString(((MergeType)mType).toInt()));
                        else if (mType is CustomVCMMergeType)
                            children[j].setValue(((CustomVCMMergeType)mType).getName());
                    }
                    info.setChildElements(children);
                }
                return info;
            }
            return null;
        }

        /// <summary>
        /// Checks the view, then each ancestor through getParentView up to the root, then the
        /// project, then the server, and returns the first cached ObjectList, even an empty one.
        /// For example, if view 12 has parent view 5 and the cache holds "VIEW5" and "SERVER", the
        /// VIEW5 list is returned. The returned object is the cached list itself.
        /// </summary>
        public virtual ObjectList getOrderedVCMMergeTypes(View view)
        {
            if (view == null) return null;
            string hashValue = this.getOrderedHashKey(view);
            object vecOrArray1 = this.m_orderedTypeCache.get(hashValue);
            if (vecOrArray1 is ObjectList)
                return (ObjectList)vecOrArray1;
            View parentV = view;
            while (parentV.getParentView() != null)
            {
                parentV = parentV.getParentView();
                hashValue = this.getOrderedHashKey(parentV);
                object V2 = this.m_orderedTypeCache.get(hashValue);
                if (V2 is ObjectList)
                    return (ObjectList)V2;
            }
            Project proj = view.getProject();
            hashValue = this.getOrderedHashKey(proj);
            object V3 = this.m_orderedTypeCache.get(hashValue);
            if (V3 is ObjectList)
                return (ObjectList)V3;
            Server s = view.getServer();
            hashValue = this.getOrderedHashKey(s);
            object V4 = this.m_orderedTypeCache.get(hashValue);
            if (V4 is ObjectList)
                return (ObjectList)V4;
            return null;
        }

        /// <summary>
        /// Looks up only the object's own key, with no fallback to parents, project or server.
        /// </summary>
        public virtual ObjectList getNonHiearchyOrderedVCMMergeTypes(object obj)
        {
            string hashValue = this.getOrderedHashKey(obj);
            object V = this.m_orderedTypeCache.get(hashValue);
            if (V is ObjectList)
                return (ObjectList)V;
            return null;
        }

        /// <summary>
        /// The four built-in types always come first in a fixed order, followed by the custom types
        /// sorted by name.
        /// </summary>
        public virtual ObjectList getAllMergeTypes()
        {
            ObjectList result = new ObjectList();
            result.add(MergeType.PROMOTE);
            result.add(MergeType.REBASE);
            result.add(MergeType.REPLICATE);
            result.add(MergeType.COMPARE);
            ObjectList custTypes = this.getAllDefinedCustomTypes();
            for (int i = 0; i < custTypes.size(); i++)
                result.add(custTypes.get(i));
            return result;
        }

        private ObjectList getAllDefinedCustomTypes()
        {
            ObjectList list = new ObjectList();
            if (this.m_definedTypes != null)
            {
                ObjectIterator iter = this.m_definedTypes.keys();
                while (iter.hasNext())
                {
                    object key = iter.next();
                    object cmt = this.m_definedTypes.get(key);
                    if (cmt is CustomVCMMergeType)
                        list.add(cmt);
                }
            }
            // Sorts the list in place through NameSorter using ordinal comparison, so "Zeta" sorts
            // before "alpha".
            QuickSort.sort(new CustomVCMInfo.NameSorter(this, list));
            return list;
        }

        /// <summary>
        /// For example, view id 12 gives "VIEW12" and project id 3 gives "PROJECT3". Every server
        /// shares the key "SERVER", so a file holds one server's lists. A string argument passes
        /// through unchanged, so "VIEW12" and view 12 share an entry.
        /// </summary>
        private string getOrderedHashKey(object obj)
        {
            if (obj is View)
            {
                View v = (View)obj;
                return VIEW_PREFIX + v.getID();
            }
            if (obj is Project)
            {
                Project p = (Project)obj;
                return PROJECT_PREFIX + p.getID();
            }
            if (obj is Server)
                return SERVER_ID;
            return obj.ToString();
        }

        /// <summary>
        /// Keyed by getName, so the name at insertion time is the key. Ordered lists are not
        /// touched; renames need updateOrderedTypesWithNewName and deletions need
        /// removeDeletedTypesFromOrderedCache.
        /// </summary>
        public virtual void addCustomMergeType(CustomVCMMergeType type)
        {
            this.m_definedTypes.put(type.getName(), type);
        }

        public virtual void removeCustomMergeType(CustomVCMMergeType type)
        {
            this.m_definedTypes.remove(type.getName());
        }

        public virtual void removeCustomMergeType(string typeName)
        {
            this.m_definedTypes.remove(typeName);
        }

        /// <summary>
        /// In each cached list, only the first entry that is a CustomVCMMergeType named origName is
        /// replaced by newType. Returns true if any list changed. m_definedTypes is not rekeyed
        /// here, so the caller must remove the old name and add the new type.
        /// </summary>
        public virtual bool updateOrderedTypesWithNewName(string origName, CustomVCMMergeType newType)
        {
            ObjectIterator iter = this.m_orderedTypeCache.keys();
            bool updated = false;
            while (iter.hasNext())
            {
                object key = iter.next();
                object val = this.m_orderedTypeCache.get(key);
                if (val is ObjectList)
                {
                    ObjectList list = (ObjectList)val;
                    for (int i = 0; i < list.size(); i++)
                    {
                        object o = list.get(i);
                        if (o is CustomVCMMergeType && string.Equals(origName, ((CustomVCMMergeType)o).getName()))
                        {
                            list.set(newType, i);
                            updated = true;
                            break;
                        }
                    }
                }
            }
            return updated;
        }

        /// <summary>
        /// Compares the names of both built-in and custom entries against the deleted names and
        /// removes every match. The i-- keeps the index on the entry that shifted into the removed
        /// slot. For example, [A, B, C] with B deleted becomes [A, C], and C is checked next.
        /// </summary>
        public virtual bool removeDeletedTypesFromOrderedCache(CustomVCMMergeType[] deleted)
        {
            ObjectIterator iter = this.m_orderedTypeCache.keys();
            bool updated = false;
            while (iter.hasNext())
            {
                object key = iter.next();
                object val = this.m_orderedTypeCache.get(key);
                if (val is ObjectList)
                {
                    ObjectList list = (ObjectList)val;
                    for (int i = 0; i < list.size(); i++)
                    {
                        object o = list.get(i);
                        string name = "";
                        if (o is MergeType)
                            name = ((MergeType)o).getName();
                        else if (o is CustomVCMMergeType)
                            name = ((CustomVCMMergeType)o).getName();
                        for (int j = 0; j < deleted.Length; j++)
                            if (deleted[j].getName().Equals(name) == true)
                            {
                                list.removeAt(i);
                                updated = true;
                                i--;
                                break;
                            }
                    }
                }
            }
            return updated;
        }

        #endregion Instance Methods

        #region Instance Variables

        private const string EMPTY = "";
        /// <summary>
        /// The tree that save serializes; it is replaced by each load and by createCustomInfo.
        /// </summary>
        private ElementInfo m_customInfo;
        /// <summary>
        /// The document most recently built by a load or a save.
        /// </summary>
        private XMLDocument m_ruleDoc;
        /// <summary>
        /// A single dictionary is shared by every ElementInfo this class creates or parses.
        /// </summary>
        private CustomVCMAttributeDictionary m_dictionary;
        /// <summary>
        /// Maps a custom type's name to its CustomVCMMergeType.
        /// </summary>
        private ObjectMap m_definedTypes;
        /// <summary>
        /// Maps a key from getOrderedHashKey or LoadOrderedCache to an ObjectList of built-in and
        /// custom merge types.
        /// </summary>
        private ObjectMap m_orderedTypeCache;

        /// <summary>
        /// getOrderedHashKey and LoadOrderedCache both build keys from these prefixes, so loaded
        /// lists and runtime lookups land on the same keys.
        /// </summary>
        private const string VIEW_PREFIX = "VIEW";
        private const string PROJECT_PREFIX = "PROJECT";
        private const string SERVER_ID = "SERVER";

        private const string INTERNAL_FORMAT = "internal error: {0}";
        private const string ELEMENT_FORMAT = "element must be: <{0}>";
        private const string MUST_BE_ROOT = "root element must be CUSTOM VCM";
        private const string INVALID_ELEMENT_FORMAT = "invalid element found: {0}";
        private const string REQUIRED_ATTRIBUTE_NOT_FOUND_FORMAT = "required attribution not found: {0}";
        private const string PARENT_MERGE_TYPE_NOT_FOUND_FORMAT = "parent merge type not found: {0}";
        private const string MULTIPLE_SERVER_ELEMENTS = "multiple Server elements found";

        #endregion Instance Variables

        #region Inner Classes

        /// <summary>
        /// Adapts an ObjectList to Sortable so QuickSort can reorder it in place. compare casts
        /// both arguments, so the list must hold only CustomVCMMergeType entries, which
        /// getAllDefinedCustomTypes ensures.
        /// </summary>
        public class NameSorter : Sortable
        {
            private CustomVCMInfo m_enclosing;
            public NameSorter(CustomVCMInfo enclosing_instance, ObjectList l)
            {
                m_enclosing = enclosing_instance;
                m_list = l;
            }
            private readonly ObjectList m_list;

            #region Sortable Members

            public virtual int compare(object arg0, object arg1)
            {
                return string.CompareOrdinal(((CustomVCMMergeType)arg0).getName(), ((CustomVCMMergeType)arg1).getName());
            }

            public virtual object get(int arg0)
            {
                return this.m_list.get(arg0);
            }

            public virtual void set(int arg0, object arg1)
            {
                // The arguments are swapped because ObjectList.set takes the value first and the
                // index second, as in updateOrderedTypesWithNewName.
                this.m_list.set(arg1, arg0);
            }

            public virtual int getSize()
            {
                return this.m_list.size();
            }

            #endregion
        }

        #endregion
    }
}
