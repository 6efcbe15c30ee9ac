/*
 * Lets a user edit access control entries grouped by category. The category list is fed by
 * AccessRightsAdminModel, the entries (ACE) sit in a table backed by AclTableModel, and a tree of
 * permission toggles plus grant/deny radios shows the selected entry. Picking a category creates a
 * fresh AclEntrySource, loads that category's ACL into the table model, rebinds the tree to the
 * source and selects the first entry. The source is the shared hub: table selection sets its
 * entry, and listeners on it resync the radios and the tree check marks. Table model changes flow
 * back into the selected category object and mark the view dirty; Apply pushes them through the
 * admin model and Reset reloads them. setEnablement recomputes every button from the current
 * source, the row selection and whether the category's type is restricted.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using com.tormelin;
using com.elrevia.tormelin.gui.model;


namespace com.elrevia.tormelin.gui
{
	public class AccessRightsAdminComponent : UserControl, InputValidator, IButtonExtension
	{
		/// <summary>
		/// Server used to look up users, groups and types. It stays null until setServer; addACE
		/// returns early while it is null, and isReadOnly dereferences it for any non-null
		/// category.
		/// </summary>
		private Server m_server;
		/// <summary>
		/// Source for the entry being edited in the selected category. listChanged replaces it on
		/// every category change and sets it to null when nothing is selected, which turns off
		/// every editing button in setEnablement.
		/// </summary>
		private AclEntrySource m_source;
		private AdminTree m_tree;
		private System.Windows.Forms.ListBox m_typesList;
		private System.Windows.Forms.Label m_typesLbl;
		private System.Windows.Forms.Label m_tableLbl;
		private System.Windows.Forms.Label m_treeLbl;
		private AclTable m_table;
		/// <summary>
		/// The table's own model, taken from m_table in the constructor, so both always show the
		/// same ACL array.
		/// </summary>
		private AclTableModel m_model;
		private AccessRightsAdminModel m_adminModel;
		private ErrorHandlerImpl m_handler;
		private System.Windows.Forms.Button m_add;
		private System.Windows.Forms.Button m_remove;
		private System.Windows.Forms.Button m_moveUp;
		private System.Windows.Forms.Button m_moveDown;
		private System.Windows.Forms.Button m_selectAll;
		private System.Windows.Forms.Button m_clearAll;
		private System.Windows.Forms.RadioButton m_grant;
		private System.Windows.Forms.RadioButton m_deny;
		private System.Windows.Forms.GroupBox m_typeBox;
		/// <summary>
		/// Panel holding Apply and Reset. It is handed to the host through getButtonExtension and
		/// is never added to this control's Controls.
		/// </summary>
		private System.Windows.Forms.UserControl m_buttonExt;
		private System.Windows.Forms.Button m_apply;
		private System.Windows.Forms.Button m_reset;
		/// <summary>
		/// These two are rebuilt by each addACE call for the add dialog and stay null until the
		/// first call; AddEntryValidator reads whichever dialog was built last.
		/// </summary>
		private ComboPropertyEditor m_userList;
		private ComboPropertyEditor m_groupList;

		private class AclEditListener : com.elrevia.tormelin.gui.model.AclModelListener
		{
			/// <summary>
			/// Receives the whole new ACL whenever the table model changes and stores it on the
			/// selected category object, then marks the view dirty. If no category is selected, the
			/// change is not stored anywhere.
			/// </summary>
			public virtual void aclModelChanged(com.tormelin.ACE[] acl)
			{
				System.Object obj = (System.Object) outerInstance.m_typesList.SelectedValue;
				if (obj != null)
				{
					com.elrevia.tormelin.gui.model.AclTypeObject type = (com.elrevia.tormelin.gui.model.AclTypeObject) obj;
					type.setAcl(acl);
					outerInstance.setEnablement(true);
				}
			}

			public AclEditListener(AccessRightsAdminComponent enclosingInstance)
			{
				outerInstance = enclosingInstance;
			}


			override public System.String ToString()
			{
				System.String suClName = this.GetType().FullName;
				// Produces the full type name, '@', and the hash code in lowercase hex, e.g. hash
				// 255 gives "...@ff".
				return suClName + '@' + System.Convert.ToString(GetHashCode(), 16);
			}
			private AccessRightsAdminComponent outerInstance;
		}
		
		/// <summary>
		/// Listener for check boxes.
		/// </summary>
		private class GrantDenyListener : com.elrevia.tormelin.gui.model.AclEntrySourceListener
		{
			/// <summary>
			/// Mirrors the granted flag of the source's current entry onto both radios. When the
			/// entry becomes null the radios keep their last state; setEnablement disables them
			/// instead.
			/// </summary>
			virtual public void  aclEntryChanged(com.tormelin.ACE entry)
			{
				if (source.getACE() != null)
				{
					outerInstance.m_grant.Checked = source.getACE().isGranted();
					outerInstance.m_deny.Checked = !source.getACE().isGranted();
				}
			}
			
			
			/// <summary>
			/// Same sync after the entry's data changes in place, e.g. after grantClick or
			/// denyClick fire fireACEDataChanged.
			/// </summary>
			virtual public void  aclEntryDataChanged()
			{
				if (source.getACE() != null)
				{
					outerInstance.m_grant.Checked = source.getACE().isGranted();
					outerInstance.m_deny.Checked = !source.getACE().isGranted();
				}
			}
			
			public GrantDenyListener(AccessRightsAdminComponent enclosingInstance, com.elrevia.tormelin.gui.model.AclEntrySource source)
			{
				outerInstance = enclosingInstance;
				this.source = source;
			}
			public readonly com.elrevia.tormelin.gui.model.AclEntrySource source;

			override public System.String ToString()
			{
				System.String suClName = this.GetType().FullName;
				return suClName + '@' + System.Convert.ToString(GetHashCode(), 16);
			}
			private AccessRightsAdminComponent outerInstance;
		}


		/// <summary>
		/// Rebuilds the check marks in the permission tree from the toggles of the current entry.
		/// typeReadOnly holds whether the category was read-only when this listener was added.
		/// </summary>
		private class PermissionTreeListener : com.elrevia.tormelin.gui.model.AclEntrySourceListener
		{
			virtual public void  aclEntryChanged(com.tormelin.ACE entry)
			{
				// The tree is enabled only when an entry is selected, before the read-only rule
				// below is applied per node.
				outerInstance.m_tree.Enabled = (outerInstance.m_source.getACE() != null);
				outerInstance.m_tree.Refresh();
				System.Windows.Forms.TreeNode root = outerInstance.m_tree.getRoot();
				System.Collections.IEnumerator treeNodeEnum = root.Nodes.GetEnumerator();
				while (treeNodeEnum.MoveNext())
				{
					System.Windows.Forms.TreeNode tn = (System.Windows.Forms.TreeNode) treeNodeEnum.Current;
					// Setting Checked in code raises AfterCheck with TreeViewAction.Unknown, which
					// treeChecked ignores, so this resync never writes back into the toggles.
					tn.Checked = false;
					System.Boolean full = true;
					System.Collections.IEnumerator childEnum = tn.Nodes.GetEnumerator();
					while (childEnum.MoveNext())
					{
						System.Windows.Forms.TreeNode ctn = (System.Windows.Forms.TreeNode) childEnum.Current;
						System.Object tag = ctn.Tag;
						if (tag is PermissionToggle)
						{
							PermissionToggle t = (PermissionToggle) tag;
							if (t.getChecked())
								ctn.Checked = true;
							else
							{
								ctn.Checked = false;
								full = false;
							}
							ctn.TreeView.Enabled = !typeReadOnly;
						}
					}
					// A parent is checked only when every toggle child is checked: three toggles
					// with two checked leave it unchecked. A parent with no toggle children ends
					// checked because full starts true.
					tn.Checked = full;
					// The owning TreeView is disabled for a category that was read-only when this
					// listener was created.
					tn.TreeView.Enabled = !typeReadOnly;
				}
			}
			virtual public void  aclEntryDataChanged()
			{
				// Recomputes the check marks exactly as aclEntryChanged does, but leaves the
				// read-only enabled state alone.
				outerInstance.m_tree.Enabled = (outerInstance.m_source.getACE() != null);
				outerInstance.m_tree.Refresh();
				System.Windows.Forms.TreeNode root = outerInstance.m_tree.getRoot();
				System.Collections.IEnumerator treeNodeEnum = root.Nodes.GetEnumerator();
				while (treeNodeEnum.MoveNext())
				{
					System.Windows.Forms.TreeNode tn = (System.Windows.Forms.TreeNode) treeNodeEnum.Current;
					tn.Checked = false;
					System.Boolean full = true;
					System.Collections.IEnumerator childEnum = tn.Nodes.GetEnumerator();
					while (childEnum.MoveNext())
					{
						System.Windows.Forms.TreeNode ctn = (System.Windows.Forms.TreeNode) childEnum.Current;
						System.Object tag = ctn.Tag;
						if (tag is PermissionToggle)
						{
							PermissionToggle t = (PermissionToggle) tag;
							if (t.getChecked())
								ctn.Checked = true;
							else
							{
								ctn.Checked = false;
								full = false;
							}
						}
					}
					tn.Checked = full;
				}
			}
			/// <summary>
			/// typeReadOnly is fixed at creation; addGroups creates a new listener, with a fresh
			/// value, for each category change.
			/// </summary>
			public PermissionTreeListener(AccessRightsAdminComponent enclosingInstance, System.Boolean typeReadOnly)
			{
				outerInstance = enclosingInstance;
				this.typeReadOnly = typeReadOnly;
			}
			public readonly System.Boolean typeReadOnly;

			override public System.String ToString()
			{
				System.String suClName = this.GetType().FullName;
				return suClName + '@' + System.Convert.ToString(GetHashCode(), 16);
			}
			private AccessRightsAdminComponent outerInstance;
		}
		
		/// <summary>
		/// Input validator class.
		/// </summary>
		private class AddEntryValidator : com.elrevia.tormelin.gui.model.InputValidator
		{
			virtual public System.Boolean isValidInput()
			{
				// Runs as the add dialog's OK check. A selected user wins over a selected group,
				// though the selection handlers keep at most one of them selected.
				if (outerInstance.m_userList.getListBox().SelectedIndex >= 0)
				{
					// grantButton is the dialog's Grant radio button, so Checked true makes a
					// grant entry and false makes a deny entry.
					outerInstance.m_model.addACE(new com.tormelin.ACE(outerInstance.m_server.findUser(outerInstance.m_userList.getSelectedValue()), grantButton.Checked));
					// The table is told of the new row before selecting it. The entry is appended,
					// so with 3 rows the new one is index 3 and rows - 1 selects it.
					outerInstance.m_table.fireStructureChanged();
					System.Int32 rows = outerInstance.m_model.getRowCount();
					outerInstance.m_table.selectRow(rows - 1);
				}
				else if (outerInstance.m_groupList.getListBox().SelectedIndex >= 0)
				{
					outerInstance.m_model.addACE(new com.tormelin.ACE(outerInstance.m_server.findGroup(outerInstance.m_groupList.getSelectedValue()), grantButton.Checked));
					outerInstance.m_table.fireStructureChanged();
					System.Int32 rows = outerInstance.m_model.getRowCount();
					outerInstance.m_table.selectRow(rows - 1);
				}
				else
				{
					// With neither list selected, a warning is shown and false reports the input
					// as rejected.
					outerInstance.m_handler.handleMessage(null, Res.getString(ResIDs.SELECT_USER_OR_GROUP_WARNING_MSG), null, 0, 0, 0);
					return false;
				}
				return true;
			}
			

			public AddEntryValidator(AccessRightsAdminComponent enclosingInstance, System.Windows.Forms.RadioButton grantButton)
			{
				outerInstance = enclosingInstance;
				this.grantButton = grantButton;
			}
			public readonly System.Windows.Forms.RadioButton grantButton;

			override public System.String ToString()
			{
				System.String suClName = this.GetType().FullName;
				return suClName + '@' + System.Convert.ToString(GetHashCode(), 16);
			}
			private AccessRightsAdminComponent outerInstance;
		}
		private class AdminAclTable : AclTable
		{
            /// <summary>
            /// Forwards the end of every table selection change so the shared source follows the
            /// selected row.
            /// </summary>
            override public void endSelection()
            {
                outerInstance.tableSelectionChanged();
            }
			public AdminAclTable(AccessRightsAdminComponent enclosingInstance)
			{
				outerInstance = enclosingInstance;
			}
			private AccessRightsAdminComponent outerInstance;
		}


		/// <summary>
		/// Binds the category list to the model's category objects and selects the first. Selection
		/// changes made here reach listChanged through SelectedIndexChanged.
		/// </summary>
		public virtual void  setAccessRightsAdminModel(AccessRightsAdminModel model)
		{
			m_adminModel = model;
			AclTypeObject[] types = null;
			if (m_adminModel != null)
			{
				types = m_adminModel.getACLTypeObjects();
				if (types != null)
				{
					m_typesList.DataSource = types;
					if (types.Length > 0)
					{
                        m_typesList.SelectedItem = types[0];
					}
				}
				else
				{
					// A null model or a null category array both leave the list bound to an empty
					// array.
					m_typesList.DataSource = new AclTypeObject[0];
				}
			}
			else
			{
				m_typesList.DataSource = new AclTypeObject[0];
			}
		}
		
		public virtual AccessRightsAdminModel getAccessRightsAdminModel()
		{
			return this.m_adminModel;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="server"></param>
		public virtual void  setServer(Server server)
		{
			// User and group lists are refreshed before the server reaches the table model. A null
			// server is stored but not passed to the model.
			this.m_server = server;
			if (this.m_server != null)
			{
				this.m_server.refreshUsers();
				this.m_server.refreshGroups();
				m_model.setServer(this.m_server);
			}
		}
		
		public virtual Server getServer()
		{
			return m_server;
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="models"></param>
		public virtual void  setACLModels(AccessRightsModel[] models)
		{
			// Calls through m_adminModel without a null check, so it relies on the admin model set
			// in the constructor or later. Unlike setAccessRightsAdminModel, the null test here is
			// on the models argument.
			this.m_adminModel.setACLModels(models);
			AclTypeObject[] types = null;
			if (models != null)
			{
				types = m_adminModel.getACLTypeObjects();
				if (types != null)
				{
					m_typesList.DataSource = types;
					if (types.Length > 0)
					{
                        m_typesList.SelectedItem =  types[0];
					}
				}
				else
				{
					m_typesList.DataSource = new AclTypeObject[0];
				}
			}
			else
			{
				m_typesList.DataSource = new AclTypeObject[0];
			}
		}
		
		
		private AclEntrySource getNewSource()
		{
			// Starts with no entry. The GrantDenyListener is bound to this same object, since
			// clone_0 and source are one reference.
			AclEntrySource clone_0 = new AclEntrySource(null);
			AclEntrySource source = clone_0;
			
			//Add a listener to listen for changes in the AccessRight.
			clone_0.addAclEntrySourceListener(new GrantDenyListener(this, source));
			
			return source;
		}


		/// <summary>
		/// Adds each group to the tree.
		/// </summary>
		/// <param name="type"></param>
		private void  addGroups(AclTypeObject type)
		{
			//Is this a locked access rights type?
			System.Boolean isTypeReadOnly = isReadOnly(type);
			
			//Get the AdminTree and set up the AccessRight type.
			m_tree.setAclType(type);
			// The tree gets the category and the current source before refreshTree, so the rebuilt
			// nodes belong to them. With a null type, from listChanged's empty branch, isReadOnly
			// returns false and m_source is null, so no listener is added.
			m_tree.setAclSource(m_source);
			
			//Refresh the AdminTree.
			m_tree.refreshTree();
			m_tree.expandAll();
			
			//Add a listener to listen for changes in the AccessRight.
			if (m_source != null)
				m_source.addAclEntrySourceListener(new PermissionTreeListener(this, isTypeReadOnly));
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		private System.Boolean isReadOnly(AclTypeObject obj)
		{
			// A null category counts as editable.
			if (obj == null)
				return false;
			
			AccessRightsModel model = obj.getModel();
			if (model is FilterAccessRightsModel || model is QueryAccessRightsModel)
			{
				// Filter and query categories are judged by the admin model's primary type instead
				// of their own.
				model = m_adminModel.getPrimary();
			}
			
			System.String typeName = model.getTypeName();
			com.tormelin.Type type = m_server.getTypes().find(typeName);
			// The type name is resolved through the server's type list, and the restriction test
			// runs on the result.
			return SDKTypeUtils.isRestrictedType(type);
		}
		
		
		/// <summary>
		/// 
		/// </summary>
		/// <param name="isDirty"></param>
		private void  setEnablement(System.Boolean isDirty)
		{
            System.Object tmpObject;
            tmpObject = m_typesList.SelectedValue;
            // Read-only state is recomputed from the current list selection on every call, not
            // cached.
            System.Boolean isTypeReadOnly = isReadOnly((AclTypeObject) tmpObject);

			// Everything starts disabled; Apply and Reset follow isDirty alone, and the rest
			// reopen only under the conditions below.
			m_add.Enabled = false;
			m_remove.Enabled = false;
			m_moveUp.Enabled = false;
			m_moveDown.Enabled = false;
			m_grant.Enabled = false;
			m_deny.Enabled = false;
			m_selectAll.Enabled = false;
			m_clearAll.Enabled = false;
			m_apply.Enabled = isDirty;
			m_reset.Enabled = isDirty;
			
			if (m_source != null)
			{
				// Add is allowed whenever a category is selected, even a read-only one.
				m_add.Enabled = true;
                if (m_source.getACE() != null)
				{
					m_remove.Enabled = !isTypeReadOnly;
					m_grant.Enabled = !isTypeReadOnly;
					m_deny.Enabled = !isTypeReadOnly;
					m_selectAll.Enabled = !isTypeReadOnly;
					m_clearAll.Enabled = !isTypeReadOnly;

					if (m_table.getSelectedRows() != null && m_table.getSelectedRows().Length == 1)
					{
						System.Int32 rowIndex = m_table.getSelectedRows()[0];
						
						// Move up is off at row 0 and move down at the last row: with 4 rows and
						// row 3 selected, 3 + 1 == 4 disables it.
						m_moveUp.Enabled = (rowIndex != 0 && !isTypeReadOnly);
						m_moveDown.Enabled = (rowIndex + 1 != m_model.getRowCount() && !isTypeReadOnly);
					}
				}
			}
		}
		
		private void  addACE()
		{
			// Nothing happens without a server, since the dialog's lists and the validator's
			// lookups need one.
			if (m_server == null)
				return ;
			
			//Create the components for the dialog.
			try
			{
				UserPropertyEditorModel uModel = new UserPropertyEditorModel(m_server, - 1, true);
				GroupPropertyEditorModel gModel = new GroupPropertyEditorModel(m_server, - 1, true);
				RadioButton clone_0 = new RadioButton();
				clone_0.Name = "grant";
				clone_0.Text = Res.getActionInfo(ResIDs.ACCESS_RIGHTS_GRANT_RADIO_ACTION).getText();
				// Grant is preselected, so a new entry is a grant unless the user picks deny.
				clone_0.Checked = true;
				RadioButton rb = clone_0;
				RadioButton clone_1 = new RadioButton();
				clone_1.Name = "deny";
				clone_1.Text = Res.getActionInfo(ResIDs.ACCESS_RIGHTS_DENY_RADIO_ACTION).getText();
				RadioButton db = clone_1;
				ComboPropertyEditor clone_2 = new ComboPropertyEditor();
				clone_2.setIsCombo(false);
				clone_2.setModel(uModel);
				clone_2.Name = "m_userList";
				clone_2.getListBox().SelectionMode = SelectionMode.One;
				// Both lists run in single selection, and these handlers clear the other list on a
				// pick, so at most one user or one group is chosen.
				clone_2.getListBox().SelectedIndexChanged += new System.EventHandler(this.userListChanged);
				m_userList = clone_2;
				ComboPropertyEditor clone_3 = new ComboPropertyEditor();
				clone_3.setIsCombo(false);
				clone_3.setModel(gModel);
				clone_3.getListBox().SelectionMode = SelectionMode.One;
				clone_3.getListBox().SelectedIndexChanged += new System.EventHandler(this.groupListChanged);
				clone_3.Name = "m_groupList";
				m_groupList = clone_3;
				// Both lists start without a selection, so OK warns until the user picks someone.
				m_userList.getListBox().ClearSelected();
				m_groupList.getListBox().ClearSelected();
				System.Windows.Forms.Label clone_4 = new System.Windows.Forms.Label();
				clone_4.Name = "lbl1";
				clone_4.Text = Res.getActionInfo(ResIDs.ACCESS_GROUPS_LABEL_ACTION).getText();
				System.Windows.Forms.Label lbl1 = clone_4;
				System.Windows.Forms.Label clone_5 = new System.Windows.Forms.Label();
				clone_5.Name = "lbl2";
				clone_5.Text = Res.getActionInfo(ResIDs.ACCESS_USERS_LABEL_ACTION).getText();
				System.Windows.Forms.Label lbl2 = clone_5;
				GroupBox clone_6 = new GroupBox();
				clone_6.Name = "box";
				clone_6.Text = Res.getString(ResIDs.ACCESS_RIGHTS_TYPE_BORDER);
				clone_6.Controls.Add(rb);
				clone_6.Controls.Add(db);
				GroupBox gb = clone_6;
				UserControl clone_7 = new UserControl();
				clone_7.Controls.Add(m_userList);
				clone_7.Controls.Add(m_groupList);
				clone_7.Controls.Add(lbl1);
				clone_7.Controls.Add(lbl2);
				clone_7.Controls.Add(gb);
				clone_7.Name = "ctrl";
				clone_7.Size = new System.Drawing.Size(400, 225);
				UserControl uc = clone_7;
				FormLayoutEngine engine1 = new FormLayoutEngine();
				// Constraint strings refer to controls by the Name values set above ("grant",
				// "deny", "box", "lbl1", "m_groupList"...), so renaming a control means editing
				// these strings too.
				engine1.setConstraints("grant.left=form.left+6,grant.top=form.top+12,deny.left=form.left+6,deny.top=grant.bottom+6");
				engine1.SetEnabled(gb, true);
				FormLayoutEngine engine2 = new FormLayoutEngine();
				// Groups take the left 35% of the panel, the grant/deny box is pinned right down
				// to 70% of the height, and the users list fills the gap between them.
				engine2.setConstraints("lbl1.left=form.left,lbl1.top=form.top,m_groupList.left=form.left,m_groupList.top=lbl1.bottom,m_groupList.bottom=form.bottom,m_groupList.right=form.35%,box.right=form.right,box.top=form.top,box.bottom=form.70%,lbl2.left=m_groupList.right+6,lbl2.top=form.top,m_userList.left=lbl2.left,m_userList.top=lbl2.bottom,m_userList.bottom=form.bottom,m_userList.right=box.left-6");
				engine2.SetEnabled(uc, true);
				//Create the confirmation dialog.
				OkCancelDialog dlg = new OkCancelDialog(Res.getString(ResIDs.ADD_USER_OR_GROUP_CONFIRM_MSG));
				dlg.addCenterControl(uc);
				// Only the grant radio is passed; a deny entry is implied when it is not checked.
				dlg.setInputValidator(new AddEntryValidator(this, rb));
				dlg.ShowDialog();
			}
			catch (System.Exception thr)
			{
				// Any failure while building or showing the dialog is wrapped as a
				// java.lang.Throwable for the shared error handler.
				java.lang.Throwable throwable = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(thr);
				m_handler.handleError(null, null, throwable, null, null, 0, 0, 1);
			}
		}
		
		/// <summary>
		/// Manage user and group JList(s). When a selection is made in one, the other loses its selection.
		/// </summary>
		/// <param name="e"></param>
		private void  userListChanged(System.Object sender, System.EventArgs e)
		{
			// Picking a user clears the group selection; a cleared selection (index -1) leaves the
			// group list alone.
			System.Int32 index = m_userList.getListBox().SelectedIndex;
			if (index >= 0)
				m_groupList.getListBox().ClearSelected();
		}
		
		private void  groupListChanged(System.Object sender, System.EventArgs e)
		{
			// Mirror of userListChanged for the group list.
			System.Int32 index = m_groupList.getListBox().SelectedIndex;
			if (index >= 0)
				m_userList.getListBox().ClearSelected();
		}
		
		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public virtual System.Boolean isValidInput()
		{
			// Succeeds only when the admin model confirms the data and then updates without
			// throwing. A thrown error is reported and yields false, like a failed confirmation.
			if (m_adminModel.confirmData(m_handler))
			{
				try
				{
					m_adminModel.updateAccessRights();
    				return true;
				}
				catch (System.Exception thr)
				{
					java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(thr);
					m_handler.handleError(null, null, t, null, null, 0, 0, 1);
				}
			}
			return false;
		}
		
		public virtual System.Object getButtonExtension()
		{
			// Gives the host the Apply/Reset panel to place among its own buttons.
			return m_buttonExt;
		}
        public virtual System.Int32 getExtensionLocation()
		{
			return 1;
		}
		/// <summary>
		/// Creates the controls and wires their handlers; positions come later from the layout
		/// engines in the constructor.
		/// </summary>
		private void  InitializeComponent()
		{
			m_tree = new AdminTree();
			m_table = new AdminAclTable(this);
			m_typesList = new System.Windows.Forms.ListBox();
			m_typesLbl = new System.Windows.Forms.Label();
			m_tableLbl = new System.Windows.Forms.Label();
			m_treeLbl = new System.Windows.Forms.Label();
			m_add = new System.Windows.Forms.Button();
			m_remove = new System.Windows.Forms.Button();
			m_moveUp = new System.Windows.Forms.Button();
			m_moveDown = new System.Windows.Forms.Button();
			m_selectAll = new System.Windows.Forms.Button();
			m_clearAll = new System.Windows.Forms.Button();
			m_grant = new System.Windows.Forms.RadioButton();
			m_deny = new System.Windows.Forms.RadioButton();
			m_apply = new System.Windows.Forms.Button();
			m_reset = new System.Windows.Forms.Button();
			m_buttonExt = new System.Windows.Forms.UserControl();
			m_typeBox = new System.Windows.Forms.GroupBox();
			SuspendLayout();
			//
			// m_tree
			//
			m_tree.Name = "m_tree";
			m_tree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeChecked);
			//
			// m_table
			//
			m_table.Name = "m_table";
			//
			// m_typesList
			//
			m_typesList.Name = "m_typesList";
			m_typesList.SelectionMode = SelectionMode.One;
			m_typesList.SelectedIndexChanged += new System.EventHandler(this.listChanged);
			//
			// m_typesLbl
			//
			m_typesLbl.Name = "m_typesLbl";
			m_typesLbl.Text = Res.getActionInfo(ResIDs.ACCESS_RIGHTS_DLG_CATEGORIES_LABEL_ACTION).getText();
			//
			// m_tableLbl
			//
			m_tableLbl.Name = "m_tableLbl";
			m_tableLbl.Text = Res.getActionInfo(ResIDs.ACCESS_RIGHTS_DLG_USERS_AND_GROUPS_LABEL_ACTION).getText();
			//
			// m_treeLbl
			//
			m_treeLbl.Name = "m_treeLbl";
			m_treeLbl.Text = Res.getActionInfo(ResIDs.ACCESS_RIGHTS_DLG_RIGHTS_LABEL_ACTION).getText();
			//
			// m_add
			//
			m_add.Name = "m_add";
			m_add.Text = Res.getActionInfo(ResIDs.ACCESS_RIGHTS_DLG_ADD_BUTTON_ACTION).getText();
			m_add.Click += new System.EventHandler(this.addClick);
			//
			// m_remove
			//
			m_remove.Name = "m_remove";
			m_remove.Text = Res.getActionInfo(ResIDs.ACCESS_RIGHTS_DLG_REMOVE_BUTTON_ACTION).getText();
			m_remove.Click += new System.EventHandler(this.removeClick);
			//
			// m_moveUp
			//
			m_moveUp.Name = "m_moveUp";
			m_moveUp.Text = Res.getActionInfo(ResIDs.ACCESS_RIGHTS_DLG_MOVE_UP_BUTTON_ACTION).getText();
			m_moveUp.Click += new System.EventHandler(this.moveUpClick);
			//
			// m_moveDown
			//
			m_moveDown.Name = "m_moveDown";
			m_moveDown.Text = Res.getActionInfo(ResIDs.ACCESS_RIGHTS_DLG_MOVE_DOWN_BUTTON_ACTION).getText();
			m_moveDown.Click += new System.EventHandler(this.moveDownClick);
			//
			// m_selectAll
			//
			m_selectAll.Name = "m_selectAll";
			m_selectAll.Text = Res.getActionInfo(ResIDs.ACCESS_RIGHTS_DLG_SELECT_ALL_BUTTON_ACTION).getText();
			m_selectAll.Click += new System.EventHandler(this.selectAllClick);
			//
			// m_clearAll
			//
			m_clearAll.Name = "m_clearAll";
			m_clearAll.Text = Res.getActionInfo(ResIDs.ACCESS_RIGHTS_DLG_CLEAR_ALL_BUTTON_ACTION).getText();
			m_clearAll.Click += new System.EventHandler(this.clearAllClick);
			//
			// m_grant
			//
			m_grant.Name = "m_grant";
			m_grant.Text = Res.getActionInfo(ResIDs.ACCESS_RIGHTS_DLG_GRANT_RADIO_ACTION).getText();
			m_grant.Click += new System.EventHandler(this.grantClick);
			//
			// m_deny
			//
			m_deny.Name = "m_deny";
			m_deny.Text = Res.getActionInfo(ResIDs.ACCESS_RIGHTS_DLG_DENY_RADIO_ACTION).getText();
			m_deny.Click += new System.EventHandler(this.denyClick);
			//
			// m_apply
			//
			m_apply.Name = "m_apply";
			m_apply.Text = Res.getActionInfo(ResIDs.ACCESS_RIGHTS_DLG_APPLY_BUTTON_ACTION).getText();
			m_apply.Click += new System.EventHandler(this.applyClick);
			//
			// m_reset
			//
			m_reset.Name = "m_reset";
			m_reset.Text = Res.getActionInfo(ResIDs.ACCESS_RIGHTS_DLG_RESET_BUTTON_ACTION).getText();
			m_reset.Click += new System.EventHandler(this.resetClick);
			//
			// m_buttonExt
			//
			m_buttonExt.Name = "m_buttonExt";
			m_buttonExt.Controls.Add(m_apply);
			m_buttonExt.Controls.Add(m_reset);
			//
			// m_typeBox
			//
			m_typeBox.Name = "m_typeBox";
			m_typeBox.Text = Res.getString(ResIDs.ACCESS_RIGHTS_DLG_TYPE_BORDER);
			m_typeBox.Controls.Add(m_grant);
			m_typeBox.Controls.Add(m_deny);
			//
			// AccessRightsAdminComponent
			//
			this.Controls.Add(m_tree);
			this.Controls.Add(m_table);
			this.Controls.Add(m_typesList);
			this.Controls.Add(m_typesLbl);
			this.Controls.Add(m_tableLbl);
			this.Controls.Add(m_treeLbl);
			this.Controls.Add(m_add);
			this.Controls.Add(m_remove);
			this.Controls.Add(m_moveUp);
			this.Controls.Add(m_moveDown);
			this.Controls.Add(m_selectAll);
			this.Controls.Add(m_clearAll);
			this.Controls.Add(m_typeBox);
			this.Size = new System.Drawing.Size(550, 375);
			this.Name = "AccessRightsAdminComponent";
			ResumeLayout(false);
		}
		
		private void  listChanged(System.Object sender, System.EventArgs e)
		{
			// The list's selected value is the AclTypeObject itself, since the list is bound to
			// that array.
			System.Object obj = m_typesList.SelectedValue;

			if (obj != null)
			{
				AclTypeObject type = (AclTypeObject) obj;
				// A new source each time means listeners on the previous category's source no
				// longer drive the UI.
				m_source = getNewSource();
				
				//Getting AccessRights to show in the table.
				ACE[] acl = type.getAcl();
				// A category with no ACL is shown as an empty table.
				if (acl == null)
					acl = new ACE[0];
				m_model.setAcl(acl);	
				m_table.fireStructureChanged();
				
				//Add the correct check-boxes to the tree.
				addGroups(type);
				
				// addGroups attaches the tree listener before setACE, so selecting the first entry
				// (or null) immediately syncs the tree and radios.
				if (acl.Length > 0)
				{
					m_table.selectObject(acl[0]);
					m_source.setACE(acl[0]);
				}
				else
				{
					m_source.setACE(null);
				}
			}
			else
			{
				// No category: table, source and tree are emptied together.
				m_table.clearSelection();
				m_source = null;
				m_model.setAcl(new ACE[0]);
				m_table.fireStructureChanged();
				addGroups(null);
			}
			// Passing m_apply.Enabled keeps the current dirty state unchanged.
			setEnablement(m_apply.Enabled);
		}
		/// <summary>
		/// Exactly one selected row becomes the source's entry by index into the model's ACL; none
		/// or several clear it. m_source must be non-null here.
		/// </summary>
		private void  tableSelectionChanged()
		{
			if (m_table.getSelectedRows() != null &&
				m_table.getSelectedRows().Length == 1)
			{
				System.Int32 selectedIndex = m_table.getSelectedRows()[0];
				ACE entry = m_model.getAcl()[selectedIndex];
				m_source.setACE(entry);
			}
			else
			{
				m_source.setACE(null);
			}
			setEnablement(m_apply.Enabled);
		}
		private void  addClick(System.Object sender, System.EventArgs e)
		{
			addACE();
		}
		/// <summary>
		/// Removes the single selected row and rebuilds the table.
		/// </summary>
		private void  removeClick(System.Object sender, System.EventArgs e)
		{
			try
			{
				if (m_table.getSelectedRows() != null && m_table.getSelectedRows().Length == 1)
				{
					System.Int32 selectedIndex = m_table.getSelectedRows()[0];
					m_model.removeACE(selectedIndex);
					m_table.fireStructureChanged();
					
					// When row 0 was removed, the source is resynced explicitly from whatever
					// selection the table now reports.
					if (selectedIndex == 0)
						tableSelectionChanged();
				}
			}
			catch (System.Exception thr)
			{
				java.lang.Throwable throwable = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(thr);
				m_handler.handleError(null, null, throwable, null, null, 0, 0, 1);
			}
		}
		/// <summary>
		/// The row moves only if the model reports success, and the selection follows it, e.g. row
		/// 2 becomes row 1.
		/// </summary>
		private void  moveUpClick(System.Object sender, System.EventArgs e)
		{
			if (m_table.getSelectedRows() != null && m_table.getSelectedRows().Length == 1)
			{
				System.Int32 selectedIndex = m_table.getSelectedRows()[0];
				if (m_model.moveUp(selectedIndex))
				{
					m_table.fireStructureChanged();
					m_table.selectRow(selectedIndex - 1);
				}
			}
		}
		/// <summary>
		/// Same as moveUpClick downward: row 1 becomes row 2.
		/// </summary>
		private void  moveDownClick(System.Object sender, System.EventArgs e)
		{
			if (m_table.getSelectedRows() != null && m_table.getSelectedRows().Length == 1)
			{
				System.Int32 selectedIndex = m_table.getSelectedRows()[0];
				if (m_model.moveDown(selectedIndex))
				{
					m_table.fireStructureChanged();
					m_table.selectRow(selectedIndex + 1);
				}
			}
		}
		/// <summary>
		/// Checks every top-level node and every unchecked toggle child, telling the toggle before
		/// setting the node so the model changes. Those programmatic checks raise AfterCheck with
		/// TreeViewAction.Unknown, which treeChecked skips.
		/// </summary>
		private void  selectAllClick(System.Object sender, System.EventArgs e)
		{
			System.Windows.Forms.TreeNode root = m_tree.getRoot();
			System.Collections.IEnumerator treeNodeEnum = root.Nodes.GetEnumerator();
			while (treeNodeEnum.MoveNext())
			{
				System.Windows.Forms.TreeNode tn = (System.Windows.Forms.TreeNode) treeNodeEnum.Current;
				if (!tn.Checked)
				{
					tn.Checked = true;
					// The view is marked dirty only when something actually changed.
					setEnablement(true);
				}
				System.Collections.IEnumerator childEnum = tn.Nodes.GetEnumerator();
				while (childEnum.MoveNext())
				{
					System.Windows.Forms.TreeNode ctn = (System.Windows.Forms.TreeNode) childEnum.Current;
					System.Object tag = ctn.Tag;
					if (tag != null && tag is PermissionToggle && !ctn.Checked)
					{
						PermissionToggle t = (PermissionToggle) tag;
						t.checkChanged(true);
						ctn.Checked = true;
						setEnablement(true);
					}
				}
			}
		}
		/// <summary>
		/// Mirror of selectAllClick: unchecks everything and clears each checked toggle.
		/// </summary>
		private void  clearAllClick(System.Object sender, System.EventArgs e)
		{
			System.Windows.Forms.TreeNode root = m_tree.getRoot();
			System.Collections.IEnumerator treeNodeEnum = root.Nodes.GetEnumerator();
			while (treeNodeEnum.MoveNext())
			{
				System.Windows.Forms.TreeNode tn = (System.Windows.Forms.TreeNode) treeNodeEnum.Current;
				if (tn.Checked)
				{
					tn.Checked = false;
					setEnablement(true);
				}
				System.Collections.IEnumerator childEnum = tn.Nodes.GetEnumerator();
				while (childEnum.MoveNext())
				{
					System.Windows.Forms.TreeNode ctn = (System.Windows.Forms.TreeNode) childEnum.Current;
					System.Object tag = ctn.Tag;
					if (tag != null && tag is PermissionToggle && ctn.Checked)
					{
						PermissionToggle t = (PermissionToggle) tag;
						t.checkChanged(false);
						ctn.Checked = false;
						setEnablement(true);
					}
				}
			}
		}
		/// <summary>
		/// Acts only when the entry is currently denied, so repeated clicks do nothing.
		/// </summary>
		private void  grantClick(System.Object sender, System.EventArgs e)
		{
			try
			{
				ACE entry = m_source.getACE();
				if (entry != null && !entry.isGranted())
				{
					// Uses the first selected row and reselects it after the rebuild, then fires
					// the data change so the radios and tree resync.
					System.Int32 selectedIndex = m_table.getSelectedRows()[0];
					entry.setGranted(true);
					m_table.fireStructureChanged();
					m_table.selectRow(selectedIndex);
					m_source.fireACEDataChanged();
					setEnablement(true);
				}
			}
			catch (System.Exception thr)
			{
				java.lang.Throwable throwable = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(thr);
				m_handler.handleError(null, null, throwable, null, null, 0, 0, 1);
			}
		}
		/// <summary>
		/// Mirror of grantClick for an entry that is currently granted.
		/// </summary>
		private void  denyClick(System.Object sender, System.EventArgs e)
		{
			try
			{
				ACE entry = m_source.getACE();
				if (entry != null && entry.isGranted())
				{
					System.Int32 selectedIndex = m_table.getSelectedRows()[0];
					entry.setGranted(false);
					m_table.fireStructureChanged();
					m_table.selectRow(selectedIndex);
					m_source.fireACEDataChanged();
					setEnablement(true);
				}
			}
			catch (System.Exception thr)
			{
				java.lang.Throwable throwable = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(thr);
				m_handler.handleError(null, null, throwable, null, null, 0, 0, 1);
			}
		}
		/// <summary>
		/// A successful apply clears the dirty state; a failure leaves Apply and Reset enabled.
		/// </summary>
		private void  applyClick(System.Object sender, System.EventArgs e)
		{
			if (isValidInput())
			{
				setEnablement(false);
			}                   
		}
		/// <summary>
		/// True only when exactly one row is selected and it is row 0.
		/// </summary>
		private System.Boolean isFirstRowSelected()
		{
			System.Int32[] rows = m_table.getSelectedRows();
			if (rows != null && rows.Length == 1)
			{
				return (rows[0] == 0);
			}
			return false;
		}
		private void  resetClick(System.Object sender, System.EventArgs e)
		{
			// The row-0 state is captured before the reload changes the table.
			System.Boolean isFirstRowSelected = this.isFirstRowSelected();
			// Reloads the selected category's ACL from the admin model; a category must be
			// selected for the cast and getAcl call below.
			m_adminModel.resetAccessRights();
            System.Object obj = this.m_typesList.SelectedValue;
			AclTypeObject type = (AclTypeObject) obj;
			ACE[] acl = type.getAcl();
			if (acl == null)
				acl = new ACE[0];
			m_model.setAcl(acl);
			m_table.fireStructureChanged();
			// When row 0 had been selected, the source is resynced to the reloaded entry.
			if (isFirstRowSelected)
				tableSelectionChanged();
			setEnablement(false);
		}

        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeChecked(object sender, TreeViewEventArgs e)
        {
            // Only user clicks and keys count; programmatic check changes from the listeners and
            // select/clear carry TreeViewAction.Unknown and are ignored here.
            if (e.Action.Equals(TreeViewAction.ByKeyboard) || e.Action.Equals(TreeViewAction.ByMouse)) 
            {
                AclTypeObject tobj = (AclTypeObject)m_typesList.SelectedValue;
                // Clicks in a read-only category are not passed to the toggles.
                if (isReadOnly(tobj)) return;

                TreeNode node = e.Node;
                bool bChecked = node.Checked;
                object nodeValue = node.Tag;
                // A leaf toggle updates its permission, then its parent is checked only if every
                // toggle sibling is checked: two of three checked leaves the parent unchecked.
                if (nodeValue != null && nodeValue is PermissionToggle)
                {
                    PermissionToggle t = (PermissionToggle)nodeValue;
                    t.checkChanged(bChecked);

                    TreeNode parentNode = node.Parent;
                    if (parentNode != null)
                    {
                        bool bAllSelected = true;
                        System.Collections.IEnumerator childEnum = parentNode.Nodes.GetEnumerator();
                        while (childEnum.MoveNext())
                        {
                            TreeNode ctn = (TreeNode)childEnum.Current;
                            if (ctn.Tag is PermissionToggle)
                            {
                                PermissionToggle ctn_t = (PermissionToggle)ctn.Tag;
                                if (!ctn_t.getChecked())
                                {
                                    bAllSelected = false;
                                    break;
                                }
                            }
                        }
                        // This programmatic change is Unknown, so it does not re-enter the group
                        // branch below.
                        parentNode.Checked = bAllSelected;
                    }
                }
                else if (nodeValue != null)
                {
                    // A group node with a tag pushes its new state to every toggle child; a node
                    // without a tag only marks the view dirty.
                    System.Collections.IEnumerator enumChild = node.Nodes.GetEnumerator();
                    while (enumChild.MoveNext())
                    {
                        TreeNode child = (TreeNode)enumChild.Current;
                        if (child.Tag is PermissionToggle)
                        {
                            PermissionToggle at = (PermissionToggle)child.Tag;
                            at.checkChanged(bChecked);
                            child.Checked = bChecked;
                        }
                    }
                }
                setEnablement(true);
            }
        }
        
		public AccessRightsAdminComponent()
		{
			// Both are null until setServer and the first category selection.
			m_server = null;
			m_source = null;
			InitializeComponent();
			// Controls must exist first, since this call binds m_typesList.
			setAccessRightsAdminModel(new AccessRightsAdminModel());
			m_handler = new ErrorHandlerImpl(this);
			m_model = m_table.getAclTableModel();
			m_model.setAcl(new ACE[0]);
			m_table.fireStructureChanged();
			// From here on, every table model change is written back to the selected category and
			// marks the view dirty.
			m_model.addAclModelListener(new AclEditListener(this));
			FormLayoutEngine layout = new FormLayoutEngine();
			FormLayoutEngine enable = new FormLayoutEngine();
			FormLayoutEngine enableBtn = new FormLayoutEngine();
			// Grant and deny sit side by side in m_typeBox, with deny starting 36 pixels before
			// grant's right edge.
			enable.setConstraints("m_grant.top=form.top+18,m_grant.bottom=form.bottom-12,m_grant.left=form.left+12,m_deny.top=m_grant.top,m_deny.bottom=m_grant.bottom,m_deny.left=m_grant.right-36, m_deny.right=form.right-6");
			enable.SetEnabled(m_typeBox, true);
			enableBtn.setConstraints("m_apply.bottom=form.bottom,m_apply.left=form.left,m_reset.top=m_apply.top,m_reset.bottom=m_apply.bottom,m_reset.left=m_apply.right+6");
			enableBtn.SetEnabled(m_buttonExt, true);
			System.Drawing.Size extSize = m_buttonExt.Size;
			// The button panel is widened by 6 after its own layout, e.g. 150 becomes 156.
			System.Int32 nribW = extSize.Width + 6;
			System.Int32 nribH = extSize.Height;
			// largestLength returns a control name that is spliced with ".right" into the main
			// constraint string; lineUp returns constraint fragments that align the given buttons
			// on one edge.
			System.String nowRight = UIUtils.largestLength(new System.Windows.Forms.Control[]{m_add, m_remove});
			System.String nowLeft = UIUtils.lineUp(new System.Windows.Forms.Control[]{m_add, m_remove}, "right");
			System.String rnowLeft = UIUtils.lineUp(new System.Windows.Forms.Control[]{m_moveUp, m_moveDown}, "right");
			System.String toSelect = UIUtils.largestLength(new System.Windows.Forms.Control[]{m_selectAll, m_clearAll});
			System.String bothLeft = UIUtils.lineUp(new System.Windows.Forms.Control[]{m_selectAll, m_clearAll}, "left");
			m_buttonExt.Size = new System.Drawing.Size(nribW, nribH);
			// Categories run down the left, the table spans to 57% of the width with add/remove
			// and move buttons beneath it, and the grant/deny box and tree fill the right above
			// select/clear all.
			layout.setConstraints("m_typesLbl.left=form.left,m_typesLbl.top=form.top," + "m_typesList.left=form.left,m_typesList.top=m_typesLbl.bottom,m_typesList.bottom=form.bottom," + "m_remove.left=m_typesList.right+6,m_remove.bottom=m_typesList.bottom," + "m_add.left=m_remove.left,m_add.bottom=m_remove.top-6," + nowLeft + "," + "m_tableLbl.left=m_remove.left,m_tableLbl.top=form.top," + "m_table.left=m_remove.left,m_table.bottom=m_add.top-12,m_table.top=m_tableLbl.bottom,m_table.right=form.57%," + "m_moveDown.left=" + nowRight + ".right+12,m_moveDown.bottom=m_remove.bottom,m_moveDown.top=m_remove.top," + "m_moveUp.left=m_moveDown.left,m_moveUp.bottom=m_add.bottom,m_moveUp.top=m_add.top," + rnowLeft + "," + "m_clearAll.bottom=m_remove.bottom,m_clearAll.right=form.right,m_clearAll.top=m_remove.top," + bothLeft + "," + "m_selectAll.right=m_clearAll.right,m_selectAll.bottom=m_add.bottom,m_selectAll.top=m_add.top," + "m_typeBox.left=m_table.right+6,m_typeBox.right=" + toSelect + ".left-12,m_typeBox.bottom=m_remove.bottom,m_typeBox.top=m_add.top," + "m_treeLbl.left=m_typeBox.left,m_treeLbl.top=form.top," + "m_tree.left=m_typeBox.left,m_tree.right=form.right,m_tree.top=m_treeLbl.bottom,m_tree.bottom=m_table.bottom");
			layout.SetEnabled(this, true);
			// Deny is brought to the front, above grant, since the two overlap horizontally.
			m_deny.BringToFront();
            // The control starts clean, with Apply and Reset disabled.
            this.setEnablement(false);
		}
	}
}
