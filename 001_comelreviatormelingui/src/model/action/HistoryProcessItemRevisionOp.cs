/*
 * For a file revision picked from an item history, finds the change package tied to that revision
 * and selects, in the desktop, an item linked to that package by a trace. isEnabled allows exactly
 * one selected file that came from history and is not in a merge preview. performSingleItemAction
 * needs the container to be an IItemHistory, so it can read the ordered revision list. It first
 * looks for a change whose source version matches, then for one whose target version matches. When
 * no package is found, it falls back to the file's links whose other end has a type with a status
 * property. When nothing matches, it shows an information message.
 */
namespace com.elrevia.tormelin.gui.model.action
{
	using System;
	using ItemContainer = com.elrevia.tormelin.gui.model.ItemContainer;
	using Link = com.tormelin.Link;
	using Item = com.tormelin.Item;
	using Trace = com.tormelin.Trace;
	using IViewMembers = com.elrevia.tormelin.gui.model.IViewMembers;
	using View = com.tormelin.View;
	using File = com.tormelin.File;
	using IOException = java.io.IOException;
	using ViewMember = com.tormelin.ViewMember;
	using TraceCollection = com.tormelin.TraceCollection;
	using LinkValue = com.tormelin.LinkValue;
	using DialogUtils = com.elrevia.tormelin.gui.DialogUtils;
	using ChangePackage = com.tormelin.ChangePackage;
	using Change = com.tormelin.Change;
	using ChangeCollection = com.tormelin.ChangeCollection;
	using TypedResource = com.tormelin.TypedResource;
	using VersionedObject = com.tormelin.VersionedObject;
	using MergePreview = com.tormelin.viewcomparemerge.MergePreview;

	public class HistoryProcessItemRevisionOp : MultiItemsOperation
	{
		private const string EMPTY = "";

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isEnabledForROView()
		{
			return true;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isItemEnabled(ViewMember item)
		{
			// The cast to TypedResource happens before the File check, so a member that is not a
			// TypedResource throws here rather than returning false.
			if (((TypedResource)item).isNew())
				return false;
			if (!(item is File))
				return false;
			return true;
		}

		public override string getID()
		{
			return "tormelin.history.changepackagerevision";
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override string getSkippedMessage()
		{
			return null;
		}

		public override string getOperationDisplayName()
		{
			return "";
		}

		public override string getItemDisplayName(ViewMember item)
		{
			return item.ToString();
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool actionStarted(ItemContainer c, ErrorHandler h)
		{
			return true;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override void actionEnded(ItemContainer c, PostItemsOpEvent @event, ErrorHandler h)
		{
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isEnabled(ItemContainer c, ErrorHandler h)
		{
			IViewMembers selection = c.getSelectedItems();
			if (c.getSelectedItems().size() == 1)
			{
				ViewMember vm = selection.getAt(0);
				// All three conditions must hold: the single item is a File, its view is not a
				// MergePreview, and it reports isFromHistory.
				return ((vm is File) && !(vm.getView() is MergePreview) && (((VersionedObject)vm).isFromHistory()));
			}
			return false;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override int performSingleItemAction(ViewMember item, bool last, ItemContainer container,
			OperationControl progress, ErrorHandler h)
		{
			// Returns 1 without selecting anything when the item is not a File or the container
			// cannot supply a history list.
			if (item == null || !(item is File))
				return 1;
			if (!(container is IItemHistory))
				return 1;
			IItemHistory ih = (IItemHistory)container;
			File file = (File)item;
			IViewMembers vms = ih.getAllItems();
			ViewMember[] revs = vms.toArray(new ViewMember[0]);
			// History is walked in list order; the selected revision is swapped for the entry
			// after it, and the last entry is kept as is and looked up only as a change's target.
			for (int i = 0; i < revs.Length; ++i)
			{
				if (file == revs[i] && (i + 1) < revs.Length)
				{
					file = (File)revs[i + 1];
					break;
				}
			}
			// The view's change-package cache is populated before the change lookups below.
			item.getView().getChangePackages().getCache().populate();
			ChangeCollection cc = Change.findSource(file);
			ChangePackage cp = null;
			Change[] changes = (Change[])cc.toArray(new Change[0]);
			for (int i = 0; i < changes.Length; ++i)
			{
				// The source match runs only when the selected revision was replaced by the next
				// history entry (file != item). A change counts when its view ID equals the file's
				// view ID and its source version equals the file's dot notation. Later matches
				// overwrite earlier ones, so the last matching change supplies the package.
				if ((file != item) && (changes[i].getView() != null) && (changes[i].getView().getID() == file.getView().getID())
				    && (changes[i].getSourceVersion().Equals(file.getDotNotation())))
				{
					cp = changes[i].getChangePackage();
				}
			}
			if (cp == null)
			{
				// Falls back to changes that produced this revision. It matches on the target
				// version with the same view-ID rule, and here too the last match wins.
				cc = Change.findTarget(file);
				changes = (Change[])cc.toArray(new Change[0]);
				for (int i = 0; i < changes.Length; ++i)
				{
					if ((changes[i].getView() != null) && (changes[i].getView().getID() == file.getView().getID())
					    && (changes[i].getTargetVersion().Equals(file.getDotNotation())))
					{
						cp = changes[i].getChangePackage();
					}
				}
			}
			if (cp != null)
			{
				// The trace cache of the package's view is populated before the array is taken.
				TraceCollection tc = cp.getView().getTraces();
				tc.getCache().populate();
				Trace[] traces = (Trace[])tc.toArray(new Trace[0]);
				for (int i = 0; i < traces.Length; ++i)
				{
					LinkValue parentLink = traces[i].getSource();
					LinkValue childLink = traces[i].getTarget();
					// Takes traces whose source is the package and whose target is an internal
					// link into the package's view. The target is resolved to an item and
					// selected, unless it is null or itself a change package. The first qualifying
					// trace in array order ends the action with 0.
					if (parentLink != null && childLink != null && (parentLink.getVMID() == cp.getVMID())
					    && childLink.isInternalLink() && childLink.isInternalTo(cp.getView()))
					{
						ViewMember parent = childLink.toTormeLinItem();
						if (!(parent is ChangePackage) && parent != null)
						{
							LinkSelectItemOp.selectInView(parent, 
								com.elrevia.tormelin.gui.DialogUtils.getDesktop(null), m_context);
							return 0;
						}
					}
					// This is the mirror case: the package is the trace target, and the source
					// endpoint is resolved and selected.
					if (parentLink != null && childLink != null && (childLink.getVMID() == cp.getVMID())
					    && parentLink.isInternalLink() && parentLink.isInternalTo(cp.getView()))
					{
						ViewMember child = parentLink.toTormeLinItem();
						if (!(child is ChangePackage) && child != null)
						{
							LinkSelectItemOp.selectInView(child, 
								DialogUtils.getDesktop(null), m_context);
							return 0;
						}
					}
				}
			}
			// No CP, try to find related process item in associated links
			if (cp == null)
			{
				// A link counts only when its endpoint matches this file exactly by item ID, view
				// ID and revision number.
				Link[] links = file.findLinks();
				int version = file.getRevisionNumber();
				for (int i = 0; i < links.Length; ++i)
				{
					Link.Endpoint parent = links[i].getParentEndpoint();
					Link.Endpoint child = links[i].getChildEndpoint();
					if (parent != null && (parent.getVMID() == file.getItemID())
					    && (parent.getViewID() == file.getView().getID()) && (parent.getRevisionNumber() == version))
					{
						// The opposite endpoint is selected only if its type is an Item.Type with
						// a status property and it resolves to a member.
						if ((child != null) && child.getType() is Item.Type
						    && ((Item.Type)child.getType()).getStatusProperty() != null)
						{
							ViewMember parentVM = child.resolve();
							if (parentVM != null)
							{
								LinkSelectItemOp.selectInView(parentVM,
									DialogUtils.getDesktop(null), m_context);
								return 0;
							}
						}
					}
					else if (child != null && (child.getVMID() == file.getItemID()) && (child.getViewID() == file.getView().getID())
					         && (child.getRevisionNumber() == version))
					{
						if ((parent != null) && parent.getType() is Item.Type
						    && ((Item.Type)parent.getType()).getStatusProperty() != null)
						{
							ViewMember childVM = parent.resolve();
							if (childVM != null)
							{
								LinkSelectItemOp.selectInView(childVM,
									DialogUtils.getDesktop(null), m_context);
								return 0;
							}
						}
					}
				}
			}
			// Reached when no trace or link gave a selectable item. This includes the case where a
			// package was found but none of its traces qualified, because the link fallback runs
			// only when no package was found.
			String errMsg = Res.getString(ResIDs.ERROR_NO_PROCESS_ITEM_TO_SELECT_INFO_MSG);
			m_context.showInformation(getValidHandler(progress, h), errMsg);
			return 0;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool useProgressDialog()
		{
			return false;
		}
	}
}
