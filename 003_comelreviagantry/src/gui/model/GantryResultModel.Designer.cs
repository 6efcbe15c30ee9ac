using System;

namespace com.elrevia.gantry.gui.model
{
	public partial class GantryResultModel
	{
		/// <summary>
		/// Undoes the %xx escapes in a URL put together from the base URL and a property value.
		/// </summary>
		private string decode(string url)
		{
			return Uri.UnescapeDataString(url);
		}
	}
}
