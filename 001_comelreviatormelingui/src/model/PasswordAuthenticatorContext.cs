/*
 * Carries a ServerInfo, a user name and an array of names as mutable state. Each value can be read
 * or replaced through a getter and setter pair, with no checks on the values.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model {
  //
  // class scope is "public"
  //
	public class PasswordAuthenticatorContext {
	  /// <summary>
	  /// User name and name list start null.
	  /// </summary>
	  public PasswordAuthenticatorContext(ServerInfo info)
		: this(info, null, null) {
		}

	  public PasswordAuthenticatorContext(ServerInfo info,
		String userName,
		String[] allNames
	  ) {
		m_info = info;
		m_userName = userName;
		// The array is kept by reference, so later changes the caller makes to it show through
		// getAllNames.
		m_allNames = allNames;
	  }

	  public virtual void setServerInfo(ServerInfo info) {
			m_info = info;
	  }
	  public virtual ServerInfo getServerInfo() {
			return m_info;
	  }

	  public virtual void setUserName(String userName) {
			m_userName = userName;
	  }
	  public virtual String getUserName() {
			return m_userName;
	  }

	  public virtual void setAllNames(String[] allNames) {
			m_allNames = allNames;
	  }
	  public virtual String[] getAllNames() {
			return m_allNames;
	  }
			  /// <summary>
			  /// The shallow copy shares the same ServerInfo and names array with the original.
			  /// </summary>
			  public virtual Object MemberwiseClone() {
		return base.MemberwiseClone();
	  }
			  public override String ToString() {
		return GetType().FullName + "@" + GetHashCode().ToString("x");
	  }
			  private ServerInfo m_info;
			  private String m_userName;
			  private String[] m_allNames;
			}
}
