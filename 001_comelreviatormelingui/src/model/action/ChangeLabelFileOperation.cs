/*
 * Abstract operation that gathers the files behind a change container's selected changes and
 * change packages, then runs the operation held in op on them. performAction collects the targets
 * with getSelectedFiles and keeps one version per file ID with removeMultipleVersions. It then
 * hands the list to op through an ItemContainerComponentHelper. Listener hooks bracket the run:
 * pre and pre-sub fire before it, post-sub fires after success or failure, and post fires after
 * either outcome. op is read at call time and is not assigned in this class.
 */
using System;
using System.Collections;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public abstract class ChangeLabelFileOperation : Operation 
	{
		public Operation op;

		public ChangeLabelFileOperation()
			: base()
		{
		}

		public override bool isEnabled(object context, ErrorHandler h)
		{
			ChangeLabelFileOperation this_ = this;
			// Only IChangeContainer sources count, and enabling needs at least one file target
			// left after filtering.
			if (!(context is IChangeContainer))
			{
				return false;
			}
			IChangeContainer container = (IChangeContainer) context;
            ViewMemberList selectedFiles = this_.getSelectedFiles(container);
			return (selectedFiles.size() > 0);
		}

		public override void performAction(object context, ErrorHandler h)
		{
			ChangeLabelFileOperation this_ = this;
			if (!(context is IChangeContainer))
			{
				return;
			}
			IChangeContainer container = (IChangeContainer) context;
            ViewMemberList allFiles = this_.getSelectedFiles(container);
			if (allFiles.size() == 0)
			{
				return;
			}
			// Versions are reduced to one per ID before any hook fires, so listeners see the same
			// list that op receives.
			allFiles = this_.removeMultipleVersions(allFiles);
			OperationListenerManager listenerManager = OperationListenerManager.getManager();
			listenerManager.preHookItems(new PreItemsOpEvent(container, allFiles, this));
			bool success = true;
			ViewMemberList unprocessedItems = null;
			ViewMemberList modifiedItems = null;
			ViewMemberList failedItems = null;
			try
			{
				listenerManager.preSubHookItems(new PreItemsOpEvent(container, allFiles, this));
				ItemContainerComponentHelper containerHelper = new ItemContainerComponentHelper(allFiles);
				this_.op.performAction(containerHelper, h, this_.m_context);
				listenerManager.postSubHookItems(new PostItemsOpEvent(container, unprocessedItems, modifiedItems, failedItems, this));
				TormeLinLogger.getDefaultLogger().logMessage(this_.getID());
			}
			catch (System.Exception ex)
			{
				java.lang.Throwable error = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex);
				this_.m_context.showError(error);
				// On failure the error is shown, and the post-sub event carries every file in its
				// fourth position; the post hook below still runs.
				listenerManager.postSubHookItems(new PostItemsOpEvent(container, null, null, allFiles, this));
			}
			listenerManager.postHookItems(new PostItemsOpEvent(container, unprocessedItems, modifiedItems, failedItems, this));
		}
		
		private ViewMemberList getSelectedFiles(IChangeContainer container)
		{
			ViewMemberList fileList = new ViewMemberList();
			// A set merges changes picked directly with those reached through a selected package,
			// so a change selected both ways counts once, as judged by Change equality.
			System.Collections.Generic.HashSet<Change> selectedChanges = new System.Collections.Generic.HashSet<Change>();
			Change[] changes = container.getSelectedChanges();
			for (int j = 0; j < changes.Length; j++)
			{
				selectedChanges.Add(changes[j]);
			}
			foreach (ChangePackage cp in container.getSelectedChangePackages())
			{
				ChangeCollection packageChanges = cp.getChanges();
				java.util.Iterator changeIterator = packageChanges.iterator();
				while (changeIterator.hasNext())
				{
					selectedChanges.Add((Change) changeIterator.next());
				}
			}
			System.Collections.Generic.IEnumerator<Change> selectedIterator = selectedChanges.GetEnumerator();
			while (selectedIterator.MoveNext())
			{
				Object current = selectedIterator.Current;
				Change change = (Change) current;
				// Only changes whose item type name is File and whose commit action code is not 8
				// are kept, and disembodied targets are dropped.
				if (System.String.Equals(change.getItemType().getName(), "File") && change.getCommitAction().getCode() != 8)
				{
					Item target = change.getTargetItem();
                    if (!target.isDisembodied())
					    fileList.add(target);
				}
			}
			return fileList;
		}
		
		private File getChangeTargetFile(Change change)
		{
			File file = (File) (Item) change.getTargetItem();
			if (!file.isDisembodied())
			{
				return file;
			}
			com.tormelin.util.DateTime creationTime = ((LiveObject) change).getCreatedTime().add(com.tormelin.util.TimeSpan.fromSeconds(1.0));
			ViewConfiguration viewConfiguration = ViewConfiguration.createFrom(creationTime);
			View viewAtChangeCreateTime = new View(file.getView(), viewConfiguration);
			ViewMember viewMemberAtChangeCreateTime = viewAtChangeCreateTime.findViewMember((ViewMember.Type) ((TypedResource) file).getType(), file.getID());
			return (File) viewMemberAtChangeCreateTime;
		}
		
		/// <summary>
		/// Keeps the file with the greatest dot notation per ID. Example: versions with
		/// dot notations "1.2" and "1.10" compare part by part as numbers, so "1.10" is kept.
		/// </summary>
		private ViewMemberList removeMultipleVersions(ViewMemberList files)
		{
			System.Collections.Generic.IDictionary<int, File> fileList = new System.Collections.Generic.Dictionary<int, File>();
			java.util.Iterator fileIterator = files.iterator();
			while (fileIterator.hasNext())
			{
				Object next = fileIterator.next();
                File file = (File)next;
                int index = file.getID();
                File current = null;
                fileList.TryGetValue(index, out current);
                // A file replaces the stored one only when it is strictly greater, so with equal
                // dot notations the first one seen stays.
                if (current == null || compareDotNotation(current.getDotNotation(), file.getDotNotation()) < 0)
                    fileList[index] = file;
			}
            ViewMemberList result = new ViewMemberList();
            foreach (File kept in fileList.Values)
            {
                result.add(kept);
            }
			return result;
		}

		private static int compareDotNotation(string a, string b)
		{
			// With a null side, the ordinal comparison decides; this puts null before any string
			// and treats two nulls as equal.
			if (a == null || b == null)
			{
				return string.CompareOrdinal(a, b);
			}
			string[] pa = a.Split('.');
			string[] pb = b.Split('.');
			int n = Math.Min(pa.Length, pb.Length);
			for (int i = 0; i < n; i++)
			{
				long va, vb;
				// Segments that both parse as long compare by value. Otherwise they compare
				// ordinally, so "1.a" precedes "1.b".
				if (long.TryParse(pa[i], out va) && long.TryParse(pb[i], out vb))
				{
					if (va != vb)
					{
						return va < vb ? -1 : 1;
					}
				}
				else
				{
					int c = string.CompareOrdinal(pa[i], pb[i]);
					if (c != 0)
					{
						return c;
					}
				}
			}
			// When all shared segments match, the one with fewer segments is smaller: "1.2"
			// precedes "1.2.1".
			return pa.Length.CompareTo(pb.Length);
		}
	}
}
