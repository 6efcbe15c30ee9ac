/*
 * Lets a user pick an alternate program for each of five kinds of item (file, CR, requirement,
 * task, topic) by ticking a checkbox and then typing or browsing for a path. Each kind is one row
 * made of a PropertyCheckBox, a text field and a Browse button. The constructor builds the rows,
 * places them by name and sets the tab order. Any checkbox change runs setEnablement, which makes
 * a row's field editable and its button active only while that row is ticked. Callers load and
 * read values through the get/set pairs, and verifyEditors rejects the first ticked row whose path
 * is blank.
 */
using System;
using System.IO;
using System.Windows.Forms;

using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;

namespace com.elrevia.tormelin.gui
{
    /// <summary>
    /// Project alternate editors wizard control
    /// </summary>
    public class ProjectEditorsControl : FormLayoutPanel
    {
        /// <summary>
        /// Compared with the trimmed field text in verifyEditors, so a field holding only spaces
        /// counts as empty.
        /// </summary>
        private const String EMPTY = "";

        /// <summary>
        /// Checkboxes that switch each row's alternate program on. Their Checked state drives
        /// setEnablement and verifyEditors, while their property value is what the getDisplay
        /// methods return.
        /// </summary>
        private PropertyCheckBox  m_fileBox;
        private PropertyCheckBox  m_crBox;
        private PropertyCheckBox  m_reqBox;
        private PropertyCheckBox  m_taskBox;
        private PropertyCheckBox  m_topicBox;

        /// <summary>
        /// Path fields, one per row, read-only until the row's checkbox is ticked. Their Text is
        /// returned as-is by the getAlternate methods.
        /// </summary>
        private TormeLinRichTextBox  m_fileField;
        private TormeLinRichTextBox  m_crField;
        private TormeLinRichTextBox  m_reqField;
        private TormeLinRichTextBox  m_taskField;
        private TormeLinRichTextBox  m_topicField;

        /// <summary>
        /// Browse buttons, disabled until the row is ticked. All of them share browse_Clicked,
        /// which tells them apart by reference.
        /// </summary>
        private Button  m_fileBrowse;
        private Button  m_crBrowse;
        private Button  m_reqBrowse;
        private Button  m_taskBrowse;
        private Button  m_topicBrowse;

        /// <summary>
        /// Error handler bound to this control and passed to UserInput.showWarning when
        /// verifyEditors finds a blank ticked row.
        /// </summary>
        private ErrorHandlerImpl m_handler;
        private bool             m_editFields;

        /// <summary>
        /// Constructs a ProjectEditorsControl
        /// </summary>
        public ProjectEditorsControl ()
            : base ()
        {
            m_editFields = true;
            m_handler = new ErrorHandlerImpl( this );

            // Must run before setConstraints and setTabOrder, because the controls those calls
            // refer to by name are created and named there.
            InitializeComponent();

            // Each row follows one pattern. The checkbox sits 6 px from the left, and the field is
            // indented to 12 px, 1 px below it. The Browse button is pinned 6 px from the right
            // edge and level with the field's top, and the field stretches to stop 6 px short of
            // the button. Each following checkbox sits 6 px below the previous field, so the rows
            // stack in file, CR, requirement, task, topic order.
            setConstraints( "m_fileBox.left=form.left+6, m_fileBox.top=form.top+6, " +
                             "m_fileField.left=form.left+12, m_fileField.top=m_fileBox.bottom+1, " +
                              "m_fileBrowse.right=form.right-6, m_fileBrowse.top=m_fileField.top, " +
                              "m_fileField.right=m_fileBrowse.left-6, " +
                            "m_crBox.left=form.left+6, m_crBox.top=m_fileField.bottom+6, " +
                             "m_crField.left=form.left+12, m_crField.top=m_crBox.bottom+1, " +
                              "m_crBrowse.right=form.right-6, m_crBrowse.top=m_crField.top, " +
                              "m_crField.right=m_crBrowse.left-6, " +
                            "m_reqBox.left=form.left+6, m_reqBox.top=m_crField.bottom+6, " +
                             "m_reqField.left=form.left+12, m_reqField.top=m_reqBox.bottom+1, " +
                              "m_reqBrowse.right=form.right-6, m_reqBrowse.top=m_reqField.top, " +
                              "m_reqField.right=m_reqBrowse.left-6, " +
                            "m_taskBox.left=form.left+6, m_taskBox.top=m_reqField.bottom+6, " +
                             "m_taskField.left=form.left+12, m_taskField.top=m_taskBox.bottom+1, " +
                              "m_taskBrowse.right=form.right-6, m_taskBrowse.top=m_taskField.top, " +
                              "m_taskField.right=m_taskBrowse.left-6, " +
                            "m_topicBox.left=form.left+6, m_topicBox.top=m_taskField.bottom+6, " +
                             "m_topicField.left=form.left+12, m_topicField.top=m_topicBox.bottom+1, " +
                              "m_topicBrowse.right=form.right-6, m_topicBrowse.top=m_topicField.top, " +
                              "m_topicField.right=m_topicBrowse.left-6" );

            // Tab moves through a row as checkbox, field, button before going on to the next row,
            // matching the on-screen order.
            TabOrder.setTabOrder( "m_fileBox, m_fileField, m_fileBrowse, " +
                                    "m_crBox, m_crField, m_crBrowse, " +
                                    "m_reqBox, m_reqField, m_reqBrowse, " +
                                    "m_taskBox, m_taskField, m_taskBrowse, " +
                                    "m_topicBox, m_topicField, m_topicBrowse", this );
        }

        /// <summary>
        /// Creates the child controls.
        /// </summary>
        public virtual void InitializeComponent()
        {
            SuspendLayout();

            m_fileBox = new PropertyCheckBox( "m_fileBox",
                Res.getActionInfo( ResIDs.PROJECT_EDITORS_FILES_ALTERNATE_PROPER_CHECKBOX_ACTION ), false );
            m_fileBox.CheckedChanged += new EventHandler(this.checkbox_Checked);

            m_fileField = new TormeLinRichTextBox();
            m_fileField.Name = "m_fileField";
            m_fileField.ReadOnly = true;

            m_fileBrowse = new Button();
            m_fileBrowse.Text  = Res.getActionInfo( ResIDs.PROJECT_EDITORS_BROWSE_FILE_BUTTON_ACTION ).getText();
            m_fileBrowse.Name  = "m_fileBrowse";
            m_fileBrowse.Enabled = false;
            m_fileBrowse.Click += new EventHandler(this.browse_Clicked);

            m_crBox = new PropertyCheckBox( "m_crBox",
                Res.getActionInfo( ResIDs.PROJECT_EDITORS_CR_ALTERNATE_CHECKBOX_ACTION ), false );
            m_crBox.CheckedChanged += new EventHandler(this.checkbox_Checked);

            m_crField = new TormeLinRichTextBox();
            m_crField.Name = "m_crField";
            m_crField.ReadOnly = true;

            m_crBrowse = new Button();
            m_crBrowse.Text  = Res.getActionInfo( ResIDs.PROJECT_EDITORS_BROWSE_CR_BUTTON_ACTION ).getText();
            m_crBrowse.Name  = "m_crBrowse";
            m_crBrowse.Enabled = false;
            m_crBrowse.Click += new EventHandler(this.browse_Clicked);

            m_reqBox = new PropertyCheckBox( "m_reqBox",
                Res.getActionInfo( ResIDs.PROJECT_EDITORS_REQUIREMENT_ALTERNATE_CHECKBOX_ACTION ), false );
            m_reqBox.CheckedChanged += new EventHandler(this.checkbox_Checked);

            m_reqField = new TormeLinRichTextBox();
            m_reqField.Name = "m_reqField";
            m_reqField.ReadOnly = true;

            m_reqBrowse = new Button();
            m_reqBrowse.Text  = Res.getActionInfo( ResIDs.PROJECT_EDITORS_BROWSE_REQUIREMENT_BUTTON_ACTION ).getText();
            m_reqBrowse.Name  = "m_reqBrowse";
            m_reqBrowse.Enabled = false;
            m_reqBrowse.Click += new EventHandler(this.browse_Clicked);

            m_taskBox = new PropertyCheckBox( "m_taskBox",
                Res.getActionInfo( ResIDs.PROJECT_EDITORS_TASKS_ALTERNATE_CHECKBOX_ACTION ), false );
            m_taskBox.CheckedChanged += new EventHandler(this.checkbox_Checked);

            m_taskField = new TormeLinRichTextBox();
            m_taskField.Name = "m_taskField";
            m_taskField.ReadOnly = true;

            m_taskBrowse = new Button();
            m_taskBrowse.Text  = Res.getActionInfo( ResIDs.PROJECT_EDITORS_BROWSE_TASK_BUTTON_ACTION ).getText();
            m_taskBrowse.Name  = "m_taskBrowse";
            m_taskBrowse.Enabled = false;
            m_taskBrowse.Click += new EventHandler(this.browse_Clicked);

            m_topicBox = new PropertyCheckBox( "m_topicBox",
                Res.getActionInfo( ResIDs.PROJECT_EDITORS_TOPIC_ALTERNATE_CHECKBOX_ACTION ), false );
            m_topicBox.CheckedChanged += new EventHandler(this.checkbox_Checked);

            m_topicField = new TormeLinRichTextBox();
            m_topicField.Name = "m_topicField";
            m_topicField.ReadOnly = true;

            m_topicBrowse = new Button();
            m_topicBrowse.Text  = Res.getActionInfo( ResIDs.PROJECT_EDITORS_BROWSE_TOPIC_BUTTON_ACTION ).getText();
            m_topicBrowse.Name  = "m_topicBrowse";
            m_topicBrowse.Enabled = false;
            m_topicBrowse.Click += new EventHandler(this.browse_Clicked);

            Controls.AddRange(
                new Control[] {
                    m_fileBox,  m_fileField,  m_fileBrowse,
                    m_crBox,    m_crField,    m_crBrowse,
                    m_reqBox,   m_reqField,   m_reqBrowse,
                    m_taskBox,  m_taskField,  m_taskBrowse,
                    m_topicBox, m_topicField, m_topicBrowse
                } );

            Name = "ProjectEditorsControl";

            ResumeLayout(false);

            setEnablement();
        }

        /// <summary>
        /// Shared by all five checkboxes. Recomputing every row means the sender never has to be
        /// identified.
        /// </summary>
        private void checkbox_Checked( Object sender, EventArgs args )
        {
            setEnablement();
        }

        private void browse_Clicked( Object sender, EventArgs args )
        {
            // p starts as the file field's text and is then replaced by the text of the field
            // belonging to the clicked button. It is used only to choose the dialog's starting
            // folder.
            string p = m_fileField.Text;
            if( sender == m_fileBrowse )
                p = m_fileField.Text;
            else if( sender == m_crBrowse )
                p = m_crField.Text;
            else if( sender == m_reqBrowse )
                p = m_reqField.Text;
            else if( sender == m_taskBrowse )
                p = m_taskField.Text;
            else if( sender == m_topicBrowse )
                p = m_topicField.Text;

            OpenFileDialog fChooser = new OpenFileDialog();
            // Starts the dialog in the folder of the current path only when that path names an
            // existing file. For example, C:\tools\ed.exe opens in C:\tools, while a blank or
            // stale path leaves the dialog's default folder.
            if( System.IO.File.Exists( p ) )
                fChooser.InitialDirectory = Path.GetDirectoryName( p );
            fChooser.Title = Res.getString( ResIDs.FILE_CHOOSER_SELECT_FILE );
            fChooser.CheckPathExists = true;
            fChooser.Multiselect = false;
            // The concatenated string forms a single filter entry whose pattern is
            // *.exe;*.bat;*.cmd, so only those three kinds of file are listed.
            fChooser.Filter = "(*.exe, *.bat, *.cmd)|*." + "exe" + ";*." + "bat" + ";*." + "cmd";

            // Only OK writes a path back; cancelling or closing the dialog leaves the field
            // unchanged.
            if( fChooser.ShowDialog( this ).Equals( DialogResult.OK ) )
            {
                // The same sender test as above routes the chosen path into the field of the
                // clicked row.
                string newPath = fChooser.FileName;
                if( sender == m_fileBrowse )
                    m_fileField.Text = newPath;
                else if( sender == m_crBrowse )
                    m_crField.Text = newPath;
                else if( sender == m_reqBrowse )
                    m_reqField.Text = newPath;
                else if( sender == m_taskBrowse )
                    m_taskField.Text = newPath;
                else if( sender == m_topicBrowse )
                    m_topicField.Text = newPath;
            }

            // Releases the dialog after either outcome, since a new dialog is created on every
            // click.
            fChooser.Dispose();
        }


        /// <summary>
        /// Enables disables alternates fields and browse buttons according to corresponding checkbox states
        /// </summary>
        public virtual void setEnablement()
        {
            // XOR with true negates Checked, so each field is read-only while its box is unticked
            // and editable while ticked, and the matching button is enabled exactly when ticked.
            // Only Checked is read, not the checkbox's Enabled flag, so a ticked but disabled box
            // still leaves its row editable.
            bool reverse = true;
            m_fileField.ReadOnly = ( m_fileBox.Checked ^ reverse );
            m_fileBrowse.Enabled = ( m_fileBox.Checked );

            m_crField.ReadOnly = ( m_crBox.Checked ^ reverse );
            m_crBrowse.Enabled = ( m_crBox.Checked );

            m_reqField.ReadOnly = ( m_reqBox.Checked ^ reverse );
            m_reqBrowse.Enabled = ( m_reqBox.Checked );

            m_taskField.ReadOnly = ( m_taskBox.Checked ^ reverse );
            m_taskBrowse.Enabled = ( m_taskBox.Checked );

            m_topicField.ReadOnly = ( m_topicBox.Checked ^ reverse );
            m_topicBrowse.Enabled = ( m_topicBox.Checked );
        }

        /// <summary>
        /// Returns Value of display display file
        /// </summary>
        public virtual java.lang.Integer getDisplayFile()
        {
            // Returns the checkbox's property value, not its Checked flag; how the two relate is
            // up to PropertyCheckBox.
            return m_fileBox.getPropertyValue();
        }

        /// <summary>
        /// Sets state of display file check box
        /// </summary>
        /// <param name="enabled">switch to indicate if check box should be enabled</param>
        /// <param name="value">current display check box property value</param>
        public virtual void setDisplayFile( bool enabled, java.lang.Integer value )
        {
            // When enabled is false, the box is greyed and value is ignored, so the box keeps its
            // earlier state, and setEnablement keeps following that state.
            m_fileBox.Enabled = enabled;
            if( enabled )
                m_fileBox.setPropertyValue( value );
        }

        /// <summary>
        /// Get value of alter editor for files
        /// </summary>
        public virtual String getAlternateFile()
        {
            // Returns the raw, untrimmed text. It may be blank even with the box ticked unless
            // verifyEditors has passed.
            return m_fileField.Text;
        }

        /// <summary>
        /// Sets value of alter editor for file
        /// </summary>
        /// <param name="alt">alter editor for files</param>
        public virtual void setAlternateFile( String alt )
        {
            // Setting the text does not touch the checkbox, so a path loaded here stays read-only
            // until its box is ticked.
            m_fileField.Text = alt;
        }

        /// <summary>
        /// Returns Value of display display CR
        /// </summary>
        public virtual java.lang.Integer getDisplayCR()
        {
            return m_crBox.getPropertyValue();
        }

        /// <summary>
        /// Sets state of display CR check box
        /// </summary>
        /// <param name="enabled">switch to indicate if check box should be enabled</param>
        /// <param name="value">current display check box property value</param>
        public virtual void setDisplayCR( bool enabled, java.lang.Integer value )
        {
            // Same rule as setDisplayFile: when disabled, value is ignored and the box keeps its
            // earlier state.
            m_crBox.Enabled = enabled;
            if( enabled )
                m_crBox.setPropertyValue( value );
        }

        /// <summary>
        /// Get value of alter editor for CRs
        /// </summary>
        public virtual String getAlternateCR()
        {
            return m_crField.Text;
        }

        /// <summary>
        /// Sets value of alter editor for CR
        /// </summary>
        /// <param name="alt">alter editor for CRs</param>
        public virtual void setAlternateCR( String alt )
        {
            m_crField.Text = alt;
        }

        /// <summary>
        /// Returns Value of display display requirement
        /// </summary>
        public virtual java.lang.Integer getDisplayRequirement()
        {
            return m_reqBox.getPropertyValue();
        }

        /// <summary>
        /// Sets state of display requirement check box
        /// </summary>
        /// <param name="enabled">switch to indicate if check box should be enabled</param>
        /// <param name="value">current display check box property value</param>
        public virtual void setDisplayRequirement( bool enabled, java.lang.Integer value )
        {
            // Same rule as setDisplayFile: when disabled, value is ignored and the box keeps its
            // earlier state.
            m_reqBox.Enabled = enabled;
            if( enabled )
                m_reqBox.setPropertyValue( value );
        }

        /// <summary>
        /// Get value of alter editor for requirements
        /// </summary>
        public virtual String getAlternateRequirement()
        {
            return m_reqField.Text;
        }

        /// <summary>
        /// Sets value of alter editor for requirements
        /// </summary>
        /// <param name="alt">alter editor for requirements</param>
        public virtual void setAlternateRequirement( String alt )
        {
            m_reqField.Text = alt;
        }

        /// <summary>
        /// Returns Value of display display task
        /// </summary>
        public virtual java.lang.Integer getDisplayTask()
        {
            return m_taskBox.getPropertyValue();
        }

        /// <summary>
        /// Sets state of display task check box
        /// </summary>
        /// <param name="enabled">switch to indicate if check box should be enabled</param>
        /// <param name="value">current display check box property value</param>
        public virtual void setDisplayTask( bool enabled, java.lang.Integer value )
        {
            // Same rule as setDisplayFile: when disabled, value is ignored and the box keeps its
            // earlier state.
            m_taskBox.Enabled = enabled;
            if( enabled )
                m_taskBox.setPropertyValue( value );
        }

        /// <summary>
        /// Get value of alter editor for tasks
        /// </summary>
        public virtual String getAlternateTask()
        {
            return m_taskField.Text;
        }

        /// <summary>
        /// Sets value of alter editor for tasks
        /// </summary>
        /// <param name="alt">alter editor for tasks</param>
        public virtual void setAlternateTask( String alt )
        {
            m_taskField.Text = alt;
        }

        /// <summary>
        /// Returns Value of display display Topic
        /// </summary>
        public virtual java.lang.Integer getDisplayTopic()
        {
            return m_topicBox.getPropertyValue();
        }

        /// <summary>
        /// Sets state of display Topic check box
        /// </summary>
        /// <param name="enabled">switch to indicate if check box should be enabled</param>
        /// <param name="value">current display check box property value</param>
        public virtual void setDisplayTopic( bool enabled, java.lang.Integer value )
        {
            // Same rule as setDisplayFile: when disabled, value is ignored and the box keeps its
            // earlier state.
            m_topicBox.Enabled = enabled;
            if( enabled )
                m_topicBox.setPropertyValue( value );
        }

        /// <summary>
        /// Get value of alter editor for Topics
        /// </summary>
        public virtual String getAlternateTopic()
        {
            return m_topicField.Text;
        }

        /// <summary>
        /// Sets value of alter editor for Topics
        /// </summary>
        /// <param name="alt">alter editor for Topics</param>
        public virtual void setAlternateTopic( String alt )
        {
            m_topicField.Text = alt;
        }

        /// <summary>
        /// Verifies alternate editors
        /// </summary>
        public virtual bool verifyEditors()
        {
            // Rows are checked in display order, and the first ticked row with a blank or
            // whitespace-only path stops the check. One warning is shown, focus moves to that
            // field, and false is returned. Unticked rows are never checked, so their paths may
            // hold anything.
            if( m_fileBox.Checked && m_fileField.Text.Trim().Equals( EMPTY ) )
            {
                UserInput.showWarning( m_handler, Res.getString( ResIDs.ALTERNATE_PROP_EDITOR_WARNING_MESSAGE ) );
                m_fileField.Focus();
                return false;
            }
            if( m_crBox.Checked && m_crField.Text.Trim().Equals( EMPTY ) )
            {
                UserInput.showWarning( m_handler, Res.getString( ResIDs.ALTERNATE_PROP_EDITOR_WARNING_MESSAGE ) );
                m_crField.Focus();
                return false;
            }
            if( m_reqBox.Checked && m_reqField.Text.Trim().Equals( EMPTY ) )
            {
                UserInput.showWarning( m_handler, Res.getString( ResIDs.ALTERNATE_PROP_EDITOR_WARNING_MESSAGE ) );
                m_reqField.Focus();
                return false;
            }
            if( m_taskBox.Checked && m_taskField.Text.Trim().Equals( EMPTY ) )
            {
                UserInput.showWarning( m_handler, Res.getString( ResIDs.ALTERNATE_PROP_EDITOR_WARNING_MESSAGE ) );
                m_taskField.Focus();
                return false;
            }
            if( m_topicBox.Checked && m_topicField.Text.Trim().Equals( EMPTY ) )
            {
                UserInput.showWarning( m_handler, Res.getString( ResIDs.ALTERNATE_PROP_EDITOR_WARNING_MESSAGE ) );
                m_topicField.Focus();
                return false;
            }
            // Reached only when every ticked row has a non-blank path; whether that path exists is
            // not checked here.
            return true;
        }
    }
}
