using System;

using com.elrevia.tormelin;
using com.tormelin;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Action utilities for working with File objects.
	/// </summary>
	public class FileActionUtils
	{
		/// <summary>
		/// Helper function that performs a check-in operation for a list of files.
		/// </summary>
		/// <param name="parentComponent">A user interface parent component.</param>
		/// <param name="list">The list of TormeLin File ViewMembers for which to perform the check-in operation.</param>
		public static void  checkinFiles( System.Object parentComponent, IViewMembers list)
		{
			// Each helper wraps the list in a container and delegates to doOperation, so the
			// enablement rules below apply to every one of them.
			doOperation(parentComponent, new FileCheckinOp(), list);
		}

		/// <summary>
		/// Helper function that performs a check-in operation for a list of files.
		/// </summary>
		/// <param name="parentComponent">A user interface parent component.</param>
		/// <param name="context">The initial check-in context (configuration options).</param>
		/// <param name="list">The list of TormeLin File ViewMembers for which to perform the check-in operation.</param>
		public static void  checkinFiles( System.Object parentComponent, CheckinContext context, IViewMembers list)
		{
			doOperation(parentComponent, new FileCheckinOp(context), list);
		}

		/// <summary>
		/// Helper function that performs a check-in operation for a list of files.
		/// </summary>
		/// <param name="parentComponent">A user interface parent component.</param>
		/// <param name="context">The initial check-in context (configuration options).</param>
		/// <param name="reasonContext">The initial check-in reason.</param>
		/// <param name="list">The list of TormeLin File ViewMembers for which to perform the check-in operation.</param>
		public static void  checkinFiles( System.Object parentComponent, CheckinContext context, ReasonContext reasonContext, IViewMembers list)
		{
			doOperation(parentComponent, new FileCheckinOp(context, reasonContext), list);
		}

		/// <summary>
		/// Helper function that performs a check-out operation for a list of files.
		/// </summary>
		/// <param name="parentComponent">A user interface parent component.</param>
		/// <param name="list">The list of TormeLin File ViewMembers for which to perform the check-out operation.</param>
		public static void  checkoutFiles( System.Object parentComponent, IViewMembers list)
		{
			doOperation(parentComponent, new FileCheckoutOp(), list);
		}

		/// <summary>
		/// Helper function that performs a check-out operation for a list of files.
		/// </summary>
		/// <param name="parentComponent">A user interface parent component.</param>
		/// <param name="context">The initial check-out context (configuration options).</param>
		/// <param name="list">The list of TormeLin File ViewMembers for which to perform the check-out operation.</param>
		public static void  checkoutFiles( System.Object parentComponent, CheckoutContext context, IViewMembers list)
		{
			doOperation(parentComponent, new FileCheckoutOp(context), list);
		}

		/// <summary>
		/// Helper function that performs an add operation for a list of files.
		/// </summary>
		/// <param name="parentComponent">A user interface parent component.</param>
		/// <param name="list">The list of TormeLin File ViewMembers for which to perform the add operation.</param>
		public static void  addFiles( System.Object parentComponent, IViewMembers list)
		{
			doOperation(parentComponent, new FileAddOp(), list);
		}

		/// <summary>
		/// Helper function that performs an add operation for a list of files.
		/// </summary>
		/// <param name="parentComponent">A user interface parent component.</param>
		/// <param name="context">The initial add context (configuration options).</param>
		/// <param name="reasonContext">The initial add reason.</param>
		/// <param name="list">The list of TormeLin File ViewMembers for which to perform the add operation.</param>
		public static void addFiles(System.Object parentComponent, AddFileContext context, ReasonContext reasonContext, IViewMembers list)
		{
			doOperation(parentComponent, new FileAddOp(context, reasonContext), list);
		}

        /// <summary>
        /// Helper function that performs an lock operation for a list of files.
        /// </summary>
        /// <param name="parentComponent">A user interface parent component.</param>
        /// <param name="list">The list of TormeLin View members for which to perform the add operation.</param>
        /// <param name="promptUser">Whether or not we should prompt for lock type.</param>
        /// <param name="defaultLockType">Default lock type to use, if they choose not to prompt.</param>
        public static void lockItems(System.Object parentComponent, IViewMembers list, bool promptUser, int defaultLockType)
        {
            doOperation(parentComponent, new ItemLockOp(promptUser, defaultLockType), list);
        }

		/// <summary>
		/// Executes a check-out with auto-merge.
		/// </summary>
		/// <param name="parentComponent">The parent component for popup operations, if any.</param>
		/// <param name="file">The file to checkout.</param>
		/// <returns>True if the file was checked out and auto-merged, False otherwise.</returns>
		public static bool doCheckoutMerge(System.Object parentComponent, com.tormelin.File file)
		{
			// The file is passed twice, once per role MergeUtils expects, and the checkout context
			// uses the project defaults of the file's own view.
			return MergeUtils.doCheckoutMerge(
				FileUtils.createDefaultCheckoutContext(file.getView().getProject()),
				file, file, DialogUtils.createErrorHandler(parentComponent), parentComponent);
		}

		/// <summary>
		/// Runs an operation over a list of members, building a fresh error handler for the parent
		/// and a container that treats the whole list as selected.
		/// </summary>
		public static void doOperation(System.Object parent, Operation op, IViewMembers list)
		{
			ErrorHandler handler = DialogUtils.createErrorHandler(parent);
			ItemContainer container = new InnerItemContainer(list);

			// The normal path; the fallback below is tried only when the operation reports itself
			// disabled.
			if (op.isEnabled(container, handler))
				op.performAction(container, handler, new DefaultOperationLoggingContext());
			else 
			{
				// if the operation was a checkin operation we can check if any of the views are read-only
				// and if so, only fail if all other items are not enabled 
				if (op is FileCheckinOp) {
					// A disabled check-in may still run if at least one member qualifies, so one
					// read-only view does not block the rest of the selection.
					FileCheckinOp cop = (FileCheckinOp)op;
					bool executeCheckin = false;
					// A null list never enables the fallback, so nothing runs.
					if (list != null) {
						int num = list.size();
						// When read-only views are allowed, the view test passes for every member,
						// and only the item test below decides.
						bool roViewsEnabled = cop.isEnabledForROView();
						for (int i = 0; i < num; ++i) {
							ViewMember member = list.getAt(i);
							if (roViewsEnabled || !cop.isViewRO(member.getView())) {
                                // A new member qualifies even if isItemEnabled would reject it,
                                // since new files are checked in as additions.
                                if (((TypedResource)member).isNew() || cop.isItemEnabled(member)) {
									executeCheckin = true;
									// One qualifying member is enough, so the scan stops early.
									break;
								}
							}
						}
					}
					// Runs the whole container, not just the qualifying members; filtering the
					// rest is left to the check-in operation itself.
					if (executeCheckin)
						((FileCheckinOp)op).performAction(container, handler, new DefaultOperationLoggingContext());
				}
			}
		}

		/// <summary>
		/// Opens the specified files in the mulitple file diff view.
		/// </summary>
		/// <param name="parentComponent">The parent dialog or frame.</param>
		/// <param name="file">The File to diff.</param>
		public static void  diffFile( System.Object parentComponent, com.tormelin.File file)
		{
			// A single file is wrapped in a one-element list so it can go through the same path as
			// multi-file operations.
			FileActionUtils.doOperation(parentComponent, new FileDiffOp(), new ViewMemberList(file));
		}

		/// <summary>
		/// A fixed, read-only view of one list: selection, addition and removal calls are ignored,
		/// and the selected and all items are the same list.
		/// </summary>
		public class InnerItemContainer : ItemContainer
		{
            public readonly IViewMembers selectedItems;

            public InnerItemContainer(IViewMembers list)
            {
                selectedItems = list;
            }

			public virtual void  selectAll()
			{
			}

			public virtual IViewMembers getSelectedItems()
			{
				return selectedItems;
			}

			public virtual IViewMembers getAllItems()
			{
				return selectedItems;
			}

            public virtual void refreshProperties(IViewMembers items)
            {
            }

			public virtual void  itemsRemoved(IViewMembers items)
			{
			}

			public virtual void  itemsAdded(IViewMembers items)
			{
			}

			public virtual void  selectItems(IViewMembers items)
			{
			}

            public virtual bool isInitialized()
            {
                // Always reports ready, because the list is supplied complete at construction.
                return true;
            }

            public virtual void setSelectedItems(IViewMembers items)
            {
            }

			public virtual bool getAllowsMultiSelect()
			{
				// Reports no multi-select even though the list may hold several members; callers
				// must not take this as the list length.
				return false;
			}

			public virtual com.tormelin.Type getItemType()
			{
				// The type comes from the first member alone, so the list must be non-empty and
				// hold members of one type, or this throws or misreports.
				return ((TypedResource) selectedItems.getAt(0)).getType();
			}
		}
	}
}
