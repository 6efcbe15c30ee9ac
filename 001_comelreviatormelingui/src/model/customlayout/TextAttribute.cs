using System;

namespace com.elrevia.tormelin.gui.model.customlayout {
  /// <summary>
  /// Java based renderers do not need to store named attributes as element attributes
  /// and do not need to be named particularly. This attribute type can be used in this case.
  /// </summary>
  public class TextAttribute:ElementInfo.ElementAttribute {
    private const System.String ATTRIBUTE_NOT_NULL_FORMAT = "Attribute: {0} may not be null.";
    private const System.String ATTRIBUTE_STRING_FORMAT = "Attribute: {0} must be a String.";

    public TextAttribute(System.String name)
      : base(name) {
    }

    public override bool storeAsElementAttribute() {
      return true;
    }

    public override void validateValue(System.Object value) {
      if (value == null) {
        // The format placeholders are never filled in, so the message shows a literal "{0}".
        throw new java.lang.RuntimeException(ATTRIBUTE_NOT_NULL_FORMAT);
      }
      if (!(value is System.String)) {
        throw new java.lang.RuntimeException(ATTRIBUTE_STRING_FORMAT);
      }
    }

    public override System.Object parse(System.String value) {
      return value;
    }

    public override System.String serialize(System.Object value) {
      // The value is assumed to be a non-null String, as validateValue enforces.
      return value.ToString();
    }
  }
}
