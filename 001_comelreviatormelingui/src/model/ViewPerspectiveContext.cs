/*
 * Declares the contract for a host that can switch between named perspectives of a view. CONTENT,
 * CHANGE and SEARCH are string IDs that callers can pass to showPerspective, which reports whether
 * the switch was made. Each Perspective supplies its ID, a toolbar icon and action info, and
 * implementations list their perspectives and report the one currently shown.
 */
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.view;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace com.elrevia.tormelin.gui.model
{
    public abstract class ViewPerspectiveContext
    {
        public const string CONTENT = "Content";

        public const string CHANGE = "Change";

        public const string SEARCH = "Search";

        public abstract bool showPerspective(string perspective);

        public abstract bool showPerspective(string perspective, string options);

        public abstract ViewPerspectiveContext.Perspective getShownPerspective();

        public abstract ViewPerspectiveContext.Perspective[] getPerspectives();

        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        [JavaFlags(4227077)]
        public virtual object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [JavaFlags(4227073)]
        public override string ToString()
        {
            return ObjectImpl.jloToString(this);
        }

        [JavaInterface]
        [JavaFlags(1545)]
        public interface Perspective
        {
            string getID();

            IconInfo getToolbarIcon();

            ActionInfo getActionInfo();
        }
    }
}
