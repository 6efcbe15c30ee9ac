/*
 * Holds the requirement property names and disabled-flag values, plus a check that reads the
 * "Disabled" integer from an item's type.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
    public class RequirementModel
    {
        // int constants 
        public const int REQ_DISABLED_YES = 1;
        public const int REQ_DISABLED_NO = 0;

        public const String REQ_DISABLED = "Disabled";

        public const String REQ_LOCK_ITEM_ON_EDIT = "Requirement Component::Lock Item On Edit";
        public const String REQ_CLEAR_ITEM_LOCK_AFTER_EDIT = "Requirement Component::Clear Item Lock After Edit";

        public const String REQ_NUMBER = "RequirementNumber";

        /// <summary>
        /// Returns true if requirement is disabled.
        /// </summary>
        public static bool isRequirementDisabled(Item item)
        {
            // The item must be a TypedResource; the property is looked up by name on its type.
            int disabled = ((TypedResource)item).getIntegerValue(((TypedResource)item).getType().getProperties().find(REQ_DISABLED));
            // Only the value 1 counts as disabled; 0 or any other value gives false.
            return (disabled == REQ_DISABLED_YES) ? true : false;
        }//end isRequirementDisabled
    }
}
