/*
 * Opens a read-only copy of the selected file revision. The revision is checked out to a temporary
 * file named after the item and its dot notation, and that file is then opened with
 * FileUtils.editLocalFile. The action is enabled for exactly one selected File that is not an
 * unresolved merge, including in read-only views. IOExceptions are shown through the context when
 * a handler exists, and the item returns 1.
 */
namespace com.elrevia.tormelin.gui.model.action
{
	using System;
	using RuntimeEnvironment = com.elrevia.tormelin.gui.util.RuntimeEnvironment;
	using CheckoutManager = com.tormelin.CheckoutManager;
	using CheckoutOptions = com.tormelin.CheckoutOptions;
	using IViewMembers = com.elrevia.tormelin.gui.model.IViewMembers;
	using File = java.io.File;
	using IOException = java.io.IOException;
	using ItemContainer = com.elrevia.tormelin.gui.model.ItemContainer;
	using ItemPropertyIcons = com.elrevia.tormelin.gui.view.ItemPropertyIcons;
	using SDKDisplayNames = com.elrevia.tormelin.gui.model.SDKDisplayNames;
	using Item = com.tormelin.Item;
	using View = com.tormelin.View;
	using ViewMember = com.tormelin.ViewMember;
	using TypedResource = com.tormelin.TypedResource;

	public class HistoryViewContentOp : MultiItemsOperation
	{
		private const string EMPTY = "";
		private const char UNDER_SCORE = '_';
		private const char DOT = '.';

		public HistoryViewContentOp()
		{
		}

		public override string getID()
		{
			return "tormelin.history.viewcontent";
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
		public override bool isEnabledForROView()
		{
			return true; // This operation is only for non-editable items in a readonly view.
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isItemEnabled(ViewMember item)
		{
			if (((TypedResource)item).isNew())
				return false;
			if (!(item is com.tormelin.File))
				return false;
			return true;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool isEnabled(ItemContainer c, ErrorHandler h)
		{
			IViewMembers selection = c.getSelectedItems();
			if (c.getSelectedItems().size() == 1)
			{
				ViewMember vm = selection.getAt(0);
				// Unlike the other history operations, this check does not require the file to
				// come from history or to lie outside a merge preview.
				return ((vm is com.tormelin.File) && !FileUtils.isUnresolvedMerge((com.tormelin.File)vm));
			}
			return false;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override int performSingleItemAction(ViewMember item, bool last, ItemContainer container,
			OperationControl progress, ErrorHandler h)
		{
			try
			{
				if (item == null || !(item is com.tormelin.File))
					return 1;
				com.tormelin.File stFile = (com.tormelin.File)item;
				// The temp name is built from the item name cut at its first dot, plus the dot
				// notation with dots replaced by underscores. For example, "Report.final.doc" at
				// revision "1.12" gives the prefix "Report_1_12_".
				File tempFile = new File(RuntimeEnvironment.createTempFile(getTempFileName(stFile), getTempFileExtension(stFile)));
				// The temp copy is registered for deletion when the runtime exits, not when the
				// editor closes.
				tempFile.deleteOnExit();
				String eol = FileUtils.getClientAutoEOL();
				CheckoutOptions options = new CheckoutOptions(stFile.getView());
				options.setLockType(ViewMember.LockType.UNCHANGED);
				options.setTimeStampNow(true);
				// The EOL format is PLATFORM only when a client auto-EOL setting exists; otherwise
				// it stays null. setCheckoutEOLChars then applies that setting to the options.
				options.setEOLFormat(eol == null ? null : com.tormelin.File.EOLFormat.PLATFORM);
				FileUtils.setCheckoutEOLChars(options, eol);
				// Status updating is off and the lock type is UNCHANGED, since the copy goes to a
				// temp file rather than the item's working file. Force checkout is also set.
				options.setUpdateStatus(false);
				options.setForceCheckout(true);
				CheckoutManager manager = stFile.getView().createCheckoutManager();
				manager.setOptions(options);
				manager.checkoutTo(stFile, tempFile);
				// The checkout is committed before the cached folder states and history client
				// properties are cleared and the editor is launched.
				manager.commit();
				ItemPropertyIcons.folderStates.clear();
				SDKDisplayNames.clearHistoryClientProperties();
				FileUtils.editLocalFile(tempFile, h);
				return 0;
			}
			catch (java.io.IOException e)
			{
				if (h != null)
					m_context.showError(e);
				return 1;
			}
		}

		/// <summary>
		/// Prefixes a non-empty extension with a dot and returns an empty extension unchanged.
		/// </summary>
		private String getTempFileExtension(com.tormelin.File stFile)
		{
			String ext = stFile.getExtension();
			if (com.ms.vjsharp.lang.StringImpl.length(ext) > 0)
				ext = '.' + ext;
			return ext;
		}

		/// <summary>
		/// Dots in the dot notation become underscores, and the name keeps only the text before its
		/// first dot.
		/// </summary>
		private String getTempFileName(com.tormelin.File stFile)
		{
			String name = stFile.getName();
			String dotNotation = com.ms.vjsharp.lang.StringImpl.replace(stFile.getDotNotation().ToString(), '.', '_');
			if (com.ms.vjsharp.lang.StringImpl.indexOf(name, '.') >= 0)
				name = com.ms.vjsharp.lang.StringImpl.substring(name, 0, com.ms.vjsharp.lang.StringImpl.indexOf(name, '.'));
			return name + '_' + dotNotation + '_';
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override bool useProgressDialog()
		{
			return false;	// This can only be a non-editable temporary file no need for progress information
		}
	}
}
