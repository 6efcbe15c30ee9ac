
using System;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
	
	/// <summary>
    /// Contains components for selecting Labels.  Contains checkboxes for showing
    /// various types of labels, and a table of labels.
	/// </summary>
	public class SelectByLabelComponent:System.Windows.Forms.UserControl, OkEnabler, InputValidator
	{
		
		private const string EMPTY = "";
		private com.tormelin.View m_view = null;
		private com.tormelin.Label m_label = null;
		private LabelTable m_table = null;
		private System.Windows.Forms.CheckBox m_showRevisionLabels = null;
		private System.Windows.Forms.CheckBox m_showViewLabels = null;
		private java.util.Vector m_listeners = null;
		private ErrorHandlerImpl m_handler = null;
		
		public SelectByLabelComponent():base()
		{
			// Create the handler and listener vector before InitializeComponent, so every event
			// handler wired there finds them non-null.
			m_handler = new ErrorHandlerImpl(this);
			m_listeners = new java.util.Vector();
			InitializeComponent();
			FormLayoutEngine engine = new FormLayoutEngine();
			engine.setConstraints("m_showRevisionLabels.left=form.left,m_showRevisionLabels.bottom=form.bottom," + "m_showViewLabels.left=m_showRevisionLabels.right,m_showViewLabels.bottom=form.bottom," + "m_table.left=form.left,m_table.right=form.right,m_table.top=form.top,m_table.bottom=m_showRevisionLabels.top-6");
			engine.SetEnabled(this, true);
			TabOrder.setTabOrder("m_showRevisionLabels, m_showViewLabels, m_table", this);
		}
		
		public virtual void  addOkEnablerListener(OkEnablerListener l)
		{
			m_listeners.addElement(l);
            // Tell a new listener the current state at once, so OK reflects the table's selection
            // without waiting for a click.
            l.setOKEnabled(m_table.getSelectedLabel() != null);
		}
		
		public virtual void  removeOkEnablerListener(OkEnablerListener l)
		{
			m_listeners.removeElement(l);
		}
		
		/// <summary>
        /// Sets the View whose labels are sorted and displayed.
		/// </summary>
		/// <param name="view">the view to set
		/// </param>
		public virtual void  setView(com.tormelin.View view)
		{
			m_view = view;
			// The table is rebuilt from this view's labels. m_label keeps whatever the last
			// isValidInput call stored.
			m_table.setLabels(com.elrevia.tormelin.gui.model.SDKDisplayNames.getSortedViewLabels(m_view, 2));
		}
		
		/// <summary>
        /// Returns the view currently displayed.
		/// </summary>
		/// <returns> the view
		/// </returns>
		public virtual com.tormelin.View getView()
		{
			return m_view;
		}
		
		/// <summary>
        /// Fires the OkEnabler changed event.
		/// </summary>
		private void  setEnablement()
		{
			// Every listener gets the same value: true only while the table has a selected label.
			for (int i = 0; i < m_listeners.size(); i++)
			{
				OkEnablerListener current = (OkEnablerListener) m_listeners.elementAt(i);
                current.setOKEnabled(m_table.getSelectedLabel() != null);
			}
		}
		
		/// <summary>
        /// Returns true if the selected label in the table is not null; if it returns
        /// false, it displays an error to the user.
		/// </summary>
		/// <returns> true if a label is selected; false if not.
		/// </returns>
		/// <seealso cref="ErrorHandlerImpl">
		/// </seealso>
		public virtual bool isValidInput()
		{
			// m_label is only updated here. getLabel therefore reports the selection at the last
			// validation, not the live one, and a failed validation leaves it null.
			m_label = m_table.getSelectedLabel();
			if (m_label == null)
			{
				m_handler.handleMessage(null, Res.getString(ResIDs.NO_LABEL_SELECTION_ERROR_MSG), null, 0, 0, 1);
				return false;
			}
			return true;
		}
		
		/// <summary>
        /// Returns the label selected when the input was last validated, or null if none.
		/// </summary>
		/// <returns> the selected label.
		/// </returns>
		public virtual com.tormelin.Label getLabel()
		{
			return m_label;
		}
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.MaintainabilityRules", "CA1502:AvoidExcessiveComplexity")]
		private void  InitializeComponent()
		{
			this.m_table = new LabelTable();
			this.m_showRevisionLabels = new System.Windows.Forms.CheckBox();
			this.m_showViewLabels = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			//
			// m_table
			//
			this.m_table.Name = "m_table";
			m_table.setShowTypeColumn(true);
			m_table.setShowViewLabels(true);
			m_table.setShowRevisionLabels(true);
			m_table.Click += new System.EventHandler(this.tableClicked);
			//
			// m_showRevisionLabels
			//
			this.m_showRevisionLabels.Name = "m_showRevisionLabels";
			this.m_showRevisionLabels.Text = Res.getActionInfo(ResIDs.SELECT_BY_LABEL_DIALOG_REVISION_LABELS_CHECKBOX_ACTION).getText();
			this.m_showRevisionLabels.Checked = true;
			this.m_showRevisionLabels.CheckedChanged += new System.EventHandler(this.revChanged);
			//
			// m_showViewLabels
			//
			this.m_showViewLabels.Name = "m_showViewLabels";
			this.m_showViewLabels.Text = Res.getActionInfo(ResIDs.SELECT_BY_LABEL_DIALOG_VIEW_LABELS_CHECKBOX_ACTION).getText();
			this.m_showViewLabels.Checked = true;
			this.m_showViewLabels.CheckedChanged += new System.EventHandler(this.viewChanged);
			//
			// SelectByLabelComponent
			//
			this.Controls.Add(this.m_table);
			this.Controls.Add(this.m_showRevisionLabels);
			this.Controls.Add(this.m_showViewLabels);
			this.Name = "SelectByLabelComponent";
			this.Size = new System.Drawing.Size(400, 180);
			this.ResumeLayout(false);
		}
		
		private void  tableClicked(System.Object sender, System.EventArgs e)
		{
			setEnablement();
		}
		
		private void  revChanged(System.Object sender, System.EventArgs e)
		{
			// Showing or hiding a label type can change what the table holds, so the OK state is
			// recomputed afterwards.
			m_table.setShowRevisionLabels(m_showRevisionLabels.Checked);
			setEnablement();
		}
		
		private void  viewChanged(System.Object sender, System.EventArgs e)
		{
			m_table.setShowViewLabels(m_showViewLabels.Checked);
			setEnablement();
		}

        public virtual string getDialogTitle()
        {
            return Res.getString(ResIDs.SELECT_LABEL_DIALOG_TITLE);
        }
	}
}
