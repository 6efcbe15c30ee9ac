/*
 * A base for folder tree models. The four tree operations, reset, setRootFolder,
 * setFilterDeletedItems and getChildren, are left abstract for subclasses to implement. Apart from
 * them it adds only an empty constructor, a shallow-copy method and the default string form.
 */
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
    public abstract class AbstractFolderTreeModel : IFolderTreeModel
    {
        public abstract void reset();
        public abstract void setRootFolder(Folder f);
        public abstract void setFilterDeletedItems(bool filter);
        public abstract Folder[] getChildren(Folder parent, bool includeNIV);

        public AbstractFolderTreeModel()
        {
        }

        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public new virtual object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override string ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
