/*
 * Static helpers for the search code. One turns a fractional score into a percentage string. The
 * other reads the current Windows account name and strips any domain prefix.
 */
using System;
using System.Security.Principal;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System.Runtime.CompilerServices;

namespace com.elrevia.gantry
{
	public class GantryUtils : Object
	{
		/// <summary>
		/// Scales by 100 and rounds to two decimals, so 0.87654 gives 87.654, which rounds to 87.65
		/// and prints as 87.65%.
		/// </summary>
		public static System.String formatScore(double score)
		{
			return (new java.lang.StringBuffer()).append((object) decimal.Round(new decimal(score * 100), 2)).append("%").ToString();
		}
		
		public static System.String getSystemUserName()
		{
			System.String name = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
			// For DOMAIN\name only the text after the first backslash is returned. A name without
			// a backslash comes back unchanged.
			int domainSlashIndex = StringImpl.indexOf(name, "\\");
			if (domainSlashIndex >= 0)
				return StringImpl.substring(name, domainSlashIndex + 1);
			
			return name;
		}
		private GantryUtils()
		{
		}
	}
}
