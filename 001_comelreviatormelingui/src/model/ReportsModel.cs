/*
 * Writes HTML reports about selected items, either by filling section template files found through
 * a ReportLocation or, for rich templates, as a plain HTML table. generateReport first checks the
 * output path, asking the user through an ErrorHandler where needed, then loads item properties,
 * keeps the leaf groups that hold selected items and hands off to the legacy or rich writer.
 * Template text marks keywords with doubled tildes; each section reader copies text through and
 * replaces keywords with titles, counts, property values, link fields or history fields, escaping
 * values with getEscapedString. State shared across calls is m_location, the type-to-template-name
 * map built in the constructor, and m_linksModel, which is created on the first link row and then
 * reused.
 */
namespace com.elrevia.tormelin.gui.model
{
	using com.elrevia.tormelin;
	using com.elrevia.tormelin.gui.model.action;
	using com.elrevia.tormelin.gui.util;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using Exception = System.Exception;
	public partial class ReportsModel
	{
		/// <summary>
		/// Markup pieces for the group summary's nested definition lists and for getEscapedString.
		/// The DL strings carry blank lines so each list starts on fresh lines in the written file.
		/// </summary>
		private const string HTML_DL = "<DL>\n\n";
		
		private const string HTML_BR = "<BR>";
		
		private const string HTML_CLOSE_DT = "</DT>";
		
		private const string HTML_DT = "<DT>";
		
		private const string HTML_LT = "&lt;";
		
		private const string HTML_GT = "&gt;";
		
		private const string HTML_AMP = "&amp;";
		
		private const string HTML_CLOSE_DL = "</DL>\n\n";
		
		private const string EMPTY_STRING = "";
		
		private const string COMMA_SEPARATOR = ", ";
		
		private const string GENERIC_REPORT_NAME = "__Generic";
		
		/// <summary>
		/// Pairs of server type internal name and template name. The constructor loads them into
		/// m_typeTemplateNameMap, which getReportTypeName consults for every type that is neither
		/// restricted nor a custom component. A type not listed here maps to null, and a null name
		/// sends the legacy writer to the generic templates.
		/// </summary>
		private static readonly string[][] typeTemplateNames = new string[][]{new string[]{com.tormelin.Type.__PROBLEM_REPORT, "Problems"}, new string[]{com.tormelin.Type.__REQUIREMENT, "Requirements"}, new string[]{com.tormelin.Type.__TOPIC, "Topics"}, new string[]{com.tormelin.Type.__CHANGE_REQUEST, "ChangeRequests"}, new string[]{com.tormelin.Type.__TASK, "Tasks"}, new string[]{com.tormelin.Type.__CHANGE_PACKAGE, "ChangePackages"}, new string[]{com.tormelin.Type.__FILE, "Files"}};
		
		//used when reading in template
		
		private const string BEGIN_REPEAT_TAG = "BeginRepeat";
		
		/// <summary>
		/// Works like BeginRepeat but keeps only the first 50 items; writeItemsSection trims a copy
		/// of the list from its end.
		/// </summary>
		private const string BEGIN_REPEAT_FIFTY_TAG = "BeginRepeat50";
		
		private const string END_REPEAT_TAG = "EndRepeat";
		
		private const string GROUPING_INFO_TAG = "GroupingInfo";
		
		private const string HISTORY_TAG = "History";
		
		private const string INSERT_DATA_TAG = "InsertData";
		
		private const string INSERT_HEADING_TAG = "InsertHeading";
		
		private const string LINK_TAG = "Link";
		
		private const string REPORT_TITLE_TAG = "ReportTitle";
		
		private const string PROCESS_TITLE_TAG = "ProcessTitle";
		
		private const string TOTAL_HISTORY_COUNT_TAG = "TotalHistoryCount";
		
		private const string TOTAL_LINK_COUNT_TAG = "TotalLinkCount";
		
		private const string TOTAL_RECORD_COUNT_TAG = "TotalRecordCount";
		
		private const string TOTAL_PROCESS_TASK_COUNT_TAG = "TotalProcessTaskCount";
		
		private const string TOTAL_PROCESS_LINK_COUNT_TAG = "TotalProcessLinkCount";
		
		private const string TOTAL_TYPE_NAME_TAG = "TypeName";
		
		/// <summary>
		/// Keywords sit between doubled tildes, for example ~~ReportTitle~~, and every section
		/// reader scans for this character.
		/// </summary>
		private const char DELIMITER = (char) '~';
		
		/// <summary>
		/// Written before any template text so browsers read the output as UTF-8, which matches the
		/// UTF-8 writer used for every report.
		/// </summary>
		private const string UTF_HEADER = "<META http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">";
		
		/// <summary>
		/// Keywords from REVISION through ITEM_ID are answered by getException or renamed by
		/// getExceptionPropNames instead of being read as properties of that exact name.
		/// </summary>
		private const string REVISION = "Revision";
		
		private const string MODIFIED_BY = "Author";
		
		private const string MODIFIED_TIME = "Date&Time";
		
		private const string BRANCH_REVISION = "BranchRevision";
		
		private const string REASON = "Reason";
		
		private const string PROJECT_NAME = "Project";
		
		private const string VIEW_NAME = "View";
		
		private const string ITEM_ID = "ItemID";
		
		/// <summary>
		/// Double-underscore keywords that getException answers from the item's type: the
		/// descriptor values, the descriptor property display names and the type display name.
		/// </summary>
		private const string PRIMARY_DESCRIPTOR = "__PrimaryDescriptor__";
		
		private const string PRIMARY_DESCRIPTOR_NAME = "__PrimaryDescriptorName__";
		
		private const string SECONDARY_DESCRIPTOR = "__SecondaryDescriptor__";
		
		private const string SECONDARY_DESCRIPTOR_NAME = "__SecondaryDescriptorName__";
		
		private const string TYPE_NAME = "__TypeName__";
		
		/// <summary>
		/// Field keywords for link rows, answered by lookupStandardLink or lookupTrace once
		/// reportItemLinks has stripped the Link prefix. COMMENT is also the property name that the
		/// Reason keyword maps to.
		/// </summary>
		private const string TYPE = "Type";
		
		private const string FOLDER = "Folder";
		
		private const string CREATEDBY = "CreatedBy";
		
		private const string CREATEDTIME = "CreatedTime";
		
		private const string FOLDER_PATH = "FolderPath";
		
		private const string ITEM = "Item";
		
		private const string ITEM_DETAILS = "ItemDetails";
		
		private const string ITEM_VERSION = "ItemVersion";
		
		private const string SELECTION_VERSION = "SelectionVersion";
		
		private const string COMMENT = "Comment";
		
		/// <summary>
		/// Supplies template lists, section file names and their streams. It starts as a
		/// ReportDirectory over the type map, and setReportLocation replaces it only with a
		/// non-null value.
		/// </summary>
		private ReportLocation m_location;
		
		private ObjectMap m_typeTemplateNameMap;
		
		/// <summary>
		/// Created on the first link row and reused for every later item, so showEnhancedLinksOnly
		/// is set only from the template name in use at that first call.
		/// </summary>
		private ItemLinksTableModel m_linksModel;
		
		public ReportsModel()
		{
			// The map is filled before the ReportDirectory is created with it.
			m_typeTemplateNameMap = new ObjectMap();
			for (int i = 0; i < typeTemplateNames.Length; i++)
				m_typeTemplateNameMap.put(typeTemplateNames[i][0], typeTemplateNames[i][1]);
			m_location = new ReportDirectory(m_typeTemplateNameMap);
		}
		
		public virtual void setReportLocation(ReportLocation location)
		{
			// A null argument is ignored, so m_location stays non-null after construction.
			if (location != null)
				m_location = location;
		}
		
		public virtual ReportLocation getReportLocation()
		{
			return m_location;
		}
		
		public virtual string[] getLegacyReportTemplates(com.tormelin.Type t, bool hasGroups)
		{
			// Legacy lookups pass isLegacy true so the generic fallback for custom and restricted
			// types can apply; rich lookups never ask for grouped templates.
			return getReportTemplates(t, hasGroups, true);
		}
		
		public virtual string[] getRichReportTemplates(com.tormelin.Type t)
		{
			return getReportTemplates(t, false, false);
		}
		
		public virtual string[] getReportTemplates(com.tormelin.Type t, bool hasGroups, bool isLegacy)
		{
			string name = getReportTypeName(t);
			var reports = m_location.getReportTemplates(name, hasGroups, isLegacy);
			// Falls back to the generic templates, always in legacy form, when the location
			// returns null. For a legacy request on a custom or restricted type it also falls back
			// when the list is empty. An ordinary type with an empty legacy list keeps that empty
			// list.
			if (reports == null || (isLegacy && reports.Length == 0 && (SDKTypeUtils.isCustomComponent(t) || SDKTypeUtils.isRestrictedType(t))))
				reports = m_location.getReportTemplates(GENERIC_REPORT_NAME, hasGroups, true);
			return reports;
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		public virtual bool generateReport(ReportsContext context, ErrorHandler handler, bool isLegacy)
		{
			// Writes only after checkValidFile approves the path. False means the path was
			// rejected or the user declined, and nothing is written. IOExceptions thrown while
			// writing reach the caller.
			if (checkValidFile(context.getOutputPath(), handler))
			{
				generateReport(context, isLegacy);
				return true;
			}
			return false;
		}
		
		private bool checkValidFile(string filePath, ErrorHandler handler)
		{
			// Checks run in this order: empty path, a path that cannot be made canonical, an
			// existing directory, an existing file that needs overwrite confirmation, then a
			// missing parent folder that needs creation confirmation. Each of the first three
			// shows the invalid-path message and returns false.
			if (StringImpl.equals(filePath, EMPTY_STRING))
			{
				handler.handleMessage(null, Res.getString(ResIDs.INVALID_FILE_PATH_ERROR_MSG), null, 0, 0, 1);
				return false;
			}
			
			java.io.File f = new java.io.File(filePath);
			try
			{
				// Only the exception matters here; the canonical path itself is discarded.
				f.getCanonicalPath();
			}
			catch (java.io.IOException)
			{
				handler.handleMessage(null, Res.getString(ResIDs.INVALID_FILE_PATH_ERROR_MSG), null, 0, 0, 1);
				return false;
			}
			
			if (f.exists() && f.isDirectory())
			{
				handler.handleMessage(null, Res.getString(ResIDs.INVALID_FILE_PATH_ERROR_MSG), null, 0, 0, 1);
				return false;
			}
			
			if (f.exists())
			{
				object ret = handler.handleMessage(null, Res.getString(ResIDs.REPORT_EXISTS_CONFIRM_MSG), new ErrorHandlerOption[]{ErrorHandlerOption.YES, ErrorHandlerOption.NO}, 1, 1, 0);
				// Overwriting goes ahead only on YES; any other answer returns false.
				return ret.Equals(ErrorHandlerOption.YES);
			}
			
			string dir = f.getParent();
			if (dir != null)
			{
				java.io.File folder = new java.io.File(dir);
				if (!folder.exists())
				{
					// The confirm message names the folder's absolute path. YES creates the folder
					// and any missing ancestors with mkdirs.
					object ret = handler.handleMessage(null, Res.formatKey(ResIDs.CREATE_FOLDER_CONFIRM_MSG, new object[]{folder.getAbsolutePath()}), new ErrorHandlerOption[]{ErrorHandlerOption.YES, ErrorHandlerOption.NO}, 1, 1, 0);
					if (ret.Equals(ErrorHandlerOption.YES))
					{
						folder.mkdirs();
						return true;
					}
					else
						return false;
				}
			}
			
			// Reached for a new file whose folder already exists, or for a bare file name with no
			// parent part.
			return true;
		}
		
		private string getReportTypeName(com.tormelin.Type t)
		{
			// Restricted types and custom components are matched by display name. All other types
			// go through the name map by internal name, which gives null for a type not in
			// typeTemplateNames.
			if (SDKTypeUtils.isRestrictedType(t) || SDKTypeUtils.isCustomComponent(t))
				return t.getDisplayName();
			return (System.String) m_typeTemplateNameMap.get(t.getName());
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  generateReport(ReportsContext context, bool isLegacy)
		{
			string reportTypeName = getReportTypeName(context.getType());
			IViewMembers items = context.getSelectedItems();
			IViewMembers allItems = context.getAllItems();
			// recordCount is the number of selected items, not the number of all items in the
			// view.
			int recordCount = items.size();
			// Both totals start at zero. The legacy writer copies them into an array that its
			// section writers increase as rows are written.
			int historyCount = 0;
			int linkCount = 0;
			ViewMemberList processTasks = new ViewMemberList();
			// Loads every property of the first item's type for the selected items before any
			// value is looked up.
			populateSelectedItems(items);
			// Only leaf groups holding at least one selected item remain. With no grouping the
			// result is null; with a grouping but no matching rows it is an empty array.
			var groups = getSelectedGroups(getLeaves(context.getGrouping()), items, allItems);
			IViewMembers[] groupedItems = null;
			// A null grouping becomes one entry holding all selected items, so the legacy writer's
			// group loops run exactly once.
			if (groups == null)
			{
				groupedItems = new IViewMembers[]{items};
			}
			else
			{
				groupedItems = new IViewMembers[groups.Length];
				for (int i = 0; i < groups.Length; i++)
				{
					// getSelectedGroups kept only groups with selected rows, so each entry here is
					// non-null.
					groupedItems[i] = getGroupedItems(groups[i], items, allItems);
				}
			}
			
			// The rich writer uses only the context and the selected items; the grouping and
			// counts prepared above are not used.
			if (isLegacy)
				generateLegacyReport(context, reportTypeName, items, allItems, recordCount, historyCount, linkCount, processTasks, groups, groupedItems);
			else
				generateRichReport(context, items);
		}
		
		/// <summary>
		/// Writes the report from the template's section files: Title, then for each group its
		/// GrpInfo and numbered Group sections (once for all items when there is no grouping), or
		/// the GroupSummary, then EndReport. Process tasks met in link rows get the process
		/// sections appended. historyCount and linkCount grow with the rows written.
		/// </summary>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  generateLegacyReport(ReportsContext context, string reportTypeName, IViewMembers items, IViewMembers allItems, int recordCount, int historyCount, int linkCount, ViewMemberList processTasks, GroupNode[] groups, IViewMembers[] groupedItems)
		{
			string templateName = context.getTemplateName();
			// A type with no template name of its own (null) takes the generic templates.
			string[] files = reportTypeName == null ? null : m_location.getTemplateFileNames(reportTypeName, templateName);
			// processTypeName follows the template set that is actually used, so process sections
			// come from the generic set whenever the type's own files are missing.
			string processTypeName = reportTypeName;
			if (files == null || files.Length == 0)
			{
				files = m_location.getTemplateFileNames(GENERIC_REPORT_NAME, templateName);
				processTypeName = GENERIC_REPORT_NAME;
			}
			if (files == null || files.Length == 0)
				throw new java.io.IOException(Res.formatKey(ResIDs.REPORT_NO_TEMPLATE_FILES_FOUND_EX, new object[]{templateName}));
			
			// Collects the group-info section and every section whose name starts with the group
			// prefix, except the group summary, in files order. These are the sections that repeat
			// once per group.
			ObjectList groupSections = new ObjectList();
			for (int i = 0; i < files.Length; i++)
			{
				// The section name is the text after the last dot of the file name.
				string section = getSection(files[i]);
				if (StringImpl.equalsIgnoreCase(section, ReportLocation.REPORT_GROUPINFO) || (section.ToLower().StartsWith(ReportLocation.REPORT_GROUP.ToLower()) && !StringImpl.equalsIgnoreCase(section, ReportLocation.REPORT_GROUPSUMMARY)))
					groupSections.add(files[i]);
			}
			// Without a grouping the items are reported through the numbered Group sections alone,
			// so a template made only for grouped reports cannot be used.
			if (groups == null && groupSections.size() == 0)
				throw new java.io.IOException(Res.formatKey(ResIDs.REPORT_NON_GROUP_TEMPLATES_MISSING_EX, new object[]{templateName}));
			
			// An array so writeItemsSection can add history rows to counts[0] and link rows to
			// counts[1] across calls.
			int[] counts = new int[]{historyCount, linkCount};
			// Opening the stream truncates any existing file; checkValidFile has already had the
			// user confirm the overwrite.
			java.io.Writer w = new java.io.BufferedWriter(new java.io.OutputStreamWriter(new java.io.FileOutputStream(context.getOutputPath()), EncodingSupport.getUTF8()));
			try
			{
				w.write(UTF_HEADER, 0, StringImpl.length(UTF_HEADER));
				bool groupSectionsWritten = false;
				// Sections are written in the order the location lists them. Group files after the
				// first are covered by the group loop, and section names that match no case are
				// skipped.
				for (int i = 0; i < files.Length; i++)
				{
					string section = getSection(files[i]);
					if (StringImpl.equalsIgnoreCase(section, ReportLocation.REPORT_TITLE))
					{
						java.io.Reader r = openSection(files[i]);
						try
						{
							writeReportHeader(r, w, context.getReportTitle());
						}
						finally
						{
							r.close();
						}
					}
					else if (StringImpl.equalsIgnoreCase(section, ReportLocation.REPORT_GROUPSUMMARY))
					{
						// The summary file itself is never read. The summary is generated from the
						// groups and is left out when there is no grouping.
						if (groups != null)
							reportGroupSummary(w, groups, items, allItems);
					}
					else if (StringImpl.equalsIgnoreCase(section, ReportLocation.REPORT_ENDREPORT))
					{
						java.io.Reader r = openSection(files[i]);
						try
						{
							// counts include only rows written before this section, so an
							// EndReport placed ahead of the group sections prints zero history and
							// link totals.
							writeReportSuffix(r, w, recordCount, counts[0], counts[1], context.getType().getDisplayName());
						}
						finally
						{
							r.close();
						}
					}
					else if (groupSections.contains(files[i]) && !groupSectionsWritten)
					{
						// All group sections are written together, once per group.
						groupSectionsWritten = true;
						// For each group its sections are replayed in files order. The info
						// section prints the group path and count, and the others repeat over that
						// group's items. With no grouping there is one pass, and info sections
						// produce no output.
						for (int g = 0; g < groupedItems.Length; g++)
						{
							for (int j = 0; j < groupSections.size(); j++)
							{
								string file = (string) groupSections.get(j);
								java.io.Reader r = openSection(file);
								try
								{
									if (StringImpl.equalsIgnoreCase(getSection(file), ReportLocation.REPORT_GROUPINFO))
									{
										if (groups != null)
											reportGroupInfo(r, w, groups[g], groupedItems[g]);
									}
									else
										writeItemsSection(r, w, context, groupedItems[g], processTasks, counts);
								}
								finally
								{
									r.close();
								}
							}
						}
					}
				}
				
				// Process tasks are gathered only from link rows in the group sections, each task
				// once. Their own sections are appended after the main report.
				if (processTasks.size() > 0)
				{
					string[] processFiles = m_location.getProcessTemplateFileNames(processTypeName, templateName);
					// Process sections keep separate totals, and only the link total reaches the
					// process end section.
					int[] processCounts = new int[]{0, 0};
					// A null list of process files writes nothing for the collected tasks.
					for (int i = 0; processFiles != null && i < processFiles.Length; i++)
					{
						string section = getSection(processFiles[i]);
						java.io.Reader r = openSection(processFiles[i]);
						try
						{
							if (StringImpl.equalsIgnoreCase(section, ReportLocation.REPORT_PROCESS_TITLE))
								writeProcessTaskHeader(r, w);
							else if (StringImpl.equalsIgnoreCase(section, ReportLocation.REPORT_PROCESS_END))
								writeProcessTaskSuffix(r, w, processTasks.size(), processCounts[1]);
							else
								writeItemsSection(r, w, context, processTasks, null, processCounts);
						}
						finally
						{
							r.close();
						}
					}
				}
			}
			finally
			{
				// Closing in finally flushes and releases the buffered writer even when a section
				// throws.
				w.close();
			}
		}
		
		/// <summary>
		/// Rich templates are designs for a report engine the client does not hold, so the report
		/// is written as an HTML table instead: the title, a heading row of the current filter's
		/// columns and one row per item.
		/// </summary>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  generateRichReport(ReportsContext context, IViewMembers items)
		{
			// A fixed two-cell row: the property heading goes in TH and the value in TD, filled by
			// repeatItemInfo once per filter column.
			string body = "<TR><TH>" + getDelimitedString(INSERT_HEADING_TAG) + "</TH><TD>" + getDelimitedString(INSERT_DATA_TAG) + "</TD></TR>";
			java.io.Writer w = new java.io.BufferedWriter(new java.io.OutputStreamWriter(new java.io.FileOutputStream(context.getOutputPath()), EncodingSupport.getUTF8()));
			try
			{
				// The title is escaped for both the TITLE element and the H1 heading.
				string title = "<HTML><HEAD>" + UTF_HEADER + "<TITLE>" + getEscapedString(context.getReportTitle()) + "</TITLE></HEAD><BODY><H1>" + getEscapedString(context.getReportTitle()) + "</H1>";
				w.write(title, 0, StringImpl.length(title));
				// Each item becomes its own table followed by a line break. The lengths 7, 12 and
				// 14 are the lengths of the literal strings passed with them.
				for (int i = 0; i < items.size(); i++)
				{
					w.write("<TABLE>", 0, 7);
					repeatItemInfo(items.getAt(i), context.getCurrentFilter(), body, w);
					w.write("</TABLE><BR>", 0, 12);
				}
				w.write("</BODY></HTML>", 0, 14);
			}
			finally
			{
				w.close();
			}
		}
		
		/// <summary>
		/// Copies one section file and expands each ~~BeginRepeat~~ block for the items: filter
		/// columns when the block has InsertHeading and InsertData, the links of each item when it
		/// has Link keywords, the history of each item when it has History keywords, otherwise one
		/// copy per item. BeginRepeat50 takes at most the first 50 items. Process tasks found among
		/// the links are collected when processTasks is given.
		/// </summary>
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  writeItemsSection(java.io.Reader r, java.io.Writer w, ReportsContext context, IViewMembers items, ViewMemberList processTasks, int[] counts)
		{
			// delim is the doubled tilde. Testing the body for delim plus a tag finds Link or
			// History keywords that have a field name after them, such as ~~LinkType~~.
			string delim = StringImpl.valueOf(DELIMITER) + StringImpl.valueOf(DELIMITER);
			for (int c = r.read(); c >= 0; c = r.read())
			{
				if ((System.Char) c == DELIMITER)
				{
					c = r.read();
					if ((System.Char) c == DELIMITER)
					{
						// getKeyWord has consumed the closing tildes, so reading resumes right
						// after the keyword. Keywords other than ReportTitle and the two
						// BeginRepeat forms produce no output here.
						string keyword = getKeyWord(r);
						if (StringImpl.equals(keyword, REPORT_TITLE_TAG))
						{
							string title = context.getReportTitle();
							w.write(title, 0, StringImpl.length(title));
						}
						else if (StringImpl.equals(keyword, BEGIN_REPEAT_TAG) || StringImpl.equals(keyword, BEGIN_REPEAT_FIFTY_TAG))
						{
							// The body is the raw text up to ~~EndRepeat~~, with inner keywords
							// kept in tilde form for the repeat writers.
							string body = getRepeatBody(r);
							// A copy, so trimming for BeginRepeat50 leaves items untouched.
							// Example: 120 items under BeginRepeat50 keep items 0 to 49.
							ViewMemberList rows = new ViewMemberList(items);
							if (StringImpl.equals(keyword, BEGIN_REPEAT_FIFTY_TAG))
								while (rows.size() > 50)
									rows.removeAt(rows.size() - 1);
							for (int i = 0; i < rows.size(); i++)
							{
								com.tormelin.ViewMember item = rows.getAt(i);
								// The branch is chosen from the body's markers in this order:
								// InsertData, then Link, then History, then one plain copy per
								// item.
								if (containsInfo(body, getDelimitedString(INSERT_DATA_TAG)))
									repeatItemInfo(item, context.getCurrentFilter(), body, w);
								else if (containsInfo(body, delim + LINK_TAG))
								{
									LinkWrapper[] links = getLinkWrappers(item, context.getTemplateName());
									if (processTasks != null)
										storeProcessTasks(item, links, processTasks);
									reportItemLinks(item, links, body, w, processTasks != null);
									// Link and history totals grow by the rows written, and the
									// EndReport section prints them later.
									counts[1] += links.Length;
								}
								else if (containsInfo(body, delim + HISTORY_TAG))
								{
									// History entries are written like items, with reportItems
									// stripping the History prefix from each keyword.
									ViewMemberList history = new ViewMemberList((java.util.Collection) item.getHistory());
									reportItems(history, body, w);
									counts[0] += history.size();
								}
								else
									reportItems(new ViewMemberList(item), body, w);
							}
						}
					}
				}
				else
				{
					w.write(c);
				}
			}
		}
		
		private string getSection(string fileName)
		{
			return fileName.Substring(fileName.LastIndexOf('.') + 1);
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		private java.io.Reader openSection(string fileName)
		{
			// A null stream becomes an IOException naming the section file. The returned reader
			// decodes UTF-8, and the caller closes it.
			java.io.InputStream stream = m_location.getFileInputStream(fileName);
			if (stream == null)
				throw new java.io.IOException(Res.formatKey(ResIDs.REPORT_FILE_NOT_FOUND_EX, new object[]{fileName}));
			return new java.io.BufferedReader(new java.io.InputStreamReader(stream, EncodingSupport.getUTF8()));
		}
		
		/// <summary>
		/// A trace counts as resolved when the item at its other end can be reached.
		/// </summary>
		private bool isResolved(LinkWrapper lw)
		{
			return lw.getResolvedOpposite() != null;
		}
		
		private bool isLinkedProcessTask(com.tormelin.Link link, com.tormelin.Link.Endpoint endpoint)
		{
			// True only when the endpoint has the task type and the view finds a task at that
			// endpoint's VMID that is flagged as a process task.
			com.tormelin.Task.Type taskType = link.getServer().getTypes().TASK;
			if ((object) endpoint.getType() is com.tormelin.Task.Type)
			{
				com.tormelin.Item item = link.getView().findItem(taskType, endpoint.getVMID());
				return ((item is com.tormelin.Task) && ((com.tormelin.Task) item).isProcessTask());
			}
			return false;
		}
		
		private void storeProcessTasks(com.tormelin.ViewMember item, LinkWrapper[] links, ViewMemberList processTasks)
		{
			if (links != null)
			{
				com.tormelin.Task.Type taskType = ((com.tormelin.TypedResource) item).getServer().getTypes().TASK;
				for (int j = 0; j < links.Length; j++)
				{
					LinkWrapper linkWrapper = links[j];
					// Only standard links can lead to process tasks; traces are passed over.
					if (linkWrapper.isStandardLink())
					{
						com.tormelin.Link link = (com.tormelin.Link) linkWrapper.getLinkObject();
						com.tormelin.Link.Endpoint endpoint = null;
						// The far end is the parent endpoint unless the parent is the item itself,
						// in which case it is the child. Example: for item 7 with parent 7 and
						// child 12, the child endpoint at 12 is used.
						if (item.getID() != link.getParentEndpoint().getVMID())
							endpoint = link.getParentEndpoint();
						else
							endpoint = link.getChildEndpoint();
						
						if ((object) endpoint.getType() is com.tormelin.Task.Type)
						{
							com.tormelin.Item aitem = link.getView().findItem(taskType, endpoint.getVMID());
							// The contains check keeps each task once, even when several items
							// link to it.
							if ((aitem is com.tormelin.Task) && ((com.tormelin.Task) aitem).isProcessTask() && !processTasks.contains(aitem))
								processTasks.add(aitem);
						}
					}
				}
			}
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  writeProcessTaskHeader(java.io.Reader r, java.io.Writer w)
		{
			for (int c = r.read(); c >= 0; c = r.read())
			{
				if ((System.Char) c == DELIMITER)
				{
					c = r.read();
					if ((System.Char) c == DELIMITER)
					{
						string keyword = getKeyWord(r);
						// ProcessTitle becomes the localized process-links heading; other keywords
						// in this section produce no output.
						if (StringImpl.equals(keyword, PROCESS_TITLE_TAG))
						{
							string processLinkHeader = Res.getString(ResIDs.PROCESS_LINKS_TITLE);
							w.write(processLinkHeader, 0, StringImpl.length(processLinkHeader));
						}
					}
				}
				else
				{
					w.write(c);
				}
			}
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  writeProcessTaskSuffix(java.io.Reader r, java.io.Writer w, int taskCount, int linkCount)
		{
			for (int c = r.read(); c >= 0; c = r.read())
			{
				if ((System.Char) c == DELIMITER)
				{
					c = r.read();
					if ((System.Char) c == DELIMITER)
					{
						string keyword = getKeyWord(r);
						// Prints the process task count and the process link count; other keywords
						// produce no output.
						if (StringImpl.equals(keyword, TOTAL_PROCESS_TASK_COUNT_TAG))
						{
							string s = StringImpl.valueOf(taskCount);
							w.write(s, 0, StringImpl.length(s));
						}
						else if (StringImpl.equals(keyword, TOTAL_PROCESS_LINK_COUNT_TAG))
						{
							string s = StringImpl.valueOf(linkCount);
							w.write(s, 0, StringImpl.length(s));
						}
					}
				}
				else
				{
					w.write(c);
				}
			}
		}
		
		private bool containsInfo(string body, string text)
		{
			// A plain case-sensitive substring test.
			if (body.IndexOf((System.String) text) >= 0)
				return true;
			else
				return false;
		}
		
		public virtual void  populateSelectedItems(IViewMembers items)
		{
			// Does nothing for a null or empty list. The property set comes from the first item's
			// type and is loaded for all items in one populate call.
			if (items == null || items.size() == 0)
				return ;
			com.tormelin.Property[] properties = (com.tormelin.Property[]) ((com.tormelin.TypedResource) items.getAt(0)).getType().getProperties().toArray(new com.tormelin.Property[0]);
			items.populate(properties);
		}
		
		private GroupNode[] appendNodes(GroupNode[] a, GroupNode[] b)
		{
			// Returns a new array; both inputs are left unchanged.
			GroupNode[] temp = new GroupNode[a.Length + b.Length];
			System.Array.Copy(a, 0, temp, 0, a.Length);
			System.Array.Copy(b, 0, temp, a.Length, b.Length);
			return temp;
		}
		
		private GroupNode[] appendNode(GroupNode[] a, GroupNode b)
		{
			GroupNode[] temp = new GroupNode[a.Length + 1];
			System.Array.Copy(a, 0, temp, 0, a.Length);
			temp[a.Length] = b;
			return temp;
		}
		
		public virtual GroupNode[] getLeaves(GroupNode[] group)
		{
			if (group == null)
				return null;
			// Depth-first, so leaves keep the order of a pre-order walk. Example: [A with children
			// B and C, D] gives [B, C, D]. A null input gives null.
			GroupNode[] leaves = new GroupNode[0];
			for (int i = 0; i < group.Length; i++)
				if (group[i].isLeaf())
					leaves = appendNode(leaves, group[i]);
				else
					leaves = appendNodes(leaves, getLeaves(group[i].getChildren()));
			return leaves;
		}
		
		private int getGroupItemCount(GroupNode[] groups)
		{
			int count = 0;
			for (int i = 0; i < groups.Length; i++)
				count += GroupNode.lastIndex(groups[i]) - groups[i].firstIndex();
			return count;
		}
		
		public virtual IViewMembers getGroupedItems(GroupNode g, IViewMembers selItems, IViewMembers allItems)
		{
			ViewMemberList filteredRows = new ViewMemberList();
			// Walks the group's rows in the full list, from firstIndex up to but not including
			// lastIndex, and keeps the selected ones in row order. Returns null rather than an
			// empty list so callers can test for an empty group.
			for (int i = g.firstIndex(); i < GroupNode.lastIndex(g); i++)
			{
				com.tormelin.ViewMember vm = allItems.getAt(i);
				if (selItems.contains(vm))
					filteredRows.add(vm);
			}
			return (filteredRows.size() > 0)?filteredRows:null;
		}
		
		public virtual GroupNode[] getSelectedGroups(GroupNode[] g, IViewMembers selItems, IViewMembers allItems)
		{
			if (g == null)
				return null;
			GroupNode[] selGroups = new GroupNode[0];
			for (int i = 0; i < g.Length; i++)
				if (getGroupedItems(g[i], selItems, allItems) != null)
					selGroups = appendNode(selGroups, g[i]);
			return selGroups;
		}
		
		private string getGroupInfoString(GroupNode group, int count)
		{
			string COMMA_SEPARATOR = ReportsModel.COMMA_SEPARATOR;
			string mystr = group.getText();
			// Puts each ancestor's text in front, so leaf B under A under root R reads R, A, B.
			// The count is the number of selected items in the group.
			for (GroupNode pnode = group.getParent(); pnode != null; pnode = pnode.getParent())
				mystr = new java.lang.StringBuffer().append(pnode.getText()).append(COMMA_SEPARATOR).append(mystr).ToString();
			return Res.formatKey(ResIDs.REPORT_GROUP_INFO_STRING, new object[]{mystr, new java.lang.Integer(count)});
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  reportGroupInfo(java.io.Reader r, java.io.Writer w, GroupNode group, IViewMembers items)
		{
			int count = items.size();
			for (int c = r.read(); c >= 0; c = r.read())
			{
				if ((System.Char) c == DELIMITER)
				{
					c = r.read();
					if ((System.Char) c == DELIMITER)
					{
						string keyword = getKeyWord(r);
						// Only GroupingInfo is replaced; other keywords in this section produce no
						// output.
						if (StringImpl.equals(keyword, GROUPING_INFO_TAG))
						{
							string info = getGroupInfoString(group, count);
							w.write(info, 0, StringImpl.length(info));
						}
					}
				}
				else
				{
					w.write(c);
				}
			}
		}
		
		private bool hasGroup(ObjectList nodes, GroupNode node)
		{
			for (int i = 0; i < nodes.size(); i++)
			{
				GroupNode gn = (GroupNode) nodes.get(i);
				// Nodes count as the same when their text and depth match, so distinct roots with
				// equal text are listed once.
				if (StringImpl.equals(gn.getText(), node.getText()) && gn.depth() == node.depth())
					return true;
			}
			return false;
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  reportGroupSummary(java.io.Writer w, GroupNode[] groups, IViewMembers selItems, IViewMembers allItems)
		{
			string HTML_DL = ReportsModel.HTML_DL;
			string HTML_CLOSE_DL = ReportsModel.HTML_CLOSE_DL;
			ObjectList roots = new ObjectList();
			for (int i = 0; i < groups.Length; i++)
			{
				GroupNode group = groups[i];
				// Climbs from each selected leaf to its root; roots are kept in the order first
				// met.
				while (true)
				{
					if (group.getParent() == null)
					{
						break;
					}
					group = group.getParent();
				}
				if (!hasGroup(roots, group))
					roots.add(group);
			}
			for (int i = 0; i < roots.size(); i++)
			{
				GroupNode group = (GroupNode) roots.get(i);
				// Each root gets its own definition list, and writeNodes nests a further list for
				// each child.
				w.write(HTML_DL, 0, StringImpl.length(HTML_DL));
				writeNodes(w, group, selItems, allItems);
				w.write(HTML_CLOSE_DL, 0, StringImpl.length(HTML_CLOSE_DL));
			}
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  writeNodes(java.io.Writer w, GroupNode rt, IViewMembers selItems, IViewMembers allItems)
		{
			string HTML_DL = ReportsModel.HTML_DL;
			string HTML_DT = ReportsModel.HTML_DT;
			string HTML_CLOSE_DT = ReportsModel.HTML_CLOSE_DT;
			string HTML_CLOSE_DL = ReportsModel.HTML_CLOSE_DL;
			IViewMembers rowItems = getGroupedItems(rt, selItems, allItems);
			// Nodes with no selected rows are left out together with their whole subtree.
			if (rowItems != null)
			{
				w.write(HTML_DT, 0, StringImpl.length(HTML_DT));
				string text = rt.getText();
				// The count shown is the node's full row range, selected or not, whereas
				// GroupingInfo counts only selected items. Example: rows 3 to 7 give 8 - 3 = 5.
				int count = GroupNode.lastIndex(rt) - rt.firstIndex();
				
				string temp = Res.formatKey(ResIDs.REPORT_WRITE_GROUP_INFO_STRING, new object[]{text, new java.lang.Integer(count)});
				
				w.write(temp, 0, StringImpl.length(temp));
				w.write(HTML_CLOSE_DT, 0, StringImpl.length(HTML_CLOSE_DT));
				if (!rt.isLeaf())
				{
					GroupNode[] children = rt.getChildren();
					for (int i = 0; i < children.Length; i++)
					{
						w.write(HTML_DL, 0, StringImpl.length(HTML_DL));
						writeNodes(w, children[i], selItems, allItems);
						w.write(HTML_CLOSE_DL, 0, StringImpl.length(HTML_CLOSE_DL));
					}
				}
			}
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  repeatItemInfo(com.tormelin.ViewMember item, com.tormelin.Filter filter, string body, java.io.Writer w)
		{
			com.tormelin.Type type = filter.getType();
			com.tormelin.Filter.Column[] colObjects = filter.getColumns();
			ObjectList props = new ObjectList();
			// Keeps only the filter columns whose property the filter's type can find by ID, in
			// column order.
			for (int i = 0; i < colObjects.Length; i++)
			{
				if (type.getProperties().find(colObjects[i].getProperty().getID()) != null)
					props.add(type.getProperties().find(colObjects[i].getProperty().getID()));
			}
			string insertData = getDelimitedString(INSERT_DATA_TAG);
			string insertHeading = getDelimitedString(INSERT_HEADING_TAG);
			int iData = body.IndexOf((System.String) insertData);
			int iHeading = body.IndexOf((System.String) insertHeading);
			// Both markers are required; a body holding only one of them fails the report with an
			// IOException.
			if (iHeading < 0 || iData < 0)
			{
				throw new java.io.IOException(Res.formatKey(ResIDs.REPORT_KEY_PAIR_NOT_FOUND_EX, new object[]{INSERT_HEADING_TAG, INSERT_DATA_TAG}));
			}
			string left = null;
			string middle = null;
			string right = null;
			bool insertHeadingFirst;
			// Splits the body around the two markers. Example:
			// '<TR><TH>~~InsertHeading~~</TH><TD>~~InsertData~~</TD></TR>' gives left '<TR><TH>',
			// middle '</TH><TD>' and right '</TD></TR>'.
			if (iHeading < iData)
			{
				left = body.Substring(0, (System.Int32) (iHeading) - (0));
				middle = body.Substring(iHeading + StringImpl.length(insertHeading), iData - (iHeading + StringImpl.length(insertHeading)));
				right = body.Substring(iData + StringImpl.length(insertData));
				insertHeadingFirst = true;
			}
			else
			{
				left = body.Substring(0, (System.Int32) (iData) - (0));
				middle = body.Substring(iData + StringImpl.length(insertData), iHeading - (iData + StringImpl.length(insertData)));
				right = body.Substring(iHeading + StringImpl.length(insertHeading));
				insertHeadingFirst = false;
			}
			for (int i = 0; i < props.size(); i++)
			{
				com.tormelin.Property prop = (com.tormelin.Property) props.get(i);
				string heading = SDKDisplayNames.getPropertyDisplayName(prop);
				string data = lookup(item, prop.getName());
				// Values are escaped; headings are written as returned.
				data = getEscapedString(data);
				
				// One copy of the body per column, with heading and value in the order the markers
				// appear.
				w.write(left, 0, StringImpl.length(left));
				if (insertHeadingFirst)
					w.write(heading, 0, StringImpl.length(heading));
				else
					w.write(data, 0, StringImpl.length(data));
				w.write(middle, 0, StringImpl.length(middle));
				if (insertHeadingFirst)
					w.write(data, 0, StringImpl.length(data));
				else
					w.write(heading, 0, StringImpl.length(heading));
				w.write(right, 0, StringImpl.length(right));
			}
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  reportItems(IViewMembers items, string body, java.io.Writer w)
		{
			string temp = null;
			string delim = StringImpl.valueOf(DELIMITER) + StringImpl.valueOf(DELIMITER);
			for (int i = 0; i < items.size(); i++)
			{
				com.tormelin.ViewMember vm = items.getAt(i);
				int idx1 = 0;
				// Scans the body for tilde pairs. Text before each pair is copied, the keyword up
				// to the next pair is looked up and escaped, and scanning resumes after it. This
				// repeats once per item.
				int idx2 = body.IndexOf((System.String) delim);
				while (idx2 >= 0)
				{
					temp = body.Substring(idx1, (System.Int32) (idx2) - (idx1));
					w.write(temp, 0, StringImpl.length(temp));
					int idx3 = body.IndexOf((System.String) delim, idx2 + 2);
					if (idx3 < 0)
						throw new java.io.IOException(Res.getString(ResIDs.REPORT_INVALID_KEYWORD_FOUND_EX));
					string keyword = body.Substring((System.Int32) (idx2) + 2, (System.Int32) (idx3) - (idx2 + 2));
					// Everything up to and including the first History is dropped, so
					// ~~HistoryAuthor~~ looks up Author.
					if (keyword.IndexOf((System.String) HISTORY_TAG) >= 0)
						keyword = keyword.Substring(keyword.IndexOf((System.String) HISTORY_TAG) + StringImpl.length(HISTORY_TAG));
					temp = lookup(vm, keyword);
					temp = getEscapedString(temp);
					w.write(temp, 0, StringImpl.length(temp));
					idx1 = idx3 + 2;
					idx2 = body.IndexOf((System.String) delim, idx1);
				}
				// Copies the text after the last keyword. idx1 equals the body length when the
				// body ends with a keyword.
				if (idx1 < StringImpl.length(body))
				{
					temp = body.Substring(idx1);
					w.write(temp, 0, StringImpl.length(temp));
				}
			}
		}
		
		private void  cache(ObjectMap table, com.tormelin.Type type, int id)
		{
			if (id < 0)
				return ;
			ObjectList ids = (ObjectList) table.get(type);
			if (ids == null)
			{
				ids = new ObjectList();
				table.put(type, ids);
			}
			java.lang.Integer tempId = new java.lang.Integer(id);
			if (!ids.contains(tempId))
				ids.add(tempId);
		}
		
		private LinkWrapper[] getLinkWrappers(com.tormelin.ViewMember vm, string reportName)
		{
			if (m_linksModel == null)
			{
				m_linksModel = new ItemLinksTableModel();
				if (StringImpl.equals("Enhanced Links", reportName))
					m_linksModel.showEnhancedLinksOnly(true);
			}
			// setItem followed by update(null) refills the shared model for this item. The rows
			// are copied into an array before the next item reuses the model.
			m_linksModel.setItem(vm);
			m_linksModel.update(null);
			int count = m_linksModel.getRowCount();
			LinkWrapper[] links = new LinkWrapper[count];
			for (int i = 0; i < count; i++)
				links[i] = (LinkWrapper) m_linksModel.getRowObject(i);
			return links;
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  reportItemLinks(com.tormelin.ViewMember item, LinkWrapper[] links, string body, java.io.Writer w, bool writeHTMLLink)
		{
			string temp = null;
			string delim = StringImpl.valueOf(DELIMITER) + StringImpl.valueOf(DELIMITER);
			for (int i = 0; i < links.Length; i++)
			{
				LinkWrapper linkWrapper = links[i];
				int idx1 = 0;
				int idx2 = body.IndexOf((System.String) delim);
				while (idx2 >= 0)
				{
					temp = body.Substring(idx1, (System.Int32) (idx2) - (idx1));
					w.write(temp, 0, StringImpl.length(temp));
					int idx3 = body.IndexOf((System.String) delim, idx2 + 2);
					if (idx3 < 0)
						throw new java.io.IOException(Res.getString(ResIDs.REPORT_INVALID_KEYWORD_FOUND_EX));
					string keyword = body.Substring((System.Int32) (idx2) + 2, (System.Int32) (idx3) - (idx2 + 2));
					// Uses the same scan as reportItems, once per link. Everything up to and
					// including the first Link is removed, so ~~LinkType~~ asks for Type.
					if (keyword.IndexOf((System.String) LINK_TAG) >= 0)
						keyword = keyword.Substring(keyword.IndexOf((System.String) LINK_TAG) + StringImpl.length(LINK_TAG));
					temp = lookupLink(item, linkWrapper, keyword, writeHTMLLink);
					// ITEM_DETAILS is written as returned. The standard-link and trace
					// lookups escape it themselves, and the standard-link lookup may wrap it in an
					// <a> tag that has to stay markup.
					if (!StringImpl.equals(keyword, ITEM_DETAILS))
						temp = getEscapedString(temp);
					w.write(temp, 0, StringImpl.length(temp));
					idx1 = idx3 + 2;
					idx2 = body.IndexOf((System.String) delim, idx1);
				}
				if (idx1 < StringImpl.length(body))
				{
					temp = body.Substring(idx1);
					w.write(temp, 0, StringImpl.length(temp));
				}
			}
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		private string getRepeatBody(java.io.Reader r)
		{
			System.Text.StringBuilder body = new System.Text.StringBuilder();
			for (int c = r.read(); c >= 0; c = r.read())
			{
				if ((System.Char) c == DELIMITER)
				{
					c = r.read();
					if ((System.Char) c == DELIMITER)
					{
						string keyword = getKeyWord(r);
						// Stops at ~~EndRepeat~~. If the stream ends first, the body holds
						// everything read. Inner keywords are put back in tilde form.
						if (StringImpl.equals(keyword, END_REPEAT_TAG))
							break;
						else
							body.Append(getDelimitedString(keyword));
					}
				}
				else
				{
					body.Append((System.Char) c);
				}
			}
			return body.ToString();
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  writeReportHeader(java.io.Reader r, java.io.Writer w, string reportTitle)
		{
			for (int c = r.read(); c >= 0; c = r.read())
			{
				if ((System.Char) c == DELIMITER)
				{
					c = r.read();
					if ((System.Char) c == DELIMITER)
					{
						string keyword = getKeyWord(r);
						// Only ReportTitle is replaced, and it is written unescaped; other
						// keywords produce no output.
						if (StringImpl.equals(keyword, REPORT_TITLE_TAG))
							w.write(reportTitle, 0, StringImpl.length(reportTitle));
					}
				}
				else
				{
					w.write(c);
				}
			}
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		private void  writeReportSuffix(java.io.Reader r, java.io.Writer w, int recordCount, int historyCount, int linkCount, string typeName)
		{
			for (int c = r.read(); c >= 0; c = r.read())
			{
				if ((System.Char) c == DELIMITER)
				{
					c = r.read();
					if ((System.Char) c == DELIMITER)
					{
						string keyword = getKeyWord(r);
						// Replaces the record, history and link totals and the type name; other
						// keywords produce no output.
						if (StringImpl.equals(keyword, TOTAL_RECORD_COUNT_TAG))
						{
							string temp = StringImpl.valueOf(recordCount);
							w.write(temp, 0, StringImpl.length(temp));
						}
						else if (StringImpl.equals(keyword, TOTAL_HISTORY_COUNT_TAG))
						{
							string temp = StringImpl.valueOf(historyCount);
							w.write(temp, 0, StringImpl.length(temp));
						}
						else if (StringImpl.equals(keyword, TOTAL_LINK_COUNT_TAG))
						{
							string temp = StringImpl.valueOf(linkCount);
							w.write(temp, 0, StringImpl.length(temp));
						}
						else if (StringImpl.equals(keyword, TOTAL_TYPE_NAME_TAG))
						{
							string temp = typeName;
							w.write(typeName, 0, StringImpl.length(temp));
						}
					}
				}
				else
				{
					w.write(c);
				}
			}
		}
		
		[JavaThrownExceptions("1;java/io/IOException;")]
		private string getKeyWord(java.io.Reader r)
		{
			// Reads up to the next tilde pair and returns the text without the tildes. A lone
			// tilde is dropped together with the character after it. At end of stream the text
			// read so far is returned.
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			int c = r.read();
			bool terminated = false;
			while (c >= 0 && !terminated)
			{
				if ((System.Char) c == DELIMITER)
				{
					c = r.read();
					if ((System.Char) c == DELIMITER)
					{
						terminated = true;
						break;
					}
					c = r.read();
				}
				else
				{
					sb.Append((System.Char) c);
					c = r.read();
				}
			}
			return sb.ToString();
		}
		
		public virtual string lookup(com.tormelin.ViewMember item, string key)
		{
			// Keywords answered by getException win. Otherwise four keywords are renamed to their
			// property names before the display value is read. Example: Author becomes
			// ModifiedUserID.
			string temp = null;
			temp = getException(item, key);
			if (temp != null)
				return temp;
			temp = getExceptionPropNames(item, key);
			if (temp != null)
				key = temp;
			return SDKDisplayNames.getDisplayValue((com.tormelin.TypedResource) item, key);
		}
		
		private string lookupLink(com.tormelin.ViewMember item, LinkWrapper lw, string key, bool writeHTMLLink)
		{
			if (lw.isStandardLink())
				return lookupStandardLink(item, (com.tormelin.Link) lw.getLinkObject(), key, writeHTMLLink);
			else
				return lookupTrace(item, lw, key, writeHTMLLink);
		}
		
		private string lookupTrace(com.tormelin.ViewMember item, LinkWrapper lw, string key, bool writeHTMLLink)
		{
			// itemIsSource ^ YES is the negation of itemIsSource, so the SelectionVersion branches
			// ask getOppositeLinkValue for the end other than otherLink.
			var YES = true;
			bool resolved = isResolved(lw);
			bool itemIsSource = lw.isItemSourceOfLink();
			com.tormelin.Trace link = (com.tormelin.Trace) lw.getLinkObject();
			com.tormelin.LinkValue otherLink = LinkSupport.getOppositeLinkValue(link, itemIsSource);
			com.tormelin.Server server = ((com.tormelin.TypedResource) item).getServer();
			com.tormelin.ViewMember linkedItem = null;
			// The far item is looked up only for a resolved trace. When no item is obtained, the
			// else branch describes the far end from the link value alone.
			if (resolved)
				linkedItem = SDKTypeUtils.toTormeLinItemOrNull(otherLink);
			if (linkedItem != null)
			{
				if (StringImpl.equals(key, TYPE))
				{
					return ((com.tormelin.TypedResource) linkedItem).getType().getDisplayName();
				}
				// For a linked member that is not an Item, Folder and FolderPath fall through to
				// the empty string at the end.
				if (StringImpl.equals(key, FOLDER))
				{
					if (linkedItem is com.tormelin.Item)
						return ((com.tormelin.Item) linkedItem).getParentFolderName();
				}
				else if (StringImpl.equals(key, FOLDER_PATH))
				{
					if (linkedItem is com.tormelin.Item)
						return ((com.tormelin.Item) linkedItem).getParentFolderHierarchy();
				}
				else if (StringImpl.equals(key, ITEM))
				{
					return SDKDisplayNames.getItemPrimaryDescriptor(linkedItem);
				}
				else if (StringImpl.equals(key, ITEM_DETAILS))
				{
					string detail = SDKDisplayNames.getSecondaryDescriptor(((com.tormelin.TypedResource) linkedItem).getObjectID(), ((com.tormelin.TypedResource) linkedItem).getType(), false);
					return getEscapedString(detail);
				}
				else if (StringImpl.equals(key, ITEM_VERSION))
				{
					if (otherLink.isPinned())
						return otherLink.getDotNotation().ToString();
					else
						return EMPTY_STRING;
				}
				else if (StringImpl.equals(key, SELECTION_VERSION))
				{
					com.tormelin.LinkValue link2 = LinkSupport.getOppositeLinkValue(link, itemIsSource ^ YES);
					if (link2.isPinned())
						return link2.getDotNotation().ToString();
					else
						return EMPTY_STRING;
				}
				else if (StringImpl.equals(key, COMMENT))
				{
					return ((com.tormelin.ViewMember) link).getComment();
				}
				else if (StringImpl.equals(key, CREATEDBY))
				{
					com.tormelin.User user = ((com.tormelin.LiveObject) link).getCreatedBy();
					return user.getName();
				}
				else if (StringImpl.equals(key, CREATEDTIME))
				{
					com.tormelin.util.DateTime ctime = ((com.tormelin.LiveObject) link).getCreatedTime();
					return ctime.toLocalString();
				}
				else if (StringImpl.equals(key, ITEM_ID))
				{
					return StringImpl.valueOf(linkedItem.getVMID());
				}
			}
			else
			{
				//handle the rest of the cases
				if (StringImpl.equals(key, TYPE))
				{
					// A null type name gives null. A type from this repository shows its display
					// name. Otherwise well-known names map to this server's built-in types, and
					// any other name falls through to the empty string.
					string otherItemTypeName = LinkWrapper.getTypeName(otherLink);
					if (otherItemTypeName == null)
						return null;
					com.tormelin.util.GUID linkGUID = SDKTypeUtils.getServerGUID(otherLink.getURL());
					if (server.getRepositoryID().Equals(linkGUID))
					{
						com.tormelin.Type returnType = server.getTypes().find(otherItemTypeName);
						if (returnType != null)
							return returnType.getDisplayName();
					}
					if (StringImpl.equalsIgnoreCase("ChangeRequest", otherItemTypeName))
						return server.getTypes().CHANGE_REQUEST.getDisplayName();
					else if (StringImpl.equalsIgnoreCase("File", otherItemTypeName))
						return server.getTypes().FILE.getDisplayName();
					else if (StringImpl.equalsIgnoreCase(FOLDER, otherItemTypeName))
						return server.getTypes().FOLDER.getDisplayName();
					else if (StringImpl.equalsIgnoreCase("Requirement", otherItemTypeName))
						return server.getTypes().REQUIREMENT.getDisplayName();
					else if (StringImpl.equalsIgnoreCase("Task", otherItemTypeName))
						return server.getTypes().TASK.getDisplayName();
					else if (StringImpl.equalsIgnoreCase("Topic", otherItemTypeName))
						return server.getTypes().TOPIC.getDisplayName();
					else if (StringImpl.equalsIgnoreCase("ChangePackage", otherItemTypeName))
						return server.getTypes().CHANGE_PACKAGE.getDisplayName();
				}
				else if (StringImpl.equals(key, FOLDER))
				{
					return EMPTY_STRING;
				}
				else if (StringImpl.equals(key, FOLDER_PATH))
				{
					return EMPTY_STRING;
				}
				else if (StringImpl.equals(key, ITEM))
				{
					// When isTormeLinLink is true, the description is cut to the text between its
					// first and last double quote, if both exist. Example: 'Item "Alpha" (3)'
					// gives Alpha.
					string desc = otherLink.getDescription();
					if (otherLink.isTormeLinLink())
					{
						int lastIndex = desc.IndexOf((System.Char) '"');
						if (lastIndex >= 0)
						{
							int firstIndex = desc.LastIndexOf((System.Char) '"');
							if (firstIndex > lastIndex)
								desc = desc.Substring(lastIndex + 1, (System.Int32) (firstIndex) - (lastIndex + 1));
						}
					}
					return desc;
				}
				else if (StringImpl.equals(key, ITEM_DETAILS))
				{
					// The detail for an unresolved end is its URL, escaped here.
					return getEscapedString(otherLink.getURL());
				}
				else if (StringImpl.equals(key, ITEM_VERSION))
				{
					if (otherLink.isPinned())
						return LinkWrapper.getDotNotation(otherLink);
					else
						return EMPTY_STRING;
				}
				else if (StringImpl.equals(key, SELECTION_VERSION))
				{
					com.tormelin.LinkValue link2 = LinkSupport.getOppositeLinkValue(link, itemIsSource ^ YES);
					if (link2.isPinned())
						return link2.getDotNotation().ToString();
					else
						return EMPTY_STRING;
				}
				else if (StringImpl.equals(key, COMMENT))
				{
					return ((com.tormelin.ViewMember) link).getComment();
				}
				else if (StringImpl.equals(key, CREATEDBY))
				{
					com.tormelin.User user = ((com.tormelin.LiveObject) link).getCreatedBy();
					return user.getName();
				}
				else if (StringImpl.equals(key, CREATEDTIME))
				{
					com.tormelin.util.DateTime ctime = ((com.tormelin.LiveObject) link).getCreatedTime();
					return ctime.toLocalString();
				}
				else if (StringImpl.equals(key, ITEM_ID))
				{
					return StringImpl.valueOf(otherLink.getVMID());
				}
			}
			return EMPTY_STRING;
		}
		
		private string lookupStandardLink(com.tormelin.ViewMember item, com.tormelin.Link link, string key, bool writeHTMLLink)
		{
			// Uses the same far-end rule as storeProcessTasks.
			com.tormelin.Link.Endpoint endpont = null;
			if (item.getID() != link.getParentEndpoint().getVMID())
				endpont = link.getParentEndpoint();
			else
				endpont = link.getChildEndpoint();
			if (StringImpl.equals(key, TYPE))
			{
				// Process tasks get their own type label instead of the task type name.
				if (isLinkedProcessTask(link, endpont))
					return SDKDisplayNames.getProcessTaskTypeDisplayName();
				else
					return SDKDisplayNames.getTypeDisplayName(endpont.getType());
			}
			else if (StringImpl.equals(key, FOLDER))
			{
				com.tormelin.Type folderType = ((com.tormelin.TypedResource) item).getServer().getTypes().FOLDER;
				return SDKDisplayNames.getFromCatalog(endpont.getFolderObjectID(), folderType, false);
			}
			else if (StringImpl.equals(key, FOLDER_PATH))
				return folderPath(item, link.getParentFolderItemID());
			else if (StringImpl.equals(key, ITEM))
			{
				return SDKDisplayNames.getFromCatalog(endpont.getObjectID(), endpont.getType(), false);
			}
			else if (StringImpl.equals(key, ITEM_DETAILS))
			{
				string detail = SDKDisplayNames.getSecondaryDescriptor(endpont.getObjectID(), endpont.getType(), false);
				detail = getEscapedString(detail);
				if (writeHTMLLink && isLinkedProcessTask(link, endpont))
					detail = new System.Text.StringBuilder().Append("<a href=\"#").Append(endpont.getVMID()).Append("\">").Append(detail).Append("</a>").ToString();
				return detail;
			}
			else if (StringImpl.equals(key, ITEM_VERSION))
			{
				// ItemVersion reads the child endpoint and SelectionVersion reads the parent,
				// whichever end the item is on.
				if (link.getChildEndpoint().isPinned())
					return link.getChildEndpoint().getDotNotation().ToString();
				else
					return EMPTY_STRING;
			}
			else if (StringImpl.equals(key, SELECTION_VERSION))
			{
				if (link.getParentEndpoint().isPinned())
					return link.getParentEndpoint().getDotNotation().ToString();
				else
					return EMPTY_STRING;
			}
			else if (StringImpl.equals(key, COMMENT))
			{
				return link.getComment();
			}
			else if (StringImpl.equals(key, CREATEDBY))
				{
				com.tormelin.User user = link.getCreatedBy();
				return user.getName();
			}
			else if (StringImpl.equals(key, CREATEDTIME))
				{
				com.tormelin.Server server = link.getServer();
				com.tormelin.util.DateTime ctime = link.getCreatedTime();
				return ctime.toLocalString();
			}
			else if (StringImpl.equals(key, ITEM_ID))
			{
				return StringImpl.valueOf(endpont.getVMID());
			}
			return EMPTY_STRING;
		}
		
		private string folderPath(com.tormelin.ViewMember source, int folderItemID)
		{
			string path = EMPTY_STRING;
			// -1 means no folder. A source that is not an Item, or an ID not found under the root,
			// gives the empty string.
			if (folderItemID != - 1 && (source is com.tormelin.Item))
			{
				com.tormelin.Folder rootFolder = getRootFolder(((com.tormelin.Item) source).getParentFolder());
				com.tormelin.Folder f = FolderModel.findFolder(rootFolder, folderItemID);
				if (f != null)
					path = f.getFolderHierarchy();
			}
			return path;
		}
		
		private com.tormelin.Folder getRootFolder(com.tormelin.Folder f)
		{
			// Recurses through parent folders until it reaches one with no parent.
			com.tormelin.Folder p = f.getParentFolder();
			if (p == null)
				return f;
			return getRootFolder(p);
		}
		
		private string getExceptionPropNames(com.tormelin.ViewMember item, string key)
		{
			// Renames template keywords to the property names lookup reads; null leaves the
			// keyword unchanged.
			if (StringImpl.equals(key, MODIFIED_BY))
				return "ModifiedUserID";
			if (StringImpl.equals(key, MODIFIED_TIME))
				return "ModifiedTime";
			if (StringImpl.equals(key, BRANCH_REVISION))
				return "DotNotation";
			if (StringImpl.equals(key, REASON))
				return COMMENT;
			return null;
		}
		
		private string getException(com.tormelin.ViewMember item, string key)
		{
			// Null means a null item or an unhandled keyword, and lookup then reads a property by
			// that keyword.
			if (item == null)
				return null;
			if (StringImpl.equals(key, REVISION))
				return StringImpl.valueOf(item.getViewVersion());
			if (StringImpl.equals(key, PROJECT_NAME))
				return item.getView().getProject().getName();
			if (StringImpl.equals(key, VIEW_NAME))
			{
				com.tormelin.Property prop = null;
				try
				{
					// Any failure to find ViewID is swallowed, and the view's own name is used
					// instead.
					prop = ((com.tormelin.TypedResource) item).getType().getProperties().find("ViewID");
				}
				catch (Exception e)
				{
					java.lang.Throwable temp = ThrowableWrapper.wrapThrowable(e);
				}
				if (prop != null)
					return SDKDisplayNames.getDisplayValueForHistory(item, prop);
				return item.getView().getName();
			}
			if (StringImpl.equals(key, ITEM_ID))
				return StringImpl.valueOf(item.getID());
			if (StringImpl.equals(key, PRIMARY_DESCRIPTOR))
				return item.getDisplayValue(((com.tormelin.TypedResource) item).getType().getPrimaryDescriptor());
			if (StringImpl.equals(key, SECONDARY_DESCRIPTOR))
			{
				com.tormelin.Property prop = ((com.tormelin.TypedResource) item).getType().getSecondaryDescriptor();
				// A type with no secondary descriptor gives empty text rather than null, so lookup
				// does not go on to a property read.
				if (prop == null)
					return EMPTY_STRING;
				return item.getDisplayValue(prop);
			}
			if (StringImpl.equals(key, PRIMARY_DESCRIPTOR_NAME))
			{
				com.tormelin.Property prop = ((com.tormelin.TypedResource) item).getType().getPrimaryDescriptor();
				if (prop != null)
					return prop.getDisplayName();
			}
			else if (StringImpl.equals(key, SECONDARY_DESCRIPTOR_NAME))
			{
				com.tormelin.Property prop = ((com.tormelin.TypedResource) item).getType().getSecondaryDescriptor();
				if (prop != null)
					return prop.getDisplayName();
			}
			else if (StringImpl.equals(key, TYPE_NAME))
			{
				return ((com.tormelin.TypedResource) item).getType().getDisplayName();
			}
			return null;
		}
		
		private string getDelimitedString(string key)
		{
			// Example: InsertData gives ~~InsertData~~.
			return StringImpl.valueOf(DELIMITER) + StringImpl.valueOf(DELIMITER) + key + StringImpl.valueOf(DELIMITER) + StringImpl.valueOf(DELIMITER);
		}
		
		public virtual string getEscapedString(string str)
		{
			if (str == null)
				return null;
			System.Text.StringBuilder retval = new System.Text.StringBuilder();
			// Escapes &, < and > and turns line ends into BR tags, with CR LF and a lone LF each
			// giving one BR. Null stays null. Example: "a<b\r\nc" gives "a&lt;b<BR>c".
			bool foundCarraigeRtn = false;
			for (int i = 0; i < str.Length; i++)
			{
				char ch = str[i];
				if (ch == '&')
				{
					retval.Append(HTML_AMP);
				}
				else if (ch == '<')
				{
					retval.Append(HTML_LT);
				}
				else if (ch == '>')
				{
					retval.Append(HTML_GT);
				}
				else if (ch == '\r')
				{
					foundCarraigeRtn = true;
				}
				else if (ch == '\n')
				{
					retval.Append(HTML_BR);
					foundCarraigeRtn = false;
				}
				else if (foundCarraigeRtn)
				{
					retval.Append(HTML_BR);
					foundCarraigeRtn = false;
				}
				else
				{
					retval.Append(ch);
				}
			}
			return retval.ToString();
		}
		
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual new object MemberwiseClone()
		{
			// The result of ObjectImpl.clone is discarded; the returned object is the shallow copy
			// from base.MemberwiseClone.
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
