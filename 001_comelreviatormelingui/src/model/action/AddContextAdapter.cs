using System;
using AddFileContext = com.elrevia.tormelin.gui.model.action.AddFileContext;
using CheckinContext = com.elrevia.tormelin.gui.model.action.CheckinContext;

namespace com.elrevia.tormelin.gui.model.action
{
	
	/// <summary>Presents a check-in context as an add-file context.</summary>
	/// <version>$Revision: 1$</version>
	public class AddContextAdapter : AddFileContext
	{
		public AddContextAdapter(CheckinContext checkin)
		{
			// Every getter delegates to this check-in context at call time, so later changes to
			// the context show through the adapter.
			m_checkin = checkin;
		} //AddContextAdapter

		/// <summary>@see AddFileContext</summary>
		/// <returns>The reason.</returns>
		public virtual System.String getDescription()
		{
			// An add-file context has no separate description, so the check-in reason serves as
			// both the description and the reason.
			return m_checkin.getReason();
		} //getDescription
		
		/// <summary>@see AddFileContext</summary>
		/// <returns>The reason.</returns>
		public virtual System.String getReason()
		{
			return m_checkin.getReason();
		} //getReason
		
		/// <summary>@see AddFileContext</summary>
		/// <returns>The lock status.</returns>
		public virtual int getLockStatus()
		{
			// The lock status is passed on unchanged.
			return m_checkin.getLockStatus();
		} //getLockStatus
		
		/// <summary>@see AddFileContext</summary>
		/// <returns>True if working files are to be deleted after check-in.</returns>
		public virtual bool getDeleteWorkingFiles()
		{
			return m_checkin.getDeleteWorkingFiles();
		} //getDeleteWorkingFiles
		
		/// <summary>@see AddFileContext</summary>
		/// <returns>The revision label.</returns>
		public virtual com.tormelin.Label getRevisionLabel()
		{
			return m_checkin.getRevisionLabel();
		} //getRevisionLabel
		
		/// <summary>@see AddFileContext</summary>
		/// <returns>The build label.</returns>
		public virtual com.tormelin.Label getBuildLabel()
		{
			return m_checkin.getBuildLabel();
		} //getBuildLabel
		
		/// <summary>@see AddFileContext</summary>
		/// <returns>The EOL format.</returns>
		public virtual com.tormelin.File.EOLFormat getEOLFormat()
		{
			return m_checkin.getEOLFormat();
		} //getEOLFormat
		
		/// <summary>@see AddFileContext</summary>
		/// <returns>The character set.</returns>
		public virtual com.tormelin.File.CharacterSet getCharacterSet()
		{
			return m_checkin.getCharacterSet();
		} //getCharacterSet
		
		/// <summary>@see AddFileContext</summary>
		/// <returns>True To update working file status after check-in.</returns>
		public virtual bool getUpdateStatus()
		{
			return m_checkin.getUpdateStatus();
		} //getUpdateStatus
		
		/// <summary>@see AddFileContext</summary>
		/// <returns>The process item.</returns>
		public virtual com.tormelin.Item getProcessItem()
		{
			// The process item and the link and mark-fixed flags come from the check-in context,
			// so adding a file treats the process item the same way as a check-in would.
			return m_checkin.getProcessItem();
		} //getProcessItem
		
		/// <summary>@see AddFileContext</summary>
		/// <returns>True to link the check-in to the process item.</returns>
		public virtual bool getLinkProcessItem()
		{
			return m_checkin.getLinkProcessItem();
		} //getLinkProcessItem
		
		/// <summary>@see AddFileContext</summary>
		/// <returns>True to mark the process item fixed after check-in.</returns>
		public virtual bool getMarkProcessItemFixed()
		{
			return m_checkin.getMarkProcessItemFixed();
		} //getMarkProcessItemFixed
		
		/// <summary>@see AddFileContext</summary>
		/// <returns>True to show the editor after adding the file.</returns>
		public virtual bool getShowEditor()
		{
			return m_checkin.getShowEditor();
		} //getShowEditor
		
		/// <summary>@see AddFileContext</summary>
		/// <returns>True or false.</returns>
		public virtual bool getMarkUnlockedFilesReadOnly()
		{
			return m_checkin.getMarkUnlockedFilesReadOnly();
		} //getMarkUnlockedFilesReadOnly
		
		/// <summary>@see AddFileContext</summary>
		/// <returns>The file encoding.</returns>
		public virtual com.tormelin.util.Encoding getFileEncoding()
		{
			return m_checkin.getFileEncoding();
		} //getFileEncoding

		/// <summary>@see AddFileContext</summary>
		/// <returns>The change package name.</returns>
		public virtual string getChangePackageName()
		{
			// The change package name is taken from the check-in context.
			return m_checkin.getChangePackageName();
		} //getChangePackageName
		
		/// <summary>Return a String representation of this object. Overrides Object.toString().</summary>
		/// <returns>The String</returns>
		public override System.String ToString()
		{
			// Uses the Java-style default form of the class name and hash rather than listing the
			// wrapped context.
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		} //ToString

		private CheckinContext m_checkin; //AddContextAdapter
	} //AddContextAdapter
} //namespace com.elrevia.tormelin.gui.model.action
