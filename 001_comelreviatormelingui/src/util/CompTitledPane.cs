using System;


namespace com.elrevia.tormelin.gui.util
{
	
	/// <summary>An instance of <code>CompTitledPane</code> is a 'black box' like 
	/// component used to set up a 'titled pane behind another component'.  For example, to create a component with the title
	/// 'Optional check box' enclosing the 'three accompaning components (label, text box, and button'
	/// use two instances of CompTitledPane and one label.  The first pane will contains the
	/// title (Optional check box label) and the second component will contain the component
	/// to display and their layout constraints.  The third component, in this example a label, when
	/// be used to provide a common anchor to position the components.
	/// <br/>
	/// The preceeding example will usually be used during the 'layout' of the GUI.  Once the
	/// layout is finished, there is no further need to interact with the title component.  
	/// It will then be up to the application to set hide, show it as it see fit
	/// based on the current state of the rest of the GUI. 
	/// </summary>
	public class CompTitledPane:System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Control m_control;
		private StateTransmitter m_transmitter;
		private bool m_transmittingAllowed;
		private System.Windows.Forms.Control m_centerControl;
		private System.Windows.Forms.GroupBox m_group;
		
		/// <summary>Default contructor for CompTitledPane.</summary>
		public CompTitledPane()
		{
			InitializeComponent();
			redisplay();
		}
		
		/// <summary>The standard contructor.</summary>
		/// <param name="">Control The control displayed above the titled frame.
		/// </param>
		public CompTitledPane(System.Windows.Forms.Control control)
		{
			InitializeComponent();
			m_control = control;
			if (m_control != null)
				this.Controls.Add(m_control);
			redisplay();
		}
		
		/// <summary>Set the component that is doubly inset by the title enclosure.</summary>
		/// <param name="">control the title control.
		/// </param>
		public virtual void  setTitleControl(System.Windows.Forms.Control control)
		{
			if (m_control != null)
				this.Controls.Remove(m_control);
			m_control = control;
			if (m_control != null)
				this.Controls.Add(m_control);
			redisplay();
		}
		
		/// <summary>Add a singular component to the interior of the titled enclosure.</summary>
		/// <param name="">control a Component (or component collection) to
		/// be enclosed in the titled region of the component.
		/// </param>
		public virtual void  addCenterControl(System.Windows.Forms.Control control)
		{
			if (m_centerControl != null)
				m_group.Controls.Remove(m_centerControl);
			m_centerControl = control;
			if (m_centerControl != null)
				m_group.Controls.Add(m_centerControl);
			redisplay();
		}
		
		/// <summary>set whether children of the center component should be enabled based 
		/// on whether the center component is enable        </summary>
		public virtual void  setTransmittingAllowed(bool enable)
		{
			m_transmittingAllowed = enable;
		}
		
		/// <summary>Query whether to propagate the state of the client component to its children 
		/// components.
		/// </summary>
		public virtual bool getTransmittingAllowed()
		{
			return m_transmittingAllowed;
		}
		
		/// <summary>Specify the current transmitter to use when transmitting state changes.</summary>
		/// <param name="">transmitter The currently active StateTransmitter
		/// </param>
		public virtual void  setTransmitter(StateTransmitter transmitter)
		{
			m_transmitter = transmitter;
		}
		
		
		/// <summary>Gets the current state transmitter to  use when transmitting state changes.</summary>
		/// <returns>StateTransmitter
		/// The currently active StateTransmitter
		/// </returns>
		public virtual StateTransmitter getTransmitter()
		{
			return m_transmitter;
		}
		
		
		
		/// <summary>Sets the enabled state of the container, title and client components.</summary>
		public virtual void  setEnabled(bool enable)
		{
			m_group.Enabled = enable;
			if (m_transmittingAllowed && m_transmitter != null)
				m_transmitter.setChildrenEnabled(enable);
		}
		
		private void  redisplay()
		{
			if (m_centerControl != null) {
				System.String centerName = m_centerControl.Name;
				// The center control is inset 9 pixels on each side and 18 at the top and bottom
				// of the group box.
				layoutControl(m_group, centerName + ".right=form.right-9," + centerName + ".top=form.top+18," + centerName + ".left=form.left+9," + centerName + ".bottom=form.bottom-18");
			}
			
			if (m_control != null)
			{
				System.String titleName = m_control.Name;
                // Moving the group box down by a quarter of the title height makes the box's top
                // edge run through the title instead of above it.
                int adjustY = m_control.Size.Height / 4;
				layoutControl(this, "m_group.left=form.left,m_group.right=form.right,m_group.top=form.top+" + adjustY + ",m_group.bottom=form.bottom," + "m_group.right=form.right," + titleName + ".top=form.top," + titleName + ".left=m_group.left+6");
                // The title overlaps the group box, so it has to be brought to the front or the
                // box would paint over it.
                m_control.BringToFront();
			}
			else
				layoutControl(this, "m_group.left=form.left,m_group.right=form.right,m_group.top=form.top,m_group.bottom=form.bottom");
			
			// set size explicitly from the margins and the contained controls.
			
			// initial margins
			int y = 41;
			int x = 18;
			
			// add size of center component
			if (m_centerControl != null)
			{
                y += m_centerControl.Size.Height;
                x += m_centerControl.Size.Width;
			}
			// if title component, allow enough width to accomadate.
			if (m_control != null)
			{
                y += m_control.Size.Height;
                int wt = m_control.Size.Width;
				
				// The width is the larger of the title width and the center width plus margin; the
				// heights are added. For example, a center control of 200x100 with a 60x20 title
				// gives 218x161.
				if (wt > x)
					x = wt;
			}
            this.Size = new System.Drawing.Size(x, y);
		}
		
		private void  layoutControl(System.Windows.Forms.Control control, System.String constraints)
		{
			// A new engine is built on each layout, so constraints from earlier calls are not
			// carried over.
			FormLayoutEngine engine = new FormLayoutEngine();
			engine.setConstraints(constraints);
            engine.SetEnabled(control, true);
		}
		private void  InitializeComponent()
		{
            this.m_group = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // m_group
            // 
            this.m_group.Name = "m_group";
            this.Controls.Add(this.m_group);
            this.Name = "CompTitlePane";
            this.ResumeLayout(false);
		}
	}
}
