/*
 * Models one node of a custom dialog layout: its element type, a table of typed attribute values
 * and an ordered list of child nodes. parse reads an XML element in three steps, attributes, then
 * a subclass hook, then children, and recursion through create builds the whole tree. Which
 * attributes and child types an element may have comes from AttributeDictionary keyed by the
 * element type. ElementType and ElementAttribute are fixed sets of shared instances compared by
 * reference, so the static instances themselves serve as tags and table keys.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System.Security.Permissions;
using System.Reflection;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.customlayout
{
	public class ElementInfo
	{
		/// <summary>
		/// Fixed set of element kinds, each carrying the XML element name it matches; the
		/// constructor is private, so the instances below are the only ones created here, and two
		/// types are equal only when they are the same instance.
		/// </summary>
		[JavaFlags(57)]
		public sealed class ElementType
		{
			[JavaFlags(0)]
			public System.String m_typeName;
			public static readonly ElementType FORM = new ElementType("form");
			public static readonly ElementType PROPERTYSHEET = new ElementType("propertysheet");
			public static readonly ElementType PROPERTYPAGE = new ElementType("propertypage");
			public static readonly ElementType CHECKBOX = new ElementType("checkbox");
			public static readonly ElementType CONTROLGROUP = new ElementType("controlgroup");
			public static readonly ElementType DATETIME = new ElementType("datetime");
			public static readonly ElementType DATE = new ElementType("date");
			public static readonly ElementType DROPLIST = new ElementType("droplist");
			public static readonly ElementType EDIT = new ElementType("edit");
			public static readonly ElementType IMAGE = new ElementType("image");
			public static readonly ElementType LABEL = new ElementType("label");
			public static readonly ElementType LISTBOX = new ElementType("listbox");
			public static readonly ElementType RADIO = new ElementType("radio");
			public static readonly ElementType RADIOSET = new ElementType("radioset");
			public static readonly ElementType STATIC = new ElementType("static");
			public static readonly ElementType CONTENT = new ElementType("content");
			public static readonly ElementType BROWSEFILEBUTTON = new ElementType("browse-file-button");
			public static readonly ElementType BROWSEFOLDERBUTTON = new ElementType("browse-folder-button");
			public static readonly ElementType RUNCOMMANDBUTTON = new ElementType("run-command-button");
			public static readonly ElementType APPROVALTASKS = new ElementType("approval-tasks");
			public static readonly ElementType ATTACHMENTS = new ElementType("attachments");
			public static readonly ElementType EOLSETTINGS = new ElementType("eol-settings");
			public static readonly ElementType ITEMHISTORY = new ElementType("item-history");
			public static readonly ElementType ITEMLABELS = new ElementType("item-labels");
			/// <summary>
			/// Matches XML elements named link-list; the field name differs from that string, and
			/// parsing compares against the string, not the field name.
			/// </summary>
			public static readonly ElementType ITEMLINKS = new ElementType("link-list");
			public static readonly ElementType ITEMREFERENCES = new ElementType("item-references");
			public static readonly ElementType PATHSETTINGS = new ElementType("path-settings");
			public static readonly ElementType PROPERTYLIST = new ElementType("propertylist");
			public static readonly ElementType TASKDEPENDENCIES = new ElementType("task-dependencies");
			public static readonly ElementType TASKTIME = new ElementType("task-time");
			public static readonly ElementType TASKWORK = new ElementType("task-work");
			public static readonly ElementType TOBEREVIEWED = new ElementType("tobereviewed");
			public static readonly ElementType USERLIST = new ElementType("user-list");
			private ElementType(System.String typeName)
			{
				m_typeName = typeName;
			}
			/// <summary>
			/// Returns the XML element name, which parseChildElements compares against child
			/// element names, so changing a string above changes what the parser accepts.
			/// </summary>
			public override System.String ToString()
			{
				return m_typeName;
			}
			public System.String getName()
			{
				return m_typeName;
			}
			/// <summary>
			/// Reference equality, consistent with the == comparisons used in create and
			/// validateChildElements.
			/// </summary>
			public override bool Equals(System.Object o)
			{
				return o == this;
			}
			[JavaFlags(4227077)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public System.Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
		}
		/// <summary>
		/// Fixed set of attribute descriptors; each instance names an XML attribute and is a
		/// concrete subclass implementing the conversion between string and object form. The
		/// instances are the keys of m_Attributes, so lookups must pass the same static instance.
		/// </summary>
		[JavaFlags(1065)]
		public abstract class ElementAttribute
		{
			[JavaFlags(0)]
			public System.String m_attribName;
			
			public static readonly ElementAttribute AUTO_MOVE = new RuntimeBooleanAttribute("auto-move");
			public static readonly ElementAttribute AUTO_SIZE = new RuntimeBooleanAttribute("auto-size");
			public static readonly ElementAttribute ACCESSKEY = new RuntimeCharacterAttribute("accesskey");
			public static readonly ElementAttribute BORDER = new RuntimeBorderAttribute("border");
			public static readonly ElementAttribute CAPTION = new RuntimeStringAttribute("caption");
			public static readonly ElementAttribute CHECKED = new RuntimeBooleanAttribute("checked");
			public static readonly ElementAttribute COLUMNS = new RuntimeIntegerAttribute("columns");
			public static readonly ElementAttribute CONTROL = new RuntimeStringAttribute("control");
			public static readonly ElementAttribute H_ALIGN = new RuntimeHAlignAttribute("align");
			public static readonly ElementAttribute HEIGHT = new RuntimeIntegerAttribute("height");
			public static readonly ElementAttribute HEIGHTEX = new RuntimeStringAttribute("heightex");
			public static readonly ElementAttribute LEFT = new RuntimeIntegerAttribute("left");
			public static readonly ElementAttribute LENGTHPROPERTY = new RuntimeStringAttribute("length-property");
			public static readonly ElementAttribute MULTI_LINE = new RuntimeBooleanAttribute("multi-line");
			public static readonly ElementAttribute NAME = new RuntimeStringAttribute("name");
			public static readonly ElementAttribute POSITION = new RuntimeRelativePositionAttribute("position");
			public static readonly ElementAttribute PROPERTY = new RuntimeStringAttribute("property");
			public static readonly ElementAttribute ROWS = new RuntimeIntegerAttribute("rows");
			public static readonly ElementAttribute SIZABLE = new RuntimeBooleanAttribute("sizable");
			public static readonly ElementAttribute SORT = new RuntimeBooleanAttribute("sort");
			public static readonly ElementAttribute TABINDEX = new RuntimeIntegerAttribute("tabindex");
			public static readonly ElementAttribute TEXT_ALIGN = new RuntimeTextAlignAttribute("text-align");
			public static readonly ElementAttribute TOOLTIP = new RuntimeStringAttribute("tooltip");
			public static readonly ElementAttribute TOP = new RuntimeIntegerAttribute("top");
			public static readonly ElementAttribute UNCHECKED = new RuntimeBooleanAttribute("unchecked");
			public static readonly ElementAttribute VALUE = new RuntimeStringAttribute("value");
			public static readonly ElementAttribute V_ALIGN = new RuntimeVAlignAttribute("vertical-align");
			public static readonly ElementAttribute WIDTH = new RuntimeIntegerAttribute("width");
			public static readonly ElementAttribute CONTENT_TYPE = new RuntimeContentTypeAttribute("content-type");
			public static readonly ElementAttribute PROPERTYLIST = new RuntimePropertyListAttribute("propertylist");
			public static readonly ElementAttribute IMAGEDATA = new RuntimeStringAttribute("imagedata");
			// abstract methods
			[JavaFlags(1024)]
			public abstract bool storeAsElementAttribute();
			[JavaFlags(1024)]
			public abstract void  validateValue(System.Object value);
			/// <summary>
			/// Converts the raw XML string into the object that parseAtrributes stores in
			/// m_Attributes; any exception it throws propagates out of parse.
			/// </summary>
			[JavaFlags(1024)]
			public abstract System.Object parse(System.String value);
			[JavaFlags(1024)]
			public abstract System.String serialize(System.Object value);
			
			[JavaFlags(4)]
			public ElementAttribute(System.String attribName)
			{
				m_attribName = attribName;
			}
			
			public override System.String ToString()
			{
				return m_attribName;
			}
			public virtual System.String getName()
			{
				return m_attribName;
			}
			public override bool Equals(System.Object o)
			{
				return o == this;
			}
			[JavaFlags(4227077)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public virtual System.Object MemberwiseClone()
			{
				ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
		}
		
		private const System.String INVALID_ATTRIBUTE_FORMAT = "invalid attribute: {0} for element: <{1}>";
		private const System.String MISSING_ATTRIBUTS_FORMAT = "Missing attributes in element <{0}>";
		private const System.String MISSING_REQUIRED_FORMAT = "Element <{0}>: Missing required attribute: {1}";
		[JavaFlags(0)]
		public ElementInfo.ElementType m_type;
		/// <summary>
		/// Attribute values keyed by ElementAttribute instance; an optional attribute absent from
		/// the XML gets no entry.
		/// </summary>
		[JavaFlags(0)]
		public Hashtable m_Attributes;
		/// <summary>
		/// Child ElementInfo objects in document order; parseChildElements appends to it and
		/// setChildElements replaces its contents.
		/// </summary>
		[JavaFlags(0)]
		public java.util.Vector m_ChildElements;
		
		[JavaFlags(0)]
		public ElementInfo(ElementInfo.ElementType type)
		{
			m_type = null;
			m_Attributes = new Hashtable();
			m_ChildElements = new java.util.Vector();
			m_type = type;
		}
		
		/// <summary>
		/// Chooses the concrete class for a type: PROPERTYLIST yields a PropertyListControl, IMAGE
		/// an ImageControl and every other type a plain ElementInfo. parseChildElements builds
		/// children through here, so those two types get their subclass's parsing.
		/// </summary>
		public static ElementInfo create(ElementInfo.ElementType type)
		{
			if (type == ElementInfo.ElementType.PROPERTYLIST)
				return new PropertyListControl(type);
			if (type == ElementInfo.ElementType.IMAGE)
				return new ImageControl(type);
			return new ElementInfo(type);
		}
		
		public virtual ElementInfo.ElementType getType()
		{
			return m_type;
		}
		
		public virtual System.Object getAttribute(ElementInfo.ElementAttribute attrib)
		{
			return m_Attributes.get(attrib);
		}
		
		public virtual void  setAttribute(ElementInfo.ElementAttribute attrib, System.Object value)
		{
			// Only whether the attribute is allowed for this element type is checked, not the
			// value; if TOP were rejected for a form, the message would read "invalid attribute:
			// top for element: <form>".
			if (AttributeDictionary.validateAttributeByType(m_type, attrib))
				m_Attributes.put(attrib, value);
			else
			{
				System.String format = INVALID_ATTRIBUTE_FORMAT;
				System.Object[] args = new System.Object[]{attrib.getName(), getType().getName()};
				throw new java.lang.RuntimeException(String.Format(format, args));
			}
		}
		
		public virtual ElementInfo[] getChildElements()
		{
			// An element with no children yields null rather than an empty array, so callers must
			// test for null.
			if (m_ChildElements.size() == 0)
				return null;
			int size = m_ChildElements.size();
			// A fresh array is filled on each call, so changing it does not change this element's
			// children.
			ElementInfo[] res = new ElementInfo[size];
			int i = 0;
			while (i < m_ChildElements.size())
			{
				res[i] = (ElementInfo) m_ChildElements.elementAt(i);
				i++;
			}
			return res;
		}
		
		public virtual void  setChildElements(ElementInfo[] elements)
		{
			// Rejected input is dropped silently: the method returns and the existing children
			// stay as they were.
			if (!validateChildElements(elements))
				return ;
			m_ChildElements.removeAllElements();
			// Null or empty input passes validation and leaves the element with no children.
			if (elements == null || elements.Length == 0)
				return ;
			for (int i = 0; i < elements.Length; i++)
			{
				m_ChildElements.addElement(elements[i]);
			}
		}
		
		[JavaFlags(4)]
		public virtual bool validateChildElements(ElementInfo[] elements)
		{
			// The allowed-types array must not be null, since its Length is read below.
			ElementInfo.ElementType[] validChildTypes = AttributeDictionary.getChildTypes(m_type);
			// An empty or null list is always valid, even for an element type that allows no
			// children.
			if (elements == null || elements.Length == 0)
				return true;
			else if (validChildTypes.Length == 0)
				return false;
            // Each element's type must match one allowed type by reference; the inner loop ends
            // with j equal to the array length only when none matched. If FORM allowed only
            // PROPERTYSHEET, the list [propertysheet, label] would fail on the label and return
            // false.
            for (int i = 0; i < elements.Length; i++)
            {
                ElementInfo.ElementType elementType = elements[i].getType();
                int j = 0;
                for (; j < validChildTypes.Length; j++)
                {
                    if (elementType == validChildTypes[j])
                        break;
                }

                if (j == validChildTypes.Length)
                    return false;
            }
			return true;
		}
		
		/// <summary>
		/// Attributes are read first, then the parseSpecial hook runs, then children are parsed, so
		/// on a first parse the hook runs before m_ChildElements holds anything.
		/// </summary>
		public virtual void  parse(com.tormelin.xml.XMLElement node)
		{
			parseAtrributes(node);
			parseSpecial(node);
			parseChildElements(node);
		}
		
		[JavaFlags(4)]
		public virtual void  parseAtrributes(com.tormelin.xml.XMLElement node)
		{
			// Walks only the descriptors AttributeDictionary lists for this type, so XML
			// attributes not listed there are ignored.
			foreach (ElementAttributeInfo attrInfo in AttributeDictionary.getAttribInfo(m_type))
			{
				ElementInfo.ElementAttribute attr = attrInfo.getAttrib();
				if (attr.storeAsElementAttribute())
				{
					System.String attrValue = getAttribString(node, attr.getName(), attrInfo.isRequired());
					// A missing optional attribute leaves no entry; a missing required one has
					// already thrown in getAttribString.
					if (attrValue != null)
					{
						System.Object objAttrValue = (attr.parse(attrValue));
						m_Attributes.put(attr, objAttrValue);
					}
				}
			}
		}
		
		[JavaFlags(4)]
		public virtual void  parseSpecial(com.tormelin.xml.XMLElement rootNode)
		{
		}
		
		[JavaFlags(4)]
		public virtual System.String getAttribString(com.tormelin.xml.XMLElement node, System.String name, bool required)
		{
			System.String attribVal = node.getAttributeValue(name);
			// A label missing a required caption, for example, gives "Element <label>: Missing
			// required attribute: caption".
			if (required && attribVal == null)
			{
				System.String format = MISSING_REQUIRED_FORMAT;
				System.Object[] args = new System.Object[]{node.getName(), name};
				throw new java.lang.RuntimeException(String.Format(format, args));
			}
			return attribVal;
		}
		
		[JavaFlags(4)]
		public virtual void  parseChildElements(com.tormelin.xml.XMLElement rootNode)
		{
			ElementInfo.ElementType[] validChildTypes = AttributeDictionary.getChildTypes(m_type);
			// Element types that allow no children skip the child scan entirely, so any nested XML
			// is ignored.
			if (validChildTypes.Length == 0)
				return ;
			com.tormelin.xml.XMLElement[] rootChildren = rootNode.getChildren();
			if (rootChildren == null)
				return ;
			
			int rootLen = rootChildren.Length;
			for (int i = 0; i < rootLen; i++)
			{
				com.tormelin.xml.XMLElement child = rootChildren[i];
			    System.String name = child.getName();
			    // A child is matched by its element name against each allowed type's name; the
			    // first match is parsed recursively and appended, and names matching none are
			    // skipped without error.
			    for (int j = 0; j < validChildTypes.Length; j++)
			    {
			        if (name.Equals(validChildTypes[j].ToString()))
			        {
			            ElementInfo newElement = create(validChildTypes[j]);
			            newElement.parse(child);
			            // Appends without clearing first, so parsing the same element twice
			            // doubles the child list.
			            m_ChildElements.addElement(newElement);
			            break;
			        }
			    }
			}
		}
		
		public virtual void  serialize(com.tormelin.xml.XMLElement parentNode)
		{
		}
		
		[JavaFlags(4)]
		public virtual void  serializeAttributes(com.tormelin.xml.XMLElement thisNode)
		{
		}
		
		[JavaFlags(4)]
		public virtual void  serializeSpecial(com.tormelin.xml.XMLElement thisNode)
		{
		}
		
		[JavaFlags(4)]
		public virtual void  serializeChildElements(com.tormelin.xml.XMLElement thisNode)
		{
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
