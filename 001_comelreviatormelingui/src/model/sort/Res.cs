using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.model.sort;
using java.text;
using java.util;
using System;
using System.Globalization;
using System.Resources;

namespace com.elrevia.tormelin.gui.model.sort
{
	public class Res : ResIDs
	{
		private static ResourceSet resourceSet;
		private static ResourceManager manager;

		private static ResourceSet getResourceSet()
		{
			// Built once on first use; later calls return the set for the language found then.
			if (resourceSet == null)
			{
				Res res = new Res();
				Type type = res.GetType();
				manager = new ResourceManager("com.elrevia.tormelin.gui.model.sort.Res", type.Assembly);
				Locale currentLocale = Locale.getDefault();
				String fullLanguage = currentLocale.ToString();
				// Only the part before "_" of the Java locale name picks the culture, so "en_US"
				// loads "en".
				int splitter = fullLanguage.IndexOf("_");
				String language = splitter < 0 ? fullLanguage : fullLanguage.Substring(0, splitter);

				// use the resource manager to load the resources from the appropriate resource assembly
				resourceSet = manager.GetResourceSet(new CultureInfo(language), true, false);
			}
			return resourceSet;
		}

		//Prevent instantiation of this class directly. Use it only through the static methods getString and formatKey.
		private Res()
		{
		}

		public static String getString(String key)
		{
			if (key == null) return ""; // an unassigned ResIDs key has no text
			ResourceSet rs = getResourceSet();
			String value = null;
			if (rs != null)
				value = rs.GetString(key);
			if (value == null)
				value = manager.GetString(key);
			// A missing resource falls back to the key itself, so the formatted text shows the key
			// rather than failing.
			if (value == null)
				value = key;
			return value;
		} //getString

		public static String formatKey(String key, Object[] args)
		{
			String pattern = getString(key);
			return MessageFormat.format(pattern, args);
		} //formatKey

		public static ActionInfo getActionInfo(String key)
		{
			String text_str = getString(key);
			// Tooltip text is looked up under the key with "_tooltip" appended.
			String tooltip_str = getString(key + "_tooltip");
			return new ActionInfo(text_str, tooltip_str);
		} //getActionInfo
	} //Res
}
