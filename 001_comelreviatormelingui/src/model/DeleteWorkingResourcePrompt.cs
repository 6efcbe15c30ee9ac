/*
 * Builds the prompts shown before an item is deleted from a view: which menu action confirms the
 * delete, whether a local-only delete applies, and the confirmation text. getConfirmationMessage
 * first works out a check-in note from the view's project and process item, but only for files and
 * folders. It then picks a resource key by item type, and for files also by the new or local-only
 * flag and the file status, and fills it with display names, paths or a note about child items.
 * The three methods share no state and can be called in any order.
 */
using System;

namespace com.elrevia.tormelin.gui.model
{
public class DeleteWorkingResourcePrompt
{

    /// The empty string
    private const string EMPTY = "";

    public DeleteWorkingResourcePrompt()
    {
    }

    /// <summary>
    /// Returns the file action for files, the folder action for folders and null for any other
    /// type, so callers must handle null.
    /// </summary>
    public virtual com.elrevia.tormelin.gui.model.action.ActionInfo getConfirmationActionInfo(com.tormelin.ViewMember item)
    {
        if (SDKTypeUtils.isFile(item.getType()))
            return Res.getActionInfo(ResIDs.DELETE_WORKING_FILES_MENU_ACTION);

        if (SDKTypeUtils.isFolder(item.getType()))
            return Res.getActionInfo(ResIDs.DELETE_WORKING_FOLDERS_MENU_ACTION);

        return null;
    }

    public virtual bool showDeleteLocalConfirmation(com.tormelin.ViewMember item)
    {
        com.tormelin.Type type = item.getType();
        // New items are excluded, so a local-only delete is offered just for existing files and
        // folders.
        return !item.isNew() && (SDKTypeUtils.isFile(type) || SDKTypeUtils.isFolder(type));
    }

    public virtual string getConfirmationMessage(com.tormelin.ViewMember item, bool deleteLocalOnly)
    {
        com.tormelin.Type type = item.getType();
        string msg = null;
        // Stays empty unless the project requires a process item. Then it holds a note that none
        // is in use, or the process item's own message if its server can create check-in change
        // packages; if the server cannot, it stays empty.
        string checkinMsg = EMPTY;

        if (SDKTypeUtils.isFile(type) || SDKTypeUtils.isFolder(type))
        {
            com.tormelin.View    view          = item.getView();
            com.tormelin.Item    theProcessItem = ProcessItem.getProcessItem(view);
            com.tormelin.Project theProject     = view.getProject();

            if (theProject.isProcessItemRequired())
            {
                if (theProcessItem == null)
                    checkinMsg = Res.getString(ResIDs.PROCESS_ITEM_NON_USE_MSG);

                if (theProcessItem != null && ((com.tormelin.TypedResource) theProcessItem).getServer().canCreateCheckinChangePackages())
                    checkinMsg = ProcessItem.getProcessItemUseMsg(theProcessItem);
            }
        }

        if (SDKTypeUtils.isFile(type))
        {
            try
            {
                com.tormelin.File file   = (com.tormelin.File) item;
                int           status = file.getStatus().getID();

                // New items and local-only deletes name the file by its full name and leave out
                // the check-in note.
                if (item.isNew() || deleteLocalOnly)
                {
                    msg = Res.formatKey(ResIDs.DELETE_LOCAL_FILE_FORMAT_MESSAGE, new object[] { file.getFullName() });
                }
                else if ( status == com.tormelin.File.Status.MODIFIED.getID()
                          || status == com.tormelin.File.Status.MERGE.getID()
                          || status == com.tormelin.File.Status.UNKNOWN.getID()  )
                {
                    // Modified, merge and unknown statuses get the modified-file wording; any
                    // other status falls through to the generic item text.
                    msg = Res.formatKey(ResIDs.DELETE_MODIFIED_FILE_FORMAT_MESSAGE, new object[] { SDKDisplayNames.getItemPrimaryDisplay(item), checkinMsg });
                }
                else
                {
                    msg = Res.formatKey(ResIDs.DELETE_ITEM_TEXT_BOX_FORMAT_MESSAGE, new object[] { SDKDisplayNames.getItemPrimaryDisplay(item), checkinMsg });
                }
            }
            catch (java.io.IOException ioe)
            {
                // If reading the status throws an IOException, the generic item text is used
                // instead of failing.
                msg = Res.formatKey(ResIDs.DELETE_ITEM_TEXT_BOX_FORMAT_MESSAGE, new object[] { SDKDisplayNames.getItemPrimaryDisplay(item), checkinMsg });
            }
        }
        else if (SDKTypeUtils.isFolder(type))
        {
            if (item.isNew() || deleteLocalOnly)
            {
                string path = ((com.tormelin.Folder) item).getPath();
                try
                {
                    // Tries to make the folder path absolute; on any exception the raw path from
                    // getPath is shown.
                    path = new java.io.File(path).getAbsolutePath();
                }
                catch (System.Exception t)
                {
                }
                msg = Res.formatKey(ResIDs.DELETE_LOCAL_FOLDER_FORMAT_MESSAGE, new object[] { path });
            }
            else
            {
                msg = Res.formatKey(ResIDs.DELETE_ITEM_TEXT_BOX_FORMAT_MESSAGE, new object[] { SDKDisplayNames.getItemPrimaryDisplay(item), checkinMsg });
            }
        }
        else if (SDKTypeUtils.isTask(type))
        {
            // Tasks, topics and requirements add a note about subtasks, responses or child
            // requirements, and no check-in note.
            msg = Res.formatKey(ResIDs.DELETE_ITEM_DISPLAY_NAME_FORMAT, new object[] { SDKDisplayNames.getItemPrimaryDisplay(item), Res.getString(ResIDs.DELETE_SUBTASKS_MSG) });
        }
        else if (SDKTypeUtils.isTopic(type))
        {
            msg = Res.formatKey(ResIDs.DELETE_ITEM_DISPLAY_NAME_FORMAT, new object[] { SDKDisplayNames.getItemPrimaryDisplay(item), Res.getString(ResIDs.DELETE_RESPONSES_MSG) });
        }
        else if (SDKTypeUtils.isRequirement(type))
        {
            msg = Res.formatKey(ResIDs.DELETE_ITEM_DISPLAY_NAME_FORMAT, new object[] { SDKDisplayNames.getItemPrimaryDisplay(item), Res.getString(ResIDs.DELETE_CHILD_REQUIREMENTS_MSG) });
        }
        else if (SDKTypeUtils.isTreeType(type))
        {
            // Other tree types name the type's display name in the children note; checkinMsg is
            // still empty here, since only files and folders set it.
            msg = Res.formatKey(ResIDs.DELETE_ITEM_DISPLAY_NAME_FORMAT, new object[] { SDKDisplayNames.getItemPrimaryDisplay(item), Res.formatKey(ResIDs.DELETE_CHILDREN_MSG, new object[] { type.getDisplayName() }), checkinMsg });
        }
        else
        {
            // Any remaining type gets the plain message with just the display name.
            msg = Res.formatKey(ResIDs.DELETE_ITEM_FORMAT_MESSAGE, new object[] { SDKDisplayNames.getItemPrimaryDisplay(item) });
        }

        return msg;
    }
}
}
