/*
 * Provides a WinForms panel for editing a stored query: its name, its public flag, and a tree of
 * logical nodes (AND, OR, NOT) whose leaves are field conditions. setQuery loads a query, copies
 * its node tree into m_tree and fills the field list. Selecting a tree node runs
 * setLogicAndConditionValues, which enables either the logical buttons or the condition buttons
 * and loads a selected condition into the field, operator and value editors. Choosing a field
 * rebuilds the operator list and swaps the value editor in m_valueBox. isValidInput checks the
 * name, public flag and tree before writing the copy back to the query and calling update.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace com.elrevia.tormelin.gui
{
    using com.elrevia.tormelin.gui.model;
    using com.tormelin;
    using com.tormelin.util;
    using Label = System.Windows.Forms.Label;

    public partial class EditQueryComponent : FormLayoutPanel, InputValidator, IButtonExtension
    {
        /// <summary>
        /// Used both as blank text and as the empty constraint string that clears a layout panel's
        /// rules before its controls are swapped.
        /// </summary>
        private const string EMPTY = "";

        /// <summary>
        /// Button fields are named exactly as their Name properties, because the layout constraint
        /// strings in the constructor and in setPossibleValues refer to controls by those names.
        /// </summary>
        private Button m_and, m_or, m_not, m_andOr, m_remove, m_add, m_modify, m_delete, m_view;
        private TormeLinRichTextBox m_name;
        private CheckBox m_public;
        private PropertyComboBoxEx m_fields;
        /// <summary>
        /// Backing model for m_fields; setProperties and showAdvanced replace its property list,
        /// and resetCondition searches it by row to find a condition's field.
        /// </summary>
        private PropertyComboModel m_fieldsModel = new PropertyComboModel();
        private ComboBox m_operator;
        /// <summary>
        /// Only one value editor (this text box, the combo, a numeric field or the date/time panel)
        /// sits in m_valueBox at a time; setPossibleValues picks it from the selected field's type.
        /// </summary>
        private TormeLinRichTextBox m_valueText;
        private ComboBox m_valueCombo;
        /// <summary>
        /// Numeric editors for integer or time-span values, decimal-valued durations, and long
        /// values.
        /// </summary>
        private NumericUpDown m_valueIntField, m_valueDoubleField, m_valueLongField;
        private DateTimePicker m_valueDateChooser, m_valueTimeChooser;
        /// <summary>
        /// Holds the date picker and time picker side by side, so both can be placed in m_valueBox
        /// as one control.
        /// </summary>
        private FormLayoutPanel m_valueDateTimePanel;
        private CheckBox m_advanced, m_showDeleted, m_alpha;
        /// <summary>
        /// Enum values for the selected field in the order they were supplied;
        /// showAlphabeticalEnums switches back to this array when the alphabetical box is cleared.
        /// </summary>
        private ListItem[] m_currentEnums = null;
        /// <summary>
        /// Lazily built sorted copy of m_currentEnums; setPossibleValues sets it back to null
        /// whenever a new enum field is loaded, so the next alphabetical view is rebuilt from that
        /// field's values.
        /// </summary>
        private ListItem[] m_alphaEnums = null;
        private Label m_valueLabel;
        /// <summary>
        /// Container for the value label plus the current value editor; the label is always added
        /// first, so Controls[1] is the editor, which operator_Changed relies on.
        /// </summary>
        private FormLayoutPanel m_valueBox;
        private FormLayoutGroup m_queryGroup, m_logicalGroup, m_conditionalGroup;
        private QueryTree m_tree;
        private Query m_qinfo;
        /// <summary>
        /// Working copy of the query's node tree; the tree control edits this copy and isValidInput
        /// stores it back into m_qinfo only after all checks pass.
        /// </summary>
        private QueryNode m_queryCopy;
        private Type m_type;
        private View m_viewContext;
        /// <summary>
        /// m_advancedProps holds every property after sorting, not only the advanced ones;
        /// m_nonAdvancedProps holds just those whose isAdvanced is false.
        /// </summary>
        private Property[] m_nonAdvancedProps, m_advancedProps;
        /// <summary>
        /// Set to true when saving the query fails, so the owner can read it through
        /// getForceRefreshList.
        /// </summary>
        private bool m_forceRefreshList = false;
        private FormLayoutPanel m_advancedBox;
        /// <summary>
        /// Cached user lists for user-valued fields: every known user, and only users not marked
        /// deleted; both begin with the "no user" and "me" entries.
        /// </summary>
        private ListItem[] m_nonDeletedUsers, m_allUsers;
        /// <summary>
        /// True when the selected field takes its value from m_valueCombo; updateAddEnabled then
        /// requires a combo selection before enabling Add and Modify.
        /// </summary>
        private bool validValueItems = false;
        private ErrorHandlerImpl m_handler;

        /// <summary>
        /// Builds the controls, then lays each group out with constraint strings and tab orders,
        /// and finally sets the button states from the tree's selection.
        /// </summary>
        public EditQueryComponent()
        {
            // The error handler wraps this panel and is passed to every warning and error dialog
            // raised here.
            m_handler = new ErrorHandlerImpl(this);
            Name = "EditQueryComponent";
            // Must run before the setConstraints calls below, since those strings name the
            // controls it creates.
            InitializeComponent();

            // Name label, name box and public checkbox share one row; the tree fills the rest of
            // the group down to its bottom edge.
            m_queryGroup.setConstraints("nameLabel.left=form.left+6, nameLabel.top=form.top+24, " +
                    "m_name.left=nameLabel.right+6, m_name.top=form.top+24, " +
                    "m_public.right=form.right-6, m_public.top=form.top+24, m_name.right=m_public.left-12, " +
                    "m_tree.left=form.left+6, m_tree.top=m_name.bottom+12, " +
                    "m_tree.right=form.right-6, m_tree.bottom=form.bottom-6");

            TabOrder.setTabOrder("nameLabel, m_name, m_public, m_tree", m_queryGroup);

            // The five logical buttons sit in one row, each 6 pixels right of the previous one.
            m_logicalGroup.setConstraints("m_and.left=form.left+6, m_and.top=form.top+24, " +
                    "m_or.left=m_and.right+6, m_or.top=form.top+24, " +
                    "m_not.left=m_or.right+6, m_not.top=form.top+24, " +
                    "m_andOr.left=m_not.right+6, m_andOr.top=form.top+24, " +
                    "m_remove.left=m_andOr.right+6, m_remove.top=form.top+24");

            TabOrder.setTabOrder("m_and, m_or, m_not, m_andOr, m_remove", m_logicalGroup);

            // Field and operator combos take the first and second thirds of the width (33% and
            // 66%), the value box the rest; the checkbox row and the Add, Modify and Delete
            // buttons stack below.
            m_conditionalGroup.setConstraints("fieldLabel.left=form.left+6, fieldLabel.top=form.top+24, " +
                    "m_fields.left=form.left+6, m_fields.top=fieldLabel.bottom+1, m_fields.right=form.33%, " +
                    "operatorLabel.left=m_fields.right+12, operatorLabel.top=form.top+24, " +
                    "m_operator.left=m_fields.right+12, m_operator.top=operatorLabel.bottom+1, m_operator.right=form.66%, " +
                    "m_valueBox.left=m_operator.right+12, m_valueBox.top=form.top+24, m_valueBox.right=form.right-6, " +
                    "m_advancedBox.left=form.left+6, m_advancedBox.top=m_fields.bottom+12, m_advancedBox.right=form.right-6, " +
                    "m_add.left=form.left+6, m_add.top=m_advancedBox.bottom+6, " +
                    "m_modify.left=m_add.right+6, m_modify.top=m_advancedBox.bottom+6, " +
                    "m_delete.left=m_modify.right+6, m_delete.top=m_advancedBox.bottom+6");

            TabOrder.setTabOrder("fieldLabel, m_fields, operatorLabel, m_operator, m_valueBox, m_advancedBox, m_add, m_modify, m_delete", m_conditionalGroup);

            // The three groups stack vertically, 12 pixels apart, with only the condition group
            // stretched to the bottom of the panel.
            setConstraints("m_queryGroup.left=form.left, m_queryGroup.top=form.top, m_queryGroup.right=form.right, " +
                    "m_logicalGroup.left=form.left, m_logicalGroup.top=m_queryGroup.bottom+12, m_logicalGroup.right=form.right, " +
                    "m_conditionalGroup.left=form.left, m_conditionalGroup.top=m_logicalGroup.bottom+12, m_conditionalGroup.right=form.right, " +
                    "m_conditionalGroup.bottom=form.bottom");

            TabOrder.setTabOrder("m_queryGroup, m_logicalGroup, m_conditionalGroup", this);

            // Sets the initial enabled state of the logical and condition buttons from whatever
            // the tree has selected.
            setLogicAndConditionValues();
        }


        /// <summary>
        /// Creates every control, takes its caption from Res, wires its event handlers and adds it
        /// to one of the three groups, with layout suspended until all are in place. The value box
        /// starts with only the label and the text box; other editors are created here but only
        /// placed by setPossibleValues. The integer field spans the full int range, the decimal
        /// field the full decimal range with two decimals. Add, Modify and Delete start disabled
        /// until a field or condition is chosen.
        /// </summary>
        public virtual void InitializeComponent()
        {

            m_queryGroup = new com.elrevia.tormelin.gui.FormLayoutGroup();
            m_logicalGroup = new com.elrevia.tormelin.gui.FormLayoutGroup();
            m_conditionalGroup = new com.elrevia.tormelin.gui.FormLayoutGroup();
            m_queryGroup.SuspendLayout();
            m_logicalGroup.SuspendLayout();
            m_conditionalGroup.SuspendLayout();
            base.SuspendLayout();


            m_view = new System.Windows.Forms.Button();
            m_view.Text = Res.getActionInfo(ResIDs.QUERY_DIALOG_VIEW_AS_TEXT_BUTTON_ACTION).getText();
            m_view.Name = "m_view";
            m_view.Click += new System.EventHandler(this.view_Clicked);


            System.Windows.Forms.Label nameLabel = new System.Windows.Forms.Label();
            nameLabel.Text = Res.getActionInfo(ResIDs.QUERY_NAME_LABEL_ACTION).getText();
            nameLabel.Name = "nameLabel";


            m_name = new com.elrevia.tormelin.gui.TormeLinRichTextBox();
            m_name.MaxLength = 254;
            m_name.Name = "m_name";


            m_public = new System.Windows.Forms.CheckBox();
            m_public.Text = Res.getActionInfo(ResIDs.QUERY_DIALOG_PUBLIC_CHECKBOX_ACTION).getText();
            m_public.Name = "m_public";


            m_tree = new com.elrevia.tormelin.gui.QueryTree();
            m_tree.Name = "m_tree";
            m_tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tree_Selection);


            m_queryGroup.Controls.AddRange(new System.Windows.Forms.Control[] { nameLabel, m_name, m_public, m_tree });
            m_queryGroup.Name = "m_queryGroup";
            m_queryGroup.Text = Res.getString(ResIDs.QUERY_TITLE_BORDER);



            m_and = new System.Windows.Forms.Button();
            m_and.Text = Res.getActionInfo(ResIDs.QUERY_DIALOG_AND_BUTTON_ACTION).getText();
            m_and.Name = "m_and";
            m_and.Click += new System.EventHandler(this.and_Clicked);


            m_or = new System.Windows.Forms.Button();
            m_or.Text = Res.getActionInfo(ResIDs.QUERY_DIALOG_OR_BUTTON_ACTION).getText();
            m_or.Name = "m_or";
            m_or.Click += new System.EventHandler(this.or_Clicked);


            m_not = new System.Windows.Forms.Button();
            m_not.Text = Res.getActionInfo(ResIDs.QUERY_DIALOG_NOT_BUTTON_ACTION).getText();
            m_not.Name = "m_not";
            m_not.Click += new System.EventHandler(this.not_Clicked);


            m_andOr = new System.Windows.Forms.Button();
            m_andOr.Text = Res.getActionInfo(ResIDs.QUERY_DIALOG_AND_OR_NOT_BUTTON_ACTION).getText();
            m_andOr.Name = "m_andOr";
            m_andOr.Click += new System.EventHandler(this.andOr_Clicked);


            m_remove = new System.Windows.Forms.Button();
            m_remove.Text = Res.getActionInfo(ResIDs.QUERY_DIALOG_REMOVE_BUTTON_ACTION).getText();
            m_remove.Name = "m_remove";
            m_remove.Click += new System.EventHandler(this.remove_Clicked);


            m_logicalGroup.Name = "m_logicalGroup";
            m_logicalGroup.Text = Res.getString(ResIDs.LOGICAL_NODE_TITLE_BORDER);
            m_logicalGroup.Controls.AddRange(new System.Windows.Forms.Control[] { m_and, m_or, m_not, m_andOr, m_remove });


            System.Windows.Forms.Label fieldLabel = new System.Windows.Forms.Label();
            fieldLabel.Text = Res.getActionInfo(ResIDs.QUERY_FIELD_LABEL_ACTION).getText();
            fieldLabel.Name = "fieldLabel";


            m_fields = new PropertyComboBoxEx();
            m_fields.setTableModel(m_fieldsModel);
            m_fields.SelectedIndexChanged += new System.EventHandler(this.fields_Changed);
            m_fields.Name = "m_fields";


            System.Windows.Forms.Label operatorLabel = new System.Windows.Forms.Label();
            operatorLabel.Text = Res.getActionInfo(ResIDs.QUERY_OPERATOR_LABEL_ACTION).getText();
            operatorLabel.Name = "operatorLabel";


            m_operator = new System.Windows.Forms.ComboBox();
            m_operator.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            m_operator.SelectedIndexChanged += new System.EventHandler(this.operator_Changed);
            m_operator.Name = "m_operator";


            m_valueLabel = new System.Windows.Forms.Label();
            m_valueLabel.Text = Res.getActionInfo(ResIDs.QUERY_VALUE_LABEL_ACTION).getText();
            m_valueLabel.Name = "m_valueLabel";


            m_valueText = new com.elrevia.tormelin.gui.TormeLinRichTextBox();
            m_valueText.Name = "m_valueText";


            m_valueCombo = new System.Windows.Forms.ComboBox();
            m_valueCombo.Name = "m_valueCombo";
            m_valueCombo.SelectedIndexChanged += new System.EventHandler(this.value_Changed);


            m_valueIntField = new System.Windows.Forms.NumericUpDown();
            m_valueIntField.Name = "m_valueIntField";
            m_valueIntField.Minimum = int.MinValue;
            m_valueIntField.Maximum = int.MaxValue;


            m_valueDoubleField = new System.Windows.Forms.NumericUpDown();
            m_valueDoubleField.Name = "m_valueDoubleField";
            m_valueDoubleField.Minimum = decimal.MinValue;
            m_valueDoubleField.Maximum = decimal.MaxValue;
            m_valueDoubleField.DecimalPlaces = 2;


            m_valueLongField = new System.Windows.Forms.NumericUpDown();
            m_valueLongField.Name = "m_valueLongField";
            m_valueLongField.Minimum = long.MinValue;
            m_valueLongField.Maximum = long.MaxValue;
            m_valueLongField.DecimalPlaces = 2;


            m_valueDateChooser = new System.Windows.Forms.DateTimePicker();
            m_valueDateChooser.ShowUpDown = true;
            m_valueDateChooser.Format = DateTimePickerFormat.Short;
            m_valueDateChooser.Name = "m_valueDateChooser";
            m_valueDateChooser.Size = new Size(80, 20); ;


            m_valueTimeChooser = new System.Windows.Forms.DateTimePicker();
            m_valueTimeChooser.ShowUpDown = true;
            m_valueTimeChooser.Format = DateTimePickerFormat.Time;
            m_valueTimeChooser.Name = "m_valueTimeChooser";
            m_valueTimeChooser.Size = new Size(80, 20);


            m_valueDateTimePanel = new com.elrevia.tormelin.gui.FormLayoutPanel();
            m_valueDateTimePanel.Controls.AddRange(new System.Windows.Forms.Control[] { m_valueDateChooser, m_valueTimeChooser });
            m_valueDateTimePanel.Name = "m_valueDateTimePanel";
            m_valueDateTimePanel.setConstraints("m_valueDateChooser.left=form.left, m_valueDateChooser.top=form.top, " +
                    "m_valueTimeChooser.left=m_valueDateChooser.right+6, m_valueTimeChooser.top=form.top");


            m_valueBox = new com.elrevia.tormelin.gui.FormLayoutPanel();
            m_valueBox.Name = "m_valueBox";
            m_valueBox.Controls.AddRange(new System.Windows.Forms.Control[] { m_valueLabel, m_valueText });
            m_valueBox.setConstraints("m_valueLabel.left=form.left, m_valueLabel.top=form.top, " +
                    "m_valueText.left=form.left, m_valueText.top=m_valueLabel.bottom+1, m_valueText.right=form.right");


            m_advanced = new System.Windows.Forms.CheckBox();
            m_advanced.Text = Res.getActionInfo(ResIDs.QUERY_DIALOG_ADVANCED_FIELDS_CHECKBOX_ACTION).getText();
            m_advanced.Name = "m_advanced";
            m_advanced.Click += new System.EventHandler(this.advanced_Clicked);


            m_showDeleted = new System.Windows.Forms.CheckBox();
            m_showDeleted.Text = Res.getActionInfo(ResIDs.QUERY_DIALOG_SHOW_DELETED_USERS_CHECKBOX_ACTION).getText();
            m_showDeleted.Name = "m_showDeleted";
            m_showDeleted.Click += new System.EventHandler(this.showDeleted_Clicked);


            m_alpha = new System.Windows.Forms.CheckBox();
            m_alpha.Text = Res.getActionInfo(ResIDs.QUERY_DIALOG_ALPHABETICAL_CHECKBOX_ACTION).getText();
            m_alpha.Name = "m_alpha";
            m_alpha.Click += new System.EventHandler(this.alpha_Clicked);


            m_advancedBox = new com.elrevia.tormelin.gui.FormLayoutPanel();
            m_advancedBox.Name = "m_advancedBox";
            m_advancedBox.Controls.AddRange(new System.Windows.Forms.Control[] { m_advanced });
            m_advancedBox.setConstraints("m_advanced.left=form.left, m_advanced.top=form.top, " +
                    "m_advanced.right=form.66%");


            m_add = new System.Windows.Forms.Button();
            m_add.Text = Res.getActionInfo(ResIDs.QUERY_DIALOG_ADD_BUTTON_ACTION).getText();
            m_add.Name = "m_add";
            m_add.Click += new System.EventHandler(this.add_Clicked);
            m_add.Enabled = false;


            m_modify = new System.Windows.Forms.Button();
            m_modify.Text = Res.getActionInfo(ResIDs.QUERY_DIALOG_MODIFY_BUTTON_ACTION).getText();
            m_modify.Name = "m_modify";
            m_modify.Click += new System.EventHandler(this.modify_Clicked);
            m_modify.Enabled = false;


            m_delete = new System.Windows.Forms.Button();
            m_delete.Text = Res.getActionInfo(ResIDs.QUERY_DIALOG_DELETE_BUTTON_ACTION).getText();
            m_delete.Name = "m_delete";
            m_delete.Click += new System.EventHandler(this.delete_Clicked);
            m_delete.Enabled = false;


            m_conditionalGroup.Name = "m_conditionalGroup";
            m_conditionalGroup.Text = Res.getString(ResIDs.CONDITION_NODE_TITLE_BORDER);
            m_conditionalGroup.Controls.AddRange(new System.Windows.Forms.Control[] { fieldLabel, m_fields, operatorLabel, m_operator, m_valueBox, m_advancedBox,
                    m_add, m_modify, m_delete });

            Controls.AddRange(new System.Windows.Forms.Control[] { m_queryGroup, m_logicalGroup, m_conditionalGroup });
            m_queryGroup.ResumeLayout(true);
            m_logicalGroup.ResumeLayout(true);
            m_conditionalGroup.ResumeLayout(true);
            ResumeLayout(true);
        }


        /// <summary>
        /// Loads a query for editing; must be called before the tree or field lists are used, since
        /// the other methods read m_type, m_qinfo and m_queryCopy.
        /// </summary>
        public virtual void setQuery(Query info)
        {
            m_qinfo = info;
            // The tree edits a copy, so cancelling leaves the query's own node tree untouched.
            m_queryCopy = m_qinfo.getQueryNode().copyQueryNode();
            m_type = m_qinfo.getType();
            m_tree.setType(m_type);
            m_tree.setRootNode(m_queryCopy);
            m_tree.refreshTree();
            m_tree.ExpandAll();
            // The field list is filled from the query type's properties, starting in non-advanced
            // mode.
            setProperties((Property[])m_type.getProperties().toArray(new Property[0]));
            m_public.Checked = m_qinfo.isPublic();

            // A query whose ID is not -1 cannot have its public flag changed here; isValidInput
            // also refuses to make such a query private.
            if (m_qinfo.getID() != -1)
                m_public.Enabled = false;

            m_name.Text = m_qinfo.getName();
        }


        /// <summary>
        /// Sorts the given array in place, then splits it into the full list and the non-advanced
        /// subset and shows the non-advanced subset in m_fields.
        /// </summary>
        public virtual void setProperties(Property[] props)
        {
            QuickSort.sortArray(props, new PropertySortCompare());
            List<Property> adv = new List<Property>();
            List<Property> nonAdv = new List<Property>();
            for (int i = 0; i < props.Length; i++)
            {
                Property tmp = props[i];
                // Every property goes into the advanced list, so the advanced view is a superset
                // of the non-advanced view.
                adv.Add(tmp);
                if (!tmp.isAdvanced())
                    nonAdv.Add(tmp);
            }
            m_advancedProps = new Property[adv.Count];
            m_nonAdvancedProps = new Property[nonAdv.Count];
            adv.CopyTo(m_advancedProps);
            nonAdv.CopyTo(m_nonAdvancedProps);
            m_fieldsModel.setProperties(m_nonAdvancedProps);
            m_fields.resetFromModel();
        }


        /// <summary>
        /// Builds both user lists on the first call only; later calls keep the cached arrays and
        /// ignore the passed items.
        /// </summary>
        private void setDeletedUsers(ListItem[] items)
        {
            if (m_allUsers == null)
            {
                List<ListItem> all = new List<ListItem>();
                List<ListItem> nonDel = new List<ListItem>();
                ListItem noUser = SDKDisplayNames.createNoUser();
                all.Add(noUser);
                nonDel.Add(noUser);
                ListItem meUser = SDKDisplayNames.createMeUser();
                all.Add(meUser);
                nonDel.Add(meUser);
                // The items are sorted by case-insensitive text before the lists are built, so
                // both lists after the two fixed entries are alphabetical.
                QuickSort.sortArray(items, new ListItemTextCompare());
                for (int i = 0; i < items.Length; i++)
                {
                    ListItem item = items[i];
                    User u = m_type.getServer().findUser(item.getCode());
                    // Items whose code matches no user on the server are left out of both lists.
                    if (u != null)
                    {
                        if (!u.isDeleted())
                        {
                            nonDel.Add(item);
                        }
                        else
                        {
                            // Deleted users are relabelled in place with the deleted-user format,
                            // and appear only in the full list.
                            item.setText(Res.formatKey(ResIDs.ACCESS_RIGHTS_DELETED, new Object[] { item.getText() }));
                        }
                        all.Add(item);
                    }
                }
                m_allUsers = new ListItem[all.Count];
                m_nonDeletedUsers = new ListItem[nonDel.Count];
                all.CopyTo(m_allUsers);
                nonDel.CopyTo(m_nonDeletedUsers);
            }
        }


        /// <summary>
        /// Stores the view passed to getPossibleQueryValues when value choices are built, and
        /// resets the toggle button's caption.
        /// </summary>
        public virtual void setView(View view)
        {
            m_viewContext = view;
            m_andOr.Text = Res.getActionInfo(ResIDs.QUERY_DIALOG_AND_OR_NOT_BUTTON_ACTION).getText();
        }


        /// <summary>
        /// Swaps the field list between the full and the non-advanced properties while trying to
        /// keep the current field.
        /// </summary>
        public virtual void showAdvanced(bool adv)
        {
            Property[] props;
            if (adv)
                props = m_advancedProps;
            else
                props = m_nonAdvancedProps;
            Property selected = (Property)m_fields.getSelectedModelObject();
            m_fieldsModel.setProperties(props);
            m_fields.resetFromModel();
            if (selected != null)
            {
                // The selection is kept only when its advanced flag matches the mode; for example,
                // turning advanced on with a non-advanced field selected clears the selection and
                // the value editors.
                if ((adv && selected.isAdvanced()) || (!adv && !selected.isAdvanced()))
                    m_fields.SelectedItem = selected;
                else
                {
                    m_fields.SelectedIndex = -1;
                    updateFromFields();
                }
            }
            else
            {
                m_fields.SelectedIndex = -1;
                updateFromFields();
            }
        }


        /// <summary>
        /// Switches the user combo between all users and non-deleted users, keeping the chosen user
        /// if it is in the new list.
        /// </summary>
        public virtual void showDeletedUsers(bool del)
        {
            ListItem[] users;
            if (del)
                users = m_allUsers;
            else
                users = m_nonDeletedUsers;
            Object valueItem = m_valueCombo.SelectedItem;
            m_valueCombo.DataSource = users;
            // Reassigning SelectedItem after replacing DataSource restores the choice; if the user
            // is missing from the new list, nothing is selected and the buttons are re-checked.
            m_valueCombo.SelectedItem = valueItem;
            if (m_valueCombo.SelectedIndex == -1)
                updateAddEnabled();
        }


        /// <summary>
        /// Does nothing unless an enum field has been loaded by setPossibleValues.
        /// </summary>
        public virtual void showAlphabeticalEnums(bool alpha)
        {
            if (m_currentEnums != null)
            {
                Object enumValueItem = m_valueCombo.SelectedItem;
                if (alpha)
                {
                    // The sorted copy is made once per enum field, so m_currentEnums keeps its
                    // original order for switching back.
                    if (m_alphaEnums == null)
                    {
                        m_alphaEnums = new ListItem[m_currentEnums.Length];
                        for (int i = 0; i < m_currentEnums.Length; i++)
                            m_alphaEnums[i] = m_currentEnums[i];
                    }
                    QuickSort.sortArray(m_alphaEnums, new ListItemTextCompare());
                    m_valueCombo.DataSource = m_alphaEnums;
                }
                else
                    m_valueCombo.DataSource = m_currentEnums;
                m_valueCombo.SelectedItem = enumValueItem;
            }
        }


        /// <summary>
        /// Only acts for enumerated or object fields; for other field types the button states set
        /// elsewhere stand.
        /// </summary>
        public virtual void updateAddEnabled()
        {
            Property prop = (Property)m_fields.getSelectedModelObject();
            if (prop != null)
            {
                if (prop is EnumeratedProperty || prop is ObjectProperty)
                {
                    // Combo-backed values need a chosen item, so Add and Modify are enabled only
                    // while SelectedIndex is not -1.
                    if (validValueItems)
                    {
                        int val = m_valueCombo.SelectedIndex;
                        if (val == -1)
                        {
                            m_add.Enabled = false;
                            m_modify.Enabled = false;
                        }
                        else
                        {
                            m_add.Enabled = true;
                            m_modify.Enabled = true;
                        }
                    }
                    else
                    {
                        m_add.Enabled = true;
                        m_modify.Enabled = true;
                    }
                }
            }
        }


        /// <summary>
        /// Enables every value editor when a field is selected and disables them all otherwise,
        /// then rebuilds the operator list and value editor for that field.
        /// </summary>
        public virtual void updateFromFields()
        {
            if (m_fields.SelectedIndex >= 0)
            {
                m_operator.Enabled = true;
                updateOperator(m_fields.getSelectedModelObject());
                m_valueText.ReadOnly = false;
                m_valueIntField.Enabled = true;
                m_valueDoubleField.Enabled = true;
                m_valueLongField.Enabled = true;
                m_valueDateChooser.Enabled = true;
                m_valueTimeChooser.Enabled = true;
                m_valueCombo.Enabled = true;
                m_showDeleted.Enabled = true;
                m_alpha.Enabled = true;
                // Add is enabled first and then may be turned off again by updateAddEnabled for
                // combo-backed fields with no value chosen.
                m_add.Enabled = true;
                setPossibleValues();
                updateAddEnabled();
            }
            else
            {
                m_operator.Enabled = false;
                updateOperator(null);
                m_valueText.ReadOnly = true;
                m_valueIntField.Enabled = false;
                m_valueDoubleField.Enabled = false;
                m_valueLongField.Enabled = false;
                m_valueDateChooser.Enabled = false;
                m_valueTimeChooser.Enabled = false;
                m_valueCombo.Enabled = false;
                m_showDeleted.Enabled = false;
                m_alpha.Enabled = false;
                m_add.Enabled = false;
                setPossibleValues();
            }
        }


        /// <summary>
        /// Fills the operator combo with the field's operators; with no field, a non-property or no
        /// operators, it shows a single blank operator with code -1.
        /// </summary>
        private void updateOperator(Object obj)
        {
            if (obj != null)
            {
                if (obj is Property)
                {
                    QueryOp[] ops = SDKDisplayNames.getQueryOperators((Property)obj);
                    if (ops != null)
                        m_operator.DataSource = ops;
                    else
                        m_operator.DataSource = new QueryOp[] { new QueryOp(EMPTY, -1) };
                }
                else
                    m_operator.DataSource = new QueryOp[] { new QueryOp(EMPTY, -1) };
            }
            else
                m_operator.DataSource = new QueryOp[] { new QueryOp(EMPTY, -1) };
        }


        /// <summary>
        /// Enables the logical buttons when a logical node is selected, the Modify and Delete
        /// buttons when a condition is selected, and disables all of them otherwise.
        /// </summary>
        public virtual void setLogicAndConditionValues()
        {
            Object obj;
            if ((obj = m_tree.getSelectedObject()) != null)
            {
                if (obj is QueryNode)
                {
                    // A logical node has no condition, so the field selection is cleared.
                    resetCondition(null);
                    m_and.Enabled = true;
                    m_or.Enabled = true;
                    m_not.Enabled = true;
                    m_andOr.Enabled = true;
                    m_remove.Enabled = true;
                    m_modify.Enabled = false;
                    m_delete.Enabled = false;
                }
                else if (obj is QueryPart)
                {
                    resetCondition((QueryPart)obj);
                    m_and.Enabled = false;
                    m_or.Enabled = false;
                    m_not.Enabled = false;
                    m_andOr.Enabled = false;
                    m_remove.Enabled = false;
                    m_modify.Enabled = true;
                    m_delete.Enabled = true;
                }
                else
                {
                    m_and.Enabled = false;
                    m_or.Enabled = false;
                    m_not.Enabled = false;
                    m_andOr.Enabled = false;
                    m_remove.Enabled = false;
                    m_modify.Enabled = false;
                    m_delete.Enabled = false;
                }
            }
            else
            {
                m_and.Enabled = false;
                m_or.Enabled = false;
                m_not.Enabled = false;
                m_andOr.Enabled = false;
                m_remove.Enabled = false;
                m_modify.Enabled = false;
                m_delete.Enabled = false;
            }
        }


        /// <summary>
        /// Loads a condition into the field, operator and value editors, or clears the field when
        /// part is null.
        /// </summary>
        private void resetCondition(QueryPart part)
        {
            if (part == null)
                m_fields.SelectedIndex = -1;
            else
            {
                int selectedFieldIndex = -1;
                Property property = null;
                int numProps = m_fieldsModel.getRowCount();
                for (int i = 0; i < numProps; ++i)
                {
                    Property nextProp = m_fieldsModel.getProperties()[i];
                    if (nextProp.getID() == part.getProperty().getID())
                    {
                        selectedFieldIndex = i;
                        property = nextProp;
                        break;
                    }
                }
                // A condition on an advanced field is not in the non-advanced list, so the
                // advanced box is checked and the search repeats over the full list.
                if (selectedFieldIndex == -1 && !m_advanced.Checked)
                {
                    m_advanced.Checked = true;
                    showAdvanced(true);
                    numProps = m_fieldsModel.getRowCount();
                    for (int j = 0; j < numProps; ++j)
                    {
                        Property nextPropPrime = m_fieldsModel.getProperties()[j];
                        if (nextPropPrime.getID() == part.getProperty().getID())
                        {
                            selectedFieldIndex = j;
                            property = nextPropPrime;
                            break;
                        }
                    }
                }
                // Selecting the field before the searches below matters: the operator and value
                // lists searched next are those built for the selected field.
                m_fields.SelectedIndex = selectedFieldIndex;
                if (property != null)
                {
                    int selectedOpIndex = -1;
                    int numOps = m_operator.Items.Count;
                    for (int i = 0; i < numOps; ++i)
                    {
                        QueryOp op = (QueryOp)m_operator.Items[i];
                        bool isDateProperty = part.getProperty() is DateProperty;
                        // An operator matches when its code equals the relation's ID and its
                        // ignore flag equals "date property or case ignored"; for a text field
                        // with case not ignored, only the operator with the ignore flag false
                        // matches, while for a date field only the one with it true matches.
                        if (part.getRelation().getID() == op.getCode() && (((!isDateProperty && !part.isCaseIgnored()) ? false : true) == (op.getIgnoreFlag() ? true : false)))
                        {
                            selectedOpIndex = i;
                            break;
                        }
                    }
                    m_operator.SelectedIndex = selectedOpIndex;
                    // Combo-based values are stored as an integer code and matched against each
                    // list item's code.
                    if (SDKDisplayNames.areQueryValuesComboBased(property) && validValueItems)
                    {
                        int code = ((java.lang.Integer)part.getValue()).intValue();
                        selectedOpIndex = -1;
                        numOps = m_valueCombo.Items.Count;
                        for (int i = 0; i < numOps; ++i)
                        {
                            ListItem value = (ListItem)m_valueCombo.Items[i];
                            if (value.getCode() == code)
                            {
                                selectedOpIndex = i;
                                break;
                            }
                        }
                        // A user-valued condition may name a deleted user, so deleted users are
                        // shown and the search repeats before giving up with index -1.
                        if (selectedOpIndex == -1 && property is ObjectProperty)
                        {
                            ObjectProperty op = (ObjectProperty)property;
                            if (op.getTypeOfValue() is User.Type)
                            {
                                m_showDeleted.Checked = true;
                                showDeletedUsers(true);
                                numOps = m_valueCombo.Items.Count;
                                for (int i = 0; i < numOps; ++i)
                                {
                                    ListItem value = (ListItem)m_valueCombo.Items[i];
                                    if (value.getCode() == code)
                                    {
                                        selectedOpIndex = i;
                                        break;
                                    }
                                }
                            }
                        }
                        m_valueCombo.SelectedIndex = selectedOpIndex;
                    }
                    else
                    {
                        if (property is DateTimeProperty || property is DateProperty)
                        {
                            // Duration relations store a double count shown in the decimal field;
                            // other date relations store a date shown in both pickers after
                            // conversion from OLE automation time to local time.
                            if (SDKDisplayNames.isTimeDuration(part.getRelation().getID()))
                            {
                                Object val = part.getValue();
                                if (val is java.lang.Double)
                                    m_valueDoubleField.Value = (decimal)((java.lang.Double)val).doubleValue();
                            }
                            else
                            {
                                Object val = part.getValue();
                                if (val is DateTime)
                                {
                                    DateTime dt = (DateTime)val;
                                    m_valueDateChooser.Value = System.DateTime.FromOADate(dt.toOATime()).ToLocalTime();
                                    m_valueTimeChooser.Value = System.DateTime.FromOADate(dt.toOATime()).ToLocalTime();
                                }
                            }
                        }
                        else if (property is IntegerProperty)
                        {
                            Object val = part.getValue();
                            if (val is java.lang.Integer)
                                m_valueIntField.Value = (decimal)((java.lang.Integer)val).intValue();
                        }
                        else if (property is DoubleProperty)
                        {
                            Object val = part.getValue();
                            if (val is java.lang.Double)
                                m_valueDoubleField.Value = (decimal)((java.lang.Double)val).doubleValue();
                        }
                        else if (property is LongIntegerProperty)
                        {
                            Object val = part.getValue();
                            if (val is java.lang.Long)
                                m_valueLongField.Value = (decimal)((java.lang.Long)val).longValue();
                        }
                        else if (property is TimeSpanProperty)
                        {
                            Object val = part.getValue();
                            // A time-span value is shown as its hours part in the integer field.
                            if (val is com.tormelin.util.TimeSpan)
                                m_valueIntField.Value = (decimal)((com.tormelin.util.TimeSpan)val).getHoursPart();
                        }
                        else
                        {
                            // Other field types fall back to the text box with the value's display
                            // text.
                            String val = SDKDisplayNames.getQueryValueDisplay(property, part);
                            m_valueText.Text = val;
                        }
                    }
                }
            }
            // Re-checks Add and Modify now that the value editor reflects the condition.
            updateAddEnabled();
        }


        /// <summary>
        /// Rebuilds the value editor and the checkbox row for the selected field. Fields with no
        /// fixed value list get a typed editor; fields with one get the combo. Layout rules are
        /// cleared before controls are removed and rebuilt only after the new editor is added,
        /// naming it by its Name.
        /// </summary>
        private void setPossibleValues()
        {
            View view = m_viewContext;
            Property field = (Property)m_fields.getSelectedModelObject();
            bool isUser = false, isEnum = false;
            if (field != null)
            {
                ListItem[] values = SDKDisplayNames.getPossibleQueryValues(view, field);
                if (values == null)
                {
                    validValueItems = false;
                    m_valueBox.SuspendLayout();
                    m_valueBox.setConstraints(EMPTY);
                    m_valueBox.Controls.Clear();
                    m_valueBox.Controls.Add(m_valueLabel);
                    String constraintName = EMPTY;
                    // Date fields use the decimal field for duration operators and the date/time
                    // panel otherwise; with no operator chosen the panel is shown disabled.
                    if (field is DateTimeProperty || field is DateProperty)
                    {
                        QueryOp op = (QueryOp)m_operator.SelectedItem;
                        if (op != null)
                        {
                            if (SDKDisplayNames.isTimeDuration(op.getCode()))
                            {
                                m_valueBox.Controls.Add(m_valueDoubleField);
                                constraintName = m_valueDoubleField.Name;
                                m_valueDoubleField.Enabled = true;
                            }
                            else
                            {
                                m_valueBox.Controls.Add(m_valueDateTimePanel);
                                constraintName = m_valueDateTimePanel.Name;
                                m_valueDateChooser.Enabled = true;
                                m_valueTimeChooser.Enabled = true;
                            }
                        }
                        else
                        {
                            m_valueBox.Controls.Add(m_valueDateTimePanel);
                            constraintName = m_valueDateTimePanel.Name;
                            m_valueDateChooser.Enabled = false;
                            m_valueTimeChooser.Enabled = false;
                        }
                    }
                    else if (field is IntegerProperty || field is TimeSpanProperty)
                    {
                        m_valueBox.Controls.Add(this.m_valueIntField);
                        constraintName = m_valueIntField.Name;
                        // Each typed editor is reset to zero or blank, so a value from the
                        // previous field does not carry over.
                        m_valueIntField.Value = 0;
                        m_valueIntField.Enabled = true;
                    }
                    else if (field is DoubleProperty)
                    {
                        m_valueBox.Controls.Add(this.m_valueDoubleField);
                        constraintName = m_valueDoubleField.Name;
                        m_valueDoubleField.Value = 0;
                        m_valueDoubleField.Enabled = true;
                    }
                    else if (field is LongIntegerProperty)
                    {
                        m_valueBox.Controls.Add(this.m_valueLongField);
                        constraintName = m_valueLongField.Name;
                        m_valueLongField.Value = 0;
                        m_valueLongField.Enabled = true;
                    }
                    else
                    {
                        m_valueBox.Controls.Add(m_valueText);
                        constraintName = m_valueText.Name;
                        m_valueText.Text = EMPTY;
                        m_valueText.ReadOnly = false;
                    }
                    m_valueBox.ResumeLayout(true);
                    m_valueBox.setConstraints("m_valueLabel.left=form.left, m_valueLabel.top=form.top, " +
                            constraintName + ".left=form.left, " + constraintName + ".top=m_valueLabel.bottom+1, " +
                            constraintName + ".right=form.right");
                }
                else
                {
                    validValueItems = true;
                    m_valueBox.SuspendLayout();
                    m_valueBox.setConstraints(EMPTY);
                    m_valueBox.Controls.Clear();
                    m_valueBox.Controls.Add(m_valueLabel);
                    m_valueBox.Controls.Add(m_valueCombo);
                    // Both combo options start unchecked because a newly chosen field starts with
                    // non-deleted users and the supplied enum order.
                    m_showDeleted.Checked = false;
                    m_alpha.Checked = false;
                    if (field is ObjectProperty)
                    {
                        ObjectProperty op = (ObjectProperty)field;
                        if (op.getTypeOfValue() is User.Type)
                        {
                            isUser = true;
                            m_showDeleted.Enabled = true;
                            // User lists are built once and then reused; the combo starts with
                            // non-deleted users.
                            setDeletedUsers(values);
                            m_valueCombo.DataSource = m_nonDeletedUsers;
                            m_showDeleted.Size = m_valueCombo.Size;
                        }
                    }
                    else if (field is EnumeratedProperty && !(field is BooleanProperty))
                    {
                        isEnum = true;
                        m_alpha.Enabled = true;
                        m_valueCombo.DataSource = values;
                        m_alpha.Size = m_valueCombo.Size;
                        m_currentEnums = values;
                        m_alphaEnums = null;
                    }
                    else
                        m_valueCombo.DataSource = values;
                    // No value is preselected, so Add and Modify stay disabled until a value is
                    // chosen.
                    m_valueCombo.SelectedIndex = -1;
                    m_valueCombo.Enabled = true;
                    m_valueText.ReadOnly = true;
                    m_valueBox.ResumeLayout(true);
                    m_valueBox.setConstraints("m_valueLabel.left=form.left, m_valueLabel.top=form.top, " +
                            "m_valueCombo.left=form.left, m_valueCombo.top=m_valueLabel.bottom+1, " +
                            "m_valueCombo.right=form.right");
                }
            }

            // The checkbox row always holds the advanced box, plus the show-deleted box for user
            // fields or the alphabetical box for enum fields, placed 18 pixels to its right.
            m_advancedBox.SuspendLayout();
            m_advancedBox.setConstraints(EMPTY);
            m_advancedBox.Controls.Clear();
            m_advancedBox.Controls.Add(m_advanced);
            if (isUser)
            {
                m_advancedBox.Controls.Add(m_showDeleted);
                m_advancedBox.Size = new Size(400, 20);
                m_advancedBox.ResumeLayout(true);
                m_advancedBox.setConstraints("m_advanced.left=form.left, m_advanced.top=form.top, m_advanced.right=form.66%, " +
                        "m_showDeleted.left=m_advanced.right+18, m_showDeleted.top=form.top");
            }
            else if (isEnum)
            {
                m_advancedBox.Controls.Add(m_alpha);
                m_advancedBox.Size = new Size(400, 20);
                m_advancedBox.ResumeLayout(true);
                m_advancedBox.setConstraints("m_advanced.left=form.left, m_advanced.top=form.top, m_advanced.right=form.66%, " +
                        "m_alpha.left=m_advanced.right+18, m_alpha.top=form.top");
            }
            else
            {
                m_advancedBox.ResumeLayout(true);
                m_advancedBox.setConstraints("m_advanced.left=form.left, m_advanced.top=form.top, m_advanced.right=form.66%");
            }
        }


        /// <summary>
        /// Shows a warning through this panel's error handler.
        /// </summary>
        private void reportProblem(String problem)
        {
            UserInput.showWarning(m_handler, problem);
        }


        /// <summary>
        /// Adds a condition built from the current editors to the tree, or warns when no condition
        /// could be built from them.
        /// </summary>
        private void addNewQueryPart()
        {
            QueryPart part = createQueryPartFromSelection();
            if (part != null)
                m_tree.addNode(part);
            else
                reportProblem(Res.getString(ResIDs.EDIT_QUERY_FIELD_CANNOT_BE_USED_ERROR_MSG));
        }


        /// <summary>
        /// Replaces the selected condition in the tree with one built from the editors, warning
        /// instead when none could be built.
        /// </summary>
        private void modifyQueryPart()
        {
            QueryPart part = createQueryPartFromSelection();
            if (part != null)
                m_tree.replaceQueryPart(part);
            else
                reportProblem(Res.getString(ResIDs.EDIT_QUERY_FIELD_CANNOT_BE_USED_ERROR_MSG));
        }


        /// <summary>
        /// Converts a duration count to a TimeSpan by relation: day relations use days, week
        /// relations use weeks, and any other relation falls back to days; for example, a "within
        /// last weeks" relation with 2 gives two weeks.
        /// </summary>
        private TimeSpan getTimeSpan(int relation, double val)
        {
            if (relation == QueryPart.Relation.DATE_WITHIN_LAST_DAYS.getID() ||
                    relation == QueryPart.Relation.DATE_OLDER_THAN_DAYS.getID())
                return TimeSpan.fromDays(val);
            else if (relation == QueryPart.Relation.DATE_WITHIN_LAST_WEEKS.getID() ||
                    relation == QueryPart.Relation.DATE_OLDER_THAN_WEEKS.getID())
                return TimeSpan.fromWeeks(val);
            return TimeSpan.fromDays(val);
        }


        /// <summary>
        /// Shows the query as readable text after badQueryNode runs over the copy; its result is
        /// ignored here, and any exception is shown as an error instead of opening the text.
        /// </summary>
        public virtual void view_Clicked(Object obj, EventArgs args)
        {
            try
            {
                SDKDisplayNames.badQueryNode(m_queryCopy, true);
                showTextVersion();
            }
            catch (Exception e)
            {
                java.lang.Throwable tw = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
                UserInput.showError(m_handler, tw);
            }
        }


        /// <summary>
        /// Adds a new AND node to the tree and selects it.
        /// </summary>
        public virtual void and_Clicked(Object obj, EventArgs args)
        {
            QueryNode node = new QueryNode(QueryNode.Operator.AND);
            m_tree.addNode(node);
            m_tree.selectQueryNode(node);
        }


        public virtual void or_Clicked(Object obj, EventArgs args)
        {
            QueryNode node = new QueryNode(QueryNode.Operator.OR);
            m_tree.addNode(node);
            m_tree.selectQueryNode(node);
        }


        public virtual void not_Clicked(Object obj, EventArgs args)
        {
            QueryNode node = new QueryNode(QueryNode.Operator.NOT);
            m_tree.addNode(node);
            m_tree.selectQueryNode(node);
        }


        /// <summary>
        /// Cycles the selected logical node's operator AND to OR to NOT and back to AND, then tells
        /// the tree the node changed so it can redraw.
        /// </summary>
        public virtual void andOr_Clicked(Object o, EventArgs args)
        {
            Object obj;
            if ((obj = m_tree.getSelectedObject()) != null && obj is QueryNode)
            {
                QueryNode node = (QueryNode)obj;
                if (node.getOperator() == QueryNode.Operator.AND)
                    node.setOperator(QueryNode.Operator.OR);
                else if (node.getOperator() == QueryNode.Operator.OR)
                    node.setOperator(QueryNode.Operator.NOT);
                else if (node.getOperator() == QueryNode.Operator.NOT)
                    node.setOperator(QueryNode.Operator.AND);
                m_tree.selectedNodeChanged();
            }
        }


        /// <summary>
        /// The root node cannot be removed; any other selection is removed only after the user
        /// confirms.
        /// </summary>
        public virtual void remove_Clicked(Object obj, EventArgs args)
        {
            if (m_tree.getRootNode().Equals(m_tree.getSelectedObject()))
                UserInput.showWarning(m_handler, Res.getString(ResIDs.QUERY_ROOT_DELETE_WARNING_MSG));
            else
            {
                if (UserInput.okCancelWarn(m_handler, Res.getString(ResIDs.QUERY_DELETE_WARNING_MSG)))
                    m_tree.removeSelectedNode();
            }
        }


        public virtual void fields_Changed(Object obj, EventArgs args)
        {
            updateFromFields();
        }


        /// <summary>
        /// Date fields need a different editor for duration and non-duration operators, so the
        /// value box is rebuilt only when the editor at Controls[1] is the wrong kind; for example,
        /// switching to a duration operator while the date panel is shown rebuilds it with the
        /// decimal field.
        /// </summary>
        public virtual void operator_Changed(Object obj, EventArgs args)
        {
            Property prop = (Property)m_fields.getSelectedModelObject();
            if (prop != null)
            {
                if (prop is DateTimeProperty || prop is DateProperty)
                {
                    QueryOp op = (QueryOp)m_operator.SelectedItem;
                    if (op != null)
                    {
                        if (SDKDisplayNames.isTimeDuration(op.getCode()))
                        {
                            if (m_valueBox.Controls.Count > 1 && !(m_valueBox.Controls[1] is NumericUpDown))
                                setPossibleValues();
                        }
                        else
                        {
                            if (m_valueBox.Controls.Count > 1 && !(m_valueBox.Controls[1] is DateTimePicker))
                                setPossibleValues();
                        }
                    }
                }
            }
        }


        public virtual void value_Changed(Object obj, EventArgs args)
        {
            updateAddEnabled();
        }


        public virtual void advanced_Clicked(Object obj, EventArgs args)
        {
            showAdvanced(m_advanced.Checked);
        }


        public virtual void showDeleted_Clicked(Object obj, EventArgs args)
        {
            showDeletedUsers(m_showDeleted.Checked);
        }


        public virtual void alpha_Clicked(Object obj, EventArgs args)
        {
            showAlphabeticalEnums(m_alpha.Checked);
        }


        public virtual void add_Clicked(Object obj, EventArgs args)
        {
            addNewQueryPart();
        }


        public virtual void modify_Clicked(Object obj, EventArgs args)
        {
            modifyQueryPart();
        }


        /// <summary>
        /// Removes a selected condition only after the user confirms a message that shows the
        /// condition's readable text.
        /// </summary>
        public virtual void delete_Clicked(Object o, EventArgs args)
        {
            Object obj;
            if ((obj = m_tree.getSelectedObject()) != null && obj is QueryPart)
            {
                String part = SDKDisplayNames.getQueryPartDisplay(m_type, (QueryPart)obj);
                if (UserInput.okCancelWarn(m_handler, Res.formatKey(ResIDs.QUERY_DELETE_CONDITION_WARNING_MSG, new Object[] { part })))
                    m_tree.removeSelectedNode();
            }
        }


        public virtual void tree_Selection(Object obj, TreeViewEventArgs args)
        {
            setLogicAndConditionValues();
        }


        /// <summary>
        /// Opens a dialog showing the readable form of the working copy, titled with the
        /// application name.
        /// </summary>
        private void showTextVersion()
        {
            String str = SDKDisplayNames.humanReadableQuery(m_type, m_queryCopy);
            TextArea area = new QueryTextArea();
            area.Text = str;
            area.Name = "area";
            String appName = com.elrevia.tormelin.gui.view.ApplicationName.getName();
            DialogUtils.showOKCancel(area, this, appName, false);
        }


        public virtual Query getQuery()
        {
            return m_qinfo;
        }


        /// <summary>
        /// Checks run in order: a non-blank name, no making a stored public query private, then a
        /// complete tree. Only then are name, public flag and node copy written to the query and
        /// update called. On any failure it returns false after showing a warning or error.
        /// </summary>
        public virtual bool isValidInput()
        {
            try
            {
                // A copy taken before any change, restored as m_qinfo if update throws.
                Query old = m_qinfo.copy();
                if (m_name.Text.Trim().Equals(EMPTY))
                {
                    UserInput.showWarning(m_handler, Res.getString(ResIDs.QUERY_NAME_BLANK_WARNING_MSG));
                    m_name.Focus();
                    return false;
                }
                if (m_qinfo.getID() != -1 && !m_public.Checked && m_qinfo.isPublic())
                {
                    UserInput.showWarning(m_handler, Res.getString(ResIDs.QUERY_PRIVATIZE_WARNING_MSG));
                    m_public.Focus();
                    return false;
                }
                // The first bad node is selected in the tree, and a NOT node gets its own message.
                QueryNode node = SDKDisplayNames.badQueryNode(m_queryCopy, true);
                if (node != null)
                {
                    m_tree.selectQueryNode(node);
                    String reason = EMPTY;
                    if (node.getOperator() == QueryNode.Operator.NOT)
                        reason = Res.getString(ResIDs.QUERY_INVALID_NOT_ERROR_MESSAGE);
                    else
                        reason = Res.getString(ResIDs.QUERY_INCOMPLETE_NODE_ERROR_MSG);
                    UserInput.showWarning(m_handler, reason);
                    return false;
                }
                m_qinfo.setName(m_name.Text.Trim());
                if (m_public.Checked)
                    m_qinfo.makePublic();
                m_qinfo.setQueryNode(m_queryCopy);
                try
                {
                    m_qinfo.update();
                }
                catch (Exception e)
                {
                    java.lang.Throwable tw = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
                    m_qinfo = old;
                    // After a failed save the public box is cleared and locked, and the owner is
                    // flagged to refresh its list.
                    if (m_public.Checked)
                    {
                        m_public.Checked = false;
                        m_public.Enabled = false;
                    }
                    UserInput.showError(m_handler, tw);
                    m_forceRefreshList = true;
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                java.lang.Throwable tw = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
                UserInput.showError(m_handler, tw);
            }
            return false;
        }


        public virtual void setForceRefreshList(bool forceRefreshList)
        {
            m_forceRefreshList = forceRefreshList;
        }


        public virtual bool getForceRefreshList()
        {
            return m_forceRefreshList;
        }


        /// <summary>
        /// Hands the view-as-text button to the host dialog, to be placed at extension location 0.
        /// </summary>
        public virtual Object getButtonExtension()
        {
            return m_view;
        }


        public virtual int getExtensionLocation()
        {
            return 0;
        }


        /// <summary>
        /// Orders list items by text, ignoring case by lowercasing both before an ordinal compare;
        /// for example, "apple" sorts before "Banana".
        /// </summary>
        private class ListItemTextCompare : SortCompare
        {
            public virtual int compare(Object a, Object b)
            {
                string textA = ((ListItem)a).getText();
                string textB = ((ListItem)b).getText();
                return string.CompareOrdinal(textA.ToLower(), textB.ToLower());
            }
        }


        /// <summary>
        /// Text area for the readable query, asking for a fixed 400 by 150 preferred size.
        /// </summary>
        private class QueryTextArea : TextArea
        {
            public override Size getPreferredSize()
            {
                return new Size(400, 150);
            }
        }


    }
}
