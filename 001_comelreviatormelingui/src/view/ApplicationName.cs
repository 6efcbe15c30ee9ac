/*
 * Returns the product name the application shows: the "name" entry of TormeLin.props in the
 * install folder when there is one, otherwise "TormeLin".
 */
#pragma warning disable 108

using com.elrevia.tormelin.gui.util;

namespace com.elrevia.tormelin.gui.view
{
public partial class ApplicationName
{
	private const string m_name = "TormeLin";
	private const string PROPS_FILENAME = "TormeLin.props";
	private static string m_brandName;
	
	public static string getName()
	{
		string name = getBrandName();
        if (name != null)
			return name;
		return m_name;
	}

	/// <summary>
	/// The "name" entry of the props file in the install folder, read once; null when there is
	/// no such file or entry.
	/// </summary>
	private static string getBrandName()
	{
		// Only a name that was found is cached; when the file or the entry is missing the field
		// stays null, so the file is looked up again on the next call.
		if (m_brandName == null)
		{
			java.io.File f = getTormeLinPropFile();
			if (f != null)
			{
				// Errors while reading are ignored, which leaves the built-in name in use.
				try
				{
					java.io.FileInputStream stream = new java.io.FileInputStream(f);
					try
					{
						java.util.Properties props = new java.util.Properties();
						props.load(stream);
						m_brandName = props.getProperty("name");
					}
					finally
					{
						stream.close();
					}
				}
				catch (System.Exception)
				{
				}
			}
		}
		return m_brandName;
	}

    private static java.io.File getTormeLinPropFile()
    {
		string root = com.elrevia.tormelin.gui.util.RuntimeEnvironment.getAppDirectory();
		java.io.File f = new java.io.File(root, PROPS_FILENAME);
		if (f != null && f.exists())
			return f;
		return null;
    }
}
}
