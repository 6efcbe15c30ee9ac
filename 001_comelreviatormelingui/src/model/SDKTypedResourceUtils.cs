/*
 * Wraps server, project and item calls so that a missing or disconnected server yields an empty
 * array, null or false instead of making the call. The listing methods refresh the server or
 * project before reading from it, and the project list drops one system project. deleteItem
 * chooses among remote removal, local deletion and sync-info cleanup from two flags and the item's
 * kind: file, folder, tree item or other. It reports failed local file deletes to an optional
 * handler.
 */
namespace com.elrevia.tormelin.gui.model {
    using System;

    public class SDKTypedResourceUtils {
        /// <summary>
        /// After the refresh, the first project that SDKTypeUtils flags as the system project is
        /// dropped, and the others keep their order. For [P, S, Q] with S flagged, the result is
        /// [P, Q]; with none flagged, the refreshed array is returned as it is.
        /// </summary>
        public static com.tormelin.Project[] getRefreshedProjects(com.tormelin.Server server) {
            if (server == null || !server.isConnected()) {
                return new com.tormelin.Project[0];
            }
            else {
                server.refreshProjects();
                com.tormelin.Project[] project = server.getProjects();

                com.tormelin.Project object0 = null;
                for (int i = 0; i < project.Length; i++) {
                    com.tormelin.Project item = project[i];

                    if (SDKTypeUtils.isSDKSystemProject(item)) {
                        object0 = project[i];
                        break;
                    }
                }

                if (object0 != null) {
                    // The copy is one element shorter because the loop below skips the element
                    // equal to object0.
                    com.tormelin.Project[] object1 = new com.tormelin.Project[project.Length - 1];
                    int i1 = 0;
                    for (int i2 = 0; i2 < project.Length; i2++) {
                        com.tormelin.Project item = project[i2];

                        if (item != object0) {
                            object1[i1] = item;
                            i1++;
                        }
                    }

                    project = object1;
                }

                return project;
            }
        }

        /// <summary>
        /// Returns null for a null project or a disconnected server; otherwise it refreshes the
        /// project and its views before asking for the default view.
        /// </summary>
        public static com.tormelin.View getRefreshedDefaultView(com.tormelin.Project project) {
            if (project == null) {
                com.tormelin.View object0 = null;
                return object0;
            }
            else {
                com.tormelin.Server object1 = project.getServer();

                if (object1 == null || !object1.isConnected()) {
                    com.tormelin.View object0 = null;
                    return object0;
                }
                else {
                    project.refresh();
                    // The returned editor path is not used; the call is made once after the
                    // project refresh and again after the view refresh.
                    project.getAlternateEditorPath((com.tormelin.Item.Type)project.getServer().getTypes().CHANGE_REQUEST);
                    project.refreshViews();
                    project.getAlternateEditorPath((com.tormelin.Item.Type)project.getServer().getTypes().CHANGE_REQUEST);

                    return project.getDefaultView();
                }
            }
        }

        /// <summary>
        /// Uses the same guard and refresh sequence as getRefreshedDefaultView, with an empty array
        /// in place of null; getRefreshedAccessibleViews differs from this only in its final call.
        /// </summary>
        public static com.tormelin.View[] getRefreshedViews(com.tormelin.Project project) {
            if (project == null) {
                return new com.tormelin.View[0];
            }
            else {
                com.tormelin.Server object0 = project.getServer();

                if (object0 == null || !object0.isConnected()) {
                    return new com.tormelin.View[0];
                }
                else {
                    project.refresh();
                    project.getAlternateEditorPath((com.tormelin.Item.Type)project.getServer().getTypes().CHANGE_REQUEST);
                    project.refreshViews();

                    return project.getViews();
                }
            }
        }

        public static com.tormelin.View[] getRefreshedAccessibleViews(com.tormelin.Project project) {
            if (project == null) {
                return new com.tormelin.View[0];
            }
            else {
                com.tormelin.Server object0 = project.getServer();

                if (object0 == null || !object0.isConnected()) {
                    return new com.tormelin.View[0];
                }
                else {
                    project.refresh();
                    project.getAlternateEditorPath((com.tormelin.Item.Type)project.getServer().getTypes().CHANGE_REQUEST);
                    project.refreshViews();

                    return project.getAccessibleViews();
                }
            }
        }

        /// <summary>
        /// Returns true only when a removal or deletion happened. With both flags false, a file or
        /// tree item gives false, and a folder still has its files' sync info cleared.
        /// </summary>
        public static bool deleteItem(com.tormelin.ViewMember item, bool deleteRemote, bool deleteLocal, ErrorHandler h) {
            com.tormelin.Server server = ((com.tormelin.TypedResource)item).getServer();

            if (server == null || !server.isConnected()) {
                return false;
            }

            bool flag = false;
            com.tormelin.Type object0 = ((com.tormelin.TypedResource)item).getType();

            if (SDKTypeUtils.isFile(object0)) {
                com.tormelin.File object1 = (com.tormelin.File)item;
                java.io.File file = new java.io.File((string)object1.getFullName());

                // For a new file, deleteRemote is not consulted: either the local file is deleted,
                // or its sync info is cleared, and clearing sync info alone leaves flag false.
                if (((com.tormelin.TypedResource)object1).isNew()) {
                    if (deleteLocal) {
                        flag = object1.deleteLocalFile(file);
                        // The failure message is formatted with the file's full name and sent only
                        // when a handler was given; the two branches below repeat this pattern.
                        if (!flag && h != null) {
                            string string0;

                            string0 = ResIDs.DELETE_FILE_FAILED_MSG;

                            string[] object2 = new string[1];

                            object2[0] = object1.getFullName();

                            string string1 = Res.formatKey((string)string0, (object[])object2);

                            h.handleMessage(null, string1, null, 0, 0, 0);
                        }
                    }
                    else {
                        object1.deleteSyncInfo(file);
                    }
                }
                else {
                    if (deleteRemote) {
                        if (deleteLocal) {
                            // The remote removal runs first, and flag then reflects only the local
                            // delete, so a failed local delete returns false after remove has
                            // already run.
                            object1.remove();
                            flag = object1.deleteLocalFile(file);
                            if (!flag && h != null) {
                                string string2;

                                string2 = ResIDs.DELETE_FILE_FAILED_MSG;

                                string[] object3 = new string[1];

                                object3[0] = object1.getFullName();

                                string string3 = Res.formatKey((string)string2, (object[])object3);

                                h.handleMessage(null, string3, null, 0, 0, 0);
                            }
                        }
                        else {
                            // Keeps the local file but drops its sync info; this branch reports
                            // success without any local delete result.
                            object1.remove();
                            object1.deleteSyncInfo(file);
                            flag = true;
                        }
                    }
                    else if (deleteLocal) {
                        flag = object1.deleteLocalFile(new java.io.File((string)object1.getFullName()));
                        if (!flag && h != null) {
                            string string4;

                            string4 = ResIDs.DELETE_FILE_FAILED_MSG;

                            string[] object4 = new string[1];

                            object4[0] = object1.getFullName();

                            string string5 = Res.formatKey((string)string4, (object[])object4);

                            h.handleMessage(null, string5, null, 0, 0, 0);
                        }
                    }
                }
            }
            else if (SDKTypeUtils.isFolder(object0)) {
                com.tormelin.Folder folder = (com.tormelin.Folder)item;
                // The path is read before any remove call, and the local directory delete below
                // uses it.
                string string6 = folder.getPath();

                if (deleteRemote && !((com.tormelin.TypedResource)folder).isNew()) {
                    folder.remove();
                    flag = true;
                }

                if (deleteLocal) {
                    // A new folder is removed here only when deleteLocal is set, since the remote
                    // branch above skips new folders.
                    if (((com.tormelin.TypedResource)folder).isNew()) {
                        folder.remove();
                    }


                    com.elrevia.tormelin.gui.model.action.FileUtils.deleteDirectory(new java.io.File(string6));
                    flag = true;
                }

                // Runs whatever the flags were: it loads the folder's file items and clears the
                // sync info of each one.
                com.tormelin.Item.Type object5 = ((com.tormelin.TypedResource)folder).getServer().getTypes().FILE;

                folder.populate(object5, -1);
                com.tormelin.ViewMemberCollection viewMemberCollection = folder.getItems(object5);

                for (int i = 0; i < viewMemberCollection.size(); i++) {
                    com.tormelin.File object6 = (com.tormelin.File)viewMemberCollection.get(i);

                    object6.deleteSyncInfo(new java.io.File((string)object6.getFullName()));
                }
            }
            else if (item is com.tormelin.Item && SDKTypeUtils.isTreeType(object0)) {
                if (deleteRemote && !((com.tormelin.TypedResource)item).isNew()) {
                    SDKTreeItemUtils.deleteTreeItem((com.tormelin.Item)item);
                    flag = true;
                }
            }
            else if (deleteRemote && !((com.tormelin.TypedResource)item).isNew()) {
                item.remove();
                flag = true;
            }

            return flag;
        }
    }
}
