using System;
namespace com.elrevia.tormelin.gui
{
	
	/// <summary> Wrapper for tormelin Property objects.</summary>
	[com.ms.vjsharp.cor.JavaFlags(32)]
	public class PropertyWrapper
	{
		/// <summary>
		/// Public and mutable; getProperty returns the same reference, so callers see any
		/// reassignment.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public com.tormelin.Property property;
		/// <summary> Create a PropertyWrapper.</summary>
		public PropertyWrapper(com.tormelin.Property property)
		{
			this.property = property;
		}
		/// <summary> Get the property as displayed as a string.</summary>
		/// <returns> The property name (displayed as this object's string
		/// value.)
		/// </returns>
		/// <seealso cref="Object.toString">
		/// </seealso>
		public override System.String ToString()
		{
			// The combo box shows this string for each entry, so list text is the property's
			// display name rather than a type name.
			return property.getDisplayName();
		}
		
		public virtual com.tormelin.Property getProperty()
		{
			return property;
		}
		
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
