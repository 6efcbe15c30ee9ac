/*
 * Loads a property-dialog definition from a file, a stream or a bare item type, keeping the parsed
 * XML document, the item-type attribute and at most one form layout. The public constructors all
 * reach loadSource, which checks the root element, reads item-type, then turns the single <form>
 * child into an ElementInfo tree through ElementInfo.parse. A successful load replaces all three
 * fields, and setLayoutInfo and setItemType can change the result afterwards.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System.Security.Permissions;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.customlayout
{
	public class DialogRuntimeInfo
	{
		private const System.String EMPTY = "";
		private const System.String ITEM_TYPE = "item-type";
		private const System.String INTERNAL_FORMAT = "internal error: {0}";
		private const System.String ROOT_ELEMENT_FORMAT = "root element must be: <{0}>";
		private const System.String ITEM_TYPE_REQUIRED = "item-type attribute is required";
		private const System.String MULTIPLE_FORM_ELEMENTS = "Document has more than one <form> element";
		private const System.String MUST_BE_FORM = "layout info must be a FORM";
		[JavaFlags(0)]
		public System.String m_itemType;
		[JavaFlags(0)]
		public ElementInfo m_form;
		[JavaFlags(0)]
		public com.tormelin.xml.XMLDocument m_ruleDoc;
		
		private DialogRuntimeInfo()
		{
			m_itemType = EMPTY;
			m_form = null;
			m_ruleDoc = null;
		}
		
		[JavaThrownExceptions("2;com/tormelin/xml/XMLException;java/io/IOException;")]
		public DialogRuntimeInfo(java.io.File file)
		{
			m_itemType = EMPTY;
			m_form = null;
			m_ruleDoc = null;
			load(file);
		}
		
		[JavaThrownExceptions("2;com/tormelin/xml/XMLException;java/io/IOException;")]
		public DialogRuntimeInfo(java.io.InputStream src)
		{
			m_itemType = EMPTY;
			m_form = null;
			m_ruleDoc = null;
			this.loadSource(src);
		}
		
		public DialogRuntimeInfo(System.String type)
		{
			m_itemType = EMPTY;
			m_form = null;
			m_ruleDoc = null;
			// Builds a minimal document whose root has no children, so m_form stays null; for type
			// "task" the root reads <propertyDialog version="1.0" item-type="task"/> and
			// getItemType returns "task".
			System.String text = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + "<propertyDialog version=\"1.0\" item-type=\"" + type + "\"/>";
			try
			{
				loadSource(new java.io.ByteArrayInputStream(StringImpl.getBytes(text, EncodingSupport.getUTF8())));
			}
			catch (com.tormelin.xml.XMLException e)
			{
				
				System.String format = INTERNAL_FORMAT;
				System.Object[] args = new System.Object[]{((System.Exception) e).ToString()};
				// XML and I/O failures on this in-memory text are rethrown unchecked with the
				// message "internal error: " plus the cause, so this constructor declares no
				// checked exceptions.
				throw new java.lang.RuntimeException(String.Format(format, args));
			}
			catch (java.io.IOException e2)
			{
				
				throw new java.lang.RuntimeException(String.Format(INTERNAL_FORMAT, e2));
			}
		}
		
		[JavaThrownExceptions("2;com/tormelin/xml/XMLException;java/io/IOException;")]
		public virtual void  load(java.io.File file)
		{
			java.io.BufferedInputStream src = null;
			try
			{
				// If the FileInputStream constructor throws, src stays null and the finally block
				// skips close; otherwise the stream is closed even when loadSource throws.
				src = new java.io.BufferedInputStream(new java.io.FileInputStream(file));
				loadSource(src);
			}
			finally
			{
				if (null != src)
					src.close();
			}
		}
		
		[JavaThrownExceptions("2;com/tormelin/xml/XMLException;java/io/IOException;")]
		private void loadSource(java.io.InputStream src)
		{
			// The document is replaced before any check, so a load that throws below still leaves
			// m_ruleDoc set to the new document while m_itemType keeps its previous value.
			m_ruleDoc = com.tormelin.xml.XMLDocument.build(src, true);
			// Cleared so a reload does not keep the previous form, and so the duplicate check
			// below sees only forms from this document.
			m_form = null;
			com.tormelin.xml.XMLElement root = m_ruleDoc.getRootElement();
		    com.tormelin.xml.XMLElement node = root;
			if (!root.getName().Equals("propertyDialog"))
			{
				System.String format = ROOT_ELEMENT_FORMAT;
				System.Object[] args = new System.Object[]{"propertyDialog"};
				throw new java.lang.RuntimeException(String.Format(format, args));
			}
			if (node.getAttributeValue(ITEM_TYPE) == null)
				throw new java.lang.RuntimeException(ITEM_TYPE_REQUIRED);
			m_itemType = node.getAttributeValue(ITEM_TYPE);
			com.tormelin.xml.XMLElement[] children = root.getChildren();
			// A root with no children is accepted: the item type is set and m_form stays null.
			if (children == null)
				return ;
			int len = children.Length;
			for (int i = 0; i < len; i++)
			{
				com.tormelin.xml.XMLElement child = children[i];
				System.String elName = child.getName();
				// Only <form> children are read; any other child element is ignored.
				if (elName.Equals("form"))
				{
					if (m_form != null)
						throw new java.lang.RuntimeException(MULTIPLE_FORM_ELEMENTS);
					// Built directly as a FORM ElementInfo; ElementInfo.create would also return a
					// plain ElementInfo for FORM.
					m_form = new ElementInfo(ElementInfo.ElementType.FORM);
					m_form.parse(child);
				}
			}
		}
		
		public virtual ElementInfo getLayoutInfo()
		{
			return m_form;
		}
		
		public virtual void  setLayoutInfo(ElementInfo info)
		{
			// Null is accepted and clears the layout; any non-FORM element is rejected with
			// "layout info must be a FORM".
			if (info != null && info.getType() != ElementInfo.ElementType.FORM)
				throw new java.lang.RuntimeException(MUST_BE_FORM);
			m_form = info;
		}
		
		public virtual System.String getItemType()
		{
			return m_itemType;
		}
		
		public virtual void  setItemType(System.String type)
		{
			m_itemType = type;
		}
		
		[JavaFlags(4227077)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[JavaFlags(4227073)]
		public override System.String ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
