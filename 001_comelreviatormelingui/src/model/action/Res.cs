/*
 * Looks up localized text for the action classes. On first use it creates a ResourceManager for
 * the "com.elrevia.tormelin.gui.model.action.Res" resources in this class's assembly. It then
 * loads the resource set for the language part of Java's default locale. getString tries that set
 * first, then the manager, and finally returns the key itself. formatKey and getActionInfo are
 * built on top of getString.
 */
using System.Globalization;
namespace com.elrevia.tormelin.gui.model.action
{
    using System;
    using System.Globalization;
    using System.Resources;
    using com.ms.vjsharp.cor;
    
    public class Res : ResIDs
    {
        private static ResourceSet resourceSet;
        private static ResourceManager manager;
        
        private static ResourceSet getResourceSet()
        {
            // The manager is assigned in this same step, so getString always calls getResourceSet
            // before it reads manager.
            if (resourceSet == null)
            {
                var res = new Res();
                var type = res.GetType();
                // Set the resource manager
                manager = new ResourceManager("com.elrevia.tormelin.gui.model.action.Res", type.Assembly);
                var locale = java.util.Locale.getDefault();
                var languageName = locale.ToString();
                var pos = languageName.IndexOf('_');
                // "en_US" gives "en"; a locale string with no underscore is used whole.
                var language = (pos < 0) ? languageName : languageName.Substring(0, pos);
                // With tryParents false, the set for the exact language is loaded and may be null,
                // which getString allows for.
                resourceSet = manager.GetResourceSet(new CultureInfo(language), true, false);
            }
            return resourceSet;
        }
        
        private Res()
        {
        }
        
        public static string getString(string key)
        {
            if (key == null) return ""; // an unassigned ResIDs key has no text
            var rs = getResourceSet();
            string str = null;
            if (rs != null)
                str = rs.GetString(key);
            // The manager lookup uses the current UI culture and its fallback chain.
            if (str == null)
                str = manager.GetString(key);
            // When no text is found, the key itself is returned.
            if (str == null)
                str = key;
            return str;
        }
        
        public static string formatKey(string key, object[] args)
        {
            // The looked-up text is used as a MessageFormat pattern, so {0} is replaced by
            // args[0].
            return java.text.MessageFormat.format(getString(key), args);
        }
        
        public static ActionInfo getActionInfo(string key)
        {
            var label = getString(key);
            // The tooltip key is the label key plus "_tooltip"; a missing tooltip yields that key
            // string itself.
            var tooltip = getString(key + "_tooltip");
            return new ActionInfo(label, tooltip);
        }
    }
}
