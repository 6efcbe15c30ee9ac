/*
 * Provides a search form: a history combo box for the query, a search button, a help button, a
 * tip-revisions check box, a page-size list, a container tree and a type list, all laid out by
 * constraint strings. Every query option is read from the controls into a GantrySearchContext that
 * the model fires. That same context is stored in the model's history and can later be pushed back
 * into the controls. The model must be set before any history, tree or listener call, because each
 * of them reads m_model. The first paint checks credentials once. Only a successful check fills
 * the trees and restores any pending search text.
 */
using com.elrevia.gantry.gui.model;
using com.elrevia.tormelin;
using com.ms.vjsharp.lang;

namespace com.elrevia.gantry.gui
{
 public class SearchPane : System.Windows.Forms.UserControl
 {
    /// <summary>
    /// The order matters. InitializeComponent must create the controls before setModel runs,
    /// because setModel refills m_searchBox from the model's history. The page list is then filled
    /// from the model's sizes, and 25 is preselected through PageSizeObject.Equals, which compares
    /// only page sizes.
    /// </summary>
    public SearchPane()
    {
       m_handler = new com.elrevia.tormelin.gui.ErrorHandlerImpl(this);
       this.InitializeComponent();
       this.setModel(new com.elrevia.gantry.gui.model.GantrySearchModel());
       int[] pageSizes = m_model.getPageSizes();
       for (int i = 0; i < pageSizes.Length; i++)
       {
          m_pageBox.Items.Add(new com.elrevia.gantry.gui.SearchPane.PageSizeObject(this, pageSizes[i]));
       }
       m_pageBox.SelectedItem = new com.elrevia.gantry.gui.SearchPane.PageSizeObject(this, 25);
       com.elrevia.tormelin.gui.FormLayoutEngine layoutEngine;
       string textBase;
       // The returned string is spliced in as the control name on the left of a right-edge
       // constraint. That stretches one of the two type radio buttons to the right edge of
       // m_radioControl.
       textBase = com.elrevia.tormelin.gui.UIUtils.largestLength(new System.Windows.Forms.Control[]{m_allTypesBtn, m_selTypesBtn});
       layoutEngine = new com.elrevia.tormelin.gui.FormLayoutEngine();
       System.Text.StringBuilder constraints = new System.Text.StringBuilder();
       constraints.Append("m_allTypesBtn.left=form.left,");
       constraints.Append("m_allTypesBtn.top=form.top,");
       constraints.Append("m_selTypesBtn.left=form.left,");
       constraints.Append("m_selTypesBtn.top=m_allTypesBtn.bottom-6,");
       constraints.Append(textBase);
       constraints.Append(".right=form.right");
       layoutEngine.setConstraints(constraints.ToString());
       // The first engine lays out only the type radio buttons inside m_radioControl. Because that
       // container is their parent, WinForms groups them apart from the container radio buttons on
       // the pane.
       layoutEngine.SetEnabled(m_radioControl, true);
       com.elrevia.tormelin.gui.TabOrder.setTabOrder("m_allTypesBtn, m_selTypesBtn", m_radioControl);
       com.elrevia.tormelin.gui.FormLayoutEngine layoutEngine2 = new com.elrevia.tormelin.gui.FormLayoutEngine();
       // The help button takes the top-right corner from 95% of the width. The search box fills
       // the space up to the search button, less 6. The tip check box and page list sit on the
       // next row, then the label with its separator line, then the radio rows. The tree takes the
       // left half down to the bottom, and the type list takes the right half, offset by 6.
       layoutEngine2.setConstraints("m_helpBtn.right=form.right," + (("m_helpBtn.top=form.top,m_helpBtn.left=form.95%," + ("m_searchBtn.right=m_helpBtn.left-3,m_searchBtn.top=form.top,m_searchBox.left=form.left,m_searchBox.top=form.top,m_searchBox.right=m_searchBtn.left-6,m_searchBtn.bottom=m_searchBox.bottom,m_helpBtn.bottom=m_searchBtn.bottom,m_tipRevChk.left=m_searchBox.left,m_tipRevChk.top=m_searchBox.bottom,m_pageBox.right=m_searchBtn.right,m_pageBox.top=m_searchBox.bottom+5,m_searchBtn.left=m_pageBox.left,")) + (("m_contextLbl.left=form.left,m_contextLbl.top=m_pageBox.bottom,m_line.left=m_contextLbl.right+3,m_line.top=m_contextLbl.center,m_line.right=form.right,m_allContainersBtn.left=form.left,m_allContainersBtn.top=m_contextLbl.bottom,m_selContainersBtn.left=m_allContainersBtn.left,m_selContainersBtn.top=m_allContainersBtn.bottom-6,m_radioControl.top=m_allContainersBtn.top,m_radioControl.bottom=m_selContainersBtn.bottom,m_tree.left=form.left,m_tree.top=m_selContainersBtn.bottom,m_tree.bottom=form.bottom,m_typesList.right=form.right,m_typesList.top=m_tree.top,m_typesList.bottom=m_tree.bottom,m_tree.right=form.50%,m_typesList.left=m_tree.right+6,m_radioControl.left=m_typesList.left"))));
       layoutEngine2.SetEnabled(this, true);
       com.elrevia.tormelin.gui.TabOrder.setTabOrder("m_searchBox, m_searchBtn, m_helpBtn, m_tipRevChk, m_pageBox, m_allContainersBtn, m_selContainersBtn, m_radioControl, m_tree, m_typesList", this);
    }
    /// <summary>
    /// Listeners added through the add methods are registered on the current model. Replacing the
    /// model therefore leaves them attached to the old one. The history list is reloaded from the
    /// new model.
    /// </summary>
    public virtual void setModel(com.elrevia.gantry.gui.model.GantrySearchModel model)
    {
       m_model = model;
       this.updateSearchHistory(null);
    }
    public virtual System.Windows.Forms.Button getSearchButton()
    {
       return m_searchBtn;
    }
    public virtual void addResultListener(com.elrevia.gantry.gui.model.GantryResultListener l)
    {
       m_model.addResultListener(l);
    }
    public virtual void removeResultListener(com.elrevia.gantry.gui.model.GantryResultListener l)
    {
       m_model.removeResultListener(l);
    }
    public virtual void addHelpListener(com.elrevia.gantry.gui.model.GantryHelpListener l)
    {
       m_model.addHelpListener(l);
    }
    public virtual void removeHelpListener(com.elrevia.gantry.gui.model.GantryHelpListener l)
    {
       m_model.removeHelpListener(l);
    }
    /// <summary>
    /// The first paint triggers a single credential check. The flag is cleared before the attempt,
    /// so a failed or throwing check is not retried on later paints, and its exception is dropped
    /// so painting completes.
    /// </summary>
    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
    {
       base.OnPaint(e);
       if (m_initialShow)
       {
          m_initialShow = false;
          try
          {
             this.validateCredentials(new GantryAuthenticator(this), m_handler);
          } 
          catch (System.Exception)
          {
          } 
       }
    }
    public virtual com.elrevia.gantry.gui.model.GantrySearchModel getModel()
    {
       return m_model;
    }
    /// <summary>
    /// Stores the server, project and view scope that ContainerTree.buildTreeNodes reads, then
    /// rebuilds the tree so the matching server node gets project and view children.
    /// </summary>
    public virtual void setTormeLinScopeOptions(string serverGUID, string projName, string viewName)
    {
       m_currentGUID = serverGUID;
       m_currentProjectName = projName;
       m_currentViewName = viewName;
       m_tree.updateCurrentSTScope();
    }
    /// <summary>
    /// The text is also kept in m_initialString. A later successful validateCredentials reloads the
    /// history, which can overwrite the box text, so it reapplies this string afterwards.
    /// </summary>
    public virtual void setSearchString(string searchString)
    {
       m_initialString = searchString;
       m_searchBox.Text = searchString;
    }
    /// <summary>
    /// Builds a context from the current control state and fires it on the model. If "selected
    /// containers" or "selected types" is chosen with nothing checked, a message is shown and
    /// nothing is fired. The server, project and view scope is attached only in selected-container
    /// mode. After a successful fire, the history is reloaded with this context selected.
    /// </summary>
    public virtual void executeSearch(string searchString)
    {
       com.elrevia.gantry.gui.model.GantrySearchContext context = new com.elrevia.gantry.gui.model.GantrySearchContext();
       context.setSearchString(searchString);
       context.setTipRevisionsOnly(m_tipRevChk.Checked);
       // The page list always holds PageSizeObject items, so the selected item is cast directly to
       // read its size.
       context.setPageSize(((com.elrevia.gantry.gui.SearchPane.PageSizeObject)m_pageBox.SelectedItem).getPageSize());
       if (m_selContainersBtn.Checked)
       {
          com.elrevia.gantry.gui.model.GantryContainerContext[] conts = m_tree.getSelectedContainers();
          if (conts.Length == 0)
          {
             m_handler.handleMessage(Res.getString(ResIDs.GANTRY_APP_NAME), Res.getString(ResIDs.GANTRY_SEARCH_PANE_NO_CONTAINERS_MSG), null, 0, 0, 0);
             return;
          } 
          for (int i = 0; i < conts.Length; i++)
          {
             context.addContainer(conts[i]);
          }
          // The project and view names are null unless the tree's project or view node exists and
          // is checked.
          context.setSTScope(m_currentGUID, m_tree.getSelectedProjectName(), m_tree.getSelectedViewName());
       } 
       if (m_selTypesBtn.Checked)
       {
          com.elrevia.gantry.gui.model.GantryTypeContext[] types = m_typesList.getSelectedTypes();
          if (types.Length == 0)
          {
             m_handler.handleMessage(Res.getString(ResIDs.GANTRY_APP_NAME), Res.getString(ResIDs.GANTRY_SEARCH_PANE_NO_TYPES_MSG), null, 0, 0, 0);
             return;
          } 
          for (int i = 0; i < types.Length; i++)
          {
             context.addType(types[i]);
          }
       } 
       try
       {
          m_model.fireSearch(context);
          this.updateSearchHistory(context);
       } 
       catch (System.Exception ex)
       {
          ((com.elrevia.tormelin.gui.ErrorHandlerImpl)m_handler).handleError(null, null, ex, null, null, 0, 0, 1);
       } 
    }
    public virtual void executeHelp()
    {
       m_model.fireHelp();
    }
    /// <summary>
    /// On success, both trees are rebuilt from the model. setTreeEnabled then reapplies each tree's
    /// current enabled state so the new nodes get the matching black or grey text. The pending
    /// initial string is written only after the history reload, because selecting history item 0
    /// runs updateUI and replaces the box text.
    /// </summary>
    public virtual bool validateCredentials(com.elrevia.gantry.gui.model.Authenticator auth, com.elrevia.tormelin.gui.model.ErrorHandler handler) 
    {
       bool valid = m_model.validateCredentials(auth, handler);
       if (valid)
       {
          m_tree.refreshTree();
          this.setTreeEnabled(m_tree, m_tree.Enabled);
          m_typesList.refreshTree();
          this.setTreeEnabled(m_typesList, m_typesList.Enabled);
          this.updateSearchHistory(null);
          if (m_initialString != null)
          {
             m_searchBox.Text = m_initialString;
             m_initialString = null;
          } 
       } 
       return valid;
    }
    /// <summary>
    /// Pushes a stored context back into every control. An empty container or type array selects
    /// the matching "all" radio button, and a non-empty one selects the "selected" button and
    /// checks each listed item. A null context leaves the form unchanged.
    /// </summary>
    private void updateUI(com.elrevia.gantry.gui.model.GantrySearchContext context)
    {
       if (context != null)
       {
          m_searchBox.Text = context.getSearchString();
          m_tipRevChk.Checked = context.isTipRevisionsOnly();
          m_pageBox.SelectedItem = new com.elrevia.gantry.gui.SearchPane.PageSizeObject(this, context.getPageSize());
          com.elrevia.gantry.gui.model.GantryContainerContext[] conts = context.getContainers();
          bool hasContainers = conts.Length > 0;
          m_allContainersBtn.Checked = !hasContainers;
          m_selContainersBtn.Checked = hasContainers;
          // Existing checks are cleared first, so only the context's containers stay checked.
          m_tree.clearSelectedContainers();
          for (int i = 0; i < conts.Length; i++)
          {
             m_tree.selectContainer(conts[i]);
          }
          // Project comes before view. Unchecking the project node also unchecks its children
          // through the tree's AfterCheck cascade, so the view must be set afterwards.
          m_tree.selectProject(context.getSTProjectName());
          m_tree.selectView(context.getSTViewName());
          com.elrevia.gantry.gui.model.GantryTypeContext[] types = context.getTypes();
          bool hasTypes = types.Length > 0;
          m_allTypesBtn.Checked = !hasTypes;
          m_selTypesBtn.Checked = hasTypes;
          m_typesList.clearSelectedTypes();
          for (int i = 0; i < types.Length; i++)
          {
             m_typesList.selectType(types[i]);
          }
       } 
    }
    /// <summary>
    /// Reloads up to 10 previous contexts from the model, skipping null entries. It then selects
    /// currentContext, or the first entry when currentContext is null. Either selection raises
    /// SelectedIndexChanged, so queryChanged runs updateUI and the whole form follows the selected
    /// context.
    /// </summary>
    private void updateSearchHistory(com.elrevia.gantry.gui.model.GantrySearchContext currentContext)
    {
       m_searchBox.Items.Clear();
       com.elrevia.gantry.gui.model.GantrySearchContext[] contexts = m_model.getPreviousSearchContexts(10);
       for (int i = 0; i < contexts.Length; i++)
       {
          if (contexts[i] != null)
          {
             m_searchBox.Items.Add(contexts[i]);
          } 
       }
       if (currentContext != null)
       {
          m_searchBox.SelectedItem = currentContext;
       }
       else

          if (m_searchBox.Items.Count > 0)
          {
             m_searchBox.SelectedIndex = 0;
          } 
    }
    /// <summary>
    /// Both trees start disabled with grey nodes, and the search button starts disabled until text
    /// is typed. Each CheckedChanged handler is attached before Checked is set to true, so the
    /// default "all" state already runs its handler here.
    /// </summary>
    private void InitializeComponent()
    {
       m_searchBox = new System.Windows.Forms.ComboBox();
       m_searchBtn = new System.Windows.Forms.Button();
       m_helpBtn = new System.Windows.Forms.Button();
       m_tipRevChk = new System.Windows.Forms.CheckBox();
       m_pageBox = new com.elrevia.gantry.gui.SearchPane.SizableComboBox(this);
       m_contextLbl = new System.Windows.Forms.Label();
       m_line = new com.elrevia.gantry.gui.SearchPane.Line(this);
       m_allContainersBtn = new System.Windows.Forms.RadioButton();
       m_selContainersBtn = new System.Windows.Forms.RadioButton();
       m_allTypesBtn = new System.Windows.Forms.RadioButton();
       m_selTypesBtn = new System.Windows.Forms.RadioButton();
       m_radioControl = new System.Windows.Forms.UserControl();
       m_typesList = new com.elrevia.gantry.gui.SearchPane.TypeList(this);
       m_tree = new com.elrevia.gantry.gui.SearchPane.ContainerTree(this);
       SuspendLayout();
       m_searchBox.Name = "m_searchBox";
       m_searchBox.SelectedIndexChanged += new System.EventHandler(queryChanged);
       m_searchBox.TextChanged += new System.EventHandler(queryTextChanged);
       m_searchBtn.Name = "m_searchBtn";
       m_searchBtn.Text = Res.getActionInfo(ResIDs.GANTRY_SEARCH_PANE_SEARCH_BTN_ACTION).getText();
       m_searchBtn.Click += new System.EventHandler(searchClick);
       m_searchBtn.Enabled = false;
       m_helpBtn.Name = "m_helpBtn";
       m_helpBtn.Text = "?";
       m_helpBtn.Click += new System.EventHandler(helpClick);
       m_tipRevChk.Name = "m_tipRevChk";
       m_tipRevChk.Text = Res.getActionInfo(ResIDs.GANTRY_SEARCH_PANE_TIP_REV_CHK_ACTION).getText();
       m_pageBox.Name = "m_pageBox";
       m_pageBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
       m_contextLbl.Name = "m_contextLbl";
       m_contextLbl.Text = Res.getActionInfo(ResIDs.GANTRY_SEARCH_PANE_CONTEXT_LBL_ACTION).getText();
       m_line.Name = "m_line";
       m_allContainersBtn.Name = "m_allContainersBtn";
       m_allContainersBtn.Text = Res.getActionInfo(ResIDs.GANTRY_SEARCH_PANE_ALL_CONTAINERS_BTN_ACTION).getText();
       m_allContainersBtn.CheckedChanged += new System.EventHandler(allContainersRadioChanged);
       m_allContainersBtn.Checked = true;
       m_selContainersBtn.Name = "m_selContainersBtn";
       m_selContainersBtn.Text = Res.getActionInfo(ResIDs.GANTRY_SEARCH_PANE_SEL_CONTAINERS_BTN_ACTION).getText();
       m_selContainersBtn.CheckedChanged += new System.EventHandler(selContainersRadioChanged);
       m_allTypesBtn.Name = "m_allTypesBtn";
       m_allTypesBtn.Text = Res.getActionInfo(ResIDs.GANTRY_SEARCH_PANE_ALL_TYPES_BTN_ACTION).getText();
       m_allTypesBtn.CheckedChanged += new System.EventHandler(allTypesRadioChanged);
       m_allTypesBtn.Checked = true;
       m_selTypesBtn.Name = "m_selTypesBtn";
       m_selTypesBtn.Text = Res.getActionInfo(ResIDs.GANTRY_SEARCH_PANE_SEL_TYPES_BTN_ACTION).getText();
       m_selTypesBtn.CheckedChanged += new System.EventHandler(selTypesRadioChanged);
       m_radioControl.Name = "m_radioControl";
       m_radioControl.Controls.Add(m_allTypesBtn);
       m_radioControl.Controls.Add(m_selTypesBtn);
       m_typesList.Name = "m_typesList";
       this.setTreeEnabled(m_typesList, false);
       m_tree.Name = "m_tree";
       this.setTreeEnabled(m_tree, false);
       this.Controls.Add(m_searchBox);
       this.Controls.Add(m_searchBtn);
       this.Controls.Add(m_helpBtn);
       this.Controls.Add(m_tipRevChk);
       this.Controls.Add(m_pageBox);
       this.Controls.Add(m_contextLbl);
       this.Controls.Add(m_line);
       this.Controls.Add(m_allContainersBtn);
       this.Controls.Add(m_selContainersBtn);
       this.Controls.Add(m_radioControl);
       this.Controls.Add(m_typesList);
       this.Controls.Add(m_tree);
       this.Name = "SearchPane";
       ResumeLayout(false);
    }
    /// <summary>
    /// Only GantrySearchContext items restore the form. Typed text selects no item, so typing does
    /// not reset the other controls.
    /// </summary>
    private void queryChanged(object sender, System.EventArgs e)
    {
       object selected = m_searchBox.SelectedItem;
       if (selected != null)
       {
          if (selected is com.elrevia.gantry.gui.model.GantrySearchContext)
          {
             this.updateUI((com.elrevia.gantry.gui.model.GantrySearchContext)selected);
          } 
       } 
    }
    /// <summary>
    /// The button is enabled only for non-empty text while the model reports a logged-on session.
    /// Typed text before logon leaves the button disabled until the text changes again.
    /// </summary>
    private void queryTextChanged(object sender, System.EventArgs e)
    {
       if (m_searchBox.Text != null && !m_searchBox.Text.Equals(EMPTY))
       {
          m_searchBtn.Enabled = m_model.isLoggedOn();
       }
       else

          m_searchBtn.Enabled = false;
    }
    private void searchClick(object sender, System.EventArgs e)
    {
       this.executeSearch(m_searchBox.Text);
    }
    private void helpClick(object sender, System.EventArgs e)
    {
       this.executeHelp();
    }
    /// <summary>
    /// WinForms does not grey out node text in a disabled tree. This method therefore recolours
    /// every node, black when enabled and light grey when disabled, and repaints the tree.
    /// </summary>
    private void setTreeEnabled(System.Windows.Forms.TreeView tree, bool enabled)
    {
       tree.Enabled = enabled;
       if (enabled)
       {
          this.setNodeUI(tree.Nodes, tree.BackColor, System.Drawing.Color.Black);
       }
       else

          this.setNodeUI(tree.Nodes, tree.BackColor, System.Drawing.Color.LightGray);
       tree.Refresh();
    }
    /// <summary>
    /// Walks the collection depth first, so nodes at every level take the same colours.
    /// </summary>
    private void setNodeUI(System.Windows.Forms.TreeNodeCollection col, System.Drawing.Color backColor, System.Drawing.Color foreColor)
    {
       for (int i = 0; i < col.Count; i++)
       {
          System.Windows.Forms.TreeNode node = col[i];
          node.BackColor = backColor;
          node.ForeColor = foreColor;
          this.setNodeUI(node.Nodes, backColor, foreColor);
       }
    }
    /// <summary>
    /// These handlers do not check whether the sender became checked or unchecked. Every change in
    /// a pair sets the state fixed for that handler.
    /// </summary>
    private void allContainersRadioChanged(object sender, System.EventArgs e)
    {
       this.setTreeEnabled(m_tree, false);
    }
    private void selContainersRadioChanged(object sender, System.EventArgs e)
    {
       this.setTreeEnabled(m_tree, true);
    }
    private void allTypesRadioChanged(object sender, System.EventArgs e)
    {
       this.setTreeEnabled(m_typesList, false);
    }
    private void selTypesRadioChanged(object sender, System.EventArgs e)
    {
       this.setTreeEnabled(m_typesList, true);
    }
    /// <summary>
    /// Check-box tree of the model's containers. The container whose server matches the pane's
    /// current GUID also gets a project child and a view child, and the three nodes are kept in
    /// fields so later calls can read or set their checks.
    /// </summary>
    private class ContainerTree : com.elrevia.tormelin.gui.AbstractTree
    {
       private System.Windows.Forms.TreeNode projNode;
       private System.Windows.Forms.TreeNode viewNode;
       private System.Windows.Forms.TreeNode serverNode;
       private SearchPane m_searchPane;
       public ContainerTree(SearchPane aSearchPane)
       {
          m_searchPane = aSearchPane;
          projNode = null;
          viewNode = null;
          serverNode = null;
          this.CheckBoxes = true;
          this.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(afterCheck);
       }
       /// <summary>
       /// Checking or unchecking a node sets every descendant to the same state. Checking a node
       /// also checks its unchecked parent, so a checked view implies a checked project.
       /// </summary>
       private void afterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
       {
          this.setNodesChecked(e.Node.Nodes, e.Node.Checked);
          if (e.Node.Checked)
          {
             System.Windows.Forms.TreeNode curNode = e.Node;
             if (curNode.Parent != null && !curNode.Parent.Checked)
             {
                curNode.Parent.Checked = true;
             } 
          } 
       }
       public override int getImageIndex(object nodeType)
       {
          return -1;
       }
       public virtual void clearSelectedContainers()
       {
          this.setNodesChecked(Nodes, false);
       }
       /// <summary>
       /// Returns the checked nodes whose tag is a GantryContainerContext, in depth-first order.
       /// Project and view nodes carry other tag types and are skipped, and an empty array means
       /// nothing is checked.
       /// </summary>
       public virtual com.elrevia.gantry.gui.model.GantryContainerContext[] getSelectedContainers()
       {
          java.util.Vector containers = new java.util.Vector();
          this.getSelected(Nodes, containers);
          com.elrevia.gantry.gui.model.GantryContainerContext[] cons = new com.elrevia.gantry.gui.model.GantryContainerContext[containers.size()];
          containers.copyInto(cons);
          return cons;
       }
       private void getSelected(System.Windows.Forms.TreeNodeCollection col, java.util.Vector containers)
       {
          for (int i = 0; i < col.Count; i++)
          {
             System.Windows.Forms.TreeNode node = col[i];
             if (node.Checked)
             {
                object tag = node.Tag;
                if (tag != null)
                {
                   if (tag is com.elrevia.gantry.gui.model.GantryContainerContext)
                   {
                      containers.addElement(tag);
                   } 
                } 
             } 
             // Children are searched even when their parent is unchecked, so a checked node under
             // an unchecked parent is still returned.
             this.getSelected(node.Nodes, containers);
          }
       }
       public virtual string getSelectedProjectName()
       {
          if (projNode != null && projNode.Checked)
          {
             return ((com.elrevia.gantry.gui.SearchPane.ContainerTree.ProjectNode)projNode.Tag).getName();
          } 
          return null;
       }
       public virtual string getSelectedViewName()
       {
          if (viewNode != null && viewNode.Checked)
          {
             return ((com.elrevia.gantry.gui.SearchPane.ContainerTree.ViewNode)viewNode.Tag).getName();
          } 
          return null;
       }
       private void setNodesChecked(System.Windows.Forms.TreeNodeCollection col, bool @checked)
       {
          for (int i = 0; i < col.Count; i++)
          {
             System.Windows.Forms.TreeNode node = col[i];
             node.Checked = @checked;
             this.setNodesChecked(node.Nodes, @checked);
          }
       }
       /// <summary>
       /// Checks the project node only when its name equals projName. A null or different name
       /// unchecks it, and nothing happens when the current scope has no project node.
       /// </summary>
       public virtual void selectProject(string projName)
       {
          bool check = false;
          if (projNode != null)
          {
             if (projName != null)
             {
                if (((com.elrevia.gantry.gui.SearchPane.ContainerTree.ProjectNode)projNode.Tag).getName().Equals(projName))
                {
                   check = true;
                } 
             } 
          } 
          if (projNode != null)
          {
             projNode.Checked = check;
          } 
       }
       public virtual void selectView(string viewName)
       {
          bool check = false;
          if (viewNode != null)
          {
             if (viewName != null)
             {
                if (((com.elrevia.gantry.gui.SearchPane.ContainerTree.ViewNode)viewNode.Tag).getName().Equals(viewName))
                {
                   check = true;
                } 
             } 
          } 
          if (viewNode != null)
          {
             viewNode.Checked = check;
          } 
       }
       /// <summary>
       /// A context with no matching node is ignored.
       /// </summary>
       public virtual void selectContainer(com.elrevia.gantry.gui.model.GantryContainerContext ctx)
       {
          System.Windows.Forms.TreeNode node = this.findNode(ctx, Nodes);
          if (node != null)
          {
             node.Checked = true;
          } 
       }
       public override com.elrevia.tormelin.gui.view.TreeNodeView getTreeView()
       {
          return new com.elrevia.gantry.gui.SearchPane.ContainerTree.DefaultView(this);
       }
       /// <summary>
       /// Equals is called on the argument, so the argument must be non-null.
       /// </summary>
       public override bool sameObject(object argument, object tag)
       {
          return argument.Equals(tag);
       }
       public override string[] getIconStripNames()
       {
          return new string[]{};
       }
       public virtual void updateCurrentSTScope()
       {
          this.refreshTree();
       }
       /// <summary>
       /// Clears the remembered nodes first, so a rebuild without a matching server leaves all
       /// three null. Every container becomes a top-level node under a hidden root. Each container
       /// whose server GUID matches gets its own project and view children, but the fields keep
       /// only the last match. A project name is needed before a view node is added.
       /// </summary>
       public override System.Windows.Forms.TreeNode buildTreeNodes()
       {
          serverNode = null;
          projNode = null;
          viewNode = null;
          System.Windows.Forms.TreeNode parent = new System.Windows.Forms.TreeNode();
          if (m_searchPane.m_model != null)
          {
             com.elrevia.gantry.gui.model.GantryContainerContext[] containers = m_searchPane.m_model.getContainers();
             if (containers != null)
             {
                for (int i = 0; i < containers.Length; i++)
                {
                   object node = m_builder.createNode(containers[i]);
                   m_builder.addChild(parent, node);
                   if (m_searchPane.m_currentGUID != null && m_searchPane.m_currentGUID.Equals(this.findServerGUID(containers[i].getGantryID())))
                   {
                      serverNode = (System.Windows.Forms.TreeNode)node;
                      if (m_searchPane.m_currentProjectName != null)
                      {
                         projNode = (System.Windows.Forms.TreeNode)m_builder.createNode(new com.elrevia.gantry.gui.SearchPane.ContainerTree.ProjectNode(this, m_searchPane.m_currentProjectName));
                         m_builder.addChild(node, projNode);
                         if (m_searchPane.m_currentViewName != null)
                         {
                            viewNode = (System.Windows.Forms.TreeNode)m_builder.createNode(new com.elrevia.gantry.gui.SearchPane.ContainerTree.ViewNode(this, m_searchPane.m_currentViewName));
                            m_builder.addChild(projNode, viewNode);
                         } 
                      } 
                      serverNode.ExpandAll();
                   } 
                }
             } 
          } 
          return parent;
       }
       /// <summary>
       /// Takes the characters after the fixed 32-character prefix up to the first '/'. For
       /// example, a suffix of abc/def yields abc, and a suffix with no '/' is returned whole. IDs
       /// without the prefix, and null IDs, give null, which never equals a non-null current GUID.
       /// </summary>
       private string findServerGUID(string gantryID)
       {
          if (gantryID != null && gantryID.StartsWith("http://psi.product.example/team/"))
          {
             string suffix = gantryID.Substring(32);
             System.Text.StringBuilder guid = new System.Text.StringBuilder();
             for (int i = 0; i < suffix.Length; i++)
             {
                if (suffix[i] != '/')
                   guid.Append(suffix[i]);
                else
                   break;
             }
             return guid.ToString();
          } 
          return null;
       }
       public override bool getShowRootNodes()
       {
          return false;
       }
       /// <summary>
       /// Node text is the object's ToString, or the empty string for null. No node is bold or
       /// typed.
       /// </summary>
       public class DefaultView : com.elrevia.tormelin.gui.view.TreeNodeView
       {
          private com.elrevia.gantry.gui.SearchPane.ContainerTree m_tree;
          public DefaultView(com.elrevia.gantry.gui.SearchPane.ContainerTree tree)
          {
             m_tree = tree;
          }
          public virtual string getText(object userObject)
          {
             if (userObject == null)
             {
                return EMPTY;
             } 
             return userObject.ToString();
          }
          public virtual bool isBold(object userObject)
          {
             return false;
          }
          public virtual object getNodeType(object userObject)
          {
             return null;
          }
       }
       /// <summary>
       /// Tag for the project child of the matching server node. Its display text comes from a
       /// formatted resource string holding the name.
       /// </summary>
       private class ProjectNode
       {
          private string m_name;
          public ProjectNode(com.elrevia.gantry.gui.SearchPane.ContainerTree outerThis, string name)
          {
             m_name = null;
             m_name = name;
          }
          public virtual string getName()
          {
             return m_name;
          }
          public override string ToString()
          {
             string key;
             object[] args;
             key = ResIDs.GANTRY_SEARCH_PANE_PROJECT_NODE_FORMAT; args = new object[1]; args[0] = m_name;
             return Res.formatKey(key, args);
          }
       }
       /// <summary>
       /// Tag for the view child of the project node. It is labelled through its own resource
       /// format.
       /// </summary>
       private class ViewNode
       {
          private string m_name;
          public ViewNode(com.elrevia.gantry.gui.SearchPane.ContainerTree outerThis, string name)
          {
             m_name = null;
             m_name = name;
          }
          public virtual string getName()
          {
             return m_name;
          }
          public override string ToString()
          {
             string key;
             object[] args;
             key = ResIDs.GANTRY_SEARCH_PANE_VIEW_NODE_FORMAT; args = new object[1]; args[0] = m_name;
             return Res.formatKey(key, args);
          }
       }
    }
    /// <summary>
    /// Flat check-box list of the model's types, drawn as a tree without lines or expanders. Every
    /// type is a top-level node, so the select and clear methods look only at Nodes.
    /// </summary>
    private class TypeList : com.elrevia.tormelin.gui.AbstractTree
    {
       private SearchPane m_searchPane;
       public TypeList(SearchPane aSearchPane)
       {
          m_searchPane = aSearchPane;
          this.CheckBoxes = true;
          this.ShowLines = false;
          this.ShowPlusMinus = false;
          this.ShowRootLines = false;
       }
       public override int getImageIndex(object nodeType)
       {
          return -1;
       }
       /// <summary>
       /// Returns the checked top-level nodes whose tag is a GantryTypeContext, in list order.
       /// </summary>
       public virtual com.elrevia.gantry.gui.model.GantryTypeContext[] getSelectedTypes()
       {
          java.util.Vector types = new java.util.Vector();
          for (int i = 0; i < Nodes.Count; i++)
          {
             System.Windows.Forms.TreeNode node = Nodes[i];
             if (node.Checked)
             {
                object tag = node.Tag;
                if (tag != null)
                {
                   if (tag is com.elrevia.gantry.gui.model.GantryTypeContext)
                   {
                      types.addElement(tag);
                   } 
                } 
             } 
          }
          com.elrevia.gantry.gui.model.GantryTypeContext[] tps = new com.elrevia.gantry.gui.model.GantryTypeContext[types.size()];
          types.copyInto(tps);
          return tps;
       }
       public virtual void clearSelectedTypes()
       {
          for (int i = 0; i < Nodes.Count; i++)
          {
             System.Windows.Forms.TreeNode node = Nodes[i];
             node.Checked = false;
          }
       }
       public virtual void selectType(com.elrevia.gantry.gui.model.GantryTypeContext ctx)
       {
          System.Windows.Forms.TreeNode node = this.findNode(ctx, Nodes);
          if (node != null)
          {
             node.Checked = true;
          } 
       }
       public override com.elrevia.tormelin.gui.view.TreeNodeView getTreeView()
       {
          return new com.elrevia.gantry.gui.SearchPane.TypeList.DefaultView(this);
       }
       public override bool sameObject(object argument, object tag)
       {
          return argument.Equals(tag);
       }
       public override string[] getIconStripNames()
       {
          return new string[]{};
       }
       /// <summary>
       /// Each model type becomes a direct child of a hidden root. A null model or a null type
       /// array gives an empty list.
       /// </summary>
       public override System.Windows.Forms.TreeNode buildTreeNodes()
       {
          System.Windows.Forms.TreeNode parent = new System.Windows.Forms.TreeNode();
          if (m_searchPane.m_model != null)
          {
             com.elrevia.gantry.gui.model.GantryTypeContext[] types = m_searchPane.m_model.getTypes();
             if (types != null)
             {
                for (int i = 0; i < types.Length; i++)
                {
                   object node = m_builder.createNode(types[i]);
                   m_builder.addChild(parent, node);
                }
             } 
          } 
          return parent;
       }
       public override bool getShowRootNodes()
       {
          return false;
       }
       public class DefaultView : com.elrevia.tormelin.gui.view.TreeNodeView
       {
          private com.elrevia.gantry.gui.SearchPane.TypeList m_list;
          public DefaultView(com.elrevia.gantry.gui.SearchPane.TypeList list)
          {
             m_list = list;
          }
          public virtual string getText(object userObject)
          {
             if (userObject == null)
             {
                return EMPTY;
             } 
             return userObject.ToString();
          }
          public virtual bool isBold(object userObject)
          {
             return false;
          }
          public virtual object getNodeType(object userObject)
          {
             return null;
          }
       }
    }
    /// <summary>
    /// A 3D-bordered label reporting a preferred height of 2 pixels. The layout engine stretches it
    /// horizontally as a separator beside the context label.
    /// </summary>
    private class Line : System.Windows.Forms.Label, com.elrevia.tormelin.gui.SizableComponent
    {
       public Line(SearchPane aSearchPane)
       {
          this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
       }
       public virtual System.Drawing.Size getPreferredSize()
       {
          return new System.Drawing.Size(this.Size.Width, 2);
       }
    }
    private class SizableComboBox : System.Windows.Forms.ComboBox, com.elrevia.tormelin.gui.SizableComponent
    {
       public SizableComboBox(SearchPane aSearchPane)
       {
       }
       /// <summary>
       /// Preferred width is the widest item's measured text plus 25 pixels, keeping the current
       /// height. For example, a widest item of 80 pixels gives a width of 105. With no items, zero
       /// widths or a measuring exception, the current size is returned, and the Graphics object is
       /// disposed in every case.
       /// </summary>
       public virtual System.Drawing.Size getPreferredSize()
       {
          System.Drawing.Size ssize = this.Size;
          System.Drawing.Graphics graphics = null;
          try
          {
             graphics = this.CreateGraphics();
             System.Drawing.Font font = this.Font;
             int maxWidth = 0;
             for (int i = 0; i < this.Items.Count; i++)
             {
                object o = this.Items[i];
                string str = o.ToString();
                int width = com.ms.vjsharp.util.Utilities.floatToInt(graphics.MeasureString(str, font).Width);
                if (width > maxWidth)
                {
                   maxWidth = width;
                } 
             }
             if (maxWidth > 0)
             {
                maxWidth += 25;
                return new System.Drawing.Size(maxWidth, this.Size.Height);
             } 
             else

                return ssize;
          } 
          catch (System.Exception)
          {
             return ssize;
          } 
          finally
          {
             if (graphics != null)
             {
                graphics.Dispose();
             }
          }
       }
    }
    /// <summary>
    /// Page-size entry for m_pageBox. Its text comes from a resource format. Equals compares only
    /// the page size, so a new instance with the same size selects an existing list item.
    /// </summary>
    private class PageSizeObject
    {
       private int m_pageSize;
       private string m_pageDisplay;
       public PageSizeObject(SearchPane aSearchPane, int pageSize)
       {
          m_pageSize = -1;
          m_pageDisplay = EMPTY;
          m_pageSize = pageSize;
          string key;
          object[] args;
          key = ResIDs.GANTRY_SEARCH_PANE_PAGE_RESULTS_DISPLAY; args = new object[1]; args[0] = new java.lang.Integer(m_pageSize);
          m_pageDisplay = Res.formatKey(key, args);
       }
       public virtual int getPageSize()
       {
          return m_pageSize;
       }
       public override string ToString()
       {
          return m_pageDisplay;
       }
       public override bool Equals(object b)
       {
          if (b != null)
          {
             if (b is com.elrevia.gantry.gui.SearchPane.PageSizeObject)
             {
                return this.getPageSize() == ((com.elrevia.gantry.gui.SearchPane.PageSizeObject)b).getPageSize();
             } 
          } 
          return false;
       }
    }
    private const string EMPTY = "";
    private System.Windows.Forms.ComboBox m_searchBox;
    private System.Windows.Forms.Button m_searchBtn;
    private System.Windows.Forms.Button m_helpBtn;
    private System.Windows.Forms.CheckBox m_tipRevChk;
    private System.Windows.Forms.ComboBox m_pageBox;
    private System.Windows.Forms.Label m_contextLbl;
    private com.elrevia.gantry.gui.SearchPane.Line m_line;
    private System.Windows.Forms.RadioButton m_allContainersBtn;
    private System.Windows.Forms.RadioButton m_selContainersBtn;
    private System.Windows.Forms.RadioButton m_allTypesBtn;
    private System.Windows.Forms.RadioButton m_selTypesBtn;
    private System.Windows.Forms.UserControl m_radioControl;
    private com.elrevia.gantry.gui.SearchPane.TypeList m_typesList;
    private com.elrevia.gantry.gui.SearchPane.ContainerTree m_tree;
    /// <summary>
    /// Every search, listener, history and tree-building call reads this model.
    /// </summary>
    private com.elrevia.gantry.gui.model.GantrySearchModel m_model = null;
    /// <summary>
    /// Search text waiting for a successful credential check, then reset to null.
    /// </summary>
    private string m_initialString = null;
    /// <summary>
    /// True until the first paint starts the one-time credential check.
    /// </summary>
    private bool m_initialShow = true;
    private com.elrevia.tormelin.gui.model.ErrorHandler m_handler;
    /// <summary>
    /// Scope set by setTormeLinScopeOptions. The GUID is matched against container server GUIDs
    /// when the tree is built, and it is sent with searches limited to selected containers.
    /// </summary>
    private string m_currentGUID = null;
    private string m_currentProjectName = null;
    private string m_currentViewName = null;


 }

}
