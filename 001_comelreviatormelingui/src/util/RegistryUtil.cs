using System;

namespace com.elrevia.tormelin.gui.util
{
	
	using System.Security;
	using Microsoft.Win32;

	/// <summary> This class by<code> wraps</code> different operating systems native
	/// calls for getting registry keys. Currently we need<code>
	///  HKEY_CLASSES_ROOT.extensionName etc. to open files with their
	/// native applications.</code></summary>
	public class RegistryUtil
	{
		
		/// <summary> HKEY_CLASSES_ROOT registry key constant, used with getStringKey.</summary>
		/// <seealso cref="getStringKey(int,java.lang.String,java.lang.String)">
		/// </seealso>
		public const int HKEY_CLASSES_ROOT = 1;
		
		/// <summary> HKEY_CURRENT_USER registry key constant, used with getStringKey.</summary>
		/// <seealso cref="getStringKey(int,java.lang.String,java.lang.String)">
		/// </seealso>
		public const int HKEY_CURRENT_USER = 2;

		/// <summary> HKEY_LOCAL_MACHINE registry key constant, used with getStringKey.</summary>
		/// <seealso cref="getStringKey(int,java.lang.String,java.lang.String)">
		/// </seealso>
		public const int HKEY_LOCAL_MACHINE = 3;

		public RegistryUtil()
		{
		}

		/// <summary> Returns the value of the requested key, or null if the key does
		/// not exist or otherwise could not be retrieved.
		/// </summary>
        public static String getStringKey(int regBase, String keyPath, String keyName)
		{
			RegistryKey rootKey = null;
			switch (regBase)
			{
				case HKEY_CLASSES_ROOT:
					rootKey = Registry.ClassesRoot;
					break;

				case HKEY_CURRENT_USER:
					rootKey =  Registry.CurrentUser;
					break;
					
				case HKEY_LOCAL_MACHINE:
					rootKey = Registry.LocalMachine;
					break;
				
			}
			
			if (rootKey != null)
			{			
				// Each path segment is opened in turn from the chosen hive; an unknown regBase
				// leaves rootKey null and returns null.
				RegistryKey subKey = rootKey;

				// Consecutive backslashes yield no empty tokens, so "A\\\\B" opens A then B.
				var keysInPath = new java.util.StringTokenizer(keyPath, "\\");
							
				var keyList = new String[keysInPath.countTokens()]; 
				int j = 0;

				while (keysInPath.hasMoreTokens())
				{
					keyList[j++] = keysInPath.nextToken();
				}
							
				for (int i = 0; i < keyList.Length; i++) 
				{ 
					// Opened intermediate keys are not closed here.
					subKey = findKey(keyList[i], subKey);
					if (subKey == null) return null;
				}

				Object value = subKey.GetValue(keyName);
				if (value != null)
                    return (String) value;
			}
			
			return null;
		}

		private static RegistryKey findKey(String key, RegistryKey parent)
        {
            // Matches by exact, case-sensitive name, whereas the registry itself compares names
            // without regard to case.
            var subKeys = parent.GetSubKeyNames();

			for (int i = 0; i < subKeys.Length; i++)
			{
				if (com.ms.vjsharp.lang.StringImpl.equals(subKeys[i], key)) 
				{
					// Opens the key read-only.
					return parent.OpenSubKey(subKeys[i]);
				}
			}
			return null;
		}
	}
}
