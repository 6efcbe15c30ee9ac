/*
 * A Windows Forms user control for browsing, creating, editing, saving under a new name, resetting
 * and deleting the filters held by a FilterAndQueryManager. Selecting a row in the list
 * (rowChanged) makes that filter m_current and a fresh copy of it m_copy. The Fields, Sort, Query
 * and Context dialogs change only m_copy, and setValues then redraws the description group.
 * Pending edits go back to the manager through updateFilter when the selection moves and when
 * isValidInput runs. The manager must be supplied through setMananger, which loads the list, and
 * setView supplies the view used when every filter has been deleted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.tormelin;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui;

namespace com.elrevia.tormelin.gui
{
    /// <summary>
    /// Implements InputValidator so a host dialog can call isValidInput, which commits the edited
    /// copy of the selected filter before the host accepts.
    /// </summary>
    public class FilterComponent : System.Windows.Forms.UserControl, InputValidator
    {
        /// <summary>
        /// Used to clear the text areas and as the renderer's display text for items that are not
        /// filters.
        /// </summary>
        private const string EMPTY = "";
        private System.Windows.Forms.Button m_new = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button m_save = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button m_delete = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button m_reset = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button m_accessRights = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button m_fields = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button m_sort = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button m_query = new System.Windows.Forms.Button();
        private System.Windows.Forms.Button m_context = new System.Windows.Forms.Button();
        private System.Windows.Forms.CheckBox m_public = new System.Windows.Forms.CheckBox();
        private SizableTextBox m_fieldsArea = new SizableTextBox();
        private SizableTextBox m_sortArea = new SizableTextBox();
        private SizableTextBox m_queryArea = new SizableTextBox();
        private SizableTextBox m_contextArea = new SizableTextBox();
        private System.Windows.Forms.GroupBox m_descBox = new System.Windows.Forms.GroupBox();
        /// <summary>
        /// Single-select list whose focused-row changes drive rowChanged; its items are the
        /// manager's Filter objects.
        /// </summary>
        private List m_filterList = new List();

        /// <summary>
        /// m_current is the manager's instance for the selected row, and m_copy is the working copy
        /// the dialogs edit; rowChanged and deleteClick always set or clear the two together.
        /// </summary>
        private Filter m_current = null;
        private Filter m_copy = null;
        private com.tormelin.View m_view = null;
        private FilterAndQueryManager m_manager = null;
        private ErrorHandlerImpl m_handler = null;
        /// <summary>
        /// Raised around programmatic refresh and reselection so rowChanged does not call
        /// updateFilter while the list is being rebuilt.
        /// </summary>
        private bool m_adjusting = false;

        public FilterComponent()
        {
            InitializeComponent();

            m_handler = new ErrorHandlerImpl(this);

            // layout constraints
            FormLayoutEngine fle = new FormLayoutEngine();
            // Constraints are one comma-separated string; largestLength returns the name of the
            // widest of the four buttons, so every text area starts 6 px right of that button, and
            // lineUp right-aligns the buttons. Each area's top matches its button and sits 6 px
            // below the area above it, while the fields area ends 3 px below the Public checkbox.
            fle.setConstraints("m_fields.left=form.left+9," + "m_fields.top=form.top+18," + "m_public.left=m_fields.left," + "m_public.top=m_fields.bottom+12," + "m_fieldsArea.left=" +
                               UIUtils.largestLength(new System.Windows.Forms.Control[4] { m_fields, m_sort, m_query, m_context }) + ".right+6," +
                               "m_fieldsArea.right=form.right-9,m_fieldsArea.top=m_fields.top,m_fieldsArea.bottom=m_public.bottom+3," + "m_sort.left=m_fields.left,m_sort.top=m_fieldsArea.bottom+6,m_sortArea.left=m_fieldsArea.left," +
                               "m_sortArea.right=m_fieldsArea.right,m_sortArea.top=m_sort.top,m_query.left=m_fields.left," + "m_query.top=m_sortArea.bottom+6,m_queryArea.left=m_fieldsArea.left,m_queryArea.top=m_query.top," +
                               "m_queryArea.right=m_fieldsArea.right,m_context.left=m_fields.left,m_context.top=m_queryArea.bottom+6," + "m_contextArea.left=m_fieldsArea.left,m_contextArea.right=m_fieldsArea.right,m_contextArea.top=m_context.top," +
                               UIUtils.lineUp(new System.Windows.Forms.Control[4] { m_fields, m_sort, m_query, m_context }, "right"));

            // This engine lays out the children of the description group box.
            fle.SetEnabled(m_descBox, true);

            FormLayoutEngine fle2 = new FormLayoutEngine();
            // The second engine lays out the control itself: the buttons stack 3 px apart down the
            // right edge, left-aligned by lineUp, and the list fills the space up to 6 px left of
            // the widest button. The description box spans the bottom, and the list stops 6 px
            // above it.
            fle2.setConstraints("m_filterList.left=form.left,m_filterList.top=form.top," + "m_new.right=form.right,m_new.top=form.top," + "m_save.right=form.right,m_save.top=m_new.bottom+3,m_delete.right=form.right," +
                                "m_delete.top=m_save.bottom+3,m_reset.right=form.right,m_reset.top=m_delete.bottom+3,m_accessRights.right=form.right,m_accessRights.top=m_reset.bottom+3," +
                                UIUtils.lineUp(new System.Windows.Forms.Control[] { m_new, m_save, m_delete, m_reset, m_accessRights }, "left") + ",m_filterList.right=" +
                                UIUtils.largestLength(new System.Windows.Forms.Control[] { m_new, m_save, m_delete, m_reset, m_accessRights }) + ".left-6," + "m_descBox.left=form.left,m_descBox.right=form.right,m_descBox.bottom=form.bottom," +
                                "m_filterList.bottom=m_descBox.top-6");

            fle2.SetEnabled(this, true);
            // Hidden until setMananger finds that the manager's type supports filter rights.
            m_accessRights.Visible = false;
        }

        public virtual void setView(com.tormelin.View view)
        {
            this.m_view = view;
        }

        /// <summary>
        /// Visibility is reset to hidden before checking, so switching to a manager without rights
        /// support, or to null, hides the button; refreshList then reloads the list, or empties it
        /// for a null manager.
        /// </summary>
        public virtual void setMananger(FilterAndQueryManager manager)
        {
            this.m_manager = manager;
            m_accessRights.Visible = false;
            if (m_manager != null)
            {
                com.tormelin.Type type = m_manager.getType();
                if (type != null && AccessRightsVersions.isFilterRightsSupported(type))
                {
                    m_accessRights.Visible = true;
                }
            }
            this.refreshList();
        }

        /// <summary>
        /// Returns null when no row is selected, which rowChanged and setValues rely on.
        /// </summary>
        public virtual Filter getSelectedFilter()
        {
            return (Filter)m_filterList.getSingleSelection();
        }

        /// <summary>
        /// Selects the manager's own instance with the same ID, so a filter returned by create or
        /// save-as is matched after refreshList rebuilds the list. filter must be non-null, and
        /// nothing happens without a manager.
        /// </summary>
        public virtual void setSelectedFilter(Filter filter)
        {
            if (m_manager != null)
            {
                m_filterList.selectObject(m_manager.getFilter(filter.getID()));
            }
        }

        public virtual FilterAndQueryManager getManager()
        {
            return m_manager;
        }

        /// <summary>
        /// First commits m_copy into m_current, using the checkbox's public flag and reporting
        /// problems through m_handler; a null result fails validation. It then makes sure some
        /// filter is selected even if the list is now empty.
        /// </summary>
        public virtual bool isValidInput()
        {
            if (m_current != null)
            {
                Filter newFilter = m_manager.updateFilter(m_current, m_copy, m_public.Checked, m_handler, true);
                if (newFilter != null)
                {
                    // The refresh and reselection run under m_adjusting so the resulting row
                    // change does not commit the old m_current a second time.
                    m_adjusting = true;
                    refreshList();
                    setSelectedFilter(newFilter);
                    m_adjusting = false;
                }
                else
                {
                    return false;
                }
            }
            // An empty filter array is the case where the user deleted every filter during this
            // session.
            Filter[] filters = m_manager.getFilters();
            if (filters.Length == 0)
            {
                //user deleted all filters
                //must set a valid filter
                Filter filter = m_manager.getValidDisplayableFilter(m_view);
                m_adjusting = true;
                refreshList();
                setSelectedFilter(filter);
                m_adjusting = false;
            }
            return true;
        }

        /// <summary>
        /// Asks the manager to refresh before reading getFilters, so the list shows its latest
        /// state; callers that reselect afterwards raise m_adjusting around both steps.
        /// </summary>
        private void refreshList()
        {
            if (this.m_manager != null)
            {
                this.m_manager.refresh();
                m_filterList.setListData((object[])this.m_manager.getFilters());
            }
            else
            {
                m_filterList.setListData((object[])new Filter[0]);
            }
        }

        /// <summary>
        /// Driven by m_copy, not the selection: with a copy, the edit buttons are enabled and the
        /// description areas show the copy's settings, and without one everything is disabled and
        /// cleared.
        /// </summary>
        private void setValues()
        {
            if (m_copy != null)
            {
                m_save.Enabled = true;
                m_delete.Enabled = true;
                Filter filter = getSelectedFilter();
                bool isPublic = false;
                if (filter != null)
                    isPublic = filter.isPublic();
                // Access rights can only be edited for a public filter; with no selection the flag
                // stays false.
                m_accessRights.Enabled = isPublic;
                m_fields.Enabled = true;
                // The checkbox is always disabled, so its value comes only from rowChanged, which
                // copies m_current's public flag.
                m_public.Enabled = false;
                m_sort.Enabled = true;
                m_query.Enabled = true;
                com.tormelin.Type type = m_manager.getType();
                // The context button and context text apply only when the manager's type is a File
                // type.
                bool isFileType = (type != null && type is com.tormelin.File.Type);
                m_context.Enabled = isFileType;
                // Reset is offered only while the working copy has unsaved changes.
                m_reset.Enabled = m_copy.isDirty();
                m_fieldsArea.Text = SDKDisplayNames.getFilterColumnString(m_copy);
                m_sortArea.Text = SDKDisplayNames.getFilterGroupSortString(m_copy);
                m_contextArea.Text = SDKDisplayNames.getFilterContextString(m_copy);
                if (type != null)
                {
                    // -1 stands for "no query". If the copy's query has ID 7 and the type has no
                    // query 7, a warning is shown and the area reads the "off" text; if the type
                    // has it, the query's name is shown.
                    int q = m_copy.getQuery() != null ? m_copy.getQuery().getID() : -1;
                    if (q != -1)
                    {
                        if (!type.hasQuery(q))
                        {
                            m_handler.handleMessage(null, Res.getString(ResIDs.UNKNOWN_QUERY_WARNING_MESSAGE), null, 0, 0, 0);
                            m_queryArea.Text = Res.getString(ResIDs.OPTION_OFF);
                        }
                        else
                        {
                            Query query = type.getQuery(q);
                            m_queryArea.Text = query.getName();
                        }
                    }
                    else
                    {
                        m_queryArea.Text = Res.getString(ResIDs.OPTION_OFF);
                    }
                }
                else
                {
                    m_queryArea.Text = Res.getString(ResIDs.OPTION_OFF);
                }
                // For non-file types this clears the context text assigned above.
                if (isFileType)
                {
                    m_contextArea.Text = SDKDisplayNames.getFilterContextString(m_copy);
                }
                else
                {
                    m_contextArea.Text = EMPTY;
                }
            }
            else
            {
                // No selection: all edit buttons are disabled, the checkbox is unchecked and every
                // description area is cleared.
                m_save.Enabled = false;
                m_delete.Enabled = false;
                m_accessRights.Enabled = false;
                m_reset.Enabled = false;
                m_fields.Enabled = false;
                m_public.Checked = false;
                m_public.Enabled = false;
                m_sort.Enabled = false;
                m_query.Enabled = false;
                m_context.Enabled = false;
                m_fieldsArea.Text = EMPTY;
                m_sortArea.Text = EMPTY;
                m_queryArea.Text = EMPTY;
                m_contextArea.Text = EMPTY;
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // m_new
            // 
            this.m_new.TabIndex = 13;
            this.m_new.Name = "m_new";
            this.m_new.Text = Res.getActionInfo(ResIDs.FILTER_DIALOG_NEW_BUTTON_ACTION).getText();
            this.m_new.Click += new System.EventHandler(this.newClick);
            // 
            // m_save
            // 
            this.m_save.TabIndex = 14;
            this.m_save.Name = "m_save";
            this.m_save.Text = Res.getActionInfo(ResIDs.FILTER_DIALOG_SAVE_AS_BUTTON_ACTION).getText();
            this.m_save.Enabled = false;
            this.m_save.Click += new System.EventHandler(this.saveClick);
            // 
            // m_delete
            // 
            this.m_delete.TabIndex = 15;
            this.m_delete.Name = "m_delete";
            this.m_delete.Text = Res.getActionInfo(ResIDs.FILTER_DIALOG_DELETE_BUTTON_ACTION).getText();
            this.m_delete.Enabled = false;
            this.m_delete.Click += new System.EventHandler(this.deleteClick);
            // 
            // m_reset
            // 
            this.m_reset.TabIndex = 16;
            this.m_reset.Name = "m_reset";
            this.m_reset.Text = Res.getActionInfo(ResIDs.FILTER_DIALOG_RESET_BUTTON_ACTION).getText();
            this.m_reset.Enabled = false;
            this.m_reset.Click += new System.EventHandler(this.resetClick);
            // 
            // m_accessRights
            // 
            this.m_accessRights.TabIndex = 17;
            this.m_accessRights.Name = "m_accessRights";
            this.m_accessRights.Text = Res.getActionInfo(ResIDs.FILTER_DIALOG_ACCESS_RIGHTS_BUTTON_ACTION).getText();
            this.m_accessRights.Enabled = false;
            this.m_accessRights.Click += new System.EventHandler(this.accessRightsClick);
            // 
            // m_fields
            // 
            this.m_fields.TabIndex = 1;
            this.m_fields.Name = "m_fields";
            this.m_fields.Text = Res.getActionInfo(ResIDs.FILTER_DIALOG_FIELDS_BUTTON_ACTION).getText();
            this.m_fields.Enabled = false;
            this.m_fields.Click += new System.EventHandler(this.fieldsClick);
            // 
            // m_sort
            // 
            this.m_sort.TabIndex = 3;
            this.m_sort.Name = "m_sort";
            this.m_sort.Text = Res.getActionInfo(ResIDs.FILTER_DIALOG_SORT_GROUP_BUTTON_ACTION).getText();
            this.m_sort.Enabled = false;
            this.m_sort.Click += new System.EventHandler(this.sortClick);
            // 
            // m_query
            // 
            this.m_query.TabIndex = 5;
            this.m_query.Name = "m_query";
            this.m_query.Text = Res.getActionInfo(ResIDs.FILTER_DIALOG_QUERY_BUTTON_ACTION).getText();
            this.m_query.Enabled = false;
            this.m_query.Click += new System.EventHandler(this.queryClick);
            // 
            // m_context
            // 
            this.m_context.TabIndex = 7;
            this.m_context.Name = "m_context";
            this.m_context.Text = Res.getActionInfo(ResIDs.FILTER_DIALOG_CONTEXT_BUTTON_ACTION).getText();
            this.m_context.Enabled = false;
            this.m_context.Click += new System.EventHandler(this.contextClick);
            // 
            // m_public
            // 
            this.m_public.TabIndex = 9;
            this.m_public.Name = "m_public";
            this.m_public.Text = Res.getActionInfo(ResIDs.FILTER_DIALOG_PUBLIC_CHECKBOX_ACTION).getText();
            // 
            // m_fieldsArea
            // 
            this.m_fieldsArea.TabIndex = 2;
            this.m_fieldsArea.Name = "m_fieldsArea";
            this.m_fieldsArea.set_ReadOnly(true, this);
            this.m_fieldsArea.Multiline = true;
            // 
            // m_sortArea
            // 
            this.m_sortArea.TabIndex = 4;
            this.m_sortArea.Name = "m_sortArea";
            this.m_sortArea.set_ReadOnly(true, this);
            this.m_sortArea.Multiline = true;
            this.m_sortArea.setPreferredSize(new Size(100, 40));
            // 
            // m_queryArea
            // 
            this.m_queryArea.TabIndex = 6;
            this.m_queryArea.Name = "m_queryArea";
            this.m_queryArea.set_ReadOnly(true, this);
            this.m_queryArea.Multiline = true;
            this.m_queryArea.setPreferredSize(new Size(100, 40));
            // 
            // m_contextArea
            // 
            this.m_contextArea.TabIndex = 8;
            this.m_contextArea.Name = "m_contextArea";
            this.m_contextArea.set_ReadOnly(true, this);
            this.m_contextArea.Multiline = true;
            this.m_contextArea.setPreferredSize(new Size(100, 40));
            // 
            // m_filterList
            // 
            this.m_filterList.TabIndex = 12;
            this.m_filterList.Name = "m_filterList";
            this.m_filterList.setMultiSelect(false);
            this.m_filterList.setListRenderer(new FilterListRenderer(this));
            this.m_filterList.addFocusedRowChanged(new FocusedRowChangedEventHandler(this.rowChanged));
            // 
            // m_descBox
            // 
            this.m_descBox.TabIndex = 10;
            this.m_descBox.Name = "m_descBox";
            this.m_descBox.Text = Res.getString(ResIDs.DESCRIPTION_TITLE_BORDER);
            this.m_descBox.Controls.Add((System.Windows.Forms.Control)this.m_fields);
            this.m_descBox.Controls.Add((System.Windows.Forms.Control)this.m_fieldsArea);
            this.m_descBox.Controls.Add((System.Windows.Forms.Control)this.m_public);
            this.m_descBox.Controls.Add((System.Windows.Forms.Control)this.m_sort);
            this.m_descBox.Controls.Add((System.Windows.Forms.Control)this.m_sortArea);
            this.m_descBox.Controls.Add((System.Windows.Forms.Control)this.m_query);
            this.m_descBox.Controls.Add((System.Windows.Forms.Control)this.m_queryArea);
            this.m_descBox.Controls.Add((System.Windows.Forms.Control)this.m_context);
            this.m_descBox.Controls.Add((System.Windows.Forms.Control)this.m_contextArea);
            // 
            // FilterComponent
            // 
            this.Controls.Add((System.Windows.Forms.Control)this.m_filterList);
            this.Controls.Add((System.Windows.Forms.Control)this.m_new);
            this.Controls.Add((System.Windows.Forms.Control)this.m_save);
            this.Controls.Add((System.Windows.Forms.Control)this.m_delete);
            this.Controls.Add((System.Windows.Forms.Control)this.m_reset);
            this.Controls.Add((System.Windows.Forms.Control)this.m_accessRights);
            this.Controls.Add((System.Windows.Forms.Control)this.m_descBox);
            this.Name = "FilterComponent";
            this.Size = new System.Drawing.Size(450, 400);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Commits the current filter's edits first, and opens no dialog if that fails.
        /// NewFilterValidator creates the filter and selects it when the dialog is confirmed.
        /// </summary>
        private void newClick(object sender, System.EventArgs e)
        {
            try
            {
                if (!isValidInput())
                    return;

                if (m_manager == null)
                    return;

                FilterNameComponent fnc = new FilterNameComponent();
                OkCancelDialog okd = new OkCancelDialog(Res.getString(ResIDs.NEW_FILTER_DIALOG_TITLE));
                okd.addCenterControl(fnc);
                okd.setInputValidator(new NewFilterValidator(this, fnc));
                okd.ShowDialog(this);
                okd.Dispose();
            }
            catch (Exception ex)
            {
                // Every exception raised while validating or showing the dialog is passed to the
                // error handler rather than thrown from the click.
                m_handler.handleError(null, null, ex, null, null, 0, 0, 1);
            }
            return;
        }

        /// <summary>
        /// The name dialog is prefilled with the current filter's name and public flag.
        /// SaveFilterAsValidator passes both m_current and the edited m_copy to saveFilterAs.
        /// </summary>
        private void saveClick(object sender, System.EventArgs e)
        {
            try
            {
                if (m_current != null && m_copy != null)
                {
                    FilterNameComponent fnc = new FilterNameComponent();
                    fnc.setName(m_current.getName());
                    fnc.setPublic(m_current.isPublic());
                    OkCancelDialog okd = new OkCancelDialog(Res.getString(ResIDs.SAVE_FILTER_DIALOG_TITLE));
                    okd.addCenterControl(fnc);
                    okd.setInputValidator(new SaveFilterAsValidator(this, fnc));
                    okd.ShowDialog(this);
                    okd.Dispose();
                }
            }
            catch (Exception ex)
            {
                m_handler.handleError(null, null, ex, null, null, 0, 0, 1);
            }
        }

        /// <summary>
        /// The deleted filter's references are cleared before the refresh, so no stale m_current
        /// remains if no row ends up selected afterwards.
        /// </summary>
        private void deleteClick(object sender, System.EventArgs e)
        {
            try
            {
                if (m_current != null)
                {
                    m_manager.deleteFilter(m_current, m_handler);
                    m_adjusting = true;

                    m_current = null;
                    m_copy = null;
                    refreshList();
                    m_adjusting = false;
                }
            }
            catch (Exception ex)
            {
                m_handler.handleError(null, null, ex, null, null, 0, 0, 1);
            }
        }

        /// <summary>
        /// The row index is captured before the reset, and the same position is reselected after
        /// the list is rebuilt, under m_adjusting so the reset state is not overwritten.
        /// </summary>
        private void resetClick(object sender, System.EventArgs e)
        {
            if (m_current != null)
            {
                int row = m_filterList.getSelectedRow();
                m_manager.resetFilter(m_current);
                m_adjusting = true;

                refreshList();
                m_filterList.selectRow(row);
                m_adjusting = false;
            }
        }

        /// <summary>
        /// Opens the access rights viewer for the current filter against the server of the filter's
        /// type.
        /// </summary>
        private void accessRightsClick(object sender, System.EventArgs e)
        {
            if (m_current != null)
            {
                try
                {
                    AccessRightsActionUtils.showAccessRightsViewer(this, m_current, m_current.getType().getServer());
                }
                catch (Exception ex)
                {
                    m_handler.handleError(null, null, ex, null, null, 0, 0, 1);
                }
            }
        }

        /// <summary>
        /// The chooser model is loaded from m_copy and written back only when the dialog returns
        /// OK; setValues then redraws the fields text and the Reset button's state.
        /// </summary>
        private void fieldsClick(object sender, System.EventArgs e)
        {
            if (m_current != null)
            {
                PropertyChooserComponent propCompo = new PropertyChooserComponent();
                propCompo.getPropertyChooserModel().initFromFilter(m_copy);
                propCompo.fireModelChanged();
                OkCancelDialog okd = new OkCancelDialog(Res.getString(ResIDs.SHOW_FIELDS_DIALOG_TITLE));
                okd.addCenterControl(propCompo);
                okd.ShowDialog(this);
                if (okd.getIsOK())
                {
                    // set the columns back
                    propCompo.getPropertyChooserModel().updateFilter(m_copy);
                    setValues();
                }
                okd.Dispose();
            }
        }

        /// <summary>
        /// Edits the copy's groupings with a sort-and-group component initialised from the copy's
        /// type; cancelling leaves m_copy unchanged.
        /// </summary>
        private void sortClick(object sender, System.EventArgs e)
        {
            if (m_current != null)
            {
                Filter.Grouping[] groupings = m_copy.getGroupings();
                SortAndGroupComponent sortCompo = new SortAndGroupComponent();
                sortCompo.initFromType(m_copy.getType());
                sortCompo.setSelectedInfo(groupings);
                OkCancelDialog okd = new OkCancelDialog(Res.getString(ResIDs.SORT_AND_GROUP_DIALOG_TITLE));
                okd.addCenterControl(sortCompo);
                okd.ShowDialog(this);
                if (okd.getIsOK())
                {
                    m_copy.setGroupings(sortCompo.getSelectedInfo());
                    setValues();
                }
                okd.Dispose();
            }
        }

        /// <summary>
        /// QueriesComponent receives the manager and view and also validates the dialog. If the
        /// copy refers to a query ID the type no longer has, a warning is shown and the dialog is
        /// not opened.
        /// </summary>
        private void queryClick(object sender, System.EventArgs e)
        {
            if (m_current != null)
            {
                QueriesComponent qComp = new QueriesComponent();
                qComp.setManager(m_manager);
                qComp.setView(m_view);
                com.tormelin.Type type = m_manager.getType();
                int id = m_copy.getQuery() != null ? m_copy.getQuery().getID() : -1;
                if (id != -1)
                {
                    if (type != null && !type.hasQuery(id))
                    {
                        m_handler.handleMessage(null, Res.getString(ResIDs.UNKNOWN_QUERY_WARNING_MESSAGE), null, 0, 0, 0);
                        return;
                    }

                    if (type != null)
                    {
                        Query query = type.getQuery(id);
                        // The current query is preselected only when the manager has a type to
                        // resolve the ID against.
                        qComp.selectQuery(query);
                    }
                }
                OkCancelDialog okd = new OkCancelDialog(Res.getString(ResIDs.QUERIES_DIALOG_TITLE));
                okd.addCenterControl(qComp);
                okd.setInputValidator(qComp);
                okd.ShowDialog(this);
                if (okd.getIsOK())
                {
                    // The chosen query replaces the copy's query only on OK, and setValues then
                    // shows its name or the "off" text.
                    m_copy.setQuery(qComp.getSelectedQuery());
                    setValues();
                }
                okd.Dispose();
            }
        }

        /// <summary>
        /// Does nothing unless the manager's type is a File type, matching the rule setValues uses
        /// to enable the button.
        /// </summary>
        private void contextClick(object sender, System.EventArgs e)
        {
            com.tormelin.Type type = m_manager.getType();
            if (type != null && type is com.tormelin.File.Type)
            {
                if (m_current != null)
                {
                    FilterContextComponent filterContextCpt = new FilterContextComponent();
                    // The dialog starts from the copy's current context ID, and the chosen context
                    // is stored back on the copy only on OK.
                    filterContextCpt.setContext(m_copy.getContext().getID());
                    OkCancelDialog okd = new OkCancelDialog(Res.getString(ResIDs.FILTER_CONTEXT_DIALOG_TITLE));
                    okd.addCenterControl(filterContextCpt);
                    okd.ShowDialog(this);
                    if (okd.getIsOK())
                    {
                        m_copy.setContext(filterContextCpt.getContext());
                        setValues();
                    }
                    okd.Dispose();
                }
            }
        }

        /// <summary>
        /// When the user moves the selection, the previous filter's pending edits are committed
        /// before switching; during programmatic refreshes m_adjusting skips that commit. The newly
        /// selected filter then gets a fresh working copy.
        /// </summary>
        private void rowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            if (!m_adjusting)
            {
                if (m_current != null)
                {
                    Filter newFilter = m_manager.updateFilter(m_current, m_copy, m_public.Checked, m_handler, true);
                }
            }

            Filter selected = (Filter)m_filterList.getSingleSelection();
            if (selected != null)
            {
                m_current = selected;
                m_copy = (Filter)m_current.copy();
            }
            else
            {
                m_current = null;
                m_copy = null;
            }
            // setValues runs before the checkbox is set, because its no-selection branch unchecks
            // it; the checkbox then shows the new current filter's public flag.
            setValues();
            if (m_current != null)
                m_public.Checked = m_current.isPublic();
        }

        /// <summary>
        /// Renders list rows: private filters get the private icon and public ones the public icon,
        /// and items that are not filters get no icon.
        /// </summary>
        public class FilterListRenderer : ListRenderer
        {
            private FilterComponent m_owner;
            public virtual IconInfo getIcon(Object item)
            {
                if (item != null && item is Filter)
                {
                    if (!((Filter)item).isPublic())
                        return FilterQueryIcons.getPrivateIcon();
                    else
                        return FilterQueryIcons.getPublicIcon();
                }
                else
                {
                    return null;
                }
            }

            /// <summary>
            /// A filter with unsaved changes is shown through the FILTER_RENDERER_FILTER_NAME
            /// format with its name as the argument, and a clean filter is shown by its plain name.
            /// </summary>
            public virtual String getDisplayText(Object item)
            {
                if (item != null && item is Filter)
                {
                    if (((Filter)item).isDirty())
                    {
                        return Res.formatKey(ResIDs.FILTER_RENDERER_FILTER_NAME, new object[] { ((Filter)item).getName() });
                    }
                    else
                    {
                        return ((Filter)item).getName();
                    }
                }
                else
                {
                    return FilterComponent.EMPTY;
                }
            }

            public FilterListRenderer(FilterComponent owner)
            {
                m_owner = owner;
            }
        }

        /// <summary>
        /// Validator for the New dialog: creates a filter from the entered name and public flag and
        /// returns false if the manager returns null. On success the owner's list is rebuilt and
        /// the new filter selected, under m_adjusting.
        /// </summary>
        public class NewFilterValidator : InputValidator
        {
            private FilterComponent m_owner;
            public readonly FilterNameComponent nameComponent;
            public virtual bool isValidInput()
            {
                Filter newFilter = m_owner.m_manager.createFilter(nameComponent.getName(), nameComponent.isPublic(), m_owner.m_handler);
                if(newFilter != null)
                {
                    m_owner.m_adjusting = true;
                    m_owner.refreshList();
                    m_owner.setSelectedFilter(newFilter);
                    m_owner.m_adjusting = false;
                    return true;
                }
                else
                {
                    return false;
                }
            }

            public NewFilterValidator(FilterComponent owner, FilterNameComponent nameComponent)
            {
                m_owner = owner;
                this.nameComponent = nameComponent;
            }
        }

        /// <summary>
        /// Validator for the Save As dialog: saveFilterAs gets the owner's current filter, its
        /// edited copy and the entered name and public flag. A null result keeps validation
        /// failing; otherwise the list is reloaded and the saved filter selected.
        /// </summary>
        public class SaveFilterAsValidator : InputValidator
        {
            private FilterComponent m_owner;
            public readonly FilterNameComponent nameComponent;
            public virtual bool isValidInput()
            {
                Filter newFilter = m_owner.m_manager.saveFilterAs(m_owner.m_current, m_owner.m_copy, nameComponent.getName(), nameComponent.isPublic(), m_owner.m_handler);
                if(newFilter != null)
                {
                    m_owner.m_adjusting = true;
                    m_owner.refreshList();
                    m_owner.setSelectedFilter(newFilter);
                    m_owner.m_adjusting = false;
                    return true;
                }
                else
                {
                    return false;
                }
            }

            public SaveFilterAsValidator(FilterComponent owner, FilterNameComponent nameComponent)
            {
                m_owner = owner;
                this.nameComponent = nameComponent;
            }
        }
    }
}
