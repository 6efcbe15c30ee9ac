/*
 * Shows a property's enumerated values in a grid inside a group box and edits them through a
 * PropertyEnumEditorModel. When no property is attached it offers add, edit and delete; when one
 * is attached, delete is swapped for enable and disable. After each change the table is refreshed,
 * fixDefaultCombo rebuilds the default-value combo from the enabled values, and selectionChanged
 * recomputes which buttons apply. EnumTable sends grid selection changes back to selectionChanged.
 * The mouse and drag handlers share the m_drag* fields so that a row can be dragged to a new
 * position.
 */
using System;
using java.lang;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
namespace com.elrevia.tormelin.gui
{
	
	
	public class PropertyEnumEditor:System.Windows.Forms.GroupBox
	{
				/// <summary>
				/// InitializeComponent must run before setModel, because setModel reaches m_table
				/// and m_defaultBox, which are created there. The drag fields start in their "no
				/// press recorded" state.
				/// </summary>
				public PropertyEnumEditor()
		{
			PropertyEnumEditor enclInst = this;
			m_model = null;
			m_engine = new FormLayoutEngine();
			m_dragEnum = null;
			m_dragIndex = - 1;
			m_dragRect = System.Drawing.Rectangle.Empty;
			enclInst.InitializeComponent();
			m_handler = new ErrorHandlerImpl(this);
			setModel(new com.elrevia.tormelin.gui.model.PropertyEnumEditorModel());
			enclInst.doLayout();
		}
		
		/// <summary>
		/// Rebinds the table to the new model and rebuilds the combo from its enabled values. It
		/// also lays the controls out again, because the visible buttons depend on whether the
		/// model holds a property.
		/// </summary>
		public virtual void  setModel(com.elrevia.tormelin.gui.model.PropertyEnumEditorModel model)
		{
			PropertyEnumEditor enclInst = this;
			m_model = model;
			m_table.setModel(m_model);
			enclInst.fixDefaultCombo();
			enclInst.doLayout();
		}
		public virtual com.elrevia.tormelin.gui.model.PropertyEnumEditorModel getModel()
		{
			return m_model;
		}
		/// <summary>
		/// A null or non-null property switches between delete mode and enable/disable mode, so the
		/// combo and the layout are both rebuilt.
		/// </summary>
		public virtual void  setProperty(com.tormelin.Property prop)
		{
			PropertyEnumEditor enclInst = this;
			m_model.setProperty(prop);
			enclInst.fixDefaultCombo();
			enclInst.doLayout();
		}
		public virtual com.tormelin.Property getProperty()
		{
			return m_model.getProperty();
		}
		public virtual com.tormelin.EnumeratedValue[] getEnumeratedValues()
		{
			return m_model.getEnumeratedValues();
		}
		/// <summary>
		/// The combo is never added to this group box's Controls, so it appears only where a caller
		/// places it.
		/// </summary>
		public virtual EnumeratedValueComboBox getDefaultValueComboBox()
		{
			return m_defaultBox;
		}
		/// <summary>
		/// Edit, delete, enable and disable need exactly one selected row with a non-negative
		/// handle. In the read-only branch, edit still follows the row selection and delete is left
		/// untouched. In the last branch enable and disable get the same state; selectionChanged
		/// later sets them from the selected row's enabled flag.
		/// </summary>
		public virtual void  set_Enabled(bool enable)
		{
			
			bool rowSelected = false;
			int[] rows = m_table.getSelectedRows();
			// A negative handle means a grid row that is not a data row.
			if (rows != null && rows.Length == 1 && rows[0] >= 0)
				rowSelected = true;
			
			m_editBtn.Enabled = enable && rowSelected;
			m_table.Enabled = enable;
			if (m_model.getProperty() == null)
			{
				m_addBtn.Enabled = enable;
				m_delBtn.Enabled = enable && rowSelected;
			}
			else if (!(m_model.getProperty() is com.tormelin.EnumeratedProperty) || m_model.isPropertyRestricted())
			{
				// can only view, and can't do anything 
				m_addBtn.Enabled = false;
				m_enableBtn.Enabled = false;
				m_disableBtn.Enabled = false;
			}
			else
			{
				m_addBtn.Enabled = enable;
				m_enableBtn.Enabled = enable && rowSelected;
				m_disableBtn.Enabled = enable && rowSelected;
			}
		}
		/// <summary>
		/// Rebuilds the combo from the model's enabled values. It keeps the previous selection if
		/// that same object, compared with ==, is still present, and otherwise picks the first
		/// item. Example: B was selected and the enabled list is now [A, C], so index 0 (A) is
		/// selected. With no enabled values the combo is left empty with nothing selected.
		/// </summary>
		private void  fixDefaultCombo()
		{
			// This is read before Items.Clear, which would drop the selection.
			com.tormelin.EnumeratedValue oldSelection = (com.tormelin.EnumeratedValue) m_defaultBox.SelectedItem;
			m_defaultBox.Items.Clear();
			int newSelection = - 1;
			com.tormelin.EnumeratedValue[] enums = m_model.getEnabledEnums();
			for (int i = 0; i < enums.Length; i++)
			{
				com.tormelin.EnumeratedValue ev = enums[i];
				if (ev == oldSelection)
					newSelection = i;
				m_defaultBox.Items.Add(ev);
			}
			if (enums.Length > 0)
			{
				if (newSelection != - 1)
					m_defaultBox.SelectedIndex = newSelection;
				else
					m_defaultBox.SelectedIndex = 0;
			}
		}
		private void  doLayout()
		{
			// The table's right edge is tied to the control whose name comes from largestLength,
			// and that control is chosen from whichever button set is visible.
			System.String connetor = "";
			// The constraints are comma-separated "control.edge=other.edge±offset" terms. The
			// table has a 9 pixel margin inside the box, and the buttons are stacked 6 pixels
			// apart against the right edge.
			System.String locator = "m_table.left=form.left+9," +
                                    "m_table.top=form.top+18," +
                                    "m_table.bottom=form.bottom-9," +
                                    "m_addBtn.top=m_table.top," +
                                    "m_addBtn.right=form.right-9," +
                                    "m_editBtn.top=m_addBtn.bottom+6," +
                                    "m_editBtn.right=form.right-9,";
			
			// With no property only delete is shown; with one, enable and disable are shown
			// instead. The lineUp fragment aligns the left edges of the visible buttons.
			if (m_model.getProperty() == null)
			{
				m_delBtn.Visible = true;
				m_enableBtn.Visible = false;
				m_disableBtn.Visible = false;
				connetor = UIUtils.largestLength(new System.Windows.Forms.Control[]{m_addBtn, m_editBtn, m_delBtn});
				System.String sameXPos = UIUtils.lineUp(new System.Windows.Forms.Control[]{m_addBtn, m_editBtn, m_delBtn}, "left");
				locator += ("m_delBtn.top=m_editBtn.bottom+6," + "m_delBtn.right=form.right-9," + sameXPos);
			}
			else
			{
				m_delBtn.Visible = false;
				m_enableBtn.Visible = true;
				m_disableBtn.Visible = true;
				
				connetor = UIUtils.largestLength(new System.Windows.Forms.Control[]{m_addBtn, m_editBtn, m_enableBtn, m_disableBtn});
				System.String sameXPos = UIUtils.lineUp(new System.Windows.Forms.Control[]{m_addBtn, m_editBtn, m_enableBtn, m_disableBtn}, "left");
				locator += ("m_enableBtn.top=m_editBtn.bottom+6," + "m_enableBtn.right=form.right-9," + "m_disableBtn.top=m_enableBtn.bottom+6," + "m_disableBtn.right=form.right-9," + sameXPos);
			}
			// Example: if largestLength returns "m_enableBtn", the table's right edge is set 9
			// pixels left of that button's left edge.
			locator += ",m_table.right=" + connetor + ".left-9";
			
			m_engine.setConstraints(locator);
			m_engine.SetEnabled(this, true);
			// The tab order lists every button, including those hidden in the current mode.
			com.elrevia.tormelin.gui.TabOrder.setTabOrder("m_table,m_addBtn,m_editBtn,m_delBtn,m_enableBtn,m_disableBtn", this);
		}
		
		private void  InitializeComponent()
		{
			PropertyEnumEditor enclInst = this;
			m_addBtn = new System.Windows.Forms.Button();
			m_editBtn = new System.Windows.Forms.Button();
			m_delBtn = new System.Windows.Forms.Button();
			m_disableBtn = new System.Windows.Forms.Button();
			m_enableBtn = new System.Windows.Forms.Button();
			m_defaultBox = new EnumeratedValueComboBox();
			m_table = new PropertyEnumEditor.EnumTable(this);
			m_table.AllowDrop = true;
			this.m_table.getGridControl().MainView.MouseDown+=new System.Windows.Forms.MouseEventHandler(mouse_Down);
			this.m_table.getGridControl().MainView.MouseUp+=new System.Windows.Forms.MouseEventHandler(mouse_Up);
			this.m_table.getGridControl().MainView.MouseMove+=new System.Windows.Forms.MouseEventHandler(mouse_Move);
			this.m_table.DragEnter+=new System.Windows.Forms.DragEventHandler(drag_Enter);
			this.m_table.DragDrop+=new System.Windows.Forms.DragEventHandler(drag_Drop);
			this.m_table.DragOver+=new System.Windows.Forms.DragEventHandler(drag_Over);
			enclInst.SuspendLayout();
			m_addBtn.Name = "m_addBtn";
			m_addBtn.Text = Res.getActionInfo(ResIDs.PROP_ENUM_EDITOR_ADD_BUTTON_ACTION).getText();
			m_addBtn.Click += new System.EventHandler(addClick);
			m_editBtn.Name = "m_editBtn";
			m_editBtn.Text = Res.getActionInfo(ResIDs.PROP_ENUM_EDITOR_EDIT_BUTTON_ACTION).getText();
			m_editBtn.Click += new System.EventHandler(editClick);
			m_delBtn.Name = "m_delBtn";
			m_delBtn.Text = Res.getActionInfo(ResIDs.PROP_ENUM_EDITOR_DELETE_BUTTON_ACTION).getText();
			m_delBtn.Click += new System.EventHandler(delClick);
			m_disableBtn.Name = "m_disableBtn";
			m_disableBtn.Text = Res.getActionInfo(ResIDs.PROP_ENUM_EDITOR_DISABLE_BUTTON_ACTION).getText();
			m_disableBtn.Click += new System.EventHandler(disableClick);
			m_enableBtn.Name = "m_enableBtn";
			m_enableBtn.Text = Res.getActionInfo(ResIDs.PROP_ENUM_EDITOR_ENABLE_BUTTON_ACTION).getText();
			m_enableBtn.Click += new System.EventHandler(enableClick);
			m_defaultBox.Name = "m_defaultBox";
			m_table.Name = "m_table";
			m_table.setMultiSelect(false);
			this.Controls.Add(m_addBtn);
			this.Controls.Add(m_editBtn);
			this.Controls.Add(m_delBtn);
			this.Controls.Add(m_disableBtn);
			this.Controls.Add(m_enableBtn);
			this.Controls.Add(m_table);
			enclInst.Name = "PropertyEnumEditor";
			this.Text = Res.getString(ResIDs.POSSIBLE_VALUES_TITLE_BORDER);
			enclInst.Size = new System.Drawing.Size(300, 400);
			enclInst.ResumeLayout(false);
		}
		/// <summary>
		/// Runs from EnumTable.endSelection and after each edit. With one valid row, edit is
		/// enabled. With no property, delete is enabled too. Otherwise, unless the property is
		/// restricted, disable follows the row's enabled flag and enable is its opposite; when
		/// restricted, the two keep their state. With no valid row, every row button is disabled.
		/// </summary>
		private void  selectionChanged()
		{
			bool val = true;
			int[] rows = m_table.getSelectedRows();
			if (rows != null && rows.Length == 1 && rows[0] >= 0)
			{
				int row = rows[0];
				m_editBtn.Enabled = true;
				if (m_model.getProperty() == null)
					m_delBtn.Enabled = true;
				else if (!m_model.isPropertyRestricted())
				{
					System.Object rowObj = m_model.getRowObject(row);
					if (rowObj != null)
					{
						m_disableBtn.Enabled = ((com.tormelin.EnumeratedValue) rowObj).isEnabled();
						// XOR with true negates the flag. Example: an enabled row gives disable =
						// true and enable = false.
						m_enableBtn.Enabled = ((com.tormelin.EnumeratedValue) rowObj).isEnabled() ^ val;
					}
				}
			}
			else
			{
				m_editBtn.Enabled = false;
				m_delBtn.Enabled = false;
				m_enableBtn.Enabled = false;
				m_disableBtn.Enabled = false;
			}
		}
		
		/// <summary>
		/// The component receives all the current values and also serves as the dialog's input
		/// validator. The model changes only when the user confirms with OK.
		/// </summary>
		public virtual void  addClick(System.Object sender, System.EventArgs e)
		{
			PropertyEnumEditor enclInst = this;
			com.tormelin.EnumeratedValue[] enumVals = m_model.getEnumeratedValues();
			EnumComponent newEnum = new EnumComponent();
			newEnum.setEnumeratedValues(enumVals);
			OkCancelDialog addDlg = new OkCancelDialog(Res.getString(ResIDs.ADD_ENUM_DIALOG_TITLE));
			addDlg.addCenterControl(newEnum);
			addDlg.setInputValidator(newEnum);
			addDlg.ShowDialog((System.Windows.Forms.IWin32Window) this);
			if (addDlg.getIsOK())
			{
				com.tormelin.EnumeratedValue added = newEnum.getEnumValue();
				m_model.addEnum(added);
				m_table.fireStructureChanged(); // Should be instead fireDataChanged, but it won't sort
				enclInst.selectionChanged();
				enclInst.fixDefaultCombo();
			}
			addDlg.Dispose();
		}
		
		/// <summary>
		/// The selected value can be edited only while no property is attached. The dialog reuses
		/// the add title, and the edited value replaces the entry at the selected row index.
		/// </summary>
		public virtual void  editClick(System.Object sender, System.EventArgs e)
		{
			PropertyEnumEditor enclInst = this;
			int[] rows = m_table.getSelectedRows();
			if (rows != null && rows.Length == 1 && rows[0] >= 0)
			{
				int row = rows[0];
				com.tormelin.EnumeratedValue[] enumVals = m_model.getEnumeratedValues();
				System.Object selectedObj = m_model.getRowObject(row);
				if (selectedObj != null)
				{
					EnumComponent editEnum = new EnumComponent();
					editEnum.setEnumeratedValues(enumVals);
					editEnum.setEnumValue((com.tormelin.EnumeratedValue) selectedObj);
					editEnum.setEditable((m_model.getProperty() != null?false:true));
					OkCancelDialog editDlg = new OkCancelDialog(Res.getString(ResIDs.ADD_ENUM_DIALOG_TITLE));
					editDlg.addCenterControl(editEnum);
					editDlg.setInputValidator(editEnum);
					editDlg.ShowDialog((System.Windows.Forms.IWin32Window) this);
					if (editDlg.getIsOK())
					{
						com.tormelin.EnumeratedValue edited = editEnum.getEnumValue();
						m_model.modifyEnum(edited, row);
						m_table.fireStructureChanged(); // Should be instead fireDataChanged, but it won't sort 
						enclInst.fixDefaultCombo();
						enclInst.selectionChanged();
					}
					editDlg.Dispose();
				}
			}
		}
		
		/// <summary>
		/// The value is removed only after the user answers YES. The combo is then rebuilt, so a
		/// removed default falls back to the first enabled value.
		/// </summary>
		public virtual void  delClick(System.Object sender, System.EventArgs e)
		{
			PropertyEnumEditor enclInst = this;
			int[] rows = m_table.getSelectedRows();
			if (rows != null && rows.Length == 1 && rows[0] >= 0)
			{
				int row = rows[0];
				System.Object removedObj = m_model.getRowObject(row);
				if (removedObj != null)
				{
					com.elrevia.tormelin.gui.model.ErrorHandlerOption[] options = new com.elrevia.tormelin.gui.model.ErrorHandlerOption[]{com.elrevia.tormelin.gui.model.ErrorHandlerOption.YES, com.elrevia.tormelin.gui.model.ErrorHandlerOption.NO};
					com.elrevia.tormelin.gui.model.ErrorHandlerOption option = m_handler.handleMessage(null, Res.formatKey(ResIDs.DELETE_ENUM_VALUE_CONFIRM_MSG, new System.Object[]{removedObj.ToString()}), options, 1, 1, com.elrevia.tormelin.gui.model.ErrorHandler.INFORMATION);
					if (option == com.elrevia.tormelin.gui.model.ErrorHandlerOption.YES)
					{
						m_model.removeEnumAt(row);
						m_table.fireStructureChanged();
						enclInst.fixDefaultCombo();
						enclInst.selectionChanged();
					}
				}
			}
		}
		
		/// <summary>
		/// The value currently chosen as the default is refused with an error, because disabling it
		/// would drop it out of the combo. After confirmation the EnumeratedValue object itself is
		/// changed, the combo is rebuilt without it, and the buttons are set directly rather than
		/// through selectionChanged.
		/// </summary>
		public virtual void  disableClick(System.Object sender, System.EventArgs e)
		{
			PropertyEnumEditor enclInst = this;
			int[] rows = m_table.getSelectedRows();
			if (rows != null && rows.Length == 1 && rows[0] >= 0)
			{
				int row = rows[0];
				System.Object disabledObj = m_model.getRowObject(row);
				if (disabledObj != null)
				{
					if (disabledObj.Equals(m_defaultBox.SelectedItem))
					{
						m_handler.handleMessage(null, Res.formatKey(ResIDs.DEFAULT_ENUM_DISABLED_ERROR_MSG, new System.Object[]{disabledObj.ToString()}), null, 0, 0, com.elrevia.tormelin.gui.model.ErrorHandler.ERROR);
						return ;
					}
					com.elrevia.tormelin.gui.model.ErrorHandlerOption[] options = new com.elrevia.tormelin.gui.model.ErrorHandlerOption[]{com.elrevia.tormelin.gui.model.ErrorHandlerOption.YES, com.elrevia.tormelin.gui.model.ErrorHandlerOption.NO};
					com.elrevia.tormelin.gui.model.ErrorHandlerOption option = m_handler.handleMessage(null, Res.formatKey(ResIDs.DISABLE_ENUM_CONFIRM_MSG, new System.Object[]{disabledObj.ToString()}), options, 1, 1, com.elrevia.tormelin.gui.model.ErrorHandler.WARNING);
					if (option == com.elrevia.tormelin.gui.model.ErrorHandlerOption.YES)
					{
						((com.tormelin.EnumeratedValue) disabledObj).setEnabled(false);
						enclInst.fixDefaultCombo();
						m_enableBtn.Enabled = true;
						m_disableBtn.Enabled = false;
						m_table.fireStructureChanged();
					}
				}
			}
		}

		/// <summary>
		/// This mirrors disableClick. The re-enabled value reappears in the combo after
		/// fixDefaultCombo.
		/// </summary>
		public virtual void  enableClick(System.Object sender, System.EventArgs e)
		{
			PropertyEnumEditor enclInst = this;
			int[] rows = m_table.getSelectedRows();
			if (rows != null && rows.Length == 1 && rows[0] >= 0)
			{
				int row = rows[0];
				System.Object enabledObj = m_model.getRowObject(row);
				if (enabledObj != null)
				{
					com.elrevia.tormelin.gui.model.ErrorHandlerOption[] options = new com.elrevia.tormelin.gui.model.ErrorHandlerOption[]{com.elrevia.tormelin.gui.model.ErrorHandlerOption.YES, com.elrevia.tormelin.gui.model.ErrorHandlerOption.NO};
					com.elrevia.tormelin.gui.model.ErrorHandlerOption option = m_handler.handleMessage(null, Res.formatKey(ResIDs.ENABLE_ENUM_CONFIRM_MSG, new System.Object[]{enabledObj.ToString()}), options, 1, 1, com.elrevia.tormelin.gui.model.ErrorHandler.WARNING);
					if (option == com.elrevia.tormelin.gui.model.ErrorHandlerOption.YES)
					{
						((com.tormelin.EnumeratedValue) enabledObj).setEnabled(true);
						enclInst.fixDefaultCombo();
						m_enableBtn.Enabled = false;
						m_disableBtn.Enabled = true;
						m_table.fireStructureChanged();
					}
				}
			}
		}

			/// <summary>
			/// Records the row handle under the pointer and the table's current selection as the
			/// drag candidate. If the hit test throws, the exception is swallowed and the earlier
			/// values stay.
			/// </summary>
			public virtual void  mouse_Down(System.Object obj, System.Windows.Forms.MouseEventArgs args)
            {
                try
                {
                    GridControl ctrl = m_table.getGridControl();
                    GridView view = (GridView)ctrl.MainView;
                    
                    GridHitInfo info = ((GridView)ctrl.MainView).CalcHitInfo(new System.Drawing.Point(args.X, args.Y)); 

                    m_dragIndex = info.RowHandle;
                    m_dragEnum = m_table.getSingleSelection();
                }
                catch (System.Exception)
                {
                }

                // A box of the system drag size is centred on the press point. Example: a 4x4 drag
                // size and a press at (100, 50) give a rectangle at (98, 48) of size 4x4.
                System.Drawing.Size dragSize = System.Windows.Forms.SystemInformation.DragSize;
                m_dragRect = new System.Drawing.Rectangle(new System.Drawing.Point(args.X - dragSize.Width / 2, args.Y - dragSize.Height / 2), dragSize);
			}

			/// <summary>
			/// Releasing the button without leaving the rectangle cancels the pending drag.
			/// </summary>
			public virtual void  mouse_Up(System.Object obj, System.Windows.Forms.MouseEventArgs args)
			{
				m_dragRect = System.Drawing.Rectangle.Empty;
				m_dragIndex = - 1;
				m_dragEnum = null;
			}

			public virtual void mouse_Move(System.Object obj, System.Windows.Forms.MouseEventArgs args)
            {
                // An empty rectangle means no press has been recorded since the last release or
                // drag.
                if (!m_dragRect.Equals(System.Drawing.Rectangle.Empty) &&
                    !m_dragRect.Contains(args.X, args.Y) &&
                    m_dragEnum != null)
                {
                    // Only the text is carried as drag data. drag_Drop moves m_dragEnum instead,
                    // which is still set while DoDragDrop runs, because the reset below happens
                    // only after it returns. A drop of outside text, with m_dragEnum null, moves
                    // nothing.
                    System.Windows.Forms.DragDropEffects src2 = this.DoDragDrop(m_dragEnum.ToString(), System.Windows.Forms.DragDropEffects.Move);
                    m_dragRect = System.Drawing.Rectangle.Empty;
                    m_dragEnum = null;
                    m_dragIndex = - 1;
                }
            }

			/// <summary>
			/// Both entering and hovering re-evaluate the effect, so it updates as the pointer
			/// crosses rows.
			/// </summary>
			public virtual void  drag_Enter(System.Object obj, System.Windows.Forms.DragEventArgs args)
			{
				PropertyEnumEditor enclInst = this;
				enclInst.canAcceptDrop(args);
			}
			public virtual void  drag_Over(System.Object obj, System.Windows.Forms.DragEventArgs args)
			{
				PropertyEnumEditor enclInst = this;
				enclInst.canAcceptDrop(args);
			}
			private void  canAcceptDrop(System.Windows.Forms.DragEventArgs args)
			{
				// The drag coordinates are screen coordinates and are converted to the table's
				// client space before the hit test.
				System.Drawing.Point clientSpc = m_table.PointToClient(new System.Drawing.Point(args.X, args.Y));

                int dropIndex = -1;
                try
                {
                    GridControl ctrl = m_table.getGridControl();
                    GridView view = (GridView)ctrl.MainView;
                    
                    GridHitInfo info = ((GridView)ctrl.MainView).CalcHitInfo(new System.Drawing.Point(clientSpc.X, clientSpc.Y));
                    dropIndex = info.RowHandle;
                }
                catch (System.Exception)
                {
                }
				// A move is offered anywhere except over the row that was pressed. If the hit test
				// fails, dropIndex stays -1, which still allows a move unless the press also
				// recorded -1.
				if (dropIndex != m_dragIndex)
					args.Effect = System.Windows.Forms.DragDropEffects.Move;
				else
					args.Effect = System.Windows.Forms.DragDropEffects.None;
			}
			/// <summary>
			/// A drop on a data row moves the value to that row's handle, used directly as the
			/// model position. A drop anywhere else appends it. Example: with 5 rows, a drop below
			/// them calls moveEnum(value, 5) and selects row 4.
			/// </summary>
			public virtual void  drag_Drop(System.Object obj, System.Windows.Forms.DragEventArgs args)
			{
				
				System.Drawing.Point clientSpc = m_table.PointToClient(new System.Drawing.Point(args.X, args.Y));

                int dropIndex = -1;
                try
                {
                    GridControl ctrl = m_table.getGridControl();
                    GridView view = (GridView)ctrl.MainView;
                    
                    GridHitInfo info = ((GridView)ctrl.MainView).CalcHitInfo(new System.Drawing.Point(clientSpc.X, clientSpc.Y));
                    dropIndex = info.RowHandle;
                }
                catch (System.Exception)
                {
                }
				if (m_dragEnum != null)
				{
					if (dropIndex >= 0)
					{
						m_model.moveEnum((com.tormelin.EnumeratedValue) m_dragEnum, dropIndex);
						m_table.fireDataChanged();
						m_table.selectRow(dropIndex);
					}
					else
					{
						m_model.moveEnum((com.tormelin.EnumeratedValue) m_dragEnum, m_model.getRowCount());
						m_table.fireDataChanged();
						m_table.selectRow(m_model.getRowCount() - 1);
					}
				}
				
				// The drag state is cleared after a drop, whether or not anything moved.
				m_dragRect = System.Drawing.Rectangle.Empty;
				m_dragEnum = null;
				m_dragIndex = - 1;
			}
		/// <summary>
		/// Of the three selection hooks only endSelection acts, passing the finished grid selection
		/// on to the owner's selectionChanged.
		/// </summary>
		public class EnumTable:Table
		{
			public override void  startSelection()
			{
			}
			public override void  gatherSelection(System.Object o)
			{
			}
			public override void  endSelection()
			{
				this.m_owner.selectionChanged();
			}
			
			
			[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
			private PropertyEnumEditor m_owner;
			
			public EnumTable(PropertyEnumEditor owner)
			{
				m_owner = owner;
			}
		}
		private const System.String EMPTY = "";
		
		private System.Windows.Forms.Button m_addBtn;
		private System.Windows.Forms.Button m_editBtn;
		private System.Windows.Forms.Button m_delBtn;
		private System.Windows.Forms.Button m_enableBtn;
		private System.Windows.Forms.Button m_disableBtn;
		
		private com.elrevia.tormelin.gui.model.PropertyEnumEditorModel m_model;
		
		/// <summary>
		/// This holds the EnumTable built in InitializeComponent.
		/// </summary>
		private Table m_table;
		private EnumeratedValueComboBox m_defaultBox;
		private com.elrevia.tormelin.gui.model.ErrorHandler m_handler;
		private FormLayoutEngine m_engine;
		
		/// <summary>
		/// This is the value selected when the mouse went down; null means there is nothing to
		/// drag.
		/// </summary>
		private System.Object m_dragEnum;
		/// <summary>
		/// This is the row handle under the press, or -1 when none is recorded.
		/// </summary>
		private int m_dragIndex;
		private System.Drawing.Rectangle m_dragRect;
	}
}
