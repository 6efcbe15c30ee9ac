/*
 * Builds a tree through a caller-supplied TreeBuilder. It has a root built from null, one child
 * per revision in an item's history, and each attached label placed under one revision.
 */
using System.Windows.Forms;
using com.elrevia.tormelin.gui.view;
using com.tormelin;
using com.ms.vjsharp.lang;

namespace com.elrevia.tormelin.gui.model
{
	public class ItemLabelTreeModel
	{
		public ItemLabelTreeModel()
		{
		}
		
		public virtual object buildTree(com.tormelin.Item item, com.elrevia.tormelin.gui.model.TreeBuilder builder)
		{
			// A null or unsaved item yields only the root node.
			if (item == null || ((com.tormelin.TypedResource) item).isNew())
			{
				return builder.createNode(null);
			}
            com.tormelin.ViewMemberCollection vmc = ((com.tormelin.ViewMember)item).getHistory();
            int length = 0;
            com.tormelin.Item[] history = (com.tormelin.Item[])((com.tormelin.ViewMemberCollection)vmc).toArray((com.tormelin.Item[])new com.tormelin.Item[length]);
			return buildTree(history, ((com.tormelin.ViewMember) item).getAttachedLabels(), builder);
		}
		
		public virtual object buildTree(com.tormelin.Item[] history, com.tormelin.Label[] labels, com.elrevia.tormelin.gui.model.TreeBuilder builder)
		{
			object root = builder.createNode(null);
			int length = labels.Length;
			com.tormelin.Label[] labels2 = new com.tormelin.Label[length];
			// Works on a copy so labels can be marked as used without changing the caller's array.
			java.lang.System.arraycopy(labels, 0, labels2, 0, labels.Length);
			for (int i = 0; i < history.Length; i++)
			{
				com.tormelin.Item item = history[i];
				object itemNode = builder.createNode(item);
				double itemModisfiedTime = ((com.tormelin.TrackedObject) item).getModifiedTime().toOATime();
				builder.addChild(root, itemNode);
				for (int j = 0; j < labels2.Length; j++)
				{
					com.tormelin.Label label = labels2[j];
					// Each label goes under the first revision, in history order, whose modified
					// time is at or before the label's revision time, and is then nulled so it
					// appears once. Example: for history r3 at t=30 then r2 at t=20, a label at
					// t=25 lands under r2. A label older than every revision is left out.
					if (label != null && itemModisfiedTime <= label.getRevisionTime().toOATime())
					{
						labels2[j] = null;
						object labelNode = builder.createNode(label);
						builder.addChild(itemNode, labelNode);
					}
				}
			}
			return root;
		}



		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
