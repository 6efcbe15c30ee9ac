/*
 * Runs a multi-page wizard that creates a new view from an existing view. The constructor builds
 * five panels in a fixed order: type, folder, working folder, variance and configuration. The type
 * panel's listeners call updateWizardPanels to add or remove the folder, variance and
 * configuration pages so they match the chosen view type. setButtonsEnabled and the key and tree
 * handlers keep Back, Next and Finish in step with the current page's isSelectionEnabled result.
 * validateAndOperate reads the panels, picks one of three creation calls, updates the new view and
 * stores it for getNewView.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;
using com.tormelin;
using View = com.tormelin.View;

namespace com.elrevia.tormelin.gui
{
    public class NewViewWizard : WizardDialog
    {
        private const string INITIALIZE_COMMAND = "initialize";
        private const string EMPTY_STRING = "";

        /// <summary>
        /// The existing view the new one is built from; it supplies the root folder, the server and
        /// the configuration state checked on the configuration page.
        /// </summary>
        private View m_view;

        private ViewTypeControl     m_typePanel;
        private ViewFolderControl   m_folderPanel;
        private ViewWorkingFolderControl m_workingPanel;
        private ViewBaseConfigControl   m_configPanel;
        private VarianceViewControl m_variancePanel;

        /// <summary>
        /// Result of the last successful validateAndOperate; it stays null until both creation and
        /// update succeed.
        /// </summary>
        private View m_newView;

        public NewViewWizard(object owner) : this(owner, null)
        {
        }

        /// <summary>
        /// Panels are only built when a current view is supplied.
        /// </summary>
        public NewViewWizard(object owner, View current) : base("", null)
        {
            m_newView = null;
            m_owner = UIUtils.findControlWindow(owner);
            this.Text = Res.getString(ResIDs.NEW_VIEW_WIZARD_TITLE);

            if (current != null)
                this.initNewViewWizard(current);
        }

        private void initNewViewWizard(View current)
        {
            m_view = current;

            m_wizPanel.Size     = new Size( 400, 350 );

            m_typePanel         = new ViewTypeControl();
            m_typePanel.setParentView(m_view);
            m_typePanel.addTextKeyListener(new KeyEventHandler(name_KeyUp));
            // The same initializer class is registered as both action listener and initialize
            // listener, so either path re-runs updateWizardPanels.
            m_typePanel.addActionListener(new ViewTypeInitializer(this));
            m_typePanel.setInitializeListener(new ViewTypeInitializer(this));
            addNextPanel( m_typePanel );

            // The folder tree starts at the view's root folder and preselects it, so the folder
            // page has a selection before the user touches it.
            Folder rootFolder = m_view.getRootFolder();
            m_folderPanel       = new ViewFolderControl();
            m_folderPanel.setRootFolder(rootFolder);
            m_folderPanel.addTreeSelectionListener(
                                   new TreeViewEventHandler(folder_Selection));
            m_folderPanel.setSelectedFolder(rootFolder);
            addNextPanel( m_folderPanel );

            m_workingPanel      = new ViewWorkingFolderControl();
            m_workingPanel.setParentView(m_view);
            // When this page initializes, FolderInitializer copies the folder chosen on the folder
            // page into it.
            m_workingPanel.setInitializeListener(new FolderInitializer(this));
            addNextPanel( m_workingPanel );

            m_variancePanel     = new VarianceViewControl();
            m_variancePanel.initializeView(m_view);
            addNextPanel( m_variancePanel );

            m_configPanel       = new ViewBaseConfigControl();
            m_configPanel.setView(m_view);
            // Configuration choice is enabled only when the current view is writable and its
            // configuration is the tip; a read-only parent, for example, disables it.
            m_configPanel.setConfigEnabled( (!m_view.isReadOnly() && m_view.getConfiguration().isTip()) ? true : false);
            addNextPanel( m_configPanel );
        }

        /// <summary>
        /// Back is off only on the first page and the window title follows the current panel's
        /// type. With a valid selection, Finish is enabled on the last page and Next on any other
        /// page; with an invalid selection both are off and m_area is cleared.
        /// </summary>
        public override void setButtonsEnabled()
        {
            if ( m_currentPanel == 0 )
                m_back.Enabled = false;
            else
                m_back.Enabled = true;

            WizardControl currPanel = (WizardControl)m_wizPanels.elementAt(m_currentPanel);
            if (currPanel is ViewTypeControl)
                this.Text = Res.getString(ResIDs.NEW_VIEW_WIZARD_TITLE);
            else if (currPanel is ViewFolderControl)
                this.Text = Res.getString(ResIDs.NEW_VIEW_WIZARD_FOLDER_TITLE);
            else if ( currPanel is ViewWorkingFolderControl )
                this.Text = Res.getString(ResIDs.NEW_VIEW_WIZARD_WORKING_TITLE);
            else if ( currPanel is VarianceViewControl )
                this.Text = Res.getString(ResIDs.NEW_VIEW_WIZARD_SELECT_TYPES_TITLE);
            else if ( currPanel is ViewBaseConfigControl )
                this.Text = Res.getString(ResIDs.NEW_VIEW_WIZARD_CONFIGURATION_TITLE);

            if (currPanel.isSelectionEnabled())
            {
                if (m_currentPanel == m_totalPanels - 1)
                {
                    m_finish.Enabled = true;
                    m_next.Enabled = false;
                    this.AcceptButton  = m_finish;
                }
                else
                {
                    m_next.Enabled = true;
                    m_finish.Enabled = false;
                    this.AcceptButton = m_next;
                }
            }
            else
            {
                m_next.Enabled = false;
                m_finish.Enabled = false;
                m_area.Text = EMPTY_STRING;
            }

            // On the last page, or with no pages, Next is forced off whatever the selection branch
            // chose, and Enter maps to Finish.
            if ( ( m_currentPanel == m_totalPanels - 1 ) || m_totalPanels == 0 )
            {
                    m_next.Enabled = false;
                    this.AcceptButton = m_finish;
            }
        }

        /// <summary>
        /// Presence is checked before each add or remove, so no page is added twice. For the listed
        /// types the resulting pages are: NON_DERIVED has type and working folder; REFERENCE adds
        /// folder; READ_ONLY adds folder and configuration; BRANCH_ALL_FLOAT adds folder and
        /// variance; BRANCH_ALL and BRANCH_NONE add folder, variance and configuration.
        /// </summary>
        private void updateWizardPanels()
        {
            bool hasFolderPanel = wizardPanelContains(m_folderPanel);
            bool hasConfigPanel = wizardPanelContains(m_configPanel);
            bool hasVariancePanel = wizardPanelContains(m_variancePanel);

            // Do we need the folder selection panel?
            if (m_typePanel.getViewType() == ViewTypeControl.NON_DERIVED)
            {
                if (hasFolderPanel)
                    removeWizPanel(m_folderPanel);
            }
            else
            {
                // Index 1 puts the folder page straight after the type page, matching the
                // constructor order.
                if (!hasFolderPanel)
                    addWizardPanel( m_folderPanel, 1 );
            }

            // Do we need the variance panel?
            if (selectionSupportsLimitedTypeViews())
            {
                // Index 3 lands after the working-folder page because this branch is never reached
                // for NON_DERIVED, so the folder page is present at index 1.
                if ( !hasVariancePanel )
                    addWizardPanel(m_variancePanel, 3);
            }
            else
            {
                if (hasVariancePanel)
                    removeWizPanel(m_variancePanel);
            }

            // Do we need the configuration selection panel?
            if (m_typePanel.getViewType() == ViewTypeControl.READ_ONLY ||
                m_typePanel.getViewType() == ViewTypeControl.BRANCH_ALL ||
                m_typePanel.getViewType() == ViewTypeControl.BRANCH_NONE )
            {
                if ( !hasConfigPanel )
                    addNextPanel( m_configPanel );

                // The tip configuration is offered for READ_ONLY and BRANCH_NONE but not for
                // BRANCH_ALL.
                m_configPanel.setTipConfigEnabled(
                    m_typePanel.getViewType() != ViewTypeControl.BRANCH_ALL );
            }
            else
            {
                if (hasConfigPanel)
                    removeWizPanel(m_configPanel);
            }

            return;
        }

        public virtual View getNewView()
        {
            return m_newView;
        }

        /// <summary>
        /// True for BRANCH_ALL, BRANCH_NONE, BRANCH_ALL_FLOAT and any type other than READ_ONLY,
        /// NON_DERIVED and REFERENCE; these types get the variance page and are created through the
        /// child-view calls.
        /// </summary>
        private bool selectionSupportsLimitedTypeViews()
        {
            return (m_typePanel.getViewType() != ViewTypeControl.READ_ONLY &&
                m_typePanel.getViewType() != ViewTypeControl.NON_DERIVED &&
                m_typePanel.getViewType() != ViewTypeControl.REFERENCE);
        }



        /// <summary>
        /// On success it returns true and sets m_newView; on any exception it shows the error and
        /// returns false.
        /// </summary>
        public override bool validateAndOperate()
        {
            try
            {
                String viewName = m_typePanel.getViewName();
                String viewDesc = m_typePanel.getViewDescription();
                Folder viewFolder;
                // NON_DERIVED has no folder page, so it gets a new Folder bound to the parent
                // view's server.
                if (m_typePanel.getViewType() != ViewTypeControl.NON_DERIVED)
                    viewFolder = m_folderPanel.getSelectedFolder();
                else
                    viewFolder = new Folder(m_view.getServer());

                String viewPath = m_workingPanel.getWorkingFolder();
                ViewConfiguration viewConfig;

                // Only the types that show the configuration page read it; the others use a tip
                // configuration.
                if ( m_typePanel.getViewType() == ViewTypeControl.READ_ONLY ||
                     m_typePanel.getViewType() == ViewTypeControl.BRANCH_ALL ||
                     m_typePanel.getViewType() == ViewTypeControl.BRANCH_NONE )
                    viewConfig = m_configPanel.getViewConfiguration();
                else
                    viewConfig = ViewConfiguration.createTip();

                // Only BRANCH_ALL_FLOAT floats, and that type always takes the child-view branch
                // below.
                bool floatingMode = m_typePanel.getViewType() == ViewTypeControl.BRANCH_ALL_FLOAT;

                View theNewView = null;
                if (selectionSupportsLimitedTypeViews())
                {
                     // share some types
                    com.tormelin.Type[] sharedTypes = m_variancePanel.getSelectedTypes();
                    // An empty selection on the variance page creates a child view that shares no
                    // items, rather than passing an empty collection.
                    if (sharedTypes.Length > 0)
                        theNewView = m_view.createChildViewShareTheseItems(
                            viewName, viewDesc, viewFolder, viewPath, viewConfig,
                            floatingMode, new TypeCollection(sharedTypes));
                    else
                        theNewView = m_view.createChildViewShareNoItems(
                            viewName, viewDesc, viewFolder, viewPath, viewConfig,
                            floatingMode);
                }
                else
                {
                    // Only READ_ONLY, NON_DERIVED and REFERENCE reach this branch, so
                    // mustCreateParent is true for READ_ONLY and REFERENCE and false for
                    // NON_DERIVED. The BRANCH_* checks cannot match here, and floatingMode is
                    // false.
                    bool mustCreateParent = m_typePanel.getViewType() != ViewTypeControl.NON_DERIVED &&
                        m_typePanel.getViewType() != ViewTypeControl.BRANCH_ALL &&
                        m_typePanel.getViewType() != ViewTypeControl.BRANCH_ALL_FLOAT &&
                        m_typePanel.getViewType() != ViewTypeControl.BRANCH_NONE;

                    bool isReadOnly = (m_typePanel.getViewType() == ViewTypeControl.READ_ONLY);

                    theNewView = new View(m_view, mustCreateParent, isReadOnly,
                            viewName, viewDesc, viewFolder, viewPath, viewConfig,
                            floatingMode);
                }

                // update runs before m_newView is assigned, so a failing update leaves the
                // previous result unchanged and is reported below.
                theNewView.update();
                m_newView = theNewView;
                return true;
            }
            catch (Exception cause)
            {
                ErrorHandler handler = new ErrorHandlerImpl(this);
                // The caught exception is wrapped before it is passed to UserInput.showError,
                // together with a handler bound to this dialog.
                UserInput.showError(handler, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(cause));
                return false;
            }
        }

        /// <summary>
        /// Finish stays off on the folder page because the working-folder page always follows it.
        /// </summary>
        public virtual void folder_Selection(Object obj, TreeViewEventArgs args)
        {
            if (m_folderPanel.isSelectionEnabled())
            {
                m_next.Enabled = true;
                m_finish.Enabled = false;
                this.AcceptButton = m_next;
            }
            else
            {
                m_next.Enabled = false;
                m_finish.Enabled = false;
                m_area.Text = EMPTY_STRING;
            }
        }

        /// <summary>
        /// Only Next is updated here; Finish keeps whatever state setButtonsEnabled gave it.
        /// </summary>
        public virtual void name_KeyUp(Object obj, KeyEventArgs args)
        {
            if (m_typePanel.isSelectionEnabled())
            {
                m_next.Enabled = true;
                this.AcceptButton = m_next;
            }
            else
                m_next.Enabled = false;
        }

        /// <summary>
        /// Forwards initialize callbacks to updateWizardPanels on the owning wizard.
        /// </summary>
        private class ViewTypeInitializer : WizardInitListener
        {
            public ViewTypeInitializer(NewViewWizard outer)
            {
                this.m_outer = outer;
            }

            public virtual void initialize(Object obj)
            {
                m_outer.updateWizardPanels();
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            private NewViewWizard m_outer;
        }

        /// <summary>
        /// Seeds the working-folder page from the folder page. The selected folder's path becomes
        /// the working path and the folder becomes the parent folder, and READ_ONLY views make the
        /// page read-only.
        /// </summary>
        private class FolderInitializer : WizardInitListener
        {
            public FolderInitializer(NewViewWizard outer)
            {
                this.m_outer = outer;
            }

            public virtual void initialize(Object obj)
            {
                Folder currFolder = m_outer.m_folderPanel.getSelectedFolder();
                m_outer.m_workingPanel.setWorkingPath(currFolder.getPath());
                m_outer.m_workingPanel.setParentFolder(currFolder);
                m_outer.m_workingPanel.setReadOnly(m_outer.m_typePanel.getViewType() == ViewTypeControl.READ_ONLY);
            }

            [EditorBrowsable(EditorBrowsableState.Never)]
            private NewViewWizard m_outer;
        }


    }
}
