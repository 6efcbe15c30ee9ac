using System;
using com.elrevia.tormelin.gui.util;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>Link operation for operations, regardless of type or number of children on the
	///  link, whose resolution is a single file one or more checked-out file items.</summary>
	/// <version>$Revision: 1$</version>
	public abstract class BulkLinkFileOperation:BulkLinkOperation
	{
		public BulkLinkFileOperation():base()
		{
			// The helper container is built later, by getItemContainerHelper.
			m_container = null;
		} //BulkLinkFileOperation
		
		/// <summary>@see com.elrevia.tormelin.gui.model.action.LinkOperation#isEnabled(.ILinkContainer, com.elrevia.tormelin.gui.model.action.ErrorHandler) </summary>
		public override bool isEnabled(ILinkContainer container, ErrorHandler h)
		{
			if (container == null)
				return false;
			// Looks only at links whose child is in the same view (inView true).
			return containsFiles(container, true);
		} //isEnabled
		
		/// <summary> Default method does nothing</summary>
		public override bool actionStarted(ILinkContainer container, LinkWrapper[] selected, ErrorHandler h)
		{
			return true;
		} //actionStarted
		
		/// <summary> Default method refreshes the container</summary>
		public override void  actionEnded(ILinkContainer container, PostItemsOpEvent event_Renamed, ErrorHandler h)
		{
			// Refreshes so the link list shows the result of the operation.
			container.refresh();
		} //actionEnded
		
		/// <summary>@see com.elrevia.tormelin.gui.model.action.LinkOperation#getResolvedLinkChildItems(.ILinkContainer) </summary>
		private IViewMembers getLinkedFiles(ILinkContainer container)
		{
			if (container == null)
				return null;
			// The resolved list can include items of any type; only File instances are kept.
			IViewMembers linkedItems = getResolvedLinkChildItems(container.getSelectedWrappedLinks());
			ViewMemberList ic = new ViewMemberList();
			for (int i = 0;i < linkedItems.size();i++)
			{
				System.Object obj = linkedItems.getAt(i);
				if (obj is com.tormelin.File)
					ic.add((com.tormelin.File) obj);
			}
			return ic;
		} //getLinkedFiles
		
		/// <summary> This covers a bug in the SDK in which a entire view member will not assume the new properties of
		/// the location upon a type.fromString operation.  This does workaround does not cover modified but unsaved
		/// member adapters that be on non-File objects mapped by non-file links.
		///
		/// </summary>
		/// <param name="container"></param>
		private void  workAroundSDKNotClearingProperties(ItemContainer container)
		{
			IViewMembers selection = container.getSelectedItems();
			for (int i = 0;i < selection.size();i++)
			{
				// Every selected item is cast to File, so a non-file in the selection throws.
				com.tormelin.File qzF = ((com.tormelin.File) selection.getAt(i));
				com.tormelin.LocalFileSystemPropertyProvider localFSP = qzF.getLocalFileSystemPropertyProvider();
				if (localFSP != null)
					localFSP.clear();
				// A historical revision is a separate object from the live item, so the live
				// item's cached local properties are also cleared.
				if (qzF.isFromHistory())
				{
					com.tormelin.View v = qzF.getView();
					com.tormelin.File live = (com.tormelin.File) v.findItem((com.tormelin.File.Type) qzF.getType(), qzF.getItemID());
					if (live != null)
					{
						localFSP = live.getLocalFileSystemPropertyProvider();
						if (localFSP != null)
							localFSP.clear();
					}
				}
			}
		} //workAroundSDKNotClearingProperties
		
		/// <param name="h"></param>
		virtual public ItemContainer getItemContainerHelper(ILinkContainer container, ErrorHandler h)
		{
			IViewMembers files = getLinkedFiles(container);
			// Each call replaces the stored container with a new helper over the files currently
			// linked.
			m_container = new ItemContainerComponentHelper(container, files);
			return m_container;
		} //getItemContainerHelper
		
		/// <summary>
		/// Runs op on the files the selected links lead to, as if those files were selected; false
		/// when op is not enabled for them. op runs in this operation's context. Their cached local
		/// file properties are then cleared, so their status is read anew.
		/// </summary>
		public virtual bool performFileOpAction(ILinkContainer container, ItemOperation op, ErrorHandler h)
		{
			ItemContainer files = getItemContainerHelper(container, h);
			op.m_context = m_context;
			if (!op.isEnabled(files, h))
				return false;
			op.performItemsAction(files, h);
			workAroundSDKNotClearingProperties(files);
			return true;
		} //performFileOpAction

		/// <summary>True when a selected link leads to a file whose working file is on disk.</summary>
		/// <param name="inView">Only links whose file end is in the link's own view count.</param>
		public virtual bool containsExistingWorkingFile(ILinkContainer container, bool inView)
		{
			if (container == null)
				return false;
			LinkWrapper[] selected = container.getSelectedWrappedLinks();
			for (int i = 0; i < selected.Length; i++)
			{
				LinkWrapper wrap = selected[i];
				com.tormelin.File file = null;
				if (wrap.isStandardLink())
				{
					com.tormelin.Link l = (com.tormelin.Link) wrap.getLinkObject();
					if (isChildFile(l, inView))
						file = l.getChildEndpoint().resolve() as com.tormelin.File;
				}
				else if (wrap.isTrace())
					file = getTracedFile((com.tormelin.Trace) wrap.getLinkObject(), wrap.isItemSourceOfLink(), inView);
				if (file != null && new java.io.File(file.getFullName()).exists())
					return true;
			}
			return false;
		} //containsExistingWorkingFile
		
		/// <summary>Item container for the selected items.</summary>
		private ItemContainerComponentHelper m_container;
		protected internal ItemOperation m_op;
	} //BulkLinkFileOperation
} //namespace com.elrevia.tormelin.gui.model.action
