using System;
using System.Drawing;
using System.Windows.Forms;
using LabelEditorComponent = com.elrevia.tormelin.gui.model.LabelEditorComponent;

namespace com.elrevia.tormelin.gui
{
	//<summary>This class provides an edit sheet for labels.  The edit sheet is a tabbed
	//interface containing the view labels and the revision labels</summary>
	public partial class ViewLabelsComponent : UserControl
	{
		private void InitBlock()
		{
			m_view = null;
			m_isLabelsChanged = false;
		}
		const string EMPTY = "";
		const int NAME_ASCENDING_SORT = 2;

		com.tormelin.View m_view;
		LabelTable m_viewTable;
		LabelTable m_revTable;

		System.Windows.Forms.TabControl m_tabs;
		System.Windows.Forms.TabPage m_viewTab;
		System.Windows.Forms.TabPage m_revTab;
		System.Windows.Forms.Button m_viewNew;
		System.Windows.Forms.Button m_viewDelete;
		System.Windows.Forms.Button m_viewFreeze;
		System.Windows.Forms.Button m_viewProperties;
		System.Windows.Forms.Button m_revNew;
		System.Windows.Forms.Button m_revDelete;
		System.Windows.Forms.Button m_revFreeze;
		System.Windows.Forms.Button m_revProperties;

		ErrorHandlerImpl m_handler;
		bool m_isLabelsChanged;

		/// <summary>Contruct an edit sheet for the view labels and revision labels</summary>
		public ViewLabelsComponent()
		{
			InitBlock();

			InitializeComponent();

			m_handler = new ErrorHandlerImpl(this);

			// Called before any view is set, so the New, Delete and Freeze buttons start disabled.
			setButtonEnablement();

			//Create a Layout Engine for the View Tab
            string leftLength = UIUtils.largestLength(new System.Windows.Forms.Control[]{m_viewNew, m_viewDelete, m_viewFreeze, m_viewProperties});
			// The lineUp result is spliced into the constraint string below, so it must be a
			// comma-joinable constraint list.
			string buttonAlign = UIUtils.lineUp(new System.Windows.Forms.Control[]{m_viewNew, m_viewDelete, m_viewFreeze, m_viewProperties}, "left");
			FormLayoutEngine viewLayout = new FormLayoutEngine();
            viewLayout.setConstraints(
                "m_viewNew.right=form.right-6,"
				+ "m_viewNew.top=form.top+6,"
				+ "m_viewDelete.right=form.right-6,"
				+ "m_viewDelete.top=m_viewNew.bottom+6,"
				+ "m_viewFreeze.right=form.right-6,"
				+ "m_viewFreeze.top=m_viewDelete.bottom+6,"
				+ "m_viewProperties.right=form.right-6,"
				+ "m_viewProperties.top=m_viewFreeze.bottom+6,"
				+ buttonAlign + ',' +
				"m_viewTable.left=form.left,m_viewTable.top=form.top,m_viewTable.bottom=form.bottom," +
				"m_viewTable.right=m_viewProperties.left-6");
			viewLayout.SetEnabled(m_viewTab, true);

            TabOrder.setTabOrder("m_viewTable, m_viewNew, m_viewDelete, m_viewFreeze, m_viewProperties", m_viewTab);
            //Create a Layout Engine for the Revision Tab'
			leftLength = UIUtils.largestLength(new System.Windows.Forms.Control[]{m_revNew, m_revDelete, m_revFreeze, m_revProperties});
			buttonAlign = UIUtils.lineUp(new System.Windows.Forms.Control[]{m_revNew, m_revDelete, m_revFreeze, m_revProperties}, "left");
			FormLayoutEngine revLayout = new FormLayoutEngine();
            revLayout.setConstraints(
                "m_revNew.right=form.right-6,"
				+ "m_revNew.top=form.top+6,"
				+ "m_revDelete.right=form.right-6,"
				+ "m_revDelete.top=m_revNew.bottom+6,"
				+ "m_revFreeze.right=form.right-6,"
				+ "m_revFreeze.top=m_revDelete.bottom+6,"
				+ "m_revProperties.right=form.right-6,"
				+ "m_revProperties.top=m_revFreeze.bottom+6,"
				+ buttonAlign + ',' +
				"m_revTable.left=form.left,m_revTable.top=form.top,m_revTable.bottom=form.bottom,"
				+"m_revTable.right=m_revProperties.left-6");
			revLayout.SetEnabled(m_revTab, true);

            TabOrder.setTabOrder("m_revTable, m_revNew, m_revDelete, m_revFreeze, m_revProperties", m_revTab);

            //Create a Layout Engine Layout the Tab Control in the middle of the UserControl
			FormLayoutEngine layout = new FormLayoutEngine();
            // The tab control fills the whole user control; the per-tab layouts then size the
            // table up to 6 pixels left of the button column.
            layout.setConstraints("m_tabs.left=form.left,m_tabs.right=form.right,m_tabs.top=form.top,m_tabs.bottom=form.bottom");
			layout.SetEnabled(this, true);

		} // end constructor

		/// <summary>Set the view for which to edit the labels</summary>
		/// <param name='view'>view for which to edit labels</param>
		public virtual void setView(com.tormelin.View view)
		{
			m_view = view;
			// Both tables get the same array; each table's show flags decide whether view or
			// revision labels appear.
			com.tormelin.Label[] l = com.elrevia.tormelin.gui.model.SDKDisplayNames.getSortedViewLabels(view, NAME_ASCENDING_SORT);

			m_viewTable.setLabels(l);
			// This setView call itself never sets m_isLabelsChanged; only a saved new label does.
			m_revTable.setLabels(l);
			setButtonEnablement();
		}

		/// <summary>Returns true when the edit sheet had changes </summary>
		/// <returns> true when the edit sheet has changes</returns>
		public virtual bool isLabelsChanged()
		{
			return m_isLabelsChanged;
		}

		//<summary>Reloads the view labels</summary> =y=
		private void refreshLabels()
		{
			// With no view set the tables keep their current rows.
			if (m_view != null)
			{
				com.tormelin.Label[] l = com.elrevia.tormelin.gui.model.SDKDisplayNames.getSortedViewLabels(m_view, NAME_ASCENDING_SORT);
				m_viewTable.setLabels(l);
				m_revTable.setLabels(l);
			}
		}

		//<summary>Returns the currently selected view label</summary> =y=
		//<returns>currently selected view label</returns> =y=
		private com.tormelin.Label getSelectedLabel()
		{
			// Tab 0 is the view-label tab, so every other index reads the revision table.
			if (m_tabs.SelectedIndex == 0)
				return m_viewTable.getSelectedLabel();
			else
				return m_revTable.getSelectedLabel();
		}

		//<summary>Method returns the id of currently selected view label and revision label</summary> =y=
		//<returns>currently selected view label</returns> =y=
		private int[] getSelectedIDs()
		{
			com.tormelin.Label selectedViewLabel;
			// -1 marks "nothing selected" in that table; restoreSelection skips any slot holding
			// -1.
			int viewLabelID = -1;
			int revLabelID = -1;
			selectedViewLabel = m_viewTable.getSelectedLabel();
			if (selectedViewLabel != null)
				viewLabelID = selectedViewLabel.getID();
			selectedViewLabel = m_revTable.getSelectedLabel();
			if (selectedViewLabel != null)
				revLabelID = selectedViewLabel.getID();
			// Index 0 is always the view-label table and index 1 the revision-label table, which
			// is the order restoreSelection reads them in.
			return new int[] {viewLabelID, revLabelID};
		}

		//<summary>Selects the label in the table identified by ID</summary> =y=
		//<param name="labelID">ID of the label to select</param> =y=
		private void restoreSelection(int[] labelIDs)
		{
			if (labelIDs[0] != -1)
				m_viewTable.selectLabel(labelIDs[0]);
			if (labelIDs[1] != -1)
				m_revTable.selectLabel(labelIDs[1]);
		}

		//<summary>Create a new label in the edit sheet</summary> =y=
		//<param name="isRevision">true when the new label is a revision label</param> =y=
		private void doNewLabel(bool isRevision)
		{
			string title = Res.getString(ResIDs.VIEW_LABEL_DIALOG_TITLE);  
			if (isRevision)
				title = Res.getString(ResIDs.REVISION_LABEL_DIALOG_TITLE);

			OkCancelDialog dialog = new OkCancelDialog(title);
			LabelEditorComponent lec = new LabelEditorComponent();
			lec.setView(m_view);
			lec.setIsRevisionLabel(isRevision);
			dialog.addCenterControl(lec);
			LabelEditorComponent fLec = lec;
            bool[] saveOccurred = new bool[]{false};
            // The selected IDs are taken before the dialog opens because refreshLabels rebuilds
            // both tables and would otherwise lose the user's selection.
            int[] labelIDs = getSelectedIDs();

			//Change the input validator.  All the code in LabelEditorComponent.trySave( ) is used, EXCEPT the check
			//to see if another label has already been created with the same name
            dialog.setInputValidator(new ViewLabelsComponent.NewLabelValidator(this, fLec, saveOccurred));
			//see if there are any changes to be saved.  if there are changes
            dialog.ShowDialog(this);
            dialog.Dispose();

			// saveOccurred is a one-element array so the validator can set it from inside the
			// modal dialog; only when it reports a save are the tables reloaded and the change
			// flag raised, so cancelling leaves both untouched.
			if (saveOccurred[0])
			{
				refreshLabels();
				m_isLabelsChanged = true;
                // Selection is restored after the reload, since setLabels replaces the rows the
                // old selection pointed at.
                restoreSelection(labelIDs);
			}
		} // end doNewLabel


		//<summary>Event handler that is called when the create new view label button is clicked</summary>
		private void newViewClick(object sender, System.EventArgs e)
		{
			doNewLabel(false);
		}

		//<summary>Event handler that is called when the properties button is clicked</summary> =y=
		private void propertiesClick(object sender, System.EventArgs e)
		{
			com.tormelin.Label selectedLabel = getSelectedLabel();
			if (selectedLabel != null)
			{
				string title = Res.formatKey(ResIDs.EDIT_LABEL_DIALOG_TITLE, new object[]{selectedLabel.getName()});
                //Construct a dialog
				OkCancelDialog dialog = new OkCancelDialog(title);
				//Construct a label editor and add it to the dialog.
				LabelEditorComponent lec = new LabelEditorComponent();
				lec.setLabel(selectedLabel);
				lec.enableConfig(false);
				dialog.addCenterControl(lec);
				LabelEditorComponent fLec = lec;

				//Change the input validator that is on the dialog.  All the code in LabelEditorComponent.trySave( ) is used, EXCEPT the check
				//it save is used to save or not
                dialog.setInputValidator(new ViewLabelsComponent.EditLabelValidator(this, fLec));

				//see if there are any changes to be saved.  if there are changes
				dialog.ShowDialog(this);
                dialog.Dispose();
			}
		}

		//<summary>Event handler that is called when the create new revision label button is clicked</summary>
		private void newRevClick(object sender, System.EventArgs e)
		{
			doNewLabel(true);
		}

		//<summary>Event handler that is called when a delete button is clicked.  The selected label is deleted
		//once the user confirms</summary>
		private void deleteClick(object sender, System.EventArgs e)
		{
			com.tormelin.Label selectedLabel = getSelectedLabel();
			if (selectedLabel != null && com.elrevia.tormelin.gui.model.UserInput.yesNoWarn(m_handler,
				Res.formatKey(ResIDs.DELETING_LABEL_CONFIRM_MSG, new object[]{selectedLabel.getName()})))
			{
				try
				{
					selectedLabel.remove();
				}
				catch (System.Exception ex)
				{
					com.elrevia.tormelin.gui.model.UserInput.showError(m_handler, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex));
				}
				refreshLabels();
				m_isLabelsChanged = true;
				setButtonEnablement();
			}
		}

		//<summary>Event handler that is called when a freeze button is clicked.  It freezes the selected label,
		//or unfreezes it when it is frozen</summary>
		private void freezeClick(object sender, System.EventArgs e)
		{
			com.tormelin.Label selectedLabel = getSelectedLabel();
			if (selectedLabel != null)
			{
				int[] labelIDs = getSelectedIDs();
				try
				{
					selectedLabel.setLocked(!selectedLabel.isLocked());
					selectedLabel.update();
				}
				catch (System.Exception ex)
				{
					com.elrevia.tormelin.gui.model.UserInput.showError(m_handler, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex));
				}
				refreshLabels();
				m_isLabelsChanged = true;
				restoreSelection(labelIDs);
				setButtonEnablement();
			}
		}

		//<summary>Set the enabled state of the action buttons</summary> =y=
		private void setButtonEnablement()
		{
            //This is being set to true to ensure backwards compatibility and that the user can at lease see the sheet, but will
            //not make modifications.
            bool disabled = true;
			
			// With no view set, disabled stays true, so only the Properties buttons can be
			// enabled.
			if (m_view != null)
                disabled = m_view.isReadOnly() || !m_view.getConfiguration().isTip();

            // The flags are read per table, so a selection on the hidden tab still governs that
            // tab's Delete and Freeze buttons.
            bool isViewSelected = m_viewTable.getSelectedLabel() != null;
            bool isRevSelected = m_revTable.getSelectedLabel() != null;

			//These buttons are only disabled when the branch is not the tip or readonly
			m_viewNew.Enabled = !disabled;
            m_revNew.Enabled = !disabled;
			//Only enabled new or deleted is valid and the appropriate selection has been made
			m_viewDelete.Enabled = !disabled && isViewSelected;
			m_revDelete.Enabled = !disabled && isRevSelected;
			//Only change freeze when new or delete is enabled
			m_viewFreeze.Enabled = !disabled && isViewSelected;
			m_revFreeze.Enabled = !disabled && isRevSelected;
            //These buttons are independant to branch state so they can be enabled at times of selection
			m_viewProperties.Enabled = isViewSelected;
			m_revProperties.Enabled = isRevSelected;
			
            //Set the text on the freeze check box depending on the if the label is currently locked or not
			com.tormelin.Label viewLabel = m_viewTable.getSelectedLabel();
            // The Freeze text is only updated while a label is selected; with no selection it
            // keeps whatever text it last had.
            if (viewLabel != null)
            {
                if (viewLabel.isLocked())
                    m_viewFreeze.Text = Res.getActionInfo(ResIDs.VIEW_LABELS_DIALOG_UNFREEZE_BUTTON_ACTION).getText();
                else
                    m_viewFreeze.Text = Res.getActionInfo(ResIDs.VIEW_LABELS_DIALOG_FREEZE_BUTTON_ACTION).getText();
            }

            com.tormelin.Label revLabel = m_revTable.getSelectedLabel();
            if (revLabel != null)
            {
                if (revLabel.isLocked())
                    m_revFreeze.Text = Res.getActionInfo(ResIDs.VIEW_LABELS_DIALOG_UNFREEZE_BUTTON_ACTION).getText();
                else
                    m_revFreeze.Text = Res.getActionInfo(ResIDs.VIEW_LABELS_DIALOG_FREEZE_BUTTON_ACTION).getText();
            }

                
		}

		//<summary>Event handler that searchs through the labels on our sheet</summary> =y=
		private void myKeyPressed(object sender, KeyPressEventArgs args)
		{
            bool viewActive = true;
			LabelTable t;
			// viewActive is always true, so this picks the view table whenever it is visible and
			// otherwise the revision table.
			if (m_viewTable.Visible == viewActive)
				t = m_viewTable;
			else
				t = m_revTable;

			switch (args.KeyChar)
			{
				// '$' jumps to the first row; the row-count check avoids reading row 0 of an empty
				// table.
				case ('$'):
				{
					//Home
					if (t.getRowCount() > 0)
						t.selectLabel(t.getLabelAt(0).getID());
				}
				break;
				case ('#'):
				{
					//End
					int last = t.getRowCount() - 1;
                    // For an empty table last is -1, so nothing is selected.
                    if (last >= 0)
						t.selectLabel(t.getLabelAt(last).getID());
				}
				break;
				default:
				{
					char searchChar = args.KeyChar;
					int row = t.getSelectedRow();
					// Searching needs a starting row; with nothing selected the key is ignored and
					// incrementalMatch is left as it was.
					if (row >= 0)
					{
						string nextMatch = t.findMatch(row, incrementalMatch, searchChar);
						// If extending the current match fails, the search restarts from the next
						// row using only the new character, so repeated presses of one letter step
						// through labels starting with it.
						if (nextMatch == null && incrementalMatch != null)
							nextMatch = t.findMatch(row + 1, null, searchChar);
						incrementalMatch = nextMatch;
					}//else ignore the key press; there's no selected row to search from
				}//end of default
				break;
			}
		} // end myKeyPressed

		//<summary>Tracks how far into a string we've matched based on key presses</summary> =y=
		string incrementalMatch = null;

		private void InitializeComponent()
		{			
			this.SuspendLayout();
			//Set up the tables and their data
			#region Set up tables
			m_viewTable = new AnonymousLabelTable(this);
            m_viewTable.Name = "m_viewTable";
			m_viewTable.setShowTypeColumn(false);
			m_viewTable.setShowViewLabels(true);
			m_viewTable.setShowRevisionLabels(false);
            m_viewTable.addGridViewKeyPressHandler(new KeyPressEventHandler(myKeyPressed));
				
			m_revTable = new AnonymousLabelTable1(this);
            m_revTable.Name = "m_revTable";
			m_revTable.setShowTypeColumn(false);
			m_revTable.setShowViewLabels(false);
			m_revTable.setShowRevisionLabels(true);
            m_revTable.addGridViewKeyPressHandler(new KeyPressEventHandler(myKeyPressed));
			#endregion

            m_tabs = new TabControl();
            m_tabs.Name = "m_tabs";
			#region Create Tabs
			m_viewTab = new TabPage();
			m_viewTab.Name = "m_vieTab";
			m_viewTab.Text = Res.getString(ResIDs.VIEW_TAB_NAME);
			m_revTab = new TabPage();
			m_revTab.Name = "m_revTab";
			m_revTab.Text = Res.getString(ResIDs.REVISION_TAB_NAME);
			#endregion

			#region Set Up Buttons
			//Create new View Labels Button
			m_viewNew = new Button();
			m_viewNew.Name = "m_viewNew";
			m_viewNew.Text = Res.getActionInfo(ResIDs.VIEW_LABELS_DIALOG_NEW_BUTTON_ACTION).getText();
			m_viewNew.Click += new System.EventHandler(newViewClick);
			//View Labels Delete Button
			m_viewDelete = new Button();
			m_viewDelete.Name = "m_viewDelete";
			m_viewDelete.Text = Res.getActionInfo(ResIDs.VIEW_LABELS_DIALOG_DELETE_BUTTON_ACTION).getText();
			m_viewDelete.Click += new System.EventHandler(deleteClick);
			//View Freeze Button
			m_viewFreeze = new Button();
			m_viewFreeze.Name = "m_viewFreeze";
			m_viewFreeze.Text = Res.getActionInfo(ResIDs.VIEW_LABELS_DIALOG_FREEZE_BUTTON_ACTION).getText();
			m_viewFreeze.Click += new System.EventHandler(freezeClick);
			//View Properties Button
			m_viewProperties = new Button();
			m_viewProperties.Name = "m_viewProperties";
			m_viewProperties.Text = Res.getActionInfo(ResIDs.VIEW_LABELS_DIALOG_PROPERTIES_BUTTON_ACTION).getText();
			m_viewProperties.Click += new System.EventHandler(propertiesClick);
			//Create new Revision Labels Button
			m_revNew = new Button();
			m_revNew.Name = "m_revNew";
			m_revNew.Text = Res.getActionInfo(ResIDs.VIEW_LABELS_DIALOG_NEW_BUTTON_ACTION).getText();
			m_revNew.Click += new System.EventHandler(newRevClick);
			//Revision Labels Delete Button
			m_revDelete = new Button();
			m_revDelete.Name = "m_revDelete";
			m_revDelete.Text = Res.getActionInfo(ResIDs.VIEW_LABELS_DIALOG_DELETE_BUTTON_ACTION).getText();
			m_revDelete.Click += new System.EventHandler(deleteClick);
			//Revision Freeze Button
			m_revFreeze = new Button();
			m_revFreeze.Name = "m_revFreeze";
			m_revFreeze.Text = Res.getActionInfo(ResIDs.VIEW_LABELS_DIALOG_FREEZE_BUTTON_ACTION).getText();
			m_revFreeze.Click += new System.EventHandler(freezeClick);
			//Revision Properties Button
			m_revProperties = new Button();
			m_revProperties.Name = "m_revProperties";
			m_revProperties.Text = Res.getActionInfo(ResIDs.VIEW_LABELS_DIALOG_PROPERTIES_BUTTON_ACTION).getText();
			m_revProperties.Click += new System.EventHandler(propertiesClick);
			#endregion

			#region Add child controls
			//Add controls to the tabs
			m_viewTab.Controls.Add(m_viewNew);
			m_viewTab.Controls.Add(m_viewDelete);
			m_viewTab.Controls.Add(m_viewFreeze);
			m_viewTab.Controls.Add(m_viewProperties);
			m_viewTab.Controls.Add(m_viewTable);
			m_revTab.Controls.Add(m_revNew);
			m_revTab.Controls.Add(m_revDelete);
			m_revTab.Controls.Add(m_revFreeze);
			m_revTab.Controls.Add(m_revProperties);
			m_revTab.Controls.Add(m_revTable);
			//Add tabs to tab control
			m_tabs.Controls.Add(m_viewTab);
			m_tabs.Controls.Add(m_revTab);
			//Add everything to this control
			this.Controls.Add(m_tabs);
			#endregion

			this.Name = "ViewLabelsComponent";
			this.Size = new System.Drawing.Size(750, 400);

            //We dont have an actual AfterColumnLayout event to watch for, so for now force
            //autowidth to be on during load().
            m_viewTable.setColumnAutoWidth(true);
			m_revTable.setColumnAutoWidth(true);
			this.ResumeLayout(false);
		} // end initializeComponent

        //<summary>when this is the input validator for an OKCancelDialog.      validate the name and save the label[0] is true if the        label was saved successfully.</summary>
        public partial class NewLabelValidator : com.elrevia.tormelin.gui.model.InputValidator
        {
            public NewLabelValidator(ViewLabelsComponent enclosing, LabelEditorComponent editor, bool[] saved)
            {
                InitBlock(enclosing, editor, saved);
            }

            void InitBlock(ViewLabelsComponent _enclosing, LabelEditorComponent fLec, bool[] saveOccurred)
            {
                this._Enclosing = _enclosing;
                this.fLec = fLec;
                this.saveOccurred = saveOccurred;
            }
            /// <summary>
            /// Shared with doNewLabel; element 0 is read after the dialog closes to decide whether
            /// to reload.
            /// </summary>
            public bool[] saveOccurred;
            public LabelEditorComponent fLec;
            private ViewLabelsComponent _Enclosing;

            public virtual bool isValidInput()
            {
                // The name need not differ from the other labels' names.
                if (!fLec.save())
                    return false;
                saveOccurred[0] = true;
                return true;
            }
        }
        //<summary>when this is the input validator for an OKCancelDialog.      validate the name and save the label</summary>
        public partial class EditLabelValidator : com.elrevia.tormelin.gui.model.InputValidator
        {
            public EditLabelValidator(ViewLabelsComponent enclosing, LabelEditorComponent editor)
            {
                InitBlock(enclosing, editor);
            }

            void InitBlock(ViewLabelsComponent _enclosing, LabelEditorComponent fLec)
            {
                this._Enclosing = _enclosing;
                this.fLec = fLec;
            }
            public LabelEditorComponent fLec;
            private ViewLabelsComponent _Enclosing;

            public virtual bool isValidInput()
            {
                if (!fLec.save())
                    return false;
                int[] labelIDs = _Enclosing.getSelectedIDs();
                _Enclosing.refreshLabels();
                _Enclosing.m_isLabelsChanged = true;
                _Enclosing.restoreSelection(labelIDs);
                return true;
            }
        }
        //<summary>Anonymous label table to handle selections.      Override <code>endSelection</code>      and disable/enable buttons</summary>
        public class AnonymousLabelTable : LabelTable
        {
            public AnonymousLabelTable(ViewLabelsComponent parent)
            {
                _Enclosing = parent;
            }
            /// <summary>
            /// Every selection change in the table re-runs button enablement on the enclosing
            /// sheet, so Delete, Freeze and Properties follow the current row.
            /// </summary>
            public override void endSelection()
            {
                _Enclosing.setButtonEnablement();
            }
            private ViewLabelsComponent _Enclosing;
        }

        //<summary>Anonymous label table to handle selections.      Override <code>endSelection</code>      and disable/enable buttons</summary>
        public class AnonymousLabelTable1 : LabelTable
        {
            public AnonymousLabelTable1(ViewLabelsComponent parent)
            {
                _Enclosing = parent;
            }
            public override void endSelection()
            {
                _Enclosing.setButtonEnablement();
            }
            private ViewLabelsComponent _Enclosing;
        }
    }
}
