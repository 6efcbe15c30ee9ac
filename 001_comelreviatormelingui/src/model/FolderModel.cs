/*
 * Static helpers for creating folders and for turning a local directory tree into a
 * NodeDescription tree. createNewFolder rewrites the requested working folder relative to the
 * parent's path, builds the child, can add a subfolder tree described by a NodeDescription, and
 * then calls update on the child. getDisplayableFolderTree walks the disk through LocalFileCache
 * and skips ".sbas" and names matched by the exclude list of the nearest saved parent. It records
 * canonical paths so that each directory is added once. findFolder searches saved folders by item
 * ID.
 */
using System;
using com.elrevia.tormelin.gui.view;
using com.elrevia.tormelin.gui.util;
using com.tormelin.util;

using Folder = com.tormelin.Folder;
using File = com.tormelin.File;
using Filter = com.tormelin.Filter;
using ViewMember = com.tormelin.ViewMember;
using TypedResource = com.tormelin.TypedResource;
using Property = com.tormelin.Property;
using Date = System.DateTime;

namespace com.elrevia.tormelin.gui.model
{
	
	/// <summary> The <code>FolderModel</code> class implements a model to manage collections
	/// of <code>Folder</code> objects.
	/// 
	/// </summary>
	public class FolderModel
	{
        public static Folder createNewFolder(Folder parent, System.String name, System.String desc, System.String workingFolder, NodeDescription folders)
        {
            if (parent != null)
            {
                // A blank working folder means the new folder's working folder is simply its own
                // name.
                if (workingFolder.Trim().Equals(EMPTY_STRING)) // use default parent working folder
                    workingFolder = name;
                else if (workingFolder.Trim().StartsWith(parent.getPath(), StringComparison.Ordinal)
                         && (workingFolder.Trim().Length == parent.getPath().Length
                             || workingFolder.Trim()[parent.getPath().Length] == '/'
                             || workingFolder.Trim()[parent.getPath().Length] == '\\')) // it has the parent working folders, so strip them out
                {
                    // This branch handles a working folder that starts with the parent's path and
                    // then either ends or continues with a separator. For example, parent
                    // "C:\Work" (7 characters) and working "C:\Work\src" give Substring(8) =
                    // "src". A working folder equal to the parent path is left as given.
                    if (workingFolder.Trim().Length != parent.getPath().Length)
                        // in the case where they are the same, don't do anything
                        workingFolder = workingFolder.Substring(parent.getPath().Length + 1);
                }
                else // the agent knows what's up
                {
                    // Otherwise a relative path is built with the Java "file.separator" property.
                    // Both paths are split into segments, and leading segments that match are
                    // counted until the first difference or until the working path runs out.
                    System.String fs = java.lang.System.getProperty(FILE_SEPARATOR);
                    java.util.StringTokenizer tok1 = new java.util.StringTokenizer(workingFolder, fs);
                    java.util.StringTokenizer tok2 = new java.util.StringTokenizer(parent.getPath(), fs);
                    int tok2Count = tok2.countTokens();
                    int samept = 0;
                    System.String lastPart = "";
                    bool pathEndReached = true;
                    while (tok2.hasMoreTokens())
                    {
						System.String temp = tok2.nextToken();
                        if (tok1.hasMoreTokens())
                        {
                            lastPart = tok1.nextToken();
							if (temp.Equals(lastPart))
								samept++;
							else
								break;
						}
						else
						{
							// The working path is shorter than the parent path. lastPart has
							// already matched, so it must not be appended later.
							pathEndReached = false;
							break;
						}
					}
					
					// If even the first segment differs, workingFolder is kept exactly as typed.
					if (samept >= 1) // first part is equal, otherwise it would equal workingFolder directly
					{
						System.String result = "";
						for (int i = 0; i < tok2Count - samept; ++i)
							result += DOT_DOT_STRING + fs;
						
						// Example: parent "/a/b/c" and working "/a/x/y" match one segment and stop
						// at "x". That gives "../../", then "x/", then "y", so the result is
						// "../../x/y". Parent "/a/b/c" with working "/a/b" gives "../".
						if (pathEndReached)
						{
							result += lastPart;
							if (tok1.hasMoreTokens())
								result += fs;
						}

						while (tok1.hasMoreTokens())
						{
							result += tok1.nextToken();
							if (tok1.hasMoreTokens()) result += fs;
						}
						
						workingFolder = result;
					}
				}
				
				// The description and any derived subfolders are attached before the single
				// update() call on the new child.
				Folder child = new Folder(parent, name, workingFolder);
				
				child.setDescription(desc);
				if (folders != null)
					buildDerivedFolders(folders, child);
				child.update();
                // want the changes to be completely unnoted
                ItemPropertyIcons.folderStates.clear();
				return child;
            }
			// With a null parent, nothing is created and null is returned.
			return null;
		}
		
		/// <summary>
		/// Mirrors each NodeDescription child as a Folder whose name and working folder are both
		/// the node's ToString text, recursing depth first. No update is called here;
		/// createNewFolder calls update on the top child after this returns.
		/// </summary>
		public static void  buildDerivedFolders(NodeDescription folders, Folder parent)
		{
            Folder child;
            for (int i = 0; i < folders.getChildCount(); i++)
            {
                System.String name = folders.getChildAt(i).ToString();
                child = new Folder(parent, name, name);
                buildDerivedFolders(folders.getChildAt(i), child);
            }
        }
		
		public static NodeDescription getDisplayableFolderTree(Folder parent, java.io.File dir, com.elrevia.tormelin.gui.model.action.OperationControl meter)
		{
			// A blank directory name returns null before the meter is started.
			System.String tname = dir.getName();
			if (tname.Trim().Equals(""))
				return null;
			if (meter != null)
				meter.start(null, - 1, null);
			com.elrevia.tormelin.gui.util.Hashtable paths = new com.elrevia.tormelin.gui.util.Hashtable();
			NodeDescription t = null;
			// A root that is not a directory, or whose name is filtered out, still yields a single
			// root node with no children.
			if (validDirectory(parent, dir))
			{
				if (meter != null)
					meter.next(dir.getPath());
				t = new NodeDescription(null, dir.getName(), dir);
				// The canonical path is recorded before recursing, so a link or alias that
				// resolves to an already visited directory is not walked again. This stops cycles.
				paths.put(dir.getCanonicalPath(), dir);
				buildDerivedNodes(parent, t, dir, paths, meter);
			}
			else
				t = new NodeDescription(null, dir.getName(), dir);
			
			if (meter != null)
				meter.done();
			return t;
		}
		
		public static void  buildDerivedNodes(Folder parentFolder, NodeDescription parent, java.io.File dir, com.elrevia.tormelin.gui.util.Hashtable paths, com.elrevia.tormelin.gui.model.action.OperationControl meter)
		{
			System.String[] list = LocalFileCache.getCachedLocalFolderNames(dir);
			if (list != null)
			{
				NodeDescription t;
				for (int i = 0; i < list.Length; ++i)
				{
					// Cancellation is checked before each entry at every level of the recursion.
					if (meter != null && meter.isCanceled()) break;
					if (!validFolderName(list[i], parentFolder)) continue;
					java.io.File fd = new java.io.File(dir, list[i]);
					// A directory whose canonical path has already been seen is skipped without a
					// node.
					if (!(paths.containsKey(fd.getCanonicalPath())))
					{
						if (meter != null)
							meter.next(fd.getPath());
						t = new NodeDescription(parent, fd.getName(), fd);
						parent.addChild(t);
						paths.put(fd.getCanonicalPath(), fd);
						buildDerivedNodes(parentFolder, t, fd, paths, meter);
					}
				}
			}
		}
		
		private static bool validDirectory(Folder parent, java.io.File dir)
		{
			if (!dir.isDirectory())
				return false;
			System.String name = dir.getName();
			return validFolderName(name, parent);
		}
		
		private static bool validFolderName(System.String name, Folder parent)
		{
			// ".sbas" is matched ignoring case, so ".SBAS" is rejected too.
			if (String.Compare(name, SBAS_FOLDER, StringComparison.OrdinalIgnoreCase) == 0)
				return (false);
			if (isFolderExcluded(parent, name))
				return (false);
			return (true);
		}
		
		public static Folder findFolder(Folder f, int itemID)
		{
			// Depth-first search that returns the first match. New folders, and everything below
			// them, are not searched.
			if (f == null || f.isNew())
				return null;
			if (f.getItemID() == itemID)
				return f;
			
			var subfolders = f.getSubFolders();
			foreach (Folder sub in subfolders)
			{
				Folder res = FolderModel.findFolder(sub, itemID);
				if (res != null)
					return res;
			}
			return null;
		}

		private static Folder getExistingParent(Folder f)
		{
			if (f == null)
				return null;
				
			Folder rv = f;
			// Climbs past new folders to the nearest saved ancestor. The result is null if there
			// is none.
			while (rv != null && rv.isNew())
				rv = rv.getParentFolder();
			return rv;
		}

		private static bool isFolderExcluded(Folder parent, System.String folderName)
		{
			parent = FolderModel.getExistingParent(parent);
			if (parent == null)
				return false;
				
			// The name is matched with a trailing "/" appended against the effective exclude list
			// of the nearest saved parent. Case sensitivity follows the client context's file-name
			// setting.
			String fileName = folderName + "/";
			String excludeMask = parent.getEffectiveExcludeList();
			return FileUtils.matchPatternList(fileName, excludeMask, parent.getServer().getClientContext().getCaseSensitiveFileNames());
		}
		
		
		public const System.String EMPTY_STRING = "";
	  private const System.String FILE_SEPARATOR = "file.separator";
	  private const System.String DOT_DOT_STRING = "..";
	  private const System.String SBAS_FOLDER = ".sbas";
	  
	  public const System.String MOVE = "MOVE";
      public const System.String COPY = "COPY";
	}
}
