/*
 * Declares one getter that returns a LinkSupport.
 */
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface ILinkSupport
    {
        LinkSupport getLinkSupport();
    }
}
