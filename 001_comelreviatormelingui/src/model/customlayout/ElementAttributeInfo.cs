/*
 * Pairs one element attribute descriptor with a flag telling whether an element must carry it.
 * ElementInfo.parseAtrributes reads these pairs from AttributeDictionary for its element type, and
 * a required attribute missing from the XML makes getAttribString throw.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System.Security.Permissions;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.customlayout
{
	[JavaFlags(32)]
	public class ElementAttributeInfo
	{
		[JavaFlags(0)]
		public ElementInfo.ElementAttribute m_attrib;
		/// <summary>
		/// When true, a missing XML attribute aborts parsing instead of being skipped.
		/// </summary>
		[JavaFlags(0)]
		public bool m_required;
		
		[JavaFlags(0)]
		public ElementAttributeInfo(ElementInfo.ElementAttribute attrib, bool required)
		{
			m_attrib = attrib;
			m_required = required;
		}
		
		[JavaFlags(0)]
		public virtual ElementInfo.ElementAttribute getAttrib()
		{
			return m_attrib;
		}
		
		[JavaFlags(0)]
		public virtual bool isRequired()
		{
			return m_required;
		}
		
		[JavaFlags(4227077)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
