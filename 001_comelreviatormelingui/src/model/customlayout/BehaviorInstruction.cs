/*
 * Defines the abstract base for one behavior instruction, whose only contract is loadRulebaseXML:
 * a subclass reads its settings from an XML element, given type information, and is declared to
 * throw java.text.ParseException when the input cannot be parsed.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System.Security.Permissions;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.customlayout
{
	[JavaFlags(1056)]
	public abstract class BehaviorInstruction
	{
		[JavaThrownExceptions("1;java/text/ParseException;")]
		public abstract void  loadRulebaseXML(com.tormelin.xml.XMLElement node, com.tormelin.Type typeInfo);
		
		[JavaFlags(0)]
		public BehaviorInstruction()
		{
		}
		
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(4227077)]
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
