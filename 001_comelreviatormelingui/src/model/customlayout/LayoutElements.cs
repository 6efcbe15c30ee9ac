/*
 * Defines the attribute kinds and element subclasses of a custom dialog layout model that is read
 * from and written to XML. Each attribute class extends ElementInfo.ElementAttribute and supplies
 * validateValue, parse, serialize and storeAsElementAttribute. EnumAttribute and NumberAttribute
 * turn attribute strings into values and report true from storeAsElementAttribute.
 * ImageDataAttribute and PropertyListAttribute report false and refuse string conversion, because
 * their values come from the element's body through parseSpecial. ImageControl decodes its text
 * content into IMAGEDATA, and PropertyListControl collects child property names into a Vector
 * under PROPERTYLIST and writes them back as child elements. LayoutAttributes and LayoutSyntax
 * only hold string constants for names and option values.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormelin.xml;

namespace com.elrevia.tormelin.gui.model.customlayout
{
    /// <summary>
    /// Attribute whose value must be one of a fixed set of strings, matched without regard to case
    /// because both the allowed values and the input are lowercased before comparison.
    /// </summary>
    [JavaFlags(32)]
    public class EnumAttribute : ElementInfo.ElementAttribute
    {
        private const string ATTRIBUTE_NOT_NULL_FORMAT = "Attribute: {0} may not be null.";
        private const string ATTRIBUTE_STRING_FORMAT = "Attribute: {0} must be a String.";
        private const string UNRECOGNIZED_FORMAT = "Unrecognized value found for attribute {0}: {1}";
        /// <summary>
        /// Lowercased copies of the allowed values, filled once by the constructor and only read
        /// afterwards.
        /// </summary>
        private string[] m_possible;

        [JavaFlags(0)]
        public EnumAttribute(string name, string[] possible)
            : base(name)
        {
            this.m_possible = null;
            // A null array throws here, and a null entry throws at ToLower. For example, {"Left",
            // "Right"} is stored as {"left", "right"}.
            int length = possible.Length;
            this.m_possible = new string[length];
            for (int index = 0; (index < possible.Length); index++)
            {
                this.m_possible[index] = possible[index].ToLower();
            }
        }

        /// <summary>
        /// True, as for NumberAttribute, while ImageDataAttribute and PropertyListAttribute return
        /// false.
        /// </summary>
        [JavaFlags(0)]
        public override bool storeAsElementAttribute()
        {
            return true;
        }

        [JavaFlags(0)]
        public override void validateValue(object value)
        {
            // Null is rejected first so the error names the attribute instead of failing later at
            // the cast or at ToLower.
            if ((value == null))
            {
                object[] args = new object[1];
                args[0] = this.getName();
                throw new java.lang.RuntimeException(java.text.MessageFormat.format(EnumAttribute.ATTRIBUTE_NOT_NULL_FORMAT, args));
            }

            // Any non-string, such as a boxed number, is rejected even if its text would match an
            // allowed value.
            if (!(value is string))
            {
                object[] args = new object[1];
                args[0] = this.getName();
                throw new java.lang.RuntimeException(java.text.MessageFormat.format(EnumAttribute.ATTRIBUTE_STRING_FORMAT, args));
            }

            // For example, "CENTER" becomes "center" and matches an allowed "Center" stored as
            // "center".
            string text = ((string)value).ToLower();
            for (int index = 0; index < this.m_possible.Length; index++)
            {
                if (text.Equals(this.m_possible[index]))
                {
                    // Returns at the first match, so duplicate allowed values are harmless.
                    return;
                }
            }

            // The message reports the value as given, not its lowercased form.
            object[] formatArgs = new object[2];
            formatArgs[0] = this.getName();
            formatArgs[1] = value;
            throw new java.lang.RuntimeException(java.text.MessageFormat.format(EnumAttribute.UNRECOGNIZED_FORMAT, formatArgs));
        }

        public override object parse(string value)
        {
            // Validation runs before ToLower, so a null string raises the attribute's not-null
            // message rather than failing inside ToLower.
            this.validateValue(value);
            // The stored value is normalised to lowercase, so "Right" and "RIGHT" parse to the
            // same "right".
            return value.ToLower();
        }

        public override string serialize(object value)
        {
            // Values produced by parse are already lowercase, so they are written in lowercase. A
            // null value throws at ToString.
            return value.ToString();
        }

    }

    /// <summary>
    /// Attribute holding image bytes that has no string form: it reports false from
    /// storeAsElementAttribute, and both conversions throw. In this file its value is set by
    /// ImageControl.parseSpecial.
    /// </summary>
    [JavaFlags(32)]
    public class ImageDataAttribute : ElementInfo.ElementAttribute
    {
        private const string PARSE_EXCEPTION = "parse should not be called for IMAGEDATA";
        private const string SERIALIZE_EXCEPTION = "serialize should not be called for IMAGEDATA";

        [JavaFlags(0)]
        public ImageDataAttribute(string name)
            : base(name)
        {
        }

        [JavaFlags(0)]
        public override bool storeAsElementAttribute()
        {
            return false;
        }

        /// <summary>
        /// Accepts any value, including null, so no type check is made on the byte array.
        /// </summary>
        [JavaFlags(0)]
        public override void validateValue(object value)
        {
        }

        [JavaFlags(0)]
        public override object parse(string value)
        {
            // String parsing is refused outright; the bytes come from the element's text content
            // instead.
            throw new java.lang.RuntimeException(ImageDataAttribute.PARSE_EXCEPTION);
        }

        [JavaFlags(0)]
        public override string serialize(object value)
        {
            // Refused for the same reason as parse. ImageControl.serializeSpecial writes nothing
            // for the image.
            throw new java.lang.RuntimeException(ImageDataAttribute.SERIALIZE_EXCEPTION);
        }

    }

    /// <summary>
    /// Element whose body text is Base64 data for its image.
    /// </summary>
    public class ImageControl : ElementInfo
    {
        [JavaFlags(0)]
        public ImageControl(ElementInfo.ElementType type)
            : base(type)
        {
        }

        [JavaFlags(4)]
        public override void parseSpecial(XMLElement rootNode)
        {
            // The whole text content of the element is taken as one Base64 string and decoded to a
            // signed byte array.
            string text = rootNode.getText();
            sbyte[] bytes = com.tormelin.util.Base64.decode(text);
            // The decoded bytes are stored under the IMAGEDATA attribute, whose own parse and
            // serialize refuse strings.
            this.setAttribute(ElementInfo.ElementAttribute.IMAGEDATA, bytes);
        }

        /// <summary>
        /// Empty, so nothing is added to the node for the image bytes by this method.
        /// </summary>
        [JavaFlags(4)]
        public override void serializeSpecial(XMLElement thisNode)
        {
        }

    }

    /// <summary>
    /// Holds named string constants for layout attribute names and the option values they may take.
    /// </summary>
    public class LayoutAttributes
    {
        public const string NAME = "Name";
        public const string TYPE = "Type";
        public const string LABEL = "Label";
        public const string POSITION = "Label Position";
        public const string HIDDEN = "Hidden";
        public const string DISABLED = "Disabled";
        public const string AUTO_MOVE = "Auto Move";
        public const string AUTO_SIZE = "Auto Size";
        public const string X_POSITION = "X Position";
        public const string Y_POSITION = "Y Position";
        public const string WIDTH = "Width";
        public const string HEIGHT = "Height";
        public const string INFO_TIP = "Info-Tip";
        public const string DATE_TIME = "Date/Time";
        public const string SIZABLE = "Sizable";
        public const string CAPTION = "Caption";
        public const string PROPERTY = "Property";
        public const string BUTTON_TYPE = "Button Type";
        public const string TAB_INDEX = "Tab Index";
        public const string MULTI_LINE = "Multi-line";
        public const string ACCESS_KEY = "Access Key";
        public const string CHECKED = "Checked State";
        public const string UNCHECKED = "Unchecked State";
        public const string TEXT_ALIGN = "Text-align";
        public const string HEIGHTEX = "Height Extended";
        public const string SORT = "Sort";
        public const string WIN32_GROUP = "Win32 Group";
        public const string H_ALIGN = "Horizontal Alignment";
        public const string V_ALIGN = "Vertical Alignment";
        public const string BORDER = "Border";
        public const string ROWS = "Rows";
        public const string COLUMNS = "Columns";
        public const string CONTROL = "Control";
        public const string LENGTH_PROPERTY = "Length Property";
        public const string VALUE = "Value";
        public const string TOP_OPTION = "Top";
        public const string ABOVE_OPTION = "Above";
        public const string BELOW_OPTION = "Below";
        public const string LEFT_OPTION = "Left";
        public const string RIGHT_OPTION = "Right";
        public const string CENTER_OPTION = "Center";
        public const string YES_OPTION = "Yes";
        public const string NO_OPTION = "No";
        public const string NONE_OPTION = "None";
        public const string HORIZONTAL_OPTION = "Horizontal";
        public const string VERTICAL_OPTION = "Vertical";
        public const string DATE_OPTION = "Date";
        public const string TIME_OPTION = "Time";
        public const string BOTH_OPTION = "Both";
        public const string MIDDLE_OPTION = "Middle";
        public const string BOTTOM_OPTION = "Bottom";
        public const string SOLID_OPTION = "Solid";
        public const string ETCHED_OPTION = "Etched";
        public const string IMAGEDATA = "Image";
        public const string CONTENT_TYPE = "Content Type";

        public LayoutAttributes()
        {
        }

        /// <summary>
        /// Calls ObjectImpl.clone on this and then returns the shallow copy made by
        /// base.MemberwiseClone. The attribute declares CloneNotSupportedException as thrown.
        /// </summary>
        [JavaFlags(4227077), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [JavaFlags(4227073)]
        public override string ToString()
        {
            // Text form comes from ObjectImpl.jloToString rather than the default .NET ToString.
            return ObjectImpl.jloToString(this);
        }

    }

    /// <summary>
    /// Holds the XML element names, attribute names and attribute values used in dialog layout
    /// documents.
    /// </summary>
    [JavaFlags(32)]
    public class LayoutSyntax
    {
        public const string DLGXML_ELEM_PropertyDialog = "propertyDialog";
        public const string DLGXML_ELEM_Form = "form";
        public const string DLGXML_ELEM_PropertySheet = "propertySheet";
        public const string DLGXML_ELEM_PropertyPage = "propertyPage";
        public const string DLGXML_ELEM_Control_Checkbox = "checkbox";
        public const string DLGXML_ELEM_Control_DateTime = "dateTime";
        public const string DLGXML_ELEM_Control_Date = "date";
        public const string DLGXML_ELEM_Control_DropList = "droplist";
        public const string DLGXML_ELEM_Control_Edit = "edit";
        public const string DLGXML_ELEM_Control_Image = "image";
        public const string DLGXML_ELEM_Control_Label = "label";
        public const string DLGXML_ELEM_Control_Listbox = "listbox";
        public const string DLGXML_ELEM_Control_RadioSet = "radioset";
        public const string DLGXML_ELEM_Control_RadioButton = "radio";
        public const string DLGXML_ELEM_Control_Static = "static";
        public const string DLGXML_ELEM_Control_ButtonBrowseFolder = "browseFolderButton";
        public const string DLGXML_ELEM_Control_ButtonBrowseFile = "browseFileButton";
        public const string DLGXML_ELEM_Control_ButtonExecute = "runCommandButton";
        public const string DLGXML_ELEM_Control_Attachments = "attachments";
        public const string DLGXML_ELEM_Control_ItemHistory = "itemHistory";
        public const string DLGXML_ELEM_Control_ItemLabels = "itemLabels";
        public const string DLGXML_ELEM_Control_ItemLinks = "itemLinks";
        public const string DLGXML_ELEM_Control_ItemReferences = "itemReferences";
        public const string DLGXML_ELEM_Control_Properties = "propertyList";
        public const string DLGXML_ELEM_Control_TaskTime = "taskTime";
        public const string DLGXML_ELEM_Control_TaskWork = "taskWork";
        public const string DLGXML_ELEM_Control_TaskDependencies = "taskDependencies";
        public const string DLGXML_ELEM_Control_UserList = "userList";
        public const string DLGXML_ELEM_Control_Group = "controlGroup";
        /// <summary>
        /// The same text "property" names both this element and DLGXML_ATTR_Property.
        /// PropertyListControl matches the literal "property" and reads the literal "name", which
        /// equal DLGXML_ELEM_Property and DLGXML_ATTR_Name.
        /// </summary>
        public const string DLGXML_ELEM_Property = "property";
        public const string DLGXML_ATTR_PropertyDialog_Type = "item-type";
        public const string DLGXML_ATTR_PropertyDialog_Version = "version";
        public const string DLGXML_ATTR_Form_Sizable = "sizable";
        public const string DLGXML_ATTR_Label_Control = "control";
        public const string DLGXML_ATTR_Image_ImageData = "";
        public const string DLGXML_ATTR_DropList_DroppedHeight = "heightEx";
        public const string DLGXML_ATTR_Checkbox_CheckedValue = "checked";
        public const string DLGXML_ATTR_Checkbox_UncheckedValue = "unchecked";
        public const string DLGXML_ATTR_DateTime_ShowDate = "show-date";
        public const string DLGXML_ATTR_DateTime_ShowTime = "show-time";
        public const string DLGXML_ATTR_RadioButton_Value = "value";
        public const string DLGXML_ATTR_UserList_CountProperty = "lengthProperty";
        public const string DLGXML_ATTR_Name = "name";
        public const string DLGXML_ATTR_TabIndex = "tabindex";
        public const string DLGXML_ATTR_Caption = "caption";
        public const string DLGXML_ATTR_AccessKey = "accesskey";
        public const string DLGXML_ATTR_Property = "property";
        public const string DLGXML_ATTR_Top = "top";
        public const string DLGXML_ATTR_Left = "left";
        public const string DLGXML_ATTR_Width = "width";
        public const string DLGXML_ATTR_Height = "height";
        public const string DLGXML_ATTR_HorzAlign = "h-align";
        public const string DLGXML_ATTR_VertAlign = "v-align";
        public const string DLGXML_ATTR_TextAlign = "text-align";
        public const string DLGXML_ATTR_MultiLine = "multi-line";
        public const string DLGXML_ATTR_Sort = "sort";
        public const string DLGXML_ATTR_Visibility = "visibility";
        public const string DLGXML_ATTR_AutoMove = "auto-move";
        public const string DLGXML_ATTR_AutoSize = "auto-size";
        public const string DLGXML_ATTR_Help = "tooltip";
        /// <summary>
        /// Several value constants share text, for example "left" for both horizontal and text
        /// alignment and "both" for auto-move and auto-size, so they cannot be told apart by value
        /// alone.
        /// </summary>
        public const string DLGXML_ATTR_VAL_HorzAlignLeft = "left";
        public const string DLGXML_ATTR_VAL_HorzAlignCenter = "center";
        public const string DLGXML_ATTR_VAL_HorzAlignRight = "right";
        public const string DLGXML_ATTR_VAL_VertAlignTop = "top";
        public const string DLGXML_ATTR_VAL_VertAlignMiddle = "middle";
        public const string DLGXML_ATTR_VAL_VertAlignBottom = "bottom";
        public const string DLGXML_ATTR_VAL_TextAlignLeft = "left";
        public const string DLGXML_ATTR_VAL_TextAlignCenter = "center";
        public const string DLGXML_ATTR_VAL_TextAlignRight = "right";
        public const string DLGXML_ATTR_VAL_AutoMoveBoth = "both";
        public const string DLGXML_ATTR_VAL_AutoMoveHorz = "horizontal";
        public const string DLGXML_ATTR_VAL_AutoMoveVert = "vertical";
        public const string DLGXML_ATTR_VAL_AutoSizeBoth = "both";
        public const string DLGXML_ATTR_VAL_AutoSizeHorz = "horizontal";
        public const string DLGXML_ATTR_VAL_AutoSizeVert = "vertical";
        /// <summary>
        /// Boolean attributes are written as these words rather than as true or false.
        /// </summary>
        public const string DLGXML_ATTR_VAL_BoolTrue = "yes";
        public const string DLGXML_ATTR_VAL_BoolFalse = "no";
        public const string DLGXML_ELEM_Behavior = "behavior";

        [JavaFlags(0)]
        public LayoutSyntax()
        {
        }

        /// <summary>
        /// Same cloning pattern as in LayoutAttributes: ObjectImpl.clone runs first, then the
        /// shallow copy is returned.
        /// </summary>
        [JavaFlags(4227077), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }

        [JavaFlags(4227073)]
        public override string ToString()
        {
            return ObjectImpl.jloToString(this);
        }

    }

    /// <summary>
    /// Attribute holding a java.lang.Integer within an inclusive range. The range is enforced when
    /// a string is parsed, not when an object is validated.
    /// </summary>
    [JavaFlags(32)]
    public class NumberAttribute : ElementInfo.ElementAttribute
    {
        private const string ATTRIBUTE_NOT_NULL_FORMAT = "Attribute: {0} may not be null.";
        private const string ATTRIBUTE_INTEGER_FORMAT = "Attribute: {0} must be an Integer.";
        private const string INVALID_INTEGER_FORMAT = "not a valid integer: {0}";
        private const string INTEGER_GREATER_FORMAT = "integer value: {0} must be greater than or equal to {1}";
        private const string INTEGER_LESS_FORMAT = "integer value: {0} must be less than or equal to {1}";
        private const string INTEGER_BETWEEN_FORMAT = "integer value: {0} must be between {1} and {2} (inclusive).";
        /// <summary>
        /// Inclusive bounds. int.MaxValue as the maximum or int.MinValue as the minimum only
        /// selects a shorter error message.
        /// </summary>
        private int m_min;
        private int m_max;

        [JavaFlags(0)]
        public NumberAttribute(string name, int minValue, int maxValue)
            : base(name)
        {
            // The zero assignments are overwritten at once; the final bounds are the arguments,
            // unchecked, so a minimum above the maximum makes every parse fail.
            this.m_min = 0;
            this.m_max = 0;
            this.m_min = minValue;
            this.m_max = maxValue;
        }

        [JavaFlags(0)]
        public override bool storeAsElementAttribute()
        {
            return true;
        }

        [JavaFlags(0)]
        public override void validateValue(object value)
        {
            // Checks only that the value is a non-null java.lang.Integer. For example, Integer(-5)
            // passes here even when the minimum is 0.
            if ((value == null))
            {
                object[] args = new object[1];
                args[0] = this.getName();
                throw new java.lang.RuntimeException(java.text.MessageFormat.format(NumberAttribute.ATTRIBUTE_NOT_NULL_FORMAT, args));
            }

            if (!(value is java.lang.Integer))
            {
                object[] args = new object[1];
                args[0] = this.getName();
                throw new java.lang.RuntimeException(java.text.MessageFormat.format(NumberAttribute.ATTRIBUTE_INTEGER_FORMAT, args));
            }
        }

        /// <summary>
        /// An Integer serializes as its decimal digits, the form parse reads back.
        /// </summary>
        public override string serialize(object value)
        {
            return value.ToString();
        }

        public override object parse(string value)
        {
            int result = 0;
            try
            {
                // Non-numeric text, an empty or null string, and values beyond the int range such
                // as "2147483648" all throw here.
                result = java.lang.Integer.parseInt(value);
            }
            catch (System.Exception)
            {
                object[] args = new object[1];
                args[0] = value;
                throw new java.lang.RuntimeException(java.text.MessageFormat.format(NumberAttribute.INVALID_INTEGER_FORMAT, args));
            }

            // Inclusive check. With bounds 0 and 100, "150" fails, neither bound is a sentinel,
            // and the message reads "integer value: 150 must be between 0 and 100 (inclusive)."
            if ((result < this.m_min) || (result > this.m_max))
            {
                // Only a lower bound can be broken here. With bounds 1 and int.MaxValue, "0" gives
                // "integer value: 0 must be greater than or equal to 1".
                if ((this.m_max == int.MaxValue))
                {
                    object[] greaterArgs = new object[2];
                    greaterArgs[0] = value;
                    greaterArgs[1] = new java.lang.Integer(this.m_min);
                    throw new java.lang.RuntimeException(java.text.MessageFormat.format(NumberAttribute.INTEGER_GREATER_FORMAT, greaterArgs));
                }

                // Only an upper bound can be broken here. If both bounds are sentinels, the range
                // check can never fail.
                if ((this.m_min == int.MinValue))
                {
                    object[] lessArgs = new object[2];
                    lessArgs[0] = value;
                    lessArgs[1] = new java.lang.Integer(this.m_max);
                    throw new java.lang.RuntimeException(java.text.MessageFormat.format(NumberAttribute.INTEGER_LESS_FORMAT, lessArgs));
                }

                object[] betweenArgs = new object[3];
                betweenArgs[0] = value;
                betweenArgs[1] = new java.lang.Integer(this.m_min);
                betweenArgs[2] = new java.lang.Integer(this.m_max);
                throw new java.lang.RuntimeException(java.text.MessageFormat.format(NumberAttribute.INTEGER_BETWEEN_FORMAT, betweenArgs));
            }

            // Boxed as java.lang.Integer, the type validateValue requires, so parsed values always
            // pass validation.
            return new java.lang.Integer(result);
        }

    }

    /// <summary>
    /// Attribute holding a Vector of property names filled from child elements. It reports false
    /// from storeAsElementAttribute, and its string conversions throw.
    /// </summary>
    [JavaFlags(32)]
    public class PropertyListAttribute : ElementInfo.ElementAttribute
    {
        private const string PARSE_FORMAT = "parse should not be called for: {0}";
        private const string SERIALIZE_FORMAT = "serialize should not be called for: {0}";
        private const string ATTRIBUTE_VECTOR_FORMAT = "{0} attribute value must be a Vector";

        [JavaFlags(0)]
        public PropertyListAttribute(string name)
            : base(name)
        {
        }

        [JavaFlags(0)]
        public override bool storeAsElementAttribute()
        {
            return false;
        }

        [JavaFlags(0)]
        public override void validateValue(object value)
        {
            // Null fails the type test too, so a missing list is rejected with the Vector message.
            if (!(value is java.util.Vector))
            {
                object[] args = new object[1];
                args[0] = this.getName();
                throw new java.lang.RuntimeException(java.text.MessageFormat.format(PropertyListAttribute.ATTRIBUTE_VECTOR_FORMAT, args));
            }
        }

        [JavaFlags(0)]
        public override object parse(string value)
        {
            object[] args = new object[1];
            args[0] = this.getName();
            throw new java.lang.RuntimeException(java.text.MessageFormat.format(PropertyListAttribute.PARSE_FORMAT, args));
        }

        [JavaFlags(0)]
        public override string serialize(object value)
        {
            object[] args = new object[1];
            args[0] = this.getName();
            throw new java.lang.RuntimeException(java.text.MessageFormat.format(PropertyListAttribute.SERIALIZE_FORMAT, args));
        }

    }

    /// <summary>
    /// Element whose property names are kept as child elements rather than as an XML attribute.
    /// </summary>
    [JavaFlags(32)]
    public class PropertyListControl : ElementInfo
    {
        [JavaFlags(0)]
        public PropertyListControl(ElementInfo.ElementType type)
            : base(type)
        {
        }

        [JavaFlags(4)]
        public override void parseSpecial(XMLElement rootNode)
        {
            XMLElement[] children = rootNode.getChildren();
            // With no children, the method returns before building a list, leaving PROPERTYLIST
            // unset.
            if (children == null)
            {
                return;
            }

            int length = children.Length;
            java.util.Vector vector = new java.util.Vector();
            for (int index = 0; index < length; index++)
            {
                XMLElement child = children[index];
                string tagName = child.getName();
                // Only children named "property" contribute; any other child is skipped without
                // error.
                if (tagName.Equals("property"))
                {
                    // Each name is appended in document order, and duplicate names are kept.
                    string value = this.getAttribString(child, "name", true);
                    vector.addElement(value);
                }
            }

            // An empty list is not stored, so an element with no property children has no
            // PROPERTYLIST value rather than an empty Vector.
            if ((vector.size() != 0))
            {
                this.setAttribute(ElementInfo.ElementAttribute.PROPERTYLIST, vector);
            }
        }

        /// <summary>
        /// Writes the element by hand. Attributes go inside the opening tag, and PROPERTYLIST is
        /// held back and written as child elements. For example, an attribute named A with value v
        /// and the list ["Owner", "Status"] give &lt;T A="v"&gt;&lt;property
        /// name="Owner"/&gt;&lt;property name="Status"/&gt;&lt;/T&gt;, where T is the type's name.
        /// </summary>
        [JavaThrownExceptions("1;java/io/IOException;")]
        public virtual void serialize(java.io.BufferedWriter @out)
        {
            ((java.io.Writer)@out).write(new java.lang.StringBuffer().append("<").append(this.m_type.getName()).ToString());
            // Attributes are written in the order this key enumeration yields.
            java.util.Enumeration keys = this.m_Attributes.keys();
            java.util.Vector vector = null;
            while (keys.hasMoreElements())
            {
                ElementInfo.ElementAttribute attribute = (ElementInfo.ElementAttribute)keys.nextElement();
                object thisAttribute = this.m_Attributes.get(attribute);
                // PROPERTYLIST is recognised by reference to its shared instance, not by name.
                if (((object)attribute == (object)ElementInfo.ElementAttribute.PROPERTYLIST))
                {
                    // Only the list is kept here; every other attribute is written at once through
                    // its value's ToString, escaped by SecurityElement.Escape.
                    vector = (java.util.Vector)thisAttribute;
                }
                else
                {
                    ((java.io.Writer)@out).write(new java.lang.StringBuffer().append(" ").append(attribute.getName()).append("=\"").append(System.Security.SecurityElement.Escape(thisAttribute.ToString())).append("\"").ToString());
                }
            }

            ((java.io.Writer)@out).write(">");
            // Without a list, the closing tag follows the opening tag directly, with no children.
            if (vector != null)
            {
                // Names are written in stored order, one self-closing property element each.
                for (int index = 0; index < vector.size(); index++)
                {
                    ((java.io.Writer)@out).write(new java.lang.StringBuffer().append("<property name=\"").append((object)vector.elementAt(index)).append("\"/>").ToString());
                }
            }

            ((java.io.Writer)@out).write(new java.lang.StringBuffer().append("</").append(this.m_type.getName()).append(">").ToString());
        }

        /// <summary>
        /// Empty, because serialize above already writes the property list.
        /// </summary>
        [JavaFlags(4)]
        public override void serializeSpecial(XMLElement thisNode)
        {
        }

    }

}
