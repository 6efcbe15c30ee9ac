/*
 * Two WinForms panels that edit a project's properties. ProjectPropertiesComponent refreshes the
 * project, records an initial value per property key in a PropertiesManager, and then builds tabs
 * for name, options, default item types, optional process rules and editors, filling each panel
 * from those recorded values. ProjectProcessRulesControl is the rules tab: a tree of check boxes
 * whose enabled state cascades from a master box, placed by constraint strings whose clauses
 * depend on which optional boxes exist. On submit, isValidInput checks the name, rules and editors
 * panels in turn, then writes default item types and hands the remaining values to the manager,
 * for which this component is the PropertiesOwner.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
    /// <summary>
    /// Panel for the process rules tab. A master "require" box enables the change request,
    /// requirement and task boxes, and each of those enables its own status boxes. The requirement
    /// controls exist only when the constructor is given hasReqProp, and the enhanced links box
    /// exists only with supportsEnhancedProcLinks.
    /// </summary>
    public class ProjectProcessRulesControl : FormLayoutPanel
    {
        /// <summary>
        /// Built with this panel as its owner; in this class it is used only to show the warning
        /// from verifyRules.
        /// </summary>
        private com.elrevia.tormelin.gui.ErrorHandlerImpl m_handler;
        /// <summary>
        /// Master box. It is never disabled here, and its Checked state gates the change request,
        /// task and requirement boxes in enableBoxes.
        /// </summary>
        private com.elrevia.tormelin.gui.PropertyCheckBox m_require;
        private com.elrevia.tormelin.gui.PropertyCheckBox m_cr;
        private com.elrevia.tormelin.gui.PropertyCheckBox m_crOpen;
        private com.elrevia.tormelin.gui.PropertyCheckBox m_crInProgress;
        private com.elrevia.tormelin.gui.PropertyCheckBox m_task;
        private com.elrevia.tormelin.gui.PropertyCheckBox m_taskReady;
        private com.elrevia.tormelin.gui.PropertyCheckBox m_taskInProgress;
        private com.elrevia.tormelin.gui.PropertyCheckBox m_req;
        private com.elrevia.tormelin.gui.PropertyCheckBox m_reqApproved;
        private com.elrevia.tormelin.gui.PropertyCheckBox m_enableEnhancedProcLinks;
        private System.Windows.Forms.Label m_restrictCR;
        private System.Windows.Forms.Label m_restrictTask;
        private System.Windows.Forms.Label m_restrictReq;
        /// <summary>
        /// Decides whether m_req, m_reqApproved and m_restrictReq are created; they stay null when
        /// it is false, so every use of them must sit behind this flag.
        /// </summary>
        private bool m_hasReqProp;
        /// <summary>
        /// False until setSelectRequirement stores the caller's value; enableBoxes keeps m_req
        /// disabled while it is false.
        /// </summary>
        private bool m_canUseReq;
        /// <summary>
        /// False until setSelectTask stores the caller's value; enableBoxes keeps m_task disabled
        /// while it is false.
        /// </summary>
        private bool m_canUseTask;
        /// <summary>
        /// Decides whether m_enableEnhancedProcLinks exists and whether its layout clause and tab
        /// stop are added.
        /// </summary>
        private bool m_supportsEnhancedProcLinks;

        public ProjectProcessRulesControl(bool hasReqProp, bool supportsEnhancedProcLinks)
        {
            this.m_handler = new com.elrevia.tormelin.gui.ErrorHandlerImpl(this);
            this.m_hasReqProp = false;
            this.m_hasReqProp = hasReqProp;
            this.m_supportsEnhancedProcLinks = supportsEnhancedProcLinks;
            // The flags are stored first because InitializeComponent reads them to decide which
            // controls to create, and the constraint and tab order strings built next name
            // controls by the names it gives them.
            this.InitializeComponent();
            // Both branches build the same opening constraints, so the requirement property
            // changes nothing until the task rows; the layout only differs after the change
            // request rows.
            string constraints = ((((!this.m_hasReqProp) ? (("m_require.left=form.left+6, m_require.top=form.top+6, " + "m_cr.left=form.left+24, m_cr.top=m_require.bottom+12, ") + "m_restrictCR.left=form.left+36, m_restrictCR.top=m_cr.bottom+1, ") : (("m_require.left=form.left+6, m_require.top=form.top+6, " + "m_cr.left=form.left+24, m_cr.top=m_require.bottom+12, ") + "m_restrictCR.left=form.left+36, m_restrictCR.top=m_cr.bottom+1, "))) + "m_crOpen.left=form.left+48, m_crOpen.top=m_restrictCR.bottom+1, ") + "m_crInProgress.left=m_crOpen.right+12, m_crInProgress.top=m_restrictCR.bottom+1, ";
            string text;
            if (!this.m_hasReqProp)
            {
                // Indent levels show the tree: the master box sits 6 from the form edge, item-type
                // boxes at 24, "restrict" labels at 36 and status boxes at 48. Groups are 12 apart
                // vertically and rows inside a group 1 apart, so here m_task sits 12 below
                // m_crInProgress.
                text = constraints + "m_task.left=form.left+24, m_task.top=m_crInProgress.bottom+12, " + "m_restrictTask.left=form.left+36, m_restrictTask.top=m_task.bottom+1, " + "m_taskReady.left=form.left+48, m_taskReady.top=m_restrictTask.bottom+1, ";
            }
            else
            {
                // With requirement support the requirement rows sit between the change request
                // rows and the task rows, so m_task is anchored to m_reqApproved.bottom instead of
                // m_crInProgress.bottom. Any name used here must be a control that
                // InitializeComponent actually added.
                text = constraints + "m_req.left=form.left+24, m_req.top=m_crInProgress.bottom+12, " + "m_restrictReq.left=form.left+36, m_restrictReq.top=m_req.bottom+1, " + "m_reqApproved.left=form.left+48, m_reqApproved.top=m_restrictReq.bottom+1, " + "m_task.left=form.left+24, m_task.top=m_reqApproved.bottom+12, " + "m_restrictTask.left=form.left+36, m_restrictTask.top=m_task.bottom+1, " + "m_taskReady.left=form.left+48, m_taskReady.top=m_restrictTask.bottom+1, ";
            }
            // The last clause gets no trailing comma when the enhanced links box is absent. The
            // enhanced branch appends a comma before its own final clause, so the string never
            // ends in a separator.
            if (!this.m_supportsEnhancedProcLinks)
            {
                text += "m_taskInProgress.left=m_taskReady.right+12, m_taskInProgress.top=m_restrictTask.bottom+1";
            }
            else
            {
                text += "m_taskInProgress.left=m_taskReady.right+12, m_taskInProgress.top=m_restrictTask.bottom+1, " + "m_enableEnhancedProcLinks.left=form.left+6, m_enableEnhancedProcLinks.top=m_taskInProgress.bottom+12";
            }
            // A single comma-separated list of "control.edge=anchor.edge+offset" clauses; a clause
            // can only anchor to a control placed by the clauses before it.
            base.setConstraints(text);
            string tabOrder;
            if (!this.m_hasReqProp)
            {
                // The tab order names only controls that exist for this combination of flags.
                // m_req, m_restrictReq and m_reqApproved are listed only when hasReqProp created
                // them.
                tabOrder = ("m_require, m_cr, m_restrictCR, m_crOpen, m_crInProgress, " + "m_task, m_restrictTask, m_taskReady, m_taskInProgress");
            }
            else
            {
                tabOrder = ("m_require, m_cr, m_restrictCR, m_crOpen, m_crInProgress, " + "m_req, m_restrictReq, m_reqApproved, " + "m_task, m_restrictTask, m_taskReady, m_taskInProgress");
            }
            if (this.m_supportsEnhancedProcLinks)
            {
                tabOrder += ", m_enableEnhancedProcLinks";
            }
            // Applied after all controls exist, so the explicit order, not the order of
            // Controls.AddRange, decides tabbing.
            TabOrder.setTabOrder(tabOrder, this);
        }

        /// <summary>
        /// Only the master box and the three item-type boxes subscribe to CheckedChanged; status
        /// boxes have no children, so a change to them never needs the cascade. The requirement
        /// controls are added in their own AddRange only under hasReqProp, and the enhanced links
        /// box only under supportsEnhancedProcLinks, matching the clauses the constructor builds
        /// for the same flags. The three "restrict" labels share one resource string, and their
        /// Name is set by hand because the constraint and tab order strings look controls up by
        /// name.
        /// </summary>
        public virtual void InitializeComponent()
        {
            this.SuspendLayout();
            this.m_require = new com.elrevia.tormelin.gui.PropertyCheckBox("m_require", com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.PROJECT_PROCESS_RULES_REQUIRE_PROCESS_ITEM_CHECKBOX_ACTION), false);
            this.m_require.CheckedChanged += new EventHandler(this.property_Checked);
            this.m_cr = new com.elrevia.tormelin.gui.PropertyCheckBox("m_cr", com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.PROJECT_PROCESS_RULES_PERMIT_CR_CHECKBOX_ACTION), false);
            this.m_cr.CheckedChanged += new EventHandler(this.property_Checked);
            this.m_crOpen = new com.elrevia.tormelin.gui.PropertyCheckBox("m_crOpen", com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.PROJECT_PROCESS_RULES_OPEN_CHECKBOX_ACTION), false);
            this.m_crInProgress = new com.elrevia.tormelin.gui.PropertyCheckBox("m_crInProgress", com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.PROJECT_PROCESS_RULES_CR_IN_PROGRESS_CHECKBOX_ACTION), false);
            this.m_restrictCR = new Label();
            this.m_restrictCR.Text = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.PROJECT_PROCESS_RULES_RESTRICT_STATUS_LABEL_ACTION).getText();
            this.m_restrictCR.Name = "m_restrictCR";
            if (this.m_hasReqProp)
            {
                this.m_req = new com.elrevia.tormelin.gui.PropertyCheckBox("m_req", com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.PROJECT_PROCESS_RULES_PERMIT_REQUIREMENT_CHECKBOX_ACTION), false);
                this.m_req.CheckedChanged += new EventHandler(this.property_Checked);
                this.m_reqApproved = new com.elrevia.tormelin.gui.PropertyCheckBox("m_reqApproved", com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.PROJECT_PROCESS_RULES_APPROVED_CHECKBOX_ACTION), false);
                this.m_restrictReq = new Label();
                this.m_restrictReq.Text = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.PROJECT_PROCESS_RULES_RESTRICT_STATUS_LABEL_ACTION).getText();
                this.m_restrictReq.Name = "m_restrictReq";
                this.Controls.AddRange(new Control[]
                {
                    this.m_req,
                    this.m_reqApproved,
                    this.m_restrictReq
                });
            }
            this.m_task = new com.elrevia.tormelin.gui.PropertyCheckBox("m_task", com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.PROJECT_PROCESS_RULES_PERMIT_TASK_CHECKBOX_ACTION), false);
            this.m_task.CheckedChanged += new EventHandler(this.property_Checked);
            this.m_taskReady = new com.elrevia.tormelin.gui.PropertyCheckBox("m_taskReady", com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.PROJECT_PROCESS_RULES_READY_TO_START_CHECKBOX_ACTION), false);
            this.m_taskInProgress = new com.elrevia.tormelin.gui.PropertyCheckBox("m_taskInProgress", com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.PROJECT_PROCESS_RULES_TASK_IN_PROGRESS_CHECKBOX_ACTION), false);
            this.m_restrictTask = new Label();
            this.m_restrictTask.Text = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.PROJECT_PROCESS_RULES_RESTRICT_STATUS_LABEL_ACTION).getText();
            this.m_restrictTask.Name = "m_restrictTask";
            if (this.m_supportsEnhancedProcLinks)
            {
                this.m_enableEnhancedProcLinks = new com.elrevia.tormelin.gui.PropertyCheckBox("m_enableEnhancedProcLinks", com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.PROJECT_PROCESS_RULES_ENABLE_ENHANCED_PROCESS_LINKS_CHECKBOX_ACTION), false);
                this.Controls.AddRange(new Control[]
                {
                    this.m_require,
                    this.m_cr,
                    this.m_crOpen,
                    this.m_crInProgress,
                    this.m_restrictCR,
                    this.m_task,
                    this.m_taskReady,
                    this.m_taskInProgress,
                    this.m_restrictTask,
                    this.m_enableEnhancedProcLinks
                });
            }
            else
            {
                this.Controls.AddRange(new Control[]
                {
                    this.m_require,
                    this.m_cr,
                    this.m_crOpen,
                    this.m_crInProgress,
                    this.m_restrictCR,
                    this.m_task,
                    this.m_taskReady,
                    this.m_taskInProgress,
                    this.m_restrictTask
                });
            }
            this.Name = "ProjectProcessRulesControl";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shared handler for the master box and the three item-type boxes, so any change
        /// re-derives the enabled state of the whole tree.
        /// </summary>
        public virtual void property_Checked(object obj, EventArgs args)
        {
            // The sender and arguments are ignored; the whole cascade is recomputed from the
            // current Checked states.
            this.enableBoxes();
        }

        /// <summary>
        /// Enabled state cascades down the tree. A status box is enabled only when its parent is
        /// enabled and checked, and its parent is enabled only when m_require is checked. Task and
        /// requirement parents also need m_canUseTask or m_canUseReq. Those two flags stay false
        /// until setSelectTask or setSelectRequirement runs, so task and requirement stay disabled
        /// until then.
        /// </summary>
        public virtual void enableBoxes()
        {
            // Nothing in the constructor calls this, so the cascade is first applied when a parent
            // box changes or when setSelectTask or setSelectRequirement runs; before that the
            // boxes keep the default enabled state.
            this.m_cr.Enabled = this.m_require.Checked;
            this.m_task.Enabled = (this.m_require.Checked && this.m_canUseTask);
            if (this.m_hasReqProp)
            {
                this.m_req.Enabled = (this.m_require.Checked && this.m_canUseReq);
            }
            // Example: with m_require checked and m_cr unchecked, m_cr is enabled but its three
            // status controls are disabled; with m_require unchecked, m_cr is disabled and the
            // else branch disables them whatever m_cr.Checked is.
            if (this.m_cr.Enabled)
            {
                this.m_crOpen.Enabled = this.m_cr.Checked;
                this.m_crInProgress.Enabled = this.m_cr.Checked;
                this.m_restrictCR.Enabled = this.m_cr.Checked;
            }
            else
            {
                this.m_crOpen.Enabled = false;
                this.m_crInProgress.Enabled = false;
                this.m_restrictCR.Enabled = false;
            }
            // When m_canUseTask is false the task status boxes keep whatever enabled state they
            // last had, because this block is skipped rather than setting them to false.
            if (this.m_canUseTask)
            {
                if (this.m_task.Enabled)
                {
                    this.m_taskReady.Enabled = this.m_task.Checked;
                    this.m_taskInProgress.Enabled = this.m_task.Checked;
                    this.m_restrictTask.Enabled = this.m_task.Checked;
                }
                else
                {
                    this.m_taskReady.Enabled = false;
                    this.m_taskInProgress.Enabled = false;
                    this.m_restrictTask.Enabled = false;
                }
            }
            // m_hasReqProp is checked here because m_req and m_reqApproved are null without it.
            if (this.m_canUseReq && this.m_hasReqProp)
            {
                // Example: with m_require, m_canUseReq and m_req all true, m_reqApproved is
                // enabled; clearing any one of them disables it.
                if (this.m_req.Enabled)
                {
                    this.m_reqApproved.Enabled = this.m_req.Checked;
                    this.m_restrictReq.Enabled = this.m_req.Checked;
                }
                else
                {
                    this.m_reqApproved.Enabled = false;
                    this.m_restrictReq.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Returned without an Enabled test, because enableBoxes never disables the master box.
        /// </summary>
        public virtual java.lang.Integer getRequired()
        {
            return this.m_require.getPropertyValue();
        }

        public virtual void setRequired(java.lang.Integer value)
        {
            // Unlike setSelectTask, this setter does not call enableBoxes itself.
            this.m_require.setPropertyValue(value);
        }

        /// <summary>
        /// Without enhanced links support the box was never created, so this reports 0 instead of
        /// touching a null field.
        /// </summary>
        public virtual java.lang.Integer getEnableEnhancedProcessLinks()
        {
            if (!this.m_supportsEnhancedProcLinks)
            {
                return new java.lang.Integer(0);
            }
            return this.m_enableEnhancedProcLinks.getPropertyValue();
        }

        /// <summary>
        /// Without enhanced links support the value is dropped, because the box was never created.
        /// </summary>
        public virtual void setEnableEnhancedProcessLinks(java.lang.Integer value)
        {
            if (this.m_supportsEnhancedProcLinks)
            {
                this.m_enableEnhancedProcLinks.setPropertyValue(value);
            }
        }

        /// <summary>
        /// Each getter below reports 0 for a disabled box, so a value hidden by an unchecked parent
        /// is saved as 0 whatever its checked state.
        /// </summary>
        public virtual java.lang.Integer getSelectCR()
        {
            // m_cr is enabled exactly when m_require is checked, so with the master box unchecked
            // this reports 0.
            if (!this.m_cr.Enabled)
            {
                return new java.lang.Integer(0);
            }
            return this.m_cr.getPropertyValue();
        }

        public virtual void setSelectCR(java.lang.Integer value)
        {
            // Stores only the value; the change request group has no usability flag, unlike task
            // and requirement.
            this.m_cr.setPropertyValue(value);
        }

        public virtual java.lang.Integer getCROpen()
        {
            // Example: m_crOpen checked but m_cr unchecked leaves m_crOpen disabled after
            // enableBoxes, so this returns 0.
            if (!this.m_crOpen.Enabled)
            {
                return new java.lang.Integer(0);
            }
            return this.m_crOpen.getPropertyValue();
        }

        public virtual void setCROpen(java.lang.Integer value)
        {
            this.m_crOpen.setPropertyValue(value);
        }

        public virtual java.lang.Integer getCRInProgress()
        {
            if (!this.m_crInProgress.Enabled)
            {
                return new java.lang.Integer(0);
            }
            return this.m_crInProgress.getPropertyValue();
        }

        public virtual void setCRInProgress(java.lang.Integer value)
        {
            this.m_crInProgress.setPropertyValue(value);
        }

        public virtual java.lang.Integer getSelectTask()
        {
            // m_task is enabled only when m_require is checked and m_canUseTask is true, so a
            // checked task box still reports 0 when tasks cannot be used.
            if (!this.m_task.Enabled)
            {
                return new java.lang.Integer(0);
            }
            return this.m_task.getPropertyValue();
        }

        /// <summary>
        /// The flag must be stored before enableBoxes runs, since enableBoxes reads it to decide
        /// whether m_task can be enabled.
        /// </summary>
        public virtual void setSelectTask(bool canUseTask, java.lang.Integer value)
        {
            this.m_canUseTask = canUseTask;
            // The value is stored between the flag and the cascade, so enableBoxes sees both the
            // new flag and the new box state in one pass.
            this.m_task.setPropertyValue(value);
            this.enableBoxes();
        }

        public virtual java.lang.Integer getTaskReady()
        {
            // Reports the box's value whenever it is enabled, which tracks m_task only while
            // m_canUseTask is true.
            if (!this.m_taskReady.Enabled)
            {
                return new java.lang.Integer(0);
            }
            return this.m_taskReady.getPropertyValue();
        }

        public virtual void setTaskReady(java.lang.Integer value)
        {
            this.m_taskReady.setPropertyValue(value);
        }

        public virtual java.lang.Integer getTaskInProgress()
        {
            if (!this.m_taskInProgress.Enabled)
            {
                return new java.lang.Integer(0);
            }
            return this.m_taskInProgress.getPropertyValue();
        }

        public virtual void setTaskInProgress(java.lang.Integer value)
        {
            this.m_taskInProgress.setPropertyValue(value);
        }

        /// <summary>
        /// This dereferences m_req, which exists only when the control was built with hasReqProp,
        /// and the same holds for the other requirement accessors.
        /// </summary>
        public virtual java.lang.Integer getSelectRequirement()
        {
            if (!this.m_req.Enabled)
            {
                return new java.lang.Integer(0);
            }
            return this.m_req.getPropertyValue();
        }

        public virtual void setSelectRequirement(bool canUseReq, java.lang.Integer value)
        {
            // Same order as setSelectTask: flag, then value, then the cascade that reads both.
            this.m_canUseReq = canUseReq;
            this.m_req.setPropertyValue(value);
            this.enableBoxes();
        }

        public virtual java.lang.Integer getRequirementApproved()
        {
            // m_reqApproved is enabled only when m_require, m_canUseReq and m_req.Checked all
            // hold.
            if (!this.m_reqApproved.Enabled)
            {
                return new java.lang.Integer(0);
            }
            return this.m_reqApproved.getPropertyValue();
        }

        public virtual void setRequirementApproved(java.lang.Integer value)
        {
            this.m_reqApproved.setPropertyValue(value);
        }

        /// <summary>
        /// Returns false and shows a warning when "require" is checked but no change request, task
        /// or requirement type is permitted. The test uses Checked, not Enabled, so a checked but
        /// disabled task box still counts as permitted.
        /// </summary>
        public virtual bool verifyRules()
        {
            if (this.m_require.Checked)
            {
                // Stays false when the requirement controls were never created, so only the change
                // request and task boxes can satisfy the rule.
                bool hasReq = false;
                if (this.m_hasReqProp)
                {
                    hasReq = this.m_req.Checked;
                }
                // Example: require checked, m_cr and m_task unchecked and no requirement controls
                // gives false, false and false, so the warning is shown and false is returned.
                if (!this.m_cr.Checked && !this.m_task.Checked && !hasReq)
                {
                    com.elrevia.tormelin.gui.model.UserInput.showWarning(this.m_handler, com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.SELECT_PERMITTED_PROCESS_ITEM_WARNING_MSG));
                    return false;
                }
            }
            // With the master box unchecked no item type needs to be permitted, so the rules
            // always pass.
            return true;
        }
    }
    #region Java Class ProjectPropertiesComponent

    /**
		 * This class is used to implement the UI component on the Project properties
		 * dialog.
		 */
    public class ProjectPropertiesComponent
        : FormLayoutPanel , com.elrevia.tormelin.gui.model.PropertiesOwner , com.elrevia.tormelin.gui.model.InputValidator
    {
        /// <summary>
        /// Panel for the project properties dialog. It loads initial values through a
        /// PropertiesManager and writes the values back through setPropertyValue and update.
        /// </summary>
        private const string EMPTY = "";
        /// <summary>
        /// These statics are never assigned, so they hold null. They stand for "property not
        /// defined on this server's project type".
        /// </summary>
        private static readonly object nullObject;
        private static readonly string nullString;
        private static readonly java.lang.Integer nullInteger;
        private System.Windows.Forms.TabPage nameTab;
        private System.Windows.Forms.TabPage optionsTab;
        private System.Windows.Forms.TabPage rulesTab;
        private System.Windows.Forms.TabPage editorsTab;
        private System.Windows.Forms.TabPage itemTypesTab;
        private System.Windows.Forms.TabControl tabs;
        /// <summary>
        /// Holds the initial values read in setInitialValues and applies the changed values in
        /// doUpdateOfValues; it reaches back to this component as its PropertiesOwner.
        /// </summary>
        private com.elrevia.tormelin.gui.model.PropertiesManager m_manager;
        private com.tormelin.Project m_project;
        private com.tormelin.Type m_projType;
        private com.elrevia.tormelin.gui.NamePropertiesControl m_namePanel;
        private com.elrevia.tormelin.gui.ProjectProcessRulesControl m_rulesPanel;
        private com.elrevia.tormelin.gui.ProjectOptionsControl m_optionsPanel;
        private com.elrevia.tormelin.gui.ProjectEditorsControl m_editorsPanel;
        private com.elrevia.tormelin.gui.ProjectDefaultTypesControl m_itemTypesPanel;
        /// <summary>
        /// When false, m_rulesPanel stays null and the rules tab is never added; isValidInput tests
        /// this flag before touching the panel.
        /// </summary>
        private bool m_isRulesSupported;
        /// <summary>
        /// Written only by isValidInput, from the result of doUpdateOfValues.
        /// </summary>
        private bool m_projectUpdated;
        private bool m_hasReq;
        /// <summary>
        /// Set to true in the constructor and not changed anywhere in this class, so the rules
        /// panel is always built with the enhanced links box.
        /// </summary>
        private bool m_supportsEnhancedProcLinks;

        public ErrorHandlerImpl m_handler;

        /// <summary>
        /// The project is refreshed before its type is read, so the initial values reflect the
        /// server's current state. The rules tab is built only when the type defines
        /// ProcessRequired, and requirement rules only when it defines ProcessSelectRequirement.
        /// </summary>
        public ProjectPropertiesComponent(com.tormelin.Project project)
        {
            this.m_isRulesSupported = true;
            this.m_projectUpdated = false;
            this.m_hasReq = false;
            this.m_supportsEnhancedProcLinks = true;
            this.m_handler = new com.elrevia.tormelin.gui.ErrorHandlerImpl(this);
            this.m_project = project;
            // Refreshed before the type is read and before setInitialValues, so both see the
            // server's current values.
            this.m_project.refresh();
            this.m_projType = ((com.tormelin.TypedResource )this.m_project).getType();
            // find returns null for a property the type lacks, which turns each lookup into a
            // presence flag.
            this.m_isRulesSupported = (((com.tormelin.TypedResource )this.m_project).getType().getProperties().find("ProcessRequired") != null);
            this.m_hasReq = (((com.tormelin.TypedResource )this.m_project).getType().getProperties().find("ProcessSelectRequirement") != null);
            this.m_manager = new com.elrevia.tormelin.gui.model.PropertiesManager();
            // Must be set before the manager is used, since the manager works on behalf of this
            // owner.
            this.m_manager.setPropertiesOwner(this);
            // setInitialValues must run before InitializeComponent, because InitializeComponent
            // reads the initial values from m_manager to fill the panels.
            this.setInitialValues();
            this.InitializeComponent();
            this.Name = "ProjectPropertiesComponent";
        }

        /// <summary>
        /// Tabs appear in the order they are added: name, options, item types, rules when
        /// supported, then editors. Each cast of getInitialValue relies on setInitialValues having
        /// stored an entry, possibly null, for that key; the editor keys are stored only under the
        /// same hasProductCode test used here, so the two tests must stay in step. The name panel
        /// sits in its own FormLayoutPanel inset 6 on every side, and creation user and time show
        /// an empty string when the type lacks those properties. Without the product code, all five
        /// editor display options are set to false with 0 and no paths are set. rulesTab is
        /// suspended and resumed even when it is not added.
        /// </summary>
        public virtual void InitializeComponent()
        {
            this.tabs = new System.Windows.Forms.TabControl();
            this.nameTab = new System.Windows.Forms.TabPage();
            this.optionsTab = new System.Windows.Forms.TabPage();
            this.itemTypesTab = new System.Windows.Forms.TabPage();
            this.rulesTab = new System.Windows.Forms.TabPage();
            this.editorsTab = new System.Windows.Forms.TabPage();
            this.tabs.SuspendLayout();
            this.nameTab.SuspendLayout();
            this.optionsTab.SuspendLayout();
            this.itemTypesTab.SuspendLayout();
            this.rulesTab.SuspendLayout();
            this.editorsTab.SuspendLayout();
            this.SuspendLayout();
            this.tabs.Controls.AddRange(new System.Windows.Forms.Control[]
            {
                this.nameTab,
                this.optionsTab
            });
            this.m_namePanel = new com.elrevia.tormelin.gui.NamePropertiesControl(null, null);
            this.m_namePanel.setSTName(this.m_projType.getProperties().find("Name"), (string)this.m_manager.getInitialValue("Name"));
            this.m_namePanel.setSTDescription(this.m_projType.getProperties().find("Description"), (string)this.m_manager.getInitialValue("Description"));
            this.m_namePanel.setCreated((this.m_projType.getProperties().find("CreatedUserID") == null) ? "" : com.elrevia.tormelin.gui.model.SDKDisplayNames.getDisplayValue(this.m_project, "CreatedUserID"), (this.m_projType.getProperties().find("CreatedTime") == null) ? "" : com.elrevia.tormelin.gui.model.SDKDisplayNames.getDisplayValue(this.m_project, "CreatedTime"));
            this.m_namePanel.Name = "m_namePanel";
            FormLayoutPanel flp = new FormLayoutPanel();
            flp.Controls.AddRange(new System.Windows.Forms.Control[]
            {
                this.m_namePanel
            });
            flp.setConstraints("m_namePanel.left=form.left+6, m_namePanel.top=form.top+6, m_namePanel.right=form.right-6, m_namePanel.bottom=form.bottom-6");
            flp.Dock = DockStyle.Fill;
            this.nameTab.Controls.AddRange(new System.Windows.Forms.Control[]
            {
                flp
            });
            this.nameTab.Location = new System.Drawing.Point(0, 0);
            this.nameTab.Name = "nameTab";
            this.nameTab.TabIndex = 0;
            this.nameTab.Text = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.NAME_TAB_NAME);
            this.m_optionsPanel = new com.elrevia.tormelin.gui.ProjectOptionsControl();
            this.m_optionsPanel.setKeyword((java.lang.Integer)this.m_manager.getInitialValue("UseKeywords"));
            this.m_optionsPanel.setExtensions(this.m_projType.getProperties().find("KWFileExt"), (string)this.m_manager.getInitialValue("KWFileExt"));
            this.m_optionsPanel.setRevision((java.lang.Integer)this.m_manager.getInitialValue("ForceCheckinReason"));
            this.m_optionsPanel.setLock((java.lang.Integer)this.m_manager.getInitialValue("RequireLockForCheckin"));
            this.m_optionsPanel.setMark((java.lang.Integer)this.m_manager.getInitialValue("MarkUnlockedFilesReadOnly"));
            this.m_optionsPanel.Dock = DockStyle.Fill;
            this.optionsTab.Controls.AddRange(new System.Windows.Forms.Control[]
            {
                this.m_optionsPanel
            });
            this.optionsTab.Location = new System.Drawing.Point(0, 0);
            this.optionsTab.Name = "optionsTab";
            this.optionsTab.TabIndex = 1;
            this.optionsTab.Text = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.OPTIONS_TAB_NAME);
            this.m_itemTypesPanel = new com.elrevia.tormelin.gui.ProjectDefaultTypesControl();
            this.m_itemTypesPanel.initializeTypes(this.m_project, (com.tormelin.Type[])this.m_project.getDefaultItemTypes().toArray(new com.tormelin.Type[0]), com.elrevia.tormelin.gui.model.SDKTypeUtils.getSupportedTypeComponents(this.m_project.getServer(), true));
            this.itemTypesTab.Name = "itemTypesTab";
            this.itemTypesTab.Text = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.DEFAULT_TYPES_TAB_NAME);
            this.itemTypesTab.Controls.Add(this.m_itemTypesPanel);
            this.tabs.Controls.Add(this.itemTypesTab);
            if (this.m_isRulesSupported)
            {
                this.m_rulesPanel = new com.elrevia.tormelin.gui.ProjectProcessRulesControl(this.m_hasReq, this.m_supportsEnhancedProcLinks);
                this.m_rulesPanel.Dock = DockStyle.Fill;
                this.rulesTab.Controls.AddRange(new System.Windows.Forms.Control[]
                {
                    this.m_rulesPanel
                });
                this.rulesTab.Location = new System.Drawing.Point(0, 0);
                this.rulesTab.Name = "rulesTab";
                this.rulesTab.TabIndex = 2;
                this.rulesTab.Text = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.PROCESS_RULES_TAB_NAME);
                this.tabs.Controls.AddRange(new System.Windows.Forms.Control[]
                {
                    this.rulesTab
                });
            }
            this.m_editorsPanel = new com.elrevia.tormelin.gui.ProjectEditorsControl();
            if (this.m_projType.getServer().hasProductCode(com.tormelin.Server.ProductCode.ELITE))
            {
                this.m_editorsPanel.setDisplayFile(this.m_projType.getProperties().find("DisplayAltFileEditor") != null, (java.lang.Integer)this.m_manager.getInitialValue("DisplayAltFileEditor"));
                this.m_editorsPanel.setAlternateFile((string)this.m_manager.getInitialValue("AltFileEditorPath"));
                this.m_editorsPanel.setDisplayCR(this.m_projType.getProperties().find("DisplayAltCREditor") != null, (java.lang.Integer)this.m_manager.getInitialValue("DisplayAltCREditor"));
                this.m_editorsPanel.setAlternateCR((string)this.m_manager.getInitialValue("AltCREditorPath"));
                this.m_editorsPanel.setDisplayRequirement(this.m_projType.getProperties().find("DisplayAltReqEditor") != null, (java.lang.Integer)this.m_manager.getInitialValue("DisplayAltReqEditor"));
                this.m_editorsPanel.setAlternateRequirement((string)this.m_manager.getInitialValue("AltReqEditorPath"));
                this.m_editorsPanel.setDisplayTask(this.m_projType.getProperties().find("DisplayAltTaskEditor") != null, (java.lang.Integer)this.m_manager.getInitialValue("DisplayAltTaskEditor"));
                this.m_editorsPanel.setAlternateTask((string)this.m_manager.getInitialValue("AltTaskEditorPath"));
                this.m_editorsPanel.setDisplayTopic(this.m_projType.getProperties().find("DisplayAltTopicEditor") != null, (java.lang.Integer)this.m_manager.getInitialValue("DisplayAltTopicEditor"));
                this.m_editorsPanel.setAlternateTopic((string)this.m_manager.getInitialValue("AltTopicEditorPath"));
            }
            else
            {
                java.lang.Integer zero = new java.lang.Integer(0);
                this.m_editorsPanel.setDisplayFile(false, zero);
                this.m_editorsPanel.setDisplayCR(false, zero);
                this.m_editorsPanel.setDisplayRequirement(false, zero);
                this.m_editorsPanel.setDisplayTask(false, zero);
                this.m_editorsPanel.setDisplayTopic(false, zero);
            }
            this.m_editorsPanel.Dock = DockStyle.Fill;
            this.editorsTab.Controls.AddRange(new System.Windows.Forms.Control[]
            {
                this.m_editorsPanel
            });
            this.editorsTab.Location = new System.Drawing.Point(0, 0);
            this.editorsTab.Name = "editorsTab";
            this.editorsTab.TabIndex = 3;
            this.editorsTab.Text = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.EDITORS_TAB_NAME);
            this.tabs.Controls.AddRange(new System.Windows.Forms.Control[]
            {
                this.editorsTab
            });
            this.Controls.AddRange(new System.Windows.Forms.Control[]
            {
                this.tabs
            });
            this.tabs.Dock = DockStyle.Fill;
            this.tabs.ResumeLayout(false);
            this.nameTab.ResumeLayout(false);
            this.optionsTab.ResumeLayout(false);
            this.itemTypesTab.ResumeLayout(false);
            this.rulesTab.ResumeLayout(false);
            this.editorsTab.ResumeLayout(false);
            this.ResumeLayout(true);
        }

        /// <summary>
        /// Every key receives an entry, using a null placeholder for properties missing from the
        /// project type. The later casts in InitializeComponent therefore see null rather than a
        /// missing key.
        /// </summary>
        public virtual void setInitialValues()
        {
            // Cleared first, so a repeated call starts from an empty set of initial values.
            this.m_manager.clearInitialValues();
            // The presence tests read m_projType while values are fetched through pc, which is
            // read again from the project's type.
            com.tormelin.PropertyCollection pc = ((com.tormelin.TypedResource )this.m_project).getType().getProperties();
            if (this.m_projType.getProperties().find("Name") != null) {
                this.m_manager.addInitialValue("Name", this.m_project.getValue(pc.find("Name"))); }
            else {
                this.m_manager.addInitialValue("Name", ProjectPropertiesComponent.nullString); }
            if (this.m_projType.getProperties().find("Description") != null) {
                this.m_manager.addInitialValue("Description", this.m_project.getValue(pc.find("Description"))); }
            else {
                this.m_manager.addInitialValue("Description", ProjectPropertiesComponent.nullString); }
            if (this.m_projType.getProperties().find("UseKeywords") != null) {
                this.m_manager.addInitialValue("UseKeywords", this.m_project.getValue(pc.find("UseKeywords"))); }
            else {
                this.m_manager.addInitialValue("UseKeywords", ProjectPropertiesComponent.nullInteger); }
            if (this.m_projType.getProperties().find("KWFileExt") != null) {
                this.m_manager.addInitialValue("KWFileExt", this.m_project.getValue(pc.find("KWFileExt"))); }
            else {
                this.m_manager.addInitialValue("KWFileExt", ProjectPropertiesComponent.nullString); }
            if (this.m_projType.getProperties().find("ForceCheckinReason") != null) {
                this.m_manager.addInitialValue("ForceCheckinReason", this.m_project.getValue(pc.find("ForceCheckinReason"))); }
            else {
                this.m_manager.addInitialValue("ForceCheckinReason", ProjectPropertiesComponent.nullInteger); }
            if (this.m_projType.getProperties().find("RequireLockForCheckin") != null) {
                this.m_manager.addInitialValue("RequireLockForCheckin", this.m_project.getValue(pc.find("RequireLockForCheckin"))); }
            else {
                this.m_manager.addInitialValue("RequireLockForCheckin", ProjectPropertiesComponent.nullInteger); }
            if (this.m_projType.getProperties().find("MarkUnlockedFilesReadOnly") != null) {
                this.m_manager.addInitialValue("MarkUnlockedFilesReadOnly", this.m_project.getValue(pc.find("MarkUnlockedFilesReadOnly"))); }
            else {
                this.m_manager.addInitialValue("MarkUnlockedFilesReadOnly", ProjectPropertiesComponent.nullInteger); }
            // Editor keys are recorded only under this product-code test, which
            // InitializeComponent repeats before reading them.
            if (this.m_projType.getServer().hasProductCode(com.tormelin.Server.ProductCode.ELITE))
            {
                foreach (string key in new string[] { "DisplayAltFileEditor", "AltFileEditorPath", "DisplayAltCREditor", "AltCREditorPath", "DisplayAltReqEditor", "AltReqEditorPath", "DisplayAltTaskEditor", "AltTaskEditorPath", "DisplayAltTopicEditor", "AltTopicEditorPath" })
                {
                    // Each editor key gets either the project's value or a null entry, so
                    // getInitialValue always finds the key.
                    if (this.m_projType.getProperties().find(key) != null) {
                        this.m_manager.addInitialValue(key, this.m_project.getValue(pc.find(key))); }
                    else {
                        this.m_manager.addInitialValue(key, ProjectPropertiesComponent.nullObject); }
                }
            }
        }

        /// <summary>
        /// Covers only the name and options properties. Rules and editor values are not included
        /// here.
        /// </summary>
        public virtual com.elrevia.tormelin.gui.util.Hashtable getSetValues()
        {
            // Keys match the names used in setInitialValues, so the caller can compare these
            // values with the initial ones key by key.
            com.elrevia.tormelin.gui.util.Hashtable values = new com.elrevia.tormelin.gui.util.Hashtable();
            values.put("Name", this.m_namePanel.getSTName());
            values.put("Description", this.m_namePanel.getSTDescription());
            values.put("UseKeywords", this.m_optionsPanel.getKeyword());
            values.put("KWFileExt", this.m_optionsPanel.getExtensions());
            values.put("ForceCheckinReason", this.m_optionsPanel.getRevision());
            values.put("RequireLockForCheckin", this.m_optionsPanel.getLock());
            values.put("MarkUnlockedFilesReadOnly", this.m_optionsPanel.getMark());
            return values;
        }

        /// <summary>
        /// A null value is skipped, so a property absent from the type, which was loaded as null,
        /// is never written back.
        /// </summary>
        public virtual void setPropertyValue(object key, object value)
        {
            // nullObject is null, so this is a null test: a property whose current value is null
            // is skipped too, not only one missing from the type.
            if (value != ProjectPropertiesComponent.nullObject)
            {
                // The key is cast to string and looked up in the type's properties again on each
                // call.
                this.m_project.setValue(((com.tormelin.TypedResource )this.m_project).getType().getProperties().find((string )key), value);
            }
        }

        /// <summary>
        /// The server update is sent only when the caller reports a change; the method always
        /// returns true.
        /// </summary>
        public virtual bool update(bool changed)
        {
            if (changed)
            {
                // Sends the pending setValue changes to the server in one call.
                this.m_project.update();
            }
            return true;
        }

        /// <summary>
        /// Default item types are written to the project before the manager applies the other
        /// values, even when doChange is false.
        /// </summary>
        public virtual bool doUpdateOfValues(bool doChange)
        {
            // Example: with doChange false the default types are still replaced on the project
            // before the manager runs.
            this.m_project.setDefaultItemTypes(new com.tormelin.TypeCollection(this.m_itemTypesPanel.getSelectedTypes()));
            return this.m_manager.doUpdateOfValues(doChange);
        }

        public virtual bool isModified()
        {
            // Always false, whatever has been edited.
            return false;
        }

        /// <summary>
        /// The name, rules and editors are checked first, each showing its tab when it fails; then
        /// the changed values are saved, and projectUpdated reports whether anything was.
        /// </summary>
        public virtual bool isValidInput()
        {
            // Checks run name, rules, editors; the first failure selects its tab and stops, so
            // later panels are not checked and nothing is saved.
            if (!this.m_namePanel.verifySTName())
            {
                this.tabs.SelectedTab = this.nameTab;
                return false;
            }
            if (this.m_isRulesSupported && !this.m_rulesPanel.verifyRules())
            {
                this.tabs.SelectedTab = this.rulesTab;
                return false;
            }
            if (!this.m_editorsPanel.verifyEditors())
            {
                this.tabs.SelectedTab = this.editorsTab;
                return false;
            }
            try
            {
                // Called with true, so values the manager treats as changed are applied and saved.
                this.m_projectUpdated = this.doUpdateOfValues(true);
            }
            catch (System.Exception e)
            {
                // Any exception from the update goes to the shared handler and the input is
                // reported invalid, leaving m_projectUpdated at its previous value.
                this.m_handler.handleError(null, null, e, null, null, 0, 0, 1);
                return false;
            }
            return true;
        }

        public virtual bool projectUpdated()
        {
            // False until an isValidInput call reaches doUpdateOfValues, and then that call's
            // result.
            return this.m_projectUpdated;
        }
    }
    #endregion
}
