using System;
using System.Resources;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui.model
{
    /// <summary>
    /// Localized text loaded from the embedded resource "com.elrevia.tormelin.gui.model.Res" in
    /// this assembly.
    /// </summary>
    public class Res : com.elrevia.tormelin.gui.model.ResIDs
    {
        static private ResourceSet resourceSet;
        static private ResourceManager manager;

        private static ResourceSet getResourceSet()
        {
            // Built lazily on first use; there is no lock, so concurrent first calls may each
            // build and assign a set.
            if (resourceSet == null)
            {
                Res thisClass = new Res();
                System.Type binName = thisClass.GetType();
                manager = new ResourceManager("com.elrevia.tormelin.gui.model.Res", binName.Assembly);
                // get global culture language ine-en
                java.util.Locale l = java.util.Locale.getDefault();
                String t = l.ToString();
                int idx = t.IndexOf("_");
                // Keeps only the language part of the Java default locale, e.g. "en_US" becomes
                // "en", so region-specific resources are never chosen.
                String lang_id = (idx >= 0) ? t.Substring(0, idx) : t;
                // tryParents is false, so this returns null when no set exists for that exact
                // language; lookups then fall through to the manager.
                resourceSet = manager.GetResourceSet(new System.Globalization.CultureInfo(lang_id, true), true, false);
            }
            return resourceSet;
        }//end getResourceSet()

        /// <summary>
        /// Do not use Res constructor. This should be a completely static class,
        /// but weird bug in VSJ will not compile this otherwise. Thanks.
        /// </summary>
        private Res()
        {
        }//end constructor

        public static String getString(String key)
        {
            if (key == null) return ""; // an unassigned ResIDs key has no text
            ResourceSet resSet = getResourceSet();
            String str = null;
            if (resSet != null)
                str = resSet.GetString(key);
            // Fallback order is language set, then manager with the current UI culture, then the
            // key itself, so the result is never null.
            if (str == null)
                str = manager.GetString(key);
            if (str == null)
                str = key;
            return str;
        }//end getString()

        public static String formatKey(String key, Object[] args)
        {
            return java.text.MessageFormat.format(getString(key), args);
        }//end format

        public static ActionInfo getActionInfo(String key)
        {
            String cmd = Res.getString(key);
            // Tooltip key is the command key plus "_tooltip", e.g. "Open" gives "Open_tooltip"; a
            // missing entry shows that key text.
            String tip = Res.getString(key + "_tooltip");
            return new ActionInfo(cmd, tip);
        }//end getActionInfo
    }//end class Res
}//end namespace
