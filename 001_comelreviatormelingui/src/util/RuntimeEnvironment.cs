/*
 * Static helpers for the desktop shell: reading and writing Java system properties, finding the
 * install folder, making uniquely named temp files, starting other programs and documents, and a
 * clipboard pair. Temp files made for comparing are recorded in a shared static list, so
 * removeTempFileForCompare can delete them all together later. exec and syncExec both use
 * createArgs and escape, which turn elements 1 onward of the array into one quoted command line
 * for the program named in element 0. Copying stores the source object in a static field, and
 * pasting reads back only that field.
 */
#pragma warning disable 108

using System;
using System.Diagnostics;

namespace com.elrevia.tormelin.gui.util
{
			/// <summary>RuntimeEnvironment
	/// </summary>				
	public class RuntimeEnvironment 
	{
			private RuntimeEnvironment()
		{
		}
	public static string getJavaProperty(string key)
	{
		return java.lang.System.getProperty(key);
	}

	public static void  setJavaProperty(string key, string value)
	{
		// The properties are fetched, changed and written back as a whole set, so the new key is
		// part of the process-wide system properties after this call.
		java.util.Properties prop = java.lang.System.getProperties();
		prop.setProperty(key, value);
		java.lang.System.setProperties(prop);
	}
	
	public static string getAppDirectory()
	{
        // The install folder is the folder of the assembly file that holds the named type;
        // Type.GetType returns null when that name cannot be resolved, and the next line then
        // throws.
        Type t = Type.GetType("com.elrevia.tormelin.gui.TestMain");
        string codeBasePath = t.Assembly.Location;
        System.IO.FileInfo info = new System.IO.FileInfo(codeBasePath);
		return info.DirectoryName;
		}

	public static string createTempFile(string suffix, string extension)
	{
		// GetTempFileName already creates an empty file; the loop below only picks a free target
		// name, and the move renames that file, so one file is left on disk.
		string fileName = System.IO.Path.GetTempFileName();
		string tempFileName = fileName + extension;

		int count = 1;
		// Example: for "tmp5.tmp" and ".txt" the first try is "tmp5.tmp.txt"; if that exists,
		// "tmp5.tmp-1.txt", then "-2", and so on.
		while (System.IO.File.Exists(tempFileName)){
			tempFileName = fileName + "-" + System.Convert.ToString(count) + extension;
		    count ++;
		    }

		System.IO.File.Move(fileName, tempFileName);
		return tempFileName;
		}

	/// <summary>
	/// Names made by createTempFileForCompare, kept until removeTempFileForCompare deletes the
	/// files and empties the list.
	/// </summary>
	private static  java.util.ArrayList tempFiles = new java.util.ArrayList(6);
	
	public static string createTempFileForCompare(string suffix, string extension)
	{
		    string tempFileName = System.IO.Path.GetTempFileName();
		    string finalName = tempFileName + extension;
		    int count = 1;
		    while (System.IO.File.Exists(finalName)){
		      finalName = tempFileName + "-" + System.Convert.ToString(count) + extension;
		      count = count + 1;
	    }
   	    System.IO.File.Move(tempFileName, finalName);
   	    // The final name is recorded, not the first one, so the cleanup can find the renamed file.
   	    tempFiles.add(finalName);
   	    return finalName;
	}
	
	public static void removeTempFileForCompare()
	{
	    for (int i = 0; i < tempFiles.size(); i++) {
	      string fileName = ((string) tempFiles.get(i));
	      System.Diagnostics.Debug.Assert(fileName !=null);
	      // Files that are already gone are skipped, and the list is cleared afterwards either
	      // way, so a second call does nothing.
	      if (System.IO.File.Exists(fileName))
	      	System.IO.File.Delete(fileName);
	    }
	    tempFiles.clear();
	}
	
	public static bool isWindows()
	{
		// The platform checks give fixed answers: Windows always, Mac never.
		return true;
		}
	
	public static  bool isMac()
	{
		return false;
		}
	
	public static  string[] listRoots()
	{
		return System.IO.Directory.GetLogicalDrives();
		}
	
	public static  void launchHelpFile(java.io.File file, com.elrevia.tormelin.gui.model.ErrorHandler h)
	{
		launchFile(file, h);
		}
	
	public static void  launchFile(java.io.File file, com.elrevia.tormelin.gui.model.ErrorHandler h)
	{
		launchFile(file, h, null);
		}
	
	public static void  launchFile(java.io.File file, com.elrevia.tormelin.gui.model.ErrorHandler h, object parent)
	{
		string fileCanonicalPath = file.getCanonicalPath();
        // The document is opened through the shell by its full path, so the program registered for
        // its type handles it.
        Process.Start(fileCanonicalPath);
    }
	
	public static  void  launchBrowserFile(java.io.File file, com.elrevia.tormelin.gui.model.ErrorHandler h)
	{
		launchFile(file,h);
		}
	
	public static  void  defaultFileEdit(java.io.File file, object parent)
	{
		string fileCanonicalPath = file.getCanonicalPath();
		// Opens the file in Notepad whatever its type.
		Process.Start("notepad", fileCanonicalPath);
		}
	
	public static void  exec(string[] args)
	{
	    Process goat = new Process();
        string argString = createArgs(args);

        System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(args[0], argString);
        startInfo.ErrorDialog = true;
        goat.StartInfo = startInfo;
        // Returns at once, without waiting and without keeping a handle to the started process.
        Process.Start(startInfo);
	    
	}
	
	public static int syncExec(string[] args)
	{
	    Process process = new Process();

        string argString = createArgs(args);

        System.Diagnostics.ProcessStartInfo startInfo = new System.Diagnostics.ProcessStartInfo(args[0], argString);
        startInfo.ErrorDialog = true;
        process.StartInfo = startInfo;
        
        int status = - 1;
        try
        {
            // Process.Start returns false when no new process was started, and that case returns
            // -1; otherwise the call blocks until the child ends and returns its exit code.
            if (!process.Start())
            {
                status = - 1;
            }
            else
            {
                process.WaitForExit();
                status = process.ExitCode;
            }
        }
        finally
        {
           // The handle is released even when Start throws; the exception still reaches the
           // caller.
           process.Close();
        }
		return status;
		}
	
	private static string createArgs(string[] args)
	{
		java.lang.StringBuffer buf = new java.lang.StringBuffer();
		
		// Starts at 1 because element 0 is the program itself. Example: {"app", "a b", "c"} gives
		// the quoted "a b" followed by a space and c.
		for (int i = 1, iLen = args.Length; i < iLen; ++i)
		{
			if (i != 1)
				buf.append(" ");
			buf.append(escape(args[i]));
			}
		return buf.ToString();
		}
	
	
	
	private static string escape(string arg)
	{
        char c = '\"';
        // Quoting is needed for a space, a double quote or an empty argument, since an empty one
        // would otherwise vanish from the command line.
        bool toQuote =  (arg.IndexOf(' ') != -1) ||
    	                (arg.IndexOf(c) != -1 || arg.Length == 0);
        
        if (toQuote)
        {
            System.Text.StringBuilder buf = new System.Text.StringBuilder();
            buf.Append(c);
            int last = arg.Length;
            for (int i = 0; i < last; ++i)
            {
                char ch = arg[i];
                // Each inner double quote gets a backslash before it, and the whole argument is
                // wrapped in double quotes.
                if (ch == c)
                    buf.Append('\\');
                buf.Append(ch);
            }
            buf.Append(c);
            return buf.ToString();
        }
        else
            return arg;
	}
	
	
	/**
	 * Copies the given <code>TransferableObject</code> to the clipboard.
	 **/
	public static void  copyToClipboard(com.elrevia.tormelin.gui.model.TransferableObject to)
	{
		// The system clipboard gets the wrapped object, while the static field keeps the source
		// for pasteFromClipboard.
		System.Windows.Forms.Clipboard.SetDataObject(new com.elrevia.tormelin.gui.TransferableDataObject(to));
		
		fakeClipboard = to.getSource();        
	}
	
	/**
	 * Copies the given <code>TransferableObject</code> from the clipboard.
	 **/
	public static  com.elrevia.tormelin.gui.model.TransferableObject pasteFromClipboard()
	{
		// Reads only the static field and never the system clipboard, so it returns what this
		// process last copied; before any copy it passes null to the constructor.
		com.elrevia.tormelin.gui.model.TransferableObject obj = new com.elrevia.tormelin.gui.model.TransferableObject(fakeClipboard);
		return obj;
	}
	
	private static  object fakeClipboard;
	
	public static string[] getStackTrace()
	{
		//not supported in this impl - return empty array
		return new string[0];
	}

	
}


}
