/*
 * Declares one getter that returns selected group properties as a Property array.
 */
using com.tormelin;
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    public interface IGroupPropertiesSupport
    {
        Property[] getSelectedGroupProperties();
    }
}
