/*
 * Declares an extension object for a button and its location, as LEFT (0) or RIGHT (1).
 */
using System;
namespace com.elrevia.tormelin.gui.model
{
    
    
    [com.ms.vjsharp.cor.JavaInterface]
    public interface IButtonExtension
    {
        public const int LEFT = 0;
        public const int RIGHT = 1;
        
        System.Object getButtonExtension();
        
        int getExtensionLocation();
    }
}
