/*
 * A two-list field picker: the left ListBox shows the model's unused items and the right shows its
 * selected items, and the add/remove buttons and double-clicks push changes into the
 * IListPickerModel before fireChanges rebuilds both lists from it. Layout is a constraint string
 * made of a fixed base plus one of four tails, chosen by whether the model supports advanced items
 * and whether a warning is showing. Any change to either setting recomputes the constraints. The
 * selected list also supports drag reordering: a mouse-down arms a drag, leaving a small rectangle
 * starts it, and a drop calls moveSelection. Rows are wrapped in DisplayItem so the ListBox text
 * comes from the StringView when one is set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

using java.io;
using java.net;
using java.util;
using java.text;
using java.lang;


namespace com.elrevia.tormelin.gui
{
	public class ListPickerComponent : FormLayoutPanel
	{
		/**
		 * Do not translate the following strings in the layoutConstraints
		 */
		public System.String advancedOnly = "availableList.bottom=showAdvancedChk.top,showAdvancedChk.bottom=form.bottom,showAdvancedChk.left=form.left+6,";
		public System.String warningOnly = "availableList.bottom=lblWarningMsg.top-6,lblWarningMsg.bottom=form.bottom,lblWarningMsg.left=form.left+6,";
		public System.String both = "availableList.bottom=showAdvancedChk.top,lblWarningMsg.bottom=form.bottom,lblWarningMsg.left=form.left+6,showAdvancedChk.bottom=lblWarningMsg.top-6,showAdvancedChk.left=form.left+6,";
		/// <summary>
		/// Each tail is appended to layoutConstraints and decides what sits under availableList;
		/// with neither a checkbox nor a warning, the list reaches the form bottom.
		/// </summary>
		public System.String neither = "availableList.bottom=form.bottom";
		/// <summary>
		/// Base rules shared by all four states: the available list takes the left 40%, the buttons
		/// sit to its right centred on it, and the selected list fills the rest and copies
		/// availableList's bottom, so the chosen tail sets the bottom of both lists.
		/// </summary>
		public System.String layoutConstraints = "lblAvailable.left=form.left,lblAvailable.top=form.top,availableList.left=form.left,availableList.top=lblAvailable.bottom,addBtn.top=availableList.center,removeBtn.left=addBtn.left,removeBtn.top=addBtn.bottom+12,addBtn.right=removeBtn.right,availableList.right=form.40%,lblShowFields.top=form.top,selectedList.left=removeBtn.right+6,selectedList.top=lblShowFields.bottom,selectedList.bottom=availableList.bottom,selectedList.right=form.right,addBtn.left=availableList.right+6,lblShowFields.left=selectedList.left,";

		/// <summary>
		/// When null, both lists are given empty arrays and the advanced checkbox is hidden.
		/// </summary>
		private com.elrevia.tormelin.gui.model.IListPickerModel m_model = null;
		/// <summary>
		/// Drag state for the selected list: the item and row under the last mouse-down, plus a
		/// dead zone around the press point. All three are reset together on mouse-up, after a drag
		/// starts, and after a drop.
		/// </summary>
		private object m_dragProp = null;
		private System.Drawing.Rectangle m_dragRect = Rectangle.Empty;
		private int m_dragIndex = -1;
		/// <summary>
		/// Read by DisplayItem.ToString; when null, each item's own ToString is shown.
		/// </summary>
		private com.elrevia.tormelin.gui.model.StringView m_renderer = null;


		private System.Windows.Forms.ListBox availableList;
		private System.Windows.Forms.ListBox selectedList;
		private System.Windows.Forms.Label lblAvailable;
		private System.Windows.Forms.Label lblShowFields;
		private System.Windows.Forms.Label lblWarningMsg = null;
		private System.Windows.Forms.Button addBtn;
		private System.Windows.Forms.Button removeBtn;
		private System.Windows.Forms.CheckBox showAdvancedChk;

		private ErrorHandlerImpl m_handler;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ListPickerComponent():base()
		{
			// InitializeComponent must run before setModel, because getCurrentConstraints reads
			// lblWarningMsg.Text and fireChanges assigns DataSource on the lists.
			m_handler = new ErrorHandlerImpl(this);

			// This call is required by the Win Form Designer.
			InitializeComponent();

			setModel(null);

			setConstraints(getCurrentConstraints());

			TabOrder.setTabOrder("lblAvailable, availableList, addBtn, removeBtn, lblShowFields, selectedList, showAdvancedChk", this);
		}

		private System.String getCurrentConstraints()
		{
			// For example, a model that supports advanced items plus a non-empty warning picks
			// "both", while no model and no warning picks "neither".
			bool advancedSupported = (m_model != null ? m_model.supportsAdvanced() : false);
			bool warningShown = (lblWarningMsg.Text.Length > 0);

			System.String additionalConstraints = "";
			if (advancedSupported)
			{
				if (warningShown)
					additionalConstraints = both;
				else
					additionalConstraints = advancedOnly;
			}
			else
			{
				if (warningShown)
					additionalConstraints = warningOnly;
				else
					additionalConstraints = neither;
			}

			return (new java.lang.StringBuffer()).append(layoutConstraints).append(additionalConstraints).ToString();
		}

		public virtual com.elrevia.tormelin.gui.model.IListPickerModel getModel()
		{
			return m_model;
		}

		public virtual void setModel(com.elrevia.tormelin.gui.model.IListPickerModel value)
		{
			m_model = value;
			// The layout is redone here because the new model may add or drop the checkbox row.
			setConstraints(getCurrentConstraints());
			fireChanges();
		}

		public virtual void setStringView(com.elrevia.tormelin.gui.model.StringView sv)
		{
			m_renderer = sv;
		}

		public virtual com.elrevia.tormelin.gui.model.StringView getStringView()
		{
			return m_renderer;
		}

		public virtual void setAllText(com.elrevia.tormelin.gui.model.action.ActionInfo info)
		{
			lblAvailable.Text = info.getDisplayText();
		}

		public virtual void setSelectedText(com.elrevia.tormelin.gui.model.action.ActionInfo info)
		{
			lblShowFields.Text = info.getDisplayText();
		}

		public virtual void setAddText(string info)
		{
			addBtn.Text = info;
		}

		public virtual void setRemoveText(string info)
		{
			removeBtn.Text = info;
		}

		public virtual void setWarningMessage(string msg)
		{
			// Null clears and hides the label. A non-null empty string makes the label visible,
			// but its Text length is 0, so the layout leaves out the warning row.
			if(msg == null)
			{
				lblWarningMsg.Text = "";
				lblWarningMsg.Visible = false;
			}
			else
			{
				lblWarningMsg.Text = msg;
				lblWarningMsg.Visible = true;
			}
			setConstraints(getCurrentConstraints());
		}

		public virtual void fireModelChanged()
		{
			fireChanges();
		}

		private void fireChanges()
		{
			if(m_model != null)
			{
				// If the model returns null arrays, getDisplayList passes null through as the
				// DataSource.
				availableList.DataSource = getDisplayList(m_model.getUnused());
				selectedList.DataSource = getDisplayList(m_model.getSelected());

				showAdvancedChk.Visible = m_model.supportsAdvanced();
			}
			else
			{
				availableList.DataSource = new object[0];
				selectedList.DataSource = new object[0];

				showAdvancedChk.Visible = false;
			}
		}

		//Moved all the desired data into the Display Item object to be easy to convert to be displayed in the list box.
		private DisplayItem[] getDisplayList(object[] props)
		{
			// Each entry keeps a back-reference to this picker, so its text follows the current
			// StringView.
			if(props != null)
			{
				DisplayItem[] rtn = new DisplayItem[props.Length];
				for(int i = 0; i < props.Length; i++)
				{
					rtn[i] = new DisplayItem(this, props[i]);
				}
				return rtn;
			}
			else
				return null;

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Layout code
		/**
		 * Layout a control.
		 * @param control    the control to layout
		 * @param constraints  the layout constraints to apply to the control
		 */
		private void layoutControl(Control control, System.String constraints)
		{
			FormLayoutEngine formLayout = new FormLayoutEngine();
			formLayout.setConstraints(constraints);
			formLayout.SetEnabled(control, true);
		}

		#endregion
		#region Designer Code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.availableList = new System.Windows.Forms.ListBox();
			this.selectedList = new System.Windows.Forms.ListBox();
			this.lblAvailable = new System.Windows.Forms.Label();
			this.lblShowFields = new System.Windows.Forms.Label();
			this.lblWarningMsg = new System.Windows.Forms.Label();
			this.addBtn = new System.Windows.Forms.Button();
			this.removeBtn = new System.Windows.Forms.Button();
			this.showAdvancedChk = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			//
			// availableList
			//
			this.availableList.Location = new System.Drawing.Point(8, 24);
			this.availableList.Name = "availableList";
			this.availableList.Size = new System.Drawing.Size(180, 186);
			this.availableList.SelectionMode = SelectionMode.MultiExtended;
			this.availableList.TabIndex = 0;
			this.availableList.DoubleClick += new System.EventHandler(this.availableList_DoubleClick);
			//
			// selectedList
			//
			this.selectedList.Location = new System.Drawing.Point(248, 24);
			this.selectedList.Name = "selectedList";
			this.selectedList.Size = new System.Drawing.Size(180, 186);
			this.selectedList.SelectionMode = SelectionMode.MultiExtended;
			this.selectedList.TabIndex = 1;
			this.selectedList.DoubleClick += new System.EventHandler(this.selectedList_DoubleClick);
			//
			// lblAvailable
			//
			this.lblAvailable.Location = new System.Drawing.Point(8, 8);
			this.lblAvailable.Name = "lblAvailable";
			this.lblAvailable.Size = new System.Drawing.Size(104, 16);
			this.lblAvailable.TabIndex = 2;
			this.lblAvailable.Text = Res.getActionInfo(ResIDs.EXPORT_AVAILABLE_FIELDS_LABEL_ACTION).getText();
			//
			// lblShowFields
			//
			this.lblShowFields.Location = new System.Drawing.Point(248, 8);
			this.lblShowFields.Name = "lblShowFields";
			this.lblShowFields.Size = new System.Drawing.Size(160, 16);
			this.lblShowFields.TabIndex = 3;
			this.lblShowFields.Text = Res.getActionInfo(ResIDs.EXPORT_SHOW_THESE_FIELDS_LABEL_ACTION).getText();
			//
			// lblWarningMsg
			//
			this.lblWarningMsg.Location = new System.Drawing.Point(248, 8);
			this.lblWarningMsg.Name = "lblWarningMsg";
			this.lblWarningMsg.Size = new System.Drawing.Size(160, 16);
			this.lblWarningMsg.Text = "";
			this.lblWarningMsg.Visible = false;
			//
			// addBtn
			//
			this.addBtn.Location = new System.Drawing.Point(168, 64);
			this.addBtn.Name = "addBtn";
			this.addBtn.Size = new System.Drawing.Size(75, 24);
			this.addBtn.TabIndex = 4;
			this.addBtn.Text = Res.getActionInfo(ResIDs.EXPORT_DIALOG_ADD_BUTTON_ACTION).getText();
			this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
			//
			// removeBtn
			//
			this.removeBtn.Location = new System.Drawing.Point(168, 96);
			this.removeBtn.Name = "removeBtn";
			this.removeBtn.TabIndex = 5;
			this.removeBtn.Text = Res.getActionInfo(ResIDs.EXPORT_DIALOG_REMOVE_BUTTON_ACTION).getText();
			this.removeBtn.Click += new System.EventHandler(this.removeBtn_Click);
			//
			// showAdvancedChk
			//
			this.showAdvancedChk.Location = new System.Drawing.Point(8, 216);
			this.showAdvancedChk.Name = "showAdvancedChk";
			this.showAdvancedChk.Size = new System.Drawing.Size(136, 16);
			this.showAdvancedChk.TabIndex = 6;
			this.showAdvancedChk.Text = Res.getActionInfo(ResIDs.EXPORT_DIALOG_ADVANCED_FIELDS_CHECKBOX_ACTION).getText();
			this.showAdvancedChk.CheckedChanged += new System.EventHandler(this.showAdvancedChk_CheckedChanged);
			//
			// ListPickerComponent
			//
			this.Controls.Add(this.showAdvancedChk);
			this.Controls.Add(this.removeBtn);
			this.Controls.Add(this.addBtn);
			this.Controls.Add(this.lblShowFields);
			this.Controls.Add(this.lblAvailable);
			this.Controls.Add(this.lblWarningMsg);
			this.Controls.Add(this.selectedList);
			this.Controls.Add(this.availableList);
			this.Name = "ListPickerComponent";
			this.Size = new System.Drawing.Size(510, 270);


			//DRAG STUFF
			selectedList.AllowDrop = true;
			this.selectedList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.mouse_Down);
			this.selectedList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.mouse_Up);
			this.selectedList.MouseMove += new System.Windows.Forms.MouseEventHandler(this.mouse_Move);
			this.selectedList.DragEnter += new System.Windows.Forms.DragEventHandler(this.drag_Enter);
			this.selectedList.DragDrop += new System.Windows.Forms.DragEventHandler(this.drag_Drop);
			this.selectedList.DragOver += new System.Windows.Forms.DragEventHandler(this.drag_Over);

			this.ResumeLayout(false);
		}
		#endregion
		#region Drag n Drop
		/**
		 *	DRAG N DROP CODE
		 */
		private void showAdvancedChk_CheckedChanged(object sender, System.EventArgs e)
		{
			// Changing the advanced filter can change which items count as unused or selected, so
			// both lists are reloaded.
			m_model.setShowAdvanced(showAdvancedChk.Checked);
			fireChanges();
		}

		private void addBtn_Click(object sender, System.EventArgs e)
		{
			// Every selected row is unwrapped and added one at a time, skipping rows that are not
			// DisplayItems or that hold null. The lists are rebuilt only once, after the loop.
			ListBox.SelectedObjectCollection selected = availableList.SelectedItems;
			foreach(object item in selected)
			{
				if(item is DisplayItem)
				{
					object obj = ((DisplayItem)item).getObject();
					if(obj != null)
						m_model.addToSelection(obj);
				}
			}
			fireChanges();
		}
		private void removeBtn_Click(object sender, System.EventArgs e)
		{
			ListBox.SelectedObjectCollection selected = selectedList.SelectedItems;
			foreach(object item in selected)
			{
				if(item is DisplayItem)
				{
					object obj = ((DisplayItem)item).getObject();
					if(obj != null)
						m_model.removeFromSelection(obj);
				}
			}
			fireChanges();
		}

		private void availableList_DoubleClick(object sender, System.EventArgs e)
		{
			// With multi-select, SelectedItem is just the first selected row; fireChanges runs
			// even when nothing was moved.
			object obj = availableList.SelectedItem;
			if(obj != null && obj is DisplayItem)
			{
				object inner = ((DisplayItem)obj).getObject();
				if(inner != null)
					m_model.addToSelection(inner);
			}
			fireChanges();
		}

		private void selectedList_DoubleClick(object sender, System.EventArgs e)
		{
			object obj = selectedList.SelectedItem;
			if(obj != null && obj is DisplayItem)
			{
				object inner = ((DisplayItem)obj).getObject();
				if(inner != null)
					m_model.removeFromSelection(inner);
			}
			fireChanges();
		}

		public virtual void mouse_Down(System.Object obj, System.Windows.Forms.MouseEventArgs args)
		{
			// IndexFromPoint returns -1 when the press is not over an item, which disarms the
			// drag.
			m_dragIndex = selectedList.IndexFromPoint(args.X, args.Y);
			if(m_dragIndex != -1)
			{
				// The row index is used directly on getSelected(), because selectedList's rows are
				// built from that same array in the same order.
				m_dragProp = m_model.getSelected()[m_dragIndex];
				Size dragSize = SystemInformation.DragSize;
				// Centres a system drag-size box on the press. For example, a 4x4 DragSize at
				// (100,50) gives the rectangle (98,48,4,4), and the drag starts once the mouse
				// leaves it.
				m_dragRect = new Rectangle(new Point(args.X - (dragSize.Width / 2), args.Y - (dragSize.Height / 2)), dragSize);
			}
			else
				m_dragRect = Rectangle.Empty;
		}

		public virtual void mouse_Up(System.Object obj, System.Windows.Forms.MouseEventArgs args)
		{
			m_dragRect = Rectangle.Empty;
			m_dragIndex = -1;
			m_dragProp = null;
		}

		public virtual void mouse_Move(System.Object obj, System.Windows.Forms.MouseEventArgs args)
		{
			// An empty rectangle means no drag is armed.
			if((!m_dragRect.Equals(Rectangle.Empty)) && (!m_dragRect.Contains(args.X, args.Y)) && (m_dragProp != null))
			{
				// DoDragDrop does not return until the drop ends, so drag_Drop still sees
				// m_dragProp; it uses that field, not the string payload. The fields are cleared
				// only afterwards.
				DragDropEffects dropEffect = this.DoDragDrop(m_dragProp.ToString(), DragDropEffects.Move);
				m_dragRect = Rectangle.Empty;
				m_dragProp = null;
				m_dragIndex = -1;
			}
		}
		public virtual void drag_Enter(System.Object obj, System.Windows.Forms.DragEventArgs args)
		{
			canAcceptDrop(args);
		}
		public virtual void drag_Over(System.Object obj, System.Windows.Forms.DragEventArgs args)
		{
			canAcceptDrop(args);
		}

		private void canAcceptDrop(System.Windows.Forms.DragEventArgs args)
		{
			// Drag event coordinates are in screen space and must be converted before hit-testing.
			Point clientPoint = selectedList.PointToClient(new Point(args.X, args.Y));
			int myIndex = selectedList.IndexFromPoint(clientPoint);
			// Hovering over the row being dragged shows no drop effect; any other row, or empty
			// space below the rows, allows a move.
			if(myIndex != m_dragIndex)
				args.Effect = DragDropEffects.Move;
			else
				args.Effect = DragDropEffects.None;
		}

		public virtual void drag_Drop(System.Object obj, System.Windows.Forms.DragEventArgs args)
		{
			Point clientPoint = selectedList.PointToClient(new Point(args.X, args.Y));
			int myIndex = selectedList.IndexFromPoint(clientPoint);
			if(m_dragProp != null)
			{
				// A drop on empty space below the rows moves the item to the end, at an index
				// equal to the selected count.
				if(myIndex != -1)
				{
					m_model.moveSelection(m_dragProp, myIndex);
					fireChanges();
				}
				else //dragged to bottom of list
				{
					m_model.moveSelection(m_dragProp, m_model.getSelected().Length);
					fireChanges();
				}
			}

			m_dragRect = Rectangle.Empty;
			m_dragProp = null;
			m_dragIndex = -1;

		}
#endregion
		/*
		 *	INNER CLASSES BELOW HERE
		 */
		public class DisplayItem
		{
			private object m_object;
			[EditorBrowsable(EditorBrowsableState.Never)]
			private ListPickerComponent m_picker;

			public DisplayItem(ListPickerComponent picker, object source)
			{
				m_picker = picker;
				m_object = source;
			}

			public virtual object getObject()
			{
				return m_object;
			}

			public override string ToString()
			{
				// The ListBox calls ToString to get each row's text.
				return (m_picker.m_renderer != null ? m_picker.m_renderer.getText(m_object) : m_object.ToString());
			}
		}
	}
}
