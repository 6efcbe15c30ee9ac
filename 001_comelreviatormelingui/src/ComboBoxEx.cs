/*
 * Drop-down list that shows the rows of an ITableModel, drawing each item with the icon and
 * display text from one chosen column. setTableModel copies the model's row objects into Items,
 * and resetFromModel must run again whenever the model changes. setTableColumn picks the column
 * used by both drawing and sizing; it defaults to 0. getPreferredSize measures every row to find
 * the widest.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui
{
	public class ComboBoxEx:ComboBox, SizableComponent
	{
		public ITableModel m_model;
		private int m_column;

		public ComboBoxEx():base()
		{
			m_model = null;
			m_column = 0;
			// Owner drawing routes every item through OnDrawItem, and DropDownList stops the user
			// from typing free text.
			this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.DropDownStyle = ComboBoxStyle.DropDownList;
		}
		
		public virtual void  setTableModel(ITableModel model)
		{
			m_model = model;
			resetFromModel();
		}
		
		public virtual void  setTableColumn(int col)
		{
			m_column = col;
		}
		
		public virtual void  resetFromModel()
		{
			// BeginUpdate and EndUpdate suspend repainting while the list is refilled. A null
			// model leaves the list empty.
			BeginUpdate();
			Items.Clear();
			if (m_model != null)
			{
				int count = m_model.getRowCount();
				for (int i = 0; i < count; i++)
				{
					Items.Add(m_model.getRowObject(i));
				}
			}
			EndUpdate();
		}

		protected override void OnDrawItem(DrawItemEventArgs ea)
        {
			if(this.Enabled) {
				ea.DrawBackground();
				ea.DrawFocusRectangle();
			}
			Rectangle rectangle = ea.Bounds;
			int index = ea.Index;

			try
			{
				// If any of these calls throws, for example because no model is set, the item is
				// drawn by the base ComboBox instead.
				object rowObject = m_model.getRowObject(index);
				ITableColumn tableColumn = m_model.getTableColumn(m_column);
				String text  = tableColumn.getDisplayValue(rowObject);
				IconInfo icon = tableColumn.getIcon(rowObject);
				Image iconImage = IconCache.getIcon(icon);

				int extra = 0;
				if (iconImage != null)
				{
					ea.Graphics.DrawImageUnscaled(iconImage,rectangle);
					// The text starts after the icon plus a 2-pixel gap.
					extra = iconImage.Width + 2;
				}
				ea.Graphics.DrawString(text, ea.Font, new SolidBrush(ea.ForeColor),
					rectangle.Left + extra, rectangle.Top);
			}
			catch(System.Exception ex)
			{
				base.OnDrawItem(ea);
			}
		}

		public virtual Object getSelectedModelObject()
		{
			int selected = this.SelectedIndex;
			if (selected == -1)
				return null;
			// Item indexes match model rows only while the model is unchanged since the last
			// resetFromModel.
			return m_model.getRowObject(selected);
		}
		
		public virtual System.Drawing.Size getPreferredSize()
		{
			System.Drawing.Size savedSize = this.Size;
			Graphics g = null;
			try
			{
				g = this.CreateGraphics();

				System.Drawing.Font font = this.Font;
				int rows = m_model.getRowCount();
				int maxWidth = 0;
				for (int i = 0; i < rows; i++)
				{
					Object row = m_model.getRowObject(i);
					ITableColumn tableColumn = m_model.getTableColumn(m_column);
					String displayValue = tableColumn.getDisplayValue(row);
					int width = (int)g.MeasureString(displayValue, font).Width;
					// Each row's width is the text width plus 20, plus the icon width and 2 when
					// an icon exists. Example: 100-pixel text with a 16-pixel icon gives 138. The
					// widest row wins, and the height comes from PreferredHeight.
					int total = width + 20;
					IconInfo icon = tableColumn.getIcon(row);
					if (icon != null)
					{
						Image iconImage = IconCache.getIcon(icon);
						if (iconImage != null)
							total += iconImage.Width + 2;
					}
					if (total > maxWidth)
						maxWidth = total;
				}
				return new System.Drawing.Size(maxWidth, this.PreferredHeight);
			}
			catch (System.Exception e)
			{
				// Any failure, such as a missing model, leaves the current size unchanged.
				return savedSize;
			}
			finally
			{
				if (g != null)
					g.Dispose();
			}
		}
	}
}
