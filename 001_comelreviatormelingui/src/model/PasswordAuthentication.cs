/*
 * Holds a user name, a password and a credentials flag, all fixed at construction and only read
 * back through getters.
 */
using System;

namespace com.elrevia.tormelin.gui.model {
  //
	// class uses internal storage for all instance variables
	// class scope is "public"
	//
  public class PasswordAuthentication {
		public PasswordAuthentication(String userName,
		  String password,
		  bool isSetCredentials
		) {
		  m_userName = userName;
		  m_password = password;
		  m_isSetCredentials = isSetCredentials;
		}
		public virtual String getPassword() {
		  return m_password;
		}
		public virtual String getUserName() {
		  return m_userName;
		}
		public virtual bool isSetCredentialsOn() {
		  return m_isSetCredentials;
		}
				/// <summary>
				/// Returns a shallow copy that shares the same string references.
				/// </summary>
				public virtual Object MemberwiseClone() {
		  return base.MemberwiseClone();
		}
				public override String ToString() {
		  // Gives the type name plus the hash code in hex, so the password never appears in the
		  // text.
		  return GetType().FullName + "@" + GetHashCode().ToString("x");
		}
				private String m_password;
				private String m_userName;
				private bool m_isSetCredentials;
	  }
}
