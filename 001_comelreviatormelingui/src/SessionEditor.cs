using System.Drawing;
using com.elrevia.tormelin.gui.model;
using com.ms.vjsharp.cor;

namespace com.elrevia.tormelin.gui
{
    /// <summary>
    /// SessionEditor is the editor for sessions.
    /// </summary>
    [JavaInterfaces("1;com/elrevia/tormelin/gui/model/ISessionEditor;")]
    public class SessionEditor : ChangePackageEditor, ISessionEditor
    {
        /// <summary>
        /// Returns a new editor typed as ISessionEditor, so callers only see the interface members.
        /// </summary>
        public static ISessionEditor createSessionEditor()
        {
            return new SessionEditor();
        }

        public static ISessionEditor createSessionEditor(bool commit)
        {
            return new SessionEditor();
        }

        public SessionEditor()
        {
            Name = "SessionEditor";
            // Default size is 600 by 500 pixels; the editor opens at this size unless a caller
            // resizes it.
            Size = new Size(600, 500);
        }

        [JavaFlags(4)]
        public override void layoutTabs()
        {
        }

        [JavaFlags(4)]
        public override void InitializeComponent()
        {
        }

        public virtual void setSession(com.tormelin.viewcomparemerge.Session session)
        {
        }

        public virtual ViewModel getViewModel()
        {
            // Always returns null here, so callers must check the result before using it.
            return null;
        }
    }
}
