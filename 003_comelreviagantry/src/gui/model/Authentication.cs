/*
 * Holds a username, a password and a flag saying whether credentials should be set. All three are
 * fixed when the object is built and can only be read back through the getters afterwards.
 */
using com.ms.vjsharp.cor;

namespace com.elrevia.gantry.gui.model {
  public class Authentication {
    private string m_user;
    private string m_pwd;
    private bool m_setCredentials;

    /// <summary>
    /// Arguments are stored exactly as given, including null. The defaults assigned first are
    /// always overwritten by the parameters.
    /// </summary>
    public Authentication(string username, string password, bool setCredentials) {
      this.m_user = null;
      this.m_pwd = null;
      this.m_setCredentials = false;
      this.m_user = username;
      this.m_pwd = password;
      this.m_setCredentials = setCredentials;
    }

    public virtual string getUsername() {
      return this.m_user;
    }

    public virtual string getPassword() {
      return this.m_pwd;
    }

    public virtual bool isSetCredentialsOn() {
      return this.m_setCredentials;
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
