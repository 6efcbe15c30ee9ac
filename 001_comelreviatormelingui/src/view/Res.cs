/*
 * Looks up localized UI strings by ResIDs key in the resources embedded in this assembly, formats
 * them as MessageFormat patterns, and pairs action names with their tooltips. The resource set and
 * the manager are created on the first lookup and shared through static fields.
 */
using System;
using System.Resources;
using System.Globalization;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui.view
{
public class Res : ResIDs
{
		
		private static System.Resources.ResourceSet resourceSet = null;
		private static System.Resources.ResourceManager manager = null;

		private static System.Resources.ResourceSet getResourceSet()
		{
			if (resourceSet == null)
			{
				Res thisObject = new Res();
				Type thisType = thisObject.GetType();
					// get the ResourceManager for this manager class 
				manager = new System.Resources.ResourceManager("com.elrevia.tormelin.gui.view.Res", thisType.Assembly);
					// get the current locale
				java.util.Locale current = java.util.Locale.getDefault();
				String locale = current.ToString();
				int index = locale.IndexOf((System.Char) '_');
				// For a default locale of en_US, the text before the underscore gives the language
				// en; a locale with no underscore is used whole.
				String language = index >= 0 ? locale.Substring(0, (System.Int32) (index)) : locale;
					// get the .Net ResourceSet for this locale
				resourceSet = manager.GetResourceSet(new System.Globalization.CultureInfo(language), true, false);
			}
			return resourceSet;
		}

		private Res()
		{
		}

		public static String getString(String key)
		{
			if (key == null) return ""; // an unassigned ResIDs key has no text
			System.Resources.ResourceSet res = getResourceSet();
			System.String value = null;
			if (res != null)
			{
				value = res.GetString(key);
			}
			// If the language's set was not found or lacks the key, the manager is asked, which
			// resolves by the current UI culture and its parent cultures.
			if (value == null)
			{
				value = manager.GetString(key);
			}
			// A key found nowhere is shown as the key text itself.
			if (value == null)
			{
				value = key;
			}
			return value;
		}

		public static System.String formatKey(System.String key, System.Object[] args)
		{
				return java.text.MessageFormat.format(getString(key), args);
		}

		public static ActionInfo getActionInfo(String key)
		{
			String actionName = Res.getString(key);
			// For the key open, the tooltip key is open_tooltip; if that key has no text, the
			// tooltip becomes the literal open_tooltip.
			String actionTip = Res.getString(key + "_tooltip");
			return new ActionInfo(actionName, actionTip);
		}
}
}
