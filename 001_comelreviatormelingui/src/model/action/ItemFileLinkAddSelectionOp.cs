using System;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Selects the linked files like the select-all action but under its own ID.
	/// </summary>
	public class ItemFileLinkAddSelectionOp : ItemFileLinkSelectAllOp
	{
		public ItemFileLinkAddSelectionOp ()
		{
			setTipsOnly (true);
		}
		public override String getID()
		{
			return "tormelin.item.link.select.add.all";
		}
	}
}
