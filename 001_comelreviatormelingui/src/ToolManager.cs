/*
 * Discovers plugin objects in DLL files on disk, loads and initializes them, and caches them for
 * the GUI through static methods. getPlugins builds the cache on first use by calling
 * cachePlugins. cachePlugins asks getPluginDir for a directory, loads each DLL one level below it,
 * picks a concrete Plugin type with findAssemblyPluginType, and then creates and initializes an
 * instance. If no search-plugin.dll yielded a plugin there, a second directory named by a system
 * property is checked for that one file. All methods share the static m_cachedPlugins vector:
 * setPluginsDir and reloadPlugins rebuild it, and finalizePlugins calls finalizePlugin on each
 * cached plugin without emptying the cache.
 */
using System;
using System.IO;
using System.Reflection;

namespace com.elrevia.tormelin.gui {
    sealed public class ToolManager : MarshalByRefObject {
        private const System.String SYSTEM_PROP_TORMELIN_PLUGINS_DIR = "tormelin.plugins.dir";
        private const System.String SYSTEM_PROP_TORMELIN_PLUGINS_SEARCH_DIR = "tormelin.plugins.search.dir";
        private const System.String PLUGINS_DIR = "plugins";
        private const System.String PLUGIN_WILDCARD = "*.dll";
        
        private const System.String TEMP_ASSEMBLY = "TempAssembly";
        private const System.String SEARCH_PLUGIN = "search-plugin.dll";

        /// <summary>
        /// Shared cache of Plugin instances; null means no scan has run yet, and only reloadPlugins
        /// sets it back to null.
        /// </summary>
        private static java.util.Vector m_cachedPlugins;
        
        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private ToolManager() {
        }
    
        public static com.elrevia.tormelin.gui.model.action.Plugin[] getPlugins() {
            if (m_cachedPlugins == null) {
                cachePlugins();
            }
            com.elrevia.tormelin.gui.model.action.Plugin[] results;
            // The cache is copied into a new array, so changing the returned array leaves the
            // cache alone; an empty cache yields a zero-length array.
            System.Int32 sizeOfResultsArray = (System.Int32)m_cachedPlugins.size();
            results = new
                com.elrevia.tormelin.gui.model.action.Plugin[sizeOfResultsArray];
            m_cachedPlugins.copyInto(results);
            return results;
        }
        
        public static void  reloadPlugins() {
            m_cachedPlugins = null;
            cachePlugins();
        }
    
        public static void  setPluginsDir(System.String dir) {
            // Stores the directory where getPluginDir looks first; if that path does not exist,
            // getPluginDir falls back to the application directory.
            java.lang.System.getProperties().put(SYSTEM_PROP_TORMELIN_PLUGINS_DIR, dir);
            reloadPlugins();
        }
        
        public static void  finalizePlugins() {
            // Does nothing before the first scan and leaves the cache in place afterwards; an
            // exception from one plugin's finalizePlugin stops the loop for the rest.
            if (m_cachedPlugins != null) {
                System.Int32 l = m_cachedPlugins.size();
                for (System.Int32 i = 0; i < l; i++) {
                    com.elrevia.tormelin.gui.model.action.Plugin plugin =
                        (com.elrevia.tormelin.gui.model.action.Plugin)
                            m_cachedPlugins.elementAt((System.Int32)i);
                    plugin.finalizePlugin();
                }
            }
        }
        
        ///<summary>
        /// Look for the plugins directory to use. The SYSTEM property for the plugins directory sets the return value first. 
        /// If the given directory value does not exist then the directory tree is checked for the presence of the plugins dir in the current application directory.</summary>
        private static System.IO.DirectoryInfo getPluginDir() {
            // try system property first, if set it wins
            System.String pluginDir = java.lang.System.getProperty(SYSTEM_PROP_TORMELIN_PLUGINS_DIR);
            // A property that names a missing directory is ignored rather than returned.
            if (pluginDir != null) {
                System.IO.DirectoryInfo file = new System.IO.DirectoryInfo(pluginDir);
                if (file.Exists)
                    return file;
            }
            
            System.String rootDir = com.elrevia.tormelin.gui.util.RuntimeEnvironment.getAppDirectory();
            System.IO.DirectoryInfo rootDirFile = new System.IO.DirectoryInfo(rootDir);
            System.IO.DirectoryInfo[] children = rootDirFile.GetDirectories();
            System.IO.DirectoryInfo pluginsDir = null;
            for (System.Int32 i = 0; i < children.Length; i++) {
                // Matching ignores case, so "Plugins" or "PLUGINS" qualifies; the first match in
                // GetDirectories order is used, and null is returned when none matches.
                if (System.String.Equals(children[i].Name, PLUGINS_DIR, StringComparison.OrdinalIgnoreCase)) {
                    pluginsDir = children[i];
                    break;
                }
            }
            return pluginsDir;
        }
        
        private static void  cachePlugins() {
            // Assigned before the try, so a failed scan still leaves a non-null, possibly partial
            // cache, and getPlugins will not rescan until reloadPlugins is called.
            m_cachedPlugins = new java.util.Vector();
            try {
                System.Boolean hasSearchPlugin = false;
                
                System.IO.DirectoryInfo pluginDir = getPluginDir();
                
                if (pluginDir != null)
                {
                    // iterate over child directories
                    System.IO.DirectoryInfo[] levelOneSubDirChildren = pluginDir.GetDirectories();
                    // Only DLLs inside immediate subdirectories are loaded; DLLs placed directly
                    // in the plugins directory, or nested deeper, are not scanned.
                    foreach (DirectoryInfo levelOneSubDirChild in levelOneSubDirChildren)
                    {
                        // iterate over files of those child directories
                        FileInfo[] pluginFiles = levelOneSubDirChild.GetFiles(PLUGIN_WILDCARD);
                        foreach (var file in pluginFiles)
                        {
                            var pluginPath = file.FullName;
                            // An exception from LoadFrom or GetTypes leaves both loops and reaches
                            // the outer catch, so the remaining files are skipped while plugins
                            // added so far stay cached.
                            var pluginAssembly = Assembly.LoadFrom(pluginPath);
                            var pluginType = findAssemblyPluginType(pluginAssembly);
                            if (pluginType != null) {
                                System.Object pluginObj = System.Activator.CreateInstance(pluginType, (System.Object[]) null);
                                if (pluginObj != null && pluginObj is com.elrevia.tormelin.gui.model.action.Plugin) {

                                    // Example: plugins/search/search-plugin.dll yielding a Plugin
                                    // sets this flag, so the search directory below is never read;
                                    // the flag is set only once an instance exists.
                                    if (System.String.Equals(file.Name, SEARCH_PLUGIN, StringComparison.OrdinalIgnoreCase))
                                        hasSearchPlugin = true;
                                    // A plugin whose initialize throws is still added to the
                                    // cache.
                                    try {
                                        ((com.elrevia.tormelin.gui.model.action.Plugin)pluginObj).initialize();
                                    }
                                    catch (System.Exception e) {
                                        Debug.debug(
                                            "Error initializing plugin", e);
                                    }
                                    m_cachedPlugins.addElement(pluginObj);
                                }
                            }
                        }
                    }
                }
                
                // without a search plugin in the plugins directory, look in the search plugin directory given by system property
                if (!hasSearchPlugin) {
                    // Unlike the main directory, only files directly in this directory are
                    // checked, and only the one named search-plugin.dll (any case) is loaded.
                    System.String pluginSearchDir = java.lang.System.getProperty(SYSTEM_PROP_TORMELIN_PLUGINS_SEARCH_DIR);

                    if (pluginSearchDir != null)
                    {
                        DirectoryInfo pluginSearchDirInfo = new DirectoryInfo(pluginSearchDir);
                        
                        // iterate over directory files
                        FileInfo[] pluginSearchFiles = pluginSearchDirInfo.GetFiles(PLUGIN_WILDCARD);
                        for (System.Int32 j = 0; j < pluginSearchFiles.Length; j++) {
                            var pluginSearchFile = pluginSearchFiles[j];
                            if (System.String.Equals(pluginSearchFile.Name, SEARCH_PLUGIN,
                                StringComparison.OrdinalIgnoreCase)) {
                                var plugin = pluginSearchFile.FullName;
                                var pluginAssembly = Assembly.LoadFrom(plugin);
                                var pluginType = findAssemblyPluginType(pluginAssembly);
                                if (pluginType != null) {
                                    System.Object pluginObj = System.Activator.CreateInstance(pluginType, (System.Object[]) null);
                                    if (pluginObj != null && pluginObj is com.elrevia.tormelin.gui.model.action.Plugin) {
                                        try {
                                            ((com.elrevia.tormelin.gui.model.action.Plugin)pluginObj).initialize();
                                        }
                                        catch (System.Exception e) {
                                            Debug.debug(
                                                "Error initializing plugin", e);
                                        }
                                        m_cachedPlugins.addElement(pluginObj);
                                    }
                                }
                                
                            }
                        }
                    }
                }
                
            }
            catch (System.Exception expected) {
                Debug.debug(
                    "Error loading plugins", expected);
            }
        }
        
        static private System.Type findAssemblyPluginType(System.Reflection.Assembly assembly) {
            // GetTypes throws when some types in the assembly cannot be loaded, and that exception
            // propagates to cachePlugins.
            System.Type[] assemblyTypes = assembly.GetTypes();
            System.Type gui = typeof(com.elrevia.tormelin.gui.model.action.Plugin);
            // The first concrete type assignable to Plugin wins, so an assembly with several
            // Plugin types yields only one; abstract types and interfaces are passed over.
            for (System.Int32 i = 0; i < assemblyTypes.Length; i++)
                if (gui.IsAssignableFrom(assemblyTypes[i]) && !assemblyTypes[i].IsAbstract)
                    return assemblyTypes[i];
            return null;
    }
}
}
