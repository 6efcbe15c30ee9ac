/*
 * Offers a static create that forwards to ElementInfo.create, so it makes the same choices:
 * PropertyListControl for PROPERTYLIST, ImageControl for IMAGE, otherwise a plain ElementInfo.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System.Security.Permissions;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.customlayout
{
	public class ElementInfoFactory
	{
		public static ElementInfo create(ElementInfo.ElementType type)
		{
			return ElementInfo.create(type);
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
