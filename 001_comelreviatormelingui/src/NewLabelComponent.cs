/*
 * A form for a new label's name, description and frozen flag, plus either a folder scope chooser
 * or a view configuration chooser. setIsFolder switches between the two modes and lays the form
 * out again. The getters feed one of three attach methods, which pass the values to
 * ItemLabelModel. Callers set the view and then the item, items or folder that fits the mode
 * before calling the matching attach method.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace com.elrevia.tormelin.gui
{
public class NewLabelComponent : System.Windows.Forms.UserControl
{
    public const String EMPTY_STRING = "";
    private com.tormelin.View m_view = null;
    private bool m_isFolder = false;
    private com.elrevia.tormelin.gui.model.IViewMembers m_items = null;
    private com.tormelin.ViewMember m_item = null;
    private com.tormelin.Folder m_folder = null;
    private ViewConfigComponent m_config = null;
    private FolderScopeComponent m_scope = null;

    private System.Windows.Forms.Label m_nameLabel;
    private TormeLinRichTextBox m_nameTxt;
    private TormeLinRichTextBox m_descriptionTxt;
    private System.Windows.Forms.Label m_descLabel;
    private System.Windows.Forms.CheckBox m_frozenChk;

    /// <summary>
    /// InitializeComponent must run first, because the rest of the constructor uses the m_scope and
    /// m_config it creates.
    /// </summary>
    public NewLabelComponent()
    {
        InitializeComponent();

        // Attach Label Tags to Folders...
        m_scope.setInitialScope(0);
        m_scope.Text = Res.getString(ResIDs.ATTACH_LABEL_TITLE_BORDER);
        m_config.getModel().setIncludeRevisions(true);
        m_config.Text = Res.getString(ResIDs.ATTACH_TO_ITEMS_TITLE_BORDER);

        // The form starts in item mode, since m_isFolder is false.
        redisplayContents();
    }

    public virtual void setView(com.tormelin.View view)
    {
        m_view = view;
        // The view goes both to this control and to the configuration model, so the view
        // configuration is built against it.
        m_config.getModel().setView(m_view);
        redisplayContents();
    }

    public virtual com.tormelin.View getView()
    {
        return m_view;
    }

    public virtual void setIsFolder(bool value)
    {
        m_isFolder = value;
        redisplayContents();
    }

    public virtual bool getIsFolder()
    {
        return m_isFolder;
    }

    /// <summary>
    /// Plain setters that do not lay the form out again, unlike setView and setIsFolder.
    /// </summary>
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

    public virtual void setFolder(com.tormelin.Folder folder)
    {
        m_folder = folder;
    }

    public virtual com.tormelin.Folder getFolder()
    {
        return m_folder;
    }

    /// <summary>
    /// -1 marks that no scope applies while the form is in item mode.
    /// </summary>
    public virtual int getScope()
    {
        if (m_isFolder)
            return m_scope.getScope();
        return -1;
    }

    public virtual com.tormelin.ViewConfiguration getViewConfiguration()
    {
        return m_config.getModel().getViewConfiguration();
    }

    public virtual System.String getNewLabelName()
    {
        return m_nameTxt.Text;
    }

    public virtual System.String getNewLabelDescription()
    {
        return m_descriptionTxt.Text;
    }

    public virtual bool getNewLabelFrozen()
    {
        return m_frozenChk.Checked;
    }

    /// <summary>
    /// Uses the view configuration chosen on the form; attachItemToNewLabel takes none, and
    /// attachFolderToNewLabel uses the scope instead.
    /// </summary>
    public virtual void attachItemsToNewLabel()
    {
        com.elrevia.tormelin.gui.model.ItemLabelModel.attachItemsToNewLabel
            (getView(), getItems(), getViewConfiguration(), getNewLabelName(), getNewLabelDescription(), getNewLabelFrozen());
    }

    public virtual void attachItemToNewLabel()
    {
        com.elrevia.tormelin.gui.model.ItemLabelModel.attachItemToNewLabel
            (getView(), getItem(), getNewLabelName(), getNewLabelDescription(), getNewLabelFrozen());
    }

    public virtual void attachFolderToNewLabel()
    {
        com.elrevia.tormelin.gui.model.ItemLabelModel.attachFolderToNewLabel
            (getView(), getFolder(), getScope(), getNewLabelName(), getNewLabelDescription(), getNewLabelFrozen());
    }

    private void redisplayContents()
    {
        // Folder mode shows the scope chooser and item mode the configuration chooser. The hidden
        // one is left out of the layout and tab order, and the form size changes (280x300 versus
        // 320x400).
        if (m_isFolder)
        {
            m_scope.Visible = true;
            m_config.Visible = false;
            // The constraints stack the name label and box at the top and pin the chooser to the
            // bottom with the frozen box 6 pixels above it. The description box fills the space
            // between.
            layoutControl(this, "m_nameLabel.left=form.left,m_nameLabel.top=form.top,m_nameTxt.left=form.left,m_nameTxt.top=m_nameLabel.bottom,m_nameTxt.right=form.right," + "m_descLabel.left=form.left,m_descLabel.top=m_nameTxt.bottom+6,m_scope.left=form.left,m_scope.right=form.right,m_scope.bottom=form.bottom," + "m_frozenChk.left=form.left,m_frozenChk.bottom=m_scope.top-6,m_descriptionTxt.left=form.left,m_descriptionTxt.top=m_descLabel.bottom,m_descriptionTxt.right=form.right,m_descriptionTxt.bottom=m_frozenChk.top-6");
            TabOrder.setTabOrder("m_nameLabel, m_nameTxt, m_descLabel, m_descriptionTxt, m_frozenChk, m_scope", this);
            Size = new System.Drawing.Size(280, 300);
        }
        else
        {
            m_scope.Visible = false;
            m_config.Visible = true;
            layoutControl(this, "m_nameLabel.left=form.left,m_nameLabel.top=form.top,m_nameTxt.left=form.left,m_nameTxt.top=m_nameLabel.bottom,m_nameTxt.right=form.right," + "m_descLabel.left=form.left,m_descLabel.top=m_nameTxt.bottom+6,m_config.left=form.left,m_config.right=form.right,m_config.bottom=form.bottom," + "m_frozenChk.left=form.left,m_frozenChk.bottom=m_config.top-6,m_descriptionTxt.left=form.left,m_descriptionTxt.top=m_descLabel.bottom,m_descriptionTxt.right=form.right,m_descriptionTxt.bottom=m_frozenChk.top-6");
            TabOrder.setTabOrder("m_nameLabel, m_nameTxt, m_descLabel, m_descriptionTxt, m_frozenChk, m_config", this);
            Size = new System.Drawing.Size(320, 400);
        }
    }

    private void layoutControl(System.Windows.Forms.Control control, System.String constraints)
    {
        // A new layout engine is made on each call, given the constraint string and enabled on the
        // control.
        FormLayoutEngine fle = new FormLayoutEngine();
        fle.setConstraints(constraints);
        fle.SetEnabled(control, true);
    }

    /** This method is called from within the constructor to
   * initialize the form.
   */
    private void InitializeComponent()
    {
        this.m_nameLabel = new System.Windows.Forms.Label();
        this.m_nameTxt = new TormeLinRichTextBox();
        this.m_descLabel = new System.Windows.Forms.Label();
        this.m_descriptionTxt = new TormeLinRichTextBox();
        this.m_frozenChk = new System.Windows.Forms.CheckBox();
        this.m_config = new ViewConfigComponent();
        this.m_scope = new FolderScopeComponent();
        this.SuspendLayout();

        this.m_nameLabel.Location = new System.Drawing.Point(8, 16);
        this.m_nameLabel.Name = "m_nameLabel";
        this.m_nameLabel.Size = new System.Drawing.Size(72, 16);
        this.m_nameLabel.TabIndex = 0;
        this.m_nameLabel.Text = Res.getActionInfo(ResIDs.LABEL_NAME_LABEL_ACTION).getText();


        this.m_nameTxt.Location = new System.Drawing.Point(8, 40);
        this.m_nameTxt.Name = "m_nameTxt";
        this.m_nameTxt.Size = new System.Drawing.Size(264, 20);
        this.m_nameTxt.TabIndex = 1;
        this.m_nameTxt.Text = "";

        this.m_descLabel.Location = new System.Drawing.Point(8, 72);
        this.m_descLabel.Name = "m_descLabel";
        this.m_descLabel.Size = new System.Drawing.Size(96, 16);
        this.m_descLabel.TabIndex = 2;
        this.m_descLabel.Text = Res.getActionInfo(ResIDs.LABEL_DESCRIPTION_LABEL_ACTION).getText();

        this.m_descriptionTxt.Location = new System.Drawing.Point(8, 96);
        this.m_descriptionTxt.Multiline = true;
        this.m_descriptionTxt.Name = "m_descriptionTxt";
        this.m_descriptionTxt.Size = new System.Drawing.Size(264, 104);
        this.m_descriptionTxt.TabIndex = 3;
        this.m_descriptionTxt.Text = "";

        this.m_frozenChk.Location = new System.Drawing.Point(8, 208);
        this.m_frozenChk.Name = "m_frozenChk";
        this.m_frozenChk.Size = new System.Drawing.Size(64, 16);
        this.m_frozenChk.TabIndex = 4;
        this.m_frozenChk.Text = Res.getActionInfo(ResIDs.FROZEN_CHECK_BOX_ACTION).getText();
        this.m_config.Name = "m_config";
        this.m_scope.Name = "m_scope";

        this.Controls.Add(this.m_frozenChk);
        this.Controls.Add(this.m_descriptionTxt);
        this.Controls.Add(this.m_descLabel);
        this.Controls.Add(this.m_nameTxt);
        this.Controls.Add(this.m_nameLabel);
        this.Controls.Add(this.m_config);
        this.Controls.Add(this.m_scope);
        this.Name = "NewLabelComponent";
        this.Size = new System.Drawing.Size(280, 336);
        this.ResumeLayout(false);
    }
}
}
