/*
 * Shows the labels attached to items in one folder as a tree, with four buttons to create, attach,
 * detach and view properties of labels. The constructor builds the controls, lays them out from a
 * constraint string, sets the tab order, wires the button clicks and tree selection, loads the
 * folder into the tree, and then sets which buttons are enabled. Each button handler checks the
 * current tree selection, runs an operation object on the tree with the shared error handler, and
 * then recalculates button enablement. Whether labels changed is read straight from the tree.
 */
using System;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// A component which displays the Item-Label associations in a hierarchical view for an particular folder
	/// and allows the user to attach and detach labels from the selected item
	/// </summary>
	public class FolderLabelsComponent : System.Windows.Forms.UserControl
	{
		private const String EMPTY_SPACE = "  ";

        /// <summary>
        /// Extends the outer gui ErrorHandlerImpl, keeps a reference to the owning component, and
        /// sends every exception passed to showError to DebugInfoDialog.showException.
        /// </summary>
        private class ErrorHandlerImpl : com.elrevia.tormelin.gui.ErrorHandlerImpl
        {
            public ErrorHandlerImpl(FolderLabelsComponent enclosingInstance) : base(enclosingInstance)
            {
                InitBlock(enclosingInstance);
            }
            private void  InitBlock(FolderLabelsComponent enclosingInstance)
            {
                this.enclosingInstance = enclosingInstance;
            }
            private FolderLabelsComponent enclosingInstance;
            public FolderLabelsComponent Enclosing_Instance
            {
                get
                {
                    return enclosingInstance;
                }
				set
				{
					enclosingInstance = value;
				}
            }

			public void showError(Exception e)
			{
				DebugInfoDialog.showException(e);
			}
		} // class anonymous ErrorHandler()

		/// <summary>
		/// Create a FolderLabelsComponent to display item-label relationship
		/// for the specified folder
		/// </summary>
		public FolderLabelsComponent(com.tormelin.Folder folder)
		{
			// This one handler is shared by all four button operations, so any errors they report
			// end up in the debug dialog.
			m_handler = new ErrorHandlerImpl(this);
			InitializeComponent(folder);
			String largestWidth, lineupConstraint;
			// The returned string is inserted into the constraint text where a control name is
			// expected, so the tree's right edge ends 6 units left of that control. lineUp returns
			// constraint text that aligns the buttons' left edges.
			largestWidth = UIUtils.largestLength(new System.Windows.Forms.Control[] { m_newLabel, m_attachLabel, m_detachLabel, m_props });
			lineupConstraint = UIUtils.lineUp(new System.Windows.Forms.Control[] {m_newLabel, m_attachLabel, m_detachLabel, m_props }, "left");
			// The title sits at the top left and the tree fills the space below it down to the
			// bottom. The buttons are stacked against the right edge, starting level with the
			// tree's top and spaced 6 units apart.
			layoutControl(this,
				"m_title.left=form.left,m_title.top=form.top,"
					+ "m_tree.left=form.left,m_tree.top=m_title.bottom,m_tree.bottom=form.bottom,"
					+ "m_tree.right=" + largestWidth + ".left-6,"
					+ "m_newLabel.right=form.right,m_newLabel.top=m_tree.top,"
					+ "m_attachLabel.right=form.right,m_attachLabel.top=m_newLabel.bottom+6,"
					+ "m_detachLabel.right=form.right,m_detachLabel.top=m_attachLabel.bottom+6,"
					+ "m_props.right=form.right,m_props.top=m_detachLabel.bottom+6,"
					+ lineupConstraint + ""
				);
			TabOrder.setTabOrder(
				"m_title, m_tree, m_newLabel, m_attachLabel, m_detachLabel, m_props",
				this
			);
			// This replaces the 325x270 size set in InitializeComponent.
			this.Size = new System.Drawing.Size(400, 270);

			m_newLabel.Click += new System.EventHandler(this.doNewLabel);
			m_attachLabel.Click += new System.EventHandler(this.doAttachLabel);
			m_detachLabel.Click += new System.EventHandler(this.doDetachLabel);
			m_props.Click += new System.EventHandler(this.doLabelProps);
			// Selecting a tree node goes through the two-argument overload, so the buttons are
			// updated on every selection change.
			m_tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.fixEnablement);

			m_tree.setItem(folder);
			// All four buttons are created disabled, so this call is what enables the ones that
			// fit the folder's initial selection.
			this.fixEnablement();
		}

		/// <summary>
		/// true if the user has attached or detached a label
		/// (and should they choose to save has confirmed those changes)
		/// </summary>
		public virtual bool isLabelsChanged()
		{
			return m_tree.isLabelsChanged();
		}

		/// <summary>
		/// layout the specified control using the specified constraint language
		/// </summary>
		private void  layoutControl(System.Windows.Forms.Control control, System.String constraints)
		{
			// A new engine is created on each call, and its constraints are set before it is
			// enabled on the control.
			FormLayoutEngine layoutEngine = new FormLayoutEngine();
			layoutEngine.setConstraints(constraints);
			layoutEngine.SetEnabled(control, true);
		}

		/// <summary>
		/// This method is called from within the constructor to
		/// initialize the UI.
		/// </summary>
		private void  InitializeComponent(com.tormelin.Folder folder)
		{
			m_newLabel = new System.Windows.Forms.Button();
			m_attachLabel = new System.Windows.Forms.Button();
			m_detachLabel = new System.Windows.Forms.Button();
			m_props = new System.Windows.Forms.Button();
			m_title = new System.Windows.Forms.Label();
			m_tree = new ItemLabelTree();

			this.SuspendLayout();

			//
			// m_newLabel
			//
			m_newLabel.Name = "m_newLabel";
			m_newLabel.Text = Res.getActionInfo(ResIDs.FOLDER_LABELS_NEW_BUTTON_ACTION).getText();
			m_newLabel.Enabled = false;

			//
			// m_attachLabel
			//
			m_attachLabel.Name = "m_attachLabel";
			m_attachLabel.Text = Res.getActionInfo(ResIDs.FOLDER_LABELS_ATTACH_BUTTON_ACTION).getText();
			m_attachLabel.Enabled = false;

			//
			// m_detachLabel
			//
			m_detachLabel.Name = "m_detachLabel";
			m_detachLabel.Text = Res.getActionInfo(ResIDs.FOLDER_LABELS_DETACH_BUTTON_ACTION).getText();
			m_detachLabel.Enabled = false;

			//
			// m_props
			//
			m_props.Name = "m_props";
			m_props.Text = Res.getActionInfo(ResIDs.FOLDER_LABELS_PROPERTIES_BUTTON_ACTION).getText();
			m_props.Enabled = false;

			//
			// m_title
			//
			m_title.Name = "m_title";
			m_title.Text = Res.formatKey(ResIDs.FOLDER_LABELS_DIALOG_TITLE_LABEL, new Object[] {folder.getName()});

			//
			// m_tree
			//
			m_tree.Name = "m_tree";

			//
			// FolderLabelsComponent
			//

			this.Controls.Add(m_newLabel);
			this.Controls.Add(m_attachLabel);
			this.Controls.Add(m_detachLabel);
			this.Controls.Add(m_props);
			this.Controls.Add(m_title);
			this.Controls.Add(m_tree);

			this.Name = "FolderLabelsComponent";
			this.Size = new System.Drawing.Size(325, 270);
			this.ResumeLayout(false);
		}

		private void  doNewLabel(System.Object source, System.EventArgs e)
		{
			// If no item is selected the click does nothing.
			if (m_tree.getSelectedItem() != null)
			{
				LabelNewOp op = new LabelNewOp();
				op.performAction(m_tree, m_handler, new DefaultOperationLoggingContext());
				fixEnablement();
			} // end if
		} // method doNewLabel

		private void  doAttachLabel(System.Object source, System.EventArgs e)
		{
			if (m_tree.getSelectedItem() != null)
			{
				LabelAttachOp op = new LabelAttachOp();
				op.performAction(m_tree, m_handler, new DefaultOperationLoggingContext());
				fixEnablement();
			} // end if
		} // method doAttachLabel

		private void  doDetachLabel(System.Object source, System.EventArgs e)
		{
			// Detach and Properties depend on a selected label rather than an item. The label is
			// only tested here; the operation gets the whole tree.
			com.tormelin.Label label = m_tree.getSelectedLabel();
			if (label != null)
            {
                LabelDetachOp op = new LabelDetachOp();
                op.performAction(m_tree, m_handler, new DefaultOperationLoggingContext());
				fixEnablement();
			} // end if 
		} // method doDetachLabel

		private void  doLabelProps(System.Object source, System.EventArgs e)
		{
			com.tormelin.Label label = m_tree.getSelectedLabel();
			if (label != null)
			{
                LabelPropertiesOp op = new LabelPropertiesOp();
                op.performAction(m_tree, m_handler, new DefaultOperationLoggingContext());
				fixEnablement();
			}//end if
		} // method doLabelProps

		/// <summary>
		/// Adapts the parameterless fixEnablement to the TreeViewEventHandler signature used by
		/// AfterSelect.
		/// </summary>
		private void  fixEnablement(System.Object source, System.Windows.Forms.TreeViewEventArgs e)
		{
			fixEnablement();
		}

		private void  fixEnablement()
		{
            // The view comes from the selected item if there is one, otherwise from the selected
            // label. With neither selected, null is passed to both checks below.
            com.tormelin.View view = null;
            com.tormelin.ViewMember m = m_tree.getSelectedItem();
            com.tormelin.Label l = m_tree.getSelectedLabel();
			if (m != null)
				view = m.getView();
			else if (l != null)
				view = l.getView();
			bool selected = m != null;
			bool labelSelected = l != null;
			bool editableLabels = ItemLabelOp.canChangeItemLabels(view);
			bool readOnly = ItemOperation.getIsViewRO(view);

			// New needs an item and a view that is not read-only; Attach needs an item and
			// editable labels; Detach needs a label and editable labels; Properties needs only a
			// label. For example, with a label selected in a view where labels can't be changed,
			// only Properties is enabled.
			m_newLabel.Enabled = selected && !readOnly;
			m_attachLabel.Enabled = selected && editableLabels;
			m_detachLabel.Enabled = labelSelected && editableLabels;
			m_props.Enabled = labelSelected;
		}

		private ItemLabelTree m_tree;
		private System.Windows.Forms.Button m_newLabel;
		private System.Windows.Forms.Button m_attachLabel;
		private System.Windows.Forms.Button m_detachLabel;
		private System.Windows.Forms.Button m_props;
		private System.Windows.Forms.Label m_title;
		private com.elrevia.tormelin.gui.model.ErrorHandler m_handler;
	} // end class FolderLabelsComponent

} // end package
