/*
 * Supplies label text and a node kind for a folder-picking tree whose nodes may hold Folder
 * objects, java.io.File objects, strings or other values. getText and getNodeType both go through
 * getFolder first, so a Folder is recognised the same way in both, and any non-null node that is
 * not a Folder is classed FOLDER_NEW.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.gui.view
{
	
public class NewFolderTreeView : TreeNodeView
{
    
    private const String EMPTY_STRING = "";

    /// <summary>
    /// Plain objects used as identity markers; they carry no data, so only reference equality tells
    /// them apart.
    /// </summary>
    public static readonly Object FOLDER_VISIBLE = new Object();
    public static readonly Object FOLDER_INVISIBLE = new Object();
    public static readonly Object FOLDER_NEW = new Object();
    
    public NewFolderTreeView()
    {
    }
    
    public virtual String getText(Object userObject)
    {
        Folder folder = this.getFolder(userObject);
        if( folder != null )
            return folder.getName();
        
        // Reached only for non-Folder input, since getFolder already returns null for a null
        // userObject.
        if(userObject == null)
            return EMPTY_STRING;
        
        if(userObject is java.io.File)
        {
            java.io.File inputFile = (java.io.File)userObject;
            return inputFile.getName();
        }
        
        if(userObject is String)
        {
			return (String)userObject;
        }
        
        return userObject.ToString();
    }
    
    public virtual bool isBold(Object userObject)
    {
        return false;
    }
    
    public virtual Object getNodeType(Object userObject)
    {
        Folder folder = this.getFolder(userObject);
        if( folder != null )
            return folder.getUserVisible() ? FOLDER_VISIBLE : FOLDER_INVISIBLE;
        
        if(userObject != null)
            return FOLDER_NEW;
        
        return null;
    }
    
    private Folder getFolder(Object userObject)
    {
        if(userObject == null)
            return null;
        
        if(userObject is Folder)
            return (Folder)userObject;
        
        return null;
    }
}
}
