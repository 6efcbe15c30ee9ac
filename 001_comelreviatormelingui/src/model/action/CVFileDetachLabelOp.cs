/*
 * Label-detach operation for the change viewer that delegates to an ItemLabelDetachOp subclass.
 * That subclass's getID returns this class's ID, so the wrapped operation reports the change
 * viewer ID rather than its own.
 */
using System;
namespace com.elrevia.tormelin.gui.model.action
{
	
	public class CVFileDetachLabelOp:ChangeLabelFileOperation
	{
		public CVFileDetachLabelOp()
		{
			op = new AnonymousClassItemLabelDetachOp(this);
		}
		
		public override System.String getID()
		{
			return "tormelin.changeviewer.file.detach.label";
		}
		public class AnonymousClassItemLabelDetachOp:ItemLabelDetachOp
		{
			public AnonymousClassItemLabelDetachOp(CVFileDetachLabelOp enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private CVFileDetachLabelOp enclosingInstance;
			public override System.String getID()
			{
				return enclosingInstance.getID();
			}
		}
	}
}
