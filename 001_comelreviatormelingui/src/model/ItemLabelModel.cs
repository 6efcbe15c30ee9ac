/*
 * Static helpers that create revision labels in a view and attach items or folders to them, or
 * detach them. The attach-to-new-label methods create the label first, then attach the items, and
 * only then lock it when frozen is set. Folder variants take the scope as an integer ID, which
 * Label.Scope.fromID converts.
 */
using com.ms.vjsharp.lang;

namespace com.elrevia.tormelin.gui.model
{
	public class ItemLabelModel
	{
		public static void attachItems(com.tormelin.Label label, com.elrevia.tormelin.gui.model.IViewMembers items, com.tormelin.ViewConfiguration cfg)
		{
			// With a configuration, the items go in as one array-built collection attached with
			// it. Without one, they are copied into a collection one by one and attached plainly.
			if (cfg != null)
			{
				com.tormelin.ViewMember[] array = items.toArray(null);
				label.attachTo(new com.tormelin.ViewMemberCollection(array), cfg);
			}
			else
			{
				com.tormelin.ViewMemberCollection col = new com.tormelin.ViewMemberCollection();
				for (int i = 0; i < items.size(); i++)
				{
					com.tormelin.ViewMember item = items.getAt(i);
					col.add(item);
				}
				label.attachTo(col);
			}
		}
		public static void attachItemsToNewLabel(com.tormelin.View view, com.elrevia.tormelin.gui.model.IViewMembers items, com.tormelin.ViewConfiguration cfg, string labelName, string labelDescription, bool frozen)
		{
			com.tormelin.Label label = com.elrevia.tormelin.gui.model.ItemLabelModel.createLabel(view, labelName, labelDescription);
			com.elrevia.tormelin.gui.model.ItemLabelModel.attachItems(label, items, cfg);
			if (frozen)
			{
				// Locking comes after attaching, and update is called only when the label is
				// locked.
				label.setLocked(true);
				label.update();
			}
		}
		public static void attachItemToNewLabel(com.tormelin.View view, com.tormelin.ViewMember item, string labelName, string labelDescription, bool frozen)
		{
			com.tormelin.Label label = com.elrevia.tormelin.gui.model.ItemLabelModel.createLabel(view, labelName, labelDescription);
			label.attachTo(item);
			if (frozen)
			{
				label.setLocked(true);
				label.update();
			}
		}
		public static void attachFolderToNewLabel(com.tormelin.View view, com.tormelin.Folder folder, int scope, string labelName, string labelDescription, bool frozen)
		{
			com.tormelin.Label label = com.elrevia.tormelin.gui.model.ItemLabelModel.createLabel(view, labelName, labelDescription);
			com.elrevia.tormelin.gui.model.ItemLabelModel.attachFolder(label, folder, scope);
			if (frozen)
			{
				label.setLocked(true);
				label.update();
			}
		}
		public static void attachItem(com.tormelin.Label label, com.tormelin.ViewMember item)
		{
			label.attachTo(item);
		}
		public static void detachItems(com.tormelin.Label label, com.elrevia.tormelin.gui.model.IViewMembers items)
		{
			com.tormelin.ViewMember[] array = items.toArray(null);
			// Detaches the whole list in one call.
			label.detachFrom(new com.tormelin.ViewMemberCollection(array));
		}
		public static void detachItem(com.tormelin.Label label, com.tormelin.ViewMember item)
		{
			label.detachFrom(item);
		}
		public static void attachFolder(com.tormelin.Label label, com.tormelin.Folder folder, int scope)
		{
			// scope must be an ID that Label.Scope.fromID accepts.
			label.attachTo(folder, com.tormelin.Label.Scope.fromID(scope));
		}
		public static void detachFolder(com.tormelin.Label label, com.tormelin.Folder folder, int scope)
		{
			label.detachFrom(folder, com.tormelin.Label.Scope.fromID(scope));
		}
		
		private static com.tormelin.Label createLabel(com.tormelin.View view, string name, string description)
		{
			// Every label made here is a revision label, and the last argument is always false.
			return view.createRevisionLabel(name, description, false);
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
