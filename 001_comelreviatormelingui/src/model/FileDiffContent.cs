/*
 * Holds the two sides of a file comparison. For the source and for the target it keeps a
 * java.io.File, its character encoding and a display title, and it keeps a DiffFileReference for
 * each side.
 */
using System;
using System.IO;

namespace com.elrevia.tormelin.gui.model
{	
	/// <summary>
	/// FileDiffContent contains information about the parts of the comparison.
	/// </summary>
	public class FileDiffContent
	{
		/// <summary>
		/// Every field starts as null, so each getter returns null until the matching setter has
		/// run.
		/// </summary>
		public FileDiffContent()
		{
			m_srcFile = null;
			m_tgtFile = null;
			m_srcEncoding = null;
			m_tgtEncoding = null;
			m_srcTitle = null;
			m_tgtTitle = null;
			m_srcDiffFileReference = null;
			m_tgtDiffFileReference = null;
		}
		
		/// <summary>
		/// Both references are set in one call, so passing null for one side clears that side.
		/// </summary>
		public virtual void setDiffFileReferences(com.elrevia.tormelin.gui.model.action.DiffFileReference srcDiffFileReference, com.elrevia.tormelin.gui.model.action.DiffFileReference tgtDiffFileReference)
		{
			m_srcDiffFileReference = srcDiffFileReference;
			m_tgtDiffFileReference = tgtDiffFileReference;
		}
		
		public virtual com.elrevia.tormelin.gui.model.action.DiffFileReference getSrcDiffFileReference()
		{
			return m_srcDiffFileReference;
		}
		
		public virtual com.elrevia.tormelin.gui.model.action.DiffFileReference getTgtDiffFileReference()
		{
			return m_tgtDiffFileReference;
		}
		
		/// <summary>
		/// File, encoding and title are replaced together; a later call overwrites all three, even
		/// with null values.
		/// </summary>
		public virtual void setSource(java.io.File src, String encoding, String title)
		{
			m_srcFile = src;
			m_srcEncoding = encoding;
			m_srcTitle = title;
		}
		
		/// <summary>
		/// Same as setSource for the target side; the two sides are independent, and either may be
		/// set first.
		/// </summary>
		public virtual void setTarget(java.io.File tgt, String encoding, String title)
		{
			m_tgtFile = tgt;
			m_tgtEncoding = encoding;
			m_tgtTitle = title;
		}
		
		public virtual java.io.File getSourceFile()
		{
			return m_srcFile;
		}
		
		public virtual java.io.File getTargetFile()
		{
			return m_tgtFile;
		}
		
		public virtual String getSourceEncoding()
		{
			return m_srcEncoding;
		}
		
		public virtual String getTargetEncoding()
		{
			return m_tgtEncoding;
		}
		
		public virtual String getSourceTitle()
		{
			return m_srcTitle;
		}
		
		public virtual String getTargetTitle()
		{
			return m_tgtTitle;
		}
		
		private java.io.File m_srcFile;
		private java.io.File m_tgtFile;
		private String m_srcEncoding;
		private String m_tgtEncoding;
		private String m_srcTitle;
		private String m_tgtTitle;
		private com.elrevia.tormelin.gui.model.action.DiffFileReference m_srcDiffFileReference;
		private com.elrevia.tormelin.gui.model.action.DiffFileReference m_tgtDiffFileReference;
	}
}
