namespace com.elrevia.tormelin.gui
{
   public abstract partial class AbstractItemEditor
   {
    /// <summary>
    /// The model of the item being edited; the bound controls register with it.
    /// </summary>
    public com.elrevia.tormelin.gui.model.ItemModel m_itemModel;
    /// <summary>
    /// The CustomControls of the current item's controls, in the order they were made.
    /// </summary>
    public java.util.Vector m_customList;
    private System.ComponentModel.Container components;
    public ErrorHandlerImpl m_handler;

    /// <summary>
    /// Creates the controls for the current item. Called on every setItem, after the model holds
    /// the item.
    /// </summary>
    public virtual void InitializeComponent()
      {
      }

    /// <summary>
    /// Sets the layout constraints and tab order of the controls InitializeComponent made.
    /// </summary>
    public virtual void layoutTabs()
      {
      }

    /// <summary>
    /// The tabs of a work item (story or sprint): its name, target releases (shown only) and
    /// description, then its custom properties, attachments and revision comment, each control
    /// bound to the editor's item model.
    /// </summary>
    protected sealed class WorkItemTabs
      {
        private AbstractItemEditor m_editor;
        private System.Windows.Forms.TabPage[] m_tabs;
        private FormLayoutEngine[] m_engines;

        public WorkItemTabs(AbstractItemEditor editor, string tabKey, string nameKey, string descriptionKey)
          {
            m_editor = editor;
            m_tabs = new System.Windows.Forms.TabPage[] { new System.Windows.Forms.TabPage(), new System.Windows.Forms.TabPage(), new System.Windows.Forms.TabPage(), new System.Windows.Forms.TabPage() };
            m_engines = new FormLayoutEngine[] { new FormLayoutEngine(), new FormLayoutEngine(), new FormLayoutEngine(), new FormLayoutEngine() };
            System.Windows.Forms.TabControl tabs = new System.Windows.Forms.TabControl();
            tabs.SuspendLayout();
            tabs.Controls.AddRange(m_tabs);
            tabs.Name = "tabs";
            tabs.SelectedIndex = 0;
            tabs.TabIndex = 0;
            System.Windows.Forms.Control releases = bind(new CustomTextControl(false), "TargetReleases", "releasesTextBox", 1, new System.Drawing.Size(80, 20));
            ((TormeLinRichTextBox)releases).set_ReadOnly(true, editor);
            m_tabs[0].Controls.AddRange(new System.Windows.Forms.Control[] { bindLabel("nameLabel", nameKey), bind(new CustomTextControl(false), "Name", "nameTextBox", 0, new System.Drawing.Size(80, 20)), bindLabel("releasesLabel", ResIDs.TARGET_RELEASES_LABEL_ACTION), releases, bindLabel("descriptionLabel", descriptionKey), bind(new CustomTextControl(true), "Description", "descriptionTextBox", 2, new System.Drawing.Size(200, 100)) });
            m_tabs[0].Text = Res.getString(tabKey);
            m_tabs[1].Controls.Add(bind(new CustomPropertyListControl(editor.m_itemModel.getItem()), null, "customTable", 0, new System.Drawing.Size(200, 150)));
            m_tabs[1].Text = Res.getString(ResIDs.CUSTOM_TAB_NAME);
            m_tabs[2].Controls.Add(bind(new CustomAttachmentsControl(editor.m_itemModel.getItem()), null, "attachmentsControl", 0, new System.Drawing.Size(200, 150)));
            m_tabs[2].Text = Res.getString(ResIDs.ATTACHMENTS_TAB_NAME);
            m_tabs[3].Controls.Add(bind(new CustomCommentControl(editor.m_itemModel.getItem()), "Comment", "commentControl", 0, new System.Drawing.Size(200, 150)));
            m_tabs[3].Text = Res.getString(ResIDs.COMMENT_TAB_NAME);
            editor.Controls.Add(tabs);
            tabs.ResumeLayout(false);
          }

        /// <summary>
        /// Lays out each tab with its own engine, and the tabs over the whole editor.
        /// </summary>
        public void layout()
          {
            System.Windows.Forms.Control[] labels = new System.Windows.Forms.Control[] { m_tabs[0].Controls["nameLabel"], m_tabs[0].Controls["releasesLabel"] };
            m_engines[0].SetEnabled(m_tabs[0], true);
            m_engines[0].setConstraints("nameLabel.left=form.left+6, nameLabel.top=form.top+6, nameTextBox.left=" + UIUtils.largestLength(labels) + ".right+6, nameTextBox.top=nameLabel.top, nameTextBox.right=form.right-6, " + "releasesLabel.left=nameLabel.left, releasesLabel.top=nameTextBox.bottom+6, releasesTextBox.left=nameTextBox.left, releasesTextBox.top=releasesLabel.top, releasesTextBox.right=form.right-6, " + "descriptionLabel.left=nameLabel.left, descriptionLabel.top=releasesTextBox.bottom+6, descriptionTextBox.left=descriptionLabel.left, descriptionTextBox.top=descriptionLabel.bottom+1, descriptionTextBox.right=form.right-6, descriptionTextBox.bottom=form.bottom-6");
            TabOrder.setTabOrder("nameLabel, nameTextBox, releasesLabel, releasesTextBox, descriptionLabel, descriptionTextBox", m_tabs[0]);
            string[] filling = new string[] { null, "customTable", "attachmentsControl", "commentControl" };
            for (int i = 1; i < m_tabs.Length; i++)
              {
                m_engines[i].SetEnabled(m_tabs[i], true);
                m_engines[i].setConstraints(filling[i] + ".left=form.left+6, " + filling[i] + ".right=form.right-6, " + filling[i] + ".top=form.top+6, " + filling[i] + ".bottom=form.bottom-6");
              }
            m_editor.setConstraints("tabs.left=form.left, tabs.top=form.top, tabs.bottom=form.bottom, tabs.right=form.right");
          }

        /// <summary>
        /// Registers the custom control with the editor and the item model, bound to the property
        /// when one is named, and returns its control.
        /// </summary>
        private System.Windows.Forms.Control bind(CustomControl customControl, string property, string name, int tabIndex, System.Drawing.Size size)
          {
            m_editor.m_customList.addElement(customControl);
            m_editor.m_itemModel.addItemBinding(customControl);
            if (property != null)
              customControl.setPropertyAtt(property);
            System.Windows.Forms.Control control = customControl.getControl();
            control.Name = name;
            control.TabIndex = tabIndex;
            control.Size = size;
            return control;
          }

        private System.Windows.Forms.Control bindLabel(string name, string key)
          {
            System.Windows.Forms.Control label = bind(new CustomLabelControl(), null, name, 0, new System.Drawing.Size(80, 16));
            label.Text = Res.getActionInfo(key).getText();
            return label;
          }
      }

    /// <summary>
    /// Puts the item into the model, then rebuilds the editor's controls for it. readOnly is
    /// passed to the model only when useReadOnly is set; otherwise the model decides from the item.
    /// </summary>
    private void _setItem(com.tormelin.ViewMember value, bool readOnly, bool useReadOnly)
      {
        m_itemModel.setItem(value, m_handler, useReadOnly ? new java.lang.Boolean(readOnly) : null);
        SuspendLayout();
        wipeOutControls();
        m_customList.removeAllElements();
        m_itemModel.removeAllItemBindings();
        if (value != null)
          {
            InitializeComponent();
            layoutTabs();
            setWorkflowListeners(new WorkAction(this));
            setInitialControlValues();
            // The workflow starts from the filled controls; a model that cannot edit the item
            // disables them here.
            m_itemModel.initializeProperties();
          }
        ResumeLayout(true);
      }
   }
}
