/*
 * Turns a flat list of report files into template names and ordered lists of section files. Files
 * are named as a type prefix, a template key, one dot and a section such as Title or Group2; a
 * subclass supplies the files and streams through the two abstract methods. getReportTemplates
 * lists a type's templates under display names read from each template's Name file.
 * getTemplateFileNames and getProcessTemplateFileNames map a display name back to its key, select
 * that template's section files and order them. TemplateFilter decides which names belong to a
 * prefix, using the type-to-template map to keep other types' longer prefixes out.
 */
using System;
using System.IO;

namespace com.elrevia.tormelin.gui.model{
    using EncodingSupport=com.elrevia.tormelin.gui.util.EncodingSupport;
    using ObjectIterator=com.elrevia.tormelin.gui.util.ObjectIterator;
    using ObjectList=com.elrevia.tormelin.gui.util.ObjectList;
    using ObjectMap=com.elrevia.tormelin.gui.util.ObjectMap;
    using ObjectSet=com.elrevia.tormelin.gui.util.ObjectSet;
    using QuickSort=com.tormelin.util.QuickSort;
    
    public abstract partial class ReportLocation
    {
        
        /// <summary>
        /// Separator between a template's base name and its section; TemplateFilter rejects names
        /// with more or fewer than one.
        /// </summary>
        private const System.String DOT_STRING = ".";
        
        /// <summary>
        /// Section suffixes that sortAndValidate arranges, compared ignoring case: Title first,
        /// then GrpInfo or GroupSummary, then numbered Group files, with EndReport last.
        /// </summary>
        public const System.String REPORT_TITLE = "Title";
        
        public const System.String REPORT_GROUPINFO = "GrpInfo";
        
        public const System.String REPORT_GROUP = "Group";
        
        public const System.String REPORT_ENDREPORT = "EndReport";
        
        public const System.String REPORT_GROUPSUMMARY = "GroupSummary";
        
        /// <summary>
        /// Section whose first line holds a template's display name.
        /// </summary>
        public const System.String REPORT_NAME = "Name";
        
        
        /// <summary>
        /// Sections of process templates, arranged by sortAndValidateProcess.
        /// </summary>
        public const System.String REPORT_PROCESS_TITLE = "ProcessTitle";
        
        
        public const System.String REPORT_PROCESS_GROUP = "ProcessGroup";
        
        
        public const System.String REPORT_PROCESS_END = "ProcessEnd";
        
        /// <summary>
        /// Its values are template name prefixes; TemplateFilter uses the ones that extend its own
        /// prefix to exclude other types' files.
        /// </summary>
        private ObjectMap m_typeTemplateNames;
        
        public abstract java.io.File[] getAllFiles();
        
        public abstract java.io.InputStream getFileInputStream(System.String filename);
        
        public ReportLocation(ObjectMap typeTemplateNames) 
        {
            this.m_typeTemplateNames = typeTemplateNames;
        }
        
        /// <summary>
        /// Returns null when typeName is null or there are no files. The key is the text between
        /// typeName and the first dot: type Invoice and file InvoiceStd.Title give Std. Each key is
        /// listed once, under the display name from getLocalizedName rather than the key itself.
        /// </summary>
        public virtual System.String[] getReportTemplates(System.String typeName, bool hasGroups, bool isLegacy)
        {
            java.io.File[] allFiles = this.getAllFiles();
            if (typeName == null || allFiles == null || allFiles.Length <= 0)
                return null;
            TemplateFilter filter = new TemplateFilter(this,typeName,false,isLegacy);
            ObjectList names = new ObjectList();
            ObjectSet templates = new ObjectSet();
            for (int index = 0; index < allFiles.Length; index++)
            {
                java.io.File file = allFiles[index];
                System.String fileName = file.getName();
                if (filter.accept(fileName))
                {
                    System.String template = fileName.Substring(typeName.Length,fileName.IndexOf(ReportLocation.DOT_STRING) - typeName.Length);
                    if (!templates.contains(template))
                    {
                        templates.add(template);
                        names.add(this.getLocalizedName(typeName,template,allFiles));
                    }
                    // With hasGroups false, a template that has a GroupSummary file is dropped,
                    // whether that file comes before or after the template's other files. Its
                    // later files are not added again, because the key stays in templates.
                    if (!hasGroups && fileName.EndsWith(ReportLocation.REPORT_GROUPSUMMARY) && templates.contains(template))
                        names.remove(this.getLocalizedName(typeName,template,allFiles));
                }
            }
            System.String[] result = new System.String[names.size()];
            names.toArray(result);
            // Sorted by L10N.sort, with LocalizedNameView supplying each name as its own text.
            L10N.sort((System.Object[]) result, new LocalizedNameView(this));
            return result;
        }
        
        /// <summary>
        /// templateName may be a display name or the key itself: findTemplateName maps a display
        /// name back, and otherwise the value is used as given. The filter keeps only
        /// non-.rptdesign files whose base name is exactly type plus key. sortAndValidate then
        /// orders them, and null comes back only when getAllFiles returns null.
        /// </summary>
        public virtual System.String[] getTemplateFileNames(System.String typeName, System.String templateName)
        {
            System.String template = this.findTemplateName(typeName,templateName);
            if (template == null)
                template = templateName;
            TemplateFilter filter = new TemplateFilter(this,new System.Text.StringBuilder().Append(typeName).Append(template).ToString(),true,true);
            System.String[] fileNames = filter.validateFiles(this.getAllFiles());
            if (fileNames == null)
                return null;
            return this.sortAndValidate(fileNames);
        }
        
        /// <summary>
        /// Selects files the same way as getTemplateFileNames, but orders them by the ProcessTitle,
        /// ProcessGroup and ProcessEnd sections.
        /// </summary>
        public virtual System.String[] getProcessTemplateFileNames(System.String typeName, System.String templateName)
        {
            System.String template = this.findTemplateName(typeName,templateName);
            if (template == null)
                template = templateName;
            TemplateFilter filter = new TemplateFilter(this,new System.Text.StringBuilder().Append(typeName).Append(template).ToString(),true,true);
            System.String[] fileNames = filter.validateFiles(this.getAllFiles());
            if (fileNames == null)
                return null;
            return this.sortAndValidateProcess(fileNames);
        }
        
        /// <summary>
        /// Looks for a file named base.Name, matching it ignoring case, and returns the first line
        /// read through getFileInputStream. When no such file exists or reading throws an
        /// IOException, the template key itself serves as the name.
        /// </summary>
        private System.String getLocalizedName(System.String typeName, System.String template, java.io.File[] files)
        {
            System.String baseName = new System.Text.StringBuilder().Append(typeName).Append(template).ToString();
            try
            {
                System.String nameFile = new System.Text.StringBuilder().Append(baseName).Append(".").Append("Name").ToString();
                for (int index = 0; index < files.Length; index++)
                {
                    if (nameFile.ToUpper() == files[index].getName().ToUpper())
                    {
                        java.io.InputStream stream = this.getFileInputStream(nameFile);
                        java.io.BufferedReader reader = new java.io.BufferedReader(new java.io.InputStreamReader(stream,EncodingSupport.getUTF8()));
                        System.String localizedName = reader.readLine();
                        reader.close();
                        return localizedName;
                    }
                }
            }
            catch (java.io.IOException)
            {
            }
            return template;
        }
        
        /// <summary>
        /// Reverse of getLocalizedName: for each file of this type whose name ends in name
        /// (ignoring case), it reads the first line and returns that file's key if the line equals
        /// localizedName exactly. It opens the file directly rather than through
        /// getFileInputStream, and returns null when no file matches.
        /// </summary>
        private System.String findTemplateName(System.String typeName, System.String localizedName)
        {
            java.io.File[] allFiles = this.getAllFiles();
            TemplateFilter filter = new TemplateFilter(this,typeName,false,true);
            for (int index = 0; allFiles != null && index < allFiles.Length; index++)
            {
                System.String fileName = allFiles[index].getName();
                if (filter.accept(fileName) && fileName.ToLower().EndsWith(ReportLocation.REPORT_NAME.ToLower()))
                {
                    System.String template = fileName.Substring(typeName.Length,fileName.IndexOf(ReportLocation.DOT_STRING) - typeName.Length);
                    try
                    {
                        java.io.InputStream stream = new java.io.FileInputStream(allFiles[index]);
                        java.io.BufferedReader reader = new java.io.BufferedReader(new java.io.InputStreamReader(stream,EncodingSupport.getUTF8()));
                        System.String name = reader.readLine();
                        reader.close();
                        if (name.Equals(localizedName))
                            return template;
                    }
                    catch (java.io.IOException)
                    {
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Builds a list with one slot per input name and fills fixed slots first: Title at slot 0,
        /// the chosen group header at 1 and EndReport at the last slot. Numbered Group files then
        /// fill the empty slots in order, and compactVector removes the slots still empty. Names
        /// matching no section, such as a Name file, are dropped. Example: Title, GrpInfo, Group2,
        /// Group1, EndReport and Name make six slots; the groups take slots 2 and 3, slot 4 stays
        /// empty, and the result is Title, GrpInfo, the two groups, EndReport.
        /// </summary>
        private System.String[] sortAndValidate(System.String[] files)
        {
            if (files == null)
                return null;
            bool firstGroupSection = true;
            bool useGroupSummary = true;
            ObjectList ordered = new ObjectList(files.Length);
            ordered.setSize(files.Length);
            for (int index = 0; index < files.Length; index++)
            {
                int dot = files[index].LastIndexOf(ReportLocation.DOT_STRING);
                if (dot > 0 && dot < files[index].Length)
                {
                    System.String section = files[index].Substring(dot + 1);
                    if (section.ToUpper() == ReportLocation.REPORT_TITLE.ToUpper())
                        ordered.set(files[index], 0);
                    else if (section.ToUpper() == ReportLocation.REPORT_GROUPINFO.ToUpper())
                    {
                        // Whichever of GrpInfo and GroupSummary comes first in the input becomes
                        // the header; the other is skipped from then on.
                        if (firstGroupSection)
                        {
                            firstGroupSection = false;
                            useGroupSummary = false;
                        }
                        if (!useGroupSummary)
                            ordered.set(files[index], 1);
                    }
                    else if (section.ToUpper() == ReportLocation.REPORT_GROUPSUMMARY.ToUpper())
                    {
                        if (firstGroupSection)
                        {
                            firstGroupSection = false;
                            useGroupSummary = true;
                        }
                        if (useGroupSummary)
                            ordered.set(files[index], 1);
                    }
                    else if (section.ToUpper() == ReportLocation.REPORT_ENDREPORT.ToUpper())
                    {
                        ordered.set(files[index], files.Length - 1);
                    }
                }
            }

            System.Collections.ArrayList groups = new System.Collections.ArrayList();
            // Group files are used only with a GrpInfo header or with no header at all; a
            // GroupSummary header leaves them out.
            if (!useGroupSummary || firstGroupSection)
            {
                for (int index = 0; index < files.Length; index++)
                {
                    int dot = files[index].LastIndexOf(ReportLocation.DOT_STRING);
                    if (dot > 0 && dot < files[index].Length)
                    {
                        System.String section = files[index].Substring(dot + 1);
                        if (section.ToLower().StartsWith(ReportLocation.REPORT_GROUP.ToLower()))
                        {
                            // Only a positive number after Group counts, so Group0 or GroupX is
                            // dropped.
                            int groupNumber = this.getIntegerValue(section.Substring(ReportLocation.REPORT_GROUP.Length));
                            if (groupNumber > 0)
                                groups.Add(files[index]);
                        }
                    }
                }
            }
            System.String[] sortedGroups = (System.String[]) groups.ToArray(typeof(System.String));
            // The order comes from QuickSort.sortStrings on the full names; the parsed number only
            // filters.
            QuickSort.sortStrings(sortedGroups);
            for (int groupIndex = 0; groupIndex < sortedGroups.Length; groupIndex++)
            {
                // Each group takes the first empty slot, which is slot 0 when there is no Title.
                for (int slot = 0; slot < ordered.size(); slot++)
                {
                    if (ordered.get(slot) == null)
                    {
                        ordered.set(sortedGroups[groupIndex], slot);
                        break;
                    }
                }
            }
            
            ordered = this.compactVector(ordered);
            System.String[] result = new System.String[ordered.size()];
            ordered.toArray(result);
            return result;
        }
        
        /// <summary>
        /// The number a section name ends with, e.g. "3" from "Group3", or -1 when the rest is not
        /// a number.
        /// </summary>
        private int getIntegerValue(System.String value)
        {
            int result;
            // TryParse accepts a leading sign, so Group-2 parses to -2; callers reject it through
            // their positive check.
            return System.Int32.TryParse(value, out result) ? result : -1;
        }
        
        /// <summary>
        /// Uses the same slot scheme, with ProcessTitle at slot 0 and ProcessEnd at the last slot.
        /// ProcessGroup files are inserted into the slots between, ordered by their parsed number.
        /// Example: ProcessTitle, ProcessGroup2, ProcessGroup1 and ProcessEnd make four slots.
        /// Group2 takes the empty slot 1; Group1 then finds 1 &lt; 2 at slot 1, so Group2 shifts to
        /// slot 2 and Group1 goes to slot 1. The result is Title, Group1, Group2, End.
        /// </summary>
        private System.String[] sortAndValidateProcess(System.String[] files)
        {
            if (files == null)
                return null;
            ObjectList ordered = new ObjectList();
            ordered.setSize(files.Length);
            for (int index = 0; index < files.Length; index++)
            {
                int dot = files[index].LastIndexOf(ReportLocation.DOT_STRING);
                if (dot > 0 && dot < files[index].Length)
                {
                    System.String section = files[index].Substring(dot + 1);
                    if (section.ToUpper().Equals(ReportLocation.REPORT_PROCESS_TITLE.ToUpper()))
                        ordered.set(files[index], 0);
                    else if (section.ToUpper() == ReportLocation.REPORT_PROCESS_END.ToUpper())
                    {
                        ordered.set(files[index], files.Length - 1);
                    }
                }
            }
            for (int index = 0; index < files.Length; index++)
            {
                int dot = files[index].LastIndexOf(ReportLocation.DOT_STRING);
                if (dot > 0 && dot < files[index].Length)
                {
                    System.String section = files[index].Substring(dot + 1);
                    if (section.ToLower().StartsWith(ReportLocation.REPORT_PROCESS_GROUP.ToLower()))
                    {
                        int groupNumber = this.getIntegerValue(section.Substring(ReportLocation.REPORT_PROCESS_GROUP.Length));
                        if (groupNumber > 0)
                        {
                            // The search stays between the first and last slots, which hold the
                            // title and end sections.
                            for (int slot = 1; slot < ordered.size() - 1; slot++)
                            {
                                if (ordered.get(slot) == null)
                                {
                                    ordered.set(files[index], slot);
                                    break;
                                }
                                System.String placed = (System.String) ordered.get(slot);
                                // Reads the placed file's number by skipping past its dot and the
                                // ProcessGroup prefix.
                                if (groupNumber < this.getIntegerValue(placed.Substring(placed.LastIndexOf(ReportLocation.DOT_STRING) + 1 + ReportLocation.REPORT_PROCESS_GROUP.Length)))
                                {
                                    // Shifts entries one slot right, from the end back to slot.
                                    // Null entries are not copied, so an empty slot absorbs the
                                    // shift.
                                    for (int target = ordered.size() - 1; target > slot; target--)
                                    {
                                        System.Object previous = ordered.get(target - 1);
                                        if (previous != null)
                                            ordered.set(previous, target);
                                    }
                                    ordered.set(files[index], slot);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            ordered = this.compactVector(ordered);
            System.String[] result = new System.String[ordered.size()];
            ordered.toArray(result);
            return result;
        }
        
        /// <summary>
        /// Keeps the non-null entries in their original order; a null input gives null.
        /// </summary>
        private ObjectList compactVector(ObjectList original)
        {
            if (original == null)
                return null;
            ObjectList compacted = new ObjectList();
            for (int index = 0; index < original.size(); index++)
            {
                System.Object item = original.get(index);
                if (item != null)
                    compacted.add(item);
            }
            return compacted;
        }
        
        

        /// <summary>
        /// Decides whether a file name belongs to a prefix. A name needs exactly one dot, neither
        /// first nor last; legacy filters take everything except .rptdesign files, and non-legacy
        /// filters take only .rptdesign files. A name matching the prefix (ignoring case) is still
        /// rejected if it also starts with a longer template name from the map. With
        /// m_completeBeforePeriod set, the dot must follow the prefix directly.
        /// </summary>
        private class TemplateFilter
        {
            public TemplateFilter(ReportLocation location,System.String prefix, bool bCompleteBeforePeriod, bool isLegacy)
            {
                this.m_prefix = prefix;
                this.isLegacy = isLegacy;
                this.m_completeBeforePeriod = bCompleteBeforePeriod;
                ObjectIterator templateNames = location.m_typeTemplateNames.values();
                while (templateNames.hasNext())
                {
                    System.String templateName = (System.String)templateNames.next();
                    // Collects longer template names that share the prefix: with prefix Invoice
                    // and map value InvoiceCredit, InvoiceCredit files are not read as Invoice
                    // templates. The StartsWith here is case-sensitive, while accept compares in
                    // lowercase.
                    if (templateName.StartsWith(prefix) && !templateName.Equals(prefix))
                    {
                        if (this.m_igoreThese == null)
                            this.m_igoreThese = new ObjectSet();
                        this.m_igoreThese.add(templateName.ToLower());
                    }
                }
            }

            public virtual bool accept(System.String name)
            {
                if (!this.isValidFileName(name))
                    return false;
                // The XOR rejects a .rptdesign name when isLegacy is true and any other name when
                // it is false.
                if (name.ToLower().EndsWith(".rptdesign")^!this.isLegacy)
                    return false;
                System.String lowerName = name.ToLower();
                if (lowerName.StartsWith(this.m_prefix.ToLower()))
                {
                    if (this.m_igoreThese != null)
                    {
                        ObjectIterator ignored = this.m_igoreThese.keys();
                        while (ignored.hasNext())
                        {
                            System.String ignoredPrefix = (System.String)ignored.next();
                            if (lowerName.StartsWith(ignoredPrefix))
                                return false;
                        }
                    }
                    if (this.m_completeBeforePeriod)
                    {
                        // Holds only when the base name is exactly the prefix: prefix InvoiceStd
                        // accepts InvoiceStd.Title but not InvoiceStdX.Title.
                        if (name[this.m_prefix.Length] == '.')
                            return true;
                        return false;
                    }
                    return true;
                }
                return false;
            }
            
            /// <summary>
            /// Returns the accepted names, not File objects, in input order; a null input gives
            /// null.
            /// </summary>
            public virtual System.String[] validateFiles(java.io.File[] files)
            {
                if (files == null)
                    return null;
                ObjectList accepted = new ObjectList();
                for (int index = 0; index < files.Length; index++)
                    if (this.accept(files[index].getName()))
                        accepted.add(files[index].getName());
                System.String[] result = new System.String[accepted.size()];
                accepted.toArray(result);
                return result;
            }
            
            private bool isValidFileName(System.String name)
            {
                int firstDot = name.IndexOf(ReportLocation.DOT_STRING);
                if (firstDot <= 0)
                    return false;
                if (firstDot == name.Length - 1)
                    return false;
                int secondDot = name.IndexOf(ReportLocation.DOT_STRING, firstDot + 1);
                if (secondDot >= 0)
                    return false;
                return true;
            }
            
            public System.String m_prefix;
            
            public bool m_completeBeforePeriod;
            public bool isLegacy;
            
            /// <summary>
            /// Lowercased template names to reject; stays null when no map value extends the
            /// prefix.
            /// </summary>
            public ObjectSet m_igoreThese;
        }

        /// <summary>
        /// Sort view for template display names, in which each string serves as its own text.
        /// </summary>
        public class LocalizedNameView : StringView
        {
            private ReportLocation m_location;

            public LocalizedNameView(ReportLocation location)
            {
                this.m_location = location;
            }

            public virtual System.String getText(System.Object o)
            {
                return (System.String) o;
            }
        }
    }
}
