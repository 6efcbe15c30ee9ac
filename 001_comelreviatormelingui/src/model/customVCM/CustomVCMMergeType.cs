/*
 * Holds a user-defined merge type: a name, a description and a parent MergeType, plus action
 * overrides keyed by the Integer ID of each difference type, named Boolean options and a list of
 * included item type names. Callers fill it through the add and set methods, and the getters hand
 * back the live collections rather than copies. createCopy builds a copy under a new name.
 * getElementInfo turns the whole object into an ElementInfo tree, built with the given
 * AttributeDictionary.
 */
namespace com.elrevia.tormelin.gui.model.customVCM {
    using System;

    using com.elrevia.tormelin.gui.util;

    using com.tormelin.viewcomparemerge;

    using java.lang;

    public class CustomVCMMergeType {
        private const string EMPTY = "";
        private const string NO_ACTION = "NO ACTION";
        /// <summary>
        /// Option names used as keys in the option map; addOption stores each with a Boolean value,
        /// and getOption reads it back.
        /// </summary>
        public const string AUTO_MERGE_PROPERTIES_OPTION = "AutoMergeProperties";
        public const string AUTO_MERGE_FILE_CONTENT_OPTION = "AutoMergeFiles";
        public const string MATCH_FOLDERS_AND_FILES_BY_NAME_OPTION = "MatchFilesByName";
        public const string TREAT_FILE_NAMES_AS_CASE_SENSITIVE_OPTION = "TreatFileNamesAsCaseSensitive";
        public const string IGNORE_MERGE_POINTS_OPTION = "IgnoreMergePoints";
        public const string FIX_FLOATING_CHILD_SHARES_OPTION = "FixFloatingChildShares";
        public const string BREAK_LOCKS_AUTOMATICALLY_OPTION = "BreakLocksAutomatically";
        public const string LOCK_SOURCE_FOR_DIFFERENCES_OPTION = "LockSourceForDifference";
        public const string LOCK_TARGET_FOR_DIFFERENCES_OPTION = "LockTargetForDifference";
        public const string START_WITH_MERGE_PERSPECTIVE_OPTION = "StartWithMergePerspective";

        private string m_name;

        private string m_description;

        private MergeType m_parent;
        private ObjectMap m_diffActions;
        private ObjectMap m_options;
        private ObjectList m_includeTypes;

        /// <summary>
        /// Fields get defaults first and are then overwritten by the arguments, so a null name or
        /// parent is kept as null rather than replaced by the empty name or PROMOTE; the three
        /// collections always start empty.
        /// </summary>
        public CustomVCMMergeType(string name, MergeType parent) {
            this.m_name = "";
            this.m_description = "";
            this.m_parent = MergeType.PROMOTE;
            this.m_diffActions = new ObjectMap();
            this.m_options = new ObjectMap();
            this.m_includeTypes = new ObjectList();
            m_name = name;
            m_parent = parent;
        }

	    public virtual void setName(string name) {
		    m_name = name;
	    }

	    public virtual string getName() {
		    return m_name;
	    }

	    public override string ToString() {
		    return m_name;
	    }

	    public virtual void setParentType(MergeType parent) {
		    this.m_parent = parent;
	    }

	    public virtual MergeType getParentType() {
		    return this.m_parent;
	    }

	    public virtual void setDescription(string description) {
		    this.m_description = description;
	    }

	    public virtual string getDescription() {
		    return m_description;
	    }

	    /// <summary>
	    /// The override is keyed by the difference type's numeric ID wrapped in an Integer, which
	    /// is the only key type getElementInfo writes out.
	    /// </summary>
	    public virtual void addDifferenceTypeActionOverride(DifferenceType type, MergeAction action) {
		    m_diffActions.put(new java.lang.Integer(type.getID()), action);
	    }

	    /// <summary>
	    /// Returns the live map, so changes made by the caller affect this object and what
	    /// getElementInfo produces.
	    /// </summary>
	    public virtual ObjectMap getDifferenceTypeActionOverrides() {
		    return m_diffActions;
	    }

	    /// <summary>
	    /// Stores the given map itself without copying it; getElementInfo needs it to be non-null,
	    /// though createCopy accepts null.
	    /// </summary>
	    public virtual void setDifferenceTypeActionOverrides(ObjectMap map) {
		    m_diffActions = map;
	    }

	    public virtual void addOption(string option, bool value) {
		    m_options.put(option, new java.lang.Boolean(value));
	    }

	    public virtual ObjectMap getOptions() {
		    return this.m_options;
	    }

	    public virtual void setOptions(ObjectMap options) {
		    this.m_options = options;
	    }

	    /// <summary>
	    /// Returns false both for an option never added and for one whose stored value is not a
	    /// Boolean, as can happen after setOptions with a map holding other types.
	    /// </summary>
	    public virtual bool getOption(string option) {
		    object o = m_options.get(option);
		    if (o != null && o is java.lang.Boolean) {
			    java.lang.Boolean b = (java.lang.Boolean)o;
			    return b.booleanValue();
		    }
		    return false;
	    }

	    public virtual void addIncludedItemTypeName(string typeName) {
		    m_includeTypes.add(typeName);
	    }

	    public virtual void removeIncludedItemTypeName(string typeName) {
		    m_includeTypes.remove(typeName);
	    }

	    public virtual ObjectList getIncludedItemTypeNames() {
		    return m_includeTypes;
	    }

	    public virtual void setIncludedItemTypeNames(ObjectList v) {
		    m_includeTypes = v;
	    }

	    /// <summary>
	    /// The copy gets its own override map, option map and item type list, so edits made
	    /// through either one do not show in the other.
	    /// </summary>
	    public virtual CustomVCMMergeType createCopy(string name) {
		    CustomVCMMergeType t = new CustomVCMMergeType(name, this.getParentType());
		    t.setDescription(this.getDescription());
		    t.setDifferenceTypeActionOverrides(copyMap(this.getDifferenceTypeActionOverrides()));
		    t.setOptions(copyMap(this.getOptions()));
		    // A null list stays null in the copy; otherwise each entry is added to a new list,
		    // with the entries themselves shared.
		    ObjectList source = this.getIncludedItemTypeNames();
		    ObjectList types = source;
		    if (source != null) {
			    types = new ObjectList();
			    for (int m = 0; m < source.size(); m++) {
				    types.add(source.get(m));
			    }
		    }
		    t.setIncludedItemTypeNames(types);
		    return t;
	    }

	    /// <summary>
	    /// Shallow copy: a new map holding the same key and value objects, so MergeAction and
	    /// Boolean values are shared between original and copy; a null map gives null.
	    /// </summary>
	    private static ObjectMap copyMap(ObjectMap source) {
		    if (source == null) {
			    return null;
		    }
		    ObjectMap copy = new ObjectMap();
		    ObjectIterator i = source.keys();
		    while (i.hasNext()) {
			    object key = i.next();
			    copy.put(key, source.get(key));
		    }
		    return copy;
	    }

	    /// <summary>
	    /// Builds the element for this type with name and parent attributes and four children in a
	    /// fixed order: description, difference type overrides, included item types and options.
	    /// The parent type and all three collections must be non-null here, since each is
	    /// dereferenced.
	    /// </summary>
	    public virtual ElementInfo getElementInfo(AttributeDictionary dictionary) {
		    ElementInfo retVal = ElementInfo.create(CustomVCMElements.TYPE_CUSTOM_VCM_TYPE, dictionary);
		    retVal.setAttribute(CustomVCMElements.ATTRIBUTE_NAME, this.getName());
		    retVal.setAttribute(CustomVCMElements.ATTRIBUTE_PARENT, new java.lang.Integer(this.getParentType().toInt()));
		    ElementInfo[] kids = new ElementInfo[4];
		    ElementInfo description = ElementInfo.create(CustomVCMElements.TYPE_DESCRIPTION, dictionary);
		    description.setValue(this.getDescription());
		    ElementInfo diffTypeList = ElementInfo.create(CustomVCMElements.TYPE_ALL_DIFFERENCE_TYPES, dictionary);
		    ObjectIterator i = m_diffActions.keys();
		    ObjectList diffList = new ObjectList();
		    while (i.hasNext()) {
			    object key = i.next();
			    object value = m_diffActions.get(key);
			    // Keys that are not Integers are reported on standard output and left out, so a
			    // map filled only through addDifferenceTypeActionOverride writes every entry.
			    if (key is java.lang.Integer) {
				    ElementInfo e = ElementInfo.create(CustomVCMElements.TYPE_DIFFERENCE_TYPE, dictionary);
				    e.setAttribute(CustomVCMElements.ATTRIBUTE_ID, key);
				    // An override whose value is not a MergeAction still gets an element, just
				    // without the merge action ID attribute.
				    if (value is MergeAction) {
					    e.setAttribute(CustomVCMElements.ATTRIBUTE_MERGE_ACTION_ID, new java.lang.Integer(((MergeAction)value).getID()));
				    }
				    diffList.add(e);
			    } else {
				    java.lang.System.@out.println("diff action key was not an integer");
			    }
		    }
		    ElementInfo[] diffKids = new ElementInfo[diffList.size()];
		    diffList.toArray(diffKids);
		    diffTypeList.setChildElements(diffKids);

		    ElementInfo itemTypeList = ElementInfo.create(CustomVCMElements.TYPE_INCLUDED_ITEM_TYPES, dictionary);
		    ElementInfo[] itemKids = new ElementInfo[m_includeTypes.size()];
		    for (int m = 0; m < m_includeTypes.size(); m++) {
			    itemKids[m] = ElementInfo.create(CustomVCMElements.TYPE_ITEM_TYPE, dictionary);
			    // Each entry is cast to string, so a list holding any other object type throws
			    // here.
			    itemKids[m].setValue(((string)m_includeTypes.get(m)));
		    }
		    itemTypeList.setChildElements(itemKids);

		    ElementInfo options = ElementInfo.create(CustomVCMElements.TYPE_VCM_OPTIONS, dictionary);
		    i = m_options.keys();
		    // The list is reused to collect option elements; key and value objects go into the
		    // attributes as they are, for example the name AutoMergeFiles with a Boolean true.
		    diffList = new ObjectList();
		    while (i.hasNext()) {
			    object key = i.next();
			    object value = m_options.get(key);
			    ElementInfo e = ElementInfo.create(CustomVCMElements.TYPE_OPTION, dictionary);
			    e.setAttribute(CustomVCMElements.ATTRIBUTE_NAME, key);
			    e.setAttribute(CustomVCMElements.ATTRIBUTE_VALUE, value);
			    diffList.add(e);
		    }
		    ElementInfo[] optionKids = new ElementInfo[diffList.size()];
		    diffList.toArray(optionKids);
		    options.setChildElements(optionKids);

		    kids[0] = description;
		    kids[1] = diffTypeList;
		    kids[2] = itemTypeList;
		    kids[3] = options;
		    retVal.setChildElements(kids);
		    return retVal;
	    }
    }
}
