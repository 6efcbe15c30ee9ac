/*
 * Declares one method that returns a component's preferred System.Drawing.Size.
 */
using System.Drawing;
namespace com.elrevia.tormelin.gui
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface SizableComponent
    {
        Size getPreferredSize();
    }
}
