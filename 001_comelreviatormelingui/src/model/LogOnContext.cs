namespace com.elrevia.tormelin.gui.model
{
    using Server = com.tormelin.Server;
    using ServerInfo = com.tormelin.ServerInfo;
    
    /// <summary>
    /// Holds everything one logon attempt needs: server details, credentials, when the dialog is
    /// shown, and the helpers used when a password is missing or rejected.
    /// </summary>
    public class LogOnContext
    {
        /// <summary> The server information.</summary>
        private ServerInfo m_info = null;
        
        /// <summary> The user specified username.</summary>
        private System.String m_username = null;
        
        /// <summary> The user specified password.</summary>
        private System.String m_password = null;
        
        /// <summary> Whether the dialog should always be shown.</summary>
        private bool m_alwaysShow = false;
        
        /// <summary> Forces the user logon dialog to appear.</summary>
        private bool m_forceUserLogon = false;
        
        /// <summary>PasswordAuthenticator objects can be used to provide passwords for
        /// clients when logging into the Server, if one is not provided in the
        /// ServerInfo object used to login.  The PasswordChooser uses
        /// the PasswordAuthenticator to obtain passwords for servers
        /// it errors on doing a login.
        /// </summary>
        private PasswordAuthenticator m_authenticator = null;
        /// <summary>This object is used to ask the client for a new password, it is
        /// only used when the password it has is invalid.
        /// </summary>
        private PasswordChooser m_passwordChooser = null;
        /// <summary>An error handler to pass error messages to, this works
        /// with the PasswordChooser, and can also be used by other
        /// code.  The Browser uses this error handler to pass LogOn
        /// error messages on to the LogOffPanel so it can inform the
        /// user of error Logging in.
        /// </summary>
        private ErrorHandler m_handler = null;

        /// <summary>
        /// Constructs a logOn context
        /// </summary>
        public LogOnContext()
        {
        }

        /// <summary>
        /// Constructs a copy of the specified logOn context
        /// </summary>
        /// <param name="context">The context</param>
        public LogOnContext(LogOnContext context)
        {
            // The copy takes every field by reference, so both contexts share the same server
            // info, authenticator, chooser and error handler.
            m_info = context.getServerInfo();
            m_username = context.getUserName();
            m_password = context.getPassword();
            // Both dialog flags are copied as well, so a copy made for a retry brings up the
            // dialog exactly as the first attempt did.
            m_alwaysShow = context.isAlwaysShow();
            m_forceUserLogon = context.isForceUserLogon();
            m_authenticator = context.getAuthenticator();
            m_passwordChooser = context.getPasswordChooser();
            m_handler = context.getErrorHandler();
        }

        /// <summary>
        /// Returns the server information.
        /// </summary>
        public virtual ServerInfo getServerInfo()
        {
            return m_info;
        }

        /// <summary>
        /// Sets the server information.
        /// </summary>
        public virtual void setServerInfo(ServerInfo info)
        {
            m_info = info;
        }
        
        /// <summary>
        /// Returns the username.
        /// </summary>
        public virtual System.String getUserName()
        {
            return m_username;
        }

        /// <summary>
        /// Sets the username.
        /// </summary>
        public virtual void setUserName(System.String username)
        {
            m_username = username;
        }
        
        /// <summary>
        /// Returns the password.
        /// </summary>
        public virtual System.String getPassword()
        {
            return m_password;
        }

        /// <summary>
        /// Sets the password.
        /// </summary>
        public virtual void setPassword(System.String password)
        {
            m_password = password;
        }

        /// <summary>
        /// Returns whether the dialog should always be shown.
        /// </summary>
        public virtual bool isAlwaysShow()
        {
            return m_alwaysShow;
        }

        /// <summary>
        /// Sets whether the dialog should always be shown.
        /// </summary>
        public virtual void setAlwaysShow(bool alwaysShow)
        {
            m_alwaysShow = alwaysShow;
        }

        /// <summary>
        /// Returns whether the user logon dialog should be shown.
        /// </summary>
        public virtual bool isForceUserLogon()
        {
            return m_forceUserLogon;
        }

        /// <summary>
        /// Sets whether the user logon dialog should be shown.
        /// </summary>
        public virtual void setForceUserLogon(bool forceUserLogon)
        {
            m_forceUserLogon = forceUserLogon;
        }
        
        /// <summary>
        /// returns the current PasswordAuthenticator
        /// </summary>
        /// <returns> PasswordAuthenticator
        /// </returns>
        public virtual PasswordAuthenticator getAuthenticator()
        {
            return m_authenticator;
        }

        /// <summary>
        /// Sets the current PasswordAuthenticator, null to disable
        /// </summary>
        /// <param name="authenticator">PasswordAuthenticator to set
        /// </param>
        public virtual void setAuthenticator(PasswordAuthenticator authenticator)
        {
            m_authenticator = authenticator;
        }

        /// <summary>
        /// returns the current PasswordChooser
        /// </summary>
        /// <returns> PasswordChooser
        /// </returns>
        public virtual PasswordChooser getPasswordChooser()
        {
            return m_passwordChooser;
        }

        /// <summary>
        /// Sets the current PasswordChooser, null to disable
        /// </summary>
        /// <param name="passwordChooser">PasswordChooser to use
        /// </param>
        public virtual void setPasswordChooser(PasswordChooser passwordChooser)
        {
            m_passwordChooser = passwordChooser;
        }

        /// <summary>
        /// returns the current ErrorHandler
        /// </summary>
        /// <returns> ErrorHandler
        /// </returns>
        public virtual ErrorHandler getErrorHandler()
        {
            return m_handler;
        }

        /// <summary>
        /// Sets the current ErrorHandler, null to disable
        /// </summary>
        /// <param name="handler">ErrorHandler to set
        /// </param>
        public virtual void setErrorHandler(ErrorHandler handler)
        {
            m_handler = handler;
        }
    }
}
