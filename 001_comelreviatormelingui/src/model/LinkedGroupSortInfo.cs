/*
 * Extends Filter.Grouping with a property kept in its own field. The constructor passes the
 * property and group flag to the base, stores the property in m_property, and applies the
 * ascending flag. getProperty and setProperty read and write that field.
 */
using System;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model
{
	
	/// <summary>
	/// A grouping that keeps its own property
	/// </summary>
	public class LinkedGroupSortInfo : com.tormelin.Filter.Grouping
	{
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public com.tormelin.Property m_property;
        /// <summary>
        /// Constructs a LinkedGroupSortInfo
        /// </summary>
		public LinkedGroupSortInfo(bool group, int propertyID, bool ascending, com.tormelin.Property property) : base(property, group)
		{
			m_property = property;
			setAscending(ascending);
		}
		
		public  override com.tormelin.Property getProperty()
		{
			return m_property;
		}
		
		/// <summary>
		/// Base setProperty is not called; only m_property changes.
		/// </summary>
		public  override void setProperty(com.tormelin.Property property)
		{
			m_property = property;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public override System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
