using java.lang;
using com.tormelin;
using com.elrevia.tormelin.gui.view;
using com.elrevia.tormelin;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Support for the manipulation of TormeLin labels for folders. A
	/// user typically edits a folder's labels from TormeLin Desktop's
	/// built-in Popup menus. FolderLabelOp enables this dialog's entry from
	/// as part of TormeLin Desktop's overall plugin menu framework, for
	/// folder selections.
	/// </summary>
	public class FolderLabelsOp : MultiItemsOperation
	{
		/// <summary>
		/// Returned as the operation display name.
		/// </summary>
		private const System.String EMPTY_STRING = ""; //NOI18N

		public FolderLabelsOp() : base()
		{
		}
		
		public override System.String getID()
		{
			return "tormelin.folder.label"; //NOI18N
		}
		
		public override System.String getSkippedMessage()
		{
			return null;
		}
		
		/// <summary>
		/// The labels dialog edits one folder at a time.
		/// </summary>
		public override int getMaxSelection()
		{
			//we can only display one
			return 1;
		}
		
		public override System.String getOperationDisplayName()
		{
			return EMPTY_STRING;
		}
		
		public override System.String getItemDisplayName(com.tormelin.ViewMember item)
		{
			return ((Folder) item).getName();
		}
		
		public override bool isEnabledForROView()
		{
			return true;
		}
		
		public override bool isItemEnabled(com.tormelin.ViewMember item)
		{
			return item != null && item is Folder && !((com.tormelin.TypedResource)item).isNew();
		}

		public override bool useProgressDialog()
		{
			return false;
		}

		public override bool actionStarted(ItemContainer c, ErrorHandler h)
		{
			return true;
		}

		/// <summary>
		/// Refreshes properties only for the items that succeeded.
		/// </summary>
		public override void  actionEnded(ItemContainer c, PostItemsOpEvent event_Renamed, ErrorHandler h)
		{
			c.refreshProperties(event_Renamed.getSuccess());
		}

		public override int performSingleItemAction(com.tormelin.ViewMember item, bool last, ItemContainer container, OperationControl progress, ErrorHandler h)
		{
			
			if (item == null || !(item is Folder) || ((com.tormelin.TypedResource)item).isNew())
			{
				return FAILED;
			}
			
			Folder f = (Folder) item;
			
			FolderLabelsComponent f_l_comp = new FolderLabelsComponent(f);
			
			// The dialog is modal and offers only OK, so the result is always SUCCESS once a valid
			// folder is given; label changes are detected from the component afterwards.
			m_context.showOK(f_l_comp, container, Res.getString(ResIDs.FOLDER_LABELS_DIALOG_TITLE));
			
			TormeLinDesktop desktop = TormeLinDesktopContext.getDesktop();
			// The details pane is refreshed only when labels actually changed and there is an
			// active desktop and view.
			if (desktop != null && f_l_comp.isLabelsChanged())
			{
				ViewComponent viewComp = desktop.getActiveViewComponent();
				if (viewComp != null)
					viewComp.refreshDetailsPane("Label");
			}
			
			return SUCCESS;
		}
	}
}
