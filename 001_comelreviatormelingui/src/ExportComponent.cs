/*
 * Windows Forms user control that collects export settings and hands them out through the
 * ExportContext getters. The constructor builds the child controls and picks a default encoding
 * from the client options. It then proposes an unused output file name under the configured report
 * path or the system temp folder, and places the controls using constraint strings and a tab
 * order. Callers give it a filter or type for the property chooser and the all and selected item
 * sets. The getters read the live control state, turning the delimiter display tokens into real
 * characters, and the browse button can replace the output path through a save dialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using com.tormelin.util;
using java.io;
using java.lang;

namespace com.elrevia.tormelin.gui
{
	/// <summary> A component for controlling the export process, which uses a PropertyChooserComponent.
    /// 
    /// </summary>
    public class ExportComponent : System.Windows.Forms.UserControl, ExportContext
    {
        private TormeLinRichTextBox m_outputField;
        private System.Windows.Forms.RadioButton m_selectedItems;
        private System.Windows.Forms.RadioButton m_allItems;
        private System.Windows.Forms.CheckBox m_exportFieldNames;
        private System.Windows.Forms.CheckBox m_replaceCarriage;
        private TormeLinRichTextBox m_quoteField;
        private System.Windows.Forms.ComboBox m_delimBox;
        private EncodingChooser m_encodingBox;
        private PropertyChooserComponent m_propChooser;
        private System.Windows.Forms.Button m_browseBtn;
        private System.Windows.Forms.GroupBox m_selBox;
        private System.Windows.Forms.GroupBox m_optBox;
        private System.Windows.Forms.Label m_fieldLabel;
        private System.Windows.Forms.Label m_delimLabel;
        private System.Windows.Forms.Label m_carLabel;
        private System.Windows.Forms.Label m_encodingLabel;
        private System.Windows.Forms.Label m_outputLabel;
        private const System.String SPACE_STRING = " ";
        private const System.String SEMICOLON_STRING = ";";
        private const System.String COMMA_STRING = ",";
        private const System.String TAB_STRING = "\t";
        /// <summary>
        /// Holds a double-quote character, which becomes the default text of m_quoteField, itself
        /// limited to one character.
        /// </summary>
        private const System.String BACKSLASH_STRING = "\"";
        private const System.String REPORT_TEMP_FILE_EXTENSION = ".txt";
        private const System.String SYSTEM_PROP_TEMP_DIR = "java.io.tmpdir";
        public const System.String COMMA = ",";
        public const System.String SEMICOLON = ";";
        /// <summary>
        /// These display tokens are what the delimiter drop-down shows; getDelimiter turns TAB,
        /// SPACE and NONE back into a tab, a space and an empty string.
        /// </summary>
        public const System.String TAB = "<TAB>";
        public const System.String SPACE = "<SPACE>";
        public const System.String NONE = "- none -";
        /// <summary>
        /// Both stay null until setAllItems or setSelectedItems is called, and getSelectedItems
        /// returns whichever one the radio buttons pick.
        /// </summary>
        private IViewMembers m_all = null, m_selected = null;
        private ErrorHandlerImpl m_handler;
        System.Windows.Forms.SaveFileDialog m_saveExportDialog;

        private void InitBlock()
        {
            m_handler = new ErrorHandlerImpl(this);
        }

        private void InitializeComponent()
        {
            this.m_outputField = new TormeLinRichTextBox();
            this.m_selectedItems = new System.Windows.Forms.RadioButton();
            this.m_allItems = new System.Windows.Forms.RadioButton();
            this.m_exportFieldNames = new System.Windows.Forms.CheckBox();
            this.m_replaceCarriage = new System.Windows.Forms.CheckBox();
            this.m_quoteField = new TormeLinRichTextBox();
            this.m_delimBox = new System.Windows.Forms.ComboBox();
            this.m_encodingBox = new EncodingChooser();
            this.m_propChooser = new com.elrevia.tormelin.gui.PropertyChooserComponent();
            this.m_browseBtn = new System.Windows.Forms.Button();
            this.m_selBox = new System.Windows.Forms.GroupBox();
            this.m_optBox = new System.Windows.Forms.GroupBox();
            this.m_fieldLabel = new System.Windows.Forms.Label();
            this.m_delimLabel = new System.Windows.Forms.Label();
            this.m_carLabel = new System.Windows.Forms.Label();
            this.m_encodingLabel = new System.Windows.Forms.Label();
            this.m_outputLabel = new System.Windows.Forms.Label();
            this.m_saveExportDialog = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            this.m_selBox.SuspendLayout();
            this.m_optBox.SuspendLayout();

            //m_outputField
            //
            m_outputField.Name = "m_outputField";

            //m_selectedItems
            //
            m_selectedItems.Name = "m_selectedItems";
            m_selectedItems.Text = Res.getActionInfo(ResIDs.EXPORT_DIALOG_CURRENT_SELECTION_RADIO_ACTION).getText();
            m_selectedItems.Enabled = false;

            //m_allItems
            //
            m_allItems.Name = "m_allItems";
            m_allItems.Text = Res.getActionInfo(ResIDs.EXPORT_DIALOG_ALL_ITEMS_RADIO_ACTION).getText();
            m_allItems.Checked = true;

            //m_exportFieldNames
            //
            m_exportFieldNames.Name = "m_exportFieldNames";
            m_exportFieldNames.Text = Res.getActionInfo(ResIDs.EXPORT_DIALOG_EXPORT_FIELD_NAMES_CHECKBOX_ACTION).getText();

            //m_replaceCarriage
            //
            m_replaceCarriage.Name = "m_replaceCarriage";
            m_replaceCarriage.Text = Res.getActionInfo(ResIDs.EXPORT_DIALOG_REPLACE_EMBEDDED_CARRIAGE_CHECKBOX_ACTION).getText();

            //m_quoteField
            //
            m_quoteField.Name = "m_quoteField";
            m_quoteField.MaxLength = 1;
            m_quoteField.Text= BACKSLASH_STRING;
            m_quoteField.Size = new System.Drawing.Size( 25, 25);


            //m_delimBox
            //
            m_delimBox.Name = "m_delimBox";
            {
                System.String[] temp_System_String = new System.String[5];
                temp_System_String[0] = ",";
                temp_System_String[1] = ";";
                temp_System_String[2] = TAB;
                temp_System_String[3] = SPACE;
                temp_System_String[4] = NONE;
                m_delimBox.DataSource = temp_System_String;
            }
            m_delimBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;

            //m_encodingBox
            //
            m_encodingBox.Name = "m_encodingBox";
            m_encodingBox.setEncodings(com.tormelin.util.Encoding.getWritableEncodings());
            m_encodingBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            com.tormelin.util.Encoding defaultEncoding = com.tormelin.util.Encoding.UTF_8;
            // The default encoding for the export is the default encoding for file contents.
            // To protect the code which might not refresh the options (or might not have latest),
            // we check it here.
            try
            {
                com.tormelin.TormeLinClientOptions negotiator = com.tormelin.TormeLinClientOptions.getDefault();
                negotiator.reloadIfNeeded();
                defaultEncoding = negotiator.getFileDefaultEncoding();
            }
            catch (java.io.IOException)
            {
                // we don't care if we don't get the value for some reason; just take the default
                defaultEncoding = com.tormelin.util.Encoding.UTF_8;
            }
            m_encodingBox.setSelectedEncoding(defaultEncoding);
            //m_propChooser
            //
            m_propChooser.Name = "m_propChooser";

            //m_browseBtn
            //
            m_browseBtn.Name = "m_browseBtn";
            m_browseBtn.Text = Res.getActionInfo(ResIDs.BROWSE_ABBREV_BUTTON_ACTION).getText();
            m_browseBtn.Click += new System.EventHandler(this.browseClicked);

            //m_selBox
            //
            m_selBox.Name = "m_selBox";
            m_selBox.Text = Res.getString(ResIDs.EXPORT_FOR_TITLE_BORDER);

            //m_optBox
            //
            m_optBox.Name = "m_optBox";
            m_optBox.Text = Res.getString(ResIDs.OPTIONS_TITLE_BORDER);

            //m_fieldLabel
            //
            m_fieldLabel.Name = "m_fieldLabel";
            m_fieldLabel.Text = Res.getActionInfo(ResIDs.EXPORT_TEXT_QUALIFIER_LABEL_ACTION).getText();
            m_fieldLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //m_delimLabel
            //
            m_delimLabel.Name = "m_delimLabel";
            m_delimLabel.Text = Res.getActionInfo(ResIDs.EXPORT_DELIMITER_LABEL_ACTION).getText();
            m_delimLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //m_carLabel
            //
            m_carLabel.Name = "m_carLabel";
            m_carLabel.Text = Res.getActionInfo(ResIDs.EXPORT_RETURNS_WITH_SPACES_LABEL_ACTION).getText();

            //m_encodingLabel
            //
            m_encodingLabel.Name = "m_encodingLabel";
            m_encodingLabel.Text = Res.getActionInfo(ResIDs.EXPORT_ENCODING_LABEL_ACTION).getText();
            m_encodingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

            //m_outputLabel
            //
            m_outputLabel.Name = "m_outputLabel";
            m_outputLabel.Text = Res.getActionInfo(ResIDs.EXPORT_OUTPUT_FILE_NAME_LABEL_ACTION).getText();

            //this
            //
            this.m_selBox.Controls.Add(m_selectedItems);
            this.m_selBox.Controls.Add(m_allItems);
            this.m_optBox.Controls.Add(m_exportFieldNames);
            this.m_optBox.Controls.Add(m_replaceCarriage);
            this.m_optBox.Controls.Add(m_quoteField);
            this.m_optBox.Controls.Add(m_delimBox);
            this.m_optBox.Controls.Add(m_encodingBox);
            this.m_optBox.Controls.Add(m_fieldLabel);
            this.m_optBox.Controls.Add(m_delimLabel);
            this.m_optBox.Controls.Add(m_carLabel);
            this.m_optBox.Controls.Add(m_encodingLabel);
            this.Controls.Add(m_outputField);
            this.Controls.Add(m_propChooser);
            this.Controls.Add(m_browseBtn);
            this.Controls.Add(m_selBox);
            this.Controls.Add(m_optBox);
            this.Controls.Add(m_outputLabel);
            this.Name = "ExportComponent";
            this.Size = new System.Drawing.Size(630, 340);
            this.m_selBox.ResumeLayout(false);
            this.m_optBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private System.Random m_random;
        public ExportComponent()
        {
            // InitBlock runs first so m_handler exists before any controls are created.
            InitBlock();
            m_random = new System.Random();

            // Must run before the layout calls below, because the constraint strings refer to
            // child controls by the Name values assigned in InitializeComponent; renaming a
            // control means editing both places.
            InitializeComponent();

            System.String dfltDir = "";
            try
            {
                dfltDir = TormeLinClientOptions.getDefault().getOption("Workspace::Report Output Path", "");
            }
            catch (System.Exception)
            {
                // no default output path available; fall back to the temp directory below
            }
            //if there is no default output path in TormeLinClientOptions, then default is set to the system temp directory
            if (dfltDir.Equals(""))
            {
                dfltDir = System.IO.Path.GetTempPath();
            }

            //generate a temporary file name to store export results
            this.m_outputField.Text = createTempFile(REPORT_TEMP_FILE_NAME, REPORT_TEMP_FILE_EXTENSION, dfltDir);

            layoutControl(m_selBox, "m_selectedItems.left=form.left+12,"
                + "m_selectedItems.top=form.top+18,"
                + "m_allItems.left=form.left+12,"
                + "m_allItems.top=m_selectedItems.bottom+6");
            TabOrder.setTabOrder("m_selectedItems, m_allItems", m_selBox);

            System.Windows.Forms.Control[] group = { m_delimLabel, m_encodingLabel };
            // The returned string is inserted into the constraint as a control name, so m_delimBox
            // starts 6 pixels right of that control, and m_encodingBox then reuses m_delimBox's
            // left edge so both boxes line up.
            System.String lenLbl = UIUtils.largestLength(group);

            //m_optBox constraints
            layoutControl(m_optBox, ("m_exportFieldNames.left=form.left+6,"
                + "m_exportFieldNames.top=form.top+18,"
                + "m_replaceCarriage.left=form.left+6,"
                + "m_replaceCarriage.top=m_exportFieldNames.bottom+6,"
                + "m_carLabel.left=form.left+21,"
                + "m_carLabel.top=m_replaceCarriage.bottom,"
                + "m_fieldLabel.left=form.left+6,"
                + "m_fieldLabel.top=m_carLabel.bottom+6,"
                + "m_quoteField.left=m_fieldLabel.right+6,"
                + "m_quoteField.top=m_fieldLabel.top,"
                + "m_delimLabel.left=form.left+6,"
                + "m_delimLabel.top=m_quoteField.bottom+6,"
                + "m_delimBox.left="
                + lenLbl + ".right+6,"
                + "m_delimBox.top=m_delimLabel.top,"

                + "m_encodingLabel.left=form.left+6,"
                + "m_encodingLabel.top=m_delimBox.bottom+6,"
                + "m_encodingBox.left=m_delimBox.left,"
                + "m_encodingBox.top=m_encodingLabel.top"));

            TabOrder.setTabOrder("m_exportFieldNames, m_replaceCarriage, m_carLabel,"
                + " m_fieldLabel, m_quoteField, m_delimLabel, m_delimBox,"
                + " m_encodingLabel, m_encodingBox", m_optBox);

            //"this" constraints
            layoutControl(this, ("m_browseBtn.left=form.96%,"
                + "m_browseBtn.right=form.right,"
                + "m_outputField.left=form.left+6,"
                + "m_outputField.bottom=form.bottom,"
                + "m_outputField.right=m_browseBtn.left-6,"
                + "m_browseBtn.top=m_outputField.top,"
                + "m_browseBtn.bottom=m_outputField.bottom,"
                + "m_outputLabel.left=form.left,"
                + "m_outputLabel.bottom=m_outputField.top,"
                + "m_selBox.right=form.right,"
                + "m_selBox.top=form.top,"
                + "m_optBox.right=form.right,"
                + "m_optBox.top=m_selBox.bottom+12,"
                + "m_selBox.left=m_optBox.left,"
                + "m_propChooser.left=form.left,"
                + "m_propChooser.right=m_optBox.left-12,"
                + "m_propChooser.top=form.top,"
                + "m_propChooser.bottom=m_outputLabel.top-12,"
                + "m_optBox.bottom=m_propChooser.bottom"));
            TabOrder.setTabOrder("m_propChooser, m_selBox, m_optBox,"
                + " m_outputLabel, m_outputField, m_browseBtn", this);
        }
        public virtual void initFromFilter(com.tormelin.Filter f)
        {
            // The model is reinitialised before fireModelChanged so the chooser redraws from the
            // new properties; the same order is used in initFromType.
            m_propChooser.getPropertyChooserModel().initFromFilter(f);
            m_propChooser.fireModelChanged();
        }
        public virtual void initFromType(com.tormelin.Type t)
        {
            m_propChooser.getPropertyChooserModel().initFromType(t);
            m_propChooser.fireModelChanged();
        }
        public virtual System.String getDialogTitle()
        {
            return Res.getString(ResIDs.EXPORT_DIALOG_TITLE);
        }
        public virtual void setAllItems(IViewMembers items)
        {
            m_all = items;
        }
        public virtual void setSelectedItems(IViewMembers items)
        {
            m_selected = items;
            // A non-empty selection enables and checks the selection radio, while a null or empty
            // one disables it and falls back to all items, so a disabled radio is never left
            // checked.
            if (m_selected != null && m_selected.size() > 0)
            {
                m_selectedItems.Enabled = true;
                m_selectedItems.Checked = true;
            }
            else
            {
                m_selectedItems.Enabled = false;
                m_allItems.Checked = true;
            }
        }
        public virtual IViewMembers getSelectedItems()
        {
            // Checks Enabled as well as Checked, so the selection is returned only when a
            // non-empty set was supplied; in every other case m_all is returned, which may still
            // be null.
            if (m_selectedItems.Enabled && m_selectedItems.Checked == true)
            {
                return m_selected;
            }
            else
            {
                return m_all;
            }
        }
        public virtual bool useAllAsSelection()
        {
            return m_allItems.Checked;
        }


        public virtual bool exportFields()
        {
            return m_exportFieldNames.Checked;
        }

        public virtual bool replaceCarriageReturns()
        {
            return m_replaceCarriage.Checked;
        }

        public virtual System.String getQuoteString()
        {
            return m_quoteField.get_Text();
        }
        public virtual System.String getEncoding()
        {
            // The encoding's platform name is returned, not its display text; the default was
            // chosen in InitializeComponent from the client's file encoding, or UTF-8 if reading
            // that failed.
            return m_encodingBox.getSelectedEncoding().getPlatformName();
        }
        public virtual System.String getDelimiter()
        {
            System.String str = m_delimBox.Text;
            System.Object item = m_delimBox.SelectedItem;

            // The edit text takes priority over the selected list item.
            if (str == null && item != null)
                str = item.ToString();

            // Example: choosing "<TAB>" returns "\t" and "- none -" returns an empty string, while
            // anything the user types that matches no token, such as "|", is returned unchanged.
            if (str.Equals(COMMA_STRING))
                str = COMMA;
            else if (str.Equals(SEMICOLON_STRING))
                str = SEMICOLON;
            else if (str.Equals(TAB))
                str = TAB_STRING;
            else if (str.Equals(SPACE))
                str = SPACE_STRING;
            else if (str.Equals(NONE))
                str = "";
            return str;
        }
        public virtual System.String getOutputPath()
        {
            return m_outputField.get_Text();
        }

        public virtual com.tormelin.Property[] getFields()
        {
            return m_propChooser.getPropertyChooserModel().getSelectedProperties();
        }
        private const System.String EMPTY = "";

        #region Temp File Generation

        //[String prefix, suffix, directory]

        private const System.String REPORT_TEMP_FILE_NAME = "STReport";

        /// <summary>
        /// Builds dir plus a separator, then prefix, a UTC display of the current time and suffix.
        /// If that file already exists it waits one second and tries again, so the time part
        /// changes and the loop ends once a free name is found. Example: dir "C:\Temp" gets a
        /// separator added, while "C:\Temp\" is used as given.
        /// </summary>
        private System.String createTempFile(System.String prefix, System.String suffix, System.String dir)
        {
            //Generate a unique file name from the current UTC time
            bool first = true;
            System.String fileName;
            do
            {
                if (!first)
                {
                    try
                    {
                        System.Threading.Thread.Sleep(1000);
                    }
                    catch (System.Threading.ThreadInterruptedException)
                    {
                    }
                }
                else
                    first = false;

                fileName = dir;
                //if dir contains trailing slash, then don't add one more (also take into consideration different OS's
                System.String dirTest = "" + System.IO.Path.DirectorySeparatorChar;
                if (!dir.EndsWith(dirTest))
                    fileName = fileName + dirTest;
                fileName = fileName + prefix + SDKDisplayNames.getFileUTCDisplay(new java.util.Date()) + suffix;
            }
            while (System.IO.File.Exists(fileName));

            return fileName;
        }

        #endregion
        private void layoutControl(System.Windows.Forms.Control control, System.String constraints)
        {
            // A new engine is made on each call, so each container gets only the constraints
            // passed with it.
            FormLayoutEngine engine = new FormLayoutEngine();
            engine.setConstraints(constraints);
            engine.SetEnabled(control, true);
        }

        #region Event Handlers (AWT, Swing and other)


        private void  browseClicked(System.Object sender, System.EventArgs e)
        {
            m_saveExportDialog.Title = Res.getString(ResIDs.FILE_CHOOSER_SELECT_FILE);
            // The current output text is split into its parent folder and file name so the dialog
            // opens on the proposed file.
            java.io.File file = new java.io.File(m_outputField.get_Text());
            m_saveExportDialog.InitialDirectory = file.getParent();
            m_saveExportDialog.FileName = file.getName();
            m_saveExportDialog.Filter = "*.txt|*.txt";
            System.Windows.Forms.DialogResult result = m_saveExportDialog.ShowDialog(this);
            // The output path changes only when the user confirms with OK; cancelling keeps the
            // previous text.
            if (result.Equals(System.Windows.Forms.DialogResult.OK))
            {
                m_outputField.Text = m_saveExportDialog.FileName;
            }
        }
        #endregion

        #region .Net Dispose (for IComponent interface)
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The save dialog is a component, not a control, and is never added to Controls,
                // so it has to be disposed here.
                m_saveExportDialog.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
