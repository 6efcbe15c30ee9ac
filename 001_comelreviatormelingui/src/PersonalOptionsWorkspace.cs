/*
 * Builds a settings panel whose checkboxes, number fields, text boxes, radio buttons and
 * component-order control each bind to a "Workspace::..." option key with a default. The
 * constructor creates every child, places them in confirm, display, reports and log group boxes,
 * and positions them all with constraint strings on those groups and on the panel itself.
 * setManager then registers the option controls with a PersonalOptionsManager, which is what ties
 * the controls to stored values. Event handlers keep the refresh-delay field and the log-detail
 * controls enabled only while their checkbox is checked, fill path fields from folder dialogs, and
 * edit the component order through a list picker that refuses an empty selection.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace com.elrevia.tormelin.gui
{
	public class PersonalOptionsWorkspace : FormLayoutPanel
	{
		//member variables
        private com.elrevia.tormelin.gui.model.PersonalOptionsManager m_manager = null;

        /// <summary>
        /// Each group lays out its own children from a constraint string set near the end of
        /// initComponent. Those strings name children by the control names given as the first
        /// constructor argument or through the Name property.
        /// </summary>
        private FormLayoutGroup confirmBox;
        private FormLayoutGroup displayBox;
        private FormLayoutGroup reportsBox;
        private FormLayoutGroup logBox;
        private System.Windows.Forms.Label minutesLbl;
        private System.Windows.Forms.Label reportPathLbl;
        private System.Windows.Forms.Button browseReportBtn;
        private System.Windows.Forms.Button componentOrderBtn;

        /// <summary>
        /// Each checkbox gets a control name, a resource-driven label, an option key and a boolean
        /// default in initComponent.
        /// </summary>
        private PersonalOptionCheckBox wsDeleteBtn;
        private PersonalOptionCheckBox wsMoveBtn;
        private PersonalOptionCheckBox wsWarnBtn;
        private PersonalOptionCheckBox toolbarBtn;
        private PersonalOptionCheckBox statusbarBtn;
        private PersonalOptionCheckBox utcHistoryBtn;
        private PersonalOptionCheckBox sortLabelsBtn;
        private PersonalOptionCheckBox restoreFolderBtn;
        private PersonalOptionCheckBox resetScopeBtn;
        private PersonalOptionCheckBox maintainGroupsBtn;
        private PersonalOptionCheckBox autoRefreshBtn;
        private PersonalOptionCheckBox restoreShortcutsBtn;
        /// <summary>
        /// Refresh delay in minutes, bounded 1 to 1440 (one day). It is enabled only while
        /// autoRefreshBtn is checked.
        /// </summary>
        private PersonalOptionIntegerField delayField;
        private PersonalOptionTextBox reportPathField;
        /// <summary>
        /// The two folder dialogs are plain components and are never added to Controls, so Dispose
        /// releases them by hand.
        /// </summary>
        private System.Windows.Forms.FolderBrowserDialog reportFileDialog;

        private System.Windows.Forms.Label outputPathLbl;
        private PersonalOptionTextBox outputPathField;
        private System.Windows.Forms.Button browseLogBtn;
        private System.Windows.Forms.Label msLbl;
        private PersonalOptionCheckBox logErrorsBtn;
        private PersonalOptionCheckBox logOptsBtn;
        private PersonalOptionCheckBox logMPXBtn;
        private PersonalOptionIntegerField logOptsDelayField;
        private PersonalOptionRadioButton logSummaryBtn;
        private PersonalOptionRadioButton logDetailsBtn;
        private System.Windows.Forms.FolderBrowserDialog logFileDialog;
        /// <summary>
        /// Its option value is a spec string. componentOrderBtn_Click reads it into a
        /// ComponentOrderChooserModel and writes the chosen order back into it.
        /// </summary>
        private PersonalOptionComponentOrder componentOrder;
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds all children and their layout. No manager is attached here; that happens later
		/// through setManager.
		/// </summary>
		public PersonalOptionsWorkspace()
		{
			initComponent();
		}

        /// <summary>
        /// Each call creates its own FormLayoutEngine, and that engine is not kept after the call
        /// returns.
        /// </summary>
        private void layoutControl(System.Windows.Forms.Control control, String constraints)
        {
            FormLayoutEngine engine = new FormLayoutEngine();
            engine.setConstraints(constraints);
            engine.SetEnabled(control, true);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed resources are released only on an explicit Dispose, not when called from a
			// finalizer.
			if( disposing )
			{
				if( components != null )
					components.Dispose();

                // The dialogs are not in Controls, so the base disposal of child controls would
                // not reach them.
                if (reportFileDialog != null)
                {
                    reportFileDialog.Dispose();
                }
                if (logFileDialog != null)
                {
                    logFileDialog.Dispose();
                }
			}
			// The base call disposes the child controls held in Controls, including the group
			// boxes and their contents.
			base.Dispose( disposing );
		}

        /// <summary>
        /// The order matters. Controls are created first, then layout is suspended while properties
        /// are set and children are added. Group layouts are resumed, then constraints and tab
        /// orders are applied. The panel's own ResumeLayout(true) runs last so a single layout pass
        /// uses the final constraints.
        /// </summary>
        private void initComponent()
        {
            // create all the subcomponent objects
            reportFileDialog = new System.Windows.Forms.FolderBrowserDialog();
            logFileDialog = new System.Windows.Forms.FolderBrowserDialog();


            minutesLbl = new System.Windows.Forms.Label();
            reportPathLbl = new System.Windows.Forms.Label();
            outputPathLbl = new System.Windows.Forms.Label();
            msLbl = new System.Windows.Forms.Label();
            browseLogBtn = new System.Windows.Forms.Button();
            reportsBox = new FormLayoutGroup();
            displayBox = new FormLayoutGroup();
            confirmBox = new FormLayoutGroup();
            logBox = new FormLayoutGroup();

            browseReportBtn = new System.Windows.Forms.Button();
            // The arguments are the control name, the label action from resources, the option key
            // and the default checked state used when nothing is stored.
            utcHistoryBtn = new PersonalOptionCheckBox("utcHistoryBtn", Res.getActionInfo(ResIDs.WORKSPACE_SHOW_TIMES_AS_UTC_CHECKBOX_ACTION), "Workspace::History UTC", false);
            sortLabelsBtn = new PersonalOptionCheckBox("sortLabelsBtn", Res.getActionInfo(ResIDs.WORKSPACE_SORT_LABELS_BY_NAME_ACTION), "Workspace::Sort Labels By Name", false);
            statusbarBtn = new PersonalOptionCheckBox("statusbarBtn", Res.getActionInfo(ResIDs.WORKSPACE_STATUS_BAR_CHECKBOX_ACTION), "Workspace::Show StatusBar", true);
            toolbarBtn = new PersonalOptionCheckBox("toolbarBtn", Res.getActionInfo(ResIDs.WORKSPACE_TOOLBARS_CHECKBOX_ACTION), "Workspace::Show Toolbars", true);
            autoRefreshBtn = new PersonalOptionCheckBox("autoRefreshBtn", Res.getActionInfo(ResIDs.WORKSPACE_AUTOMATIC_REFRESH_CHECKBOX_ACTION), "Workspace::Auto Refresh", false);
            maintainGroupsBtn = new PersonalOptionCheckBox("maintainGroupsBtn", Res.getActionInfo(ResIDs.WORKSPACE_MAINTAIN_GROUP_STATE_CHECKBOX_ACTION), "Workspace::Maintain Group State", true);
            resetScopeBtn = new PersonalOptionCheckBox("resetScopeBtn", Res.getActionInfo(ResIDs.WORKSPACE_RESET_SCOPE_CHECKBOX_ACTION), "Workspace::Change Scope Folder", false);
            restoreFolderBtn = new PersonalOptionCheckBox("restoreFolderBtn", Res.getActionInfo(ResIDs.WORKSPACE_RESTORE_FOLDER_SELECTION_CHECKBOX_ACTION), "Workspace::Folder Context", true);
            restoreShortcutsBtn = new PersonalOptionCheckBox("restoreShortcutsBtn", Res.getActionInfo(ResIDs.WORKSPACE_RESTORE_SHORTCUTS_CHECKBOX_ACTION), "Workspace::Restore Shortcuts", true);
            wsDeleteBtn = new PersonalOptionCheckBox("wsDeleteBtn", Res.getActionInfo(ResIDs.WORKSPACE_DELETE_CHECKBOX_ACTION), "Workspace::Confirm Delete", true);
            wsMoveBtn = new PersonalOptionCheckBox("wsMoveBtn", Res.getActionInfo(ResIDs.WORKSPACE_MOVE_SHARE_CHECKBOX_ACTION), "Workspace::Confirm Move", true);
            wsWarnBtn = new PersonalOptionCheckBox("wsWarnBtn", Res.getActionInfo(ResIDs.WORKSPACE_WARNINGS_CHECKBOX_ACTION), "Workspace::Warnings", true);
            // The bounds 1 and 1440 repeat the Minimum and Maximum set again below; the other
            // numbers go to the field as given.
            delayField = new PersonalOptionIntegerField("delayField", "Workspace::Refresh Time", 1, 1440, 10, 1);
            // The default is the user.home system property, or "C:/" when that property is not
            // set.
            reportPathField = new PersonalOptionTextBox("reportPathField", "Workspace::Report Output Path", java.lang.System.getProperty("user.home", "C:/"));

            //log
            outputPathField = new PersonalOptionTextBox("outputPathField", "Workspace::Log Output Path", getDefaultLogPath());
            // The logging controls all live in logBox and are registered with the manager like the
            // workspace options.
            logErrorsBtn = new PersonalOptionCheckBox("logErrorsBtn", Res.getActionInfo(ResIDs.WORKSPACE_LOG_ERRORS_CHECKBOX_ACTION), "Workspace::Log Errors", true);
            logOptsBtn = new PersonalOptionCheckBox("logOptsBtn", Res.getActionInfo(ResIDs.WORKSPACE_LOG_OPERATIONS_CHECKBOX_ACTION), "Workspace::Log UI Operations", true);
            // Only this checkbox has its own handler. Toggling it enables or disables the
            // threshold field and both detail radio buttons at once.
            logOptsBtn.CheckedChanged += new EventHandler(logOptsBtn_CheckChanged);
            // Threshold in milliseconds (see msLbl), from 0 to 10,000,000, with 0 as the default.
            logOptsDelayField = new PersonalOptionIntegerField("logOptsDelayField", "Workspace::Log Threshold", 0, 10000000, 0, 1);
            // Both radio buttons bind the same option key with the same default and differ in their
            // own value, so together they hold one stored value: "false" (summary) or "true"
            // (details, as TormeLinLogger reads it).
            logSummaryBtn = new PersonalOptionRadioButton("logSummaryBtn", Res.getActionInfo(ResIDs.WORKSPACE_SUMMARY_RADIO_ACTION), "Workspace::Log Command Details", "false", "false");
            // Seeds the shared key's value with "false", the summary button's own value.
            logSummaryBtn.setOptionValue("false");
            // Shares the key and default with logSummaryBtn and carries "true" as its own value,
            // so selecting it stores "true" under the same key.
            logDetailsBtn = new PersonalOptionRadioButton("logDetailsBtn", Res.getActionInfo(ResIDs.WORKSPACE_DETAILS_RADIO_ACTION), "Workspace::Log Command Details", "true", "false");
            logMPXBtn = new PersonalOptionCheckBox("logMPXBtn", Res.getActionInfo(ResIDs.WORKSPACE_LOG_MPX_EVENTS_CHECKBOX_ACTION), "Workspace::Log Events", false);

            // Layout is suspended on every group and on the panel while dozens of children and
            // properties are added, so each change does not trigger a layout pass.
            reportsBox.SuspendLayout();
            displayBox.SuspendLayout();
            confirmBox.SuspendLayout();
            logBox.SuspendLayout();
            SuspendLayout();

            // init widget properties and callbacks
            // reports

            // delay units
            minutesLbl.Location = new System.Drawing.Point(544, 240);
            // The Location and Size here are only a starting point; the panel constraints later
            // set its top and right edges relative to delayField.
            minutesLbl.Name = "minutesLbl";
            minutesLbl.Size = new System.Drawing.Size(80, 16);
            minutesLbl.TabIndex = 11;
            // Label text and related properties come from a resource action, not a literal.
            ButtonFactory.configureLabel(minutesLbl, Res.getActionInfo(ResIDs.WORKSPACE_MINUTES_LABEL_ACTION));

            // ranged-ints
            delayField.Minimum = 1;
            // Set again here to match the bounds passed to the constructor.
            delayField.Maximum = 1440;
            autoRefreshBtn.TabIndex = 9;
            // Uses the event adapter, so any check-state change recomputes enablement for both the
            // delay field and the log controls.
            autoRefreshBtn.CheckStateChanged += new EventHandler(fixEnablement);

            //layout the reports group box
            reportsBox.Controls.AddRange(new System.Windows.Forms.Control[] { this.browseReportBtn, 
                    this.reportPathField, this.reportPathLbl
                });
            // The constraints later override left, top and right. The height of 64 is never
            // constrained, so it stays as set here.
            reportsBox.Location = new System.Drawing.Point(32, 296);
            reportsBox.Name = "reportsBox";
            reportsBox.Size = new System.Drawing.Size(576, 64);
            reportsBox.TabIndex = 5;
            reportsBox.TabStop = false;
            reportsBox.Text = Res.getString(ResIDs.REPORTS_TITLE_BORDER);

            browseReportBtn.Location = new System.Drawing.Point(472, 16);
            browseReportBtn.Name = "browseReportBtn";
            browseReportBtn.Size = new System.Drawing.Size(88, 32);
            browseReportBtn.TabIndex = 2;
            // Its text and properties come from a resource action, as with the other buttons.
            ButtonFactory.configureButton(browseReportBtn, Res.getActionInfo(ResIDs.WORKSPACE_BROWSE_LOG_PATH_BUTTON_ACTION));
            // Opens a folder dialog and copies the chosen folder into reportPathField only when
            // the user confirms.
            browseReportBtn.Click += new EventHandler(browseReportBtn_Click);

            reportPathLbl.Location = new System.Drawing.Point(8, 24);
            reportPathLbl.Name = "reportPathLbl";
            reportPathLbl.Size = new System.Drawing.Size(136, 24);
            reportPathLbl.TabIndex = 0;
            ButtonFactory.configureLabel(reportPathLbl, Res.getActionInfo(ResIDs.WORKSPACE_REPORT_OUTPUT_PATH_LABEL_ACTION));

            // layout the display group box
            displayBox.Controls.AddRange(new System.Windows.Forms.Control[] { 
                    this.sortLabelsBtn, this.utcHistoryBtn, this.statusbarBtn, 
                    this.toolbarBtn 
                });
            // The height of 168 is not constrained later. confirmBox.bottom is tied to
            // displayBox.bottom, so this value sets both boxes' height.
            displayBox.Location = new System.Drawing.Point(336, 24);
            displayBox.Name = "displayBox";
            displayBox.Size = new System.Drawing.Size(256, 168);
            displayBox.TabIndex = 4;
            displayBox.TabStop = false;
            displayBox.Text = Res.getString(ResIDs.DISPLAY_TITLE_BORDER);

            // layout the confirms group box
            confirmBox.Controls.AddRange(new System.Windows.Forms.Control[] { 
                    this.wsDeleteBtn, this.wsMoveBtn, this.wsWarnBtn
                });
            // Its explicit size is overridden. The constraints set its left, top and right, and
            // set its bottom equal to displayBox's bottom.
            confirmBox.Location = new System.Drawing.Point(32, 24);
            confirmBox.Name = "confirmBox";
            confirmBox.Size = new System.Drawing.Size(208, 176);
            confirmBox.TabIndex = 3;
            confirmBox.TabStop = false;
            confirmBox.Text = Res.getString(ResIDs.CONFIRM_TITLE_BORDER);

            //do the log group box
            outputPathLbl.Name = "outputPathLbl";
            // logBox gets no Location or Size in code; its left, right and top come from the panel
            // constraints.
            ButtonFactory.configureLabel(outputPathLbl, Res.getActionInfo(ResIDs.WORKSPACE_LOG_OUTPUT_PATH_LABEL_ACTION));
            msLbl.Name = "msLbl";
            ButtonFactory.configureLabel(msLbl, Res.getActionInfo(ResIDs.WORKSPACE_MILLISECONDS_LABEL_ACTION));
            browseLogBtn.Name = "browseLogBtn";
            ButtonFactory.configureButton(browseLogBtn, Res.getActionInfo(ResIDs.WORKSPACE_BROWSE_LOG_PATH_BUTTON_ACTION));
            browseLogBtn.Click += new EventHandler(browseLogBtn_Click);
            logBox.Name = "logBox";
            logBox.TabStop = false;
            // The resource pattern is filled by MessageFormat with the application name as
            // argument 0.
            logBox.Text = java.text.MessageFormat.format(Res.getString(ResIDs.CLIENT_LOG_TITLE_BORDER), new object[] { com.elrevia.tormelin.gui.view.ApplicationName.getName() });
            // All ten log controls are added before the constraint string below refers to them by
            // name.
            logBox.Controls.AddRange(new System.Windows.Forms.Control[] {
                    outputPathLbl, outputPathField, browseLogBtn, logErrorsBtn,
                    logOptsBtn, logOptsDelayField, msLbl, logSummaryBtn,
                    logDetailsBtn, logMPXBtn
            });

            //componentOrder
            componentOrder = new PersonalOptionComponentOrder();
            // The name is what the panel constraints use to place it below logBox.
            componentOrder.Name = "componentOrder";
            componentOrderBtn = new System.Windows.Forms.Button();
            componentOrderBtn.Name = "componentOrderBtn";
            ButtonFactory.configureButton(componentOrderBtn, Res.getActionInfo(ResIDs.COMPONENT_ORDER_BUTTON_ACTION));
            // Opens the list picker that edits componentOrder's value.
            componentOrderBtn.Click += new EventHandler(componentOrderBtn_Click);

            //the workspace component itself
            Controls.AddRange(new System.Windows.Forms.Control[] {
                    minutesLbl, 
                    delayField, 
                    autoRefreshBtn, 
                    maintainGroupsBtn,
                    resetScopeBtn, 
                    restoreFolderBtn,
                    restoreShortcutsBtn,
                    reportsBox, 
                    displayBox, 
                    confirmBox,
                    logBox,
                    componentOrder,
                    componentOrderBtn
            });
            // The size is the starting panel size; the constraints place children relative to the
            // form edges and its 50% line.
            Name = "PersonalOptionsWorkspace";
            Size = new System.Drawing.Size(664, 400);

            //do a few more things
            reportsBox.ResumeLayout(false);
            // Child layouts resume without an immediate pass (false); the single final pass
            // happens at the panel's ResumeLayout(true).
            displayBox.ResumeLayout(false);
            confirmBox.ResumeLayout(false);
            logBox.ResumeLayout(false);

            // do all layout

            confirmBox.setConstraints(
                "wsDeleteBtn.left=form.left+10," +
                "wsDeleteBtn.top=form.top+20," +

                "wsMoveBtn.left=wsDeleteBtn.left," + 
                "wsMoveBtn.top=wsDeleteBtn.bottom+0," +

                "wsWarnBtn.left=wsDeleteBtn.left," + 
                "wsWarnBtn.top=wsMoveBtn.bottom+0,"
                );
            // Tab order inside the group follows the vertical stacking: delete, move, then warn.
            TabOrder.setTabOrder("wsDeleteBtn, wsMoveBtn, wsWarnBtn", confirmBox);

            // Four checkboxes are stacked with no gap, all aligned to toolbarBtn's left edge,
            // starting 20 below the group's top to clear the caption.
            displayBox.setConstraints(
                "toolbarBtn.left=form.left+10," +
                "toolbarBtn.top=form.top+20," +
                "statusbarBtn.left=toolbarBtn.left," +
                "statusbarBtn.top=toolbarBtn.bottom+0," +

                "utcHistoryBtn.left=toolbarBtn.left," + 
                "utcHistoryBtn.top=statusbarBtn.bottom+0," +

                "sortLabelsBtn.left=toolbarBtn.left," +
                "sortLabelsBtn.top=utcHistoryBtn.bottom+0,");
            // Tabbing follows the same top-to-bottom order as the constraints.
            TabOrder.setTabOrder("toolbarBtn, statusbarBtn, utcHistoryBtn, sortLabelsBtn", displayBox);

            // The field stretches between the label and the Browse button. The label and button
            // tops are tied to the field's center, so the row lines up on the field.
            reportsBox.setConstraints(
                "reportPathLbl.top=reportPathField.center," +
                "reportPathLbl.left=form.left+6," +

                "reportPathField.top=form.top+20," +
                "reportPathField.left=reportPathLbl.right+6," +
                "reportPathField.right=browseReportBtn.left-6," +

                "browseReportBtn.top=reportPathField.center," +
                "browseReportBtn.right=form.right-6,");
            // The label is included in the tab order even though a label normally takes no focus.
            TabOrder.setTabOrder("reportPathLbl, reportPathField, browseReportBtn", reportsBox);

            // Row one holds the path label, the stretched field and Browse. Below it come
            // logErrorsBtn, then logOptsBtn with the threshold field stretched up to msLbl. Next
            // the two radio buttons sit side by side, indented 12, and logMPXBtn comes last.
            logBox.setConstraints(
                "outputPathLbl.top=outputPathField.center, " +
                    "outputPathLbl.left=form.left+6," +

                    "outputPathField.top=form.top+20,"
                    + "outputPathField.left=outputPathLbl.right+6," +
                    "outputPathField.right=browseLogBtn.left-6," +

                    "browseLogBtn.top=outputPathField.center,"
                    + "browseLogBtn.right=form.right-6," +

                    "logErrorsBtn.left=outputPathLbl.left+3," +
                    "logErrorsBtn.top=outputPathField.bottom+3," +

                    "logOptsBtn.left=logErrorsBtn.left,"
                    + "logOptsBtn.top=logOptsDelayField.center," +

                    "logOptsDelayField.top=logErrorsBtn.bottom+6," +
                    "logOptsDelayField.left=logOptsBtn.right+6," +
                    "logOptsDelayField.right=msLbl.left-6," +

                    "msLbl.top=logOptsDelayField.center,"
                    + "msLbl.right=form.right-6," +

                    "logSummaryBtn.left=logErrorsBtn.left+12," +
                    "logSummaryBtn.top=logOptsDelayField.bottom+6," +

                    "logDetailsBtn.left=logSummaryBtn.right+6," +
                    "logDetailsBtn.top=logSummaryBtn.top," +

                    "logMPXBtn.left=logErrorsBtn.left," +
                    "logMPXBtn.top=logSummaryBtn.bottom+6");
            // Tab order lists the ten log children in visual reading order.
            TabOrder.setTabOrder("outputPathLbl, outputPathField, browseLogBtn, logErrorsBtn, logOptsBtn, logOptsDelayField, msLbl, logSummaryBtn, logDetailsBtn, logMPXBtn", logBox);

            // The confirm and display boxes split the width at the form's 50% line and share a
            // height. Under confirmBox come restoreFolder, resetScope and maintainGroups. Under
            // displayBox come autoRefresh, the indented delay field with minutesLbl, and
            // restoreShortcuts. Full-width reportsBox sits under maintainGroupsBtn, logBox under
            // reportsBox, and componentOrder with its button under logBox.
            setConstraints(
                "confirmBox.top=form.top+10,"
                + "confirmBox.left=form.left+10,"
                + "confirmBox.right=form.50%-6,"

                + "displayBox.top=confirmBox.top,"
                + "displayBox.left=confirmBox.right+10,"
                + "displayBox.right=form.right-10,"

                + "confirmBox.bottom=displayBox.bottom,"

                + "restoreFolderBtn.top=confirmBox.bottom+12,"
                + "restoreFolderBtn.left=confirmBox.left,"

                + "resetScopeBtn.top=restoreFolderBtn.bottom+0,"
                + "resetScopeBtn.left=confirmBox.left,"

                + "maintainGroupsBtn.top=resetScopeBtn.bottom+0,"
                + "maintainGroupsBtn.left=confirmBox.left,"

                + "reportsBox.left=confirmBox.left,"
                + "reportsBox.top=maintainGroupsBtn.bottom+12,"
                + "reportsBox.right=form.right-10,"

                + "autoRefreshBtn.left=displayBox.left,"
                + "autoRefreshBtn.top=displayBox.bottom+12,"

                + "delayField.top=autoRefreshBtn.bottom+0,"
                + "delayField.left=autoRefreshBtn.left+12,"
                + "delayField.right=minutesLbl.left-6,"

                + "restoreShortcutsBtn.top=delayField.bottom+6,"
                + "restoreShortcutsBtn.left=autoRefreshBtn.left,"

                + "minutesLbl.top=delayField.center,"
                + "minutesLbl.right=form.right-10,"

                + "logBox.left=reportsBox.left,"
                + "logBox.right=reportsBox.right,"
                + "logBox.top=reportsBox.bottom+6,"

                + "componentOrder.left=logBox.left,"
                + "componentOrder.top=logBox.bottom+6,"
                + "componentOrderBtn.left=componentOrder.right+6,"
                + "componentOrderBtn.top=componentOrder.top"

                );
            // Panel tab order covers the groups and loose controls down to logBox; componentOrder
            // and componentOrderBtn are not named in it.
            TabOrder.setTabOrder(
                "confirmBox, displayBox, restoreFolderBtn, resetScopeBtn, maintainGroupsBtn, "
                + "autoRefreshBtn, delayField, minutesLbl, restoreShortcutsBtn, reportsBox, logBox",
                this);

            //done with things
            ResumeLayout(true);
        }

        /// <summary>
        /// Returns the logger's default log folder, or "" if that lookup throws IOException. With
        /// "" as the text box default, PersonalOptionTextBox.setOptionValue turns an empty stored
        /// value into an empty field.
        /// </summary>
        private String getDefaultLogPath()
        {
            try
            {
                return com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogOutputPath();
            }
            catch (java.io.IOException)
            {
                // fall back to an empty path
            }
            return "";
        }

        private void workSpaceTab_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Does the same as the log half of fixEnablement, but leaves delayField alone.
        /// </summary>
        private void logOptsBtn_CheckChanged(object sender, System.EventArgs e)
        {
            bool enable = logOptsBtn.Checked;
            logOptsDelayField.Enabled = enable;
            logSummaryBtn.Enabled = enable;
            logDetailsBtn.Enabled = enable;
        }

        /// <summary>
        /// The dialog opens at the current path only when the field is non-empty; otherwise it
        /// keeps its last SelectedPath.
        /// </summary>
        private void browseReportBtn_Click(object sender, System.EventArgs e)
        {
            if (reportPathField.Text.Length > 0)
            {
                reportFileDialog.SelectedPath = reportPathField.Text;
            }

            // The description is reassigned from resources on every click.
            reportFileDialog.Description = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.FILE_CHOOSER_SELECT_DIRECTORY);
            DialogResult result = reportFileDialog.ShowDialog(this);

            // Cancel or close leaves the field untouched; only OK copies the chosen folder into
            // it.
            if (result.Equals(DialogResult.OK))
            {
                reportPathField.Text = reportFileDialog.SelectedPath;
            }
        }

        /// <summary>
        /// Builds a fresh model from the current spec string on each click. Cancelling discards
        /// that model, so componentOrder keeps its old value.
        /// </summary>
        private void componentOrderBtn_Click(object sender, System.EventArgs e)
        {
            com.elrevia.tormelin.gui.model.ComponentOrderChooserModel model = new com.elrevia.tormelin.gui.model.ComponentOrderChooserModel();
            model.initFromSpec(componentOrder.getOptionValue());
			ListPickerComponent lpc = new ListPickerComponent();
			lpc.setStringView(model.getStringView());
			lpc.setModel(model);
			lpc.setAllText(Res.getActionInfo(ResIDs.COMPONENT_ORDER_AVAILABLE_TITLE));
			lpc.setSelectedText(Res.getActionInfo(ResIDs.COMPONENT_ORDER_SELECTED_TITLE));
            lpc.setWarningMessage(Res.getString(ResIDs.COMPONENT_ORDER_WARNING_MSG));
            com.elrevia.tormelin.gui.model.InputValidator validator = 
                new ComponentOrderValidator(model);

            // The validator passed here reports input as invalid while the selected list is empty.
            if(DialogUtils.showOKCancel(lpc, this, Res.getString(ResIDs.COMPONENT_ORDER_TITLE), 
                            validator))
            {
                // The model turns the picker's selection back into a spec string, which is stored
                // as the control's new option value.
                String newOrder = model.getSelectedComponentOrder();
                componentOrder.setOptionValue(newOrder);
                // Forces a layout pass on this panel after componentOrder's value changes.
                PerformLayout();
            }
        }

        /// <summary>
        /// Same flow as browseReportBtn_Click, applied to the log output path.
        /// </summary>
        private void browseLogBtn_Click(object sender, System.EventArgs e)
        {
            if (outputPathField.Text.Length > 0)
            {
                logFileDialog.SelectedPath = outputPathField.Text;
            }

            logFileDialog.Description = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.FILE_CHOOSER_SELECT_DIRECTORY);
            DialogResult result = logFileDialog.ShowDialog(this);

            if (result.Equals(DialogResult.OK))
            {
                outputPathField.Text = logFileDialog.SelectedPath;
            }
        }

		/// <summary>
		/// Set the PersonalOptionManager for this workspace.
		/// </summary>
		public virtual void setManager(com.elrevia.tormelin.gui.model.PersonalOptionsManager manager)
		{
			// A null manager only clears the reference and registers nothing. Each non-null call
			// repeats all the addControl calls, and addControl decides how repeats are handled.
			m_manager = manager;

			if (m_manager != null)
            {
                // Exactly the 22 option controls are registered. Labels, buttons, dialogs and
                // group boxes are not. Both radio buttons are registered even though they share
                // one key.
                m_manager.addControl(wsDeleteBtn);
                m_manager.addControl(wsMoveBtn);
                m_manager.addControl(wsWarnBtn);
                m_manager.addControl(toolbarBtn);
                m_manager.addControl(statusbarBtn);
                m_manager.addControl(utcHistoryBtn);
                m_manager.addControl(sortLabelsBtn);
                m_manager.addControl(restoreFolderBtn);
                m_manager.addControl(restoreShortcutsBtn);
                m_manager.addControl(resetScopeBtn);
                m_manager.addControl(maintainGroupsBtn);
                m_manager.addControl(autoRefreshBtn);
                m_manager.addControl(delayField);
                m_manager.addControl(reportPathField);
                m_manager.addControl(outputPathField);
                m_manager.addControl(logErrorsBtn);
                m_manager.addControl(logOptsBtn);
                m_manager.addControl(logOptsDelayField);
                m_manager.addControl(logSummaryBtn);
                m_manager.addControl(logDetailsBtn);
                m_manager.addControl(logMPXBtn);
                m_manager.addControl(componentOrder);
            }
        }

        /// <summary>
        /// Adapts the CheckStateChanged signature so the event can reuse the public fixEnablement.
        /// </summary>
        private void fixEnablement(object source, EventArgs args)
        {
            fixEnablement();
        }

        /// <summary>
        /// Ensure that the enablement states of the delay values and log options are correct
        /// given the current state of the auto-refresh and log operations btns.
        /// </summary>
        public virtual void fixEnablement()
        {
            // auto-refresh btn enablement
            bool enable = autoRefreshBtn.Checked;
            // An unchecked auto-refresh greys out the delay field but leaves its value as it is.
            delayField.Enabled = enable;
            
            // log operation btn enablement
            enable = logOptsBtn.Checked;
            // The threshold and both detail radios follow logOptsBtn together. Unchecked, the
            // detail choice cannot be changed, though its stored value stays.
            logOptsDelayField.Enabled = enable;
            logSummaryBtn.Enabled = enable;
            logDetailsBtn.Enabled = enable;
        }

        /**
         * Class to validate changes made in the ComponentOrder table.
         */
        public class ComponentOrderValidator : com.elrevia.tormelin.gui.model.InputValidator
        {
            /// <summary>
            /// The same model instance the picker edits, so validation sees the live selection.
            /// </summary>
            private readonly com.elrevia.tormelin.gui.model.ComponentOrderChooserModel m_model;

            public ComponentOrderValidator(com.elrevia.tormelin.gui.model.ComponentOrderChooserModel model)
            {
                m_model = model;
            }

            /// <summary>
            /// Valid only when the selected list from the model is non-empty. For example, clearing
            /// every entry makes this false, and the dialog reports invalid input.
            /// </summary>
            public virtual bool isValidInput()
            {
                return (m_model.getSelected().Length > 0);
            }
        }
    }
}
