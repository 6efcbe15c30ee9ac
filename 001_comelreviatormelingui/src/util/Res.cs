using System;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui.util
{
	using ActionInfo = com.elrevia.tormelin.gui.model.action.ActionInfo;
    using CultureInfo = System.Globalization.CultureInfo;
    using Assembly = System.Reflection.Assembly;
    using ResourceManager = System.Resources.ResourceManager;
	using ResourceSet = System.Resources.ResourceSet;
    using MessageFormat = java.text.MessageFormat;
	using Locale = java.util.Locale;

	/// <summary> A simple class to resolve resourceId's into localized strings, as extracted
	/// from the constant names from this class and its base class(es).  The look-ups
	/// are done with the ResourceManager class of the .NET framework, which is very
	/// fast for look-ups.
	/// </summary>
	public class Res:ResIDs
	{
		/// <summary> Get a resource string from the resources.</summary>
		/// <parameter name="key">key
		/// </parameter>
		/// <returns> sting value The resource string or, if the key isn't found, the
		/// key itself.
		/// </returns>
        public static String getString(String key)
		{
            if (key == null) return ""; // an unassigned ResIDs key has no text
            // Tries the cached culture set first, then the manager's own fallback chain, and
            // finally the key itself, so a missing key is never null.
            ResourceSet resources = getResourceSet();
            String retValue = null;
            if (resources != null)
            {
                retValue = resources.GetString( key);
            }
            
            if (retValue == null)
            {
                // manager is created inside getResourceSet, so that call must come first.
                retValue = manager.GetString( key);
            }
            
            if (retValue == null)
            {
                retValue = key;
            }
		    
		    return retValue;
		}

        #region Class Data
        /// <summary>
        /// internal cache of the localized main.resx data
        /// </summary>
        private static ResourceSet resourceSet;
        
        /// <summary>
        /// internal cache of the ResourceManager used to load the ResourceSet    
        /// </summary>
        private static ResourceManager manager;
        #endregion Class Data
        
        #region Class Methods
        /// <summary>
        /// Find the resource set for the language of the default locale of this
        /// application, loading it on first use.
        /// </summary>
        /// <returns>the cached resource set</returns>
        private static ResourceSet getResourceSet()
        {
            // Loads once per process; a later change to the default locale is not seen.
            if (resourceSet == null)
            {
                Res o = new Res();
                System.Type t = o.GetType();
                // The base name must match the embedded resource name in this assembly.
                manager = new ResourceManager(
					"com.elrevia.tormelin.gui.util.Res",  t.Assembly);
                
                Locale locale = Locale.getDefault();

                // Only the language part is kept, so "de_DE" becomes "de".
                String loc = locale.ToString();
                int i = com.ms.vjsharp.lang.StringImpl.indexOf(loc, "_");
                
                String countryId = i < 0 ? loc : com.ms.vjsharp.lang.StringImpl.substring(loc, 0, i);
                // createIfNotExists is true and tryParents is false, so a culture without its own
                // resources may give null; getString then falls back to the manager.
                resourceSet = manager.GetResourceSet(
                    new CultureInfo(countryId), true, false);
            }
            
            return resourceSet;
        }
        #endregion Class methods

		/// <summary> Get the formatted string represented by the specified key.  This is a convenient
		/// utility subclasses can use to return formatted versions of internationalized
		/// strings as key-value pairs.  The use of the key is for automated verification
		/// routines only, and duplicate keys are not checked nor allowed in this approach. </summary>
		/// <returns> The internationalized text that corresponds the the key.
		/// </returns>
		public static System.String formatKey(System.String key, System.Object[] args)
		{
			// Uses MessageFormat rules, so single quotes in the text escape, and placeholders look
			// like {0}.
			return MessageFormat.format(getString(key), args);
		}

		/// <summary> Construct an ActionInfo instance given a key (to localize the name
		/// and, with the "_tooltip" suffix, the description of the action).
		/// </summary>
		/// <param name="key">The resourceId of the action name
		/// 
		/// </param>
		/// <returns> a new ActionInfo object initialized by localizing the keys.
		/// the newly constructed ActionInfo instance.
		/// </returns>
		public static com.elrevia.tormelin.gui.model.action.ActionInfo getActionInfo(System.String key)
		{
			System.String loc_name = getString(key);
			// A missing tooltip key returns the key itself, so the description becomes the key
			// followed by "_tooltip".
			System.String loc_desc = getString(key + "_tooltip");
			return new ActionInfo(loc_name, loc_desc);
		}

		private Res()
		{
		}
	}
}
