/*
 * Shows an event-handler profile for reading only: a label, a multiline description box, and a
 * two-column table listing each property name beside its value. setEventHandlerProfile stores the
 * profile and caches its property names and description. The table model reads the cached names
 * for its rows, and the value column looks each name up on the stored profile. The model and
 * columns reach this control's fields through chains of Enclosing_Instance back-references.
 * Passing null clears the names and description, so the model then reports zero rows.
 */
namespace com.elrevia.tormelin.gui
{
	using EventHandlerProfile = com.tormelin.EventHandlerProfile;
	using HAlign = com.elrevia.tormelin.gui.model.HAlign;
	using ITableColumn = com.elrevia.tormelin.gui.model.ITableColumn;
	using ITableModel = com.elrevia.tormelin.gui.model.ITableModel;
	using IconInfo = com.elrevia.tormelin.gui.view.IconInfo;
	
	public class MPXProfileViewerComponent : System.Windows.Forms.UserControl
	{
		private const string EMPTY_STRING = "";
		private EventHandlerProfile m_profile = null;
		private MPXTable m_table;
		private System.Windows.Forms.TextBox m_desc;
		private System.Windows.Forms.Label m_lbl;
		/// <summary>
		/// One entry per table row, in array order. It is non-null only while m_profile is
		/// non-null, because setEventHandlerProfile assigns both together, so ValueColumn can use
		/// m_profile without a null check.
		/// </summary>
		private string[] m_propertyNames = null;

		public MPXProfileViewerComponent() : base()
		{
			// InitializeComponent must run first because it creates m_table, which setModel and
			// the layout below both need.
			InitializeComponent();
			m_table.setModel(new MPXTableModel(this));
			// The label sits at the top-left, the description below it at full width, and the
			// table 6 pixels under the description, filling the rest. The names in the string
			// match the Name values set in InitializeComponent.
			FormLayoutEngine.layoutControl(this, "m_lbl.left=form.left,m_lbl.top=form.top,m_desc.left=form.left,m_desc.right=form.right,m_desc.top=m_lbl.bottom,m_table.left=form.left,m_table.right=form.right,m_table.top=m_desc.bottom+6,m_table.bottom=form.bottom");
			TabOrder.setTabOrder("m_lbl, m_desc, m_table", this);
		}

		public virtual void setEventHandlerProfile(EventHandlerProfile profile)
		{
			this.m_profile = profile;
			if (((object) m_profile) != null)
			{
				m_propertyNames = m_profile.getPropertyNames();
				m_desc.Text = m_profile.getDescription();
			}
			else
			{
				m_propertyNames = null;
				m_desc.Text = EMPTY_STRING;
			}
		} //setEventHandlerProfile

		public virtual EventHandlerProfile getEventHandlerProfile()
		{
			return m_profile;
		} //getEventHandlerProfile
		/// <summary>
		/// Builds the three child controls with layout suspended. The description box copies this
		/// control's background colour and is read-only; its 100 by 60 size is only a start, since
		/// the layout string sets its left, right and top.
		/// </summary>
		private void InitializeComponent()
		{
			m_desc = ButtonFactory.createTextBoxNote(this);
			m_lbl = new System.Windows.Forms.Label();
			m_table = new MPXTable(this);
			SuspendLayout();
			m_desc.Name = "m_desc";
            m_desc.Text = EMPTY_STRING;
			m_desc.Multiline = true;
			m_desc.BackColor = BackColor;
			m_desc.ReadOnly = true;
			m_desc.Size = new System.Drawing.Size(100, 60);
			m_lbl.Name = "m_lbl";
			m_lbl.Text = Res.getActionInfo(ResIDs.MPX_PROFILE_VIEWER_DLG_DESCRIPTION_LBL_ACTION).getText();
			m_table.Name = "m_table";
			Controls.Add(m_desc);
			Controls.Add(m_lbl);
			Controls.Add(m_table);
			Name = "MPXProfileViewerComponent";
			Size = new System.Drawing.Size(325, 400);
			ResumeLayout(false);
		} //InitializeComponent
		/// <summary>
		/// Display only: multi-select is off and the three selection hooks have empty bodies, so
		/// selecting a row starts nothing here.
		/// </summary>
		private class MPXTable : Table
		{
			public MPXTable(MPXProfileViewerComponent enclosingInstance) : base()
			{
				this.InitBlock(enclosingInstance);
				setMultiSelect(false);
			}
			public override void startSelection()
			{
			} //startSelection
			public override void gatherSelection(object o)
			{
			} //gatherSelection
			public override void endSelection()
			{
			} //endSelection
			private void InitBlock(MPXProfileViewerComponent enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private MPXProfileViewerComponent enclosingInstance;
			public MPXProfileViewerComponent Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
		} //MPXTable
		private class MPXTableModel : ITableModel
		{
			public MPXTableModel(MPXProfileViewerComponent enclosingInstance)
			{
				this.InitBlock(enclosingInstance);
			}
			public virtual int getRowCount()
			{
				// No rows when no profile is set; otherwise one row per cached name.
				return ((Enclosing_Instance.m_propertyNames != null) ? Enclosing_Instance.m_propertyNames.Length : 0);
			} //getRowCount
			public virtual int getColumnCount()
			{
				return 2;
			} //getColumnCount
			/// <summary>
			/// Each call makes a new column object. Any index other than 0 or 1 gets null, matching
			/// the column count of 2.
			/// </summary>
			public virtual ITableColumn getTableColumn(int col)
			{
				if (col == 0)
				{
					return new NameColumn(this);
				}
				if (col == 1)
				{
					return new ValueColumn(this);
				}
				return null;
			} //getTableColumn
			public virtual object getRowObject(int row)
			{
				// Row objects are the name strings themselves, so the row index must be below
				// getRowCount. The name column prints them and the value column uses them as
				// lookup keys.
				return ((Enclosing_Instance.m_propertyNames != null) ? Enclosing_Instance.m_propertyNames[row] : null);
			} //getRowObject
			
			public class NameColumn : ITableColumn
			{
				public virtual string getDisplayValue(object rowObject)
				{
					return ((rowObject != null) ? rowObject.ToString() : EMPTY_STRING);
				} //getDisplayValue
				public virtual string getColumnDisplayName()
				{
					return Res.getString(ResIDs.MPX_PROFILE_VIEWER_DLG_NAME_COLUMN_NAME);
				} //getColumnDisplayName
				public virtual HAlign getHorizontalAlignment()
				{
					return HAlign.LEADING;
				} //getHorizontalAlignment
				public virtual IconInfo getIcon(object rowObject)
				{
					return null;
				} //getIcon
				public virtual bool isBold(object rowObject)
				{
					return false;
				} //isBold
				private void InitBlock(MPXTableModel enclosingInstance)
				{
					this.enclosingInstance = enclosingInstance;
				}
				private MPXTableModel enclosingInstance;
				public MPXTableModel Enclosing_Instance
				{
					get
					{
						return enclosingInstance;
					}
					
				}
				public NameColumn(MPXTableModel enclosingInstance)
				{
					this.InitBlock(enclosingInstance);
				}
			} //NameColumn
			
			public class ValueColumn : ITableColumn
			{
				public virtual string getDisplayValue(object rowObject)
				{
					if (rowObject != null)
					{
						// Goes from the column to its model, then to the model's control, to reach
						// the current profile, and uses the row's name as the key. A null row or a
						// null value shows as an empty string.
						object value = Enclosing_Instance.Enclosing_Instance.m_profile.getProperty(rowObject.ToString());
						if (value != null)
						{
							return value.ToString();
						}
					}
					return EMPTY_STRING;
				} //getDisplayValue
				public virtual string getColumnDisplayName()
				{
					return Res.getString(ResIDs.MPX_PROFILE_VIEWER_DLG_VALUE_COLUMN_NAME);
				} //getColumnDisplayName
				public virtual HAlign getHorizontalAlignment()
				{
					return HAlign.LEADING;
				} //getHorizontalAlignment
				public virtual IconInfo getIcon(object rowObject)
				{
					return null;
				} //getIcon
				public virtual bool isBold(object rowObject)
				{
					return false;
				} //isBold
				private void InitBlock(MPXTableModel enclosingInstance)
				{
					this.enclosingInstance = enclosingInstance;
				}
				private MPXTableModel enclosingInstance;
				public MPXTableModel Enclosing_Instance
				{
					get
					{
						return enclosingInstance;
					}
					
				}
				public ValueColumn(MPXTableModel enclosingInstance)
				{
					this.InitBlock(enclosingInstance);
				}
			} //ValueColumn
			private void  InitBlock(MPXProfileViewerComponent enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private MPXProfileViewerComponent enclosingInstance;
			public MPXProfileViewerComponent Enclosing_Instance
			{
				get
				{
					return enclosingInstance;
				}
				
			}
		} //MPXTableModel
	}
} //com.elrevia.tormelin.gui.MPXProfileViewerComponent
