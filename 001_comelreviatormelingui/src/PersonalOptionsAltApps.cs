/*
 * Builds an options panel with three rows, for an alternate editor, merge tool and compare tool;
 * each row has a checkbox, a path box, an options box and a browse button. The constructor creates
 * the controls, lays them out with constraint strings aligned on the widest checkbox, and sets the
 * tab order. setManager hands the checkboxes and text boxes to the options manager. Clicking a
 * checkbox calls fixEnablement, which turns that row's path box, options box and button on or off.
 * When the framework calls isValidInput, each checked row is checked for a blank path or a missing
 * file, and the user may accept a missing file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.CodeDom.Compiler;
using System.Resources;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// Defines the alternative editor, merge and difference utilities for the workstation.
	/// </summary>
	public class PersonalOptionsAltApps : FormLayoutPanel, com.elrevia.tormelin.gui.model.InputValidator
	{
        /// <summary>
        /// Stays null until setManager is called; it is only stored and used for registering
        /// controls here.
        /// </summary>
        private com.elrevia.tormelin.gui.model.PersonalOptionsManager m_manager = null;
        /// <summary>
        /// Passed to every UserInput warning and yes/no prompt in verifyAlternates so the dialogs
        /// are raised for this panel; it is created before initComponent and so exists before any
        /// control can fire an event.
        /// </summary>
        private com.elrevia.tormelin.gui.model.ErrorHandler m_handler;
        private com.elrevia.tormelin.gui.PersonalOptionCheckBox editorBtn;
        private System.Windows.Forms.Label edOptsLbl;
        private com.elrevia.tormelin.gui.PersonalOptionTextBox editorTool;
        private com.elrevia.tormelin.gui.PersonalOptionTextBox editorOpts;
        private System.Windows.Forms.Button edPicker;
        private System.Windows.Forms.Button mergePicker;
        private com.elrevia.tormelin.gui.PersonalOptionTextBox mergeOpts;
        private com.elrevia.tormelin.gui.PersonalOptionTextBox mergeTool;
        private System.Windows.Forms.Label mergeOptsLbl;
        private com.elrevia.tormelin.gui.PersonalOptionCheckBox mergeBtn;
        private System.Windows.Forms.Button diffPicker;
        private com.elrevia.tormelin.gui.PersonalOptionTextBox diffOpts;
        private com.elrevia.tormelin.gui.PersonalOptionTextBox diffTool;
        private System.Windows.Forms.Label diffOptsLbl;
        private PersonalOptionCheckBox diffBtn;
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Default constructor 
        /// </summary>
        public PersonalOptionsAltApps()
        {
            m_handler = new ErrorHandlerImpl(this);
            initComponent();

            // The three checkboxes are measured so the path boxes can start just past the widest
            // label and all rows line up.
            int len = 3;
            System.Windows.Forms.Control[] controls = new System.Windows.Forms.Control[len];
            controls[0] = this.editorBtn;
            controls[1] = this.mergeBtn;
            controls[2] = this.diffBtn;
            // The returned string is spliced into the constraints as a control name, for example
            // "mergeBtn" gives "mergeTool.left=mergeBtn.right+0", so all three path boxes share
            // the left edge of that checkbox's right side.
            String largestLen = UIUtils.largestLength(controls);
            // The rows stack downward: editorTool sits 12 below the top, each options box 6 below
            // its path box, and the next path box 12 below the previous options box. Each browse
            // button is 6 from the right edge and as tall as its path box, each path box ends 6
            // before its button, and each options box spans from the path box's left to the
            // button's right. Checkboxes and labels are placed against the centers of their boxes,
            // with labels indented 12 from the checkbox.
            setConstraints("editorTool.top=form.top+12," +
                          "edPicker.right=form.right-6," +
                          "mergePicker.right=form.right-6," +
                          "diffPicker.right=form.right-6," +
                          "edPicker.top=editorTool.top," +
                          "edPicker.bottom=editorTool.bottom," +
                          "diffPicker.top=diffTool.top," + 
                          "diffPicker.bottom=diffTool.bottom," +
                          "mergePicker.top=mergeTool.top," +
                          "mergePicker.bottom=mergeTool.bottom," +
                          "editorTool.right=edPicker.left-6," +
                          "mergeTool.right=mergePicker.left-6," +
						  "diffTool.right=diffPicker.left-6," +
						  "editorBtn.top=editorTool.center," +
                          "mergeBtn.top=mergeTool.center," +
						  "diffBtn.top=diffTool.center," +
                          "editorBtn.left=form.left+6," +
                          "mergeBtn.left=form.left+6," +
						  "diffBtn.left=form.left+6," +
						  "editorOpts.top=editorTool.bottom+6," +
                          "editorOpts.right=edPicker.right," +
                          "editorOpts.left=editorTool.left," +
						  "diffOpts.top=diffTool.bottom+6," +
                          "diffOpts.right=diffPicker.right," +
                          "diffOpts.left=diffTool.left," +
						  "mergeOpts.top=mergeTool.bottom+6," +
                          "mergeOpts.right=mergePicker.right," +
                          "mergeOpts.left=mergeTool.left," +
						  "edOptsLbl.left=editorBtn.left+12," +
                          "edOptsLbl.top=editorOpts.center," +
                          "mergeOptsLbl.left=mergeBtn.left+12," +
                          "mergeOptsLbl.top=mergeOpts.center," +
                          "diffOptsLbl.left=diffBtn.left+12," +
                          "diffOptsLbl.top=diffOpts.center," +
						  "diffTool.left=" + largestLen + ".right+0," +
						  "mergeTool.left=" + largestLen + ".right+0," +
						  "editorTool.left=" + largestLen + ".right+0," +
						  "mergeTool.top=editorOpts.bottom+12," +
						  "diffTool.top=mergeOpts.bottom+12," +
						  "");
            // Sets the keyboard order row by row, running checkbox, path box, browse button,
            // label, options box for each row.
            TabOrder.setTabOrder("editorBtn, editorTool, edPicker, edOptsLbl, editorOpts, mergeBtn, mergeTool, mergePicker, mergeOptsLbl, mergeOpts, diffBtn, diffTool, diffPicker, diffOptsLbl, diffOpts", this);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned components are released only on an explicit dispose; on the finalizer path
            // (disposing false) only the base class runs.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void initComponent()
		{
            // Only the labels and buttons are built with plain constructors; the checkboxes and
            // text boxes are created further down with a name and a "File Component::..." string,
            // before they are configured.
            this.edOptsLbl = new System.Windows.Forms.Label();
            this.edPicker = new System.Windows.Forms.Button();
            this.mergePicker = new System.Windows.Forms.Button();
            this.mergeOptsLbl = new System.Windows.Forms.Label();
            this.diffPicker = new System.Windows.Forms.Button();
            this.diffOptsLbl = new System.Windows.Forms.Label();
            // Layout stays suspended while the controls are created and added, until
            // ResumeLayout(false) at the end of this method.
            this.SuspendLayout();
			// 
			// editorBtn
			//
			this.editorBtn = new com.elrevia.tormelin.gui.PersonalOptionCheckBox("editorBtn", com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.WORKSTATION_FILE_EDITOR_CHECKBOX_ACTION), "File Component::Use Alternate Editor", false);
			// Tab indexes come in blocks of five per row: 0 to 4 for the editor row, 5 to 9 for
			// merge, 10 to 14 for compare.
			this.editorBtn.TabIndex = 0;
			// All three checkboxes share this handler, so any click re-evaluates the enablement of
			// all three rows, not only the clicked one.
			this.editorBtn.Click += new System.EventHandler(this.fixEnablement);
			// 
			// mergeBtn
			// 
			this.mergeBtn = new com.elrevia.tormelin.gui.PersonalOptionCheckBox("mergeBtn", com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.WORKSTATION_FILE_MERGE_UTILITY_CHECKBOX_ACTION), "File Component::Use Alternate Merge", false);
			this.mergeBtn.TabIndex = 5;
            this.mergeBtn.Click += new System.EventHandler(this.fixEnablement);

            // 
			// diffBtn
			// 
			this.diffBtn = new com.elrevia.tormelin.gui.PersonalOptionCheckBox("diffBtn", com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.WORKSTATION_FILE_COMPARISON_UTILITY_CHECKBOX_ACTION), "File Component::Use Alternate Compare", false);
			this.diffBtn.TabIndex = 10;
            this.diffBtn.Click += new System.EventHandler(this.fixEnablement);
			// 
			// edOptsLbl
			// 
			com.elrevia.tormelin.gui.ButtonFactory.configureLabel(this.edOptsLbl, com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.WORKSTATION_FILE_EDITOR_OPTIONS_LABEL_ACTION));
			this.edOptsLbl.Name = "edOptsLbl";
			this.edOptsLbl.TabIndex = 1;
			// 
			// mergeOptsLbl
			// 
			com.elrevia.tormelin.gui.ButtonFactory.configureLabel(this.mergeOptsLbl, com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.WORKSTATION_FILE_MERGE_OPTIONS_LABEL_ACTION));
			this.mergeOptsLbl.Name = "mergeOptsLbl";
			this.mergeOptsLbl.TabIndex = 6;
			// 
			// diffOptsLbl
			// 
			com.elrevia.tormelin.gui.ButtonFactory.configureLabel(this.diffOptsLbl, com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.WORKSTATION_FILE_COMPARISON_OPTIONS_LABEL_ACTION));
			this.diffOptsLbl.Name = "diffOptsLbl";
			this.diffOptsLbl.TabIndex = 11;

            // 
			// editorTool
			//
			this.editorTool = new com.elrevia.tormelin.gui.PersonalOptionTextBox("editorTool", "File Component::Editor Path", "");
			this.editorTool.TabIndex = 2;
            //
            // mergeTool
            //
			this.mergeTool = new com.elrevia.tormelin.gui.PersonalOptionTextBox("mergeTool", "File Component::Merge Path", "");
			this.mergeTool.TabIndex = 7;
            //
            // diffTool
            //
			this.diffTool = new com.elrevia.tormelin.gui.PersonalOptionTextBox("diffTool", "File Component::Compare Path", "");
			this.diffTool.TabIndex = 12;
            //
			// editorOpts
			//
			this.editorOpts = new com.elrevia.tormelin.gui.PersonalOptionTextBox("editorOpts", "File Component::Editor Options", "");
			this.editorOpts.TabIndex = 3;
            //
            // mergeOpts
            //
			this.mergeOpts = new com.elrevia.tormelin.gui.PersonalOptionTextBox("mergeOpts", "File Component::Merge Options", "");
			this.mergeOpts.TabIndex = 8;
            //
            // diffOpts
            //
			this.diffOpts = new com.elrevia.tormelin.gui.PersonalOptionTextBox("diffOpts", "File Component::Compare Options", "");
			this.diffOpts.TabIndex = 13;
			// 
			// edPicker
			// 
			com.elrevia.tormelin.gui.ButtonFactory.configureButton(this.edPicker, com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.WORKSTATION_FILE_BROWSE_EDITOR_BUTTON_ACTION));
			this.edPicker.Name = "edPicker";
			this.edPicker.TabIndex = 4;
			this.edPicker.Click += new System.EventHandler(this.setEditorPath);
			// 
			// mergePicker
			// 
			com.elrevia.tormelin.gui.ButtonFactory.configureButton(this.mergePicker, com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.WORKSTATION_FILE_BROWSE_MERGE_BUTTON_ACTION));
			this.mergePicker.Name = "mergePicker";
			this.mergePicker.TabIndex = 9;
			this.mergePicker.Click += new System.EventHandler(this.setMergePath);
            // 
			// diffPicker
			// 
			com.elrevia.tormelin.gui.ButtonFactory.configureButton(this.diffPicker, com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.WORKSTATION_FILE_BROWSE_COMPARISON_BUTTON_ACTION));
			this.diffPicker.Name = "diffPicker";
			this.diffPicker.TabIndex = 14;
			this.diffPicker.Click += new System.EventHandler(this.setDiffPath);
			// 
			// PersonalOptionsAltApps
			// 
            this.Controls.Add(this.diffPicker);
			this.Controls.Add(this.diffOpts);
			this.Controls.Add(this.diffTool);
			this.Controls.Add(this.diffOptsLbl);
			this.Controls.Add(this.diffBtn);
			this.Controls.Add(this.mergePicker);
			this.Controls.Add(this.mergeOpts);
			this.Controls.Add(this.mergeTool);
			this.Controls.Add(this.mergeOptsLbl);
			this.Controls.Add(this.mergeBtn);
			this.Controls.Add(this.edPicker);
			this.Controls.Add(this.editorOpts);
			this.Controls.Add(this.editorTool);
			this.Controls.Add(this.edOptsLbl);
			this.Controls.Add(this.editorBtn);
			this.Name = "PersonalOptionsAltApps";
			// This is only the starting size; the constraints set in the constructor place the
			// controls relative to the form's edges.
			this.Size = new System.Drawing.Size(432, 296);
			this.ResumeLayout(false);
		}
		#endregion

        /// <summary>
        /// This method sets up the manager for this options panel.
        /// </summary>
        /// <param name="manager">
        /// The manager for this options panel.
        /// </param>
        public virtual void setManager(com.elrevia.tormelin.gui.model.PersonalOptionsManager manager)
        {
            // A null manager is stored as null and no controls are registered.
            m_manager = manager;
            if (m_manager != null)
            {
                // Only the three checkboxes and six text boxes are registered; the labels and
                // browse buttons are never handed to the manager.
                m_manager.addControl(this.editorBtn);
                m_manager.addControl(this.editorTool);
                m_manager.addControl(this.editorOpts);
                m_manager.addControl(this.mergeOpts);
                m_manager.addControl(this.mergeTool);
                m_manager.addControl(this.mergeBtn);
                m_manager.addControl(this.diffOpts);
                m_manager.addControl(this.diffTool);
                m_manager.addControl(this.diffBtn); 
            }
        }

        /// <summary>
        /// This method is used by the button event handlers to update their enablement state.
        /// </summary>
        /// <param name="source">The source that triggered the event.</param>
        /// <param name="args">The event arguments that are used by the event handling mechanism.</param>
        private void fixEnablement(Object source, EventArgs args)
        {
            // Adapts the EventHandler signature used by the checkbox Click events to the public
            // no-argument method.
            fixEnablement();
        }

        /// <summary>
        /// This method is used by the different components to update their enablement state.
        /// </summary>
        public virtual void fixEnablement()
        {
            // Each row's path box, options box and browse button follow its own checkbox. Text in
            // a disabled row is kept, and verifyAlternates skips it.
            bool state = editorBtn.Checked;
            editorTool.Enabled = state;
            editorOpts.Enabled = state;
            edPicker.Enabled = state;

            // The same state variable is reused for the merge row; the editor row's values have
            // already been applied.
            state = mergeBtn.Checked;
            mergeTool.Enabled = state;
            mergeOpts.Enabled = state;
            mergePicker.Enabled = state;

            state = diffBtn.Checked;
            diffTool.Enabled = state;
            diffOpts.Enabled = state;
            diffPicker.Enabled = state;

            return;
        }

        /// <summary>
        /// Validates the input provided by the framework.
        /// </summary>
        /// <returns>
        /// Returns <c>true</c> if the input can be accepted.  <c>false</c> otherwise
        /// </returns>
        /// <pre>
        /// true
        /// </pre>
        /// <post>
        /// Provides <c>false</c> when alternative editor, compare or merge program cannot be found.
        /// </post>
		public virtual bool isValidInput()
		{
			// The whole result comes from verifyAlternates, which may show dialogs and move focus
			// before it returns.
			return verifyAlternates();
		}

        /// <summary>
        /// This method checks that the tools configured actually exist an provides
        /// an opportunity to fix the entry.
        /// </summary>
        /// <returns>
        /// Returns <c>true</c> if the entries can be accepted.
        /// </returns>
        private bool verifyAlternates() 
        {
			// Rows are checked in the order editor, merge, compare, and the first rejected row
			// returns false at once, so later rows are not examined. Unchecked rows are skipped
			// whatever their text holds.
			if (this.editorBtn.Checked)
            {
                String path = this.editorTool.get_Text();
                // Trimming makes a path of only spaces count as blank; a blank path only gets a
                // warning, with no chance to accept it, and focus moves to the box to correct it.
                if (path.Trim().Length == 0)
                {
                    com.elrevia.tormelin.gui.model.UserInput.showWarning(m_handler, Res.getString(ResIDs.ALTERNATE_EDITOR_BLANK_WARNING_MESSAGE));
                    this.editorTool.requestFocus();
                    return false;
                }
                // A path that does not exist is not rejected outright: the user is asked, and a
                // yes lets checking go on to the next row.
                java.io.File file = new java.io.File(path);
                if (!file.exists())
                {
                    // A yes answer means the missing file is accepted; a no puts focus back on the
                    // path box and rejects the input.
                    if (!(com.elrevia.tormelin.gui.model.UserInput.yesNoWarn(m_handler, Res.getString(ResIDs.ALTERNATE_EDITOR_EXIST_WARNING_MESSAGE))))
                    {
                        this.editorTool.requestFocus();
                        return false;
                    }
                }
            }
            // Follows the same blank, then existence, then confirm steps as the editor row. For
            // example, if the editor box is unchecked and the merge box holds "   ", this shows
            // the merge blank warning, focuses mergeTool and returns false without checking the
            // compare row.
            if (this.mergeBtn.Checked)
            {
                String path = this.mergeTool.get_Text();
                if (path.Trim().Length == 0)
                {
                    com.elrevia.tormelin.gui.model.UserInput.showWarning(m_handler, Res.getString(ResIDs.ALTERNATE_MERGE_BLANK_WARNING_MESSAGE));
                    this.mergeTool.requestFocus();
                    return false;
                }
                java.io.File file = new java.io.File(path);
                if (!file.exists())
                {
                    if (!(com.elrevia.tormelin.gui.model.UserInput.yesNoWarn(m_handler, Res.getString(ResIDs.ALTERNATE_MERGE_EXIST_WARNING_MESSAGE))))
                    {
                        this.mergeTool.requestFocus();
                        return false;
                    }
                }
            }
            // The compare row uses its own warning messages but otherwise runs the same steps as
            // the other two rows.
            if (this.diffBtn.Checked)
            {
                String path = this.diffTool.get_Text();
                if (path.Trim().Length == 0)
                {
                    com.elrevia.tormelin.gui.model.UserInput.showWarning(m_handler, Res.getString(ResIDs.ALTERNATE_COMPARE_BLANK_WARNING_MESSAGE));
                    this.diffTool.requestFocus();
                    return false;
                }
                java.io.File file = new java.io.File(path);
                if (!file.exists())
                {
                    if (!(com.elrevia.tormelin.gui.model.UserInput.yesNoWarn(m_handler, Res.getString(ResIDs.ALTERNATE_COMPARE_EXIST_WARNING_MESSAGE))))
                    {
                        this.diffTool.requestFocus();
                        return false;
                    }
                }
            }

            // Reached only when every checked row has a non-blank path that either exists or was
            // accepted by the user.
            return true;
        }

        /// <summary>
        /// This method provides the file chooser dialog for the alternative editor.
        /// </summary>
        /// <param name="src">The source that triggered the event.</param>
        /// <param name="args">The event arguments that are used by the event handling mechanism.</param>
        private void setEditorPath(Object src, EventArgs args)
        {
            // Each browse handler passes its own row's path box, so the chosen file goes into that
            // row only.
            this.promptForFile(this.editorTool);
        }

        /// <summary>
        /// This method provides the file chooser dialog for the alternative merging tool.
        /// </summary>
        /// <param name="src">The source that triggered the event.</param>
        /// <param name="args">The event arguments that are used by the event handling mechanism.</param>
        private void setMergePath(Object src, EventArgs args)
        {
            this.promptForFile(this.mergeTool);
        }

        /// <summary>
        /// This method provides the file chooser dialog for the alternative difference tool.
        /// </summary>
        /// <param name="src">The source that triggered the event.</param>
        /// <param name="args">The event arguments that are used by the event handling mechanism.</param>
        private void setDiffPath(Object src, EventArgs args)
        {
            this.promptForFile(this.diffTool);
        }

        /// <summary>
        /// This method provides the file chooser dialog and writes the chosen
        /// file into the given box.
        /// </summary>
        /// <param name="box">The box to receive the selected file view.</param>
        private void promptForFile(TormeLinRichTextBox box)
        {
            // The box's current text seeds the dialog's file name, so the dialog opens on the
            // existing entry when there is one.
            String answer = box.get_Text();

            OpenFileDialog chooser = new OpenFileDialog();
            chooser.FileName = answer;
            // Only one file can be picked, which matches the single path each box holds.
            chooser.Multiselect = false;
            chooser.ShowHelp = false;
            chooser.Title = Res.getString(ResIDs.FILE_CHOOSER_SELECT_FILE);
            
            DialogResult value = chooser.ShowDialog(this);
            String file = null;
            // On Cancel or any result other than OK, the box keeps its previous text; the local
            // file value is not used after this block.
            if (value.Equals(DialogResult.OK))
            {
                file = chooser.FileName;
                box.Text = file;
            }
            // The dialog is disposed whichever button closed it, because a new one is created on
            // every click.
            chooser.Dispose();
        }
  	}
}
