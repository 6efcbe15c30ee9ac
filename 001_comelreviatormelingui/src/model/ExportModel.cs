/*
 * Validates export settings and writes the selected items to a delimited text file. doExport
 * checks the output path and then the delimiter, stopping at the first failure, and only then
 * calls export. export fills the selected items with the chosen properties. It then writes an
 * optional header row of property display names and one row per item, each built by getRow from
 * the context's delimiter, quote and line-break settings. Validation problems are reported through
 * the handler and return false; IO errors while writing are not caught here.
 */
using System;

namespace com.elrevia.tormelin.gui.model
{
	using com.elrevia.tormelin.gui.model.action;
	using com.elrevia.tormelin.gui.util ;
	using com.tormelin;

	/// <include file='doc/com/elrevia/tormelin/gui/model/ExportModel.xml' path='doc/class[@name="ExportModel"]/*' />
	public partial class ExportModel
	{
		#region Public Methods

		/// <include file='doc/com/elrevia/tormelin/gui/model/ExportModel.xml' path='doc/member[@name="ExportModel.doExport"]/*' />
		public static bool doExport(ExportContext context, ErrorHandler handler)
		{
			if(	ExportModel.checkValidFile(context.getOutputPath(), handler) && 
				ExportModel.checkValidDelimiter(context.getDelimiter(), handler))
			{
				//export the given data into a delimited text file
				ExportModel.export(context, handler);

				return true;
			}
			else
				return false;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Writes the selected items to the output path in the chosen encoding: an optional
		/// header row of field names, then one row per item, each value quoted when a quote
		/// string is given and the values separated by the delimiter.
		/// </summary>
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
		private static void export(ExportContext context, ErrorHandler handler)
		{
			IViewMembers items = context.getSelectedItems();
			com.tormelin.Property[] props = context.getFields();
			// Items are populated with the requested properties before any value is read, so the
			// display values below come from loaded data.
			populateSelectedItems(items, props);

			// The file is opened before the try. If opening fails, the exception propagates with
			// no writer to close. Once the file is open, the finally block closes it even when a
			// write fails.
			java.io.BufferedWriter writer = new java.io.BufferedWriter(new java.io.OutputStreamWriter(new java.io.FileOutputStream(context.getOutputPath()), context.getEncoding()));
			try
			{
				if (context.exportFields())
				{
					String[] names = new String[props.Length];
					for (int i = 0; i < props.Length; i++)
						names[i] = SDKDisplayNames.getPropertyDisplayName(props[i]);
					writer.write(getRow(context, names));
				}
				// A null item set writes no data rows, though the header row may still be written.
				int count = (items == null) ? 0 : items.size();
				for (int r = 0; r < count; r++)
				{
					String[] values = new String[props.Length];
					for (int i = 0; i < props.Length; i++)
						values[i] = SDKDisplayNames.getDisplayValue((com.tormelin.TypedResource) items.getAt(r), props[i]);
					writer.write(getRow(context, values));
				}
			}
			finally
			{
				writer.close();
			}
		}

		/// <summary>
		/// Processes each value in turn. Null becomes empty, line breaks are optionally flattened,
		/// and then, if a quote string is set, the value is quoted. For example, delimiter "," with
		/// quote "'" turns values {it's, x} into 'it''s','x' followed by the line separator.
		/// Without a quote string, delimiters inside values are not escaped.
		/// </summary>
		private static String getRow(ExportContext context, String[] values)
		{
			String quote = context.getQuoteString();
			java.lang.StringBuffer row = new java.lang.StringBuffer();
			for (int i = 0; i < values.Length; i++)
			{
				if (i > 0)
					row.append(context.getDelimiter());
				String value = (values[i] == null) ? EMPTY : values[i];
				if (context.replaceCarriageReturns())
					value = getEscapedString(value);
				if (quote != null && quote.Length > 0)
					value = quote + getEscapedQuoteString(value, quote[0]) + quote;
				row.append(value);
			}
			row.append(LINE_SEPARATOR);
			return row.ToString();
		}

		private static bool checkValidFile(String filePath, ErrorHandler handler)
		{
			// Each rejection reports the invalid-path message through the handler with the same
			// arguments.
			if(filePath.Equals(EMPTY))
			{
				handler.handleMessage(null, Res.getString(ResIDs.INVALID_FILE_PATH_ERROR_MSG), 
				                      null, 0, 0, 1);
				return false; 
			}
		
			java.io.File f = new java.io.File(filePath);
			try
			{
				// The canonical path is resolved only to detect a malformed path; its result is
				// discarded.
				f.getCanonicalPath();
			}
			catch(java.io.IOException e)
			{
				handler.handleMessage(null, Res.getString(ResIDs.INVALID_FILE_PATH_ERROR_MSG),  
				                      null, 0, 0, 1);
				return false; 
			}
			// see if the user entered a directory path
			if (f.exists() && f.isDirectory()) 
			{
				handler.handleMessage(null, Res.getString(ResIDs.INVALID_FILE_PATH_ERROR_MSG),
				                      null, 0, 0, 1);
				return false;
			}

			if (f.exists()) 
			{
				Object ret = handler.handleMessage(null, Res.getString(ResIDs.REPORT_EXISTS_CONFIRM_MSG), 
				                                   new ErrorHandlerOption[]
				                                   {
				                                       ErrorHandlerOption.YES, ErrorHandlerOption.NO
				                                   }, 1, 1, 0);
				// An existing file passes only if the user answers YES to overwriting it.
				return ret.Equals(ErrorHandlerOption.YES);
			}
			else 
			{
				// Test that the parent directory exists. If it doesn't, don't throw an error,
				// ask the user if they want it created for them.  
				String parentDir = f.getParent();
				// A bare file name has no parent and passes. A missing parent directory is created
				// with mkdirs only after the user confirms.
				if (parentDir != null) 
				{
					java.io.File dir = new java.io.File(parentDir);
					if (!dir.exists()) 
					{
						String message = Res.formatKey(ResIDs.CREATE_FOLDER_CONFIRM_MSG, 
						                               new Object[] { dir.getAbsolutePath() });
						Object ret = handler.handleMessage(null, message, 
						                                   new ErrorHandlerOption[]
						                                   {
						                                       ErrorHandlerOption.YES, 
						                                       ErrorHandlerOption.NO
						                                   }, 1, 1, 0);
						if (ret.Equals(ErrorHandlerOption.YES)) 
						{
							dir.mkdirs();
							return true;
						}
						else
							return false;
					}
				}
			}

			return true;
		}

		private static bool checkValidDelimiter(String delim, ErrorHandler handler)
		{
			// Only delimiters longer than one character are rejected; a zero-length delimiter
			// passes.
			if (delim.Length > 1)
			{
				UserInput.showError(handler, 
				                    Res.getString(ResIDs.EXPORT_DIALOG_DELIMITER_WARNING_MSG));
				return false;
			}
			return true;
		}

		private static void populateSelectedItems(IViewMembers items, com.tormelin.Property[] props)
		{
			// An empty or null selection is left alone, so populate is never called with nothing
			// to fill.
			if (items == null || items.size() == 0)
				return;

			items.populate(props);
		}


		private static String getEscapedQuoteString(String str, char quote)
		{
			if (str == null)
				return null;
		
			java.lang.StringBuffer buffer = new java.lang.StringBuffer();
			for (int c = 0; c < str.Length; c++)
			{
				char ch = str[c];
				if (ch == quote)
					buffer.append(quote);
				buffer.append(ch);
			}
			return buffer.ToString();
		}

		/// <summary>
		/// Replaces line breaks with spaces. "\r\n" and a lone "\n" each become one space, a run of
		/// "\r" followed by another character becomes one space, and a trailing "\r" is dropped.
		/// For example, "a\r\nb" gives "a b", "a\n\nb" gives "a  b", and "a\r" gives "a".
		/// </summary>
		private static String getEscapedString(String str)
		{
			if (str == null)
				return null;
		
			java.lang.StringBuffer buffer = new java.lang.StringBuffer();
			bool previousCharEOL = false;
			for (int c = 0; c < str.Length; c++)
			{
				char ch = str[c];
				if (ch == '\r')
				{
					previousCharEOL = true;
					continue;
				}
				else if (ch == '\n')
				{
					buffer.append(" ");
					previousCharEOL = false;
					continue;
				}
				else
				{
					if (previousCharEOL)
					{
						buffer.append(" ");
						previousCharEOL = false;
					}
					buffer.append(ch);
				}
			}

			return buffer.ToString();
		}
		#endregion

		#region CLASS METHODS
		private const String EMPTY = ""; //NOI18N
		private const String ONE_SPACE_STRING = " "; //NOI18N
		/// <summary>
		/// Platform line separator, so rows end with "\r\n" on Windows and "\n" on Unix-like
		/// systems.
		/// </summary>
		private static String LINE_SEPARATOR =
			
			Environment.NewLine;

		#endregion
	}
}
