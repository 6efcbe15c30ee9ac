namespace com.elrevia.tormelin.gui
{
	using System;
	/// <summary> A default implementation of the ListRendererModel interface.
	/// 
	/// <P> This class is useful for instances of ListComponent that require simple styling of list
	/// items. This class treats ListComponent items as text and optionally applies an icon to the
	/// item. If you want to have complete control over the styling of list items, you should
	/// implement ListRenderer directly.
	/// 
	/// </summary>
	/// <seealso cref="com.elrevia.tormelin.gui.ListRenderer">
	/// </seealso>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/ListRenderer;")]	
	public class DefaultListRenderer : ListRenderer
	{
		private const string EMPTY = "";

		/// <summary> Return the icon for a list item.
		/// 
		/// <P> This method returns null by default; subclasses can override this method to provide
		/// icons for each list item.
		/// 
		/// </summary>
		/// <returns> the icon which represents the item or null if none exists
		/// </returns>
		/// <seealso cref="ListComponent.addColumn">
		/// </seealso>
		
		public virtual com.elrevia.tormelin.gui.view.IconInfo getIcon(System.Object item)
		{
			return null;
		}
		
		/// <summary> Return the string to display in the list item.
		/// 
		/// <P> This method calls toString() on the item by default; subclasses can override this
		/// method to provide any method of conversion to a string.
		/// 
		/// </summary>
		/// <param name="item">the item to convert
		/// </param>
		/// <returns> the string to display representing the list item
		/// </returns>
		
		public virtual System.String getDisplayText(System.Object item)
		{
			// A null item shows as an empty string instead of failing, so a null entry in the
			// model still gets a row with no text.
			if (item != null)
			{
				return item.ToString();
			}
			return EMPTY;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0x408005)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			// If the J# clone step throws, as the declared CloneNotSupportedException allows, no
			// copy is made.
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[com.ms.vjsharp.cor.JavaFlags(0x408001)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
