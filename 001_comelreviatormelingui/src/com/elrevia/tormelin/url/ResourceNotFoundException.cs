/*
 * An exception that carries only a message string, passed unchanged to java.lang.Exception.
 */
using System;

namespace com.elrevia.tormelin.url
{
	public class ResourceNotFoundException:java.lang.Exception
	{
		public ResourceNotFoundException(System.String msg):base(msg)
		{
		}
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		public override System.Object MemberwiseClone()
		{
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            // Returns the shallow copy made by object.MemberwiseClone.
            return base.MemberwiseClone();
		}
	}
}
