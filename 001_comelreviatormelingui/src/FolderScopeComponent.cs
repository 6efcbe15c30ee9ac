/*
 * Offers three radio buttons that map to integer scopes: 0 for the folder only, 1 for the folder
 * and its items, and 2 for everything in the subtree. The constructor builds the buttons, checks
 * scope 0, stacks the buttons with layout constraints, and sets their tab order. getScope converts
 * the checked button back into its number. The view and the enabled flag are simply stored for
 * callers.
 */
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// A group of three radio buttons that is used to select
	/// a scope.
	/// </summary>
	public class FolderScopeComponent : FormLayoutGroup
	{
        public FolderScopeComponent()
        {
            InitializeComponent();

            // Scope 0 checks the folder-only button.
            setInitialScope(0);

            setConstraints(
                "m_folderOnly.left=form.left+6," +
                "m_folderOnly.top=form.top+12," +
                "m_folderAndItems.left=m_folderOnly.left," +
                "m_folderAndItems.top=m_folderOnly.bottom," +
                "m_folderTree.left=m_folderOnly.left," +
                "m_folderTree.top=m_folderAndItems.bottom," +
                "m_folderTree.right=form.right-6," +
                "m_folderAndItems.right=form.right-6," +
                "m_folderOnly.right=form.right-6");

            TabOrder.setTabOrder(
                "m_folderOnly, m_folderAndItems, m_folderTree",
                this);
        }

        /// <summary>
        /// The value is stored exactly as given. A value outside 0 to 2 leaves all three buttons
        /// unchecked, and getScope then falls back to 0.
        /// </summary>
        public virtual void setInitialScope(int scope)
        {
            m_initialScope = scope;

            m_folderOnly.Checked = (m_initialScope == 0) ? true : false;
            m_folderAndItems.Checked = (m_initialScope == 1) ? true : false;
            m_folderTree.Checked = (m_initialScope == 2) ? true : false;
        }

        public virtual int getInitialScope()
        {
            return m_initialScope;
        }

        public virtual void setView(com.tormelin.View view)
        {
            m_view = view;
        }

        public virtual com.tormelin.View getView()
        {
            return m_view;
        }

        /// <summary>
        /// For example, if m_folderAndItems is checked this returns 1. If none is checked, the
        /// final line returns 0.
        /// </summary>
        public virtual int getScope()
        {
            if (m_folderOnly.Checked)
                return 0;
            else if (m_folderAndItems.Checked)
                return 1;
            else if (m_folderTree.Checked)
                return 2;

            return 0;
        }

        /// <summary>
        /// getEnabled reports this stored flag, not the radio buttons' own Enabled state.
        /// </summary>
        public virtual void setEnabled(bool value)
        {
            m_enabled = value;
            m_folderOnly.Enabled = value;
            m_folderAndItems.Enabled = value;
            m_folderTree.Enabled = value;
        }

        public virtual bool getEnabled()
        {
            return m_enabled;
        }
	
		/// <summary>
		/// This method is called from within the constructor to 
		/// initialize the UI.
		/// </summary>
		private void  InitializeComponent()
		{
            m_folderOnly = new System.Windows.Forms.RadioButton();
			m_folderAndItems = new System.Windows.Forms.RadioButton();
			m_folderTree = new System.Windows.Forms.RadioButton();

			this.SuspendLayout();

			//
			// m_folderOnly
			//
			m_folderOnly.Location = new System.Drawing.Point(16, 16);
			m_folderOnly.Name = "m_folderOnly";
			m_folderOnly.Size = new System.Drawing.Size(104, 16);
			m_folderOnly.TabIndex = 0;
			m_folderOnly.Text = Res.getActionInfo(ResIDs.FOLDER_SCOPE_FOLDER_ONLY_RADIO_ACTION).getText();

			//
			// m_folderAndItems
			//
			m_folderAndItems.Location = new System.Drawing.Point(16, 40);
			m_folderAndItems.Name = "m_folderAndItems";
			m_folderAndItems.Size = new System.Drawing.Size(130, 16);
			m_folderAndItems.TabIndex = 1;
			m_folderAndItems.Text = Res.getActionInfo(ResIDs.FOLDER_SCOPE_FOLDER_AND_ITEMS_RADIO_ACTION).getText();

			//
			// m_folderTree
			//
			m_folderTree.Location = new System.Drawing.Point(16, 64);
			m_folderTree.Name = "m_folderTree";
			m_folderTree.Size = new System.Drawing.Size(130, 16);
			m_folderTree.TabIndex = 2;
			m_folderTree.Text = Res.getActionInfo(ResIDs.FOLDER_SCOPE_EVERYTHING_IN_SUBTREE_RADIO_ACTION).getText();

			//
			// FolderScopeComponent
			//
			this.Controls.Add(m_folderTree);
			this.Controls.Add(m_folderAndItems);
			this.Controls.Add(m_folderOnly);

			this.Name = "FolderScopeComponent";
			this.Size = new System.Drawing.Size(240, 88);
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.RadioButton m_folderOnly;
		private System.Windows.Forms.RadioButton m_folderAndItems;
		private System.Windows.Forms.RadioButton m_folderTree;
        private int m_initialScope;
        /// <summary>
        /// In this class the view is only stored and returned.
        /// </summary>
        private com.tormelin.View m_view = null;
        private bool m_enabled = true;
    }
}
