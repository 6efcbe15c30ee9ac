namespace com.elrevia.tormelin.gui.model
{
    /// <summary>
    /// Performs data access operations to add, edit or remove projects, project views or folders.
    /// </summary>
    public class ProjectModel
    {
        /// <summary>
        /// Creates a new project on the server specified.
        /// </summary>
        /// <param name="server">The TormeLin server.</param>
        /// <param name="projName">The name of the new project.</param>
        /// <param name="projDesc">The description of the new project.</param>
        /// <param name="workingFolderPath">The working folder for the project.</param>
        /// <param name="folders">The set of default folders to create for the project.</param>
        /// <returns>The new project instance or null if server is null.</returns>
        public static com.tormelin.Project createNewProject(com.tormelin.Server server, string projName, string projDesc, string workingFolderPath, NodeDescription folders)
        {
            if (server == null)
                return null;

            // The project's root folder is built in memory first so its name, description, working
            // path and child folders are all set before the project is created around it.
            com.tormelin.Folder folder = new com.tormelin.Folder(server);

            folder.setName(projName);
            folder.setDescription(projDesc);
            folder.setDefaultPathFragment(workingFolderPath);

            // A null folder description creates the project with only its root folder.
            if (folders != null)
                // Recursively build the folders for the project.
                FolderModel.buildDerivedFolders(folders, folder);

            // The project takes the same name and working path as its root folder, so the two stay
            // matched on creation.
            com.tormelin.Project project = new com.tormelin.Project(server, projName, workingFolderPath, folder);

            project.setDescription(projDesc);

            // Nothing is written to the server until this call, so every setting above must come
            // before it.
            project.update();

            return project;

        }


        /// <summary>
        /// File extension of type bat.
        /// </summary>
        public const string FILE_EXT_BAT = "bat";

        /// <summary>
        /// File extension description of type exe, bat and cmd.
        /// </summary>
        public const string FILE_DESC_EXE_BAT_CMD = "(*.exe, *.bat, *.cmd)";

        /// <summary>
        /// File extension of type cmd.
        /// </summary>
        public const string FILE_EXT_CMD = "cmd";

        /// <summary>
        /// File extension of type exe.
        /// </summary>
        public const string FILE_EXT_EXE = "exe";

        /// <summary>
        /// Property name displaying the alternate 
        /// Change request editor path.
        /// </summary>
        public const string ALTCREDITORPATH_PROP = "AltCREditorPath";
        /// <summary>
        /// Property name displaying whether to use
        /// the alternate Task editor or not.
        /// </summary>
        public const string DISPLAYALTTASKEDITOR_PROP = "DisplayAltTaskEditor";
        /// <summary>
        /// Property name displaying the alternate 
        /// requirement editor path.
        /// </summary>
        public const string ALTREQEDITORPATH_PROP = "AltReqEditorPath";
        /// <summary>
        /// Proper name displaying the alternate 
        /// file editor path.
        /// </summary>
        public const string ALTFILEEDITORPATH_PROP = "AltFileEditorPath";
        /// <summary>
        /// Proper name displaying the alternate 
        /// Topic editor path.
        /// </summary>
        public const string ALTTOPICEDITORPATH_PROP = "AltTopicEditorPath";
        /// <summary>
        /// Property name displaying whether to use
        /// the alternate File editor or not.
        /// </summary>
        public const string DISPLAYALTFILEEDITOR_PROP = "DisplayAltFileEditor";
        /// <summary>
        /// Property name displaying whether to use
        /// the alternate Requirement editor or not.
        /// </summary>
        public const string DISPLAYALTREQEDITOR_PROP = "DisplayAltReqEditor";
        /// <summary>
        /// Paired with DISPLAYALTTASKEDITOR_PROP: one holds the editor path, the other whether it
        /// is used.
        /// </summary>
        public const string ALTTASKEDITORPATH_PROP = "AltTaskEditorPath";

        /// <summary>
        /// Flags matching ALTTOPICEDITORPATH_PROP and ALTCREDITORPATH_PROP, in the same pattern as
        /// the other editor pairs.
        /// </summary>
        public const string DISPLAYALTTOPICEDITOR_PROP = "DisplayAltTopicEditor";
        public const string DISPLAYALTCREDITOR_PROP = "DisplayAltCREditor";

        /// <summary>
        /// Empty string property.
        /// </summary>
        public const string EMPTY_STRING = "";
    }
}
