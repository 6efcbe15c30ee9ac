/*
 * A ShortcutContainer that reports nothing for every accessor: null for the view, type, folder,
 * both filters, the selected items and the selected viewer, false for full scope and 0 for the
 * view type. The class is concrete and all of these methods are virtual, so a subclass can
 * override only the accessors it can answer. Callers have to allow for these null, false and zero
 * results.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
    public class AbstractShortcutContainer : ShortcutContainer
    {
        public AbstractShortcutContainer()
        {
        }

        public virtual View getView()
        {
            return null;
        }

        public virtual com.tormelin.Type getType()
        {
            return null;
        }

        public virtual Folder getFolder()
        {
            return null;
        }

        public virtual bool isFullScope()
        {
            return false;
        }

        public virtual int getViewType()
        {
            return 0;
        }

        public virtual Filter getFilter()
        {
            return null;
        }

        public virtual IViewMembers getSelectedItems()
        {
            return null;
        }

        public virtual Filter getCPFilter()
        {
            return null;
        }

        public virtual string getSelectedViewer()
        {
            return null;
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
