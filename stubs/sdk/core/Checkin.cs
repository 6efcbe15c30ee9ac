// Stands in for the server SDK: com.tormelin.CheckinManager / CheckinOptions and CheckoutManager /
// CheckoutOptions. Check-in stores the working file's bytes as a new revision of the file in the
// in-process server's repository; check-out writes a revision's bytes to the working folder with
// the options given, and records which revision the working file holds.
using System.Collections;
using com.tormelin.store;
using com.tormelin.exceptions;

namespace com.tormelin
{
	/// <summary>A named stage of a manager's work.</summary>
	public partial class Phase
	{
		private readonly string m_name;

		internal Phase(string name)
		{
			m_name = name;
		}

		public virtual string getName()
		{
			return m_name;
		}
	}

	public partial class CheckinOptions
	{
		internal string m_reason;
		internal ViewMember.LockType m_lockType = ViewMember.LockType.UNCHANGED;
		internal bool m_force;
		internal File.EOLFormat m_eol;
		internal File.CharacterSet m_charset;
		internal util.Encoding m_encoding;
		internal bool m_updateStatus = true;
		internal bool m_markReadOnly;
		internal bool m_deleteWorkingFile;
		internal Item m_processItem;
		internal bool m_markProcessItemComplete;
		internal bool m_attachNewLabelsOnly;
		internal string m_changePackageName;
		internal bool m_skipped;

		/// <summary>Options from the client's settings (locks released on check-in, read-only marks).</summary>
		public CheckinOptions(TormeLinClientOptions options)
		{
			if (options.getFileClearLocksOnCheckIn())
				m_lockType = ViewMember.LockType.UNLOCKED;
			m_markReadOnly = options.getFileMarkUnlockedFilesReadOnly();
		}

		/// <summary>Options from a view's project settings.</summary>
		public CheckinOptions(View view)
		{
			Project p = view.getProject();
			m_markReadOnly = p != null && p.boolValue("MarkUnlockedFilesReadOnly");
		}

		public virtual void setCheckinReason(string reason) { m_reason = reason; }
		public virtual void setLockType(ViewMember.LockType type) { m_lockType = type ?? ViewMember.LockType.UNCHANGED; }
		public virtual void setForceCheckin(bool force) { m_force = force; }
		public virtual bool getForceCheckin() { return m_force; }
		public virtual void setEOLFormat(File.EOLFormat eol) { m_eol = eol; }
		public virtual void setCharacterSet(File.CharacterSet charset) { m_charset = charset; }
		public virtual void setFileEncoding(util.Encoding encoding) { m_encoding = encoding; }
		public virtual void setUpdateStatus(bool update) { m_updateStatus = update; }
		public virtual void setMarkUnlockedFilesReadOnly(bool mark) { m_markReadOnly = mark; }
		public virtual void setDeleteWorkingFile(bool delete) { m_deleteWorkingFile = delete; }
		public virtual void setProcessItem(Item item) { m_processItem = item; }
		public virtual void setMarkProcessItemComplete(bool complete) { m_markProcessItemComplete = complete; }
		public virtual void setAttachNewLabelsOnly(bool only) { m_attachNewLabelsOnly = only; }
		public virtual void setChangePackageName(string name) { m_changePackageName = name; }
		/// <summary>Set by a listener to go on past a file that failed.</summary>
		public virtual void setFileSkipped(bool skipped) { m_skipped = skipped; }
		public virtual bool isFileSkipped() { return m_skipped; }
	}

	/// <summary>Checks files in (and adds new ones) in one view, telling its listeners about each
	/// file; moves and shares asked for are done on commit.</summary>
	public partial class CheckinManager
	{
		/// <summary>Progress of a check-in.</summary>
		public partial class Progress
		{
			internal Phase m_phase = new Phase("Checking in");
			internal long m_done;
			internal long m_total;
			internal long m_skipped;

			public virtual Phase getCurrentPhase() { return m_phase; }
			public virtual long getCurrentPhaseUnitsOfWorkProcessed() { return m_done; }
			public virtual long getCurrentPhaseUnitsOfWorkRemaining() { return m_total - m_done; }
			public virtual long getTotalFilesRemaining() { return m_total - m_done; }
			public virtual long getTotalFilesSkipped() { return m_skipped; }
		}

		private readonly View m_view;
		private CheckinOptions m_options;
		private readonly ArrayList m_listeners = new ArrayList();
		private readonly ArrayList m_queued = new ArrayList();
		private readonly Progress m_progress = new Progress();
		internal string m_name;
		private bool m_canceled;
		private int m_count;

		/// <summary>For sdk-process: a file was checked in or added (revision stored).</summary>
		partial void fileCheckedIn(File file, bool added);
		/// <summary>For sdk-process: the manager committed (change package and the like).</summary>
		partial void committed();
		/// <summary>For sdk-process: one queued operation ("move", "share", "remove") was done on
		/// commit; <paramref name="result"/> is the item it produced (the share, the moved item)
		/// or null for a removal.</summary>
		partial void itemCommitted(string verb, Item item, Item result, Folder target);

		internal CheckinManager(View view)
		{
			m_view = view;
			m_options = new CheckinOptions(view);
		}

		internal CheckinManager(View view, CheckinOptions options) : this(view)
		{
			if (options != null)
				m_options = options;
		}

		public virtual View getView() { return m_view; }
		public virtual Progress getProgress() { return m_progress; }
		public virtual void setOptions(CheckinOptions options) { m_options = options; }
		public virtual void setName(string name) { m_name = name; }
		public virtual void setCanceled() { m_canceled = true; }
		/// <summary>How many files the manager has checked in, with the moves, shares and
		/// removals queued for commit.</summary>
		public virtual int size() { return m_count + m_queued.Count; }

		public virtual void addCheckinListener(events.CheckinListener l)
		{
			if (!m_listeners.Contains(l))
				m_listeners.Add(l);
		}

		public virtual void removeCheckinListener(events.CheckinListener l)
		{
			m_listeners.Remove(l);
		}

		public virtual void checkin(File file)
		{
			checkin(new File[] { file });
		}

		/// <summary>Checks in each file from its working file (new files are added).</summary>
		public virtual void checkin(File[] files)
		{
			m_progress.m_total += files.Length;
			foreach (File f in files)
			{
				if (m_canceled)
					break;
				run(f, null);
			}
		}

		/// <summary>Checks in a file from another local file.</summary>
		public virtual void checkinFrom(File file, java.io.File source)
		{
			m_progress.m_total++;
			run(file, source);
			if (m_failure != null && m_listeners.Count == 0)
			{
				java.lang.Throwable e = m_failure;
				m_failure = null;
				throw e is java.lang.RuntimeException ? (java.lang.RuntimeException) e : new NestedException(e);
			}
		}

		private java.lang.Throwable m_failure;

		private void run(File file, java.io.File source)
		{
			m_options.m_skipped = false;
			fire(new events.CheckinEvent(this, file, m_options, null, false, false), true);
			if (m_canceled)
				return;
			java.lang.Throwable error = null;
			try
			{
				checkinOne(file, source);
				m_count++;
			}
			catch (System.Exception e)
			{
				error = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_failure = error;
			}
			m_progress.m_done++;
			fire(new events.CheckinEvent(this, file, m_options, error, true, error == null), false);
			if (error != null && m_options.m_skipped)
				m_progress.m_skipped++;
		}

		private void fire(events.CheckinEvent e, bool start)
		{
			foreach (events.CheckinListener l in m_listeners.ToArray())
			{
				if (start)
					l.startFile(e);
				else
					l.notifyProgress(e);
			}
		}

		private void checkinOne(File file, java.io.File source)
		{
			Server server = file.getServer();
			string path = source != null ? source.getPath() : file.getFullName();
			if (!System.IO.File.Exists(path))
				throw new java.io.FileNotFoundException("The working file " + path + " does not exist.");
			requireProcessItem();
			if (file.isNew())
			{
				add(file, path);
				return;
			}
			Security.demand(server, file.m_record, Permission.FILE_CHECKIN);
			Project project = m_view.getProject();
			if (project.isRequireLockForCheckin() && file.myLock() != ViewMember.MyLock.EXCLUSIVELY_LOCKED_BY_ME)
				throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "The project requires an exclusive lock to check in " + file.getName() + ".");
			if (!m_options.m_force && source == null)
			{
				File.Status status = file.getStatus();
				if (status == File.Status.OUT_OF_DATE || status == File.Status.MERGE)
					throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "The file " + file.getName() + " is not based on the view's revision (" + status.getDisplayName() + "); merge or force the check-in.");
			}
			if (project.isForceCheckinReasonRequired() && (m_options.m_reason == null || m_options.m_reason.Trim().Length == 0))
				throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "The project requires a check-in reason.");
			byte[] data = System.IO.File.ReadAllBytes(path);
			lock (Repository.sync)
			{
				Record obj = file.branchIfNeeded();
				Hashtable changes = contentValues(file, data);
				if (file.m_pending != null)
					foreach (DictionaryEntry e in file.m_pending)
						if (!changes.ContainsKey(e.Key))
							changes[e.Key] = e.Value;
				file.m_pending = null;
				file.writeRevision(obj, changes, m_options.m_reason);
				if (m_options.m_lockType != ViewMember.LockType.UNCHANGED)
					file.applyLock(obj, m_options.m_lockType, false);
				server.changed("File", "checkedin", m_view.getID());
			}
			afterCheckin(file, path);
			fileCheckedIn(file, false);
		}

		private void add(File file, string path)
		{
			byte[] data = System.IO.File.ReadAllBytes(path);
			Hashtable extra = contentValues(file, data);
			if (!extra.ContainsKey("Charset") && file.raw("Charset") == null)
				extra["Charset"] = isBinary(data) ? File.CharacterSet.BINARY.getID() : File.CharacterSet.ASCII.getID();
			if (!extra.ContainsKey("EOL") && file.raw("EOL") == null)
				extra["EOL"] = File.EOLFormat.CLIENT_DEFINED.getID();
			if (file.m_pending == null)
				file.m_pending = new Hashtable();
			foreach (DictionaryEntry e in extra)
				file.m_pending[e.Key] = e.Value;
			if (m_options.m_reason != null && !file.m_pending.ContainsKey(Repository.COMMENT))
				file.m_pending[Repository.COMMENT] = m_options.m_reason;
			file.create(null);
			if (m_options.m_lockType != ViewMember.LockType.UNCHANGED && m_options.m_lockType != ViewMember.LockType.UNLOCKED)
				lock (Repository.sync)
				{
					file.applyLock(file.objectRecord(), m_options.m_lockType, false);
					file.m_server.repo().save();
				}
			afterCheckin(file, path);
			fileCheckedIn(file, true);
		}

		/// <summary>Contents with a NUL byte in their first 8000 bytes count as binary.</summary>
		private static bool isBinary(byte[] data)
		{
			int n = System.Math.Min(data.Length, 8000);
			for (int i = 0; i < n; i++)
				if (data[i] == 0)
					return true;
			return false;
		}

		/// <summary>The stored values for a revision's content: its key, content version (one up
		/// on each check-in), MD5 and size.</summary>
		internal static Hashtable storedContent(File file, byte[] data)
		{
			Hashtable v = new Hashtable();
			v["Content"] = file.m_server.repo().storeContent(data);
			v["ContentVersion"] = file.isNew() ? 1 : file.intValue("ContentVersion") + 1;
			v["MD5"] = (byte[]) (System.Array) util.MD5.ofBytes(data).getData();
			v["FileSize"] = (long) data.Length;
			v["Modified"] = System.DateTime.UtcNow;
			return v;
		}

		/// <summary>The stored content values, with the character set and EOL format asked for.</summary>
		private Hashtable contentValues(File file, byte[] data)
		{
			Hashtable v = storedContent(file, data);
			if (m_options.m_charset != null)
				v["Charset"] = m_options.m_charset.getID();
			if (m_options.m_eol != null)
				v["EOL"] = m_options.m_eol.getID();
			return v;
		}

		private void afterCheckin(File file, string path)
		{
			java.io.File working = new java.io.File(path);
			if (m_options.m_deleteWorkingFile)
			{
				file.deleteLocalFile(working);
				return;
			}
			if (m_options.m_updateStatus)
				file.recordSync(working);
			if (m_options.m_markReadOnly && file.myLock() == ViewMember.MyLock.NOT_LOCKED_BY_ME)
				util.Platform.setFileWritable(path, false);
		}

		/// <summary>Refuses when the project requires a process item and none was given.</summary>
		private void requireProcessItem()
		{
			Project project = m_view.getProject();
			if (project.isProcessItemRequired() && m_options.m_processItem == null)
				throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "The project requires a process item for this change.");
		}

		internal CheckinOptions options()
		{
			return m_options;
		}

		/// <summary>Queues moving an item to a folder (done on commit).</summary>
		public virtual void moveTo(Item item, Folder target, bool moveLocalFile)
		{
			m_queued.Add(new object[] { "move", item, target, moveLocalFile });
		}

		/// <summary>Queues sharing an item to a folder (done on commit).</summary>
		public virtual void shareTo(Item item, Folder target)
		{
			m_queued.Add(new object[] { "share", item, target, false });
		}

		/// <summary>Queues removing an item (done on commit).</summary>
		public virtual void remove(Item item, bool deleteLocalFile)
		{
			m_queued.Add(new object[] { "remove", item, null, deleteLocalFile });
		}

		/// <summary>Does the queued moves, shares and removals.</summary>
		public virtual void commit()
		{
			if (m_queued.Count > 0)
				requireProcessItem();
			foreach (object[] op in m_queued)
			{
				Item item = (Item) op[1];
				Folder target = (Folder) op[2];
				bool local = (bool) op[3];
				Item result = null;
				switch ((string) op[0])
				{
					case "move":
						string oldPath = item is File ? ((File) item).getFullName() : item is Folder ? ((Folder) item).getPath() : null;
						item.moveTo(target);
						if (local && oldPath != null && System.IO.File.Exists(oldPath))
						{
							string newPath = ((File) item).getFullName();
							System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(newPath));
							if (!System.IO.File.Exists(newPath))
								System.IO.File.Move(oldPath, newPath);
						}
						else if (local && oldPath != null && item is Folder && System.IO.Directory.Exists(oldPath))
						{
							string newPath = ((Folder) item).getPath();
							System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(newPath)));
							if (!System.IO.Directory.Exists(newPath))
								System.IO.Directory.Move(oldPath, newPath);
						}
						result = item;
						break;
					case "share":
						result = item.shareTo(target);
						break;
					case "remove":
						if (local && item is File)
							((File) item).deleteLocalFile(new java.io.File(((File) item).getFullName()));
						else if (local && item is Folder && System.IO.Directory.Exists(((Folder) item).getPath()))
							System.IO.Directory.Delete(((Folder) item).getPath(), true);
						item.remove();
						break;
				}
				itemCommitted((string) op[0], item, result, target);
			}
			m_queued.Clear();
			committed();
		}
	}

	public partial class CheckoutOptions
	{
		internal ViewMember.LockType m_lockType = ViewMember.LockType.UNCHANGED;
		internal bool m_force;
		internal File.EOLFormat m_eol;
		internal util.Encoding m_encoding;
		internal bool m_updateStatus = true;
		internal bool m_markReadOnly;
		internal bool m_timeStampNow;
		internal bool m_restoreOnError;
		internal bool m_keywords;
		internal bool m_skipped;
		/// <summary>Which revision to check out (tip, time, label or promotion state).</summary>
		internal ViewConfiguration m_configuration = ViewConfiguration.createTip();

		public CheckoutOptions(View view)
		{
			Project p = view.getProject();
			m_markReadOnly = p != null && p.boolValue("MarkUnlockedFilesReadOnly");
			if (TormeLinClientOptions.getDefault().getFileLockFilesExclusivelyOnCheckOut())
				m_lockType = ViewMember.LockType.EXCLUSIVE;
		}

		public virtual void setLockType(ViewMember.LockType type) { m_lockType = type ?? ViewMember.LockType.UNCHANGED; }
		public virtual void setForceCheckout(bool force) { m_force = force; }
		public virtual void setEOLFormat(File.EOLFormat eol) { m_eol = eol; }
		public virtual void setFileEncoding(util.Encoding encoding) { m_encoding = encoding; }
		public virtual void setUpdateStatus(bool update) { m_updateStatus = update; }
		public virtual void setMarkUnlockedFilesReadOnly(bool mark) { m_markReadOnly = mark; }
		/// <summary>True: the working file gets the current time; false: the revision's time.</summary>
		public virtual void setTimeStampNow(bool now) { m_timeStampNow = now; }
		public virtual void setRestoreFileOnError(bool restore) { m_restoreOnError = restore; }
		public virtual void setKeywordExpansionEnabled(bool enabled) { m_keywords = enabled; }
		public virtual void setCheckoutTip() { m_configuration = ViewConfiguration.createTip(); }
		public virtual void setCheckoutByDate(util.DateTime time) { m_configuration = ViewConfiguration.createFrom(time); }
		public virtual void setFileSkipped(bool skipped) { m_skipped = skipped; }
		public virtual bool isFileSkipped() { return m_skipped; }
	}

	/// <summary>Checks files out of one view into working files, telling its listeners.</summary>
	public partial class CheckoutManager
	{
		/// <summary>Totals of a check-out.</summary>
		public partial class Statistics
		{
			private readonly Progress m_progress;

			internal Statistics(Progress progress)
			{
				m_progress = progress;
			}

			public virtual long getTotalFilesRemaining() { return m_progress.m_total - m_progress.m_done; }
		}

		public partial class Progress
		{
			internal Phase m_phase = new Phase("Checking out");
			internal long m_done;
			internal long m_total;

			public virtual Phase getCurrentPhase() { return m_phase; }
			public virtual long getCurrentPhaseUnitsOfWorkProcessed() { return m_done; }
			public virtual long getCurrentPhaseUnitsOfWorkRemaining() { return m_total - m_done; }
			public virtual Statistics getSummaryStatistics() { return new Statistics(this); }
		}

		private readonly View m_view;
		private CheckoutOptions m_options;
		private readonly ArrayList m_listeners = new ArrayList();
		private readonly Progress m_progress = new Progress();
		private bool m_canceled;

		internal CheckoutManager(View view)
		{
			m_view = view;
			m_options = new CheckoutOptions(view);
		}

		internal CheckoutManager(View view, CheckoutOptions options) : this(view)
		{
			if (options != null)
				m_options = options;
		}

		public virtual View getView() { return m_view; }
		public virtual Progress getProgress() { return m_progress; }
		public virtual void setOptions(CheckoutOptions options) { m_options = options; }
		public virtual void setCanceled() { m_canceled = true; }

		public virtual void removeCheckoutListener(events.CheckoutListener l)
		{
			m_listeners.Remove(l);
		}

		/// <summary>Checks a file out to its working file.</summary>
		public virtual void checkout(File file)
		{
			checkoutTo(file, null);
		}

		public virtual void checkout(File[] files)
		{
			m_progress.m_total += files.Length - 1;
			foreach (File f in files)
			{
				if (m_canceled)
					break;
				checkoutTo(f, null);
			}
		}

		/// <summary>Checks a file out to the given local file (its working file when null).</summary>
		public virtual void checkoutTo(File file, java.io.File target)
		{
			m_progress.m_total++;
			m_options.m_skipped = false;
			java.lang.Throwable error = null;
			File revision = file;
			try
			{
				revision = select(file);
				write(file, revision, target);
			}
			catch (System.Exception e)
			{
				error = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
			}
			m_progress.m_done++;
			events.CheckoutEvent ev = new events.CheckoutEvent(this, file, revision, m_options, error, true, error == null);
			foreach (events.CheckoutListener l in m_listeners.ToArray())
				l.notifyProgress(ev);
			if (error != null && m_listeners.Count == 0)
				throw error is java.lang.RuntimeException ? (java.lang.RuntimeException) error : new NestedException(error);
		}

		/// <summary>Nothing is held back until commit: each file is written when asked for.</summary>
		public virtual void commit()
		{
		}

		/// <summary>The revision the options ask for (the file itself at tip).</summary>
		private File select(File file)
		{
			ViewConfiguration c = m_options.m_configuration;
			if (c == null || c.isTip() || file.isFromHistory())
				return file;
			Hashtable rev;
			lock (Repository.sync)
				rev = c.select(file.repo(), file.objectRecord());
			if (rev == null)
				throw new ServerException(ServerException.SERVER_CLASS, ServerException.NOT_FOUND, "The file " + file.getName() + " has no revision in the configuration asked for.");
			return (File) file.copyFor(rev);
		}

		private void write(File file, File revision, java.io.File target)
		{
			Security.demand(file.getServer(), file.m_record, Permission.FILE_CHECKOUT);
			bool toWorkingFile = target == null || System.IO.Path.GetFullPath(target.getPath()) == System.IO.Path.GetFullPath(file.getFullName());
			string path = target == null ? file.getFullName() : target.getPath();
			if (toWorkingFile && !m_options.m_force && System.IO.File.Exists(path))
			{
				File.Status status = file.getStatus();
				if (status == File.Status.MODIFIED || status == File.Status.MERGE || status == File.Status.UNKNOWN)
					throw new ServerException(ServerException.SERVER_CLASS, ServerException.CONFLICT, "The working file " + path + " has changes (" + status.getDisplayName() + "); force the check-out to overwrite it.");
			}
			byte[] data = revision.readContent();
			if (m_options.m_eol != null && !revision.isBinary())
				data = convertEOL(data, m_options.m_eol.sequence(clientEOL(file)));
			System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path)));
			byte[] previous = System.IO.File.Exists(path) ? System.IO.File.ReadAllBytes(path) : null;
			try
			{
				if (previous != null)
					System.IO.File.SetAttributes(path, System.IO.FileAttributes.Normal);
				System.IO.File.WriteAllBytes(path, data);
				if (!m_options.m_timeStampNow && revision.getModifiedTime() != null)
					System.IO.File.SetLastWriteTimeUtc(path, revision.getModifiedTime().toSystem());
				if (m_options.m_lockType != ViewMember.LockType.UNCHANGED && !file.isFromHistory())
					file.putLock(m_options.m_lockType, false);
			}
			catch (System.Exception)
			{
				if (m_options.m_restoreOnError && previous != null)
					System.IO.File.WriteAllBytes(path, previous);
				throw;
			}
			if (toWorkingFile && m_options.m_updateStatus)
				revision.recordSync(new java.io.File(path));
			if (m_options.m_markReadOnly && file.myLock() == ViewMember.MyLock.NOT_LOCKED_BY_ME)
				util.Platform.setFileWritable(path, false);
		}

		private static string clientEOL(File file)
		{
			util.Platform.EOL eol = file.getServer().getClientContext().getEOL();
			return eol == null ? null : eol.m_text;
		}

		/// <summary>Rewrites every line end (CRLF, LF or CR) as the given sequence.</summary>
		internal static byte[] convertEOL(byte[] data, string eol)
		{
			byte[] e = System.Text.Encoding.ASCII.GetBytes(eol);
			System.IO.MemoryStream output = new System.IO.MemoryStream(data.Length + 64);
			for (int i = 0; i < data.Length; i++)
			{
				byte b = data[i];
				if (b == '\r' || b == '\n')
				{
					if (b == '\r' && i + 1 < data.Length && data[i + 1] == '\n')
						i++;
					output.Write(e, 0, e.Length);
				}
				else
					output.WriteByte(b);
			}
			return output.ToArray();
		}
	}
}
