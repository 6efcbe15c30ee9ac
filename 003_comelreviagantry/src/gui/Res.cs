/*
 * Looks up texts in the assembly's "com.elrevia.gantry.gui.Res" resources: a resource set for the
 * default locale's language is loaded once and cached. A missing key falls back to the resource
 * manager and then to the key itself. Formatting and label/tooltip pairs are built on that lookup.
 */
using System;
using System.Resources;
using System.Globalization;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.gantry.gui
{
	public class Res : ResIDs
	{
		private static ResourceSet resourceSet;
		private static ResourceManager manager;
		
		private Res()
		{
		}
		
		private static ResourceSet getResourceSet() 
		{
			if (resourceSet == null)
			{
				Res res = new Res();
				Type m_type = res.GetType();
		      
				manager = new ResourceManager("com.elrevia.gantry.gui.Res", m_type.Assembly);
				//Retrieve the language in the form en_US.
				String lang = Convert.ToString(java.util.Locale.getDefault());
				//Get everything before the underscore.
				int index = lang.IndexOf('_');
				// A locale string such as "en_US" yields culture "en"; one with no underscore,
				// such as "fr", is used whole.
				String culture = index >= 0 ? lang.Substring(0, index) : lang;

				// With tryParents false this can be null, which getString covers by asking the
				// manager.
				resourceSet = manager.GetResourceSet(new CultureInfo(culture), true, false);
			}
			return resourceSet;
		}	
      
		public static String getString(String key)
		{
			if (key == null) return ""; // an unassigned ResIDs key has no text
			ResourceSet resSet = getResourceSet();
			String returnStr = null;
			if (resSet != null)
				returnStr = resSet.GetString(key);
			if (returnStr == null)
				returnStr = manager.GetString(key);
			if (returnStr == null)
				returnStr = key; //Something is wrong, we should have the resource.
			return returnStr;
		}

		public static String formatKey(String key, Object[] args)
		{
			return java.text.MessageFormat.format(getString(key), args);
		}
      
		public static ActionInfo getActionInfo(String key)
		{
			String labelText = getString(key);
			// Key "X" gives the tooltip key "X_tooltip".
			String toolTip = getString(new System.Text.StringBuilder(key).Append("_tooltip").ToString());
			return new ActionInfo(labelText, toolTip);
		}
	}
}
