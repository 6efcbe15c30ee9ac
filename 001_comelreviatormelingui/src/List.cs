using System;
using System.ComponentModel;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;

using java.io;
using java.net;
using java.util;
using java.text;
using java.lang;


namespace com.elrevia.tormelin.gui
{
	/**
	 * <p>This is a non-editable list view with support for data controllers and a renderer.  It is a {@link Table}
	 * with a single column, and works and is used as a table internally.  Set the controller and then
	 * forward data change events for the data onto the table.  These are the same as the events you
	 * would send for a regular {@link Table}.
	 */
	public class List : Table, SizableComponent
	{
		private ListRenderer m_renderer;
		private ListDataModel m_dataModel;

		//---------- List constructors ----------
		public List()
		{
			// Cleared first so the setters below start from no data model; the constructor
			// installs the default model right after the renderer.
			m_dataModel = null;
			// The renderer is set before any data, since row text and icons are read through it.
			setListRenderer(new DefaultListRenderer());
			setListDataModel(new DefaultListDataModel());
			setColumnHeadersVisible(false);
			setColumnAutoWidth(true);

			//create an internal table model
			com.elrevia.tormelin.gui.model.ITableModel tm = new ListModelMasher(this);
			//install this model into its parent
			setModel(tm);
		}

		//---------- List delegates: disable parent Table selection ----------
		public override void startSelection()
		{
		}
		/// <summary>
		/// Selection gathering is emptied out, so the list never reports a selection through the
		/// Table selection path.
		/// </summary>
		public override void gatherSelection(object o)
		{
		}
		public override void endSelection()
		{
		}


		//---------- List: private table model enclosure: maps a single column, multiple rows into ITableModel's multiple columns,single row ----------
		/** <p>This inner class maps a single column, multiple-rows
		 * ListDataModel API model into the TormeLin Table's multiple column,
		 * single-rows table model.</p>.
		 */
		/// <exclude/>
		public class ListModelMasher : com.elrevia.tormelin.gui.model.ITableModel
		{
			//---------- ListModelMasher private properties ----------
			private List m_list = null;

			//---------- ListModelMasher constructors ----------
			public ListModelMasher(List list)
			{
				m_list = list;
				m_column = null;
			}

			//---------- ListModelMasher public methods ----------
			public virtual int getRowCount()
			{
				// A null data model reads as an empty list, so the table draws no rows instead of
				// failing.
				if (m_list.m_dataModel != null)
					return m_list.m_dataModel.getSize();
				else
					return 0;
			}
			public virtual int getColumnCount()
			{
				return 1;
			}
			public virtual com.elrevia.tormelin.gui.model.ITableColumn getTableColumn(int col)
			{
				// One column object is created lazily and shared for every column index, since the
				// list only ever has one column.
				if (m_column == null)
					m_column = new ListModelMasher_ListTableColumn(this);
				return m_column;
			}
			public virtual object getRowObject(int row)
			{
				// Out-of-range or negative rows give null rather than reaching the data model.
				if (m_list.m_dataModel != null && row >= 0 && row < getRowCount())
					return m_list.m_dataModel.getItemAt(row);
				else
					return null;
			}

			//---------- ITableColumn Adapter for ListModelMasher ----------
			private com.elrevia.tormelin.gui.model.ITableColumn m_column;
			/// <exclude/>
			public class ListModelMasher_ListTableColumn : com.elrevia.tormelin.gui.model.ITableColumn
			{
				[EditorBrowsable(EditorBrowsableState.Never)]
				private ListModelMasher m_masher = null;

				//---------- Table private model enclosure: ITableColumn constructor(s) ----------
				public ListModelMasher_ListTableColumn(ListModelMasher masher)
				{
					m_masher = masher;
				}

				//---------- ITableColumn implementation: ListModelMasher_ListTableColumn methods ----------
				public virtual string getDisplayValue(object rowObject)
				{
					// Row text always comes from the list's current renderer, so swapping the
					// renderer changes what is shown after the next structure change.
					return m_masher.m_list.m_renderer.getDisplayText(rowObject);
				}
				public virtual string getColumnDisplayName()
				{
					// Column headers are hidden in the constructor, so this name is never
					// displayed.
					return "EMPTY";
				}
				public virtual com.elrevia.tormelin.gui.model.HAlign getHorizontalAlignment()
				{
					return com.elrevia.tormelin.gui.model.HAlign.LEADING;
				}
				public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(object rowObject)
				{
					return m_masher.m_list.m_renderer.getIcon(rowObject);
				}
				public virtual bool isBold(object rowObject)
				{
					return false;
				}
			};//ListModelMasher_ListTableColumn
		};//ListModelMasher

		//---------- List public methods ----------
		public virtual void setListData(object [] array)
		{
			// Each setter replaces the model and fires a structure change so the table rereads row
			// count and text.
			m_dataModel = new DefaultListDataModel(array);
			fireStructureChanged();
		}
		public virtual void setListData(Vector vector)
		{
			m_dataModel = new DefaultListDataModel(vector);
			fireStructureChanged();
		}
		public virtual void setListDataModel(ListDataModel m)
		{
			m_dataModel = m;
			fireStructureChanged();
		}
		public virtual ListDataModel getListDataModel() { return m_dataModel; }
		public virtual void setListRenderer(ListRenderer r)
		{
			// A null renderer is ignored and the previous one kept, because row text and preferred
			// width both call the renderer without a null check.
			if (r != null)
				m_renderer = r;
			fireStructureChanged();
		}
		public virtual ListRenderer getListRenderer() { return m_renderer; }
		public virtual Size getPreferredSize()
		{
			// Falls back to the current size when there is no data model or measuring fails.
			Size rtn = Size;

			Graphics g = null;
			try
			{
				g = this.CreateGraphics();
				Font f = this.Font;
				int maxWidth = 0;
				if (m_dataModel != null)
				{
					int size = m_dataModel.getSize();
					for (int i = 0; i < size; i++)
					{
						object value = m_dataModel.getItemAt(i);
						string s = m_renderer.getDisplayText(value);
						// Width is the measured text width truncated to whole pixels.
						int width = com.ms.vjsharp.util.Utilities.floatToInt(g.MeasureString(s, f).Width);
						com.elrevia.tormelin.gui.view.IconInfo icon = m_renderer.getIcon(value);
						if (icon != null)
						{
							Image ico = IconCache.getIcon(icon);
							if (ico != null)
							width += ico.Width + 2;//add icon width + space
						}
						if (width > maxWidth)
							maxWidth = width;
					}
					// Only the width follows the content; the height stays at the current height.
					// An empty model gives width 0.
					return new Size(maxWidth, Size.Height);
				}
			}
			catch(System.Exception exc)
			{
				// Measuring errors are swallowed and the current size returned.
				Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(exc);
			}
			finally
			{
				// The Graphics object from CreateGraphics is disposed here on every path.
				if (g != null)
					g.Dispose();
			}

			return rtn;
		}
	}
}      //namespace com.elrevia.tormelin.gui
