/*
 * Looks up UI text in this assembly's "com.quavavio.tormelin.gui.basic.Res" resources. Res builds
 * a ResourceManager and a resource set for the language of Java's default locale the first time
 * text is needed. getString then tries that set, then the manager, and finally returns the key
 * itself. formatKey passes the text to MessageFormat, and getActionInfo pairs a name with its
 * "_tooltip" text.
 */
using System;
using System.Resources;
using com.ms.vjsharp.lang;

namespace com.quavavio.tormelin.gui.basic
{


    public class ResIDs
    {
        /// <summary>
        /// These static readonly keys have no initializer, so each one holds null.
        /// </summary>
        public static readonly String BETA_EXPIRED_ERR;
        public static readonly String CANNOT_EDIT_ERR;
        public static readonly String EXTENDING_KEY_ERR;
        public static readonly String LICENSE_READ_ERR;
        public static readonly String NO_LICENSE_ERR;
        public static readonly String SERVER_PROPS_DIALOG_TITLE;

        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual System.Object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override System.String ToString()
        {
            return ObjectImpl.jloToString(this);
        }
    }
}

namespace com.quavavio.tormelin.gui.basic
{

    public class Res : ResIDs
    {
        private static System.Resources.ResourceSet resourceSet = null;
        private static System.Resources.ResourceManager manager = null;

        private static System.Resources.ResourceSet getResourceSet()
        {
            // When no resource set exists for the language, resourceSet stays null, so each later
            // call rebuilds the manager and tries again.
            if (resourceSet == null)
            {
                // The only instance ever created, used just to reach this type's assembly.
                Res instance = new Res();
                System.Type assembly = instance.GetType();
                manager = new ResourceManager("com.quavavio.tormelin.gui.basic.Res", assembly.Assembly);
                java.util.Locale currentLocale = java.util.Locale.getDefault();
                System.String locale = currentLocale.ToString();
                // The language is the part before "_"; a bare language such as "en" has no "_",
                // so the whole string is used.
                int pos = StringImpl.indexOf(locale, "_");
                System.String lang = pos < 0 ? locale : StringImpl.substring(locale, 0, pos);
                // tryParents is false, so no parent culture is tried here; for locale "de_DE" only
                // the "de" set is loaded, and the manager fallback in getString covers the rest.
                resourceSet = manager.GetResourceSet(new System.Globalization.CultureInfo(lang), true, false);
            }
            return resourceSet;
        }

        private Res():base()
        {
        }

        public static String getString(String key)
        {
            if (key == null) return ""; // an unassigned ResIDs key has no text
            // getResourceSet must run first because it assigns manager, which the fallback below
            // dereferences.
            ResourceSet rs = getResourceSet();
            String str = null;
            if (rs != null)
            {
                str = rs.GetString(key);
            }
            if (str == null)
            {
                str = manager.GetString(key);
            }
            if (str == null)
            {
                str = key;
            }
            return str;
        }

        public static String formatKey(String key, Object[] args)
        {
            return java.text.MessageFormat.format(getString(key), args);
        }


        /// <summary>
        /// Example: key "open" looks up "open" and "open_tooltip".
        /// </summary>
        public static com.elrevia.tormelin.gui.model.action.ActionInfo getActionInfo(System.String key)
        {
            System.String name = getString(key);
            System.String toolTip = getString(key + "_tooltip");
            return new com.elrevia.tormelin.gui.model.action.ActionInfo(name, toolTip);
        }


    }
}
