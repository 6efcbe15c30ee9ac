
/*
 * Lets the user pick a view from the whole tree that contains the current view. It does this
 * through an embedded ViewSelectionControl, which may also show an open-in-new-window checkbox.
 * setSelectedView climbs to the root view, reloads the tree from it, and then selects the given
 * view. Tree selections go to viewSelected, which enables OK only for a non-null, accessible view
 * and then resets the control's fields.
 */
using System;
using com.elrevia.tormelin.gui.model;


namespace com.elrevia.tormelin.gui
{
	using View = com.tormelin.View;
	
	/// <summary>
    /// Contains components for selecting a View from the view tree of the
    /// current view's root view.
	/// </summary>
	public class SelectViewComponent:System.Windows.Forms.UserControl, OkEnabler
	{
        
		private ViewSelectionControl m_viewControl = null;
		private java.util.Vector m_listeners = null;
		private bool m_addOpenInNewWindowCheckBox = false;
		
		/// <summary>
		/// By default, no open-in-new-window checkbox is shown.
		/// </summary>
		public SelectViewComponent():this(false)
		{
		}
		
		/// <summary>
		/// The flag must be stored before InitializeComponent, because that method passes it to the
		/// ViewSelectionControl it creates.
		/// </summary>
		public SelectViewComponent(bool addOpenInNewWindowCheckBox):base()
		{
			m_addOpenInNewWindowCheckBox = addOpenInNewWindowCheckBox;
            InitializeComponent();
			m_listeners = new java.util.Vector();
			FormLayoutEngine engine = new FormLayoutEngine();
			engine.setConstraints("m_viewControl.left=form.left,m_viewControl.top=form.top," + "m_viewControl.right=form.right,m_viewControl.bottom=form.bottom");
			engine.SetEnabled(this, true);
		}
		
		/// <summary>
		/// Follows getParentView up to the root. For example, if view C has parent B and B has
		/// parent A, the list is built from A and then C is selected. A null view is ignored.
		/// </summary>
		public virtual void  setSelectedView(com.tormelin.View view)
		{
			if (view != null)
			{
				com.tormelin.View parent = view;
				while (parent.getParentView() != null)
				{
					parent = parent.getParentView();
				}
				m_viewControl.updateViewList(parent);
                m_viewControl.selectView(view);
			}
		}
		
        public virtual com.tormelin.View getSelectedView()
        {
            return m_viewControl.getSelectedView();
        }

        /// <summary>
        /// Passes through whatever the view control reports, including the state of the optional
        /// checkbox.
        /// </summary>
        public virtual bool openNewWindow()
        {
            return m_viewControl.openNewWindow();
        }

        /// <summary>
        /// Adding a listener does not report the current state. Listeners hear only about later
        /// tree selections.
        /// </summary>
        public virtual void addOkEnablerListener(OkEnablerListener l)
        {
            m_listeners.addElement(l);
        }

        public virtual void removeOkEnablerListener(OkEnablerListener l)
		{
			m_listeners.removeElement(l);
		}
		
		private void  fireOkChanged(bool enable)
		{
			for (int i = 0; i < m_listeners.size(); i++)
			{
				OkEnablerListener current = (OkEnablerListener) m_listeners.elementAt(i);
                current.setOKEnabled(enable);
			}
		}
		/// <summary>
		/// Builds the instruction panel, where details sits 6 pixels below select. The panel is
		/// handed to the view control together with the checkbox flag.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.MaintainabilityRules", "CA1502:AvoidExcessiveComplexity")]
		private void  InitializeComponent()
		{
			//
			// select
			//
			System.Windows.Forms.TextBox select = ButtonFactory.createTextBoxNote(this);
			select.Name = "select";
			select.Size = new System.Drawing.Size(150, 30);
			select.Text = Res.getString(ResIDs.SWITCH_VIEWS_INSTRUCTIONS);
			//
			// details
			//
			System.Windows.Forms.TextBox details = ButtonFactory.createTextBoxNote(this);
			details.Name = "details";
            details.Size = new System.Drawing.Size(150, 30);
			details.Text = Res.getString(ResIDs.VIEW_DETAIL_INSTRUCTIONS);
			//
			// control
			//
			System.Windows.Forms.UserControl control = new System.Windows.Forms.UserControl();
			control.Controls.Add(select);
			control.Controls.Add(details);
			control.Name = "control";
			control.Size = new System.Drawing.Size(150, 66);
			//
			// formatter
			//
			FormLayoutEngine engine = new FormLayoutEngine();
			engine.setConstraints("select.left=form.left,select.top=form.top,select.right=form.right," + "details.left=form.left,details.top=select.bottom+6,details.right=form.right");
			engine.SetEnabled(control, true);
			//
			// m_viewControl
			//
			m_viewControl = new ViewSelectionControl(control, m_addOpenInNewWindowCheckBox);
			m_viewControl.addTreeSelectionListener(new System.Windows.Forms.TreeViewEventHandler(this.viewSelected));
			m_viewControl.Name = "m_viewControl";
            m_viewControl.matchLabelBackground(this);
			//
			// SelectViewComponent
			//
			this.Controls.Add(m_viewControl);
			this.Name = "SelectViewComponent";
			this.Size = new System.Drawing.Size(400, 250);
		}

        /// <summary>
        /// A null or inaccessible view disables OK, and an accessible one enables it. The control's
        /// fields are reset afterwards in each case.
        /// </summary>
        private void  viewSelected(System.Object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            if (getSelectedView() == null)
                fireOkChanged(false);
            else
            {
                com.tormelin.View view = (com.tormelin.View)getSelectedView();
                if (view.isAccessible())
                    fireOkChanged(true);
                else
                    fireOkChanged(false);
            }
            m_viewControl.resetFields();
        }
	}
}
