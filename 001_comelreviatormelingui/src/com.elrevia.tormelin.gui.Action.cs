/*
 * Declares one callback, actionPerformed, which receives its source as a plain Object.
 */
using System;
namespace com.elrevia.tormelin.gui
{
    
    
    [com.ms.vjsharp.cor.JavaInterface]
    public interface Action
    {
        void  actionPerformed(System.Object source);
    }
}
