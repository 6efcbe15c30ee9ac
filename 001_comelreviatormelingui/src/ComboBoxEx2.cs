/*
 * Owner-drawn combo box that works directly on its Items, drawing an optional image before each
 * item's text. getText and getImage are virtual hooks: by default the text is the item's ToString
 * and there is no image. Drawing and getPreferredSize both go through these hooks, so a subclass
 * that overrides them gets a measured width that matches what is drawn.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace com.elrevia.tormelin.gui
{
	public class ComboBoxEx2:System.Windows.Forms.ComboBox, SizableComponent
	{
		public ComboBoxEx2():base()
		{
			this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		}
		
		protected override void OnDrawItem(DrawItemEventArgs ea)
        {
		    if(this.Enabled) 
			{
				ea.DrawBackground();
				ea.DrawFocusRectangle();
			}
			Rectangle rectangle = ea.Bounds;
			int index = ea.Index;

			try
			{
				// If either hook throws, the base ComboBox draws the item.
				String text = this.getText(index);
				Image iconImage = this.getImage(index);
					
				int extra = 0;
				if (iconImage != null)
				{
					ea.Graphics.DrawImageUnscaled(iconImage,rectangle);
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
		
		public virtual Image getImage(int index)
		{
			// A null image means no offset, so the text starts at the item's left edge.
			return null;
		}
		
		public virtual String getText(int index)
		{
			return this.Items[index].ToString();
		}
		
		public virtual System.Drawing.Size getPreferredSize()
		{
			System.Drawing.Size savedSize = this.Size;
			Graphics g = null;
			try
			{
				g = this.CreateGraphics();
				System.Drawing.Font font = this.Font;
				int rows = this.Items.Count;
				int maxWidth = 0;
				for (int i = 0; i < rows; i++)
				{
					String text = this.getText(i);
					int width = (int)g.MeasureString(text, font).Width;
					// Same measure as the drawing: the text width plus 20, plus the image width
					// and 2 when there is an image. The widest item wins, and any exception
					// returns the current size.
					int total = width + 20;
					Image image = this.getImage(i);
					if (image != null)
						total += image.Width + 2;
					if (total > maxWidth)
						maxWidth = total;
				}
				return new System.Drawing.Size(maxWidth, this.PreferredHeight);
			}
			catch (System.Exception e)
			{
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
