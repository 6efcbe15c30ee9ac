namespace com.elrevia.tormelin.gui
{
	using System;
	using java.util;
	using java.text;

	/// <summary>
	/// Resources for this project. Extends the generated ResIDs component.
	/// </summary>
	public class Res
		: ResIDs
	{
		private static System.Resources.ResourceSet resourceSet = null;
		private static System.Resources.ResourceManager manager;

		private static System.Resources.ResourceSet getResourceSet()
		{
			// Loaded once, on first use; later calls reuse the cached set.
			if (resourceSet == null)
			{
				Res localResource = new Res();
				System.Type tClass = localResource.GetType();
				manager = new System.Resources.ResourceManager("com.elrevia.tormelin.gui.Res", tClass.Assembly);
				java.util.Locale locale = java.util.Locale.getDefault();
				String localeString = locale.ToString();
				// Keeps only the language part of the Java locale string. For example, "de_DE"
				// becomes "de", and "fr" stays "fr".
				int index = localeString.IndexOf(System.Convert.ToChar("_"));
				if (index < 0)
					index = localeString.Length;
				String localeStr = localeString.Substring(0, (index)-(0));
				resourceSet = manager.GetResourceSet(new System.Globalization.CultureInfo(localeStr), true, false);			
			}

			return resourceSet;
		}

		/// <summary>
		/// Retrieves the resource for a give key
		/// </summary>
		public static String getString(String key)
		{
			if (key == null) return ""; // an unassigned ResIDs key has no text
			System.Resources.ResourceSet set = getResourceSet();
			String value = null;

			// Lookup order is the language set, then the manager's own lookup, then the key
			// itself, so a missing resource shows its key rather than null.
			if (set != null)
				value = set.GetString(key);
			if (value == null)
				value = manager.GetString(key);
			if ((value == null))//This the default bundle
				value = key;	  
			return value;
		}

		private Res()
		{
		}
	

		/// <summary>
		/// Formats a resource message with the given arguments.
		/// </summary>
		public static String formatKey(String key, System.Object[] args)
		{
			return MessageFormat.format(getString(key), args);			
		}

		/// <summary>
		/// Builds the action info (text and tooltip) for a resource key.
		/// </summary>
		public static com.elrevia.tormelin.gui.model.action.ActionInfo getActionInfo(String key)
		{
		   String text = Res.getString(key);
		   // A missing tooltip resource yields the key plus "_tooltip" as its text.
		   String tooltip = Res.getString(key + "_tooltip");
		   return new com.elrevia.tormelin.gui.model.action.ActionInfo(text, tooltip);
		}
	}
}
