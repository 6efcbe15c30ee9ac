/*
 * Collects fixed values for the Gantry component: container type codes, property keys for
 * connection and naming values, personal option keys, and limits for search history and page size.
 * The private constructor means the class is never instantiated, so its members are reached
 * statically.
 */
using com.elrevia.gantry.gui.model;
using com.ms.vjsharp.cor;

namespace com.elrevia.gantry.gui.model {
  public class GantryConstants {
    public const int REPOSITORY_CONTAINER = 0;
    public const int TORMELIN_PROJECT_CONTAINER = 1;
    /// <summary>
    /// Shares the value 1 with TORMELIN_PROJECT_CONTAINER, so a container type alone cannot tell a
    /// project from a view.
    /// </summary>
    public const int TORMELIN_VIEW_CONTAINER = 1;
    public const string TORMELIN_ADDRESS_PROP = "Address";
    public const string TORMELIN_PORT_PROP = "Port";
    public const string TORMELIN_URL_PROP = "TormeLin URL";
    public const string TORMELIN_SHORTCUT_PROP = "TormeLin Shortcut Servlet URL";
    public const string TORMELIN_PROJECT_NAME_PROP = "Project Name";
    public const string TORMELIN_VIEW_NAME_PROP = "View Name";
    public const string ICON_PROP = "Icon Servlet";
    public const string PERSONAL_OPTION_GANTRY_SERVER = "Gantry Component::Server Name";
    public const string PERSONAL_OPTION_GANTRY_USER = "Gantry Component::User Name";
    public const int MAX_SEARCH_HISTORY = 10;
    public const int DEFAULT_PAGE_SIZE = 25;
    /// <summary>
    /// The only mutable member, and it starts as null. GantryPlugin.getID returns it directly, so
    /// it must be assigned before a plugin's ID is read.
    /// </summary>
    public static string GANTRY_ID;

    private GantryConstants() {
    }

    [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
    [JavaFlags(4227077)]
    public virtual object MemberwiseClone() {
      ms.vjsharp.lang.ObjectImpl.clone(this);
      return base.MemberwiseClone();
    }

    [JavaFlags(4227073)]
    public override string ToString() {
      return ms.vjsharp.lang.ObjectImpl.jloToString(this);
    }
  }
}
