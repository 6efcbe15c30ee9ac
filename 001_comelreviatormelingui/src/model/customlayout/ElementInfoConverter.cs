/*
 * Translates between the lowercase attribute values used in ElementInfo and a capitalized spelling
 * of the same words, through one shared instance. needConversion tells which attributes carry such
 * values, and toLayoutAttribute and toElementInfo map the same 18 words in opposite directions.
 * Matching is exact and case-sensitive, and any other string, including null, is returned
 * unchanged, so a value either converts or passes through untouched.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System.Security.Permissions;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.customlayout
{
	public class ElementInfoConverter
	{
		/// <summary>
		/// Created on the first getUtil call and returned by every later call.
		/// </summary>
		private static ElementInfoConverter m_util;
		
		private ElementInfoConverter()
		{
		}
		
		public static ElementInfoConverter getUtil()
		{
			if (m_util == null)
				m_util = new ElementInfoConverter();
			return m_util;
		}
		
		public virtual bool needConversion(ElementInfo.ElementAttribute elementInfoAtt)
		{
			// True for exactly ten attributes, compared by reference: AUTO_MOVE, AUTO_SIZE,
			// BORDER, H_ALIGN, MULTI_LINE, POSITION, SIZABLE, SORT, TEXT_ALIGN and V_ALIGN; others
			// such as CAPTION or WIDTH return false.
			return (elementInfoAtt == ElementInfo.ElementAttribute.AUTO_MOVE || elementInfoAtt == ElementInfo.ElementAttribute.AUTO_SIZE || elementInfoAtt == ElementInfo.ElementAttribute.BORDER || elementInfoAtt == ElementInfo.ElementAttribute.H_ALIGN || elementInfoAtt == ElementInfo.ElementAttribute.MULTI_LINE || elementInfoAtt == ElementInfo.ElementAttribute.POSITION || elementInfoAtt == ElementInfo.ElementAttribute.SIZABLE || elementInfoAtt == ElementInfo.ElementAttribute.SORT || elementInfoAtt == ElementInfo.ElementAttribute.TEXT_ALIGN || elementInfoAtt == ElementInfo.ElementAttribute.V_ALIGN) ? true : false;
		}
		
		/// <summary>
		/// Maps 18 lowercase words to their capitalized form, for example "left" to "Left" and
		/// "etched" to "Etched"; input already capitalized, such as "Left", matches nothing and
		/// comes back as is. Null matches nothing either, because each literal's Equals returns
		/// false for null, so null is returned.
		/// </summary>
		public virtual System.String toLayoutAttribute(System.String elementInfoValue)
        {
            if ("above".Equals(elementInfoValue))
                return "Above";
            if ("below".Equals(elementInfoValue))
                return "Below";
            if ("left".Equals(elementInfoValue))
                return "Left";
            if ("right".Equals(elementInfoValue))
                return "Right";

            if ("yes".Equals(elementInfoValue))
                return "Yes";
            if ("no".Equals(elementInfoValue))
                return "No";

            if ("none".Equals(elementInfoValue))
                return "None";
            if ("horizontal".Equals(elementInfoValue))
                return "Horizontal";
            if ("vertical".Equals(elementInfoValue))
                return "Vertical";
            if ("both".Equals(elementInfoValue))
                return "Both";

            if ("middle".Equals(elementInfoValue))
                return "Middle";
            if ("bottom".Equals(elementInfoValue))
                return "Bottom";
            if ("center".Equals(elementInfoValue))
                return "Center";

            if ("solid".Equals(elementInfoValue))
                return "Solid";
            if ("etched".Equals(elementInfoValue))
                return "Etched";
            if ("top".Equals(elementInfoValue))
                return "Top";
            if ("date".Equals(elementInfoValue))
                return "Date";
            if ("time".Equals(elementInfoValue))
                return "Time";

            return elementInfoValue;
        }
		
		/// <summary>
		/// Inverse of toLayoutAttribute over the same 18 words, so "left" to "Left" and back gives
		/// "left"; the explicit null check is needed because each test calls Equals on attValue
		/// itself.
		/// </summary>
		public virtual System.String toElementInfo(System.String attValue)
        {
            if (attValue == null)
                return null;

            if (attValue.Equals("Above"))
                return "above";
            if (attValue.Equals("Below"))
                return "below";
            if (attValue.Equals("Left"))
                return "left";
            if (attValue.Equals("Right"))
                return "right";

            if (attValue.Equals("Yes"))
                return "yes";
            if (attValue.Equals("No"))
                return "no";

            if (attValue.Equals("None"))
                return "none";
            if (attValue.Equals("Horizontal"))
                return "horizontal";
            if (attValue.Equals("Vertical"))
                return "vertical";
            if (attValue.Equals("Both"))
                return "both";
            
            if (attValue.Equals("Middle"))
                return "middle";
            if (attValue.Equals("Bottom"))
                return "bottom";
            if (attValue.Equals("Center"))
                return "center";

            if (attValue.Equals("Solid"))
                return "solid";
            if (attValue.Equals("Etched"))
                return "etched";
            if (attValue.Equals("Top"))
                return "top";
            if (attValue.Equals("Date"))
                return "date";
            if (attValue.Equals("Time"))
                return "time";

        	// Unrecognized values, such as "LEFT" or a number string, pass through unchanged.
        	return attValue;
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
