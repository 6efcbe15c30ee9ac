/*
 * Panel of project option checkboxes. Keyword expansion comes with a text field of file patterns
 * that it applies to, followed by three further boxes for revision comment, exclusive lock and
 * mark read-only. The constructor builds the controls, places them by name and sets the tab order.
 * Ticking the keyword box enables the patterns field. Callers load each option with a setter and
 * read it back with the matching getter; checkbox options travel as PropertyCheckBox property
 * values and the patterns as plain text.
 */
using System;
using System.Windows.Forms;

using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using Label = System.Windows.Forms.Label;

namespace com.elrevia.tormelin.gui
{
    /// <summary>
    /// Control with project options
    /// </summary>
    public class ProjectOptionsControl : FormLayoutPanel
    {
        /// <summary>
        /// Fixed sample shown as label text under the keyword note; nothing in this control reads
        /// it back.
        /// </summary>
        private const String PROJECT_EXPANSION_EXAMPLE = "*.c, *.h *.cpp;p*z.txt x?x.bas";

        private PropertyCheckBox     m_keyword;
        private PropertyCheckBox     m_revision;
        private PropertyCheckBox     m_lock;
        private PropertyCheckBox     m_mark;
        private TormeLinRichTextBox  m_extensions;

        /// <summary>
        /// Constructs a ProjectOptionsControl
        /// </summary>
        public ProjectOptionsControl()
            :base()
        {
            // Must run first, because the constraint and tab-order strings refer to controls by
            // the Name values given there.
            InitializeComponent();

            // The keyword box sits at the top. Its note, example label and patterns field are
            // indented to 24 px beneath it (the example itself to 30 px). The other three boxes
            // follow 12 px below the patterns field, stacked 1 px apart.
            setConstraints( "m_keyword.left=form.left+6, m_keyword.top=form.top+6, " +
                             "note.left=form.left+24, note.top=m_keyword.bottom+6, " +
                              "note.right=form.right-6, " +
                             "label.left=form.left+24, label.top=note.bottom+1, " +
                              "example.left=form.left+30, example.top=label.bottom+1, " +
                            "extLabel.left=form.left+24, extLabel.top=example.bottom+6, " +
                             "m_extensions.left=form.left+24, m_extensions.top=extLabel.bottom+1, " +
                              "m_extensions.right=form.right-6, " +
                            "m_revision.left=form.left+6, m_revision.top=m_extensions.bottom+12, " +
                            "m_lock.left=form.left+6, m_lock.top=m_revision.bottom+1, " +
                            "m_mark.left=form.left+6, m_mark.top=m_lock.bottom+1" );

            TabOrder.setTabOrder( "m_keyword, note, label, example, extLabel, m_extensions, m_revision, m_lock, m_mark", this );
        }

        /// <summary>
        /// Creates the child controls.
        /// </summary>
        public virtual void InitializeComponent()
        {
            SuspendLayout();

            m_keyword = new PropertyCheckBox( "m_keyword",
                Res.getActionInfo( ResIDs.PROJECT_OPTIONS_KEYWORD_EXPANSION_CHECKBOX_ACTION ), false );
            m_keyword.CheckedChanged += new EventHandler(this.keyword_Checked);

            System.Windows.Forms.TextBox note = ButtonFactory.createTextBoxNote( this );
            note.Text = Res.getString( ResIDs.PROJECT_EXPANSION_NOTES );
            note.Name = "note";
            note.Size = new System.Drawing.Size( 200, 70 );

            Label exampleLabel = new Label();
            exampleLabel.Text = Res.getActionInfo( ResIDs.PROJECT_OPTIONS_EXAMPLE_LABEL_ACTION ).getText();
            exampleLabel.Name = "label";

            Label exampleExtensions = new Label();
            exampleExtensions.Text = PROJECT_EXPANSION_EXAMPLE;
            exampleExtensions.Name = "example";

            Label extLabel = new Label();
            extLabel.Text = Res.getActionInfo( ResIDs.PROJECT_OPTIONS_EXPAND_KEYWORDS_LABEL_ACTION ).getText();
            extLabel.Name = "extLabel";

            m_extensions = new TormeLinRichTextBox();
            m_extensions.Name = "m_extensions";
            m_extensions.Enabled = false;

            m_revision = new PropertyCheckBox( "m_revision",
                Res.getActionInfo( ResIDs.PROJECT_OPTIONS_REVISION_COMMENT_CHECKBOX_ACTION ), false );

            m_lock = new PropertyCheckBox( "m_lock",
                Res.getActionInfo( ResIDs.PROJECT_OPTIONS_EXCLUSIVE_LOCK_CHECKBOX_ACTION ), false );

            m_mark = new PropertyCheckBox( "m_mark",
                Res.getActionInfo( ResIDs.PROJECT_OPTIONS_MARK_READONLY_CHECKBOX_ACTION ), false );

            Controls.AddRange( new Control[] { m_keyword, note, exampleLabel, exampleExtensions, extLabel,
                                               m_extensions, m_revision, m_lock, m_mark } );
            Name = "ProjectOptionsControl";

            ResumeLayout( false );
        }

        /// <summary>
        /// Enables keyword extensions field according to keyword checkbox state
        /// </summary>
        public virtual void keyword_Checked( Object obj, EventArgs args)
        {
            // The patterns field starts disabled and follows the keyword box from here. Only
            // Enabled changes, so the text survives unticking, and getExtensions still returns it.
            m_extensions.Enabled = m_keyword.Checked;
        }

        /// <summary>
        /// Sets Keyword Value for check box
        /// </summary>
        public virtual void setKeyword( java.lang.Integer value )
        {
            m_keyword.setPropertyValue( value );
        }

        /// <summary>
        /// Returns current checkbox keyword value
        /// </summary>
        public virtual java.lang.Integer getKeyword()
        {
            return m_keyword.getPropertyValue();
        }

        /// <summary>
        /// Sets value for keyword extensions textbox
        /// </summary>
        public virtual void setExtensions( Property prop, String value )
        {
            // prop must be a TextProperty or the cast throws InvalidCastException. Its maximum
            // length is applied before the text is written, so the limit is already in place.
            m_extensions.MaxLength = ((TextProperty)prop).getMaxLength();
            m_extensions.Text = value;
        }

        /// <summary>
        /// Returns current value of keyword extensions
        /// </summary>
        public virtual String getExtensions()
        {
            // Returned untrimmed, and whether or not the field is currently enabled.
            return m_extensions.Text;
        }

        /// <summary>
        /// Sets revision value for corresponding checkbox
        /// </summary>
        public virtual void setRevision( java.lang.Integer value)
        {
            m_revision.setPropertyValue( value );
        }

        /// <summary>
        /// Returns current value fo revision check box
        /// </summary>
        public virtual java.lang.Integer getRevision()
        {
            return m_revision.getPropertyValue();
        }

        /// <summary>
        /// Sets exclusive lock value for corresponding checkbox
        /// </summary>
        public virtual void setLock( java.lang.Integer value)
        {
            m_lock.setPropertyValue( value );
        }

        /// <summary>
        /// Returns current value fo exclusive lock check box
        /// </summary>
        public virtual java.lang.Integer getLock()
        {
            return m_lock.getPropertyValue();
        }

        /// <summary>
        /// Sets read-only value for corresponding checkbox
        /// </summary>
        public virtual void setMark( java.lang.Integer value)
        {
            m_mark.setPropertyValue( value );
        }

        /// <summary>
        /// Returns current value fo read-only check box
        /// </summary>
        public virtual java.lang.Integer getMark()
        {
            return m_mark.getPropertyValue();
        }
    }
}
