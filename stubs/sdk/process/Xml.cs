// Stand-in for the server SDK (com.tormelin.xml): a read-only XML document and element model over
// System.Xml, written from the client's calls.
using System;
using System.Collections.Generic;
using System.Xml;

namespace com.tormelin.xml
{
	public class XMLException : java.lang.Exception
	{
		public XMLException(string message) : base(message)
		{
		}

		public XMLException(string message, System.Exception cause) : base(message, cause)
		{
		}
	}

	public class XMLParseException : XMLException
	{
		public XMLParseException(string message, System.Exception cause) : base(message, cause)
		{
		}
	}

	public class XMLDocument
	{
		private XmlDocument m_document;
		private XMLElement m_root;

		private XMLDocument(XmlDocument document)
		{
			m_document = document;
			m_root = document.DocumentElement == null ? null : new XMLElement(document.DocumentElement);
		}

		/// <summary>Parses a file; with ignoreWhitespace, text of blanks alone is dropped.</summary>
		public static XMLDocument build(java.io.File file, bool ignoreWhitespace)
		{
			System.IO.Stream stream;
			try
			{
				stream = System.IO.File.OpenRead(file.getAbsolutePath());
			}
			catch (System.IO.IOException e)
			{
				throw new java.io.IOException(e.Message);
			}
			catch (System.UnauthorizedAccessException e)
			{
				throw new java.io.IOException(e.Message);
			}
			using (stream)
				return build(stream, ignoreWhitespace);
		}

		public static XMLDocument build(java.io.InputStream source, bool ignoreWhitespace)
		{
			System.IO.MemoryStream buffer = new System.IO.MemoryStream();
			sbyte[] chunk = new sbyte[8192];
			int count;
			while ((count = source.read(chunk, 0, chunk.Length)) > 0)
			{
				byte[] bytes = new byte[count];
				Buffer.BlockCopy(chunk, 0, bytes, 0, count);
				buffer.Write(bytes, 0, count);
			}
			buffer.Position = 0;
			return build(buffer, ignoreWhitespace);
		}

		private static XMLDocument build(System.IO.Stream stream, bool ignoreWhitespace)
		{
			XmlDocument document = new XmlDocument();
			document.PreserveWhitespace = !ignoreWhitespace;
			try
			{
				document.Load(stream);
			}
			catch (XmlException e)
			{
				throw new XMLParseException(e.Message, e);
			}
			return new XMLDocument(document);
		}

		public virtual XMLElement getRootElement()
		{
			return m_root;
		}

		/// <summary>Writes the document to the file as UTF-8 XML.</summary>
		public virtual void write(java.io.File file)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = new System.Text.UTF8Encoding(false);
			settings.Indent = !m_document.PreserveWhitespace;
			try
			{
				using (XmlWriter writer = XmlWriter.Create(file.getAbsolutePath(), settings))
					m_document.Save(writer);
			}
			catch (System.IO.IOException e)
			{
				throw new java.io.IOException(e.Message);
			}
			catch (System.UnauthorizedAccessException e)
			{
				throw new java.io.IOException(e.Message);
			}
		}
	}

	public class XMLElement
	{
		private XmlElement m_element;

		internal XMLElement(XmlElement element)
		{
			m_element = element;
		}

		public virtual string getName()
		{
			return m_element.Name;
		}

		/// <summary>The attribute's value, or null when the element has no such attribute.</summary>
		public virtual string getAttributeValue(string name)
		{
			XmlAttribute attribute = m_element.Attributes[name];
			return attribute == null ? null : attribute.Value;
		}

		/// <summary>The text directly inside the element.</summary>
		public virtual string getText()
		{
			System.Text.StringBuilder text = new System.Text.StringBuilder();
			foreach (XmlNode node in m_element.ChildNodes)
				if (node is XmlCharacterData && !(node is XmlComment))
					text.Append(node.Value);
			return text.ToString();
		}

		public virtual XMLElement[] getChildren()
		{
			return getChildren(null);
		}

		/// <summary>The child elements with that tag name, in order (all of them for null).</summary>
		public virtual XMLElement[] getChildren(string name)
		{
			List<XMLElement> children = new List<XMLElement>();
			foreach (XmlNode node in m_element.ChildNodes)
			{
				XmlElement child = node as XmlElement;
				if (child != null && (name == null || child.Name == name))
					children.Add(new XMLElement(child));
			}
			return children.ToArray();
		}
	}
}
