/*
 * Static diff entry point that ignores all its arguments and returns false, so neither file is
 * read or deleted.
 */
using System;
using System.IO;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Diff manager for Edge.
	/// </summary>
	public class EdgeDiff
	{
		/// <summary>
		/// The private constructor blocks instantiation, so callers use the static method.
		/// </summary>
		private EdgeDiff() 
		{
		}
		
		public static bool internalDiff( System.Object parent, ErrorHandler handler, java.io.File source, System.String sourceTitle, 
                bool deleteSource, java.io.File target, System.String targetTitle, bool deleteTarget )
		{
			return false;
		}
	}
}
