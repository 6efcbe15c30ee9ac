/*
 * Builds a grouped table of changes: each change package is a group, and when a group is expanded
 * its changes follow it as rows. getCPs finds the packages related to a selected item, and
 * setChangePackages turns them into ChangeGroup objects. getRowObject and getRowCount then map
 * flat row numbers onto those groups and their changes. Column layout, widths and the sort column
 * are read from the XMLHistoryColumnManager store in setupColumns and written back by
 * saveColumnState. m_sortedColumn and m_ascending are shared with each ChangeGroup, whose sort()
 * reads them. setItem and setShowLatestRevisionsOnly take effect only on the next
 * setChangePackages call, so call them first.
 */
using System;
using System.Collections;
using com.elrevia.sequoia;
using com.elrevia.tormelin.gui.util;
using com.elrevia.tormelin.gui.view;
using com.tormelin;
using com.tormelin.util;
namespace com.elrevia.tormelin.gui.model
{
	public partial class ChangesTableModel : IGroupTableModel
	{
		private const string EMPTY_STRING = "";

		private readonly com.elrevia.sequoia.Log m_logger;

		/// <summary>
		/// Icon cache keyed by type name, shared by getPropertyIcon and ItemTypeColumn.getIcon so
		/// that each type's icon is looked up through ItemIcons only once.
		/// </summary>
		private com.elrevia.tormelin.gui.util.ObjectMap m_typeIcons = new com.elrevia.tormelin.gui.util.ObjectMap();

		/// <summary>
		/// Columns in display order, as built by setupColumns; m_sortedColumn is an index into this
		/// array.
		/// </summary>
		private ChangesTableModel.ChangeColumn[] m_cols = new ChangesTableModel.ChangeColumn[0];

		/// <summary>
		/// Set by setItem and read only in setChangePackages, where changes whose target link has
		/// this item's VMID are dropped when group rows are hidden; null skips that filter.
		/// </summary>
		private Item item;

		/// <summary>
		/// Index into m_cols of the column the changes are sorted by; -1 means unsorted, and
		/// ChangeGroup.sort then leaves the order untouched.
		/// </summary>
		private int m_sortedColumn = -1;

		private bool m_ascending = false;

		/// <summary>
		/// True puts a row for each group ahead of its changes; false makes setChangePackages
		/// expand every group and show only change rows.
		/// </summary>
		private bool m_showGroupRows;

		/// <summary>
		/// Read by setChangePackages when group rows are hidden and more than one package is given:
		/// it then keeps one change per target, the one with the highest target version.
		/// </summary>
		private bool showLatestRevisionsOnly = false;

		/// <summary>
		/// When false, collapsed group rows get no icon in ChangeColumn.getIcon; expanded groups
		/// still get theirs.
		/// </summary>
		private bool m_useIconsInTable = true;

		/// <summary>
		/// Never null: it starts as an empty array and setChangePackages replaces it as a whole.
		/// </summary>
		private ChangesTableModel.ChangeGroup[] m_changeGroups;

		/// <summary>
		/// Added to the sort column index when it is saved ascending: column 4 ascending is stored
		/// as 104, and descending as 4. A round trip therefore needs the index to stay below 100.
		/// </summary>
		private const int ASCENDING_OFFSET = 100;

		/// <summary>
		/// Runtime type name, used with CHANGE_TYPE as the key under which the column layout is
		/// loaded and saved.
		/// </summary>
		private string className;

		/// <summary>
		/// Name of a pseudo column in the saved layout whose width field carries the sort state
		/// instead of a width.
		/// </summary>
		private const string SORT_COLUMN = "sort column";


		private const string CHANGE_TYPE = "ChangeType";

		/// <summary>
		/// Column IDs are written into saved layouts and matched in createColumn. If an ID is
		/// renamed, saved entries under the old ID are no longer recognised and the column returns
		/// at its default width.
		/// </summary>
		private const string COL_CREATED_BY = "created by";

		private const string COL_CREATED_ON = "created on /*NOI18N*/";

		private const string COL_VIEW = "view";

		private const string COL_ITEM_TYPE = "item type";

		private const string COL_SOURCE_DESCR = "source description";

		private const string COL_TARGET_DESCR = "target description";

		private const string COL_SOURCE_REV = "source revision";

		private const string COL_TARGET_REV = "target revision";

		private const string COL_CHANGE_TYPE = "change type";

		private const string COL_ACTION = "action";

		private const string COL_ENABLED = "enabled";

		private const string COL_SOURCE_FOLDER_PATH = "source folder path";

		private const string COL_TARGET_FOLDER_PATH = "target folder path";

		private const string COL_TARGET_ITEM_COMMENT = "target item comment";

		/// <summary>
		/// Every column the viewer knows: its ID and the resource key of its display name.
		/// </summary>
		private static readonly string[][] m_column_names = new string[][]{
			new string[]{COL_CREATED_BY, ResIDs.LINKS_COMPONENT_CREATED_BY_COLUMN_NAME}, new string[]{COL_CREATED_ON, ResIDs.LINKS_COMPONENT_CREATED_ON_COLUMN_NAME},
			new string[]{COL_VIEW, ResIDs.LINKS_COMPONENT_VIEW_COLUMN_NAME}, new string[]{COL_ITEM_TYPE, ResIDs.LINKS_COMPONENT_ITEM_TYPE_COLUMN_NAME},
			new string[]{COL_SOURCE_DESCR, ResIDs.CHANGE_VIEWER_SOURCE_DESCRIPTION_COLUMN_NAME}, new string[]{COL_TARGET_DESCR, ResIDs.CHANGE_VIEWER_TARGET_DESCRIPTION_COLUMN_NAME},
			new string[]{COL_SOURCE_REV, ResIDs.CHANGE_VIEWER_SOURCE_REVISION_COLUMN_NAME}, new string[]{COL_TARGET_REV, ResIDs.CHANGE_VIEWER_TARGET_REVISION_COLUMN_NAME},
			new string[]{COL_CHANGE_TYPE, ResIDs.CHANGE_VIEWER_CHANGE_TYPE_COLUMN_NAME}, new string[]{COL_ACTION, ResIDs.CHANGE_VIEWER_ACTION_COLUMN_NAME},
			new string[]{COL_ENABLED, ResIDs.CHANGE_VIEWER_ENABLED_COLUMN_NAME}, new string[]{COL_SOURCE_FOLDER_PATH, ResIDs.CHANGE_VIEWER_SOURCE_FOLDER_PATH_COLUMN_NAME},
			new string[]{COL_TARGET_FOLDER_PATH, ResIDs.CHANGE_VIEWER_TARGET_FOLDER_PATH__COLUMN_NAME}, new string[]{COL_TARGET_ITEM_COMMENT, ResIDs.CHANGE_VIEWER_TARGET_ITEM_COMMENT_COLUMN_NAME}};




		/// <summary>
		/// Chains to the single-argument constructor, so logging and column setup happen first;
		/// only then is the icon flag overridden.
		/// </summary>
		public ChangesTableModel(bool showGroups, bool useIconsInTable) : this(showGroups)
		{
			m_useIconsInTable = useIconsInTable;
		}

		/// <summary>
		/// The logger and className come from the runtime type, so a subclass gets its own saved
		/// layout key. setupColumns can throw NestedException if the layout store fails to reload.
		/// </summary>
		public ChangesTableModel(bool showGroups)
		{
			m_logger = com.elrevia.sequoia.LogFactory.getLogger(java.lang.Class.FromType(GetType()));
			className = java.lang.Class.FromType(GetType()).ToString();
			m_showGroupRows = showGroups;
			m_changeGroups = new ChangesTableModel.ChangeGroup[0];
			setupColumns();
		}

	
		/// <summary>
		/// Changes only the flag. Existing groups keep their expanded state and merged changes, but
		/// row numbering follows the new flag at once.
		/// </summary>
		public virtual void setShowGroups(bool showGroups)
		{
			m_showGroupRows = showGroups;
		}





		/// <summary>
		/// Finds the change packages related to the container's item, in one of three modes. With
		/// the process item selected, it follows the item's traces to change packages. With source
		/// or target selected, it looks up the changes on that side and reads each change's
		/// ChangePackageID value. With none of them selected, master stays an empty collection and
		/// the result is empty. A null item also yields an empty array.
		/// </summary>
		public virtual com.tormelin.ChangePackage[] getCPs(IChangeContainer cc)
		{
			com.tormelin.Item item = cc.getItem();
			if (item == null)
			{
				return new com.tormelin.ChangePackage[0];
			}
			item.getCache().refresh();
			com.tormelin.ChangeCollection master = new com.tormelin.ChangeCollection();
			if (cc.isProcessItemSelected())
			{
				// An item type with no status property yields no packages in this mode.
				if (((com.tormelin.Item.Type)item.getType()).getStatusProperty() == null)
				{
					return new com.tormelin.ChangePackage[0];
				}
				ArrayList v = new ArrayList();
				com.tormelin.TraceCollection traces = item.getTraces(false);
				traces.getCache().refresh();
				com.tormelin.Trace[] arr = (com.tormelin.Trace[])traces.toArray(new com.tormelin.Trace[0]);
				for (int i = 0; i < arr.Length; i++)
				{
					com.tormelin.ChangePackage wrapper = null;
					com.tormelin.Trace trace = arr[i];
					// The item can be either end of a trace; the opposite end counts only when it
					// is an internal link whose type is a change package.
					if (trace.getSource() != null && trace.getSource().getVMID() == item.getVMID())
					{
						// link is null when the target is missing or not internal, so the is-test
						// below fails and the trace is skipped.
						com.tormelin.ViewMember.Type link = trace.getTarget() == null || !trace.getTarget().isInternalLink() ? null : trace.getTarget().getType();
						if (link is com.tormelin.ChangePackage.Type)
						{
							wrapper = (com.tormelin.ChangePackage)trace.getTarget().toTormeLinItem();
							v.Add(wrapper);
						}
					}
					else if (trace.getTarget() != null && trace.getTarget().getVMID() == item.getVMID())
					{
						com.tormelin.ViewMember.Type link = trace.getSource() == null || !trace.getSource().isInternalLink() ? null : trace.getSource().getType();
						if (link is com.tormelin.ChangePackage.Type)
						{
							wrapper = (com.tormelin.ChangePackage)trace.getSource().toTormeLinItem();
							v.Add(wrapper);
						}
					}
				}
				return (com.tormelin.ChangePackage[])v.ToArray(typeof(com.tormelin.ChangePackage));
			}
			else
			{
				if (cc.isSourceSelected())
				{
					master = com.tormelin.Change.findSource(item);
				}
				else if (cc.isTargetSelected())
				{
					master = com.tormelin.Change.findTarget(item);
				}
			}
			com.elrevia.tormelin.gui.util.ObjectSet views = new com.elrevia.tormelin.gui.util.ObjectSet();
			com.elrevia.tormelin.gui.util.ObjectSet cps = new com.elrevia.tormelin.gui.util.ObjectSet();
			if (master != null && master.size() > 0)
			{
				master.getCache().refresh();
				com.tormelin.Change[] changes = (com.tormelin.Change[])master.toArray(new com.tormelin.Change[0]);
				// The ChangePackageID property is looked up once, before the loop, and then read
				// from every change.
				com.tormelin.Property prop = item.getServer().getTypes().CHANGE.getProperties().find("ChangePackageID");
				for (int i = 0; i < changes.Length; i++)
				{
					com.tormelin.Change change = changes[i];
					// Changes without a change type are ignored, the same rule
					// ChangeGroup.expandCollapse applies when it loads a group.
					if (change.getChangeType() != null)
					{
						com.tormelin.View view = change.getView();
						// Changes in missing or deleted views contribute no package.
						if (view == null || view.isDeleted())
						{
							continue;
						}
						if (!views.contains(view))
							views.add(view);
						com.tormelin.ChangePackage cp = (com.tormelin.ChangePackage)change.getValue(prop);
						// When the package reads as null, the view's change package cache is
						// refreshed and the value is read once more; a second null skips the
						// change.
						if (cp == null)
						{
							view.getChangePackages().getCache().refresh();
							cp = (com.tormelin.ChangePackage)change.getValue(prop);
						}
						if (cp != null)
							cps.add(cp);
					}
				}
			}
			// cps is a set, so each package appears once; the array follows the set's iteration
			// order.
			com.tormelin.ChangePackage[] changePackages = new com.tormelin.ChangePackage[cps.size()];
			com.elrevia.tormelin.gui.util.ObjectIterator i1 = cps.keys();
			int i2 = 0;
			while(i1.hasNext())
			{
				com.tormelin.ChangePackage cp = (com.tormelin.ChangePackage)i1.next();
				changePackages[i2++] = cp;
			}
			return changePackages;
		}

		private void getLinkedCPs(com.tormelin.Item item, com.elrevia.tormelin.gui.util.ObjectSet views, com.elrevia.tormelin.gui.util.ObjectSet cps)
		{
			com.elrevia.tormelin.gui.util.ObjectSet newCPs = new com.elrevia.tormelin.gui.util.ObjectSet();

			// gather traces
			com.tormelin.Application app = ServerConnectionsModel.getDefault().getApplication();
			LinkWrapper[] traces = LinkSupport.getTraces(item, app.getTraceFinder());
			com.tormelin.Type cpType = item.getServer().getTypes().CHANGE_PACKAGE;
			for (int i = 0; i < traces.Length; i++)
			{
				LinkWrapper wrapper = traces[i];
				object o = wrapper.getLinkObject();
				if (o != null && o is Trace)
				{
					Trace trace = (Trace)o;
					LinkValue opposite = LinkSupport.getOppositeLinkValue(trace, wrapper.isItemSourceOfLink());
					if (!opposite.isInternalLink())
					{
						continue;
					}
					if (opposite.getType() != cpType)
					{
						continue;
					}
					if (opposite.isInternalTo(item.getView()))
					{
						continue;
					}
					com.tormelin.ChangePackage cp = (com.tormelin.ChangePackage)SDKTypeUtils.toTormeLinItemOrNull(opposite);
					if (cp == null)
					{
						continue;
					}
					newCPs.add(cp);
				}
			}
			// done gathering additional CPs, add to original result list
			com.elrevia.tormelin.gui.util.ObjectIterator cpIter = newCPs.keys();
			while(cpIter.hasNext())
			{
				com.tormelin.ChangePackage cp = (com.tormelin.ChangePackage) cpIter.next();
				if (!cps.contains(cp))
					cps.add(cp);
			}
		}









		public virtual bool isShowGroups()
		{
			return m_showGroupRows;
		}

		public virtual ChangesTableModel.ChangeColumn[] getColumns()
		{
			return m_cols;
		}

		/// <summary>
		/// Returns null for change rows and for rows outside the table.
		/// </summary>
		public virtual com.tormelin.ChangePackage getChangePackageAtRow(int row)
		{
			object obj = getRowObject(row);
			if (!(obj is ChangesTableModel.ChangeGroup))
			{
				return null;
			}
			return ((ChangesTableModel.ChangeGroup)obj).cp;
		}

		/// <summary>
		/// Only group rows contribute, so the result can be shorter than rows.
		/// </summary>
		public virtual com.tormelin.ChangePackage[] getChangePackagesAtRows(int[] rows)
		{
			ArrayList cps = new ArrayList();
			for (int i = 0; i < rows.Length; i = i + 1)
			{
				int row = rows[i];
				object obj = getRowObject(row);
				if (obj is ChangesTableModel.ChangeGroup)
					cps.Add(((ChangesTableModel.ChangeGroup)obj).cp);
			}
			return (com.tormelin.ChangePackage[])cps.ToArray(typeof(com.tormelin.ChangePackage));
		}

		/// <summary>
		/// Only change rows contribute; group rows and out-of-range rows are skipped.
		/// </summary>
		public virtual com.tormelin.Change[] getChangesAtRows(int[] rows)
		{
			ArrayList changes = new ArrayList();
			for (int i = 0; i < rows.Length; i = i + 1)
			{
				int row = rows[i];
				object obj = getRowObject(row);
				if (obj is com.tormelin.Change)
					changes.Add(obj);
			}
			return (com.tormelin.Change[])changes.ToArray(typeof(com.tormelin.Change));
		}

		public virtual com.tormelin.Change getChangeAtRow(int row)
		{
			object obj = getRowObject(row);
			if (!(obj is com.tormelin.Change))
			{
				return null;
			}
			return (com.tormelin.Change)obj;
		}

		/// <summary>
		/// Walks the groups and counts rows: first the group row, if shown, then the changes of an
		/// expanded group. Example with group rows: A is expanded with 2 changes and B is
		/// collapsed. Row 0 is A, 1 is A.changes[0], 2 is A.changes[1], 3 is B, and 4 is null.
		/// Without group rows, only rows 0 and 1 exist. This counting must stay in step with
		/// getRowCount.
		/// </summary>
		public virtual object getRowObject(int row)
		{
			if (row >= 0)
			{
				int index = 0;
				for (int i = 0; i < m_changeGroups.Length; i = i + 1)
				{
					ChangesTableModel.ChangeGroup cg = m_changeGroups[i];
					if (m_showGroupRows)
					{
						if (index == row)
						{
							return cg;
						}
						index++;
					}
					if (cg.expanded)
					{
						// row is never below index here, because every earlier row was tested, so
						// row - index is a valid offset once it is under the length.
						if (row - index < cg.changes.Length)
						{
							return cg.changes[row - index];
						}
						index += cg.changes.Length;
					}
				}
			}
			return null;
		}

		public virtual int getColumnCount()
		{
			return m_cols.Length;
		}

		public virtual ITableColumn getTableColumn(int col)
		{
			return m_cols[col];
		}

		/// <summary>
		/// Counts rows with the same rules as getRowObject: one per group when group rows are
		/// shown, plus all changes of each expanded group.
		/// </summary>
		public virtual	int getRowCount()
		{
			int count = 0;
			for (int i = 0; i < m_changeGroups.Length; i = i + 1)
			{
				ChangesTableModel.ChangeGroup cg = m_changeGroups[i];
				if (m_showGroupRows)
				{
					count = count + 1;
				}
				if (cg.expanded)
				{
					count = count + cg.changes.Length;
				}
			}
			return count;
		}

		/// <summary>
		/// Only column index 3 gets an icon: the type icon of a Change row, cached by type name.
		/// Group rows have no item type and get null.
		/// </summary>
		public virtual com.elrevia.tormelin.gui.view.IconInfo getPropertyIcon(object o, int col)
		{
			IconInfo icon = null;
			if (col == 3)
			{
				com.tormelin.Type type = this.getItemType(o);
				if (type != null)
				{
					string typeName = type.getName();
					icon = (IconInfo)m_typeIcons.get(typeName);
					if (icon == null)
					{
						icon = com.elrevia.tormelin.gui.view.ItemIcons.getTypeIcon(type);
						m_typeIcons.put(typeName, icon);
					}
				}
			}
			return icon;
		}

		/// <summary>
		/// Returns null for anything but a Change, such as group rows.
		/// </summary>
		private com.tormelin.Type getItemType(object o)
		{
			com.tormelin.Type type = null;
			if (o is com.tormelin.Change)
			{
				com.tormelin.Change change = (com.tormelin.Change)o;
				type = change.getItemType();
			}
			return type;
		}

		/// <summary>
		/// The description the link value carries; an absent end shows an empty string.
		/// </summary>
		private static string getLinkValueDescription(com.tormelin.Type type, com.tormelin.LinkValue lv)
		{
			return lv == null ? "" : lv.getDescription();
		}

		/// <summary>
		/// A missing version shows as an empty string, so revision columns stay blank instead of
		/// failing.
		/// </summary>
		private string getItemRevision(com.tormelin.util.DotNotation dn)
		{
			return dn == null ? "" : dn.ToString();
		}

		/// <summary>
		/// Returns the packages in the current group order, which after setChangePackages is newest
		/// package first.
		/// </summary>
		public virtual com.tormelin.ChangePackage[] getChangePackages()
		{
			com.tormelin.ChangePackage[] changePackages = new com.tormelin.ChangePackage[m_changeGroups.Length];
			for (int i = 0; i < changePackages.Length; i = i + 1)
			{
				changePackages[i] = m_changeGroups[i].cp;
			}
			return changePackages;
		}

		/// <summary>
		/// Rebuilds all groups from the given packages; null or empty input leaves no groups. When
		/// group rows are hidden, every group is expanded and filtered by item. With more than one
		/// package, all changes are merged into the first group, and they can be cut down to the
		/// latest revision per target. Groups are then ordered by package creation time, newest
		/// first.
		/// </summary>
		public virtual void setChangePackages(com.tormelin.ChangePackage[] items)
		{
			if (items != null && items.Length > 0)
			{
				com.tormelin.ChangePackageCollection cps = new com.tormelin.ChangePackageCollection(items);
				// Populates the caches for all packages and for their changes in one step, before
				// the groups read them one at a time.
				cps.getCache().populate();
				cps.getChangeCache().populate();
				m_changeGroups = new ChangesTableModel.ChangeGroup[items.Length];
				if (items.Length > 0)
				{
					for (int i = 0; i < items.Length; i = i + 1)
					{
						m_changeGroups[i] = new ChangesTableModel.ChangeGroup(this, items[i]);
						// A collapsed group adds no rows when group rows are hidden, so each group
						// is expanded here, which loads its changes.
						if (!m_showGroupRows)
						{
							m_changeGroups[i].expandCollapse();
						}
					}
					// remove any changes whose target is the selected item
					if (!m_showGroupRows)
					{
						// Needs setItem to have been called first; with no item, nothing is
						// removed.
						if (item != null)
						{
							for (int i = 0; i < m_changeGroups.Length; i = i + 1)
							{
								// The changes are copied into a ChangeCollection so they can be
								// removed through its iterator; they are then written back through
								// setChanges, which also re-sorts them.
								com.tormelin.ChangeCollection cc = new com.tormelin.ChangeCollection();
								com.tormelin.Change[] changes = m_changeGroups[i].changes;
								for (int j = 0; j < changes.Length; j = j + 1)
									cc.add(changes[j]);
								java.util.Iterator it = cc.iterator();
								while(it.hasNext())
								{
									com.tormelin.Change change = (com.tormelin.Change)it.next();
									if (change.getTargetLink().getVMID() == item.getVMID())
										it.remove();
								}
								m_changeGroups[i].setChanges((com.tormelin.Change[])cc.toArray(new com.tormelin.Change[0]));
							}
						}
						// With two or more packages, every change moves into the first group and
						// the other groups are emptied, so the table shows one combined list. With
						// a single package nothing moves.
						if (m_changeGroups.Length > 1)
						{
							com.tormelin.ChangeCollection allChanges = new com.tormelin.ChangeCollection();
							allChanges = new com.tormelin.ChangeCollection();
							for (int i = 0; i < m_changeGroups.Length; i = i + 1)
							{
								if (m_changeGroups[i].changes != null)
									allChanges.addAll(m_changeGroups[i].changes);
								m_changeGroups[i].setChanges(new com.tormelin.Change[0]);
							}
							// Keeps one change per target VMID. A later change replaces the kept
							// one only when its target version compares as exactly 1 above it, and
							// the replacement is appended at the end. Example: X (target T, 1.2),
							// Y (T, 1.3), Z (U, 1.1) gives [X], then [Y], then [Y, Z].
							if (showLatestRevisionsOnly == true)
							{
								com.tormelin.ChangeCollection latestChanges = new com.tormelin.ChangeCollection();
								for (int i = 0; i < allChanges.size(); i++)
								{
									com.tormelin.Change ch = (com.tormelin.Change)allChanges.get(i);
									if (latestChanges.isEmpty())
										latestChanges.add(ch);
									else
									{
										bool found = false;
										for (int j = 0; j < latestChanges.size(); j++)
										{
											com.tormelin.Change l_ch = (com.tormelin.Change)latestChanges.get(j);
											if (ch.getTargetLink().getVMID() == l_ch.getTargetLink().getVMID())
											{
												found = true;
												if (ch.getTargetVersion().compareTo(l_ch.getTargetVersion()) == 1)
												{
													latestChanges.remove(l_ch);
													latestChanges.add(ch);
													break;
												}
											}
										}
										if (!found)
											latestChanges.add(ch);
									}
								}
								allChanges = latestChanges;
							}
							com.tormelin.Change[] changes = (com.tormelin.Change[])allChanges.toArray(new com.tormelin.Change[0]);
							// setChanges sorts the merged list by the current sort column.
							m_changeGroups[0].setChanges(changes);
						}
					}
					// sortRecent negates the comparison of creation times, so the newest package
					// ends up first.
					com.tormelin.util.SortCompare tableCPComp = new sortRecent(this);
					QuickSort.sortArray(m_changeGroups, tableCPComp);
				}
			}
			else
			{
				m_changeGroups = new ChangesTableModel.ChangeGroup[0];
			}
		}

		/// <summary>
		/// Builds m_cols. Saved entries come first, in saved order and with their saved widths; the
		/// SORT_COLUMN entry is decoded into the sort state instead. Known columns missing from the
		/// saved layout are appended in m_column_names order with width -1. Example: saved view 120
		/// and sort column 102 give the view column first at width 120, sort column index 2
		/// ascending, and the remaining 13 columns after it.
		/// </summary>
		private void setupColumns()
		{
			XMLHistoryColumnManager manager = XMLHistoryColumnManager.getDefault();
			try
			{
				manager.reloadIfNeeded();
			}
			catch (java.io.IOException e)
			{
				// A failed reload escapes from the constructor as a NestedException.
				throw new NestedException(e);
			}
			HistoryColumnInfo[] savedColumns = manager.getColumns(className, CHANGE_TYPE);
			com.elrevia.tormelin.gui.util.ObjectList allColumns = new com.elrevia.tormelin.gui.util.ObjectList();
			com.elrevia.tormelin.gui.util.ObjectList idsUsed = new com.elrevia.tormelin.gui.util.ObjectList();
			if (savedColumns != null)
			{
				for (int i = 0; i < savedColumns.Length; i = i + 1)
				{
					HistoryColumnInfo cInfo = savedColumns[i];
					string name = cInfo.getColumnName();
					if (SORT_COLUMN.Equals(name))
					{
						int width = cInfo.getWidth();
						// Decodes the sort state: 104 means column 4 ascending, and 4 means column
						// 4 descending, since m_ascending starts false.
						if (width >= ASCENDING_OFFSET)
						{
							width -= ASCENDING_OFFSET;
							m_ascending = true;
						}
						m_sortedColumn = width;
					}
					else 
					{
						try
						{
							idsUsed.add(name);
							// createColumn throws for a name that is not in m_column_names; the
							// catch logs it at debug level and the entry is dropped.
							ChangesTableModel.ChangeColumn column = createColumn(name);
							column.setWidth(cInfo.getWidth());
							allColumns.add(column);
						}
						catch (System.Exception e)
						{
							m_logger.debug("could not identify column "+name,e);
						}
					}
				}
			}
			for (int j = 0; j < m_column_names.Length; j = j + 1)
			{
				string id = m_column_names[j][0];
				if (!idsUsed.contains(id))
					allColumns.add(createColumn(id));
			}
			m_cols = new ChangesTableModel.ChangeColumn[allColumns.size()];
			allColumns.toArray(m_cols);
		}


		/// <summary>
		/// Saves the given columns' IDs and widths in the given order, plus a trailing SORT_COLUMN
		/// entry when a sort is active. Any failure is logged as a warning and not rethrown.
		/// </summary>
		public virtual void saveColumnState(ChangesTableModel.ChangeColumn[] cols)
		{
			try
			{
				// Adds one extra slot for the sort entry only when a column is sorted.
				int size = cols.Length + (m_sortedColumn == -1 ? 0 : 1);
				HistoryColumnInfo[] save = new HistoryColumnInfo[size];
				for (int i = 0; i < cols.Length; i = i + 1)
				{
					ChangesTableModel.ChangeColumn col = cols[i];
					save[i] = new HistoryColumnInfo(col.getColumnID(), col.getWidth());
				}
				if (m_sortedColumn != -1)
				{
					// Encodes the sort state: column 2 ascending is saved as 102, and descending
					// as 2.
					int width = m_sortedColumn;
					if (m_ascending)
					{
						width += ASCENDING_OFFSET;
					}
					save[cols.Length] = new HistoryColumnInfo(SORT_COLUMN, width);
				}
				XMLHistoryColumnManager manager = XMLHistoryColumnManager.getDefault();

				manager.saveColumns(className, CHANGE_TYPE, save);
			}
			catch (System.Exception e)
			{
				m_logger.warn("problem saving Change viewer columns",e);
			}
		}

		/// <summary>
		/// Searches m_column_names from the end for the ID. With no match, i reaches -1 and the
		/// array access below throws IndexOutOfRangeException. The final null is reached only by a
		/// listed ID that has no branch here.
		/// </summary>
		private ChangesTableModel.ChangeColumn createColumn(string columnID)
		{
			int i = m_column_names.Length;
			do
			{
				i = i - 1;
			}
			while (i >= 0 && !columnID.Equals(m_column_names[i][0]));
			string nameRes = m_column_names[i][1];
			if (columnID.Equals(COL_CREATED_BY))
			{
				return new ChangesTableModel.CreatedByColumn(this, columnID, nameRes);
			}
			if (columnID.Equals(COL_CREATED_ON))
			{
				return new ChangesTableModel.CreatedOnColumn(this, columnID, nameRes);
			}
			if (columnID.Equals(COL_VIEW))
			{
				return new ChangesTableModel.ViewColumn(this, columnID, nameRes);
			}
			if (columnID.Equals(COL_ITEM_TYPE))
			{
				return new ChangesTableModel.ItemTypeColumn(this, columnID, nameRes);
			}
			if (columnID.Equals(COL_SOURCE_DESCR))
			{
				return new ChangesTableModel.SourceDescriptionColumn(this, columnID, nameRes);
			}
			if (columnID.Equals(COL_TARGET_DESCR))
			{
				return new ChangesTableModel.TargetDescriptionColumn(this, columnID, nameRes);
			}
			if (columnID.Equals(COL_SOURCE_REV))
			{
				return new ChangesTableModel.SourceRevisionColumn(this, columnID, nameRes);
			}
			if (columnID.Equals(COL_TARGET_REV))
			{
				return new ChangesTableModel.TargetRevisionColumn(this, columnID, nameRes);
			}
			if (columnID.Equals(COL_CHANGE_TYPE))
			{
				return new ChangesTableModel.ChangeTypeColumn(this, columnID, nameRes);
			}
			if (columnID.Equals(COL_ACTION))
			{
				return new ChangesTableModel.ActionColumn(this, columnID, nameRes);
			}
			if (columnID.Equals(COL_ENABLED))
			{
				return new ChangesTableModel.EnabledColumn(this, columnID, nameRes);
			}
			if (columnID.Equals(COL_SOURCE_FOLDER_PATH))
			{
				return new ChangesTableModel.SourceFolderPathColumn(this, columnID, nameRes);
			}
			if (columnID.Equals(COL_TARGET_FOLDER_PATH))
			{
				return new ChangesTableModel.TargetFolderPathColumn(this, columnID, nameRes);
			}
			if (columnID.Equals(COL_TARGET_ITEM_COMMENT))
			{
				return new ChangesTableModel.TargetItemCommentColumn(this, columnID, nameRes);
			}
			return null;
		}

		/// <summary>
		/// Sets the sort state directly and re-sorts the changes inside every group; the order of
		/// the groups themselves does not change.
		/// </summary>
		public virtual	void sort(int column, bool ascending)
		{
			m_sortedColumn = column;
			m_ascending = ascending;
			doSort();
		}

		/// <summary>
		/// A new column starts ascending, and the same column again toggles direction: sort(2) on
		/// an unsorted table gives ascending, and a second sort(2) gives descending.
		/// </summary>
		public virtual	void sort(int column)
		{
			if (column != m_sortedColumn)
			{
				m_sortedColumn = column;
				m_ascending = true;
			}
			else
			{
				m_ascending ^= true;
			}
			doSort();
		}

		public virtual bool isGroup(object o)
		{
			return o is ChangesTableModel.ChangeGroup;
		}

		public virtual	bool isExpanded(object o)
		{
			return o is ChangesTableModel.ChangeGroup && ((ChangesTableModel.ChangeGroup)o).expanded ? true : false;
		}

		/// <summary>
		/// Anything that is not a group is ignored. The first expansion of a group loads its
		/// changes from the server.
		/// </summary>
		public virtual	void expandCollapse(object o)
		{
			if (o is ChangesTableModel.ChangeGroup)
			{
				((ChangesTableModel.ChangeGroup)o).expandCollapse();
			}
		}

		/// <summary>
		/// Only the changes within each group are reordered; groups keep their creation-time order
		/// from setChangePackages.
		/// </summary>
		private void doSort()
		{
			for (int i = 0; i < m_changeGroups.Length; i = i + 1)
			{
				m_changeGroups[i].sort();
			}
		}

		/// <summary>
		/// Returns 1 for ascending and -1 for descending on the sorted column, and 0 for every
		/// other column or when nothing is sorted.
		/// </summary>
		public virtual	int getSortDirection(int column)
		{
			if (column == m_sortedColumn)
			{
				return !m_ascending ? -1 : 1;
			}
			return 0;
		}

		/// <summary>
		/// Read only by setChangePackages, so it must be set before that call to filter out changes
		/// targeting this item.
		/// </summary>
		public virtual void setItem(com.tormelin.Item item)
		{
			this.item = item;
		}

		/// <summary>
		/// Affects only the next setChangePackages call, and only when group rows are hidden and
		/// more than one package is given.
		/// </summary>
		public virtual void setShowLatestRevisionsOnly(bool selected)
		{
			showLatestRevisionsOnly = selected;
		}

		/// <summary>
		/// Base of every column. Subclasses supply the text for Change rows; group rows show the
		/// package's display name in every column, and any other object shows an empty string.
		/// </summary>
		public abstract class ChangeColumn : AbstractTableColumn
		{
			private string m_name;

			private string m_ID;

			/// <summary>
			/// Stays -1 until setWidth is called; setupColumns sets it only for columns found in
			/// the saved layout.
			/// </summary>
			private int m_width = -1;

			private ChangesTableModel m_model;

			public abstract string getChangeDisplayValue(com.tormelin.Change c);

			public ChangeColumn(ChangesTableModel model, string ID, string nameRes) : base()
			{
				m_model = model;
				m_ID = ID;
				// The display name is resolved from resources once, when the column is built.
				m_name = Res.getString(nameRes);
			}

			public virtual string getColumnID()
			{
				return m_ID;
			}

			public override string getColumnDisplayName()
			{
				return m_name;
			}

			public override string getDisplayValue(object o)
			{
				if (o is com.tormelin.Change)
				{
					return getChangeDisplayValue((com.tormelin.Change)o);
				}
				if (o is ChangesTableModel.ChangeGroup)
				{
					return o.ToString();
				}
				return "";
			}

			/// <summary>
			/// True sends sorting to a creation-time comparison instead of a comparison of display
			/// text.
			/// </summary>
			public virtual	bool isTimeColumn()
			{
				return false;
			}

			public virtual	int getWidth()
			{
				return m_width;
			}

			public virtual	void setWidth(int w)
			{
				m_width = w;
			}

			/// <summary>
			/// Only group rows get an icon here, chosen by expanded state; with table icons off, a
			/// collapsed group returns null. Change rows get null unless a subclass overrides this.
			/// </summary>
			public override com.elrevia.tormelin.gui.view.IconInfo getIcon(object o)
			{
				IconInfo icon = null;
				if (o is ChangesTableModel.ChangeGroup)
				{
					ChangesTableModel.ChangeGroup cg = (ChangesTableModel.ChangeGroup)o;
					if (cg.expanded)
					{
						icon = new IconInfo("group_ex.gif");
					}
					else
					{
						icon = new IconInfo("group_unex.gif");
						if (!m_model.m_useIconsInTable)
						{
							return null;
						}
					}
				}
				return icon;
			}


		}

		/// <summary>
		/// One change package and its changes. changes stays null until the first expansion or a
		/// setChanges call, and expanded starts false.
		/// </summary>
		private class ChangeGroup
		{
			public com.tormelin.ChangePackage cp;

			public com.tormelin.Change[] changes;

			public bool expanded;

			private ChangesTableModel m_model;

			public ChangeGroup(ChangesTableModel model, com.tormelin.ChangePackage item)
			{
				m_model = model;
				cp = item;
			}

			public override string ToString()
			{
				return cp.getDisplayName();
			}

			/// <summary>
			/// Replaces the change list and sorts it at once with the model's current sort state.
			/// </summary>
			public virtual void setChanges(com.tormelin.Change[] forceChanges)
			{
				changes = forceChanges;
				sort();
			}

			/// <summary>
			/// Does nothing when the list is null or empty or no column is sorted. Time columns
			/// compare creation times; other columns compare display text through L10N.sort. The
			/// list is always sorted ascending first and reversed afterwards for descending.
			/// </summary>
			public virtual void sort()
			{
				if (changes != null && m_model.m_sortedColumn != -1 && changes.Length > 0)
				{
					ChangesTableModel.ChangeColumn cc = m_model.m_cols[m_model.m_sortedColumn];
					if (cc.isTimeColumn())
					{
						com.tormelin.util.SortCompare comp = new timeSort(this);
						QuickSort.sortArray(changes, comp);
					}
					else
					{
						com.elrevia.tormelin.gui.model.StringView sv = new sView(this, cc);
						L10N.sort(changes, sv);
					}
					if (!m_model.m_ascending)
					{
						// Reverses in place by swapping from both ends inward: 5 items swap (0,4)
						// and (1,3), and the middle item stays.
						for (int i = 0, j = changes.Length - 1; i < j; i = i + 1, j = j - 1)
						{
							com.tormelin.Change temp = changes[i];
							changes[i] = changes[j];
							changes[j] = temp;
						}
					}
				}
			}

			/// <summary>
			/// Toggles the expanded state. Changes are loaded only when none are held yet, so later
			/// toggles reuse the list and do not overwrite a list set through setChanges. Changes
			/// without a change type are left out.
			/// </summary>
			public virtual	void expandCollapse()
			{
				expanded ^= true;
				if (expanded && changes == null)
				{
					com.tormelin.ChangeCollection cc = cp.getChanges();
					cc.getCache().refresh();
					com.elrevia.tormelin.gui.util.ObjectList list = new com.elrevia.tormelin.gui.util.ObjectList(cc.size());
					com.tormelin.Change[] arr = new com.tormelin.Change[cc.size()];
					cc.toArray(arr);
					for (int i = 0; i < arr.Length; i = i + 1)
					{
						if (arr[i].getChangeType() != null)
						{
							list.add(arr[i]);
						}
					}
					changes = new com.tormelin.Change[list.size()];
					list.toArray(changes);
					sort();
				}
			}
		}
		/// <summary>
		/// Orders groups by their package's creation time; the negated result puts the newest
		/// first.
		/// </summary>
		public class sortRecent : com.tormelin.util.SortCompare
		{
			private ChangesTableModel m_model;

			public sortRecent(ChangesTableModel model)
			{
				this.m_model = model;
			}

			public virtual int compare(object a, object b)
			{
				com.tormelin.util.DateTime dt1 = ((LiveObject)((ChangesTableModel.ChangeGroup)a).cp).getCreatedTime();
				com.tormelin.util.DateTime dt2 = ((LiveObject)((ChangesTableModel.ChangeGroup)b).cp).getCreatedTime();
				return -dt1.compareTo(dt2);
			}
		}



		/// <summary>
		/// Orders changes by creation time, oldest first; ChangeGroup.sort reverses the result for
		/// descending.
		/// </summary>
		private class timeSort : com.tormelin.util.SortCompare
		{
			private ChangesTableModel.ChangeGroup group;

			public timeSort(ChangesTableModel.ChangeGroup group)
			{
				this.group = group;
			}

			public virtual int compare(object a, object b)
			{
				com.tormelin.util.DateTime dt1 = ((LiveObject)(com.tormelin.Change)a).getCreatedTime();
				com.tormelin.util.DateTime dt2 = ((LiveObject)(com.tormelin.Change)b).getCreatedTime();
				return dt1.compareTo(dt2);
			}
		}

		/// <summary>
		/// Lets L10N.sort compare changes by the text a column displays for them.
		/// </summary>
		private class sView : com.elrevia.tormelin.gui.model.StringView
		{
			public readonly ChangesTableModel.ChangeColumn COLUMN;

			private ChangesTableModel.ChangeGroup group;

			public virtual string getText(object a)
			{
				return COLUMN.getChangeDisplayValue((com.tormelin.Change)a);
			}

			public sView(ChangesTableModel.ChangeGroup group, ChangesTableModel.ChangeColumn col)
			{
				this.group = group;
				COLUMN = col;
			}
		}
		/// <summary>
		/// Shows the name of the user who created the change.
		/// </summary>
		public class CreatedByColumn : ChangesTableModel.ChangeColumn
		{
			public override string getChangeDisplayValue(com.tormelin.Change c)
			{
				return c.getCreatedBy().getName();
			}

			public CreatedByColumn(ChangesTableModel model, string dummy0, string dummy1) : base(model, dummy0, dummy1)
			{
			}

		}

		/// <summary>
		/// Its isTimeColumn override makes sorting compare creation times, not the formatted text.
		/// </summary>
		public class CreatedOnColumn : ChangesTableModel.ChangeColumn
		{
			public override string getChangeDisplayValue(com.tormelin.Change c)
			{
				return SDKDisplayNames.getTimeDisplay(c.getCreatedTime());
			}

			public override bool isTimeColumn()
			{
				return true;
			}

			public CreatedOnColumn(ChangesTableModel model, string dummy0, string dummy1) : base(model, dummy0, dummy1)
			{
			}
		}

		/// <summary>
		/// Shows the view's display name, resolved from the change's server and view ID.
		/// </summary>
		public class ViewColumn : ChangesTableModel.ChangeColumn
		{
			/// <param name="c">the Change whose value will be returned</param>
			public override string getChangeDisplayValue(com.tormelin.Change c)
			{
				return SDKDisplayNames.getViewName(c.getServer(), c.getView().getID(), false);
			}

			public ViewColumn(ChangesTableModel model, string dummy0, string dummy1) : base(model, dummy0, dummy1)
			{
			}
		}
		/// <summary>
		/// Shows the display name of the change's item type. Its getIcon replaces the group icons
		/// with the type icon from the model's shared cache, so group rows get no icon in this
		/// column.
		/// </summary>
		public class ItemTypeColumn : ChangesTableModel.ChangeColumn
		{
			/// <summary>
			/// A separate reference to the model, because the base class keeps its own one private.
			/// </summary>
			private ChangesTableModel m_model;

			/// <param name="c">the Change whose value will be returned</param>
			public override string getChangeDisplayValue(com.tormelin.Change c)
			{
				com.tormelin.Type type = m_model.getItemType(c);
				return type == null ? "" : type.getDisplayName();
			}

			public override com.elrevia.tormelin.gui.view.IconInfo getIcon(object o)
			{
				com.elrevia.tormelin.gui.view.IconInfo icon = null;
				com.tormelin.Type type = m_model.getItemType(o);
				if (type != null)
				{
					string typeName = type.getName();
					icon = (com.elrevia.tormelin.gui.view.IconInfo)m_model.m_typeIcons.get(typeName);
					if (icon == null)
					{
						icon = com.elrevia.tormelin.gui.view.ItemIcons.getTypeIcon(type);
						m_model.m_typeIcons.put(typeName, icon);
					}
				}
				return icon;
			}

			public ItemTypeColumn(ChangesTableModel model, string dummy0, string dummy1) : base(model, dummy0, dummy1)
			{
				m_model = model;
			}
		}

		/// <summary>
		/// Shows the source link's description, or an empty string when there is no source link.
		/// </summary>
		public class SourceDescriptionColumn : ChangesTableModel.ChangeColumn
		{
			/// <param name="c">the Change whose value will be returned</param>
			public override string getChangeDisplayValue(com.tormelin.Change c)
			{
				return getLinkValueDescription(c.getType(), c.getSourceLink());
			}

			public SourceDescriptionColumn(ChangesTableModel model, string dummy0, string dummy1) : base(model, dummy0, dummy1)
			{
			}
		}

		/// <summary>
		/// Shows the target link's description, or an empty string when there is no target link.
		/// </summary>
		public class TargetDescriptionColumn : ChangesTableModel.ChangeColumn
		{
			/// <param name="c">the Change whose value will be returned</param>
			public override string getChangeDisplayValue(com.tormelin.Change c)
			{
				return getLinkValueDescription(c.getType(), c.getTargetLink());
			}

			public TargetDescriptionColumn(ChangesTableModel model, string dummy0, string dummy1) : base(model, dummy0, dummy1)
			{
			}
		}


		/// <summary>
		/// Shows the source version as text, or empty when it is missing.
		/// </summary>
		public class SourceRevisionColumn : ChangesTableModel.ChangeColumn
		{
			private ChangesTableModel m_model;

			/// <param name="c">the Change whose value will be returned</param>
			public override string getChangeDisplayValue(com.tormelin.Change c)
			{
				return m_model.getItemRevision(c.getSourceVersion());
			}

			public SourceRevisionColumn(ChangesTableModel model, string dummy0, string dummy1) : base(model, dummy0, dummy1)
			{
				m_model = model;
			}
		}

		/// <summary>
		/// Shows the target version as text, or empty when it is missing.
		/// </summary>
		public class TargetRevisionColumn : ChangesTableModel.ChangeColumn
		{
			private ChangesTableModel m_model;

			/// <param name="c">the Change whose value will be returned</param>
			public override string getChangeDisplayValue(com.tormelin.Change c)
			{
				return m_model.getItemRevision(c.getTargetVersion());
			}

			public TargetRevisionColumn(ChangesTableModel model, string dummy0, string dummy1) : base(model, dummy0, dummy1)
			{
				m_model = model;
			}
		}

		/// <summary>
		/// Shows the change type's display name, or an empty string when the type is null.
		/// </summary>
		public class ChangeTypeColumn : ChangesTableModel.ChangeColumn
		{
			/// <param name="c">the Change whose value will be returned</param>
			public override string getChangeDisplayValue(com.tormelin.Change c)
			{
				com.tormelin.Change.ChangeType ct = c.getChangeType();
				return ct == null ? "" : ct.getDisplayName();
			}

			public ChangeTypeColumn(ChangesTableModel model, string dummy0, string dummy1) : base(model, dummy0, dummy1)
			{
			}
		}

		/// <summary>
		/// Shows the commit action's display name, or an empty string when none is set.
		/// </summary>
		public class ActionColumn : ChangesTableModel.ChangeColumn
		{
			/// <param name="c">the Change whose value will be returned</param>
			public override string getChangeDisplayValue(com.tormelin.Change c)
			{
				com.tormelin.Change.CommitAction ct = c.getCommitAction();
				return ct == null ? "" : ct.getDisplayName();
			}

			public ActionColumn(ChangesTableModel model, string dummy0, string dummy1) : base(model, dummy0, dummy1)
			{
			}
		}

		/// <summary>
		/// Shows the localized yes or no text for the change's enabled flag.
		/// </summary>
		public class EnabledColumn : ChangesTableModel.ChangeColumn
		{
			/// <param name="c">the Change whose value will be returned</param>
			public override string getChangeDisplayValue(com.tormelin.Change c)
			{
				if (c.isEnabled())
				{
					return Res.getString(ResIDs.CHANGE_VIEWER_YES_COLUMN_VALUE);
				}
				else
				{
					return Res.getString(ResIDs.CHANGE_VIEWER_NO_COLUMN_VALUE);
				}
			}

			public EnabledColumn(ChangesTableModel model, string dummy0, string dummy1) : base(model, dummy0, dummy1)
			{
			}
		}

		/// <summary>
		/// Shows the source item's parent folder hierarchy, or empty when there is no source item.
		/// </summary>
		public class SourceFolderPathColumn : ChangesTableModel.ChangeColumn
		{
			/// <param name="c">the Change whose value will be returned</param>
			public override string getChangeDisplayValue(com.tormelin.Change c)
			{
				return c.getSourceItem() == null ? "" : c.getSourceItem().getParentFolderHierarchy();
			}

			public SourceFolderPathColumn(ChangesTableModel model, string dummy0, string dummy1) : base(model, dummy0, dummy1)
			{
			}
		}

		/// <summary>
		/// Shows the target item's parent folder hierarchy, or empty when there is no target item.
		/// </summary>
		public class TargetFolderPathColumn : ChangesTableModel.ChangeColumn
		{
			/// <param name="c">the Change whose value will be returned</param>
			public override string getChangeDisplayValue(com.tormelin.Change c)
			{
				return c.getTargetItem() == null ? "" : c.getTargetItem().getParentFolderHierarchy();
			}

			public TargetFolderPathColumn(ChangesTableModel model, string dummy0, string dummy1) : base(model, dummy0, dummy1)
			{
			}
		}

		/// <summary>
		/// Shows the target item's comment, or empty when there is no target item.
		/// </summary>
		public class TargetItemCommentColumn : ChangesTableModel.ChangeColumn
		{
			/// <param name="c">the Change whose value will be returned</param>
			public override string getChangeDisplayValue(com.tormelin.Change c)
			{
				return c.getTargetItem() == null ? "" : c.getTargetItem().getComment();
			}

			public TargetItemCommentColumn(ChangesTableModel model, string dummy0, string dummy1) : base(model, dummy0, dummy1)
			{
			}
		}
	}
}
