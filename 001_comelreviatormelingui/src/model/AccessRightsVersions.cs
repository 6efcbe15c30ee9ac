using System;
using com.elrevia.tormelin.gui.util;

namespace com.elrevia.tormelin.gui.model
{

/// <summary>
/// Access Right Version Numbers to determine format of access rights setup.
/// </summary>
public class AccessRightsVersions
{
	private AccessRightsVersions()
	{
	}

	private static void addPermission(Hashtable t, com.tormelin.Permission permission, short val)
	{
		t.put(new java.lang.Integer(permission.getID()), new java.lang.Short(val));
	}

	/**
	 * Helpers just to make the code a little simpler to ready.
	 */
	private static void addPermission(Hashtable t, int permission, short val)
	{
		t.put(new java.lang.Integer(permission), new java.lang.Short(val));
	}

	/// <summary>
	/// Returns -1 for a permission missing from the table, and since any revision level is at least
	/// -1, an absent entry counts as supported in the checks that do not fall back.
	/// </summary>
	private static short getServerLevel(Hashtable t, int permission)
	{
		Object o = t.get(new java.lang.Integer(permission));
		if (o != null)
		{
			java.lang.Short defLevel = (java.lang.Short)o;
			return defLevel.shortValue();
		}

		return -1;
	}

	public static bool isGenericRightSupported(com.tormelin.Server s, int permission)
	{
		short so = getServerLevel(m_genericACL, permission);
		return s.getRevisionLevel() >= so;
	}

	public static bool isServerRightSupported(com.tormelin.Server s, int permission)
	{
		short so = getServerLevel(m_serverACL, permission);
		return s.getRevisionLevel() >= so;
	}

	/// <summary>
	/// View, item and file checks fall back when their table has no entry: a file goes to item,
	/// then item goes to generic.
	/// </summary>
	public static bool isViewRightSupported(com.tormelin.Server s, int permission)
	{
		short so = getServerLevel(m_viewACL, permission);

		// If view not defined, look at default
		if (so == -1)
			return isGenericRightSupported(s, permission);
		
		return s.getRevisionLevel() >= so;
	}

	public static bool isItemRightSupported(com.tormelin.Server s, int permission)
	{
		short so = getServerLevel(m_itemACL, permission);

		// If Item not defined, look at default
		if (so == -1)
			return isGenericRightSupported(s, permission);
		
		return s.getRevisionLevel() >= so;
	}

	public static bool isFileRightSupported(com.tormelin.Server s, int permission)
	{
		short so = getServerLevel(m_fileACL, permission);

		// If file not defined, look at item
		if (so == -1)
			return isItemRightSupported(s, permission);
		
		return s.getRevisionLevel() >= so;
	}

	public static bool isComponentRightSupported(com.tormelin.Server s, int permission)
	{
		short so = getServerLevel(m_componentACL, permission);
		return s.getRevisionLevel() >= so;
	}

	/// <summary>
	/// Filters and queries have no table of their own and reuse the generic one.
	/// </summary>
	public static bool isFilterRightSupported(com.tormelin.Server s, int permission)
	{
		short so = getServerLevel(m_genericACL, permission);
		return s.getRevisionLevel() >= so;
	}

	public static bool isQueryRightSupported(com.tormelin.Server s, int permission)
	{
		short so = getServerLevel(m_genericACL, permission);
		return s.getRevisionLevel() >= so;
	}

	/// <summary>
	/// When an entry is defined, the stored level is ignored and only the promotion support flag is
	/// used.
	/// </summary>
	public static bool isPromotionStateRightSupported(com.tormelin.Server s, int permission)
	{
		short so = getServerLevel(m_promotionACL, permission);

		// If promotion state level not defined, look at if promos are supported
		if (so == -1)
			return isGenericRightSupported(s, permission);
		
		return isPromotionRightsSupported(s);
	}

	public static bool isComponentRightsSupported(com.tormelin.Server s)
	{
		short so = COMPONENT_RIGHTS;
		return s.getRevisionLevel() >= so;
	}

	/// <summary>
	/// A null type counts as unsupported; the server level is read from the type.
	/// </summary>
	public static bool isFilterRightsSupported(com.tormelin.Type type)
	{
		short so = FILTER_RIGHTS;
		return type != null && type.getServer().getRevisionLevel() >= so;
	}

	public static bool isQueryRightsSupported(com.tormelin.Type type)
	{
		short so = QUERY_RIGHTS;
		return type != null && type.getServer().getRevisionLevel() >= so;
	}

	/**
	 * Promotion states are supported on every server now...no release planned that would
	 * remove them, so we'll jus assume this is true.
	 */
	public static bool isPromotionRightsSupported(com.tormelin.Server s)
	{
		return true;
	}

	/**
	 * Hashtables for ACL Permissions
	 */
	private static Hashtable m_genericACL = new Hashtable();
	private static Hashtable m_serverACL = new Hashtable();
	private static Hashtable m_viewACL = new Hashtable();
	private static Hashtable m_itemACL = new Hashtable();
	private static Hashtable m_fileACL = new Hashtable();
	private static Hashtable m_componentACL = new Hashtable();
 	private static Hashtable m_promotionACL = new Hashtable();

	private static short COMPONENT_RIGHTS;
	private static short FILTER_RIGHTS;
	private static short QUERY_RIGHTS;
}// class AccessRightsVersions

}
