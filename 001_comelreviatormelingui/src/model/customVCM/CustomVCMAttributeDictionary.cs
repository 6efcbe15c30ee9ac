/*
 * Describes the custom VCM schema to the AttributeDictionary base class: which element types may
 * nest inside which, which XML tag names stand for which types and attributes, and which
 * attributes each type accepts. The base class runs the three init methods once, in the order
 * initTypeTagMap, initAttribTagMap, initTypeAttribMap, on the first tag or attribute lookup, so
 * none of them should depend on another having run unless it comes earlier in that order.
 * getChildTypes is a fixed if-chain that needs no initialization.
 */
namespace com.elrevia.tormelin.gui.model.customVCM {
  /// <summary>
  /// Contains the associations between CustomViews attributes/element types and XML resources
  /// </summary>
  public class CustomVCMAttributeDictionary:AttributeDictionary {
    /// <summary>
    /// A Mapping of attrib objects to XML attributes (as opposed to children elements).
    /// </summary>
    static public System.Collections.Hashtable m_AttribsByTags = new System.Collections.Hashtable();
    /// <summary>
    /// A Mapping between XML Elements and element types.
    /// </summary>
    static public System.Collections.Hashtable m_TypesByTags = new System.Collections.Hashtable();
    /// <summary>
    /// Mapping between element types and hashtables of element attributes.  Each
    /// attribute indicates whether or not it is required for the given type.
    /// </summary>
    static public System.Collections.Hashtable m_AttribsByTypes = new System.Collections.Hashtable();
    /// <summary>
    /// Whether or not we've been initialized.
    /// </summary>
    static public bool m_inited;

    /// <summary>
    /// The static hashtables declared here hide the base class's maps; the tag init methods below
    /// fill the base class's maps, which its lookups read.
    /// </summary>
    public CustomVCMAttributeDictionary() {
    }

    /// <summary>
    /// Returns the permitted child element types of a parent type as a fresh array on each call, so
    /// callers may change the result. Each case is tested in turn with ==, and the first match
    /// returns. Any type without a case, such as TYPE_DESCRIPTION, TYPE_OPTION or TYPE_VCM_TYPE,
    /// falls through to the empty array and is treated as a leaf.
    /// </summary>
    public override ElementType[] getChildTypes(ElementType type) {
      // defined custom types
      if (type == CustomVCMElements.TYPE_CUSTOM_VCM) {
        // The root has two branches: the user's defined custom types and the server-side hierarchy
        // of available types.
        ElementType[] temp1 = new ElementType[2];
        temp1[0] = CustomVCMElements.TYPE_DEFINED_CUSTOM_TYPES;
        temp1[1] = CustomVCMElements.TYPE_AVAILABLE_VCM_TYPES;
        return temp1;
      }
      if (type == CustomVCMElements.TYPE_DEFINED_CUSTOM_TYPES) {
        ElementType[] temp2 = new ElementType[1];
        temp2[0] = CustomVCMElements.TYPE_CUSTOM_VCM_TYPE;
        return temp2;
      }
      // custom VCM types
      if (type == CustomVCMElements.TYPE_CUSTOM_VCM_TYPE) {
        // A custom type holds a description, its difference types, its included item types and its
        // options, each wrapped in its own container element.
        ElementType[] temp3 = new ElementType[4];
        temp3[0] = CustomVCMElements.TYPE_DESCRIPTION;
        temp3[1] = CustomVCMElements.TYPE_ALL_DIFFERENCE_TYPES;
        temp3[2] = CustomVCMElements.TYPE_INCLUDED_ITEM_TYPES;
        temp3[3] = CustomVCMElements.TYPE_VCM_OPTIONS;
        return temp3;
      }
      if (type == CustomVCMElements.TYPE_ALL_DIFFERENCE_TYPES) {
        ElementType[] temp4 = new ElementType[1];
        temp4[0] = CustomVCMElements.TYPE_DIFFERENCE_TYPE;
        return temp4;
      }
      if (type == CustomVCMElements.TYPE_INCLUDED_ITEM_TYPES) {
        ElementType[] temp5 = new ElementType[1];
        temp5[0] = CustomVCMElements.TYPE_ITEM_TYPE;
        return temp5;
      }
      if (type == CustomVCMElements.TYPE_VCM_OPTIONS) {
        ElementType[] temp6 = new ElementType[1];
        temp6[0] = CustomVCMElements.TYPE_OPTION;
        return temp6;
      }
      // tormelin server types
      if (type == CustomVCMElements.TYPE_AVAILABLE_VCM_TYPES) {
        ElementType[] temp7 = new ElementType[1];
        temp7[0] = CustomVCMElements.TYPE_SERVER;
        return temp7;
      }
      // TYPE_ORDERED_VCM_TYPES is allowed under server, project and view, so an ordered list of
      // VCM types can be given at each of the three levels.
      if (type == CustomVCMElements.TYPE_SERVER) {
        ElementType[] temp8 = new ElementType[2];
        temp8[0] = CustomVCMElements.TYPE_ORDERED_VCM_TYPES;
        temp8[1] = CustomVCMElements.TYPE_PROJECT;
        return temp8;
      }
      if (type == CustomVCMElements.TYPE_PROJECT) {
        ElementType[] temp9 = new ElementType[2];
        temp9[0] = CustomVCMElements.TYPE_ORDERED_VCM_TYPES;
        temp9[1] = CustomVCMElements.TYPE_VIEW;
        return temp9;
      }
      if (type == CustomVCMElements.TYPE_VIEW) {
        ElementType[] temp10 = new ElementType[1];
        temp10[0] = CustomVCMElements.TYPE_ORDERED_VCM_TYPES;
        return temp10;
      }
      if (type == CustomVCMElements.TYPE_ORDERED_VCM_TYPES) {
        ElementType[] temp11 = new ElementType[1];
        temp11[0] = CustomVCMElements.TYPE_VCM_TYPE;
        return temp11;
      }
      // An unknown or leaf type gets an empty array rather than null, so callers can loop over the
      // result without a null check.
      return new ElementType[0];
    }

    /// <summary>
    /// Registers fifteen element types, keyed by their ToString() value, for getTypeByTag to
    /// resolve. Hashtable assignment replaces an existing key, so if two types shared a string,
    /// only the later one in this array would be found.
    /// </summary>
    public override void initTypeTagMap() {
      ElementType[] temp12 = new ElementType[15];
      temp12[0] = CustomVCMElements.TYPE_DEFINED_CUSTOM_TYPES;
      temp12[1] = CustomVCMElements.TYPE_CUSTOM_VCM_TYPE;
      temp12[2] = CustomVCMElements.TYPE_DESCRIPTION;
      temp12[3] = CustomVCMElements.TYPE_ALL_DIFFERENCE_TYPES;
      temp12[4] = CustomVCMElements.TYPE_DIFFERENCE_TYPE;
      temp12[5] = CustomVCMElements.TYPE_INCLUDED_ITEM_TYPES;
      temp12[6] = CustomVCMElements.TYPE_ITEM_TYPE;
      temp12[7] = CustomVCMElements.TYPE_VCM_OPTIONS;
      temp12[8] = CustomVCMElements.TYPE_OPTION;
      temp12[9] = CustomVCMElements.TYPE_AVAILABLE_VCM_TYPES;
      temp12[10] = CustomVCMElements.TYPE_SERVER;
      temp12[11] = CustomVCMElements.TYPE_PROJECT;
      temp12[12] = CustomVCMElements.TYPE_VIEW;
      temp12[13] = CustomVCMElements.TYPE_ORDERED_VCM_TYPES;
      temp12[14] = CustomVCMElements.TYPE_VCM_TYPE;
      ElementType[] types = temp12;
      for (int i = 0; i < types.Length; i++) {
				// Written through base so that the lookup methods, which read the base table, see
				// these entries.
				base.m_TypesByTags[types[i].ToString()] = types[i];
      }
    }

    /// <summary>
    /// Maps each attribute's ToString() to an ElementAttributeInfo of it, as getAttribByTag reads.
    /// </summary>
    public override void initAttribTagMap() {
      ElementAttribute[] temp13 = new ElementAttribute[6];
      temp13[0] = CustomVCMElements.ATTRIBUTE_NAME;
      temp13[1] = CustomVCMElements.ATTRIBUTE_ID;
      temp13[2] = CustomVCMElements.ATTRIBUTE_PARENT;
      temp13[3] = CustomVCMElements.ATTRIBUTE_VALUE;
      temp13[4] = CustomVCMElements.ATTRIBUTE_MERGE_ACTION_ID;
      temp13[5] = CustomVCMElements.ATTRIBUTE_VERSION;
      ElementAttribute[] attribs = temp13;
      for (int i = 0; i < attribs.Length; i++) {
				// Every entry is built with the flag false. Whether an attribute is required for a
				// given type comes from the tables filled by initTypeAttribMap, not from this tag
				// map.
				base.m_AttribsByTags[attribs[i].ToString()] = new ElementAttributeInfo(attribs[i], false);
      }
    }

    /// <summary>
    /// Builds one attribute table for each of six types through loadAttribs. A type with no block
    /// here has no table at all, so getAttribInfo returns an empty array for it and
    /// validateAttributeByType throws for it. For example, validating any attribute on TYPE_SERVER
    /// throws, while validating ATTRIBUTE_ID on TYPE_PROJECT returns true.
    /// </summary>
    public override void initTypeAttribMap() {
      {
        // Each block is wrapped in its own braces so that the locals type, required and optional
        // can be declared again in the next block.
        ElementType type = CustomVCMElements.TYPE_CUSTOM_VCM;
        ElementAttribute[] temp14 = new ElementAttribute[1];
        temp14[0] = CustomVCMElements.ATTRIBUTE_VERSION;
        ElementAttribute[] required = temp14;
        ElementAttribute[] temp15 = new ElementAttribute[1];
        temp15[0] = CustomVCMElements.ATTRIBUTE_VERSION;
        ElementAttribute[] optional = temp15;
        loadAttribs(type, required, optional);
      }
      {
        ElementType type = CustomVCMElements.TYPE_CUSTOM_VCM_TYPE;
        ElementAttribute[] temp16 = new ElementAttribute[2];
        temp16[0] = CustomVCMElements.ATTRIBUTE_NAME;
        temp16[1] = CustomVCMElements.ATTRIBUTE_PARENT;
        ElementAttribute[] required = temp16;
        ElementAttribute[] temp17 = new ElementAttribute[2];
        temp17[0] = CustomVCMElements.ATTRIBUTE_NAME;
        temp17[1] = CustomVCMElements.ATTRIBUTE_PARENT;
        ElementAttribute[] optional = temp17;
        loadAttribs(type, required, optional);
      }
      {
        // A difference type must carry ATTRIBUTE_ID and may also carry ATTRIBUTE_MERGE_ACTION_ID.
        ElementType type = CustomVCMElements.TYPE_DIFFERENCE_TYPE;
        ElementAttribute[] temp18 = new ElementAttribute[1];
        temp18[0] = CustomVCMElements.ATTRIBUTE_ID;
        ElementAttribute[] required = temp18;
        ElementAttribute[] temp19 = new ElementAttribute[2];
        temp19[0] = CustomVCMElements.ATTRIBUTE_ID;
        temp19[1] = CustomVCMElements.ATTRIBUTE_MERGE_ACTION_ID;
        ElementAttribute[] optional = temp19;
        loadAttribs(type, required, optional);
      }
      {
        ElementType type = CustomVCMElements.TYPE_PROJECT;
        ElementAttribute[] temp20 = new ElementAttribute[1];
        temp20[0] = CustomVCMElements.ATTRIBUTE_ID;
        ElementAttribute[] required = temp20;
        ElementAttribute[] temp21 = new ElementAttribute[1];
        temp21[0] = CustomVCMElements.ATTRIBUTE_ID;
        ElementAttribute[] optional = temp21;
        loadAttribs(type, required, optional);
      }
      {
        ElementType type = CustomVCMElements.TYPE_VIEW;
        ElementAttribute[] temp22 = new ElementAttribute[1];
        temp22[0] = CustomVCMElements.ATTRIBUTE_ID;
        ElementAttribute[] required = temp22;
        ElementAttribute[] temp23 = new ElementAttribute[1];
        temp23[0] = CustomVCMElements.ATTRIBUTE_ID;
        ElementAttribute[] optional = temp23;
        loadAttribs(type, required, optional);
      }
      {
        ElementType type = CustomVCMElements.TYPE_OPTION;
        ElementAttribute[] temp24 = new ElementAttribute[2];
        temp24[0] = CustomVCMElements.ATTRIBUTE_NAME;
        temp24[1] = CustomVCMElements.ATTRIBUTE_VALUE;
        ElementAttribute[] required = temp24;
        ElementAttribute[] temp25 = new ElementAttribute[2];
        temp25[0] = CustomVCMElements.ATTRIBUTE_NAME;
        temp25[1] = CustomVCMElements.ATTRIBUTE_VALUE;
        ElementAttribute[] optional = temp25;
        loadAttribs(type, required, optional);
      }
    }
  }
}
