/*
 * A wizard page that lets the user pick a view from a server's project and view tree, showing the
 * selected view's name and description beside it. Its layout is set through constraint strings
 * that refer to child controls by their Name. There are two variants: a note area at the top, or a
 * caller-supplied control at the top right together with a server label. updateServer fills and
 * expands the tree, while resetFields and isSelectionEnabled read the tree's current selection.
 * The page owner wires tree events through the add listener methods.
 */
namespace com.elrevia.tormelin.gui {
    public class ProjectViewSelectionControl : global::com.elrevia.tormelin.gui.WizardControl {
        private const string INITIALIZE_COMMAND = "initialize";
        private const string EMPTY_STRING = "";
        private com.elrevia.tormelin.gui.ProjectViewFolderTree m_tree;
        private com.elrevia.tormelin.gui.TormeLinRichTextBox m_name;
        private com.elrevia.tormelin.gui.TormeLinRichTextBox m_description;
        private global::System.Windows.Forms.TextBox m_area;
        private global::System.Windows.Forms.Label m_serverLabel;
        private global::System.Windows.Forms.Label m_label;
        private global::System.Windows.Forms.Label nameLabel;
        private global::System.Windows.Forms.Label descLabel;
        private global::System.Windows.Forms.Control m_northeast;
        private com.elrevia.tormelin.gui.model.WizardInitListener m_initListener;
        public ProjectViewSelectionControl() : this((global::System.Windows.Forms.Control)null) {
        }

        public ProjectViewSelectionControl(global::System.Windows.Forms.Control northeast) {
            this.m_northeast = null;
            this.m_initListener = null;
            // The northeast control must be stored before InitializeComponent runs, because
            // InitializeComponent uses it to decide which controls to add.
            this.m_northeast = northeast;
            this.InitializeComponent();
            this.engine.SetEnabled(this, true);
            // Without a northeast control, the note area m_area sits at the top. With one, the
            // server label takes that place, and the supplied control is placed above the name
            // label, with its Name inserted into the constraint and tab order strings.
            if (northeast == null) {
                global::System.String s = "m_area.left=form.left+6, m_area.top=form.top+6, " + "m_area.right=form.right-6, m_label.left=form.left+6, " + "m_label.top=m_area.bottom+6, m_tree.left=form.left+6, " + "m_tree.top=m_label.bottom+1, m_tree.bottom=form.bottom-6, " + "m_name.right=form.right-6, m_description.right=form.right-6, " + "nameLabel.left=m_name.left, nameLabel.top=m_tree.top, " + "descLabel.left=m_description.left, descLabel.top=" + "m_name.bottom+6, m_name.top=nameLabel.bottom+1, " + "m_description.top=descLabel.bottom+1, " + "m_tree.right=m_name.left-6";
                this.engine.setConstraints(s);
                TabOrder.setTabOrder("m_area, m_label, m_tree, nameLabel, m_name, " + "descLabel, m_description", this);
            }
            else {
                global::System.String name = northeast.Name;
                global::System.String strConstraints = "m_serverLabel.left=form.left+6, m_serverLabel.top=form.top+6, " + "m_label.left=form.left+6, m_label.top=m_serverLabel.bottom, " + "m_tree.left=form.left+6, " + "m_tree.top=m_label.bottom+1, m_tree.bottom=form.bottom-6, " + name + ".top=form.top+6, " + "m_name.right=form.right-6, m_description.right=form.right-6, " + name + ".left=m_name.left, " + "nameLabel.left=m_name.left, nameLabel.top=" + name + ".bottom+6, " + "descLabel.left=m_description.left, descLabel.top=m_name.bottom+6, " + "m_name.top=nameLabel.bottom+1, m_description.top=descLabel.bottom+1, " + "m_tree.right=m_name.left-6";
                this.engine.setConstraints(strConstraints);
                TabOrder.setTabOrder("m_label, m_tree, " + name + ", nameLabel, " + "m_name, descLabel, m_description", this);
            }
        }

        /// <summary>
        /// Each control's Name must match the identifiers used in the constraint strings. The tree
        /// is created in mode 1, so it lists projects and their views but no folders. The server
        /// label is added only when there is a northeast control, and the note area only when there
        /// is none.
        /// </summary>
        public virtual void InitializeComponent() {
            this.SuspendLayout();
            this.m_tree = new com.elrevia.tormelin.gui.ProjectViewFolderTree(1);
            this.m_tree.Name = "m_tree";
            this.m_tree.Size = new global::System.Drawing.Size(200, 200);
            this.m_name = new com.elrevia.tormelin.gui.TormeLinRichTextBox();
            this.m_name.set_ReadOnly(true, (global::System.Windows.Forms.Control)this);
            this.m_name.Name = "m_name";
            this.m_name.Size = new global::System.Drawing.Size(175, 24);
            this.m_description = new com.elrevia.tormelin.gui.TormeLinRichTextBox();
            this.m_description.set_ReadOnly(true, (global::System.Windows.Forms.Control)this);
            this.m_description.set_Multiline(true);
            this.m_description.ScrollBars = global::System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.m_description.AcceptsTab = false;
            this.m_description.WordWrap = true;
            this.m_description.Name = "m_description";
            this.m_description.Size = new global::System.Drawing.Size(175, 100);
            this.nameLabel = new global::System.Windows.Forms.Label();
            this.nameLabel.Text = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.VIEW_NAME_SELECTION_LABEL_ACTION).getText();
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.BackColor = this.background;
            this.nameLabel.Size = new global::System.Drawing.Size(80, 16);
            this.descLabel = new global::System.Windows.Forms.Label();
            this.descLabel.Text = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.VIEW_DESCRIPTION_SELECTION_LABEL_ACTION).getText();
            this.descLabel.Name = "descLabel";
            this.descLabel.BackColor = this.background;
            this.descLabel.Size = new global::System.Drawing.Size(80, 16);
            this.m_serverLabel = new global::System.Windows.Forms.Label();
            this.m_serverLabel.Text = "";
            this.m_serverLabel.Name = "m_serverLabel";
            this.m_serverLabel.BackColor = this.background;
            this.m_serverLabel.Size = new global::System.Drawing.Size(80, 16);
            if (this.m_northeast != null) {
                this.Controls.Add(this.m_northeast);
                this.Controls.Add((global::System.Windows.Forms.Control)this.m_serverLabel);
                this.image = null;
            }
            this.m_area = (global::System.Windows.Forms.TextBox)global::com.elrevia.tormelin.gui.ButtonFactory.createTextBoxNote(this);
            this.m_area.Name = "m_area";
            this.m_area.BackColor = this.background;
            this.m_area.Size = new global::System.Drawing.Size(200, 48);
            this.m_area.Text = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.SELECT_VIEW_TO_FINISH_NOTE);
            this.m_label = new global::System.Windows.Forms.Label();
            this.m_label.Text = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.VIEW_TREE_LABEL_ACTION).getText();
            this.m_label.Name = "m_label";
            this.m_label.BackColor = this.background;
            this.m_label.Size = new global::System.Drawing.Size(80, 16);
            if (this.m_northeast == null) {
                this.Controls.Add((global::System.Windows.Forms.Control)this.m_area);
            }
            this.Controls.Add((global::System.Windows.Forms.Control)this.m_label);
            this.Controls.Add((global::System.Windows.Forms.Control)this.m_tree);
            this.Controls.Add((global::System.Windows.Forms.Control)this.m_name);
            this.Controls.Add((global::System.Windows.Forms.Control)this.nameLabel);
            this.Controls.Add((global::System.Windows.Forms.Control)this.m_description);
            this.Controls.Add((global::System.Windows.Forms.Control)this.descLabel);
            this.Name = "ViewSelectionControl";
            this.ResumeLayout(false);
        }

        public virtual void addTreeSelectionMouseDoubleClickListener(global::System.Windows.Forms.TreeNodeMouseClickEventHandler handler) {
            this.m_tree.NodeMouseDoubleClick += handler;
        }

        public virtual com.tormelin.View getSelectedView() {
            return this.m_tree.getSelectedView();
        }

        /// <summary>
        /// Shows the selected view's name. The description is replaced by an access message when
        /// the view is not accessible. Both fields are emptied when nothing, or something other
        /// than a view, is selected.
        /// </summary>
        public virtual void resetFields() {
            com.tormelin.View selectedView = this.m_tree.getSelectedView();
            if (selectedView != null) {
                ((global::System.Windows.Forms.RichTextBox)this.m_name).Text = selectedView.getName();
                if (selectedView.isAccessible()) {
                    ((global::System.Windows.Forms.RichTextBox)this.m_description).Text = selectedView.getDescription();
                }
                else {
                    ((global::System.Windows.Forms.RichTextBox)this.m_description).Text = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.ACCESS_PROHIBITED_ERROR_MSG);
                }
            }
            else {
                ((global::System.Windows.Forms.RichTextBox)this.m_name).Text = "";
                ((global::System.Windows.Forms.RichTextBox)this.m_description).Text = "";
            }
        }

        /// <summary>
        /// The label text falls back in order: the server's own description, then a description
        /// stored in the default connections model, then the server address. The tree is then
        /// rebuilt for this server and fully expanded.
        /// </summary>
        public virtual void updateServer(com.tormelin.Server s) {
            global::System.String desc = s.getServerInfo().getDescription();
            if (desc == null) {
                com.elrevia.tormelin.gui.model.ServerConnectionsModel instanc = com.elrevia.tormelin.gui.model.ServerConnectionsModel.getDefault();
                desc = instanc.findDescriptionForServer(s);
                if (desc == null) {
                    desc = s.getAddress();
                }
            }
            this.m_serverLabel.Text = desc;
            this.m_tree.updateServer(s);
            this.m_tree.expandAll();
        }

        public virtual void setInitializeListener(com.elrevia.tormelin.gui.model.WizardInitListener listener) {
            this.m_initListener = listener;
        }

        /// <summary>
        /// Initialization is delegated to the listener set through setInitializeListener; without a
        /// listener nothing happens.
        /// </summary>
        public override void initialize() {
            if (this.m_initListener != null) {
                this.m_initListener.initialize(this);
            }
        }

        /// <summary>
        /// Selection is enabled only for an accessible view; a project node or an inaccessible view
        /// disables it.
        /// </summary>
        public override bool isSelectionEnabled() {
            com.tormelin.View selectedView = this.m_tree.getSelectedView();
            if (selectedView != null && selectedView.isAccessible()) {
                return true;
            }
            return false;
        }

        public override bool canProceed() {
            return true;
        }

        public virtual void addTreeSelectionListener(global::System.Windows.Forms.TreeViewEventHandler listener) {
            this.m_tree.AfterSelect += listener;
        }

        public virtual global::System.Windows.Forms.TreeView getTree() {
            return (global::System.Windows.Forms.TreeView)this.m_tree;
        }

        public virtual void selectView(com.tormelin.View view) {
            this.m_tree.selectView(view);
        }

        public virtual void matchLabelBackground(global::System.Windows.Forms.Control parent) {
            this.m_label.BackColor = parent.BackColor;
            this.nameLabel.BackColor = parent.BackColor;
            this.descLabel.BackColor = parent.BackColor;
        }
    }
}
