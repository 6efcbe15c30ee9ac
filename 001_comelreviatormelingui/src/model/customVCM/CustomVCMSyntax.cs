/*
 * Collects, as string constants, the element names (prefix XML_ELEM_) and attribute names (prefix
 * XML_ATTR_) of the custom VCM XML vocabulary. They cover custom types with descriptions,
 * difference types, item types and options, plus available and ordered VCM type lists alongside
 * server, project and view elements. The class holds no state or logic.
 */
namespace com.elrevia.tormelin.gui.model.customVCM {
    public class CustomVCMSyntax {
        public const string XML_ELEM_CUSTOM_VCM = "custom-vcm";
        public const string XML_ELEM_DEFINED_CUSTOM_TYPES = "definedCustomTypes";
        public const string XML_ELEM_CUSTOM_VCM_TYPE = "customVCMType";
        public const string XML_ELEM_DESCRIPTION = "description";
        public const string XML_ELEM_ALL_DIFFERENCE_TYPES = "allDifferenceTypes";
        public const string XML_ELEM_DIFFERENCE_TYPE = "differenceType";
        public const string XML_ELEM_INCLUDED_ITEM_TYPES = "includedItemTypes";
        public const string XML_ELEM_ITEM_TYPE = "itemType";
        public const string XML_ELEM_VCM_OPTIONS = "vcmOptions";
        public const string XML_ELEM_OPTION = "option";
        public const string XML_ELEM_AVAILABLE_VCM_TYPES = "availableVCMTypes";
        public const string XML_ELEM_SERVER = "server";
        public const string XML_ELEM_PROJECT = "project";
        public const string XML_ELEM_VIEW = "view";
        public const string XML_ELEM_ORDERED_VCM_TYPES = "orderedVCMTypes";
        public const string XML_ELEM_VCM_TYPE = "vcmType";
        public const string XML_ATTR_NAME = "name";
        public const string XML_ATTR_ID = "id";
        public const string XML_ATTR_PARENT = "parent";
        public const string XML_ATTR_VALUE = "value";
        public const string XML_ATTR_MERGE_ACTION_ID = "mergeActionID";
        public const string XML_ATTR_VERSION = "version";
    }
}
