#pragma warning disable 108

using com.elrevia.tormelin.gui.util;

namespace com.elrevia.tormelin.gui.view
{
public partial class ApplicationName
{
	private const string m_name = "TormeLin";
	private const string PROPS_FILENAME = "TormeLin.props";
	private static string m_brandName;
	
	/// <summary>
	/// A brand name, when present, replaces the default product name.
	/// </summary>
	public static string getName()
	{
		string name = getBrandName();
        if (name != null)
			return name;
		return m_name;
	}

    private static java.io.File getTormeLinPropFile()
    {
		string root = com.elrevia.tormelin.gui.util.RuntimeEnvironment.getAppDirectory();
		java.io.File f = new java.io.File(root, PROPS_FILENAME);
		// Returns null when the props file is absent from the install folder.
		if (f != null && f.exists())
			return f;
		return null;
    }
}
}
