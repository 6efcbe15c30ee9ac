/*
 * Keeps the set of file paths the user has chosen to ignore, saved as ignore-list.xml next to the
 * server list configuration file. getDefault builds the shared instance. Each accessor first calls
 * reloadIfNeeded, which re-parses the file when its modification time differs from the last load.
 * addIgnoreFile and removeIgnoreFile change the set in memory and then rewrite the whole file, so
 * every change is saved at once. Each file is stored by its full name.
 */
using com.tormelin;
using com.tormelin.xml;
using com.tormelin.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.io;
using java.lang;
using java.util;

namespace com.elrevia.tormelin.gui.model
{
    public class XMLIgnoreListManager
    {
        /// <summary>
        /// Full names of ignored files; replaced by a new set on every load.
        /// </summary>
        private java.util.HashSet fileSet;
        /// <summary>
        /// Modification time at the last load; -1 until the first load.
        /// </summary>
        private long timestamp;
        private java.io.File file;
        private static XMLIgnoreListManager singleton;
        
        public XMLIgnoreListManager()
            : base()
        {
            this.fileSet = new java.util.HashSet();
            this.timestamp = -1;
            this.file = null;
            return;
        }
        
        public static XMLIgnoreListManager getDefault()
        {
            if (singleton == null)
            {
                singleton = new com.elrevia.tormelin.gui.model.XMLIgnoreListManager();
                java.io.File serverList = null;
                try
                {
                    serverList = ConfigFiles.getServerList();
                }
                catch (IOException exception)
                {
                    throw new NestedException(exception);
                }
                singleton.file = new java.io.File(serverList.getParentFile(), "ignore-list.xml");
            }
            return singleton;
        }
        
        [JavaThrownExceptions("1;java/io/IOException;")]
        public virtual void reloadIfNeeded()
        {
            if (this.file != null)
            {
                long lastModified = this.file.lastModified();
                // File.lastModified returns 0 for a file that does not exist, so a missing file
                // leaves the current set in place instead of reloading.
                if (lastModified != 0 && lastModified != this.timestamp)
                {
                    this.load();
                }
            }
            return;
        }
        
        /// <summary>
        /// A failed reload is swallowed here and the set already in memory is returned. The
        /// returned object is the manager's own set, so a caller's changes to it remain until the
        /// next reload replaces it, and the next save writes them.
        /// </summary>
        public virtual java.util.HashSet getIgnoredFiles()
        {
            try
            {
                this.reloadIfNeeded();
            }
            catch (IOException)
            {
            }
            return this.fileSet;
        }
        
        /// <summary>
        /// Reloads first so the addition lands on the latest file contents. Adding a path that is
        /// already present leaves the set unchanged but still rewrites the file.
        /// </summary>
        public virtual void addIgnoreFile(com.tormelin.File file)
        {
            try
            {
                this.reloadIfNeeded();
            }
            catch (IOException exception)
            {
                throw new NestedException(exception);
            }
            this.fileSet.add(file.getFullName());
            try
            {
                this.save();
            }
            catch (IOException exception)
            {
                throw new NestedException(exception);
            }
        }
        
        /// <summary>
        /// Works like addIgnoreFile; removing a path that is not in the set still rewrites the
        /// file.
        /// </summary>
        public virtual void removeIgnoreFile(com.tormelin.File file)
        {
            try
            {
                this.reloadIfNeeded();
            }
            catch (IOException exception)
            {
                throw new NestedException(exception);
            }
            this.fileSet.remove(file.getFullName());
            try
            {
                this.save();
            }
            catch (IOException exception)
            {
                throw new NestedException(exception);
            }
        }
        
        [JavaThrownExceptions("1;java/io/IOException;")]
        private void load()
        {
            this.fileSet = this.parseFile(this.file);
            this.timestamp = this.file.lastModified();
            return;
        }
        
        /// <summary>
        /// A document that fails to build gives an empty set. A version other than 1.0, or a file
        /// element without filepath, throws. Duplicate paths collapse into one entry.
        /// </summary>
        [JavaThrownExceptions("1;java/io/IOException;")]
        private java.util.HashSet parseFile(java.io.File file)
        {
            java.util.HashSet files = new java.util.HashSet();
            XMLDocument document = null;
            try
            {
                document = XMLDocument.build(file, true);
            }
            catch (XMLException)
            {
                return files;
            }
            XMLElement root = document.getRootElement();
            string version = this.getRequiredAttribute(root, "version");
            if (!StringImpl.equals(version, "1.0"))
            {
                throw new RuntimeException(new StringBuffer().append("Unknown file version for ignore-list.xml: ").append(version).ToString());
            }
            XMLElement[] fileElements = root.getChildren("file");
            for (int i = 0; i < fileElements.Length; i++)
            {
                string filePath = this.getRequiredAttribute(fileElements[i], "filepath");
                files.add(filePath);
            }
            return files;
        }
        
        private string getRequiredAttribute(XMLElement elt, string att)
        {
            string value = elt.getAttributeValue(att);
            if (value == null)
            {
                throw new RuntimeException(new StringBuffer().append("<").append(elt.getName()).append("> is missing attribute: ").append(att).ToString());
            }
            return value;
        }
        
        /// <summary>
        /// Truncates and rewrites the file, closing the stream even on failure; nothing happens
        /// when the path is null.
        /// </summary>
        [JavaThrownExceptions("1;java/io/IOException;")]
        public virtual void save()
        {
            if (this.file != null)
            {
                OutputStream stream = new java.io.FileOutputStream(this.file);
                try
                {
                    this.save(this.fileSet, stream);
                }
                finally
                {
                    stream.close();
                }
            }
            return;
        }
        
        [JavaThrownExceptions("1;java/io/IOException;")]
        private void save(java.util.HashSet fileSet, OutputStream @out)
        {
            BufferedWriter writer = new BufferedWriter(new OutputStreamWriter(@out, com.tormelin.util.Encoding.UTF_8.getPlatformName()));
            string indent = "    ";
            writer.write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            writer.newLine();
            writer.write("<ignore-list version=\"1.0\">");
            writer.newLine();
            // HashSet iteration order is unspecified, so the order of lines in the saved file can
            // differ from one save to the next.
            Iterator iterator = fileSet.iterator();
            while (iterator.hasNext())
            {
                string filePath = (string)iterator.next();
                writer.write(new StringBuffer().append(indent).append("<file filepath=\"").append(filePath).append("\"/>").ToString());
                writer.newLine();
            }
            writer.write("</ignore-list>");
            writer.newLine();
            writer.flush();
        }
        
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), JavaFlags(4227077)]
        public new virtual object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        [JavaFlags(4227073)]
        public override string ToString()
        {
            return ObjectImpl.jloToString(this);
        }
    }
}
