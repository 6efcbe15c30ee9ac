/*
 * Declares selected links, either raw or as LinkWrapper, a refresh call, and viewing the links for
 * a given item.
 */
using com.elrevia.tormelin.gui.view;
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface ILinkContainer
    {
        com.tormelin.Link[] getSelectedLinks();
        
        LinkWrapper[] getSelectedWrappedLinks();

        void refresh();

        void viewLinksForItem(com.tormelin.ViewMember item);
    }
}
