using System;

namespace com.elrevia.tormelin.gui.model.customVCM {
  /// <summary>
  /// A Boolean attribute value.
  /// </summary>
  public class BooleanAttribute:ElementAttribute {
    private const System.String ATTRIBUTE_NOT_NULL_FORMAT = "Attribute: {0} may not be null.";
    private const System.String ATTRIBUTE_BOOLEAN_FORMAT = "Attribute: {0} must be a Boolean.";

    /// <summary>
    /// Construct a Boolean attribute.
    /// </summary>
    public BooleanAttribute(System.String name)
			: base(name) {
    }

    /// <summary>
    /// The Boolean attribute is always serialized as an XML attribute.
    /// </summary>
    public override bool storeAsElementAttribute() {
      return true;
    }

    /// <summary>
    /// Validate that the value is a Boolean.
    /// </summary>
    /// <param name="value">the value to validate</param>
    public override void validateValue(System.Object value) {
      if (value == null) {
				throw new java.lang.RuntimeException(ATTRIBUTE_NOT_NULL_FORMAT);
      }
      // This requires java.lang.Boolean, so a System.Boolean value is rejected.
      if (!(value is java.lang.Boolean)) {
				throw new java.lang.RuntimeException(ATTRIBUTE_BOOLEAN_FORMAT);
      }
    }

    /// <summary>
    /// Convert this attrib's value free to something meaningful for serializing to XML.
    /// </summary>
    public override System.String serialize(System.Object value) {
      return value.ToString();
    }

    /// <summary>
    /// Parses the string into a Boolean value.
    /// </summary>
    public override System.Object parse(System.String value) {
      try {
        // Any string other than "true" (ignoring case), including null, parses to false rather
        // than failing.
        return new java.lang.Boolean(value);
      }
      catch (System.Exception) {
        throw new java.lang.RuntimeException(ATTRIBUTE_BOOLEAN_FORMAT);
      }
    }
  }
}
