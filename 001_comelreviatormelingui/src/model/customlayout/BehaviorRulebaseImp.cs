/*
 * Implements the BehaviorRulebase interface, which pairs instruction arrays with object
 * initialization and with property value changes keyed by property name and from/to values. In
 * this class every getter returns null and every setter keeps nothing, so a set followed by a get
 * still yields null. Callers must therefore handle a null array from either getter.
 */
using System;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System.Security.Permissions;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.customlayout
{
	[JavaInterfaces("1;com/elrevia/tormelin/gui/model/customlayout/BehaviorRulebase;")]
	[JavaFlags(32)]
	public class BehaviorRulebaseImp : BehaviorRulebase
	{
		public BehaviorRulebaseImp()
		{
		}
		public virtual BehaviorInstruction[] getInitObjectInstructions()
		{
			return null;
		}
		public virtual void  setInitObjectInstructions(BehaviorInstruction[] instructions)
		{
		}
		public virtual BehaviorInstruction[] getPropValueChangeInstructions(System.String propertyName, System.Object valueFrom, System.Object valueTo)
		{
			return null;
		}
		public virtual void  setPropValueChangeInstructions(System.String propertyName, System.Object valueFrom, System.Object valueTo, BehaviorInstruction[] instructions)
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
