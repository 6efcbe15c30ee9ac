/*
 * Describes one node in a tree of containers. Each context keeps a link to its parent, a display
 * name, an ID, an icon URL, a property table and a type code, all fixed at construction. Property
 * lookups read the table by name and return strings. Equality compares whole chains by following
 * parent links recursively.
 */
using com.ms.vjsharp.cor;
using __n214b0f1c28eed475ce67c68b = com.ms.vjsharp.lang.__n214b0f1c28eed475ce67c68b;
using StringImpl = com.ms.vjsharp.lang.StringImpl;

namespace com.elrevia.gantry.gui.model {
  public class GantryContainerContext {
    private const string EMPTY = "";
    private GantryContainerContext m_parent;
    private string m_display;
    private string m_iconURL;
    private string m_gantryID;
    private java.util.Hashtable m_props;
    private int m_containerType;

    public GantryContainerContext(GantryContainerContext parent, string displayName, string gantryID, string iconURL, java.util.Hashtable props, int containerType) {
      m_parent = null;
      m_display = "";
      m_iconURL = null;
      m_gantryID = null;
      m_props = null;
      m_containerType = -1;
      m_parent = parent;
      m_display = displayName;
      m_gantryID = gantryID;
      m_iconURL = iconURL;
      m_props = props;
      m_containerType = containerType;
    }

    public virtual GantryContainerContext getParent() {
      return m_parent;
    }

    public virtual string getDisplayName() {
      return m_display;
    }

    public virtual string getGantryID() {
      return m_gantryID;
    }

    public virtual string getIconURL() {
      return m_iconURL;
    }

    /// <summary>
    /// Returns null when the table, the name or the stored entry is null. Otherwise the entry is
    /// converted with genCastToString before it is returned.
    /// </summary>
    public virtual string getPropertyValue(string name) {
      if (null != m_props && null != name) {
        object value = m_props.get(name);
        if (value != null) return __n214b0f1c28eed475ce67c68b.genCastToString(value);
      }
      return null;
    }

    public virtual int getContainerType() {
      return m_containerType;
    }

    /// <summary>
    /// Returns the display name unchanged, so a context built with a null name gives null here.
    /// </summary>
    public override string ToString() {
      return getDisplayName();
    }

    private java.util.Hashtable getProps() {
      return m_props;
    }

    /// <summary>
    /// Two contexts are equal only when both parents are null or the parents are recursively equal,
    /// and the display name, ID, type code, icon URL and property table all match as well. For
    /// example, two contexts with the same name but different parents compare false.
    /// </summary>
    public override bool Equals(object obj) {
      GantryContainerContext self = this;
      if (obj != null && obj is GantryContainerContext) {
        GantryContainerContext other = (GantryContainerContext) obj;
        if (getParent() == null && other.getParent() == null || getParent() != null && other.getParent() != null && getParent().Equals(other.getParent())) if (StringImpl.equals(getDisplayName(), other.getDisplayName()) && StringImpl.equals(getGantryID(), other.getGantryID()) && getContainerType() == other.getContainerType()) if (null == getIconURL() && null == other.getIconURL() || null != getIconURL() && null != other.getIconURL() && StringImpl.equals(getIconURL(), other.getIconURL())) if (null == self.getProps() && null == other.getProps() || null != self.getProps() && null != other.getProps() && self.getProps().Equals(other.getProps())) return true;
      }
      return false;
    }

    [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
    [JavaFlags(4227077)]
    public virtual object MemberwiseClone() {
      ms.vjsharp.lang.ObjectImpl.clone(this);
      return base.MemberwiseClone();
    }
  }
}
