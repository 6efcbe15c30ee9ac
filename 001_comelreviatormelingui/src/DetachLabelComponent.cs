namespace com.elrevia.tormelin.gui
{
	using System;
	using Resources = System.Resources.ResourceManager;
	
	/// <summary> This component is responsible for displaying the necessary user interactions to
	/// implement detaching a label from an item or folder. In addition it handles taking appropriate
	/// action based on the user input. True to the MVC paradigm it is the responsibilty of creator
	/// to display this component and handle calling the appropriate logic such as delete.
	/// </summary>
	public class DetachLabelComponent : FormLayoutPanel
	{
		private static string EMPTY_STRING = "";
		
		private System.Windows.Forms.Label m_msgLabel;
		
		private bool m_isFolder = false;
		private bool m_isRevision = false;
		
		private com.tormelin.Label m_label = null;
		private com.tormelin.ViewMember m_item = null;
		private com.tormelin.Folder m_folder = null;
		
		private FolderScopeComponent m_scope;
		
		/// <summary>
		/// Only setLabel and setIsFolder rebuild the message and layout; setItem and setFolder
		/// change no display.
		/// </summary>
		public DetachLabelComponent() : base()
		{
			InitializeComponent();
		}
		
		/// <summary> Set the label to operate on.
		/// 
		/// </summary>
		/// <param name="label">the label to work with
		/// </param>
		public virtual void setLabel(com.tormelin.Label label)
		{
			DetachLabelComponent enclosingInstance = this;
			m_label = label;
			// label must not be null. Its revision flag decides whether the folder scope is forced
			// below.
			m_isRevision = label.isRevisionLabel();
			enclosingInstance.redisplayContents();
		}
		public virtual com.tormelin.Label getLabel()
		{
			return m_label;
		}
		/// <summary> Set the item to operate on.
		/// 
		/// </summary>
		/// <returns>the item to work with
		/// </returns>
		/// <param name="item">the item to work with
		/// </param>
		public virtual void setItem(com.tormelin.ViewMember item)
		{
			m_item = item;
		}
		public virtual com.tormelin.ViewMember getItem()
		{
			return m_item;
		}
		/// <summary> Set the folder to operate on.
		/// 
		/// </summary>
		/// <returns>the folder to work with
		/// </returns>
		/// <param name="folder">the folder to work with
		/// </param>
		public virtual void setFolder(com.tormelin.Folder folder)
		{
			m_folder = folder;
		}
		public virtual com.tormelin.Folder getFolder()
		{
			return m_folder;
		}
		/// <summary> Set whether this is a folder operation
		/// 
		/// </summary>
		/// <returns>whether this is a folder operation
		/// </returns>
		/// <param name="isFolder">whether this is a folder operation
		/// </param>
		public virtual void setIsFolder(bool isFolder)
		{
			DetachLabelComponent enclosingInstance = this;
			m_isFolder = isFolder;
			enclosingInstance.redisplayContents();
		}
		public virtual bool getIsFolder()
		{
			return m_isFolder;
		}
		/// <summary> Get the scope of the operation - either item only or item and all subitems
		/// 
		/// </summary>
		/// <returns>the scope of the folder detach operation
		/// </returns>
		/// <seealso cref="com.elrevia.tormelin.gui.FolderScopeComponent.getScope">
		/// </seealso>
		public virtual int getScope()
		{
			return m_scope.getScope();
		}
		
		private void  redisplayContents()
		{
			// A folder with a non-revision label starts at scope 2 with the scope control
			// disabled, so the user cannot change it. Everything else starts at scope 0. Nothing
			// here enables the control again.
			int scope = 0;
			if (m_isFolder && !m_isRevision)
				scope = 2;
			m_scope.setInitialScope(scope);
			if (m_isFolder && !m_isRevision)
				m_scope.Enabled = false;
			// Before any label is set, the message shows an empty name.
			string lName = EMPTY_STRING;
			if (m_label != null)
				lName = m_label.getName();
			ButtonFactory.configureLabel(m_msgLabel, Res.getActionInfo(ResIDs.DETACH_LABEL_LABEL_ACTION), new System.Object[]{lName, ((m_isFolder != true)?Res.getString(ResIDs.DETACH_LABEL_ITEM_LOWER_CASE):Res.getString(ResIDs.DETACH_LABEL_FOLDER_LOWER_CASE))});
			// Only folder operations show the scope choice; an item detach lays out the message
			// alone.
			if (m_isFolder)
			{
				m_scope.Visible = true;
				setConstraints("m_msgLabel.left=form.left,m_msgLabel.top=form.top,m_scope.left=form.left,m_scope.top=m_msgLabel.bottom+18,m_scope.right=form.right");
				TabOrder.setTabOrder("m_msgLabel, m_scope", this);
			}
			else
			{
				m_scope.Visible = false;
				setConstraints("m_msgLabel.left=form.left,m_msgLabel.top=form.top");
			}
		}
		
		public virtual void  detachItem()
		{
			// Needs setLabel and setItem to have been called first.
			com.elrevia.tormelin.gui.model.ItemLabelModel.detachItem(m_label, m_item);
		}
		
		public virtual void  detachFolder()
		{
			// Needs setLabel and setFolder first. The scope is whatever the scope control holds
			// when this is called.
			com.elrevia.tormelin.gui.model.ItemLabelModel.detachFolder(m_label, m_folder, getScope());
		}
		
		private void  InitializeComponent()
		{
			DetachLabelComponent enclosingInstance = this;
			this.m_msgLabel = new System.Windows.Forms.Label();
			this.m_scope = new FolderScopeComponent();
			enclosingInstance.SuspendLayout();
			// 
			// m_msgLabel
			// 
			this.m_msgLabel.Location = new System.Drawing.Point(8, 8);
			this.m_msgLabel.Name = "m_msgLabel";
			this.m_msgLabel.Size = new System.Drawing.Size(160, 16);
			this.m_msgLabel.TabIndex = 0;
			// 
			// m_scope
			// 
			this.m_scope.Name = "m_scope";
			// 
			// DetachLabelComponent
			// 
			enclosingInstance.Controls.Add(this.m_msgLabel);
			enclosingInstance.Controls.Add(this.m_scope);
			enclosingInstance.Name = "DetachLabelComponent";
			enclosingInstance.Size = new System.Drawing.Size(184, 72);
			enclosingInstance.ResumeLayout(false);
		}
	}
}
