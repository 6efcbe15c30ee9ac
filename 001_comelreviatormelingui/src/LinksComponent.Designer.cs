using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
	public partial class LinksComponent
	{
		public partial class DropComboBox
		{
			/// <summary>
			/// A link dragged from the table onto the history box shows the links of the item at
			/// its other end, which joins the history like any visited item.
			/// </summary>
			public virtual void  drag_Drop(System.Object obj, DragEventArgs args)
			{
				LinkWrapper link = outerInstance.m_dragLink;
				outerInstance.m_dragRect = System.Drawing.Rectangle.Empty;
				outerInstance.m_dragLink = null;
				if (link != null)
				{
					com.tormelin.ViewMember opposite = link.getResolvedOpposite();
					if (opposite != null)
						outerInstance.m_linkTable.pushLinkedItem(opposite);
				}
			}
		}
	}
}
