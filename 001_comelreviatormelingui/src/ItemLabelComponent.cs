/*
 * Lets the user pick a label from a table and attach it to, or detach it from, a set of items, a
 * single item or a folder. The caller supplies the view and targets through the setters, then
 * calls an attach or detach method, which reads the current label selection and options. Two flags
 * choose the panel shown below the table: labels-only hides both panels, and otherwise folder mode
 * shows the scope panel while item mode shows the view configuration panel. Changing either flag
 * reruns redisplayContents, which rebuilds the layout, tab order and size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace com.elrevia.tormelin.gui
{
    public class ItemLabelComponent : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Passed to the label table and the configuration model by setView, and null until setView
        /// is called.
        /// </summary>
        private com.tormelin.View m_view = null;
        /// <summary>
        /// Folder mode shows the scope panel and makes getScope return the chosen scope instead of
        /// -1.
        /// </summary>
        private bool m_isFolder = false;
        /// <summary>
        /// Labels-only mode hides both panels and makes getViewConfiguration return null, and it
        /// takes precedence over m_isFolder in redisplayContents.
        /// </summary>
        private bool m_labelsOnly = false;

        private CheckBox m_showViewLabels;
        private CheckBox m_showRevLabels;
        private ViewConfigComponent m_config;
        private FolderScopeComponent m_scope;
        private LabelTable m_labelTable;
        private ErrorHandlerImpl m_handler;

        /// <summary>
        /// Targets for the attach and detach methods, which only read them when they run, so
        /// setting them does not refresh the display.
        /// </summary>
        private com.elrevia.tormelin.gui.model.IViewMembers m_items = null;
        private com.tormelin.ViewMember m_item = null;
        private com.tormelin.Folder m_folder = null;

        public ItemLabelComponent()
        {
            // Must run first, because it creates the child controls that the following lines
            // configure.
            InitializeComponent();
            m_handler = new ErrorHandlerImpl(this);
            // Defaults are scope 0 and the tip configuration with revisions included, so a caller
            // that changes nothing uses these.
            m_scope.setInitialScope(0);
            m_scope.Text = Res.getString(ResIDs.ATTACH_LABEL_TITLE_BORDER);
            m_config.getModel().setIncludeRevisions(true);
            m_config.getModel().setViewConfiguration(com.tormelin.ViewConfiguration.createTip());
            m_config.Text = Res.getString(ResIDs.ATTACH_TO_ITEMS_TITLE_BORDER);
            // The table flags are set directly as well as through the check boxes, so the table
            // starts out showing both kinds of label, matching the checked boxes.
            m_showRevLabels.Checked = true;
            m_labelTable.setShowRevisionLabels(true);
            m_showViewLabels.Checked = true;
            m_labelTable.setShowViewLabels(true);
            m_labelTable.setShowTypeColumn(true);
            // Both mode flags are still false here, so the configuration panel layout is applied.
            redisplayContents();
        }

        public virtual void setView(com.tormelin.View view)
        {
            m_view = view;
            // Labels are reloaded only for a non-null view, so passing null leaves the old labels
            // in the table, while the configuration model gets the view either way.
            if (m_view != null)
                m_labelTable.setLabels(com.elrevia.tormelin.gui.model.SDKDisplayNames.getSortedViewLabels(m_view, 
                    2));
            m_config.getModel().setView(m_view);
        }

        public virtual com.tormelin.View getView()
        {
            return m_view;
        }

        /// <summary>
        /// Unlike setFolder and setItems, the two mode setters lay out the control again straight
        /// away.
        /// </summary>
        public virtual void setShowFolderScope(bool value)
        {
            m_isFolder = value;
            redisplayContents();
        }

        public virtual bool getShowFolderScope()
        {
            return m_isFolder;
        }

        public virtual void setFolder(com.tormelin.Folder folder)
        {
            m_folder = folder;
        }

        public virtual com.tormelin.Folder getFolder()
        {
            return m_folder;
        }

        public virtual void setShowLabelsOnly(bool value)
        {
            m_labelsOnly = value;
            redisplayContents();
        }

        public virtual bool getShowLabelsOnly()
        {
            return m_labelsOnly;
        }

        public virtual void setItems(com.elrevia.tormelin.gui.model.IViewMembers items)
        {
            m_items = items;
        }

        public virtual com.elrevia.tormelin.gui.model.IViewMembers getItems()
        {
            return m_items;
        }

        public virtual void setItem(com.tormelin.ViewMember item)
        {
            m_item = item;
        }

        public virtual com.tormelin.ViewMember getItem()
        {
            return m_item;
        }

        /// <summary>
        /// Outside folder mode this returns -1, and attachFolder and detachFolder pass that on.
        /// </summary>
        public virtual int getScope()
        {
            if (m_isFolder)
                return m_scope.getScope();
            else
                return -1;
        }

        /// <summary>
        /// In labels-only mode this returns null, so attachItems passes a null configuration;
        /// otherwise it returns the panel model's value, which is the tip by default.
        /// </summary>
        public virtual com.tormelin.ViewConfiguration getViewConfiguration()
        {
            if (m_labelsOnly)
                return null;
            else
                return m_config.getModel().getViewConfiguration();
        }

        public virtual com.tormelin.Label getSelectedLabel()
        {
            return m_labelTable.getSelectedLabel();
        }

        /// <summary>
        /// Every attach and detach method uses the same guard: with no label selected it warns
        /// through m_handler and returns false without touching the model, and otherwise it calls
        /// ItemLabelModel and returns true.
        /// </summary>
        public virtual bool attachItems()
        {
            if (getSelectedLabel() == null)
            {
                com.elrevia.tormelin.gui.model.UserInput.showWarning(m_handler, Res.getString(ResIDs.NO_LABEL_SELECTED_ERROR_MSG));
                return false;
            }
            // Only this multi-item attach passes a view configuration; detachItems and the
            // single-item calls pass just the label and target.
            com.elrevia.tormelin.gui.model.ItemLabelModel.attachItems(getSelectedLabel(), getItems(), getViewConfiguration());
            return true;
        }

        public virtual bool attachItem()
        {
            if (getSelectedLabel() == null)
            {
                com.elrevia.tormelin.gui.model.UserInput.showWarning(m_handler, Res.getString(ResIDs.NO_LABEL_SELECTED_ERROR_MSG));
                return false;
            }
            com.elrevia.tormelin.gui.model.ItemLabelModel.attachItem(getSelectedLabel(), getItem());
            return true;
        }

        public virtual bool detachItems()
        {
            if (getSelectedLabel() == null)
            {
                com.elrevia.tormelin.gui.model.UserInput.showWarning(m_handler, Res.getString(ResIDs.NO_LABEL_SELECTED_ERROR_MSG));
                return false;
            }
            com.elrevia.tormelin.gui.model.ItemLabelModel.detachItems(getSelectedLabel(), getItems());
            return true;
        }

        public virtual bool detachItem()
        {
            if (getSelectedLabel() == null)
            {
                com.elrevia.tormelin.gui.model.UserInput.showWarning(m_handler, Res.getString(ResIDs.NO_LABEL_SELECTED_ERROR_MSG));
                return false;
            }
            com.elrevia.tormelin.gui.model.ItemLabelModel.detachItem(getSelectedLabel(), getItem());
            return true;
        }

        public virtual bool attachFolder()
        {
            if (getSelectedLabel() == null)
            {
                com.elrevia.tormelin.gui.model.UserInput.showWarning(m_handler, Res.getString(ResIDs.NO_LABEL_SELECTED_ERROR_MSG));
                return false;
            }
            com.elrevia.tormelin.gui.model.ItemLabelModel.attachFolder(getSelectedLabel(), getFolder(), getScope());
            return true;
        }

        public virtual bool detachFolder()
        {
            if (getSelectedLabel() == null)
            {
                com.elrevia.tormelin.gui.model.UserInput.showWarning(m_handler, Res.getString(ResIDs.NO_LABEL_SELECTED_ERROR_MSG));
                return false;
            }
            com.elrevia.tormelin.gui.model.ItemLabelModel.detachFolder(getSelectedLabel(), getFolder(), getScope());
            return true;
        }

        /// <summary>
        /// Builds a FormLayoutEngine from comma-separated "control.edge=reference.edge" rules and
        /// enables it for the control; "m_scope.top-6" places an edge 6 above the scope panel's
        /// top.
        /// </summary>
        private void layoutControl(Control control, String constraints)
        {
            FormLayoutEngine engine = new FormLayoutEngine();
            engine.setConstraints(constraints);
            engine.SetEnabled(control, true);
        }

        /// <summary>
        /// Both panels are hidden first so only the one for the current mode becomes visible; the
        /// table fills the top, the two check boxes share a row beneath it, and any panel is
        /// anchored to the bottom.
        /// </summary>
        private void redisplayContents()
        {
            m_scope.Visible = false;
            m_config.Visible = false;
            if (!m_labelsOnly)
            {
                if (m_isFolder)
                {
                    m_scope.Visible = true;
                    layoutControl((Control)this, "m_scope.left=form.left," //$NON-NLS-1$
                    + "m_scope.right=form.right," //$NON-NLS-1$
                    + "m_scope.bottom=form.bottom," //$NON-NLS-1$
                    + "m_showViewLabels.left=form.left," //$NON-NLS-1$
                    + "m_showViewLabels.bottom=m_scope.top-6," //$NON-NLS-1$
                    + "m_showRevLabels.left=m_showViewLabels.right," //$NON-NLS-1$
                    + "m_showRevLabels.bottom=m_showViewLabels.bottom," //$NON-NLS-1$
                    + "m_labelTable.left=form.left," //$NON-NLS-1$
                    + "m_labelTable.top=form.top," //$NON-NLS-1$
                    + "m_labelTable.right=form.right," //$NON-NLS-1$
                    + "m_labelTable.bottom=m_showViewLabels.top-6"); //$NON-NLS-1$
                    TabOrder.setTabOrder("m_labelTable, " //$NON-NLS-1$
                     + "m_showRevLabels, " //$NON-NLS-1$
                     + "m_showViewLabels, " //$NON-NLS-1$
                     + "m_scope", this); //$NON-NLS-1$
                    // Each mode has a fixed size: 300 by 230 here, 325 by 340 with the
                    // configuration panel, 300 by 160 for labels only.
                    this.Size = new System.Drawing.Size(300, 230);
                }
                else
                {
                    m_config.Visible = true;
                    // Item mode uses the same arrangement with the configuration panel where the
                    // scope panel would be.
                    layoutControl((Control)this, "m_config.left=form.left," //$NON-NLS-1$
                    + "m_config.right=form.right," //$NON-NLS-1$
                    + "m_config.bottom=form.bottom," //$NON-NLS-1$
                    + "m_showViewLabels.left=form.left," //$NON-NLS-1$
                    + "m_showViewLabels.bottom=m_config.top-6," //$NON-NLS-1$
                    + "m_showRevLabels.left=m_showViewLabels.right," //$NON-NLS-1$
                    + "m_showRevLabels.bottom=m_showViewLabels.bottom," //$NON-NLS-1$
                    + "m_labelTable.left=form.left," //$NON-NLS-1$
                    + "m_labelTable.top=form.top," //$NON-NLS-1$
                    + "m_labelTable.right=form.right," //$NON-NLS-1$
                    + "m_labelTable.bottom=m_showViewLabels.top-6"); //$NON-NLS-1$
                    TabOrder.setTabOrder("m_labelTable, " //$NON-NLS-1$
                     + "m_showRevLabels, " //$NON-NLS-1$
                     + "m_showViewLabels, " //$NON-NLS-1$
                     + "m_config", this); //$NON-NLS-1$
                    this.Size = new System.Drawing.Size(325, 340);
                }
            }
            else
            {
                // With no panel, the check box row is anchored to the bottom of the form.
                layoutControl((Control)this, "m_showViewLabels.left=form.left," //$NON-NLS-1$
                + "m_showViewLabels.bottom=form.bottom," //$NON-NLS-1$
                + "m_showRevLabels.left=m_showViewLabels.right," //$NON-NLS-1$
                + "m_showRevLabels.bottom=m_showViewLabels.bottom," //$NON-NLS-1$
                + "m_labelTable.left=form.left," //$NON-NLS-1$
                + "m_labelTable.top=form.top," //$NON-NLS-1$
                + "m_labelTable.right=form.right," //$NON-NLS-1$
                + "m_labelTable.bottom=m_showViewLabels.top-6"); //$NON-NLS-1$
                TabOrder.setTabOrder("m_labelTable, " //$NON-NLS-1$
                 + "m_showRevLabels, " //$NON-NLS-1$
                 + "m_showViewLabels", this); //$NON-NLS-1$
                this.Size = new System.Drawing.Size(300, 160);
            }
        }

        private void InitializeComponent()
        {
            this.m_showViewLabels = new System.Windows.Forms.CheckBox();
            this.m_showRevLabels = new System.Windows.Forms.CheckBox();
            this.m_labelTable = new LabelTable();
            this.m_config = new ViewConfigComponent();
            this.m_scope = new FolderScopeComponent();
            this.SuspendLayout();
            // 
            // m_showViewLabels
            // 
            this.m_showViewLabels.Name = "m_showViewLabels"; //$NON-NLS-1$
            this.m_showViewLabels.Text = Res.getActionInfo(ResIDs.ATTACH_LABEL_DIALOG_VIEW_LABELS_CHECKBOX_ACTION).getText();
            this.m_showViewLabels.CheckedChanged += new System.EventHandler(this.showViewLabels);
            // 
            // m_showRevLabels
            // 
            this.m_showRevLabels.Name = "m_showRevLabels"; //$NON-NLS-1$
            this.m_showRevLabels.Text = Res.getActionInfo(ResIDs.ATTACH_LABEL_DIALOG_REVISION_LABELS_CHECKBOX_ACTION).getText();
            this.m_showRevLabels.CheckedChanged += new System.EventHandler(this.showRevisionLabels);
            // 
            // m_labelTable
            // 
            this.m_labelTable.Name = "m_labelTable"; //$NON-NLS-1$
            // 
            // m_config
            // 
            this.m_config.Name = "m_config"; //$NON-NLS-1$
            // 
            // m_scope
            // 
            this.m_scope.Name = "m_scope"; //$NON-NLS-1$
            // 
            // ItemLabelComponent
            // 
            this.Name = "ItemLabelComponent"; //$NON-NLS-1$
            this.Size = new System.Drawing.Size(304, 312);
            this.Controls.Add(this.m_showViewLabels);
            this.Controls.Add(this.m_showRevLabels);
            this.Controls.Add(this.m_labelTable);
            this.Controls.Add(this.m_config);
            this.Controls.Add(this.m_scope);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The handlers copy each box's state straight into the table, so its view and revision
        /// label filters follow the boxes.
        /// </summary>
        private void showViewLabels(System.Object sender, System.EventArgs e)
        {
            m_labelTable.setShowViewLabels(m_showViewLabels.Checked);
        }

        private void showRevisionLabels(System.Object sender, System.EventArgs e)
        {
            m_labelTable.setShowRevisionLabels(m_showRevLabels.Checked);
        }
    }
}
