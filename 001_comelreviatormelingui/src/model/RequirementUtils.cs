/*
 * Collects the string names of requirement attributes in one place, so callers can look properties
 * up by name instead of repeating literals. NUMBER and DISABLED hold the same strings as
 * REQ_NUMBER and REQ_DISABLED in RequirementModel, so the two classes name the same properties.
 * RequirementWorkflowHandler uses NAME to decide the single required property.
 */
using com.elrevia.tormelin.gui.util;

namespace com.elrevia.tormelin.gui.model
{
    /// <summary>
    /// Holds only constants, with no state or methods.
    /// </summary>
    public class RequirementUtils
    {
        // Built-in Attributes
        public const string COMMENT = "Comment";
        public const string RESPONSIBLE_NAMES = "ResponsibleNames";
        public const string DOT_NOTATION = "DotNotation";
        public const string CONFIGURATION_TIME = "ConfigurationTime";
        public const string EXCLUSIVE_LOCKER = "ExclusiveLocker";
        public const string NON_EXCLUSIVE_LOCKER = "NonExclusiveLockers";
        public const string READ_STATUS_USER_LIST = "ReadStatusUserList";
        public const string FLAG_USER_LIST = "FlagUserList";
        public const string ATTACHMENT_NAMES = "AttachmentNames";
        /// <summary>
        /// Unlike the other names, this one contains a space, so it must be matched exactly as
        /// written.
        /// </summary>
        public const string FOLDER_PATH = "Folder Path";

        /// <summary>
        /// These two names are kept apart from the built-in group above.
        /// </summary>
        public const string NEW_REVISION_COMMENT = "NewRevisionComment";
        public const string CHILDREN_COUNT = "ChildrenCount";

        /// <summary>
        /// This block runs from identity and audit fields through to content, effort, locking and
        /// status names.
        /// </summary>
        public const string OBJECT_ID = "ID";
        public const string CREATED_TIME = "CreatedTime";
        public const string CREATED_BY = "CreatedUserID";
        public const string DELETED_TIME = "DeletedTime";
        public const string DELETED_BY = "DeletedUserID";
        public const string MODIFIED_TIME = "ModifiedTime";
        public const string MODIFIED_BY = "ModifiedUserID";
        public const string END_MODIFIED_TIME = "EndModifiedTime";
        public const string VERSION = "RevisionNumber";
        public const string REVISION_FLAGS = "RevisionFlags";
        public const string SHORT_COMMENT = "ShortComment";
        public const string COMMENT_ID = "CommentID";
        public const string PARENT_REQUIREMENT_ID = "ParentRequirementID";
        public const string NAME = "Name";
        public const string DESCRIPTION = "Description";
        public const string ATTACHMENT_COUNT = "AttachmentCount";
        public const string ATTACHMENT_IDS = "AttachmentIDs";
        /// <summary>
        /// Same string as RequirementModel.REQ_NUMBER.
        /// </summary>
        public const string NUMBER = "RequirementNumber";
        public const string RESPONSIBLE_COUNT = "ResponsibleCount";
        public const string RESPONSIBLE_IDS = "ResponsibleIDs";
        public const string EXTERNAL_REFERENCE = "ExternalReference";
        public const string OWNER = "Owner";
        public const string REVISED_DESCRIPTION = "RevisedDescription";
        public const string AMBIGUITIES_FOUND = "AmbiguitiesFound";
        public const string COMMENTS = "Comments";
        public const string HIGH_EFFORT = "HighEffort";
        public const string EXPECTED_EFFORT = "ExpectedEffort";
        public const string LOW_EFFORT = "LowEffort";
        public const string NOTES = "Notes";
        public const string AM_I_RESPONSIBLE = "AmIResponsible";
        public const string READ_ONLY = "ReadOnly";
        public const string SHARE_STATE = "ShareState";
        public const string MY_LOCK = "MyLock";
        public const string READ_STATUS = "ReadStatus";
        public const string FLAG = "Flag";
        public const string STATUS = "Status";
        public const string PRIORITY = "Priority";
        /// <summary>
        /// Same string as RequirementModel.REQ_DISABLED, the property read by
        /// isRequirementDisabled.
        /// </summary>
        public const string DISABLED = "Disabled";
        public const string TYPE = "Type";

    }
}
