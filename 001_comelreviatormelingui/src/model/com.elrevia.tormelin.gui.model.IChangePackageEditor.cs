/*
 * Extends InputValidator with an IWorkingFolderPanel getter, doSetValues taking a change flag, and
 * apply; both of the latter return bool.
 */
using System.Windows.Forms;
namespace com.elrevia.tormelin.gui.model
{
    [com.ms.vjsharp.cor.JavaInterface]
    [com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/InputValidator;")]
    public interface IChangePackageEditor : InputValidator
    {
        IWorkingFolderPanel getWorkingFolderPanel();
        
        bool doSetValues(bool change);

        bool apply();
    }
}
