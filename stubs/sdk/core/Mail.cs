// Stands in for the server SDK: the server's mail sending. A plain stand-in: Server.sendMail
// writes each mail (recipients, subject, body and attachments) as a file into the folder "mail"
// of the in-process server's home instead of sending it.
using System.Text;

namespace com.tormelin
{
	internal static class Mail
	{
		public static void send(Server server, View view, User[] to, User[] cc, User[] bcc, string subject, string body, Server.EmailAttachment[] attachments)
		{
			string folder = server.repo().mailFolder;
			System.IO.Directory.CreateDirectory(folder);
			string stamp = System.DateTime.UtcNow.ToString("yyyyMMdd-HHmmss-fff");
			string name = System.IO.Path.Combine(folder, "mail-" + stamp + ".eml");
			for (int i = 1; System.IO.File.Exists(name); i++)
				name = System.IO.Path.Combine(folder, "mail-" + stamp + "-" + i + ".eml");
			StringBuilder sb = new StringBuilder();
			User from = server.getLoggedInUser();
			sb.Append("From: ").Append(address(from)).Append("\r\n");
			sb.Append("To: ").Append(addresses(to)).Append("\r\n");
			if (cc != null && cc.Length > 0)
				sb.Append("Cc: ").Append(addresses(cc)).Append("\r\n");
			if (bcc != null && bcc.Length > 0)
				sb.Append("Bcc: ").Append(addresses(bcc)).Append("\r\n");
			sb.Append("Subject: ").Append(subject).Append("\r\n");
			if (view != null)
				sb.Append("X-View: ").Append(view.getFullName()).Append("\r\n");
			sb.Append("Date: ").Append(System.DateTime.UtcNow.ToString("r")).Append("\r\n\r\n");
			sb.Append(body).Append("\r\n");
			if (attachments != null)
				foreach (Server.EmailAttachment a in attachments)
				{
					byte[] data = System.IO.File.ReadAllBytes(a.m_file.getPath());
					sb.Append("\r\n--- attachment: ").Append(a.m_name).Append(" (").Append(a.m_mimeType).Append(", base64)\r\n");
					sb.Append(System.Convert.ToBase64String(data, System.Base64FormattingOptions.InsertLineBreaks)).Append("\r\n");
				}
			System.IO.File.WriteAllText(name, sb.ToString(), new UTF8Encoding(false));
		}

		private static string address(User u)
		{
			if (u == null)
				return "";
			string mail = u.getEmailAddress();
			return mail == null || mail.Length == 0 ? u.getName() : u.getName() + " <" + mail + ">";
		}

		private static string addresses(User[] users)
		{
			if (users == null)
				return "";
			string[] parts = new string[users.Length];
			for (int i = 0; i < users.Length; i++)
				parts[i] = address(users[i]);
			return string.Join(", ", parts);
		}
	}
}
