/*
 * Looks up localized message text by key and falls back to the key name itself when no entry
 * exists. Formatted messages and name and tooltip pairs are built on that lookup. The resources
 * come from the assembly's com.elrevia.tormelin.url.Res set for the language of the default Java
 * locale, cached in static fields.
 */
using System;

namespace com.elrevia.tormelin.url
{
	public class Res:ResIDs
	{
        private Res()
        {
        }
        private static System.Resources.ResourceSet resourceSet;
        private static System.Resources.ResourceManager manager;

		private static System.Resources.ResourceSet getResourceSet()
		{
            if (resourceSet == null)
			{
				com.elrevia.tormelin.url.Res res = new com.elrevia.tormelin.url.Res();
				System.Type type = res.GetType();
                com.elrevia.tormelin.url.Res.manager = new System.Resources.ResourceManager("com.elrevia.tormelin.url.Res", type.Assembly);
				java.util.Locale l = java.util.Locale.getDefault();
				System.String s = l.ToString();
				int index = com.ms.vjsharp.lang.StringImpl.indexOf(s, "_");
				// Keeps only the language before the first underscore, so a default locale of
				// en_US selects the culture en; a locale without an underscore is used whole.
				System.String s2 = index < 0 ? s : com.ms.vjsharp.lang.StringImpl.substring(s, 0, index);
                // Arguments ask for the set to be loaded but without falling back to parent
                // cultures. The result is null when no resources exist for that exact culture, and
                // then this block runs again on every later call.
                com.elrevia.tormelin.url.Res.resourceSet = com.elrevia.tormelin.url.Res.manager.GetResourceSet(new System.Globalization.CultureInfo(s2), true, false);
			}
            return com.elrevia.tormelin.url.Res.resourceSet;
		}
		public static System.String getString(System.String key)
		{
			if (key == null) return ""; // an unassigned ResIDs key has no text
			System.Resources.ResourceSet rs = com.elrevia.tormelin.url.Res.getResourceSet();
			System.String message = null;
			if (rs != null)
				message = rs.GetString(key);
            // The manager's own lookup uses the thread's current UI culture, not the Java default
            // locale.
            if (message == null)
                message = com.elrevia.tormelin.url.Res.manager.GetString(key);
            if (message == null)
				message = key;
            return message;
		}
		
        public static System.String formatKey(System.String key, System.Object[] args)
        {
            return java.text.MessageFormat.format(com.elrevia.tormelin.url.Res.getString(key), args);
        }
		
        public static com.elrevia.tormelin.gui.model.action.ActionInfo getActionInfo(System.String key)
        {
            System.String name = com.elrevia.tormelin.url.Res.getString(key);
            // For the key OPEN the tooltip is read from OPEN_tooltip; a missing entry yields the
            // literal text OPEN_tooltip.
            System.String tooltip = com.elrevia.tormelin.url.Res.getString(new System.Text.StringBuilder().Append(key).Append("_tooltip").ToString());
            return new com.elrevia.tormelin.gui.model.action.ActionInfo(name, tooltip);
        }
    }
}
