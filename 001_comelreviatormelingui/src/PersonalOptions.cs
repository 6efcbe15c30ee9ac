/*
 * Builds the body of a personal options dialog: fixed tabs for workspace, MPX, file, folder,
 * change request, requirement, task and topic pages, plus plugin tabs. The constructor loads
 * default client options into a new PersonalOptionsManager, hands that manager to every page and
 * plugin panel, then has it configure the controls before each page fixes its enablement. As the
 * dialog's InputValidator, isValidInput copies control values back, validates them and the cache
 * agent panel, then saves and applies the settings. editOptions is the static entry point that
 * builds and shows the dialog.
 */
using System;
namespace com.elrevia.tormelin.gui
{
    /// <summary>
    /// Dialog to control the user's personal options.
    /// The user will access the options via a tabbed panel.
    /// Their personal settings are automatically saved
    /// in a registry type file.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/InputValidator;")]
    public class PersonalOptions : FormLayoutControl, com.elrevia.tormelin.gui.model.InputValidator
    {
        private System.Windows.Forms.TabControl allTabs;
        private FormLayoutTabPage workspaceTab;
        private FormLayoutTabPage mpxTab;
        private FormLayoutTabPage fileTab;
        private FormLayoutTabPage folderTab;
        private FormLayoutTabPage crTab;
        private FormLayoutTabPage requirementTab;
        private FormLayoutTabPage taskTab;
        private FormLayoutTabPage topicTab;
        private PersonalOptionsWorkspace workSpace;
        private PersonalOptionsFile fileOpts;
        private PersonalOptionsMPX mpxOpts;
        private PersonalOptionsCR crOpts;
        private PersonalOptionsTask taskOpts;
        private PersonalOptionsTopic topicOpts;
        private PersonalOptionsReq reqOpts;
        private PersonalOptionsFolder folderOpts;
        /// <summary>
        /// One manager shared by all pages and plugin panels. It holds the options object that is
        /// edited and saved.
        /// </summary>
        private com.elrevia.tormelin.gui.model.PersonalOptionsManager m_manager;
        private com.elrevia.tormelin.gui.model.ErrorHandler m_handler;


        private System.ComponentModel.Container components = null;
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
        public PersonalOptions() : base()
        {
            PersonalOptions enclosingInstance = this;

            // The handler is parented to this control and reports validation and save errors.
            m_handler = new ErrorHandlerImpl(this);

            components = null;

            // InitializeComponent creates the pages, so it must run before any setManager call
            // below.
            enclosingInstance.InitializeComponent();

            m_manager = new com.elrevia.tormelin.gui.model.PersonalOptionsManager();
            // A new options object filled by loadDefault is what this dialog edits and later
            // saves.
            com.tormelin.TormeLinClientOptions options = new com.tormelin.TormeLinClientOptions();
            options.loadDefault();
            m_manager.setClientOptions(options);

            workSpace.setManager(m_manager);
            fileOpts.setManager(m_manager);
            mpxOpts.setManager(m_manager);
            crOpts.setManager(m_manager);
            taskOpts.setManager(m_manager);
            topicOpts.setManager(m_manager);
            reqOpts.setManager(m_manager);
            folderOpts.setManager(m_manager);
            // Plugin panels get the manager here, after the fixed pages and before
            // configureControls, so every page has the manager when controls are configured.
            enclosingInstance.addCustomTabs();

            m_manager.configureControls();


            // Enablement is fixed only after configureControls has run.
            workSpace.fixEnablement();
            fileOpts.fixEnablement();
            mpxOpts.fixEnablement();
            crOpts.fixEnablement();
            topicOpts.fixEnablement();
            taskOpts.fixEnablement();
            reqOpts.fixEnablement();
            folderOpts.fixEnablement();
        }
        public override System.Drawing.Size getPreferredSize()
        {
            // The preferred size is taken from the tab control alone.
            return com.elrevia.tormelin.gui.UIUtils.getPreferredSize(allTabs);
        }
        /// <summary>
        /// Save a set of personal options to the registry.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
        public virtual void saveOptions()
        {
            // Any IOException from saving propagates to the caller, and isValidInput turns it into
            // an error message.
            m_manager.getClientOptions().save();
        }

        //--------------------------------------------------------------

        private void addCustomTabs()
        {
            // A plugin gets a tab only when both values are present and the panel is both a
            // Control and a PersonalOptionContainerControl. Any other plugin is skipped without
            // notice.
            com.elrevia.tormelin.gui.model.action.Plugin[] plugs = ToolManager.getPlugins();
            for (int i = 0; i < plugs.Length; ++i)
            {
                System.Object pane = plugs[i].getValue("OptionsPanelKey");
                System.Object text = plugs[i].getValue("OptionsNameKey");

                if (pane != null && text != null)
                {
                    if ((pane is System.Windows.Forms.Control) && (pane is com.elrevia.tormelin.gui.model.PersonalOptionContainerControl))
                    {
                        // set manager so the option tree gets built //
                        ((com.elrevia.tormelin.gui.model.PersonalOptionContainerControl)pane).setManager(m_manager);
                        System.Windows.Forms.Control ctl = (System.Windows.Forms.Control)pane;
                        ctl.Dock = System.Windows.Forms.DockStyle.Fill;

                        System.Windows.Forms.TabPage t = new System.Windows.Forms.TabPage();
                        // The name uses the plugin's array index, so the third plugin's tab is
                        // "plugin2" even if earlier plugins were skipped.
                        t.Name = (new System.Text.StringBuilder()).Append("plugin").Append(i).ToString();

                        // The tab title comes from ActionInfo's display text, or from ToString for
                        // any other object.
                        if (text is com.elrevia.tormelin.gui.model.action.ActionInfo)
                            t.Text = ((com.elrevia.tormelin.gui.model.action.ActionInfo)text).getDisplayText();
                        else
                            t.Text = text.ToString();
                        t.Controls.Add(ctl);
                        allTabs.Controls.Add(t);
                    }

                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }



        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            PersonalOptions enclosingInstance = this;

            this.workSpace = new PersonalOptionsWorkspace();
            this.allTabs = new System.Windows.Forms.TabControl();
            this.workspaceTab = new FormLayoutTabPage();
            this.mpxTab = new FormLayoutTabPage();
            this.fileTab = new FormLayoutTabPage();
            this.folderTab = new FormLayoutTabPage();
            this.crTab = new FormLayoutTabPage();
            this.requirementTab = new FormLayoutTabPage();
            this.taskTab = new FormLayoutTabPage();
            this.topicTab = new FormLayoutTabPage();
            this.fileOpts = new PersonalOptionsFile();
            this.mpxOpts = new PersonalOptionsMPX();
            this.crOpts = new PersonalOptionsCR();
            this.taskOpts = new PersonalOptionsTask();
            this.topicOpts = new PersonalOptionsTopic();
            this.reqOpts = new PersonalOptionsReq();
            this.folderOpts = new PersonalOptionsFolder();

            this.allTabs.SuspendLayout();
            this.workspaceTab.SuspendLayout();
            enclosingInstance.SuspendLayout();

            // workSpace
            this.workSpace.Dock = System.Windows.Forms.DockStyle.Fill;
            // fileOpts
            this.fileOpts.Dock = System.Windows.Forms.DockStyle.Fill;
            // mpxOpts
            this.mpxOpts.Dock = System.Windows.Forms.DockStyle.Fill;
            // crOpts
            this.crOpts.Dock = System.Windows.Forms.DockStyle.Fill;
            // taskOpts
            this.taskOpts.Dock = System.Windows.Forms.DockStyle.Fill;
            // topicOpts
            this.topicOpts.Dock = System.Windows.Forms.DockStyle.Fill;
            // reqOpts
            this.reqOpts.Dock = System.Windows.Forms.DockStyle.Fill;
            // folderOpts
            this.folderOpts.Dock = System.Windows.Forms.DockStyle.Fill;

            this.allTabs.Controls.AddRange(new System.Windows.Forms.Control[] { this.workspaceTab, this.mpxTab, this.fileTab, this.folderTab, this.crTab, this.requirementTab, this.taskTab, this.topicTab });
            this.allTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.allTabs.Name = "allTabs";
            this.allTabs.SelectedIndex = 0;
            this.allTabs.Size = new System.Drawing.Size(200, 200);
            this.allTabs.TabIndex = 0;
            this.allTabs.SelectedIndexChanged += new System.EventHandler(this.workSpaceTab_SelectedIndexChanged);
            // workspaceTab
            this.workspaceTab.Controls.AddRange(new System.Windows.Forms.Control[] { this.workSpace });
            this.workspaceTab.Location = new System.Drawing.Point(4, 22);
            this.workspaceTab.Name = "workspaceTab";
            this.workspaceTab.Size = new System.Drawing.Size(656, 374);
            this.workspaceTab.TabIndex = 0;
            this.workspaceTab.Text = Res.getString(ResIDs.WORKSPACE_TAB_NAME);
            // mpxTab
            this.mpxTab.Controls.Add(this.mpxOpts);
            this.mpxTab.Location = new System.Drawing.Point(4, 22);
            this.mpxTab.Name = "mpxTab";
            this.mpxTab.Size = new System.Drawing.Size(656, 374);
            this.mpxTab.TabIndex = 1;
            this.mpxTab.Text = Res.getString(ResIDs.TORMELIN_MPX_SERVER_TAB_NAME);

            this.mpxOpts.getCAPanel().setProps(com.elrevia.tormelin.cacheagent.CacheAgentManager.getManager().getCacheAgentProps());

            // fileTab
            this.fileTab.Controls.AddRange(new System.Windows.Forms.Control[] { this.fileOpts });
            this.fileTab.Location = new System.Drawing.Point(4, 22);
            this.fileTab.Name = "fileTab";
            this.fileTab.Size = new System.Drawing.Size(656, 374);
            this.fileTab.TabIndex = 2;
            this.fileTab.Text = Res.getString(ResIDs.FILE_TAB_NAME);
            // folderTab
            this.folderTab.Controls.Add(this.folderOpts);
            this.folderTab.Location = new System.Drawing.Point(4, 22);
            this.folderTab.Name = "folderTab";
            this.folderTab.Size = new System.Drawing.Size(656, 374);
            this.folderTab.TabIndex = 3;
            this.folderTab.Text = Res.getString(ResIDs.FOLDER_TAB_NAME);
            // crTab
            this.crTab.Controls.Add(this.crOpts);
            this.crTab.Location = new System.Drawing.Point(4, 22);
            this.crTab.Name = "crTab";
            this.crTab.Size = new System.Drawing.Size(656, 374);
            this.crTab.TabIndex = 4;
            this.crTab.Text = Res.getString(ResIDs.CHANGE_REQUEST_TAB_NAME);
            // requirementTab
            this.requirementTab.Controls.Add(this.reqOpts);
            this.requirementTab.Location = new System.Drawing.Point(4, 22);
            this.requirementTab.Name = "requirementTab";
            this.requirementTab.Size = new System.Drawing.Size(656, 374);
            this.requirementTab.TabIndex = 5;
            this.requirementTab.Text = Res.getString(ResIDs.REQUIREMENT_TAB_NAME);
            // taskTab
            this.taskTab.Controls.Add(this.taskOpts);
            this.taskTab.Location = new System.Drawing.Point(4, 22);
            this.taskTab.Name = "taskTab";
            this.taskTab.Size = new System.Drawing.Size(656, 374);
            this.taskTab.TabIndex = 6;
            this.taskTab.Text = Res.getString(ResIDs.TASK_TAB_NAME);
            // topicTab
            this.topicTab.Controls.Add(this.topicOpts);
            this.topicTab.Location = new System.Drawing.Point(4, 22);
            this.topicTab.Name = "topicTab";
            this.topicTab.Size = new System.Drawing.Size(656, 374);
            this.topicTab.TabIndex = 7;
            this.topicTab.Text = Res.getString(ResIDs.TOPIC_TAB_NAME);

            enclosingInstance.Controls.AddRange(new System.Windows.Forms.Control[] { this.allTabs });
            enclosingInstance.Name = "PersonalOptions";
            enclosingInstance.Size = new System.Drawing.Size(200, 200);
            this.allTabs.ResumeLayout(false);
            this.workspaceTab.ResumeLayout(false);
            enclosingInstance.ResumeLayout(false);
        }
        #endregion

        //------------------------------------------------------------
        private void workSpaceTab_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
        }


        //----------------------------------------------------------

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
        private void updateEncoding()
        {
            // Reads the options just saved, so the local encoding follows the saved default file
            // encoding.
            com.tormelin.TormeLinClientOptions options = m_manager.getClientOptions();

            com.tormelin.util.Encoding defEncoding = options.getFileDefaultEncoding();
            com.elrevia.tormelin.gui.util.EncodingSupport.setLocalEncoding(defEncoding.getPlatformName());
        }

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
        private void updateStatusSettings()
        {
            com.tormelin.TormeLinClientOptions options = m_manager.getClientOptions();

            com.tormelin.StatusMethod.setDefaultStatusMethod(options.getDefaultStatusMethod());

            // A null central status directory leaves the current setting unchanged.
            System.String csd = options.getCentralStatusDirectory();
            if (csd != null)
                com.tormelin.StatusMethod.setCentralStatusDirectory(csd);
        }
        //----------------------------------------------------------
        // InputValidator interface for use with a dialog //
        public virtual bool isValidInput()
        {
            PersonalOptions enclosingInstance = this;
            // Control values are copied into the options first, so validation checks what the user
            // entered.
            m_manager.saveControlSettings();
            bool ok = m_manager.validateSettings(m_handler);

            if (ok)
                ok = mpxOpts.getCAPanel().validateProps();

            if (ok)
            {
                try
                {
                    // Saving comes first, and the encoding, status, page and cache agent updates
                    // follow it. The cache agent settings go last: the pages save this dialog's
                    // copy of the options, which holds them as they were when it opened. An
                    // IOException at any step shows an error and returns false, and steps already
                    // done are not undone.
                    enclosingInstance.saveOptions();
                    enclosingInstance.updateEncoding();
                    enclosingInstance.updateStatusSettings();
                    crOpts.updateOpts();
                    taskOpts.updateOpts();
                    topicOpts.updateOpts();
                    reqOpts.updateOpts();
                    com.elrevia.tormelin.cacheagent.CacheAgentManager.getManager().saveCacheAgentProps(mpxOpts.getCAPanel().getProps());
                }
                catch (java.io.IOException e)
                {
                    java.io.IOException io = e;
                    com.elrevia.tormelin.gui.model.UserInput.showError(m_handler, io);
                    return false;
                }
            }
            // When validation fails, false is returned and nothing has been saved.
            return ok;
        }
        //----------------------------------------------------------
        // Clients use this as follows:
        // PersonalOptions.editOptions(this.getWindow()) 	//
        public static bool editOptions(System.Windows.Forms.IWin32Window parent)
        {
            try
            {
                // The constructor can throw IOException, which the catch below reports through a
                // handler parented to the caller's window, then returns false.
                PersonalOptions options = new PersonalOptions();
                OkCancelDialog dialog = new OkCancelDialog(Res.getString(ResIDs.PERSONAL_OPTIONS_TITLE));
                dialog.addCenterControl(options);
                dialog.setInputValidator(options);
                dialog.ShowDialog(parent);
                // getIsOK reports whether the dialog closed with OK, and that result is returned
                // to the caller.
                bool up = dialog.getIsOK();
                return up;
            }
            catch (java.io.IOException e)
            {
                java.io.IOException io = e;
                com.elrevia.tormelin.gui.model.UserInput.showError(new ErrorHandlerImpl(parent), io);
            }
            return false;
        }
    }
}
