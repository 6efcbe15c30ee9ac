
/*
 * Holds the keys that Debug.register returns for the group heading and invalid-property-type
 * messages, set once by the static constructor.
 */
namespace com.elrevia.tormelin.gui.model.sort
{
	public class ResIDs
	{
		static ResIDs()
		{
			GROUP_NAME = Debug.register("ResIDs.GroupName", "{0}: {1}");
			INVALID_PROPERTY_TYPE = Debug.register("ResIDs.INVALID_PROPERTY_TYPE", "Property ID ({0}) is not a valid type");
		}

		public static readonly string GROUP_NAME;
		public static readonly string INVALID_PROPERTY_TYPE;
	} //ResIDs
}
