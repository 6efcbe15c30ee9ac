using System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// The default item types tab of the project properties: every type the server supports, with
	/// the project's default types checked.
	/// </summary>
	public class ProjectDefaultTypesControl : FormLayoutPanel
	{
		private System.Windows.Forms.Label m_noteLabel;
		private System.Windows.Forms.CheckedListBox m_typesList;

		public ProjectDefaultTypesControl()
		{
			InitializeComponent();
			setConstraints("m_noteLabel.left=form.left+6,m_noteLabel.top=form.top+6,m_noteLabel.right=form.right-6," +
				"m_typesList.left=form.left+6,m_typesList.top=m_noteLabel.bottom+6,m_typesList.right=form.right-6,m_typesList.bottom=form.bottom-6");
			TabOrder.setTabOrder("m_noteLabel, m_typesList", this);
		}

		private void InitializeComponent()
		{
			m_noteLabel = new System.Windows.Forms.Label();
			m_typesList = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			m_noteLabel.Name = "m_noteLabel";
			m_noteLabel.Text = Res.getString(ResIDs.PROJECT_DEFAULT_TYPES_NOTE);
			m_typesList.Name = "m_typesList";
			m_typesList.CheckOnClick = true;
			m_typesList.Size = new System.Drawing.Size(300, 200);
			this.Controls.Add(m_noteLabel);
			this.Controls.Add(m_typesList);
			this.Name = "ProjectDefaultTypesControl";
			this.Dock = DockStyle.Fill;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Lists the supported types; those among the defaults (matched by name) start checked.
		/// </summary>
		public virtual void initializeTypes(com.tormelin.Project project, com.tormelin.Type[] defaultTypes, com.tormelin.Type[] supportedTypes)
		{
			m_typesList.Items.Clear();
			for (int i = 0; i < supportedTypes.Length; i++)
			{
				bool isDefault = false;
				for (int j = 0; j < defaultTypes.Length && !isDefault; j++)
					isDefault = supportedTypes[i].getName().Equals(defaultTypes[j].getName());
				m_typesList.Items.Add(new TypeItem(supportedTypes[i]), isDefault);
			}
		}

		/// <summary>
		/// The checked types, in list order.
		/// </summary>
		public virtual com.tormelin.Type[] getSelectedTypes()
		{
			CheckedListBox.CheckedItemCollection items = m_typesList.CheckedItems;
			com.tormelin.Type[] types = new com.tormelin.Type[items.Count];
			for (int i = 0; i < types.Length; i++)
				types[i] = ((TypeItem)items[i]).getType();
			return types;
		}

		/// <summary>
		/// A list entry showing the type's display name.
		/// </summary>
		private class TypeItem
		{
			private com.tormelin.Type m_type;

			public TypeItem(com.tormelin.Type type)
			{
				m_type = type;
			}

			public com.tormelin.Type getType()
			{
				return m_type;
			}

			public override string ToString()
			{
				return com.elrevia.tormelin.gui.model.SDKDisplayNames.getTypeDisplayName(m_type);
			}
		}
	}
}
