using com.tormelin.util;

namespace com.elrevia.tormelin.gui.model.action
{
	/**
	 * This class describes a method of referencing a file on disk, or a TormeLin file.
	 */
	public class DiffFileReference
	{
	    /// <summary>
	    /// Chooses the field set in use: path, size and time for local files; item ID, MD5 and
	    /// revision for repository files.
	    /// </summary>
	    private bool m_useLocal;
	    private string m_filePath;
	    private long m_lastModified;
	    private long m_fileSize;
	    private int m_itemID;
	    private int m_revisionNumber;
	    private MD5 m_md5;

	    /**
	     * Creates a reference to a file on disk from the file name
	     *
	     * @param fileName The name of the file
	     * @return A DiffFileReference
	     */
	    public static DiffFileReference makeReferenceToFileOnDisk(string fileName)
	    {
	        return new DiffFileReference(new java.io.File(fileName));
	    }

	    /**
	     * Creates a reference to a TormeLin file
	     *
	     * @param file The artifactual file object
	     * @return A DiffFileReference or null if the file object was null or new
	     */
	    public static DiffFileReference makeReferenceToFile(com.tormelin.File file)
	    {
	        if (file == null)
	        {
	            return null;  // The file does not resolve to anything
	        }
	        if (file.isNew())
	        {
	            // A new file has no check-in yet, so there is nothing in the repository to
	            // reference.
	            return null;  // No reference to check-ins yet, just return that we don't know for now.
	        }
	        return new DiffFileReference(file);
	    }

	    /**
	     * Instantiate a reference to a file on disk using a Java File
	     *
	     * @param workingFile The Java File to reference
	     */
	    private DiffFileReference(java.io.File workingFile)
	    {
	        m_md5 = null;

	        m_useLocal = true;
	        m_filePath = workingFile.getAbsolutePath();
	        // A missing file gives 0 for both time and size, so two missing files at the same path
	        // are equal.
	        m_lastModified = workingFile.lastModified();
	        m_fileSize = workingFile.length();
	    }

	    /**
	     * Instantiate a reference to a TormeLin file
	     *
	     * @param file The artifactual file object to reference
	     */
	    private DiffFileReference(com.tormelin.File file)
	    {
	        m_md5 = null;

	        m_useLocal = false;
	        m_itemID = file.getItemID();
	        // The MD5 comes from the repository; Equals calls Equals on it, so a null value from
	        // this call makes comparison throw.
	        m_md5 = file.getMD5();
	        m_revisionNumber = file.getRevisionNumber();
	    }

	    /**
	     * Should the file be obtained from the file path (on disk)
	     *
	     * @return True if the local file should be used
	     */
	    private bool getUseLocal()
	    {
	        return m_useLocal;
	    }

	    /**
	     * Gets the path to the file
	     *
	     * @return The path to the file
	     */
	    private string getFilePath()
	    {
	        return m_filePath;
	    }

	    /**
	     * Gets the size of the file in bytes, or 0 if the file doesn't exist or is a directory
	     *
	     * @return The size of the file
	     */
	    private long getFileSize()
	    {
	        return m_fileSize;
	    }

	    /**
	     * Gets the time of the last modification, or 0L if the file does not exist
	     *
	     * @return The last modification time
	     */
	    private long getLastModified()
	    {
	        return m_lastModified;
	    }

	    /**
	     * Gets the MD5 of the file
	     *
	     * @return The md5 of the file
	     */
	    private MD5 getMD5()
	    {
	        return m_md5;
	    }

	    /**
	     * Gets the unique item ID for this file in the TormeLin repository
	     *
	     * @return The item id
	     */
	    private int getItemID()
	    {
	        return m_itemID;
	    }

	    /**
	     * Gets the revision number of the file
	     *
	     * @return The revision number
	     */
	    private int getRevisionNumber()
	    {
	        return m_revisionNumber;
	    }

	    /// <summary>
	    /// A local and a repository reference are never equal, even for the same file. GetHashCode
	    /// is not overridden, so these objects do not behave as hash keys by value.
	    /// </summary>
	    public override bool Equals(object o)
	    {
	        if (!(o is DiffFileReference))
	        {
	            return false;
	        }
	        DiffFileReference other = (DiffFileReference) o;
	        if (this.getUseLocal())
	        {
	            // if we're using the local reference, the other must be local too,
	            // then sequentially compare path, size and modification time
	            return (other.getUseLocal() &&
	                    this.getFilePath().Equals(other.getFilePath()) &&
	                    this.getFileSize() == other.getFileSize() &&
	                    this.getLastModified() == other.getLastModified());
	        }
	        // if we're here, we know that "this" is referring to a TormeLin file
	        // so we compare the item ID, the MD5 and the revision number
	        return (!other.getUseLocal() &&
	                this.getItemID() == other.getItemID() &&
	                this.getMD5().Equals(other.getMD5()) &&
	                this.getRevisionNumber() == other.getRevisionNumber());
	    }
	}
}
