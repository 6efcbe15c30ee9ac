/*
 * Supplies a five-column table of notification items for one component type, read from a
 * NotificationItemsContext. The row array m_items holds data only once both a component GUID and a
 * context are set. Each setter and each removal calls refresh(false), which re-reads the items
 * from the context, while refresh(true) first asks the context to refresh its items for the
 * component. Each nested column class turns a row Item into one cell string and returns an empty
 * string for any other row object. getDisplayTitle picks a heading by looking the component GUID
 * up in the title table that the constructor builds.
 */
using System;
using com.elrevia.tormelin;
using com.tormelin;
using com.elrevia.tormelin.gui.util;
using com.elrevia.tormelin.gui.view;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui.model {
	public class NotificationModel : ITableModel {
	  static NotificationModel() {
		  // The component GUIDs of the four stock item types, the same on every server.
		  CHANGEREQUEST = new GUID("{809AEC40-1917-4520-889D-D2F7C5A44253}");
		  TASK = new GUID("{AA57FF56-B3EE-4268-ABAE-17180B4241A1}");
		  TOPIC = new GUID("{D8522E0E-0976-4469-B6B6-B2A789440E30}");
		  REQUIREMENT = new GUID("{40A91048-2086-41B7-B22C-248FA983BD95}");
		}
	  public NotificationModel() {
		  // Titles are keyed by the four static GUIDs; the static constructor always runs before
		  // any instance constructor, so those keys are set by now.
		  m_titles = new com.elrevia.tormelin.gui.util.Hashtable();
				  m_titles.put(CHANGEREQUEST, Res.getString(ResIDs.NOTIFICATION_FRAME_NEW_CHANGE_REQUESTS));
		  m_titles.put(TASK, Res.getString(ResIDs.NOTIFICATION_FRAME_NEW_TASKS));
				  m_titles.put(TOPIC, Res.getString(ResIDs.NOTIFICATION_FRAME_NEW_TOPICS));
				  m_titles.put(REQUIREMENT, Res.getString(ResIDs.NOTIFICATION_FRAME_NEW_REQUIREMENTS));
				  // Columns must exist before any table call, since getTableColumn indexes
				  // m_columns directly.
				  createColumns();
				  // Component and context are both still null here, so this call only sets m_items
				  // to null and the table starts with zero rows.
				  refresh(false);
		}
			  /// <summary>
			  /// Replacing the context re-reads the items at once without asking the context to
			  /// refresh them; passing null empties the table through refresh's else branch.
			  /// </summary>
			  public virtual void setNotificationItemsContext(NotificationItemsContext context) {
		  m_context = context;
				  refresh(false);
		}

			  public virtual NotificationItemsContext getNotificationItemsContext() {
		  return m_context;
		}

			  /// <summary>
			  /// Changing the component switches both the item list and the display title; null
			  /// empties the table.
			  /// </summary>
			  public virtual void setComponentGUID(GUID componentGUID) {
		  m_component = componentGUID;
				  refresh(false);
		}

			  public virtual GUID getComponentGUID(GUID componentGUID) {
		  return m_component;
		}

			  public virtual string getDisplayTitle() {
		  // Falls back to the generic new-items title when no component is set or when the GUID is
		  // not one of the four title keys.
		  if (m_component != null) {
			Object o = m_titles.get(m_component);
					if (o != null) {
			  return (String)o;
					}
		  }
		  return Res.getString(ResIDs.NOTIFICATION_FRAME_NEW_ITEMS);
		}

			  /// <summary>
			  /// With queryView true, the context refreshes its items for the component before they
			  /// are read. With false, whatever getAllItems currently returns is used as is. If
			  /// either the component or the context is missing, m_items becomes null and
			  /// getRowCount returns 0.
			  /// </summary>
			  public virtual void refresh(bool queryView) {
		  if (m_component != null && m_context != null) {
			if (queryView) {
			  m_context.refreshItems(m_component);
					}

						m_items = m_context.getAllItems(m_component);
					}
					else {
			m_items = null;
					}
				}

			  public virtual Item getItemAt(int index) {
		  // getRowObject checks the bounds first, so an out-of-range index or a row that is not an
		  // Item yields null here.
		  Object o = getRowObject(index);
				  if (o != null && o is Item) {
			return (Item)o;
				  }
				  return null;
		}

			  public virtual void removeItem(Item item) {
		  if (m_component != null && m_context != null) {
			// The removal goes through the context and is followed by refresh(false), so later
			// rows shift down by one and any index held by a caller may now point at a different
			// item.
			m_context.removeItem(m_component, item);
					refresh(false);
				  }
				}

			  public virtual void removeAllItems() {
		  if (m_component != null && m_context != null) {
			// Clears the component's items in the context and re-reads them; nothing happens while
			// the component or the context is unset.
			m_context.removeAllItems(m_component);
					refresh(false);
				  }
				}

			  //
				// ITableModel Interface
				//

			  public virtual int getRowCount() {
		  if (m_items == null) {
			return 0;
				  }
				  return m_items.Length;
		}

			  public virtual int getColumnCount() {
		  // Must match the size of the array built in createColumns, because getTableColumn uses
		  // this count as its bound.
		  return 5;
		}

			  public virtual ITableColumn getTableColumn(int col) {
		  // Out-of-range indices return null rather than throwing; for example, col 5 or -1 gives
		  // null.
		  if (col >= 0 && col < getColumnCount()) {
			return m_columns[col];
				  }
				  return null;
		}

			  public virtual Object getRowObject(int row) {
		  // The bound comes from getRowCount, which is 0 while m_items is null, so a null array is
		  // never indexed; with three items, row 3 returns null.
		  if (row >= 0 && row < getRowCount()) {
			return m_items[row];
				  }
				  return null;
		}

			  //
				// Local helper methods
				//


			  private void createColumns() {
		  // Array position is the column order: name, server, project, view, location.
		  m_columns = new ITableColumn[5];
		  m_columns[0] = new NotificationModel.NameColumn(this);
		  m_columns[1] = new NotificationModel.ServerColumn(this);
		  m_columns[2] = new NotificationModel.ProjectColumn(this);
		  m_columns[3] = new NotificationModel.ViewColumn(this);
		  m_columns[4] = new NotificationModel.LocationColumn(this);
		}

			/**
					* Given a root folder and a folder ID, find and return the folder relative path of the folder for that ID.
					*
					* @param folder Root folder (ie. STFile.getView().getRootFolder();
					* @param id Folder ID to find (ie. notificationItem.getProperty(Field.PARENT_ID));
					* @return Relative path to folder for the specified folder ID (returns "" if not found or if root it returned)
					*/
			  private String getFolderName(Folder folder, int id) {
		  // Searches from the given root for the folder with this ID and returns its hierarchy
		  // string.
		  Folder f = FolderModel.findFolder(folder, id);
				  return (f == null) ? "" : f.getFolderHierarchy();
		}

			/// <summary>
			/// The keys of m_titles, set by the static constructor.
			/// </summary>
			private static readonly GUID CHANGEREQUEST;
		private static readonly GUID TASK;
		private static readonly GUID TOPIC;
		private static readonly GUID REQUIREMENT;
			/// <summary>
			/// Shared with the nested column classes as the cell value for null or non-Item rows.
			/// </summary>
			private const String EMPTY_STRING = "";
		private Hashtable m_titles;
			private NotificationItemsContext m_context;
		/// <summary>
		/// Replaced as a whole on every refresh with the context's getAllItems result; null while
		/// the component or the context is unset.
		/// </summary>
		private Item[] m_items;
		private GUID m_component;
		private ITableColumn[] m_columns;

				  public virtual Object MemberwiseClone() {
		  return base.MemberwiseClone();
		}

		public override String ToString() {
		  // Joins the full type name and the hash code in lowercase hexadecimal; for example, a
		  // hash of 255 gives a suffix of "@ff".
		  return GetType().FullName + "@" + GetHashCode().ToString("x");
		}
			  /**
					* Model definition for the name column.
					*
					* @see com.elrevia.tormelin.gui.model.ITableColumn#getDisplayValue(Object)
					* @see com.elrevia.tormelin.gui.model.ITableColumn#getColumnDisplayName()
					* @see com.elrevia.tormelin.gui.model.ITableColumn#getHorizontalAlignment()
					* @see com.elrevia.tormelin.gui.model.ITableColumn#getIcon(Object)
					* @see com.elrevia.tormelin.gui.model.ITableColumn#isBold(Object)
					*/
			  public class NameColumn : ITableColumn {
				public NameColumn(NotificationModel model) {
					this.m_model = model;
				}

				private NotificationModel m_model;

						public virtual String getDisplayValue(Object rowObject) {
			  if (rowObject != null && rowObject is Item) {
				Item item = (Item)rowObject;
								// The name comes from the display-name catalog, looked up by the
								// item's object ID and its type.
								return SDKDisplayNames.getFromCatalog(item.getObjectID(), item.getType(), false);
						  }
						  return EMPTY_STRING;
				}

						public virtual String getColumnDisplayName() {
			  return Res.getString(ResIDs.NOTIFICATION_FRAME_ITEM_COLUMN_NAME);
						}

						public virtual HAlign getHorizontalAlignment() {
			  return HAlign.LEADING;
						}

						public virtual IconInfo getIcon(Object rowObject) {
			  return null;
						}

						public virtual bool isBold(Object rowObject) {
			  return false;
						}

						public virtual Object MemberwiseClone() {
			  return base.MemberwiseClone();
			}

			public override String ToString() {
			  return GetType().FullName + "@" + GetHashCode().ToString("x");
			}
					  }
	  /**
			* Model definition for the server column.
			*
			* @see com.elrevia.tormelin.gui.model.ITableColumn#getDisplayValue(Object)
			* @see com.elrevia.tormelin.gui.model.ITableColumn#getColumnDisplayName()
			* @see com.elrevia.tormelin.gui.model.ITableColumn#getHorizontalAlignment()
			* @see com.elrevia.tormelin.gui.model.ITableColumn#getIcon(Object)
			* @see com.elrevia.tormelin.gui.model.ITableColumn#isBold(Object)
			*/
	  public class ServerColumn : ITableColumn {
		public ServerColumn(NotificationModel model) {
			this.m_model = model;
		}

		private NotificationModel m_model;

				public virtual String getDisplayValue(Object rowObject) {
		  if (rowObject != null && rowObject is Item) {
			Item item = (Item)rowObject;
						// Looks up a stored description for the item's server in the default
						// connections model; the server's address is used when none is stored.
						ServerConnectionsModel scm = ServerConnectionsModel.getDefault();
						String descForServer = scm.findDescriptionForServer(item.getType().getServer()); 
						if (descForServer == null) {
							descForServer = item.getType().getServer().getAddress(); // If there is no stored description for this server, then use the address.
						}
						return descForServer;
				  }
				  return EMPTY_STRING;
		}

				public virtual String getColumnDisplayName() {
		  return Res.getString(ResIDs.NOTIFICATION_FRAME_SERVER_COLUMN_NAME);
				}

				public virtual HAlign getHorizontalAlignment() {
		  return HAlign.LEADING;
				}

				public virtual IconInfo getIcon(Object rowObject) {
		  return null;
				}

				public virtual bool isBold(Object rowObject) {
		  return false;
				}

				public virtual Object MemberwiseClone() {
		  return base.MemberwiseClone();
		}

		public override String ToString() {
		  return GetType().FullName + "@" + GetHashCode().ToString("x");
		}
			  }

	  /**
			* Model definition for the project column.
			*
			* @see com.elrevia.tormelin.gui.model.ITableColumn#getDisplayValue(Object)
			* @see com.elrevia.tormelin.gui.model.ITableColumn#getColumnDisplayName()
			* @see com.elrevia.tormelin.gui.model.ITableColumn#getHorizontalAlignment()
			* @see com.elrevia.tormelin.gui.model.ITableColumn#getIcon(Object)
			* @see com.elrevia.tormelin.gui.model.ITableColumn#isBold(Object)
			*/
	  public class ProjectColumn : ITableColumn {
		public ProjectColumn(NotificationModel model) {
			this.m_model = model;
		}

		private NotificationModel m_model;

				public virtual String getDisplayValue(Object rowObject) {
		  if (rowObject != null && rowObject is Item) {
			Item item = (Item)rowObject;
						// Walks from the item to its view and then to that view's project to get
						// the name.
						return item.getView().getProject().getName();
				  }
				  return EMPTY_STRING;
		}

				public virtual String getColumnDisplayName() {
		  return Res.getString(ResIDs.NOTIFICATION_FRAME_PROJECT_COLUMN_NAME);
				}

				public virtual HAlign getHorizontalAlignment() {
		  return HAlign.LEADING;
				}

				public virtual IconInfo getIcon(Object rowObject) {
		  return null;
				}

				public virtual bool isBold(Object rowObject) {
		  return false;
				}

				public virtual Object MemberwiseClone() {
		  return base.MemberwiseClone();
		}

		public override String ToString() {
		  return GetType().FullName + "@" + GetHashCode().ToString("x");
		}
			  }

	  /**
			* Model definition for the view column.
			*
			* @see com.elrevia.tormelin.gui.model.ITableColumn#getDisplayValue(Object)
			* @see com.elrevia.tormelin.gui.model.ITableColumn#getColumnDisplayName()
			* @see com.elrevia.tormelin.gui.model.ITableColumn#getHorizontalAlignment()
			* @see com.elrevia.tormelin.gui.model.ITableColumn#getIcon(Object)
			* @see com.elrevia.tormelin.gui.model.ITableColumn#isBold(Object)
			*/
	  public class ViewColumn : ITableColumn {
		public ViewColumn(NotificationModel model) {
			this.m_model = model;
		}

		private NotificationModel m_model;

				public virtual String getDisplayValue(Object rowObject) {
		  if (rowObject != null && rowObject is Item) {
			Item item = (Item)rowObject;
						// Shows the view's full name as supplied by the view itself.
						return item.getView().getFullName();
				  }
				  return EMPTY_STRING;
		}

				public virtual String getColumnDisplayName() {
		  return Res.getString(ResIDs.NOTIFICATION_FRAME_VIEW_COLUMN_NAME);
				}

				public virtual HAlign getHorizontalAlignment() {
		  return HAlign.LEADING;
				}

				public virtual IconInfo getIcon(Object rowObject) {
		  return null;
				}

				public virtual bool isBold(Object rowObject) {
		  return false;
				}

				public virtual Object MemberwiseClone() {
		  return base.MemberwiseClone();
		}

		public override String ToString() {
		  return GetType().FullName + "@" + GetHashCode().ToString("x");
		}
			  }

	  /**
			* Model definition for the location column.
			*
			* @see com.elrevia.tormelin.gui.model.ITableColumn#getDisplayValue(Object)
			* @see com.elrevia.tormelin.gui.model.ITableColumn#getColumnDisplayName()
			* @see com.elrevia.tormelin.gui.model.ITableColumn#getHorizontalAlignment()
			* @see com.elrevia.tormelin.gui.model.ITableColumn#getIcon(Object)
			* @see com.elrevia.tormelin.gui.model.ITableColumn#isBold(Object)
			*/
	  public class LocationColumn : ITableColumn {
		public LocationColumn(NotificationModel model) {
			this.m_model = model;
		}

		private NotificationModel m_model;

				public virtual String getDisplayValue(Object rowObject) {
		  if (rowObject != null && rowObject is Item) {
			Item item = (Item)rowObject;
						// Passes the view's root folder and the parent folder's ID to the outer
						// model's getFolderName, so an item whose parent folder is not found under
						// that root shows an empty location.
						return m_model.getFolderName(
				  item.getView().getRootFolder(),
				  item.getParentFolder().getID()
				  );
				  }
				  return EMPTY_STRING;
		}

				public virtual String getColumnDisplayName() {
		  return Res.getString(ResIDs.NOTIFICATION_FRAME_LOCATION_COLUMN_NAME);
				}

				public virtual HAlign getHorizontalAlignment() {
		  return HAlign.LEADING;
				}

				public virtual IconInfo getIcon(Object rowObject) {
		  return null;
				}

				public virtual bool isBold(Object rowObject) {
		  return false;
				}

				public virtual Object MemberwiseClone() {
		  return base.MemberwiseClone();
		}

		public override String ToString() {
		  return GetType().FullName + "@" + GetHashCode().ToString("x");
		}
			  }
					}
				}
