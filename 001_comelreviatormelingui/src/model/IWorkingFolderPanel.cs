/*
 * An InputValidator for choosing a working folder, either the default path or an alternate one,
 * fed a folder and a view model.
 */
using System;
using com.tormelin;


namespace com.elrevia.tormelin.gui.model {
    /**@\*promote\**/
    public interface IWorkingFolderPanel : InputValidator {
        bool isAlternateSelected();
        String getAlternate();
        String getDefaultPath();
        void enableChildren(bool enableDefault);
        void setFolder(Folder folder);
        void setModelForUpdate(ViewModel model);
    }
}
