/*
 * Label-attach operation for the change viewer that delegates to an ItemLabelAttachOp limited to
 * labels only. The nested subclass forwards getID to this class, so the wrapped operation reports
 * the change viewer ID.
 */
using System;
namespace com.elrevia.tormelin.gui.model.action
{
	
	public class CVFileAttachLabelOp:ChangeLabelFileOperation
	{
		public CVFileAttachLabelOp()
		{
			// The enclosing instance is passed in so the nested operation can return this
			// operation's ID.
			op = new AnonymousClassItemLabelAttachOp(this);
			((ItemLabelAttachOp) op).setLabelsOnly(true);
		}
		
		public override System.String getID()
		{
			return "tormelin.changeviewer.file.attach.label";
		}
		public class AnonymousClassItemLabelAttachOp:ItemLabelAttachOp
		{
			public AnonymousClassItemLabelAttachOp(CVFileAttachLabelOp enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}
			private CVFileAttachLabelOp enclosingInstance;
			public override System.String getID()
			{
				return enclosingInstance.getID();
			}
		}
	}
}
