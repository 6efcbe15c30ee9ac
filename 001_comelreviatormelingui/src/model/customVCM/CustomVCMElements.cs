/*
 * Holds static read-only ElementType and ElementAttribute fields in one class, so other code
 * refers to each kind of element and attribute through a shared field rather than an instance.
 */
namespace com.elrevia.tormelin.gui.model.customVCM
{
	
	public class CustomVCMElements
	{
		/// <summary>
		/// Element kinds: as static readonly fields, each can be set only by a static initializer
		/// or static constructor.
		/// </summary>
		public static readonly ElementType TYPE_CUSTOM_VCM;
		public static readonly ElementType TYPE_DEFINED_CUSTOM_TYPES;
		public static readonly ElementType TYPE_CUSTOM_VCM_TYPE;
		public static readonly ElementType TYPE_DESCRIPTION;
		public static readonly ElementType TYPE_ALL_DIFFERENCE_TYPES;
		public static readonly ElementType TYPE_DIFFERENCE_TYPE;
		public static readonly ElementType TYPE_INCLUDED_ITEM_TYPES;
		public static readonly ElementType TYPE_ITEM_TYPE;
		public static readonly ElementType TYPE_VCM_OPTIONS;
		public static readonly ElementType TYPE_OPTION;
		public static readonly ElementType TYPE_AVAILABLE_VCM_TYPES;
		public static readonly ElementType TYPE_SERVER;
		public static readonly ElementType TYPE_PROJECT;
		public static readonly ElementType TYPE_VIEW;
		public static readonly ElementType TYPE_ORDERED_VCM_TYPES;
		public static readonly ElementType TYPE_VCM_TYPE;
		
		/// <summary>
		/// Attribute kinds, declared in the same way as the element kinds.
		/// </summary>
		public static readonly ElementAttribute ATTRIBUTE_NAME;
		public static readonly ElementAttribute ATTRIBUTE_ID;
		public static readonly ElementAttribute ATTRIBUTE_PARENT;
		public static readonly ElementAttribute ATTRIBUTE_VALUE;
		public static readonly ElementAttribute ATTRIBUTE_MERGE_ACTION_ID;
		public static readonly ElementAttribute ATTRIBUTE_VERSION;

		/// <summary>
		/// Does nothing, because every field is static and an instance holds no state.
		/// </summary>
		public CustomVCMElements()
		{
		}
	}
}
