using System;

namespace com.elrevia.tormelin.gui.model.customlayout
{
	/// <summary>
	/// The attribute kinds of the runtime layout. A renderer reads every value as the text the
	/// layout file holds and turns it into a layout setting itself (CustomControl.put, through
	/// ElementInfoConverter), so each kind keeps the written text.
	/// </summary>
	public class RuntimeStringAttribute : TextAttribute
	{
		public RuntimeStringAttribute(System.String name) : base(name)
		{
		}
	}

	/// <summary>
	/// "yes" or "no"; auto-move and auto-size also take "none", "horizontal", "vertical" or "both".
	/// </summary>
	public class RuntimeBooleanAttribute : TextAttribute
	{
		public RuntimeBooleanAttribute(System.String name) : base(name)
		{
		}
	}

	/// <summary>
	/// A whole number, in layout units for positions and sizes.
	/// </summary>
	public class RuntimeIntegerAttribute : TextAttribute
	{
		public RuntimeIntegerAttribute(System.String name) : base(name)
		{
		}
	}

	/// <summary>
	/// The access key character.
	/// </summary>
	public class RuntimeCharacterAttribute : TextAttribute
	{
		public RuntimeCharacterAttribute(System.String name) : base(name)
		{
		}
	}

	/// <summary>
	/// "none", "solid" or "etched".
	/// </summary>
	public class RuntimeBorderAttribute : TextAttribute
	{
		public RuntimeBorderAttribute(System.String name) : base(name)
		{
		}
	}

	/// <summary>
	/// "left", "center" or "right".
	/// </summary>
	public class RuntimeHAlignAttribute : TextAttribute
	{
		public RuntimeHAlignAttribute(System.String name) : base(name)
		{
		}
	}

	/// <summary>
	/// "top", "middle" or "bottom".
	/// </summary>
	public class RuntimeVAlignAttribute : TextAttribute
	{
		public RuntimeVAlignAttribute(System.String name) : base(name)
		{
		}
	}

	/// <summary>
	/// "left", "center" or "right".
	/// </summary>
	public class RuntimeTextAlignAttribute : TextAttribute
	{
		public RuntimeTextAlignAttribute(System.String name) : base(name)
		{
		}
	}

	/// <summary>
	/// Where a control's label sits: "above", "below", "left" or "right".
	/// </summary>
	public class RuntimeRelativePositionAttribute : TextAttribute
	{
		public RuntimeRelativePositionAttribute(System.String name) : base(name)
		{
		}
	}

	/// <summary>
	/// The kind of content a content control shows.
	/// </summary>
	public class RuntimeContentTypeAttribute : TextAttribute
	{
		public RuntimeContentTypeAttribute(System.String name) : base(name)
		{
		}
	}

	/// <summary>
	/// The property names of a property list, read from its nested "property" elements.
	/// </summary>
	public class RuntimePropertyListAttribute : PropertyListAttribute
	{
		public RuntimePropertyListAttribute(System.String name) : base(name)
		{
		}
	}
}
