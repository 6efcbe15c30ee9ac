/*
 * Wizard step that collects a new project's name and description, and stops the wizard from
 * advancing when the name is blank or matches an existing project. The constructor builds a label
 * and a field for each, places them by name in the centre panel and sets the tab order. When the
 * step opens, initialize hands it to an optional listener and focuses the name field.
 * isSelectionEnabled rejects a blank name, and canProceed compares the name with the server's
 * projects, which happens only once setServer has supplied a server.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using Label = System.Windows.Forms.Label;

namespace com.elrevia.tormelin.gui
{
    /// <summary>
    /// Control to edit Project Name and Description
    /// </summary>
    public class ProjectNameControl : BannerWizardControl
    {
        private const String PROJECT_NAME = "Project Name";
        /// <summary>
        /// Compared with the trimmed name, so a name made only of spaces counts as empty.
        /// </summary>
        private const String EMPTY_STRING = "";

        private TormeLinRichTextBox  m_name;
        private TormeLinRichTextBox  m_description;
        private com.tormelin.Server  m_server;
        private WizardInitListener   m_initListener;

        /// <summary>
        /// Constructs a ProjectNameControl
        /// </summary>
        public ProjectNameControl ()
            : base( Res.getString( ResIDs.PROJECT_WIZARD_NAME_TITLE ) ,
                    Res.getString( ResIDs.PROJECT_WIZARD_NAME_SUBTITLE ) )
        {
            m_server = null;
            m_initListener = null;
            InitializeComponent();
            centerEngine.SetEnabled( centerPanel, true );
            // The name field spans the panel width under its label. The description field fills
            // everything below its label down to 6 px above the bottom, so it is the part that
            // grows when the panel is resized.
            centerEngine.setConstraints( "nameLabel.left=form.left+6, nameLabel.top=form.top+6, " +
                                          "m_name.left=form.left+6, m_name.top=nameLabel.bottom+1, " +
                                          "m_name.right=form.right-6, " +
                                         "descLabel.left=form.left+6, descLabel.top=m_name.bottom+12, " +
                                          "m_description.left=form.left+6, m_description.top=descLabel.bottom+1, " +
                                          "m_description.right=form.right-6, m_description.bottom=form.bottom-6" );

            TabOrder.setTabOrder( "nameLabel, m_name, descLabel, m_description", centerPanel );
        }

        /// <summary>
        /// Creates the child controls.
        /// </summary>
        public virtual void InitializeComponent()
        {
            SuspendLayout();

            Label nameLabel = new Label();
            ActionInfo action = Res.getActionInfo( ResIDs.PROJECT_NAME_LABEL_ACTION );
            nameLabel.Text     = action.getText();
            nameLabel.Name     = "nameLabel";
            nameLabel.Location = new Point( 0, 0 );
            nameLabel.Size     = new Size( 80, 16 );

            m_name = new TormeLinRichTextBox();
            m_name.MaxLength = 254;
            m_name.Name      = "m_name";
            m_name.Location  = new Point( 0, 0 );
            m_name.Size      = new Size( 80, 20 );

            Label descLabel = new Label();
            action = Res.getActionInfo( ResIDs.PROJECT_DESCRIPTION_LABEL_ACTION );
            descLabel.Text     = action.getText();
            descLabel.Name     = "descLabel";
            descLabel.Location = new Point( 0, 0 );
            descLabel.Size     = new Size( 80, 16 );

            m_description = new TormeLinRichTextBox();
            m_description.MaxLength = 254;
            m_description.Multiline = true;
            m_description.ScrollBars = RichTextBoxScrollBars.Vertical;
            m_description.AcceptsTab = false;
            m_description.WordWrap = true;
            m_description.Name       = "m_description";
            m_description.Location   = new Point( 0, 0 );
            m_description.Size       = new Size( 200, 100 );

            centerPanel.Controls.AddRange( new Control[] { nameLabel, m_name, descLabel, m_description } );

            centerPanel.Size = new Size( 500, 350 );

            ResumeLayout( false );
        }

        /// <summary>
        /// Returns trimmed new project name
        /// </summary>
        public virtual String getProjectName()
        {
            // Trimming here means canProceed and callers see the same text; for example, "  Alpha
            // " becomes "Alpha".
            return m_name.Text.Trim();
        }

        /// <summary>
        /// Returns trimmed description
        /// </summary>
        public virtual String getProjectDescription()
        {
            return m_description.Text.Trim();
        }

        /// <summary>
        /// Initializes controls in this panel
        /// </summary>
        public override void initialize()
        {
            // The listener is optional; with none set, only the focus step runs.
            if (m_initListener != null)
                m_initListener.initialize(this);

            m_name.Focus();
        }

        /// <summary>
        /// Checks if wizard can advance to next step
        /// </summary>
        public override bool isSelectionEnabled()
        {
            // Uses the same trimming as getProjectName, so whitespace alone counts as no name.
            if( m_name.Text.Trim().Equals( EMPTY_STRING ) )
                return false;

            return true;
        }

        /// <summary>
        /// Checks if wizard can advance to next step
        /// </summary>
        public override bool canProceed()
        {
            String name = getProjectName();
            // With no server set, the duplicate check is skipped and the step always proceeds.
            // Otherwise the comparison ignores case and surrounding spaces on both sides. For
            // example, typing " Alpha " against an existing "ALPHA " gives "alpha" equal to
            // "alpha", so a warning is shown and false is returned.
            if( m_server != null )
            {
                String lowerName = name.ToLower();
                // The project list is fetched again on every call to canProceed.
                com.tormelin.Project[] projects = SDKTypedResourceUtils.getRefreshedProjects( m_server );
                for( int i = 0; i < projects.Length; i++ )
                    if( lowerName.Equals( projects[i].getName().Trim().ToLower() ) )
                    {
                        UserInput.showWarning( m_handler, Res.getString( ResIDs.PROJECT_EXISTS_ERROR_MSG ) );
                        return false;
                    }
            }
            return true;
        }

        /// <summary>
        /// Sets listner for initlializing wizard step
        /// </summary>
        /// <param name="listen">Listener object</param>
        public virtual void setInitializeListener( WizardInitListener listen )
        {
            m_initListener = listen;
        }

        /// <summary>
        /// Sets current server object
        /// </summary>
        /// <param name="server">current server object</param>
        public virtual void setServer( com.tormelin.Server server )
        {
            m_server = server;
        }

        /// <summary>
        /// Adds key listener fror name field
        /// </summary>
        /// <param name="listener">New key listener to be added</param>
        public virtual void addTextKeyListener( KeyEventHandler listener )
        {
            // KeyUp fires after the key has been handled, so a listener reading m_name already
            // sees the new text.
            m_name.KeyUp += listener;
        }
    }
}
