/*
 * Two-tab panel for changing the behavior of view members. The modify page shows a note and a
 * branch-on-change check box, and the configuration page shows notes and a ViewConfigComponent.
 * setItems stores the selection and calls redisplayContents, which reads the behavior of the first
 * item, and of all items when several are selected. From that it picks the notes, fills the config
 * model, enables or disables controls and records the initial branch and configuration values. The
 * getters and the is...Changed methods compare the current control state against those recorded
 * values. A folder-tree check box is handed out as the button extension.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui
{
    /// <summary>
    /// A component allowing you to change items' behavior.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/IButtonExtension;")]
    public class BehaviorComponent : FormLayoutPanel, com.elrevia.tormelin.gui.model.IButtonExtension
    {
        private const string EMPTY = "";
        
        private com.elrevia.tormelin.gui.model.IViewMembers m_items;
        private bool m_initialBranch;
        private com.tormelin.ViewConfiguration m_initialConfig;
        
        private System.Windows.Forms.CheckBox m_folderTree;
        private System.Windows.Forms.CheckBox m_branchItem;
        private System.Windows.Forms.TextBox m_modifyTop;
        private System.Windows.Forms.TextBox m_configTop;
        private System.Windows.Forms.TextBox m_configMid;
        private System.Windows.Forms.TextBox m_notes;
        
        private System.Windows.Forms.TabControl m_tabbedPane;
        private com.elrevia.tormelin.gui.FormLayoutTabPage m_modifyPage;
        private com.elrevia.tormelin.gui.FormLayoutTabPage m_configPage;
        
        private com.elrevia.tormelin.gui.ViewConfigComponent m_viewConfig;

        private bool m_showFolderRecurse;
        
        public BehaviorComponent()
        {
            // Must run first, because it creates m_viewConfig and the other controls used on the
            // next lines.
            this.InitializeComponent();

            m_initialBranch = false;
            m_showFolderRecurse = false;

            com.elrevia.tormelin.gui.model.ViewConfigModel model = m_viewConfig.getModel();
            // Turns on revisions in the config model before any items are shown.
            model.setIncludeRevisions(true);

            // With no items this shows the empty state: branch box disabled and unchecked, the
            // shared-revision note, and the configuration component disabled.
            this.redisplayContents();
        }

        /// <summary>
        /// Sets the items to change behavior on.
        /// </summary>
        public virtual void setItems(com.elrevia.tormelin.gui.model.IViewMembers items)
        {
            m_items = items;
            this.redisplayContents();
        }
        
        /// <summary>
        /// Gets the items selected.
        /// </summary>
        public virtual com.elrevia.tormelin.gui.model.IViewMembers getItems()
        {
            return m_items;
        }
        
        /// <summary>
        /// Gets the view configuration the user selected.
        /// </summary>
        public virtual com.tormelin.ViewConfiguration getViewConfiguration()
        {
            return m_viewConfig.getModel().getViewConfiguration();
        }
        
        /// <summary>
        /// Checks if the configuration the user selected is different from what 
        /// it was when the dialog was displayed.
        /// </summary>
        public virtual bool isConfigurationChanged()
        {
            // Compares against the first item's configuration as recorded by the last
            // redisplayContents call that had items.
            return com.elrevia.tormelin.gui.model.BehaviorModel.isConfigurationChanged(m_initialConfig, this.getViewConfiguration());
        }
        
        /// <summary>
        /// Checks if the the user changed the branch behavior for at least one of the
        /// items.
        /// </summary>
        public virtual bool isBranchChanged()
        {
            // m_initialBranch is the box's state right after the last redisplayContents, so any
            // toggle by the user since then counts.
            return m_branchItem.Checked != m_initialBranch;
        }
        
        /// <summary>
        /// Gets whether the user wants items branched on change.
        /// </summary>
        public virtual bool getBranchOnChange()
        {
            // A box that is checked but disabled still reports false.
            return (m_branchItem.Checked && m_branchItem.Enabled);
        }
        
        /// <summary>
        /// Gets whether to branch on change is enabled.
        /// </summary>
        public virtual bool getBranchEnabled()
        {
            return m_branchItem.Enabled;
        }
        
        /// <summary>
        /// Gets whether to apply the changes on the entire folder tree.
        /// </summary>
        public virtual bool getApplyFolderTree()
        {
            // The check box counts only when exactly one folder is selected; otherwise the result
            // is false whatever its state.
            if (m_showFolderRecurse)
                return m_folderTree.Checked;
            return false;
        }
        
        private com.tormelin.ViewMemberBehavior getViewMemberBehavior(int index)
        {
            com.tormelin.ViewMember obj = m_items.getAt(index);
            // Members that are not Items have no behavior and yield null. Callers skip a null, or
            // show the no-branching note when the first item has none.
            return ((obj is com.tormelin.Item)) ? ((com.tormelin.ViewMember) ((com.tormelin.Item) obj)).getBehavior() : null;
        }

        private void redisplayContents()
        {
            com.tormelin.View view = null;
            com.tormelin.ViewConfiguration config = null;
            
            bool branchChecked = false;
            bool enabled = false;
            bool pinned = false;
            bool floating = false;
            
            // hasItems guards every m_items call below; multiple means more than one item.
            bool hasItems = ((m_items != null) && (m_items.size() > 0));
            bool multiple = hasItems && (m_items.size() > 1);
            
            if (hasItems)
            {
                // The first item alone decides the view, the initial configuration and which note
                // the modify page shows.
                com.tormelin.ViewMemberBehavior behavior = getViewMemberBehavior(0);
                view = m_items.getAt(0).getView();
                config = (behavior == null) ? null : behavior.getConfiguration();
                m_initialConfig = config;

                // A first item with no behavior, or with branching not supported, leaves the box
                // disabled and unchecked.
                if ((behavior == null) || (behavior.getBranchState().getID() == com.tormelin.TypedResource.BranchState.NOT_SUPPORTED.getID()))
                {
                    m_modifyTop.Text = Res.getString(ResIDs.ITEM_DOESNT_SUPPORT_BRANCHING_NOTE);
                }
                else if (multiple)
                {
                    m_modifyTop.Text = Res.getString(ResIDs.CHECK_BOX_TO_BRANCH_WHEN_MODIFIED_NOTE);
                    enabled = true;
                    // With several items the box is enabled as soon as the first item supports
                    // branching. It is checked if any item is not yet branched and set to branch
                    // on change. For example, three items where only the third qualifies give a
                    // checked box.
                    for (int i = 0; i < m_items.size(); i++)
                    {
                        com.tormelin.ViewMemberBehavior otherBehavior = getViewMemberBehavior(i);
                        if (otherBehavior != null && otherBehavior.getBranchState().getID() == com.tormelin.TypedResource.BranchState.NOT_BRANCHED.getID() && otherBehavior.isBranchOnChange())
                        {
                            branchChecked = true;
                            break;
                        }
                    }
                }
                else if (behavior.getBranchState().getID() == com.tormelin.TypedResource.BranchState.NOT_BRANCHED.getID())
                {
                    m_modifyTop.Text = Res.getString(ResIDs.CHECK_BOX_TO_BRANCH_WHEN_MODIFIED_NOTE);
                    enabled = true;
                    branchChecked = behavior.isBranchOnChange();
                }
                else if (behavior.getBranchState().getID() == com.tormelin.TypedResource.BranchState.ROOT.getID())
                {
                    // An item that is the main branch or is already branched keeps the box
                    // disabled; only the note differs.
                    m_modifyTop.Text = Res.getString(ResIDs.MAIN_BRANCH_OF_ITEM_NOTE);
                }
                else if (behavior.getBranchState().getID() == com.tormelin.TypedResource.BranchState.BRANCHED.getID())
                {
                    m_modifyTop.Text = Res.getString(ResIDs.ITEM_ALREADY_BRANCHED_NOTE);
                }
                
                if (multiple)
                {
                    // Pinned and floating each become true as soon as one item has them, and stay
                    // true because the guards keep later items from resetting them.
                    for (int i = 0; i < m_items.size(); i++)
                    {
                        com.tormelin.ViewMemberBehavior otherBehavior = getViewMemberBehavior(i);
                        if ((!(otherBehavior == null)) && (pinned == false))
                            pinned = otherBehavior.isPinned();
                        if ((!(otherBehavior == null)) && (floating == false))
                            floating = otherBehavior.getConfiguration().isTip();
                    }
                }
                else if (behavior != null)
                {
                    pinned = behavior.isPinned();
                    // For one item, floating is read from the same configuration that was recorded
                    // as the initial one.
                    floating = config.isTip();
                }
            }
            
            // Several items always get the multiple-selection note, whatever their pinned or
            // floating state.
            if (multiple)
            {
                m_configTop.Text = Res.getString(ResIDs.ITEM_MULTIPLE_ITEMS_SELECTED_NOTE);
                m_configMid.Text = "";
            }
            else if ((pinned == false) && (floating == false))
            {
                // Neither pinned nor floating, which is also the state when there are no items.
                m_configTop.Text = Res.getString(ResIDs.ITEM_FROZEN_AT_SHARED_REVISION_NOTE);
                m_configMid.Text = "";
            }
            else if (pinned)
            {
                m_configTop.Text = Res.getString(ResIDs.ITEM_FROZEN_AT_REVISION_NOTE);
                m_configMid.Text = Res.getString(ResIDs.SELECT_FLOATING_OPTION_NOTE);
            }
            else 
            {
                m_configTop.Text = Res.getString(ResIDs.ITEM_FLOATING_AT_TIP_NOTE);
                m_configMid.Text = Res.getString(ResIDs.SPECIFY_LABEL_TO_FREEZE_NOTE);
            }
            
            com.elrevia.tormelin.gui.model.ViewConfigModel cofigModel = m_viewConfig.getModel();
            if (hasItems)
            {
                // The config model is updated only when there are items, so with none it keeps
                // whatever it held before.
                cofigModel.setView(view);
                cofigModel.setViewConfiguration(config);
            }
            
            m_branchItem.Enabled = enabled;
            m_branchItem.Checked = branchChecked;
            // Records the starting state that isBranchChanged compares against.
            m_initialBranch = branchChecked;
            
            m_folderTree.Visible = false;
            m_showFolderRecurse = false;
            // The folder-tree option shows only for exactly one member whose type is a folder
            // type. The member is cast to TypedResource to read that type.
            if (m_items != null && m_items.size() == 1 && ((com.tormelin.TypedResource) m_items.getAt(0)).getType() is com.tormelin.Folder.Type)
            {
                m_showFolderRecurse = true;
                m_folderTree.Visible = true;
            }
            
            /* Layout */
            m_modifyPage.setConstraints("m_modifyTop.left=form.left+6,m_modifyTop.top=form.top+12,m_modifyTop.right=form.right-6,m_branchItem.top=m_modifyTop.bottom+12,m_branchItem.left=form.left+18");
            TabOrder.setTabOrder("m_modifyTop, m_branchItem", m_modifyPage);

            // The constraint strings name controls by the same strings set as their Name values,
            // and stack the notes and the config component down the page with 6 to 12 pixel gaps.
            m_configPage.setConstraints("m_configTop.left=form.left+6,m_configTop.top=form.top+12,m_configTop.right=form.right-6,m_configMid.left=form.left+6," + "m_configMid.top=m_configTop.bottom+6,m_configMid.right=form.right-6,m_viewConfig.left=form.left+6,m_viewConfig.right=form.right-6," + "m_viewConfig.top=m_configMid.bottom+12,m_notes.left=form.left+6,m_notes.top=m_viewConfig.bottom+12,m_notes.right=form.right-6");
            TabOrder.setTabOrder("m_configTop, m_configMid, m_viewConfig, m_notes", m_configPage);

            // The tab control fills this whole panel.
            setConstraints("m_tabbedPane.left=form.left,m_tabbedPane.right=form.right,m_tabbedPane.top=form.top,m_tabbedPane.bottom=form.bottom");
            TabOrder.setTabOrder("m_tabbedPane", this);
            
            // The configuration component is usable only when at least one item is pinned or
            // floating.
            if ((!pinned) && (!floating))
                m_viewConfig.set_Enabled(false);
            else
                m_viewConfig.set_Enabled(true);
        }

        public virtual object getButtonExtension()
        {
            // The folder-tree check box is the extension control. It is added to this panel's
            // controls but given no layout constraint here.
            return m_folderTree;
        }

        public virtual int getExtensionLocation()
        {
            return 0;
        }

        /// <summary>
        /// Creates every child control, gives each a Name, fills fixed texts from resources and
        /// nests the notes, branch box and config component in their tab pages. redisplayContents
        /// sets the texts that change.
        /// </summary>
        private void InitializeComponent()
        {
            m_folderTree = new System.Windows.Forms.CheckBox();
            m_branchItem = new System.Windows.Forms.CheckBox();
            m_modifyTop = com.elrevia.tormelin.gui.ButtonFactory.createTextBoxNote(this);
            m_configTop = com.elrevia.tormelin.gui.ButtonFactory.createTextBoxNote(this);
            m_configMid = com.elrevia.tormelin.gui.ButtonFactory.createTextBoxNote(this);
            m_notes = com.elrevia.tormelin.gui.ButtonFactory.createTextBoxNote(this);
            m_tabbedPane = new System.Windows.Forms.TabControl();
            m_modifyPage = new com.elrevia.tormelin.gui.FormLayoutTabPage();
            m_configPage = new com.elrevia.tormelin.gui.FormLayoutTabPage();
            m_viewConfig = new com.elrevia.tormelin.gui.ViewConfigComponent();

            this.SuspendLayout();

            m_folderTree.Name = "m_folderTree";
            m_folderTree.Text = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.BEHAVIOR_DIALOG_ENTIRE_FOLDER_TREE_CHECKBOX_ACTION).getText();
            
            m_branchItem.Name = "m_branchItem";
            m_branchItem.Text = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.BEHAVIOR_DIALOG_BRANCH_ON_CHANGE_CHECKBOX_ACTION).getText();
            
            m_modifyTop.Name = "m_modifyTop";
            m_modifyTop.Multiline = true;
            m_modifyTop.BackColor = this.BackColor;
            m_modifyTop.BorderStyle = System.Windows.Forms.BorderStyle.None;
            m_modifyTop.ReadOnly = true;
            m_modifyTop.Size = new System.Drawing.Size(300, 40);

            m_configTop.Name = "m_configTop";
            m_configTop.Multiline = true;
            m_configTop.BackColor = this.BackColor;
            m_configTop.BorderStyle = System.Windows.Forms.BorderStyle.None;
            m_configTop.ReadOnly = true;
            m_configTop.Size = new System.Drawing.Size(300, 40);
            
            m_configMid.Name = "m_configMid";
            m_configMid.Multiline = true;
            m_configMid.BackColor = this.BackColor;
            m_configMid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            m_configMid.ReadOnly = true;
            m_configMid.Size = new System.Drawing.Size(300, 40);
            
            m_notes.Name = "m_notes";
            m_notes.Multiline = true;
            m_notes.BackColor = this.BackColor;
            m_notes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            m_notes.ReadOnly = true;
            m_notes.Size = new System.Drawing.Size(300, 40);
            m_notes.Text = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.SHARE_LINK_ACTIVE_NOTE);
            
            m_tabbedPane.Name = "m_tabbedPane";
            
            m_modifyPage.Name = "m_modifyPage";
            m_modifyPage.Text = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.MODIFY_TAB_NAME);
            
            m_configPage.Name = "m_configPage";
            m_configPage.Text = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.CONFIGURATION_TAB_NAME);
            
            m_viewConfig.Name = "m_viewConfig";
            m_viewConfig.Text = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.CONFIGURATION_TITLE_BORDER);
            m_viewConfig.setCurrentText(com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.VIEW_CONFIG_FLOATING_RADIO_ACTION).getText());

            m_modifyPage.Controls.Add(m_modifyTop);
            m_modifyPage.Controls.Add(m_branchItem);
            
            m_configPage.Controls.Add(m_configTop);
            m_configPage.Controls.Add(m_configMid);
            m_configPage.Controls.Add(m_notes);
            m_configPage.Controls.Add(m_viewConfig);
            m_configPage.Size = new System.Drawing.Size(300, 400);
            
            m_tabbedPane.Controls.Add(m_modifyPage);
            m_tabbedPane.Controls.Add(m_configPage);

            this.Controls.Add(m_tabbedPane);
            this.Controls.Add(m_folderTree);

            this.ResumeLayout(false);
        }
    }
}
