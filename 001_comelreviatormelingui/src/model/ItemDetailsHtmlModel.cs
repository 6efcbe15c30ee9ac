/*
 * Turns a view member into HTML detail text by filling a per-type template file.
 * generateDetailHTML finds the template in the directory of the server list, caches its text per
 * type name and rereads it only when the file's modification time changes. generateItemText then
 * replaces each ~~Key~~ token. A key is resolved in turn as a view-level value (revision, project,
 * view), as an alias for a fixed property name, or as a case-insensitive match against the type's
 * properties. Resolved values are HTML-escaped, except for the attachment link list, which is
 * built as markup; writeSample emits a template that lists every property of a type as such a
 * token.
 */
using com.elrevia.tormelin.gui.util;
using com.tormelin;
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Data;
namespace com.elrevia.tormelin.gui.model
{
	using com.tormelin;
	using com.elrevia.tormelin;
	public class ItemDetailsHtmlModel
	{
		private const string HTML_DL = "<DL>\n\n";
		private const string HTML_BR = "<BR>";
		private const string HTML_CLOSE_DT = "</DT>";
		private const string HTML_DT = "<DT>";
		private const string HTML_LT = "&lt;";
		private const string HTML_GT = "&gt;";
		private const string HTML_AMP = "&amp;";
		private const string HTML_QUOT = "&quot;";
		private const string HTML_APOS = "&#39;";
		private const string HTML_CLOSE_DL = "</DL>\n\n";
		private const string EMPTY_STRING = "";
		private const string AUDIT = "Audit";
		private const string FILE = "File";
		private const string CHANGE_REQUEST = "Change";
		private const string REQUIREMENT = "Requirements";
		private const string TOPIC = "Topics";
		private const string TASK = "Tasks";
		/// <summary>
		/// A token is written with two of these on each side, e.g. ~~Author~~; a single '~' in the
		/// template is copied through unchanged.
		/// </summary>
		private const char DELIMITER = '~';
		private const string REVISION = "Revision";
		private const string MODIFIED_BY = "Author";
		private const string MODIFIED_TIME = "Date&Time";
		private const string BRANCH_REVISION = "BranchRevision";
		private const string REASON = "Reason";
		private const string PROJECT_NAME = "Project";
		private const string VIEW_NAME = "View";
		private const string TYPE = "Type";
		private const string FOLDER = "Folder";
		private const string FOLDER_PATH = "FolderPath";
		private const string ITEM = "Item";
		private const string ITEM_DETAILS = "ItemDetails";
		private const string ITEM_VERSION = "ItemVersion";
		private const string SELECTION_VERSION = "SelectionVersion";
		private const string COMMENT = "Comment";
		/// <summary>
		/// This special token's value is generated HTML links rather than an escaped property
		/// value.
		/// </summary>
		private const string ATTACHMENT_LIST = ":AttachmentLinks";

		/// <summary>
		/// This holds template text per type name. It is always updated together with
		/// m_templateTimestamps, so a cached text is served only while its stored stamp equals the
		/// file's lastModified.
		/// </summary>
		private com.elrevia.tormelin.gui.util.Hashtable m_cachedTemplates;

		private com.elrevia.tormelin.gui.util.Hashtable m_templateTimestamps;

		public ItemDetailsHtmlModel()
		{
			this.m_cachedTemplates = new com.elrevia.tormelin.gui.util.Hashtable();
			this.m_templateTimestamps = new com.elrevia.tormelin.gui.util.Hashtable();
		}

		/// <summary>
		/// This maps known type classes to report names for the older template naming, so a
		/// ChangeRequest type gives "Change"; any other type falls back to its own name.
		/// </summary>
		private string getReportTypeName(com.tormelin.Type t)
		{
			if (t is com.tormelin.File.Type)
			{
				return FILE;
			}

			if (t is com.tormelin.ChangeRequest.Type)
			{
				return CHANGE_REQUEST;
			}

			if (t is com.tormelin.Task.Type)
			{
				return TASK;
			}

			if (t is com.tormelin.Topic.Type)
			{
				return TOPIC;
			}

			if (t is com.tormelin.Audit.Type)
			{
				return AUDIT;
			}

			if (t is com.tormelin.Requirement.Type)
			{
				return REQUIREMENT;
			}

			return t.getName();
		}

		/// <summary>
		/// This returns null when there is no item or no template file for its type; otherwise it
		/// fills the template with line breaks turned into &lt;BR&gt;.
		/// </summary>
		public virtual string generateDetailHTML(com.tormelin.ViewMember item)
		{
			if (item != null)
			{
				string template = this.getCachedTemple(item);
				if (template != null)
				{
					return this.generateItemText(item, template, true);
				}
			}

			return null;
		}

		/// <summary>
		/// The cache key is the type name, so items of the same type share one template. A missing
		/// file returns null without touching the cache, and any change in lastModified, newer or
		/// older, forces a reread.
		/// </summary>
		private string getCachedTemple(com.tormelin.ViewMember item)
		{
			string typeName = ((com.tormelin.TypedResource)item).getType().getName();
			java.io.File templatefile = this.getDetailTemplate(item);
			if (templatefile == null)
			{
				return null;
			}

			long currentstamp = templatefile.lastModified();
			java.lang.Long laststamp = (java.lang.Long)this.m_templateTimestamps.get(typeName);
			if (laststamp == null || laststamp.longValue() != currentstamp)
			{
				string template = this.getTemplateString(templatefile);
				if (template == null)
				{
					return null;
				}

				this.m_cachedTemplates.put(typeName, template);
				this.m_templateTimestamps.put(typeName, new java.lang.Long(currentstamp));
				return template;
			}

			return (string)this.m_cachedTemplates.get(typeName);
		}

		private java.io.File getDetailTemplate(com.tormelin.ViewMember item)
		{
			if (item != null)
			{
				return this.getTemplateFile(((com.tormelin.TypedResource)item).getType());
			}

			return null;
		}

		private java.io.File getTemplateFile(com.tormelin.Type type)
		{
			// templates are looked up beside the server list, first as
			// <lower_cased_type_name>.details.html, then as
			// details.<lower_cased_report_type_name>.html
			java.io.File parentDir = new java.io.File(com.tormelin.ConfigFiles.getServerList().getParent());
			// For example, a type named ChangeRequest is looked for first as
			// changerequest.details.html and then as details.change.html; a path that exists but
			// is a directory is skipped.
			java.io.File templateFile = new java.io.File(parentDir, this.getTemplateName(type));
			if (templateFile.exists() && templateFile.isFile())
			{
				return templateFile;
			}

			templateFile = new java.io.File(parentDir, this.getTemplateNameOLD(type));
			if (templateFile.exists() && templateFile.isFile())
			{
				return templateFile;
			}

			// When neither name exists, generateDetailHTML returns null for this item.
			return null;
		}

		private string getTemplateName(com.tormelin.Type type)
		{
			string template = null;
			if (type != null)
			{
				template = new System.Text.StringBuilder().Append(type.getName().ToLower()).Append(".details.html").ToString();
			}

			return template;
		}

		private string getTemplateNameOLD(com.tormelin.Type type)
		{
			string template = null;
			string name = this.getReportTypeName(type);
			if (name != null)
			{
				template = new System.Text.StringBuilder().Append("details.").Append(name.ToLower()).Append(".html").ToString();
			}

			return template;
		}

		/// <summary>
		/// The file is read as UTF-8 line by line. readLine drops the line terminators and none are
		/// added back, so lines "a" and "b" become "ab", and any break the output needs must come
		/// from HTML markup. The reader is closed in the finally block even if a read throws.
		/// </summary>
		private string getTemplateString(java.io.File template)
		{
			java.io.FileInputStream fis = new java.io.FileInputStream(template);
			java.io.BufferedReader rd = new java.io.BufferedReader(new java.io.InputStreamReader(fis, com.elrevia.tormelin.gui.util.EncodingSupport.getUTF8()));
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			try
			{
				string currentLine;
				while ((currentLine = rd.readLine()) != null)
				{
					sb.Append(currentLine);
				}

				return sb.ToString();
			}
			finally
			{
				rd.close();
			}
		}

		/// <summary>
		/// This makes a single pass: template text between tokens is copied in slices from
		/// lastCopyPos, and each ~~Key~~ is replaced by its value. Trace for "A~~Name~~B": the
		/// first '~' is read at index 1 and index 2 is also '~', so "A" (length 2-0-1) is copied.
		/// The key starts at 3 and the scan stops at index 7, where "~~" begins, giving "Name". The
		/// value is appended, curPos jumps to 9, and "B" is copied at the end.
		/// </summary>
		public virtual string generateItemText(com.tormelin.ViewMember item, string template, bool convertCRtoBR)
		{
			if (template == null)
			{
				return null;
			}

			int curPos = 0;
			int lastCopyPos = 0;
			int templateLength = template.Length;
			// Twice the template length is only the initial capacity; the builder grows if the
			// values are longer.
			System.Text.StringBuilder ret = new System.Text.StringBuilder(template.Length * 2);
			char[] templateChars = template.ToCharArray();
			while (curPos < templateLength)
			{
				char c = templateChars[curPos++];
				if (c == DELIMITER && curPos < templateLength && templateChars[curPos] == DELIMITER)
				{
					// Success, we have '~~' at templateChars[curPos]...
					// Copy what we have so far to ret
					ret.Append(templateChars, lastCopyPos, curPos - lastCopyPos - 1);
					// Advance pointer past the '~~'
					curPos = curPos + 1;
					// Record where the token starts
					int key = curPos;
					// Because && binds tighter than ||, the scan continues while the current char
					// is not '~' or the next one is not '~', stopping at the first "~~" or at the
					// end. An unclosed token such as "A~~Name" still takes "Name" as its key, and
					// curPos then lands past the end, so no tail is copied.
					while (curPos < templateLength && templateChars[curPos] != DELIMITER || curPos + 1 < templateLength && templateChars[curPos + 1] != DELIMITER)
					{
						// Advance the pointer until we find '~~'
						++curPos;
					}

					// Str now = the interior of the '~~...~~' token
					string str = new string(templateChars, key, curPos - key);
					string value = null;
					// Attachment links are markup and skip escaping, while every other value is
					// escaped; a null value appends nothing, since StringBuilder.Append ignores a
					// null string.
					if (string.Equals(str, ATTACHMENT_LIST))
					{
						value = this.getAttachmentList(item);
					}
					else
					{
						value = this.getEscapedString(this.lookup(item, str), convertCRtoBR);
					}

					ret.Append(value);
					// Advance pointer past the closing '~~'
					curPos = curPos + 2;
					// Copying resumes after the closing "~~", so values are never rescanned for
					// tokens, and an unknown key's literal ~~Key~~ stays in the output.
					lastCopyPos = curPos;
				}
			}

			if (lastCopyPos < templateLength)
			{
				ret.Append(templateChars, lastCopyPos, templateLength - lastCopyPos);
			}

			return ret.ToString();
		}

		/// <summary>
		/// This returns an empty string unless the member is an Item whose type defines an
		/// AttachmentNames property. Otherwise it joins one anchor per attachment with ", ", e.g.
		/// &lt;a href="att:ID:name"&gt;name&lt;/a&gt;, with the name escaped in both places.
		/// </summary>
		private string getAttachmentList(com.tormelin.ViewMember vm)
		{
			if (!(vm is com.tormelin.Item))
			{
				return "";
			}

			com.tormelin.Item item = (com.tormelin.Item)vm;
			if (((com.tormelin.TypedResource)item).getType().getProperties().find("AttachmentNames") != null)
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				com.tormelin.Content[] attachments = item.getAttachments();
				for (int i = 0; i < attachments.Length; i++)
				{
					if (i != 0)
					{
						sb.Append(", ");
					}

					sb.Append("<a href=\"att:").Append(attachments[i].getID()).Append(":").Append(this.getEscapedString(attachments[i].getName(), false)).Append("\">");
					sb.Append(this.getEscapedString(attachments[i].getName(), false));
					sb.Append("</a>");
				}

				return sb.ToString();
			}

			return "";
		}

		/// <summary>
		/// The order of checks matters. View-level keys from getException return at once, alias
		/// keys skip the property search, and only after both is the type searched. The first two
		/// steps compare case-sensitively, so "revision" falls through to the property search.
		/// </summary>
		private string lookup(com.tormelin.ViewMember item, string key)
		{
			string propName = key;
			string exception = null;
			// try system props
			exception = this.getException(item, key);
			if (exception != null)
			{
				return exception;
			}

			// see if theres an exception to the rule
			exception = this.getExceptionPropNames(item, key);
			if (exception != null)
			{
				propName = exception;
			}
			else
			{
				// case-insensitive search for key ~ p.getName()
				propName = this.findProperty(item, key);
			}

			// Finally, if its an unknown key, return the ~~Key~~ string
			if (propName == null)
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.Append(DELIMITER);
				sb.Append(DELIMITER);
				sb.Append(key);
				sb.Append(DELIMITER);
				sb.Append(DELIMITER);
				return sb.ToString();
			}

			// An alias from getExceptionPropNames is passed on here without checking that the type
			// has that property.
			return com.elrevia.tormelin.gui.model.SDKDisplayNames.getDisplayValue((com.tormelin.TypedResource)item, propName);
		}

		/// <summary>
		/// This returns the internal name of the first property, in collection order, that matches
		/// pname.
		/// </summary>
		private string findProperty(com.tormelin.ViewMember item, string pname)
		{
			com.tormelin.PropertyCollection propCol = ((com.tormelin.TypedResource)item).getType().getProperties();
			int count = 0;
			com.tormelin.Property[] properties = (com.tormelin.Property[])propCol.toArray((object[])(new com.tormelin.Property[count]));
			for (int i = 0; i < properties.Length; i++)
			{
				if (this.matches(properties[i], pname))
				{
					return properties[i].getName();
				}
			}

			return null;
		}

		/// <summary>
		/// There are three tries, all case-insensitive: the internal name, the display name, and
		/// then the display name and key with whitespace removed, so a key "FixedIn" matches a
		/// display name "Fixed In".
		/// </summary>
		private bool matches(com.tormelin.Property p, string pname)
		{
			if (string.Equals(p.getName(), pname, System.StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}

			if (string.Equals(p.getDisplayName(), pname, System.StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}

			if (string.Equals(this.stripWS(p.getDisplayName()), this.stripWS(pname), System.StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// This removes every char for which java.lang.Character.isWhitespace is true, including
		/// tabs and line breaks; an empty source yields an empty string.
		/// </summary>
		private string stripWS(string source)
		{
			int n = source.Length;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < n; i++)
			{
				char ch = source[i];
				if (!java.lang.Character.isWhitespace(ch))
				{
					sb.Append(ch);
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Some template keys read a property with a different name: ~~Author~~ reads
		/// ModifiedUserID and ~~Reason~~ reads the Comment property. Only exact, case-sensitive
		/// matches count.
		/// </summary>
		private string getExceptionPropNames(com.tormelin.ViewMember item, string key)
		{
			if (string.Equals(key, MODIFIED_BY))
			{
				return "ModifiedUserID";
			}

			if (string.Equals(key, MODIFIED_TIME))
			{
				return "ModifiedTime";
			}

			if (string.Equals(key, BRANCH_REVISION))
			{
				return "DotNotation";
			}

			if (string.Equals(key, REASON))
			{
				return COMMENT;
			}

			return null;
		}

		/// <summary>
		/// These values come from the view member rather than a property: its view version, the
		/// project of its view, and its view name. They are returned unescaped here and escaped by
		/// the caller.
		/// </summary>
		private string getException(com.tormelin.ViewMember item, string key)
		{
			if (string.Equals(key, REVISION))
			{
				return item.getViewVersion().ToString();
			}

			if (string.Equals(key, PROJECT_NAME))
			{
				return item.getView().getProject().getName();
			}

			if (string.Equals(key, VIEW_NAME))
			{
				return item.getView().getName();
			}

			return null;
		}

		/// <summary>
		/// This escapes the five HTML special characters, and null in gives null out. With
		/// convertCRtoBR true, "\r\n" gives one &lt;BR&gt; (the CR is dropped and the LF emits it),
		/// and a lone CR as in "a\rb" gives "a&lt;BR&gt;b" once the next plain char arrives. With
		/// convertCRtoBR false, CR and LF are copied as they are.
		/// </summary>
		private string getEscapedString(string str, bool convertCRtoBR)
		{
			if (str == null)
			{
				return null;
			}

			System.Text.StringBuilder ret = new System.Text.StringBuilder();
			bool endingInCR = false;
			for (int i = 0; i < str.Length; i++)
			{
				char c = str[i];
				if (c == '&')
				{
					ret.Append(HTML_AMP);
				}
				else if (c == '<')
				{
					ret.Append(HTML_LT);
				}
				else if (c == '>')
				{
					ret.Append(HTML_GT);
				}
				else if (c == '"')
				{
					ret.Append(HTML_QUOT);
				}
				else if (c == '\'')
				{
					ret.Append(HTML_APOS);
				}
				else if (c == '\r')
				{
					if (!convertCRtoBR)
					{
						ret.Append('\r');
					}

					endingInCR = true;
				}
				else if (c == '\n')
				{
					ret.Append(convertCRtoBR ? HTML_BR : "\n");
					endingInCR = false;
				}
				else
				{
					if (endingInCR)
					{
						if (convertCRtoBR)
						{
							ret.Append(HTML_BR);
						}

						endingInCR = false;
					}

					ret.Append(c);
				}
			}

			return ret.ToString();
		}

		/// <summary>
		/// This writes a minimal HTML page with one line per property of the type: the escaped
		/// display name in bold, then a ~~name~~ token using the internal name. generateItemText
		/// can fill that template, and findProperty matches each token on its first test.
		/// </summary>
		private void  writeSample(com.tormelin.Type t, java.io.BufferedWriter w, bool convertCRtoBR)
		{
			w.write("<html>");
			w.newLine();
			w.write("<head></head>");
			w.newLine();
			w.write("<body>");
			w.newLine();
			com.tormelin.PropertyCollection pc = t.getProperties();
			int count = 0;
			com.tormelin.Property[] props = (com.tormelin.Property[])pc.toArray((object[])(new com.tormelin.Property[count]));
			foreach (com.tormelin.Property p in props)
			{
				w.write("<b>" + this.getEscapedString(p.getDisplayName(), convertCRtoBR) + "</b>" + ": ~~" + p.getName() + "~~" + "<br>");
				w.newLine();
			}

			w.write("</body>");
			w.newLine();
			w.write("</html>");
			w.newLine();
		}
	}
}
