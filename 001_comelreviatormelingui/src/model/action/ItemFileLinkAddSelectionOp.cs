using System;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Selects the linked files like the select-all action, but adds them to the selection.
	/// </summary>
	public class ItemFileLinkAddSelectionOp : ItemFileLinkSelectAllOp
	{
		public ItemFileLinkAddSelectionOp ()
		{
			setTipsOnly (true);
		}
		/*protected*/ public override void selectFiles (ViewComponent c, IViewMembers files)
		{
			c.addSelectedItems (files);
		}
		public override String getID()
		{
			return "tormelin.item.link.select.add.all";
		}
	}
}
