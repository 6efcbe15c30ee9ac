/*
 * Builds a user control with a project combo box, a view tree and a table of revision labels,
 * placed by a FormLayoutEngine using name-based constraints. setView records the starting view and
 * project, then updateComponents fills the tree, the project list and the label table. Registered
 * OkEnablerListeners are told to enable OK whenever a label is selected and to disable it when
 * none is. The nested SelectionLabelTable reports each finished selection back to its owner.
 * getLabelPath turns the chosen label into text, adding the project and view path when the current
 * view differs from the starting one.
 */
using System;
using com.tormelin;
using com.elrevia.tormelin.gui.model;
using com.ms.vjsharp.lang;

namespace com.elrevia.tormelin.gui
{
    /// <summary> This component is part of the Copy Revision Label dialog.  It lets you
    /// select a view and lable, and reports the selected label out to the rest of
    /// the dialog, which decides how to enable or disable its OK button.
    /// </summary>
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/OkEnabler;")]
    public partial class CopyRevisionLabelComponent : System.Windows.Forms.UserControl, OkEnabler
	{
		private System.Windows.Forms.Label m_projLabel;
		private System.Windows.Forms.ComboBox m_projectBox;
		private System.Windows.Forms.Label m_viewLabel;
		private ViewTree m_viewTree;
		private System.Windows.Forms.Label m_labelsLabel;
		private LabelTable m_labelTable;

        public CopyRevisionLabelComponent()
        {
            // This must run before the layout code below, because the width comparison reads the
            // label texts set here.
            InitializeComponent();
            
            m_handler = new ErrorHandlerImpl(this);
            m_listeners = new java.util.Vector();

		System.Windows.Forms.Control[] largestLabelComponents = new System.Windows.Forms.Control[2];
		largestLabelComponents[0] = m_projLabel;
		largestLabelComponents[1] = m_viewLabel;
            // Takes the wider of the project and view captions, so the combo box and tree start 6
            // pixels to the right of the longer one.
            String largestLabel = UIUtils.largestLength(largestLabelComponents);
			FormLayoutEngine engine = new FormLayoutEngine();
			// projectbox anchors to the right
			engine.setConstraints(
            "m_projLabel.left=form.left,"
            + "m_projLabel.top=form.top,"
            + "m_projectBox.left=" + largestLabel + ".right+6,"
            + "m_projectBox.top=form.top,"
            + "m_projectBox.right=form.right,"
            + "m_viewTree.left=m_projectBox.left,"
            + "m_viewTree.right=m_projectBox.right,"
            + "m_viewTree.top=m_projectBox.bottom+6,"
            + "m_viewTree.bottom=form.40%,"
            + "m_viewLabel.left=form.left,"
            + "m_viewLabel.top=m_viewTree.top,"
            + "m_labelsLabel.left=form.left,"
            + "m_labelsLabel.top=m_viewTree.bottom+3,"
            + "m_labelTable.left=form.left,"
            + "m_labelTable.right=form.right,"
            + "m_labelTable.top=m_labelsLabel.bottom,"
            + "m_labelTable.bottom=form.bottom"
			);
			// Tab order is given by control names, so it must match the Name values set in
			// InitializeComponent.
			TabOrder.setTabOrder("m_projLabel, m_projectBox, m_viewLabel, m_viewTree, m_labelsLabel, m_labelTable", this);
			engine.SetEnabled(this,true);
            
        }

		/// <summary>
		/// Both m_view and m_currentView start as the same view, so getLabelPath returns the bare
		/// label name until the view selection changes.
		/// </summary>
		public virtual void setView(View view) 
        {
			m_view = view; 
			m_currentView = view; 
            m_currentProject = view.getProject();
			updateComponents();
		}
		
		public virtual View getView()
        {
			return m_view;
		}

		public virtual void addOkEnablerListener(OkEnablerListener l)
        {
			// The listeners are kept in a java.util.Vector, so adding the same listener twice
			// stores it twice, and removeElement drops only the first occurrence.
			m_listeners.addElement(l);
		}
		
		public virtual void removeOkEnablerListener(OkEnablerListener l)
        {
			m_listeners.removeElement(l);
		}

        /// <summary>
        /// Searches the views depth-first, descending through derived views, and returns the first
        /// one that isEqualTo v, or null.
        /// </summary>
        private View findView(View v,View[] views) 
        {
			if (views!=null) 
            {
				for (int i=0;i<views.Length;i++) 
                {
					if (views[i].isEqualTo(v)) return views[i];
                    View answer = findView(v,views[i].getDerivedViews()); if (answer!=null) return answer;
				}
			}
			return null;
		}
		
		private void updateComponents()
        {
			if (m_view!=null)
            {
				// The tree is rebuilt from the refreshed default view of the current project,
				// which serves as the root passed to findView.
				View view = (View) SDKTypedResourceUtils.getRefreshedDefaultView(m_currentProject);
                View matchingView = findView(m_view,new View[] { view });
                m_viewTree.updateViewList(view);
                m_viewTree.expandAll();
                // Reselects the starting view if it is found under that root, otherwise selects
                // the root itself.
                if (matchingView!=null) m_viewTree.selectView(matchingView); else m_viewTree.selectView(view);
                Server server = m_view.getServer();
				com.tormelin.Project[] projects = SDKTypedResourceUtils.getRefreshedProjects(server);
                for (int i=0;i<projects.Length;i++) m_projectBox.Items.Add(projects[i].getName());
				m_projectBox.SelectedItem = m_currentProject.getName();
				m_labelTable.setLabels(
                    SDKDisplayNames.getSortedViewLabels(m_view,2));
				// Reports the table's current selection right away so the OK state matches what is
				// shown.
				fireLabelChanged(getSelectedLabel());
			}
            else
            {
				fireLabelChanged(null);
			}
		}

		public virtual Label getSelectedLabel()
        {
			return m_labelTable.getSelectedLabel();
		}

		/// <summary>Return the path to the label, or an empty string if no label is selected.</summary>
		public virtual String getLabelPath()
        {
			// getSelectedLabel is read again below rather than stored, so each call asks the
			// table.
			if (getSelectedLabel()==null) return "";
			String result = getSelectedLabel().getName();
			// Views are compared with Equals here, not isEqualTo as findView uses.
			if (m_currentView.Equals(m_view)) return result;
			// else add view qualifications
            result = result + " (";
			if (!m_view.getProject().Equals(m_currentProject)) result = result + m_currentProject.getName()+"::";
            View v = (View) m_currentView.getParentView();
			String s = m_currentView.getName();
			// Walks up the parents and prefixes each name. For label L, current project P2 and
			// view Child under Root, the result is "L (P2::Root\Child)".
			for (;v!=null;v=(View) v.getParentView()) s = v.getName()+"\\"+s;
			result = result + s + ")";
			return result;
		}

		private Project getSelectedProject()
        {
			Object selected = m_projectBox.SelectedItem;
			if (selected!=null)
            {
				Project[] projects = SDKTypedResourceUtils.getRefreshedProjects(m_view.getServer());
				// Matches by name against a freshly fetched project list and returns the first
				// project with that name. Returns null if nothing is selected or no name matches.
				for (int i=0;i<projects.Length;i++) if (StringImpl.equals(projects[i].getName(), selected.ToString())) return projects[i];
			}
			return null;
		}

        private void InitializeComponent()
        {
            m_projLabel=new System.Windows.Forms.Label();
            m_viewLabel=new System.Windows.Forms.Label();
            m_labelsLabel=new System.Windows.Forms.Label();
            m_projectBox=new System.Windows.Forms.ComboBox();
            m_viewTree=new ViewTree();
            m_labelTable=new SelectionLabelTable(this);
            base.SuspendLayout();
            m_projLabel.Name = "m_projLabel";
            m_projLabel.Text = Res.getActionInfo(ResIDs.COPY_REVISION_PROJECT_LABEL_ACTION).getText();
            m_viewLabel.Name = "m_viewLabel";
            m_viewLabel.Text = Res.getActionInfo(ResIDs.COPY_REVISION_VIEW_LABEL_ACTION).getText();
            m_labelsLabel.Name = "m_labelsLabel";
            m_labelsLabel.Text = Res.getActionInfo(ResIDs.COPY_REVISION_LABELS_LABEL_ACTION).getText();
            m_projectBox.Name = "m_projectBox";
            m_projectBox.SelectionChangeCommitted += new EventHandler(projectChanged);
            m_viewTree.Name = "m_viewTree";
            m_viewTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(viewChanged);
            m_labelTable.Name = "m_labelTable";
        
            m_labelTable.setShowTypeColumn(true);
            m_labelTable.setShowViewLabels(false);
            m_labelTable.setShowRevisionLabels(true);
            base.Controls.Add(m_projLabel);
            base.Controls.Add(m_viewLabel);
            base.Controls.Add(m_labelsLabel);
            base.Controls.Add(m_projectBox);
            base.Controls.Add(m_viewTree);
            base.Controls.Add(m_labelTable);
            base.Size = new System.Drawing.Size(450, 300);
            base.Name = "CopyRevisionLabelComponent";
            base.ResumeLayout(false);
        }

        //-----------------------------------------------------------------------
        // Private methods.
        //-----------------------------------------------------------------------

        private void fireLabelChanged(Label sel)
        {
            for (int i = 0; i < m_listeners.size(); i++)
            {
                OkEnablerListener listener = (OkEnablerListener)m_listeners.elementAt(i);
                // Each listener gets true only when a label is selected, and false for null.
                listener.setOKEnabled((sel != null) ? true : false);
            }
        }

        //-----------------------------------------------------------------------
        // Private data members.
        //-----------------------------------------------------------------------

        private const String EMPTY = "";

        private View m_view         = null;    // The view to initialize this component with.
        private View m_currentView  = null;    // What the user selected in the view tree.
        private Project m_currentProject = null;    // What the user selected in the project box.
        private Label[] m_cachedLabels = null; // Unused
        private java.util.Vector m_listeners;
        private ErrorHandlerImpl m_handler;


        #region operator overrides

        /// <exception cref="java.lang.CloneNotSupportedException">
        /// 
        /// </exception>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(0X408005)]
        public virtual System.Object MemberwiseClone()
        {
            {
                // ObjectImpl.clone runs first, so any exception it throws stops the copy before
                // base.MemberwiseClone.
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }
        }
        #endregion operator overrides

        [com.ms.vjsharp.cor.JavaFlags(0X20), com.ms.vjsharp.cor.InnerAttribute()]
        public class SelectionLabelTable : LabelTable
        {
            [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never), com.ms.vjsharp.cor.JavaFlags(0X8002)]
            private CopyRevisionLabelComponent m_owner;
			/// <summary>
			/// Called when the table finishes a selection. It forwards the new selection, or null,
			/// to the owner so the OK button follows it.
			/// </summary>
			public override void  endSelection()
            {
				{
					m_owner.fireLabelChanged(getSelectedLabel());
				}
			}
			public SelectionLabelTable(CopyRevisionLabelComponent owner)
            {
				// The owner is stored before the null check, so the back-reference is assigned
				// first.
				m_owner = owner;
				if (owner == null)
				{
                    com.ms.vjsharp.lang.ObjectImpl.getClass((System.Object) owner);
				}
		    }
        } //SelectionLabelTable
    } //CopyRevisionLabelComponent
}
