/*
 * Shows the profile names from an EventHandlerInfo in a two-column table of name and description,
 * and marks one profile as current. The fields m_info, m_profileNames and m_current are shared
 * with the nested table model, which reads them through its outer instance each time the table is
 * drawn. The Set button and the Enter key make the selected row current, and Restore resets it to
 * the info's ClientDefault property. Properties and double-click open a modal viewer for the
 * selected profile. Each change to m_current is followed by fireStructureChanged and a reselect,
 * so the icons redraw and the selection stays the same.
 */
namespace com.elrevia.tormelin.gui
{
	using EventHandlerInfo = com.tormelin.EventHandlerInfo;
	using EventHandlerProfile = com.tormelin.EventHandlerProfile;
	using HAlign = com.elrevia.tormelin.gui.model.HAlign;
	using ITableColumn = com.elrevia.tormelin.gui.model.ITableColumn;
	using ITableModel = com.elrevia.tormelin.gui.model.ITableModel;
	using IconInfo = com.elrevia.tormelin.gui.view.IconInfo;

	/// <summary>
	/// This is the UI component for dialog box <code>MPXProfilesDlg</code>.
	/// If no event handler info is set on this component, it is disabled.
	/// </summary>
	public class MPXProfilesComponent : System.Windows.Forms.UserControl
	{
		public const string SERVER_DEFAULT = "ServerDefault";
		public const string CLIENT_DEFAULT = "ClientDefault";
		private const string EMPTY_STRING = "";
		private const string MPX_ICON = "mpxchk.gif";
		/// <summary>
		/// Compared with KeyPressEventArgs.KeyChar in tableKeyPressed.
		/// </summary>
		private const int ENTER = '\r'; // '\r' => System.Windows.Forms.Keys.Return

		public MPXProfilesComponent()
		{
			m_info = null;
			m_profileNames = null;
			m_current = EMPTY_STRING;
			InitializeComponent();
			// The model can only be set after InitializeComponent has created m_table.
			m_table.setModel(new MPXTableModel(this));
			// m_info is still null at this point, so DefaultProfile yields the empty string until
			// setEventHandlerInfo supplies an info.
			m_current = DefaultProfile;
			if (m_profileNames != null)
			{
				object o = m_table.getSingleSelection();
				if (!(o == null))
				{
					m_properties.Enabled = true;
					m_set.Enabled = true;
				}
				else
				{
					m_properties.Enabled = false;
					m_set.Enabled = false;
				}
			}
			// Stacks the note and label at the top and the three buttons down the right edge, 6 px
			// apart. The table fills the rest, from below the label to the form bottom, ending 6
			// px left of the button column.
			FormLayoutEngine.layoutControl(this, "m_msg.top=form.top,m_msg.left=form.left,m_msg.right=form.right," + "m_lbl.left=form.left,m_lbl.top=m_msg.bottom+12," + "m_properties.right=form.right,m_set.right=form.right,m_set.top=m_properties.bottom+6," + "m_restore.right=form.right,m_restore.top=m_set.bottom+6," + "m_properties.left=m_restore.left," + "m_set.left=m_restore.left," + "m_table.left=form.left,m_table.right=m_restore.left-6," + "m_table.top=m_lbl.bottom,m_table.bottom=form.bottom,m_properties.top=m_table.top");
			TabOrder.setTabOrder("m_msg, m_lbl, m_table, m_properties, m_set, m_restore", this);
		}

		/// <summary>
		/// Specifies the <code>EventHandlerInfo</code> that will
		/// be used to retrieve event handler profiles.  This method
		/// is a no-op if the specified info is <code>null</code>
		/// or if it does not contain any profiles.
		/// </summary>
		public virtual void setEventHandlerInfo(EventHandlerInfo info)
		{
			m_info = info;
			if (m_info != null)
			{
				m_profileNames = m_info.getProfileNames();
				// A name already given through setProfileName is kept; only an empty current name
				// falls back to the default.
				if (m_current == null || m_current.Equals(EMPTY_STRING))
				{
					m_current = DefaultProfile;
				}
			}
			else
			{
				m_profileNames = null;
			}
			// Rebuilds the rows from the new name array, or from none when info is null.
			m_table.fireStructureChanged();
		}

		public virtual EventHandlerInfo getEventHandlerInfo()
		{
			return m_info;
		}

		public virtual void setProfileName(string profile)
		{
			if (profile != null && !profile.Equals(EMPTY_STRING))
			{
				m_current = profile;
			}
			else
			{
				m_current = DefaultProfile;
			}
		}

		public virtual string getProfileName()
		{
			return m_current;
		}

		private string DefaultProfile
		{
			get
			{
				if (m_info != null)
				{
					// The client default profile name is read as a property of the info; without
					// an info or that property the result is the empty string.
					object name = m_info.getProperty(CLIENT_DEFAULT);
					if (name != null)
					{
						return System.Convert.ToString(name);
					}
				}
				return EMPTY_STRING;
			}
		}

		private void showProperties()
		{
			if (m_profileNames != null)
			{
				object o = m_table.getSingleSelection();
				if (!(o == null))
				{
					// Row objects are profile name strings, so the profile is looked up again by
					// name.
					EventHandlerProfile profile = m_info.getProfile(System.Convert.ToString(o));
					if (profile != null)
					{
						MPXProfileViewerComponent comp = new MPXProfileViewerComponent();
						comp.setEventHandlerProfile(profile);
						OkCancelDialog dialog = new OkCancelDialog(profile.getName());
						dialog.addCenterControl(comp);
						// The dialog's OK button is hidden and given the close action, so it
						// serves only as a viewer.
						dialog.setOkInvisible(Res.getActionInfo(ResIDs.MPX_PROFILE_VIEWER_DLG_CLOSE_BTN_ACTION));
						dialog.ShowDialog(this);
						dialog.Dispose();
					}
				}
			}
		}

		private void setCurrent()
		{
			if (m_profileNames != null)
			{
				object o = m_table.getSingleSelection();
				if (!(o == null))
				{
					m_current = System.Convert.ToString(o);
					// Rebuilding the table redraws the current-profile icons; the selected object
					// is then reselected so the same row stays highlighted.
					m_table.fireStructureChanged();
					m_table.selectObject(o);
				}
			}
		}

		private void InitializeComponent()
		{
			m_properties = new System.Windows.Forms.Button();
			m_set = new System.Windows.Forms.Button();
			m_restore = new System.Windows.Forms.Button();
			m_lbl = new System.Windows.Forms.Label();
			m_msg = ButtonFactory.createTextBoxNote(this);
			m_table = new MPXTable(this);
			SuspendLayout();
			// 
			// m_properties
			// 
			m_properties.Name = "m_properties";
			m_properties.Text = Res.getActionInfo(ResIDs.MPX_PROFILE_DLG_PROPERTIES_BTN_ACTION).getText();
			m_properties.Click += new System.EventHandler(this.propsClicked);
			// 
			// m_set
			// 
			m_set.Name = "m_set";
			m_set.Text = Res.getActionInfo(ResIDs.MPX_PROFILE_DLG_SET_BTN_ACTION).getText();
			m_set.Click += new System.EventHandler(this.setClicked);
			// 
			// m_restore
			// 
			m_restore.Name = "m_restore";
			m_restore.Text = Res.getActionInfo(ResIDs.MPX_PROFILE_DLG_RESTORE_DEFAULT_BTN_ACTION).getText();
			m_restore.Click += new System.EventHandler(this.restoreClicked);
			// 
			// m_lbl
			// 
			m_lbl.Name = "m_lbl";
			m_lbl.Text = Res.getActionInfo(ResIDs.MPX_PROFILE_DLG_MPX_PROFILES_LBL_ACTION).getText();
			// 
			// m_msg
			// 
			m_msg.Name = "m_msg";
			m_msg.Text = Res.getString(ResIDs.MPX_PROFILE_DLG_MPX_NOTE);
			m_msg.Multiline = true;
			m_msg.BackColor = BackColor;
			m_msg.BorderStyle = System.Windows.Forms.BorderStyle.None;
			m_msg.ReadOnly = true;
			m_msg.Size = new System.Drawing.Size(100, 30);
			// 
			// m_table
			// 
			m_table.Name = "m_table";
			m_table.addGridViewClickHandler(new System.EventHandler(this.tableClicked));
			m_table.addGridViewDoubleClickHandler(new System.EventHandler(this.tableDblClicked));
			m_table.addGridViewKeyPressHandler(new System.Windows.Forms.KeyPressEventHandler(this.tableKeyPressed));
			// 
			// MPXProfilesComponent
			// 
			Controls.Add(m_properties);
			Controls.Add(m_set);
			Controls.Add(m_restore);
			Controls.Add(m_lbl);
			Controls.Add(m_msg);
			Controls.Add(m_table);
			Name = "MPXProfilesComponent";
			Size = new System.Drawing.Size(450, 280);
			ResumeLayout(false);
		}

		private void propsClicked(object sender, System.EventArgs e)
		{
			showProperties();
		}

		private void setClicked(object sender, System.EventArgs e)
		{
			setCurrent();
		}

		private void restoreClicked(object sender, System.EventArgs e)
		{
			// The selection is read before the rebuild so it can be reapplied afterwards.
			object o = null;
			if (m_profileNames != null)
			{
				o = m_table.getSingleSelection();
			}
			// The reset happens even with no profile list, in which case only the current name
			// changes.
			m_current = DefaultProfile;
			m_table.fireStructureChanged();
			if (!(o == null))
			{
				m_table.selectObject(o);
			}
		}

		private void tableClicked(object sender, System.EventArgs e)
		{
			// Properties and Set are enabled only while a row is selected.
			if (m_profileNames != null)
			{
				object o = m_table.getSingleSelection();
				if (!(o == null))
				{
					m_properties.Enabled = true;
					m_set.Enabled = true;
				}
				else
				{
					m_properties.Enabled = false;
					m_set.Enabled = false;
				}
			}
		}

		private void tableDblClicked(object sender, System.EventArgs e)
		{
			if (m_profileNames != null)
			{
				object o = m_table.getSingleSelection();
				if (!(o == null))
				{
					m_properties.Enabled = true;
					m_set.Enabled = true;
					showProperties();
				}
				else
				{
					m_properties.Enabled = false;
					m_set.Enabled = false;
				}
			}
		}

		private void tableKeyPressed(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter makes the selected row current, just as the Set button does.
			if (e.KeyChar == ENTER)
			{
				setCurrent();
			}
		}

		/// <summary>
		///	MPXTableModel </summary>
		private class MPXTableModel : ITableModel
		{
			private MPXProfilesComponent outerInstance;

			public MPXTableModel(MPXProfilesComponent outerInstance)
			{
				this.outerInstance = outerInstance;
			}

			public virtual int getRowCount()
			{
				// No info has been set, so the table shows no rows.
				if (outerInstance.m_profileNames == null)
				{
					return 0;
				}
				return outerInstance.m_profileNames.Length;
			}

			public virtual int getColumnCount()
			{
				return 2;
			}

			public virtual ITableColumn getTableColumn(int col)
			{
				// Column 0 shows the name and column 1 the description; any other index yields
				// null.
				if (col == 0)
				{
					return new NameColumn(this);
				}
				else if (col == 1)
				{
					return new DescriptionColumn(this);
				}
				return null;
			}

			public virtual object getRowObject(int row)
			{
				if (outerInstance.m_profileNames != null)
				{
					// The row object is the profile name string, which the columns use as the
					// lookup key.
					return outerInstance.m_profileNames[row];
				}
				return null;
			}

			public class NameColumn : ITableColumn
			{
				private readonly MPXTableModel outerInstance;

				public NameColumn(MPXTableModel outerInstance)
				{
					this.outerInstance = outerInstance;
				}

				public virtual string getDisplayValue(object rowObject)
				{
					if (rowObject != null)
					{
						// Shows the name returned by the looked-up profile; the empty string when
						// the row or lookup is null.
						EventHandlerProfile p = outerInstance.outerInstance.m_info.getProfile(System.Convert.ToString(rowObject));
						if (p != null)
						{
							return p.getName();
						}
					}
					return EMPTY_STRING;
				}

			    public virtual string getColumnDisplayName()
				{
					return Res.getString(ResIDs.MPX_PROFILE_DLG_NAME_COLUMN);
				}

				public virtual HAlign getHorizontalAlignment()
				{
					return HAlign.LEADING;
				}

				public virtual IconInfo getIcon(object rowObject)
				{
					if (rowObject != null)
					{
						EventHandlerProfile p = outerInstance.outerInstance.m_info.getProfile(System.Convert.ToString(rowObject));
						if (p != null)
						{
							// The current profile and all other profiles get the same icon file
							// with different second arguments, 0 and 2.
							if (outerInstance.outerInstance.m_current.Equals(p.getName()))
							{
								return new IconInfo(MPX_ICON, 0);
							}
							return new IconInfo(MPX_ICON, 2);
						}
					}
					return null;
				}

				public virtual bool isBold(object rowObject)
				{
					return false;
				}
			}

			public class DescriptionColumn : ITableColumn
			{
				private readonly MPXTableModel outerInstance;

				public DescriptionColumn(MPXTableModel outerInstance)
				{
					this.outerInstance = outerInstance;
				}

				public virtual string getDisplayValue(object rowObject)
				{
					if (rowObject != null)
					{
						// Same lookup by name as NameColumn, but shows the profile description.
						EventHandlerProfile p = outerInstance.outerInstance.m_info.getProfile(System.Convert.ToString(rowObject));
						if (p != null)
						{
							return p.getDescription();
						}
					}
					return EMPTY_STRING;
				}

			    public virtual string getColumnDisplayName()
				{
					return Res.getString(ResIDs.MPX_PROFILE_DLG_DESCRIPTION_COLUMN);
				}

				public virtual HAlign getHorizontalAlignment()
				{
					return HAlign.LEADING;
				}

				public virtual IconInfo getIcon(object rowObject)
				{
					return null;
				}

				public virtual bool isBold(object rowObject)
				{
					return false;
				}
			}
		}

		/// <summary>
		/// MPXTable </summary>
		private class MPXTable : Table
		{
			private MPXProfilesComponent outerInstance;

			public MPXTable(MPXProfilesComponent outerInstance) : base()
			{
				this.outerInstance = outerInstance;
				// Single selection makes getSingleSelection return at most one row.
				setMultiSelect(false);
			}

			public override void startSelection()
			{
			}

			public override void gatherSelection(object o)
			{
			}

			public override void endSelection()
			{
			}
		}

		/// <summary>
		/// Null until setEventHandlerInfo is called with a non-null info.
		/// </summary>
		private EventHandlerInfo m_info;
		/// <summary>
		/// Null when there is no info; every handler then skips work on the selection.
		/// </summary>
		private string[] m_profileNames;
		/// <summary>
		/// Name of the current profile, compared with each profile's getName() when the name-column
		/// icon is drawn.
		/// </summary>
		private string m_current;
		private MPXTable m_table;
		private System.Windows.Forms.Button m_properties;
		private System.Windows.Forms.Button m_set;
		private System.Windows.Forms.Button m_restore;
		private System.Windows.Forms.Label m_lbl;
		private System.Windows.Forms.TextBox m_msg;
	}
}
