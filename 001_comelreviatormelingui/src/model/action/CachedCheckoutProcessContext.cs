using System;
using com.tormelin;
using com.tormelin.exceptions;

namespace com.elrevia.tormelin.gui.model.action
{
	
	/// <summary>Holds a copy of the settings of a check-out process context.</summary>
	/// <version>$Revision: 1$</version>
	public class CachedCheckoutProcessContext : CheckoutProcessContext
	{
		/// <summary>
		/// Copies the check-out settings from the context and takes the process-item settings from
		/// the arguments instead, so they can be overridden.
		/// </summary>
		public CachedCheckoutProcessContext(CheckoutContext context, com.tormelin.Item processItem, bool linkProcess, bool markOpen, com.tormelin.Label revisionLabel, bool moveLabel)
		{
			// store things that were queried upon to satisfy guard conditions...
			// it's a lot of storage, but it's just what's requsted in the gui state anyway, so what
			// difference does it make?
			m_force = context.isForceCheckout();
			m_config = context.getViewConfiguration();
			m_lockStatus = context.getLockStatus();
			m_alt = context.getAlternateLocation();
			m_retainDirStructureOnCheckOut = context.getRetainDirStructureOnCheckOut();
			m_updateStatus = context.getUpdateStatus();
			m_ts = context.getTimeStampNow();
			m_eol = context.getEOL();
			m_markUnlockedFilesRO = context.getMarkUnlockedFilesReadOnly();
			m_mergeEnc = context.getDefaultMergeEncoding();
			m_mergeEncodingPrompt = context.getPromptForMergeEncoding();
			m_fileEncoding = context.getFileEncoding();
			m_showStats = context.showStatistics();
			// The process item is kept as the given reference.
			m_processItem = processItem;
			m_linkProcess = linkProcess;
			m_markOpen = markOpen;
			m_revisionLabel = revisionLabel;
			// The move-label flag is stored as it was given.
			m_moveLabelIfAssigned = moveLabel;
		} //CachedCheckoutProcessContext
		
		/// <summary> Stores all the information from a previously queried CheckoutProcessContext.
		///
		/// </summary>
		public CachedCheckoutProcessContext(CheckoutProcessContext context):this((CheckoutContext) context, context.getProcessItem(), context.getLinkProcessItem(), context.getMarkProcessItemOpen(), context.getRevisionLabel(), context.getMoveLabelIfAssigned())
		{}
		
		/// <returns> True if forced checkout.
		///
		/// </returns>
		public virtual bool isForceCheckout()
		{
			return m_force;
		} //isForceCheckout
		
		/// <returns> The client view configuration.
		///
		/// </returns>
		public virtual com.tormelin.ViewConfiguration getViewConfiguration()
		{
			return m_config;
		} //getViewConfiguration
		
		/// <returns> The lock status.
		///
		/// </returns>
		public virtual int getLockStatus()
		{
			return m_lockStatus;
		} //getLockStatus
		
		/// <returns> The alternate check-out location.
		///
		/// </returns>
		public virtual java.io.File getAlternateLocation()
		{
			return m_alt;
		} //getAlternateLocation
		
		/// <returns> Whether or not to retain the directory structure on check-out.
		///
		/// </returns>
		public virtual bool getRetainDirStructureOnCheckOut()
		{
			return m_retainDirStructureOnCheckOut;
		} //getRetainDirStructureOnCheckOut
		
		/// <returns> True if status should be updated.
		///
		/// </returns>
		public virtual bool getUpdateStatus()
		{
			return m_updateStatus;
		} //getUpdateStatus
		
		/// <returns> Whether or not to time-stamp the working file with the current date and time.
		///
		/// </returns>
		public virtual bool getTimeStampNow()
		{
			return m_ts;
		} //getTimeStampNow
		
		/// <returns> The desired EOL state of the checked-out file. May be any of:
		/// File.EOLFormat.None, File.EOLFormat.CR, File.EOLFormat.CRLF, File.EOLFormat.LF, or File.EOLFormat.Native
		/// We are using string constants rather than ints since this is Exposed to JavaScript.
		///
		/// </returns>
		public virtual System.String getEOL()
		{
			return m_eol;
		} //getEOL
		
		/// <returns> True if locked files that are checked-out should be marked read-only.
		///
		/// </returns>
		public virtual bool getMarkUnlockedFilesReadOnly()
		{
			return m_markUnlockedFilesRO;
		} //getMarkUnlockedFilesReadOnly
		
		/// <returns> The default encoding to use to resolve conflicts.
		///
		/// </returns>
		public virtual System.String getDefaultMergeEncoding()
		{
			return m_mergeEnc;
		} //getDefaultMergeEncoding
		
		/// <returns> True if you should be prompted for a merge encoding when a merge is about to occur.
		///
		/// </returns>
		public virtual bool getPromptForMergeEncoding()
		{
			return m_mergeEncodingPrompt;
		} //getPromptForMergeEncoding
		
		/// <returns> The desired character set of the checked-out file. May be any of:
		/// File.CharacterSet.PlainText, File.CharacterSet.UTF8, File.CharacterSet.UTF16, or File.CharacterSet.Binary.
		/// If this is null,PlainText will be used.
		///
		/// </returns>
		public virtual com.tormelin.util.Encoding getFileEncoding()
		{
			return m_fileEncoding;
		} //getFileEncoding
		
		/// <returns> True to show check-out statistics.
		///
		/// </returns>
		public virtual bool showStatistics()
		{
			return m_showStats;
		} //showStatistics
		
		/// <returns> The project item (or deperecated child item).
		///
		/// </returns>
		public virtual com.tormelin.Item getProcessItem()
		{
			// Returns the process item supplied at construction, which may differ from the one in
			// the source context.
			return m_processItem;
		} //getProcessItem
		
		/// <returns> If a process item, true to link the working file to the process item.
		///
		/// </returns>
		public virtual bool getLinkProcessItem()
		{
			return m_linkProcess;
		} //getLinkProcessItem
		
		/// <returns> If a process item, true to mark the process item open.
		///
		/// </returns>
		public virtual bool getMarkProcessItemOpen()
		{
			return m_markOpen;
		} //getMarkProcessItemOpen
		
		/// <returns> The revision label.
		///
		/// </returns>
		public virtual com.tormelin.Label getRevisionLabel()
		{
			return m_revisionLabel;
		} //getRevisionLabel
		
		/// <returns> True to move the revision label if it is already assigned, false otherwise.
		///
		/// </returns>
		public virtual bool getMoveLabelIfAssigned()
		{
			return m_moveLabelIfAssigned;
		} //getMoveLabelIfAssigned
		
		/// <summary>Return a String representation of this object. Overrides Object.toString().</summary>
		/// <returns>The String</returns>
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		} //ToString

        private bool m_force;
		private ViewConfiguration m_config;
		private int m_lockStatus;
		private java.io.File m_alt;
		private bool m_retainDirStructureOnCheckOut;
		private bool m_updateStatus;
		private bool m_ts;
		private System.String m_eol;
		private bool m_markUnlockedFilesRO;
		private System.String m_mergeEnc;
		private bool m_mergeEncodingPrompt;
		private com.tormelin.util.Encoding m_fileEncoding;
		private bool m_showStats;
		private com.tormelin.Item m_processItem;
		private bool m_linkProcess;
		private bool m_markOpen;
		private com.tormelin.Label m_revisionLabel;
		private bool m_moveLabelIfAssigned;
	} //CachedCheckoutProcessContext
} //namespace com.elrevia.tormelin.gui.model.action
