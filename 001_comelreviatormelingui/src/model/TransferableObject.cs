/*
 * Holds a transfer's source object plus a map from MIME subtype, such as plain or html, to a text
 * rendering of it. Subclasses fill the map and drop targets read it.
 */
namespace com.elrevia.tormelin.gui.model
{
	
	using System;
	public class TransferableObject
	{
		private Object source;
		private System.Collections.Hashtable textmap = null;

		public TransferableObject(Object source)
		{
			this.source = null;
			textmap = new System.Collections.Hashtable();
			this.source = source;
		}
		public TransferableObject()
		{
			source = null;
			textmap = new System.Collections.Hashtable();
		}
		public virtual Object getSource()
		{
			return source;
		}

		/// <summary>
		/// Both arguments must be non-null. Setting a subtype again replaces its text.
		/// </summary>
		public virtual void setTextRepresentation(System.String mimeSubtype, System.String text)
		{
			if (mimeSubtype == null)
				throw new System.ArgumentException("mime subtype may not be null");
			if (text == null)
				throw new System.ArgumentException("text may not be null");
			textmap[mimeSubtype] = text;
		}

		/// <summary>
		/// Returns null for a subtype that has no text.
		/// </summary>
		public virtual System.String getTextRepresentation(System.String mimeSubtype)
		{
			return ((System.String) textmap[mimeSubtype]);
		}

		/// <summary>
		/// The order follows Hashtable enumeration and is not fixed.
		/// </summary>
		public virtual System.String[] getSupportedTextSubtypes()
		{
			System.Collections.ArrayList v = new System.Collections.ArrayList();
			System.Collections.IEnumerator e = textmap.Keys.GetEnumerator();
			while (e.MoveNext())
			{
				String key = ((System.String) e.Current);
				v.Add(key);
			}
			System.String[] stringArr = new System.String[v.Count];
			v.CopyTo(stringArr, 0);
			return stringArr;
		}

		public virtual bool hasTextSubtype(System.String mimeSubtype)
		{
			return textmap.Contains(mimeSubtype);
		}
	}
}
