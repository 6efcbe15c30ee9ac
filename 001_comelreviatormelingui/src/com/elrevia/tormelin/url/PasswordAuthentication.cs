/*
 * Holds a user name and password pair exactly as given. The getters return the stored references,
 * so the caller's password array is shared rather than copied.
 */
namespace com.elrevia.tormelin.url
{
	/// <summary>
	/// Holds a user name and password pair.
	/// </summary>
	public class PasswordAuthentication
	{
		private string username;
		private char[] password;

		public PasswordAuthentication(string username, char[] password)
		{
			this.username = null;
			this.password = null;
			this.username = username;
			this.password = password;
		}

		public virtual string getUserName()
		{
			return username;
		}

		public virtual char[] getPassword()
		{
			return password;
		}
	}
}
