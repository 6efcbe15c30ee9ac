namespace com.elrevia.tormelin.gui.model.customVCM
{
    using System;

    using com.tormelin;
    using com.tormelin.util;

    using java.lang;
    using System = global::System;
    using java.text;
    using java.util;

    /// <summary>
    /// Holds one parsed element: its type, attribute values keyed by ElementAttribute, an optional
    /// text value and an ordered list of children. Which attributes and child types are allowed
    /// comes from the AttributeDictionary.
    /// </summary>
    public class ElementInfo
    {
        private ElementType m_type;
        private Hashtable m_Attributes;
        private Vector m_ChildElements;
        private System.String m_value;
        private AttributeDictionary m_dictionary;
        private const System.String INVALID_ATTRIBUTE_FORMAT = "invalid attribute: {0} for element: <{1}>";
        private const System.String MISSING_ATTRIBUTE_FORMAT = "Missing attributes in element <{0}>";
        private const System.String MISSING_REQUIRED_FORMAT = "Element <{0}>: Missing required attribute: {1}";
        private const System.String EMPTY = "";
        private const System.String OPEN_TAG = "<";
        private const System.String CLOSE_TAG = ">";
        private const System.String FORWARD_SLASH = "/";
        private const System.String SINGLE_SPACE = " ";
        private const System.String QUOTE = "\"";
        private const System.String EQUAL = "=";
        private const System.String END_LINE = "\r\n";

        /// <summary>
        /// The dictionary is used by setAttribute, validateChildElements and every parse method, so
        /// it must be non-null before any of them is called.
        /// </summary>
        public ElementInfo(ElementType type, AttributeDictionary dictionary)
        {
		    m_type = null;
		    m_Attributes = new Hashtable();
            m_ChildElements = new Vector();
            m_value = null;
            m_dictionary = null;

            m_type = type;
            m_dictionary = dictionary;
        }
        /// <summary>
        /// Function created to work around default constructor limitations
        /// Caller must guarantee that dictionary is not null
        /// </summary>
        public static ElementInfo create(ElementType type, AttributeDictionary dictionary)
        {
            return new ElementInfo(type, dictionary);
        }
        /// <summary>
        /// Return type of Element
        /// </summary>
        public virtual ElementType getType()
        {
            return m_type;
        }
        /// <summary>
        /// Returns value of an element attribute.
        /// </summary>
        public virtual System.Object getAttribute(ElementAttribute attrib)
        {
            return m_Attributes.get(attrib);
        }
        /// <summary>
        /// Set an element attribute, validates the attribute
        /// is valid for the element type and that the value
        /// is valid
        /// </summary>
        public virtual void setAttribute(ElementAttribute attrib, System.Object value_Renamed)
        {
            // Only attributes the dictionary allows for this element type are stored. Any other
            // attribute throws and leaves the map unchanged.
            if (m_dictionary.validateAttributeByType(m_type, attrib))
            {
                m_Attributes.put(attrib, value_Renamed);
            }
            else
            {
                throw new java.lang.RuntimeException(MessageFormat.format(INVALID_ATTRIBUTE_FORMAT, new System.Object[] { attrib.getName(), getType().getName() }));
            }
        }
        /// <summary>
        /// Get String value of element
        /// </summary>
        public virtual System.String getValue()
        {
            return m_value;
        }
        /// <summary>
        /// Set value of element
        /// </summary>
        public virtual void setValue(System.String value_Renamed)
        {
            m_value = value_Renamed;
        }
        /// <summary>
        /// Get all child elements of this element
        /// </summary>
        public virtual ElementInfo[] getChildElements()
        {
            // Returns null rather than an empty array when there are no children. serialize relies
            // on that null to choose the self-closing tag.
            if (m_ChildElements.size() == 0)
            {
                return null;
            }

		    // The children are copied into a fresh array, so changing the returned array does not
		    // change the stored children.
		    ElementInfo[] elements=new ElementInfo[m_ChildElements.size()];
            for (int i = 0; i < m_ChildElements.size(); i++)
            {
                elements[i] = (ElementInfo) m_ChildElements.elementAt(i);
            }
            return elements;
        }

        /// <summary>
        /// Set the child elements of this elements
        /// validates that all elements are valid child elements
        /// </summary>
        public virtual void setChildElements(ElementInfo[] elements)
        {
            // Invalid input returns without any change and keeps the existing children. Null or
            // empty input clears them.
            if (!validateChildElements(elements))
                return ;

            m_ChildElements.removeAllElements();
            if (elements==null || elements.Length == 0)
                return ;

            for (int ii = 0; ii < elements.Length; ii++)
            {
                m_ChildElements.addElement(elements[ii]);
            }
        }
        
        public virtual bool validateChildElements(ElementInfo[] elements)
        {
            ElementType[] types = m_dictionary.getChildTypes(m_type);

            // A null or empty list is accepted even when this type allows no children.
            if (elements==null || elements.Length == 0)
                return true;
            if (types.Length == 0)
                return false;

            // Every element must have one of the dictionary's child types. Types are compared by
            // reference, matching ElementType.Equals. A single unlisted type rejects the whole
            // array.
            for (int j = 0; j < elements.Length; j++)
            {
                ElementType elemType = elements[j].getType();
                int k = 0;
                for (; k < types.Length; k++)
                {
                    if (elemType == types[k])
                        break;
                }
                if (k == types.Length)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Recursive method to parse xml document element
        /// </summary>
        public virtual void parse(com.tormelin.xml.XMLElement node)
        {
            // Attributes are parsed first, so a missing required attribute throws before any
            // children are parsed recursively.
            parseAtrributes(node);
            parseValue(node);
            parseChildElements(node);
        }
        /// <summary>
        /// Parses node attributes <tag attrib="value">
        /// and sets all valid values to element attributes.
        /// Raises exception for any missing required attribute.
        /// </summary>
        public virtual void parseAtrributes(com.tormelin.xml.XMLElement node)
        {
            // This iterates the dictionary's attribute definitions, not the node's attributes. XML
            // attributes the dictionary does not know are ignored, and absent optional ones stay
            // unset.
            System.Collections.IEnumerator enumResult = m_dictionary.getAttribInfo(m_type).GetEnumerator();
            for (; enumResult.MoveNext(); )
            {
                ElementAttributeInfo info = (ElementAttributeInfo)enumResult.Current;
                ElementAttribute attrib = info.getAttrib();
                // only store if not a comment
                if (attrib.storeAsElementAttribute())
                {
                    System.String name = attrib.getName();
                    System.String value_Renamed = getAttribString(node, attrib.getName(), info.isRequired());
                    if (value_Renamed != null)
                    {
                        // attrib.parse may throw, for example on a NumberAttribute range check,
                        // and that aborts the whole parse.
                        System.Object value_Renamed_DO = (System.Object)attrib.parse(value_Renamed);
                        m_Attributes.put(attrib, value_Renamed_DO);
                    }
                }
            }
        }
        /// <summary>
        /// Parse/copy the value of the element (to throw away XML encoding)
        /// </summary>
        public virtual void parseValue(com.tormelin.xml.XMLElement rootNode)
        {
            // Whitespace-only text becomes null so it is not written back as a value. Text that is
            // not blank is kept untrimmed.
            m_value = rootNode.getText();
            if (m_value.Trim().Equals(""))
                m_value = null;
        }
		
        public virtual System.String getAttribString(com.tormelin.xml.XMLElement node, System.String name, bool required)
        {
            System.String result = node.getAttributeValue(name);
            if (required && result == null)
            {
                throw new java.lang.RuntimeException(MessageFormat.format(MISSING_REQUIRED_FORMAT, new System.Object[] { node.getName(), name }));
            }
            return result;
        }

        /// <summary>
        /// Parses the child elements of parameter rootNode.
        /// </summary>
        /// <param name="rootNode">
        /// </param>
        public virtual void parseChildElements(com.tormelin.xml.XMLElement rootNode)
        {
            // Child nodes are matched to allowed types by tag name. Nodes with other names are
            // skipped without error. Parsed children are appended to any existing ones, not
            // swapped in.
            ElementType[] validTypes = m_dictionary.getChildTypes(m_type);
            if (validTypes.Length == 0)
                return;

            com.tormelin.xml.XMLElement[] nodeList = rootNode.getChildren();

            if (nodeList == null)
                return;

            int nodelistlength = nodeList.Length;

            for (int i = 0; i < nodelistlength; i++)
            {
                com.tormelin.xml.XMLElement node = nodeList[i];
                System.String name = node.getName();
                for (int j = 0; j < validTypes.Length; j++)
                {
                    if (System.String.Equals(name, validTypes[j].ToString()))
                    {
                        ElementInfo element = ElementInfo.create(validTypes[j], m_dictionary);
                        element.parse(node);
                        m_ChildElements.addElement(element);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Serializes this element to a string formatted for
        /// inclusion into an xml document
        /// </summary>
        /// <param name="buffer">String buffer that receives the output.</param>
        public virtual void  serialize(StringBuffer buffer)
        {
            // If the type is null, nothing is written.
            if (buffer == null || m_type == null)
                return ;

            // A space always follows the name, and each attribute adds a trailing space, for
            // example: <item name="a" />
            buffer.append(OPEN_TAG + m_type.getName() + SINGLE_SPACE);
            serializeAttributes(buffer);
            // When there is neither a value nor any children, the tag self-closes and is followed
            // by CRLF.
            if (getValue() == null && getChildElements() == null)
            {
                buffer.append(FORWARD_SLASH + CLOSE_TAG);
                buffer.append(END_LINE);
                return ;
            }
            else
            {
                buffer.append(CLOSE_TAG);
            }
            if (m_value != null)
            {
                serializeValue(buffer);
            }
            if (getChildElements() != null)
            {
                // Children start on a new line. A value on its own stays inline, as in: <t
                // >text</t>
                buffer.append(END_LINE);
                serializeChildElements(buffer);
            }
            buffer.append(OPEN_TAG + FORWARD_SLASH + m_type.getName() + CLOSE_TAG);
            buffer.append(END_LINE);
        }

        /// <summary>
        /// Save all element attributes held within m_Attributes = <attrb=value>
        /// </summary>
        /// <param name="buffer"></param>
        public virtual void  serializeAttributes(StringBuffer buffer)
        {
            if (buffer == null)
                return ;

            // Attributes are written in Hashtable key order, so their order in the output is not
            // fixed.
            Enumeration e = m_Attributes.keys();
            while (e.hasMoreElements())
            {
                ElementAttribute attrib = (ElementAttribute) e.nextElement();
                System.Object value_Renamed = m_Attributes.get(attrib);

                // only store if not a comment
                if (attrib.storeAsElementAttribute() && value_Renamed != null)
                    buffer.append(attrib.getName() + EQUAL + QUOTE + System.Security.SecurityElement.Escape(attrib.serialize(value_Renamed)) + QUOTE + SINGLE_SPACE);
            }
        }

        /// <summary>
        /// Save the value within m_value = <tag attrib="value"> m_value </attrib>
        /// </summary>
        /// <param name="buffer"></param>
        public virtual void serializeValue(StringBuffer buffer)
        {
            if (buffer == null)
                return ;

            if (m_value != null)
                buffer.append(System.Security.SecurityElement.Escape(m_value));
        }

        /// <summary>
        /// Save all child elements
        /// </summary>
        /// <param name="buffer"></param>
        public virtual void serializeChildElements(StringBuffer buffer)
        {
            if (buffer == null)
                return;

            for (int ii = 0; ii < m_ChildElements.size(); ii++)
            {
                ElementInfo element = (ElementInfo)m_ChildElements.elementAt(ii);
                element.serialize(buffer);
            }
        }
    }
}
