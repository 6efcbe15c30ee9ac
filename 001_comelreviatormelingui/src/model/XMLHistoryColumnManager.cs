/*
 * Saves the history-table column layout (column names and widths) for each item type in
 * history-columns.xml, in the same folder as the server list configuration file. In memory the
 * layouts sit in a two-level map: repository GUID in canonical form, then type name, leading to a
 * HistoryColumnInfo array. getDefault builds the shared instance and points it at the file.
 * reloadIfNeeded re-parses the file when its modification time differs from the last load, and
 * saveColumns refreshes, updates the map and rewrites the whole file only when the layout changed.
 * Lookups through getColumns read the map as it stands and do not reload first.
 */
using com.elrevia.tormelin.gui.util;
using com.tormelin;
using com.tormelin.util;
using com.tormelin.xml;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.io;
using java.lang;
using java.util;

namespace com.elrevia.tormelin.gui.model
{
    [JavaInterfaces("1;com/elrevia/tormelin/gui/model/IHistoryColumnManager;")]
    public class XMLHistoryColumnManager : IHistoryColumnManager
    {
        /// <summary>
        /// Maps a GUID to an inner map from type name to HistoryColumnInfo array; the whole table
        /// is replaced on every load.
        /// </summary>
        private ObjectMap m_table;
        /// <summary>
        /// Modification time of the file at the last load; -1 makes the first check of an existing
        /// file load it.
        /// </summary>
        private long timestamp;
        private java.io.File file;
        private static XMLHistoryColumnManager singleton;
        
        public XMLHistoryColumnManager()
            : base()
        {
            this.m_table = new com.elrevia.tormelin.gui.util.ObjectMap();
            this.timestamp = -1;
            this.file = null;
            return;
        }
        
        /// <summary>
        /// Creates the instance on first call and works out the file path; an IOException while
        /// locating the server list is rethrown unchecked. The file itself need not exist yet.
        /// </summary>
        public static XMLHistoryColumnManager getDefault()
        {
            if (singleton == null)
            {
                singleton = new com.elrevia.tormelin.gui.model.XMLHistoryColumnManager();
                java.io.File serverList = null;
                try
                {
                    serverList = ConfigFiles.getServerList();
                }
                catch (IOException exception)
                {
                    throw new NestedException(exception);
                }
                // Example: a server list at dir/servers.xml gives dir/history-columns.xml.
                singleton.file = new java.io.File(serverList.getParentFile(), "history-columns.xml");
            }
            return singleton;
        }
        
        [JavaThrownExceptions("1;java/io/IOException;")]
        public virtual void reloadIfNeeded()
        {
            if (this.file != null && this.file.exists())
            {
                long lastModified = this.file.lastModified();
                // Any difference, older as well as newer, triggers a reload, so a file put back
                // from a copy is picked up too.
                if (lastModified != this.timestamp)
                {
                    this.load();
                }
            }
            return;
        }
        
        [JavaThrownExceptions("1;java/io/IOException;")]
        private void load()
        {
            // The parsed table replaces the current one, discarding in-memory entries that were
            // never saved.
            this.m_table = this.parseFile(this.file);
            this.timestamp = this.file.lastModified();
            return;
        }
        
        public virtual HistoryColumnInfo[] getColumns(com.tormelin.ViewMember item)
        {
            if (item == null)
            {
                return null;
            }
            // The item is cast to TypedResource, so the key is its server's repository ID plus its
            // type name; an item of any other kind fails the cast.
            return this.getColumns(((TypedResource)item).getServer().getRepositoryID().getCanonicalFormat(), ((TypedResource)item).getType().getName());
        }
        
        public virtual HistoryColumnInfo[] getColumns(string guid, string type)
        {
            return this.lookup(guid, type, this.m_table);
        }
        
        public virtual void saveColumns(com.tormelin.ViewMember item, HistoryColumnInfo[] columns)
        {
            if (item == null)
            {
                return;
            }
            this.saveColumns(((TypedResource)item).getServer().getRepositoryID().getCanonicalFormat(), ((TypedResource)item).getType().getName(), columns);
        }
        
        /// <summary>
        /// Order matters here. Reloading first merges the change into the file's current contents
        /// rather than overwriting edits made elsewhere, and previousColumns is read before the map
        /// changes so the comparison below can spot a no-op. Passing null columns deletes the
        /// entry.
        /// </summary>
        public virtual void saveColumns(string guid, string type, HistoryColumnInfo[] columns)
        {
            try
            {
                this.reloadIfNeeded();
            }
            catch (IOException exception)
            {
                throw new NestedException(exception);
            }
            HistoryColumnInfo[] previousColumns = this.getColumns(guid, type);
            if (columns == null)
            {
                this.remove(guid, type, this.m_table);
            }
            else
            {
                this.register(guid, type, columns, this.m_table);
            }
            // When the layout is unchanged the file is not rewritten.
            if (HistoryColumnInfo.isEqualTo(previousColumns, columns))
            {
                return;
            }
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
        /// Builds a fresh table from the file, expecting a history-columns root with version 1.0,
        /// server elements with a guid, type elements with a name, and column elements with a name
        /// and width. A document that fails to build yields an empty table. A wrong version or a
        /// missing attribute throws, and a non-numeric width throws from parseInt.
        /// </summary>
        [JavaThrownExceptions("1;java/io/IOException;")]
        private ObjectMap parseFile(java.io.File file)
        {
            ObjectMap table = new com.elrevia.tormelin.gui.util.ObjectMap();
            XMLDocument document = null;
            try
            {
                document = XMLDocument.build(file, true);
            }
            catch (XMLException)
            {
                return table;
            }
            XMLElement root = document.getRootElement();
            string version = this.getRequiredAttribute(root, "version");
            if (!StringImpl.equals(version, "1.0"))
            {
                throw new RuntimeException(new StringBuffer().append("Unknown file version for history-columns.xml: ").append(version).ToString());
            }
            XMLElement[] servers = root.getChildren("server");
            for (int i = 0; i < servers.Length; i++)
            {
                string guid = this.getRequiredAttribute(servers[i], "guid");
                XMLElement[] types = servers[i].getChildren("type");
                for (int j = 0; j < types.Length; j++)
                {
                    string typeName = this.getRequiredAttribute(types[j], "name");
                    XMLElement[] columnElements = types[j].getChildren("column");
                    HistoryColumnInfo[] columns = new com.elrevia.tormelin.gui.model.HistoryColumnInfo[columnElements.Length];
                    for (int k = 0; k < columnElements.Length; k++)
                    {
                        XMLElement column = columnElements[k];
                        string name = this.getRequiredAttribute(column, "name");
                        int width = Integer.parseInt(this.getRequiredAttribute(column, "width"));
                        columns[k] = new HistoryColumnInfo(name, width);
                    }
                    // A later type element with the same name under the same server replaces the
                    // earlier one.
                    this.register(guid, typeName, columns, table);
                }
            }
            return table;
        }
        
        /// <summary>
        /// Creates the inner map for a GUID on first use, then stores the type entry, replacing any
        /// earlier array for that type.
        /// </summary>
        private void register(string guid, string type, HistoryColumnInfo[] cols, ObjectMap table)
        {
            ObjectMap map = (ObjectMap)table.get(guid);
            if (map == null)
            {
                map = new com.elrevia.tormelin.gui.util.ObjectMap();
                table.put(guid, map);
            }
            map.put(type, cols);
            return;
        }
        
        /// <summary>
        /// Removes the type entry and, if that leaves the GUID's map empty, the GUID too, so save
        /// never writes an empty server element.
        /// </summary>
        private void remove(string guid, string type, ObjectMap table)
        {
            ObjectMap map = (ObjectMap)table.get(guid);
            if (map != null && type != null)
            {
                map.remove(type);
                if (map.size() == 0)
                {
                    table.remove(guid);
                }
            }
            return;
        }
        
        /// <summary>
        /// Returns null when either the GUID or the type is absent.
        /// </summary>
        private HistoryColumnInfo[] lookup(string guid, string type, ObjectMap table)
        {
            ObjectMap map = (ObjectMap)table.get(guid);
            if (map != null)
            {
                return (HistoryColumnInfo[])map.get(type);
            }
            return null;
        }
        
        /// <summary>
        /// Used for every required attribute; the message names the element and the attribute, for
        /// example a column element missing width.
        /// </summary>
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
        /// Opening a FileOutputStream truncates the file, and the stream is closed even when
        /// writing fails. Nothing happens when no file path is set.
        /// </summary>
        [JavaThrownExceptions("1;java/io/IOException;")]
        public virtual void save()
        {
            if (this.file != null)
            {
                OutputStream stream = new java.io.FileOutputStream(this.file);
                try
                {
                    this.save(this.m_table, stream);
                }
                finally
                {
                    stream.close();
                }
            }
            return;
        }
        
        [JavaThrownExceptions("1;java/io/IOException;")]
        private void save(ObjectMap table, OutputStream @out)
        {
            // Encodes as UTF-8 to match the declaration written on the following lines.
            BufferedWriter writer = new BufferedWriter(new OutputStreamWriter(@out, com.tormelin.util.Encoding.UTF_8.getPlatformName()));
            string indent = "    ";
            // The three indents are 4, 8 and 12 spaces, for server, type and column lines.
            string indent2 = new StringBuffer().append(indent).append(indent).ToString();
            string indent3 = new StringBuffer().append(indent2).append(indent).ToString();
            writer.write("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
            writer.newLine();
            writer.write("<history-columns version=\"1.0\">");
            writer.newLine();
            ObjectIterator guids = table.keys();
            while (guids.hasNext())
            {
                string guid = guids.next().ToString();
                writer.write(new StringBuffer().append(indent).append("<server guid=\"").append(guid).append("\">").ToString());
                writer.newLine();
                ObjectMap types = (ObjectMap)table.get(guid);
                ObjectIterator typeNames = types.keys();
                while (typeNames.hasNext())
                {
                    string typeName = typeNames.next().ToString();
                    writer.write(new StringBuffer().append(indent2).append("<type name=\"").append(typeName).append("\">").ToString());
                    writer.newLine();
                    HistoryColumnInfo[] columns = (HistoryColumnInfo[])types.get(typeName);
                    for (int i = 0; i < columns.Length; i++)
                    {
                        // Example: a column named Date with width 120 is written, after twelve
                        // spaces, as a self-closing column element with name="Date" and
                        // width="120".
                        writer.write(new StringBuffer().append(indent3).append("<column name=\"").append(columns[i].getColumnName()).append("\" width=\"").append(columns[i].getWidth()).append("\"/>").ToString());
                        writer.newLine();
                    }
                    writer.write(new StringBuffer().append(indent2).append("</type>").ToString());
                    writer.newLine();
                }
                writer.write(new StringBuffer().append(indent).append("</server>").ToString());
                writer.newLine();
            }
            writer.write("</history-columns>");
            writer.newLine();
            // Flushing pushes the buffered text into the stream; the caller closes the stream.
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
