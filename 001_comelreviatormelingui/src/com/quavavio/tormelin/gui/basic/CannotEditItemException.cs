/*
 * Declares an exception type derived from java.lang.Exception with no constructors of its own;
 * IItemEditor.setItem declares that it can throw it.
 */
using System;
using com.ms.vjsharp.lang;

namespace com.quavavio.tormelin.gui.basic
{

    public class CannotEditItemException : java.lang.Exception
    {
        private const long serialVersionUID = 1L;
        private const System.String NULL = "null";

        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        public override System.Object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }
}
