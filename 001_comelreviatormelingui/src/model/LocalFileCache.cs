using System;

namespace com.elrevia.tormelin.gui.model
{
    using File = java.io.File;
    using FileUtils = com.tormelin.util.FileUtils;
    using Platform = com.tormelin.util.Platform;
    using HashMap = java.util.HashMap;

    /// <summary>
    /// <p>Title: Local File Cache</p>
    /// </summary>
    public sealed class LocalFileCache
    {
        public static readonly HashMap m_dirLocalNames = new HashMap();
        private static readonly bool bWin32;

        private LocalFileCache()
        {
        }

        /// <summary>
        /// Gets the cached local files object associated with the directory.  If it is not
        /// already loaded, or the directory has been updated we'll reload the local files
        /// object for thtue directory.
        /// </summary>
        /// <param name="directory">The directory to get the cached local files object for</param>
        private static LocalFileNames getCachedLocalFilesObject(File directory)
        {
            // The key is the canonical path, folded to the platform's case rule, so two spellings
            // of one folder share a single entry.
            String directoryKey = FileUtils.getCanonicalPathName(directory.getPath(), Platform.getCaseSensitiveFileNames());
            String[] filenames = null;
            long folderLastModified = 0;
            LocalFileNames localFilesObject = null;
            // With a null key the cache is skipped for lookup and the last-modified time stays
            // zero, so the entry stored below never matches a later check and is rebuilt each
            // time.
            if (null != directoryKey)
            {
                localFilesObject = (LocalFileNames)m_dirLocalNames.get(directoryKey);
                folderLastModified = directory.lastModified();
                // A cached listing is reused only while the folder's last-modified time is exactly
                // what it was when the listing was taken; any change forces a fresh listing.
                if (localFilesObject != null && folderLastModified == localFilesObject.getFolderLastModifiedTime())
                    return localFilesObject;
            }
            // The listing may be null when the path is not a readable folder, and that null is
            // cached and handed on as the file names.
            filenames = directory.list();
            // Folder names are not gathered here; getCachedLocalFolderNames fills them in on first
            // use.
            localFilesObject = new LocalFileNames(folderLastModified, filenames, null);
            m_dirLocalNames.put(directoryKey, localFilesObject);
            return localFilesObject;
        }

        /// <summary>
        /// Get the file names located in the directory specified.  Checks the local file cache first
        /// for an up-to-date list of files.  
        /// </summary>
        /// <param name="directory">The directory to search for files in.</param>
        public static String[] getCachedLocalFileNames(File directory, bool preserveCase)
        {
            LocalFileNames localFilesObject = getCachedLocalFilesObject(directory);
            return localFilesObject.getFileNames(preserveCase);
        }

        public static String[] getCachedLocalFileNames(File directory)
        {
            return getCachedLocalFileNames(directory, true);
        }

        /// <summary>
        /// Get the names of the folders located in the directory specified. They are picked out of
        /// the cached listing once and kept with it until the directory changes.
        /// </summary>
        /// <param name="directory">The directory to search for folders in.</param>
        public static String[] getCachedLocalFolderNames(File directory)
        {
            LocalFileNames localFilesObject = getCachedLocalFilesObject(directory);
            String[] folders = localFilesObject.getFolderNames();
            if (folders == null)
            {
                String[] names = localFilesObject.getFileNames();
                if (names == null)
                    return null;
                java.util.Vector list = new java.util.Vector();
                for (int i = 0; i < names.Length; i++)
                {
                    if (new File(directory, names[i]).isDirectory())
                        list.addElement(names[i]);
                }
                folders = new String[list.size()];
                list.copyInto(folders);
                localFilesObject.setFolderNames(folders);
            }
            return folders;
        }

        /// <summary>
        /// Flush the entire cache, used when we've moved files around, tricky!
        /// </summary>
        public static void flushFileCache()
        {
            m_dirLocalNames.clear();
        }

        /// <summary>
        /// LocalFileNames is a simple class which holds the name of each file and subfolders in the folder
        /// it represents.  The convenient thing about this class is that it also stores the last modified time,
        /// so by grabbing the last modified time and comparing it to the last modified time of the folder
        /// we can then determine if we should reload the list of files.  This shifts the burden of checking
        /// the files list cache to this class and out of the FolderNode, this will reduce memory overhead for
        /// the cache because now we only create Folder nodes when they are absolutely needed (when expanded).
        /// </summary>
        private class LocalFileNames
        {
            private long m_lastMod;
            private String[] m_fileNames;
            private String[] m_folderNames;
            private File[] m_folders;

            public LocalFileNames(long folderLastModified, String[] names, String[] folders)
            {
                m_lastMod = folderLastModified;
                m_fileNames = names;
                m_folderNames = folders;
            }

            public virtual long getFolderLastModifiedTime()
            {
                return m_lastMod;
            }

            public virtual String[] getFileNames()
            {
                return getFileNames(true);
            }

            public virtual String[] getFileNames(bool preserveCase)
            {
                if (null == m_fileNames) return null;

                // The cached array itself is returned, so callers that change it change the cache
                // too.
                if (preserveCase) return m_fileNames;

                // Lower-casing builds a new array on every call and leaves the cached names as
                // they were.
                String[] lower = new String[m_fileNames.Length];
                for (int i = 0; i < m_fileNames.Length; i++)
                    lower[i] = m_fileNames[i].ToLower();

                return lower;
            }

            public virtual void setFileNames(String[] names)
            {
                m_fileNames = names;
            }

            public virtual String[] getFolderNames()
            {
                return m_folderNames;
            }

            public virtual void setFolderNames(String[] names)
            {
                m_folderNames = names;
            }
        }
    }
}
