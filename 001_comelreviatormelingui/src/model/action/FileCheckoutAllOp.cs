/*
 * Checks out every file under a selected folder and its subfolders that matches the container's
 * filter, instead of the selected items. performAction hands the container to performItemsAction,
 * which calls actionStarted to gather the files, confirm with the user and build a checkout
 * context from the settings dialog. A progress meter then runs a Runnable that calls doItemAction
 * on a helper container of the gathered files, and the base class checks them out one by one
 * through performSingleItemAction. As a checkout listener, notifyProgress updates the meter,
 * settles per-file errors and posts per-file events. actionEnded updates and refreshes the
 * container the user acted on, and cleanup clears the per-run state.
 */
using System;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.tormelin;
using com.tormelin.events;
namespace com.elrevia.tormelin.gui.model.action
{
	[JavaInterfaces("1;com/tormelin/events/CheckoutListener;")]
	public class FileCheckoutAllOp : MultiItemsOperation, CheckoutListener
	{
		private const string EMPTY = "";
		private CheckoutManager m_manager = null;
		
		private CheckoutOptions m_options = null;
		
		private OperationListenerManager m_olManager;
		
		/// <summary>
		/// Container the user acted on; actionEnded and the per-file events use it instead of the
		/// helper container that doItemAction runs on.
		/// </summary>
		private ItemContainer m_itemContainer = null;
		
		private File m_origFile = null;
		private ViewMemberList m_skipped = null;
		
		private ViewMemberList m_succeded = null;
		
		private ViewMemberList m_failed = null;
		
		/// <summary>
		/// Files gathered by actionStarted; they replace the container's selection for the meter
		/// count and the checkout.
		/// </summary>
		private ViewMemberList m_items = null;
		
		/// <summary>
		/// Set when the root is null or the user answers No, so performItemsAction posts no closing
		/// event.
		/// </summary>
		private bool m_aborted = false;
		
		/// <summary>
		/// Meter created by performItemsAction; the Runnable clears it when the run ends, so
		/// getProgressMeter returns null between runs.
		/// </summary>
		private OperationControl m_progress = null;
		
		/// <summary>
		/// Settings from the checkout dialog, handed to FileUtils.checkout for every file.
		/// </summary>
		private CheckoutContext m_checkoutContext = null;
		
		private ErrorHandler m_defaultHandler = null;
		
		private OperationControl m_control = null;
		
		private bool m_showConfig = true;
		
		/// <summary>
		/// True when at least one gathered file lies under a folder hidden from the user.
		/// </summary>
		private bool m_invisibleFilesFound = false;
		
		private bool m_reportCacheAgent = true;
		
		public FileCheckoutAllOp()
		{
			// Source of the pre-hook, sub-hook and post-hook events that this operation fires.
			m_olManager = OperationListenerManager.getManager();
		}
		
		public virtual void showViewConfiguration(bool val)
		{
			m_showConfig = val;
		}
		
		[JavaFlags(4)]
		public override void cleanup()
		{
			// Base cleanup runs first, then the per-run references are dropped.
			base.cleanup();
			
			m_progress = null;
			m_checkoutContext = null;
			m_control = null;
			
			// Detaching stops the manager from calling notifyProgress on this operation after
			// cleanup.
			if (m_manager != null)
			{
				m_manager.removeCheckoutListener(this);
				m_manager = null;
			}
			m_options = null;
		}
		
		public override string getID()
		{
			return "tormelin.file.checkoutall";
		}
		
		[JavaFlags(4)]
		public override bool isEnabled(ItemContainer c, ErrorHandler h)
		{
			// Both interfaces are required because actionStarted casts the container to each of
			// them.
			return (c is IFilteredItems) && (c is IFolderSelection);
		}
		
		[JavaFlags(4)]
		public override bool isItemEnabled(ViewMember item)
		{
			return true;
		}
		
		[JavaFlags(4)]
		public override bool useProgressDialog()
		{
			return true;
		}
		
		[JavaFlags(4)]
		public override string getSkippedMessage()
		{
			return null;
		}
		
		[JavaFlags(4)]
		public override bool isEnabledForROView()
		{
			return true;
		}
		
		/// <summary>
		/// Gathers every file under the selected folder that passes the current filter's query, has
		/// the user confirm and choose the checkout settings, and fixes them for the run. Files
		/// from folders hidden from the user are kept only when the dialog says to include them.
		/// No to the confirmation ends the action with no events; Cancel in the dialog ends it with
		/// the gathered files reported as not done.
		/// </summary>
		[JavaFlags(4)]
		public override bool actionStarted(ItemContainer c, ErrorHandler h)
		{
			try
			{
				// A new ignore list for each run, so errors that the user chose to ignore in an
				// earlier run are not skipped without asking.
				setIgnoreList(new com.elrevia.tormelin.gui.util.ObjectList());
				m_itemContainer = c;
				Folder root = ((IFolderSelection) c).getFolder();
				// A null root skips the confirmation, and both cases set m_aborted so that no post
				// event follows.
				if (root == null || !UserInput.yesNoWarn(h, Res.formatKey(ResIDs.CHECKOUT_ALL_DESCENDANTS_CONFIRM, new System.Object[]{root.getPath()}), Res.getString(ResIDs.CHECKOUT_ALL_DESCENDANTS_TITLE)))
				{
					m_aborted = true;
					return false;
				}
				Filter filter = ((IFilteredItems) c).getFilter();
				// With no filter the query is null, and getRecurseItems accepts every file.
				Query query = (filter != null) ? filter.getQuery() : null;
				ViewMemberList items = new ViewMemberList();
				// Visibility starts from the root's own flag and is narrowed for each subfolder
				// during the walk.
				m_invisibleFilesFound = getRecurseItems(root, items, query, root.getUserVisible());
				m_items = items;
				// The pre-hook sees the full gathered list, before the user can cancel or hidden
				// files are removed.
				m_olManager.preHookItems(new PreItemsOpEvent(c, m_items, this));

				View view = root.getView();
				Item processItem = ProcessItem.getProcessItem(view);
				CheckoutFileComponent design = new CheckoutFileComponent(view, m_showConfig, true);
				design.setProcessItem(processItem);
				design.setItems(m_items);
				design.setTimeStampNow(FileUtils.getClientTimestampNow());
				design.setUpdateStatus(true);
				design.setEOL(FileUtils.getClientAutoEOL());
				// EOL options are turned off in the dialog when CAEUpdateStatusOp reports it is
				// available.
				design.enableEOLOptions(!CAEUpdateStatusOp.isAvailable());
				design.setLockStatus(FileUtils.getDefaultCheckoutLock());
				// Cancel returns false without setting m_aborted, so performItemsAction posts the
				// gathered files as not done.
				if (!m_context.showOKCancel(design, c, getOperationDisplayName(), design))
					return false;
				if (design.isOverride())
				{
					// An alternate location must be a directory that exists or can be made.
					java.io.File altLoc = design.getAlternateLocation();
					if (altLoc == null)
					{
						m_context.showError(Res.getString(ResIDs.CHECKOUT_ALTERNATE_PATH_IS_EMPTY_ERROR_MSG));
						return false;
					}
					// An existing path must be a directory. A missing path must be created by
					// mkdirs, so a path whose parent cannot be created fails.
					if (altLoc.exists() ? !altLoc.isDirectory() : !altLoc.mkdirs())
					{
						m_context.showError(Res.getString(ResIDs.CHECKOUT_ALTERNATE_LOCATION_INVALID_ERROR_MSG));
						return false;
					}
				}
				// Removal happens only after the dialog, because the dialog decides whether hidden
				// files are included.
				if (m_invisibleFilesFound && !design.getIncludeInvisibleFiles())
					removeInvisibleFiles(root, items, query, root.getUserVisible());
				// One fetch of the properties the checkout and the filter need, instead of one per
				// file.
				items.getCache().populate(getProps(filter, query, root.getServer().getTypes().FILE));

				// The process-aware context matters later, because actionEnded and linkProcessItem
				// act only on a CheckoutProcessContext.
				if (FileUtils.verifyCheckoutProcess())
					m_checkoutContext = new CachedCheckoutProcessContext(design);
				else
					m_checkoutContext = new CachedCheckoutContext(design);
			}
			catch (java.io.IOException ioe)
			{
				// IOException is rethrown wrapped in NestedException so that the override keeps
				// its signature.
				throw new NestedException(ioe);
			}
			return true;
		}

		/// <summary>
		/// Checks out the files gathered by actionStarted, in place of the container's selection.
		/// </summary>
		[JavaFlags(4)]
		public override void doItemAction(OperationControl progress, ItemContainer container, ErrorHandler progressHandler, ErrorHandler defaultHandler)
		{
			base.doItemAction(progress, new ItemContainerComponentHelper(container, m_items), progressHandler, defaultHandler);
		}

		[JavaFlags(4)]
		public override void  actionEnded(ItemContainer c, PostItemsOpEvent event_Renamed, ErrorHandler h)
		{
			// The files ran through a helper container; the updates go to the one the user acted on.
			c = m_itemContainer;
			// Process-item handling applies only when the checkout context carries a process item.
			if (m_checkoutContext is CheckoutProcessContext)
			{
				CheckoutProcessContext context = (CheckoutProcessContext) m_checkoutContext;
				IViewMembers items = event_Renamed.getSuccess();
				
				// The update receives the total number of gathered files together with the set
				// that succeeded.
				FileUtils.updateCheckoutProcessItem(context.getProcessItem(), m_items.size(), items, context.getMarkProcessItemOpen(), context.getLinkProcessItem());
				// The view is notified with true when the process item is marked open, and with
				// false when a process item exists but is not marked open.
				if (context.getMarkProcessItemOpen() && (c is IViewContext))
					((IViewContext) c).notifyProcessItemChanged(true);
				else if (context.getProcessItem() != null && (c is IViewContext))
					((IViewContext) c).notifyProcessItemChanged(false);
			}
			
			c.refreshProperties(event_Renamed.getSuccess());
		}
		
		[JavaFlags(4)]
		public override string getItemDisplayName(ViewMember item)
		{
			// The cast holds because getRecurseItems gathers only items of the server's FILE type.
			return ((File) item).getName();
		}
		
		[JavaFlags(4)]
		public override string getOperationDisplayName()
		{
			return Res.getString(ResIDs.CHECKOUT_OPERATION_NAME);
		}
		
		[JavaFlags(4)]
		public override OperationControl getProgressMeter()
		{
			return m_progress;
		}
		
		[JavaFlags(4)]
		public override void  performItemsAction(ItemContainer container, ErrorHandler h)
		{
			IViewMembers items = container.getSelectedItems();
			// The flag is reset because the same operation object can run more than once.
			m_aborted = false;
						
			if (!actionStarted(container, h))
			{
				if (!m_aborted)
				{
					// The closing event carries empty success and failure lists, and the gathered
					// files go in the third list.
					PostItemsOpEvent event_Renamed = new PostItemsOpEvent(container, new ViewMemberList(), new ViewMemberList(), m_items, this);
					m_olManager.postHookItems(event_Renamed);
				}
				return ;
			}
			
			// If gathering ran, the checkout uses the gathered files instead of the selection.
			if (m_items != null)
			{
				items = m_items;
			}
			
			// useProgressDialog returns true in this class, so the meter path runs here.
			if (useProgressDialog())
			{
				m_progress = DialogUtils.createProgressMeter(container);
				OperationControl prog = m_progress;
				java.lang.Runnable r = new AnonymousClassRunnable(this, prog, container, h);
				m_progress.setSubTitle(Res.getString(ResIDs.CHECKOUT_SUBTITLE));
				// The meter's total is the number of files to check out, and the Runnable does the
				// work under it.
				m_progress.start(getOperationDisplayName(), items.size(), r);
			}
			else
				doItemAction(null, container, h, h);
		}
		
		private void  transferContext()
		{
			//Setup m_options
			if (m_checkoutContext != null)
			{
				com.tormelin.ViewConfiguration vc = m_checkoutContext.getViewConfiguration();
				if (vc != null)
					if (vc.isLabelBased())
						m_options.setCheckoutByLabel(vc.getLabel());
					else if (vc.isTimeBased())
						m_options.setCheckoutByDate(vc.getTime());
					else if (vc.isTip())
						m_options.setCheckoutTip();
					else if (vc.isPromotionStateBased())
						m_options.setCheckoutByPromotionState(vc.getPromotionState());
				
				String EOL = m_checkoutContext.getEOL();
				if (EOL != null)
				{
					if (StringImpl.equals(EOL, "\n")) //$NON-NLS-1$
						m_options.setEOLFormat(File.EOLFormat.FIXED_LF);
					else if (StringImpl.equals(EOL, "\r")) //$NON-NLS-1$
						m_options.setEOLFormat(File.EOLFormat.FIXED_CR);
					else if (StringImpl.equals(EOL, "\r\n")) //$NON-NLS-1$
						m_options.setEOLFormat(File.EOLFormat.FIXED_CRLF);
				}
				else
					m_options.setEOLFormat(null);
				m_options.setForceCheckout(m_checkoutContext.isForceCheckout());
				m_options.setLockType(ViewMember.LockType.fromID(m_checkoutContext.getLockStatus()));
				m_options.setRestoreFileOnError(true);
				m_options.setTimeStampNow(m_checkoutContext.getTimeStampNow());
				m_options.setUpdateStatus(m_checkoutContext.getUpdateStatus());
				m_options.setFileEncoding(m_checkoutContext.getFileEncoding());
				m_options.setMarkUnlockedFilesReadOnly(m_checkoutContext.getMarkUnlockedFilesReadOnly());
				m_options.setKeywordExpansionEnabled(true);
			}
		}
		
		[JavaFlags(4)]
		public override int performSingleItemAction(ViewMember item, bool last, ItemContainer container, OperationControl progress, ErrorHandler h)
		{
			// Null or non-file items get code 1 without any checkout; otherwise code 0 means
			// checked out and code 2 means not checked out.
			if (item == null || !(item is File))
				return 1;
			try
			{
				// Every file uses the one shared context built in actionStarted.
				return FileUtils.checkout(m_checkoutContext, (File) item, m_origFile, getProgressMeter(), h, false) ? 0 : 2;
			}
			catch (java.io.IOException e)
			{
				throw new NestedException(e);
			}
		}

		/// <summary>
		/// Depth-first walk that adds matching files to list and returns whether any were added
		/// under a hidden folder. Folders for which isNew is true are skipped along with their
		/// subtrees, and a disconnected server ends that branch.
		/// </summary>
		private bool getRecurseItems(Folder root, ViewMemberList list, Query query, bool isVisible)
		{
			bool filesFound = false;
			if (!root.isNew())
			{
				Server server = root.getServer();
				if (!server.isConnected())
					return false;
				// Search for files
				ViewMemberCollection items = root.getItems(server.getTypes().FILE);
				// The collection is copied to an array before the loop runs.
				Item[] items_array = (Item[]) items.toArray(new Item[0]);
				
				for (int i = 0; i < items_array.Length; i++)
				{
					if (query == null || query.evaluate(null, items_array[i]))
					{
						list.add(items_array[i]);
						if (!isVisible)
							filesFound = true;
					}
				}
				
				// Recursively search sub folders
				Folder[] subFolders = root.getSubFolders();
				for (int i = 0; i < subFolders.Length; i++)
				{
					// Hidden is inherited. For example, with the root visible, A hidden and A/B
					// visible, B is walked with subVisible false, so its files count as hidden.
					bool subVisible = isVisible && subFolders[i].getUserVisible();
					// A hidden file found anywhere in a subtree makes the result true for the
					// whole walk.
					if (getRecurseItems(subFolders[i], list, query, subVisible))
						filesFound = true;
				}
			}
			
			return filesFound;
		}
		
		/// <summary>
		/// Walks the same way with the same query and visibility rule, so it removes the files that
		/// getRecurseItems gathered from hidden folders and keeps the visible ones.
		/// </summary>
		private void  removeInvisibleFiles(Folder root, ViewMemberList list, Query query, bool isVisible)
		{
			if (!root.isNew())
			{
				// Search for files
				if (!isVisible)
				{
					ViewMemberCollection items = root.getItems(root.getServer().getTypes().FILE);
					Item[] items_array = (Item[]) items.toArray(new Item[0]);
					for (int i = 0; i < items_array.Length; i++)
					{
						if (query == null || query.evaluate(null, items_array[i]))
							list.remove(items_array[i]);
					}
				}
				
				// Recursively search sub folders
				Folder[] subFolders = root.getSubFolders();
				for (int i = 0; i < subFolders.Length; i++)
				{
					bool subVisible = isVisible && subFolders[i].getUserVisible();
					removeInvisibleFiles(subFolders[i], list, query, subVisible);
				}
			}
		}
		
		
		public override void  performAction(System.Object context, ErrorHandler h)
		{
			if (context is ItemContainer)
			{
				ItemContainer c = (ItemContainer) context;
				performItemsAction(c, h);
				// The log entry is written after performItemsAction returns, whether or not the
				// checkout ran.
				if (((ItemContainer) context).getItemType() != null)
					TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + ((ItemContainer) context).getItemType().getDisplayName());
			}
		}
		
		private static Property[] getPropsArray(elrevia.tormelin.gui.util.ObjectSet props)
		{
			Property[] result = new Property[props.size()];
			elrevia.tormelin.gui.util.ObjectIterator _it = props.keys();
			for (int _i = 0; _it.hasNext(); _i++)
				result[_i] = (Property) _it.next();
			return result;
		}
		
		
		/// <summary>
		/// Builds the property set fetched in one batch before checkout. It holds the fixed file
		/// properties the checkout uses, the query's properties, the filter's column and grouping
		/// properties, and the dependencies that are not client-calculated.
		/// </summary>
		private static PropertyCollection getProps(Filter filter, Query query, com.tormelin.Type type)
		{
			System.String[] propNames = new System.String[]{
																"Charset", "RootObjectID", "ContentVersion", "ID", "RevisionNumber", "DotNotation", "Name", "MD5", "ExclusiveLocker", "NonExclusiveLockers", "Executable", "ModifiedTime", "EOL"
														};
			PropertyCollection props = new PropertyCollection();
			
			PropertyCollection typeProps = type.getProperties();
			// Each fixed name is looked up on the FILE type of the root's server.
			for (int i = 0; i < propNames.Length; i++)
				props.add(typeProps.find(propNames[i]));
			if (query != null)
				props.addAll(query.getProperties());
			if (filter != null)
			{
				Filter.Column[] cols = filter.getColumns();
				if (cols != null)
				{
					for (int i = 0; i < cols.Length; i++)
						props.add(cols[i].getProperty());
				}
				Filter.Grouping[] groups = filter.getGroupings();
				if (groups != null)
				{
					for (int i = 0; i < groups.Length; i++)
						props.add(groups[i].getProperty());
				}
			}
			
			// check dependencies
			PropertyCollection dependencies = Property.resolveAllDependencies(props);
			// Dependencies are resolved over the whole set, so properties added by the query or
			// filter bring in their own dependencies.
			for (int i = 0; i < dependencies.size(); i++)
			{
				Property prop = (Property) dependencies.get(i);
				if (!prop.isClientCalculated())
					props.add(prop);
			}
			return props;
		}
		
		/// <summary>
		/// Checkout listener callback for each progress step. It updates the meter, settles errors
		/// and posts per-file events.
		/// </summary>
		public virtual void  notifyProgress(CheckoutEvent event_Renamed)
		{
			if (m_control != null)
			{
				// A cancelled meter cancels the manager, and the event is not handled further.
				if (m_control.isCanceled())
				{
					m_manager.setCanceled();
					return ;
				}

				CheckoutManager.Progress progress = event_Renamed.getCheckoutManager().getProgress();
				// The subtitle key is chosen by isMPXCacheAgentThread, and the current phase name
				// is inserted into it.
				string subTitleKey = event_Renamed.isMPXCacheAgentThread() ? ResIDs.CA_CHECKOUT_SUBTITLE : ResIDs.TORMELIN_CHECKOUT_SUBTITLE;
				m_control.setSubTitle(Res.formatKey(subTitleKey, new object[]{progress.getCurrentPhase().getName()}));
				// Progress is shown within the current phase. For example, 30 units processed and
				// 70 remaining display as 30 of 100.
				m_control.updateProgress(getItemDisplayName(event_Renamed.getOriginalRevision()), (int) progress.getCurrentPhaseUnitsOfWorkProcessed(), (int) progress.getCurrentPhaseUnitsOfWorkProcessed() + (int) progress.getCurrentPhaseUnitsOfWorkRemaining());
			}
			
			if (event_Renamed.getError() != null)
			{
				// An error already on the ignore list skips the file without asking the user.
				if (isIgnored(event_Renamed.getError()))
				{
					event_Renamed.getOptions().setFileSkipped(true);
					return ;
				}

				// The last argument is true when no files remain, and it is passed on to
				// ignoreError.
				ErrorHandlerOption handleOption = m_context.ignoreError(getValidHandler(m_control, m_defaultHandler), event_Renamed.getError(), event_Renamed.getCheckoutManager().getProgress().getSummaryStatistics().getTotalFilesRemaining() == 0);
				// Cancel marks both the meter and the manager as cancelled.
				if (handleOption.Equals(ErrorHandlerOption.CANCEL))
				{
					if (m_control != null)
						m_control.userCancled();
					m_manager.setCanceled();
					return ;
				}
				else if (handleOption.Equals(ErrorHandlerOption.IGNORE_ALL))
				{
					// Ignore All records the error so that later matching errors are skipped at
					// the isIgnored check without a prompt.
					addIgnoreList(event_Renamed.getError());
					event_Renamed.getOptions().setFileSkipped(true);
				}
				else
				{
					event_Renamed.getOptions().setFileSkipped(true);
				}
			}
			
			// Only finished files that were not skipped produce events, so skipped files appear in
			// neither the success list nor the failure list.
			if (event_Renamed.isFinished() && !event_Renamed.getOptions().isFileSkipped())
			{
				File orig = event_Renamed.getOriginalRevision();
				ViewMemberList items = new ViewMemberList(orig);
				
				if (event_Renamed.isSuccessful())
				{
					File checkedout = event_Renamed.getCheckoutRevision();
					// The process item's label is applied to the new revision before the success
					// is recorded.
					linkProcessItem(checkedout);
					
					this.m_succeded.add(orig);
					
					// Post checkout event
					m_olManager.postSubHookItems(new PostItemsOpEvent(m_itemContainer, items, null, null, this));
				}
				else
				{
					// Item not checked out, failed or skipped
					this.m_failed.add(orig);
					
					// Post update event
					m_olManager.postSubHookItems(new PostItemsOpEvent(m_itemContainer, null, items, null, this));
				}
			}
		}
		
		/// <summary>
		/// Applies the context's revision label to a checked-out file. It either moves the label
		/// onto this revision, or attaches it when no label with the same ID is already attached.
		/// </summary>
		private void  linkProcessItem(File file)
		{
			if (m_checkoutContext is CheckoutProcessContext)
			{
				CheckoutProcessContext context = (CheckoutProcessContext) m_checkoutContext;
				Label revisionLabel = context.getRevisionLabel();
				if (revisionLabel != null)
					if (context.getMoveLabelIfAssigned())
						revisionLabel.moveItem(file);
					else
					{
						// Re-assign label
						Label[] labels = file.getAttachedLabels();
						bool alreadyAssigned = false;
						for (int i = 0; i < labels.Length; i++)
							if (labels[i].getID() == revisionLabel.getID())
							{
								alreadyAssigned = true;
								break;
							}
						if (!alreadyAssigned)
							revisionLabel.attachTo(file);
					}
			}
		}
		
		/// <summary>
		/// Body run by the progress meter. It checks out the gathered files, shows any exception,
		/// and always closes the meter.
		/// </summary>
		[InnerAttribute, JavaInterfaces("1;java/lang/Runnable;"), JavaFlags(32)]
		public class AnonymousClassRunnable : java.lang.Runnable
		{
			[JavaFlags(32770), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]private FileCheckoutAllOp enclosingInstance;
			[JavaFlags(4227077)]
			[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
			public new virtual System.Object MemberwiseClone()
			{
				com.ms.vjsharp.lang.ObjectImpl.clone(this);
				return base.MemberwiseClone();
			}
			[JavaFlags(4227073)]
			public override System.String ToString()
			{
				return ObjectImpl.jloToString(this);
			}
			public virtual void  run()
			{
				try
				{
					// Errors that arise during the run go to the meter's own error handler, and h
					// serves as the default handler.
					enclosingInstance.doItemAction(prog, container, enclosingInstance.m_progress.getErrorHandler(), h);
				}
				catch (System.Exception ex)
				{
					// The exception is converted to a Throwable because showError takes one.
					java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex);
					enclosingInstance.m_context.showError(enclosingInstance.m_progress.getErrorHandler(), t);
				}
				finally
				{
					// The finally block closes the meter and clears m_progress, so
					// getProgressMeter returns null after the run.
					if (enclosingInstance.m_progress != null)
					{
						OperationControl current = enclosingInstance.m_progress;
						if (current != null)
							current.done();
						enclosingInstance.m_progress = null;
					}
				}
			}
			public AnonymousClassRunnable(FileCheckoutAllOp enclosingInstance, OperationControl prog, ItemContainer container, ErrorHandler h)
			{
				this.enclosingInstance = enclosingInstance;
				if (enclosingInstance == null)
					ObjectImpl.getClass(enclosingInstance);
				this.prog = prog;
				this.container = container;
				this.h = h;
			}
			[JavaFlags(16)]
			public readonly ItemContainer container;
			[JavaFlags(16)]
			public readonly OperationControl prog;
			[JavaFlags(16)]
			public readonly ErrorHandler h;
		}
	} //end of class FileCheckoutAllOp
} //end of namespace com.elrevia.tormelin.gui.model.action
