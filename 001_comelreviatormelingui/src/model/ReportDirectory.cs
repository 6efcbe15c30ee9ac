/*
 * Finds report template files in up to two folders and exposes them through the ReportLocation
 * contract. The constructor resolves both folders once: a default folder, taken from the
 * tormelin.reports.dir system property or else the application's Reports folder, and an app-data
 * folder under the all-users profile on Windows or the home folder elsewhere. getAllFiles merges
 * the two listings by file name, and the lookup methods work either on that merged view or on the
 * two folders in turn. Either folder may be null, and each method treats a null folder as empty.
 */
using System;
using System.IO;
namespace com.elrevia.tormelin.gui.model{
using ObjectMap=com.elrevia.tormelin.gui.util.ObjectMap;
using ObjectList=com.elrevia.tormelin.gui.util.ObjectList;
using ObjectIterator=com.elrevia.tormelin.gui.util.ObjectIterator;
using RuntimeEnvironment=com.elrevia.tormelin.gui.util.RuntimeEnvironment;
using EncodingSupport=com.elrevia.tormelin.gui.util.EncodingSupport;
using ObjectSet=com.elrevia.tormelin.gui.util.ObjectSet;
public class ReportDirectory : ReportLocation {
    /// <summary>
    /// Name of the JVM system property that, when set, decides where the default folder is looked
    /// up.
    /// </summary>
    private const  String SYSTEM_PROP_TORMELIN_REPORTS_DIR = "tormelin.reports.dir";
    /// <summary>
    /// Null when neither the property nor the application folder names an existing directory.
    /// </summary>
    private java.io.File defaultReportsDir;
    /// <summary>
    /// Null when the base environment variable is unset or the folder holds no files.
    /// </summary>
    private java.io.File appDataReportsDir;
    public ReportDirectory(ObjectMap typeTemplateNames)
            : base(typeTemplateNames)
    {
        this.defaultReportsDir = this.getReportPath();
        this.appDataReportsDir = this.getAppDataReportPath();
    }
    
    public virtual java.io.File getDefaultReportsDir()
    {
        return this.defaultReportsDir;
    }
    
    public virtual java.io.File getAppDataReportsDir()
    {
        return this.appDataReportsDir;
    }
    
    /// <summary>
    /// Only instances built afterwards see the new value, because the constructor reads the
    /// property once.
    /// </summary>
    public static void setDefaultReportsDir(String dir)
    {
        java.lang.System.getProperties().put(SYSTEM_PROP_TORMELIN_REPORTS_DIR, dir);
    }
    
    public override java.io.File[] getAllFiles()
    {
        if (this.defaultReportsDir == null && this.appDataReportsDir == null)
            return new java.io.File[0];
        // Keyed by bare file name, so when both folders hold the same name, the app-data entry is
        // written second and replaces the default one. The result follows the hash table's order,
        // not either folder listing.
        System.Collections.IDictionary filesByName = new System.Collections.Hashtable();
        if (this.defaultReportsDir != null)
        {
            String[] defaultNames = this.defaultReportsDir.list();
            for (int index = 0; index < defaultNames.Length; index++)
            {
                java.io.File file = new java.io.File(this.defaultReportsDir, defaultNames[index]);
                filesByName[defaultNames[index]] = file;
            }
        }
        if (this.appDataReportsDir != null)
        {
            String[] appDataNames = this.appDataReportsDir.list();
            for (int index = 0; index < appDataNames.Length; index++)
            {
                java.io.File file = new java.io.File(this.appDataReportsDir, appDataNames[index]);
                filesByName[appDataNames[index]] = file;
            }
        }
        java.io.File[] result = new java.io.File[filesByName.Count];
        filesByName.Values.CopyTo(result, 0);
        return result;
    }
    
    /// <summary>
    /// Exact, case-sensitive name match against the merged list, so the app-data copy wins for
    /// names in both folders. Returns null when the name is absent.
    /// </summary>
    public override java.io.InputStream getFileInputStream(String filename)
    {
        foreach (java.io.File file in this.getAllFiles())
        {
            if (file != null && file.getName().Equals(filename))
                return new java.io.FileInputStream(file);
        }
        return null;
    }
    
    private java.io.File getAppDataReportPath()
    {
        String basePath = null;
        bool isWin32 = com.tormelin.util.Platform.isWin32();
        if (isWin32)
            basePath = java.lang.System.getenv("ALLUSERSPROFILE");
        else
            basePath = java.lang.System.getenv("HOME");
        if (basePath != null)
        {
            // The non-Windows path uses underscores instead of spaces; both sit under a "Elrevia"
            // folder below the base path.
            String subPath = !isWin32?"Elrevia/TormeLin_Cross-Platform_Client_Reports":"Elrevia/TormeLin Cross-Platform Client Reports";
            java.io.File reportsDir = new java.io.File(basePath, subPath);
            // A newly created folder is empty, so this method returns null until files are placed
            // there.
            if (!reportsDir.exists())
                reportsDir.mkdirs();
            if (reportsDir.isDirectory() && reportsDir.listFiles().Length > 0)
                return reportsDir;
        }
        return null;
    }
    
    private java.io.File getReportPath()
    {
        String path = java.lang.System.getProperty(SYSTEM_PROP_TORMELIN_REPORTS_DIR);
        // A set property is final: if it does not name an existing directory, the method returns
        // null rather than trying the application folder.
        if (path != null)
        {
            java.io.File propertyDir = new java.io.File(path);
            if (propertyDir.exists() && propertyDir.isDirectory())
                return propertyDir;
            return null;
        }
        path = RuntimeEnvironment.getAppDirectory();
        if (path != null)
        {
            java.io.File appReportsDir = new java.io.File(path, "Reports");
            if (appReportsDir.exists() && appReportsDir.isDirectory())
                return appReportsDir;
            return null;
        }
        return null;
    }
    
    
    public virtual String getReportFile(String reportFile)
    {
        // The default folder is checked first here, so a name present in both resolves to the
        // default copy. A name found in neither throws rather than returning null.
        if (this.defaultReportsDir != null)
        {
            java.io.File defaultFile = new java.io.File(this.defaultReportsDir, reportFile);
            if (defaultFile.exists())
                return defaultFile.getAbsolutePath();
        }
        if (this.appDataReportsDir != null)
        {
            java.io.File appDataFile = new java.io.File(this.appDataReportsDir, reportFile);
            if (appDataFile.exists())
                return appDataFile.getAbsolutePath();
        }
        throw new java.lang.RuntimeException("Can not find file " + reportFile);
    }
}
}
