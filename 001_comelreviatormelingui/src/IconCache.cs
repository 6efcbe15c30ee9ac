/*
 * Loads images and cursors that are embedded as resources under an images prefix beside this
 * class. Image lists are kept in a static table keyed by name. getIcon serves resource icons from
 * that table, loading on first use through cacheIcons, which keeps a bitmap whole for index -1 and
 * splits it into a strip otherwise. Local icons are read from disk on every call, and cursors are
 * never cached.
 */
using System;
using System.Reflection;
using java.io;
using java.util;
using java.lang;

namespace com.elrevia.tormelin.gui
{
	
	public class IconCache
	{
		/// <summary>
		/// This instance exists only to supply a Type for resource lookups.
		/// </summary>
		private static IconCache m_singleton = new IconCache();
		private static System.Collections.Hashtable m_icons = new System.Collections.Hashtable();
		
		private IconCache()
		{
		}

		public static System.Drawing.Image getIcon(com.elrevia.tormelin.gui.view.IconInfo info)
		{
			if (info == null)
				return null;
			if (info.isFile())
				return null;
			
            if (info.isLocal())
            {
                return System.Drawing.Image.FromFile(info.getName());
            }
			else
			{
				// The cache key is the name alone, so the index of the first request for a name
				// decides whether it is stored whole or split.
				Vector v = (Vector) m_icons[info.getName()];
				if (v == null)
				{
					v = cacheIcons(info);
				}
				if (v == null)
					return null;
				int index = info.getIndex();
				// -1 returns the first element: either the whole bitmap, or the first strip image
				// if the name was split earlier. Other out-of-range indexes give null.
				if (index == - 1)
                {
                    return (System.Drawing.Image) v.elementAt(0);
                }
				else if (index < 0 || index >= v.size())
					return null;
				else
                {
                    return (System.Drawing.Image) v.elementAt(info.getIndex());
                }
            }
        }
		
		private static Vector cacheIcons(com.elrevia.tormelin.gui.view.IconInfo info)
		{
			System.Drawing.Bitmap i = createIcon(info.getName());
			if (i != null)
			{
				Vector v = new Vector();
				if (info.getIndex() == - 1)
					v.addElement(i);
				else
				{
                    // ImageList.AddStrip cuts the bitmap into images of the list's ImageSize,
                    // which stays at its default here.
                    System.Windows.Forms.ImageList strip = new System.Windows.Forms.ImageList();
                    strip.Images.AddStrip(i);
                    int nImages = strip.Images.Count;
					for (int si = 0; si < nImages; si++)
					{
						v.addElement(strip.Images[si]);
					}
				}
				
                m_icons[info.getName()] = v;
				return v;
			}
			return null;
		}
		
		private static System.Drawing.Bitmap createIcon(System.String name)
		{
            Assembly asm = m_singleton.GetType().Assembly;
            // The type-scoped lookup prefixes the type's namespace, so the name resolves to
            // com.elrevia.tormelin.gui.images.<name>; a missing resource gives null.
            System.IO.Stream instrm = asm.GetManifestResourceStream(m_singleton.GetType(), "images." + name);
			if (instrm == null)
			{
				return null;
			}
			return new System.Drawing.Bitmap(instrm);
		}
		
		public static System.Windows.Forms.Cursor createCursor(System.String name)
		{
            Assembly asm = m_singleton.GetType().Assembly;
            System.IO.Stream instrm = asm.GetManifestResourceStream(m_singleton.GetType(), "images." + name);
			if (instrm == null)
				return null;
			return new System.Windows.Forms.Cursor(instrm);
		}
		#region Object Methods
		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns> A new object that is a copy of this instance.
		/// </returns>
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents the current <see cref="System.Object"/>.
		/// </returns>
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
        #endregion

    } //IconCache

} //namespace com.elrevia.tormelin.gui
