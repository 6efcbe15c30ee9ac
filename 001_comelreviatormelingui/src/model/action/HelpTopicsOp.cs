using System;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.util;
using com.elrevia.tormelin.gui.view;
using java.io;
using java.lang;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>
	/// Opens the "help" dialog
	/// </summary>
	public class HelpTopicsOp : DesktopOperation
	{
		/// <summary>
		/// Used only as the folder name in not-found messages; the lookup itself uses the property
		/// or the application directory directly.
		/// </summary>
		private const System.String HELP_DIRECTORY = "quabevex-help"; //NOI18N
		private const System.String HELP_FILE_PRE = "LaunchHelp"; //NOI18N
		private const System.String HELP_FILE_BATCH_EXT = ".bat"; //NOI18N
		private const System.String HELP_FILE_SHELL_EXT = ".sh"; //NOI18N
		private const System.String SYSTEM_PROP_TORMELIN_HELP_DIR = "tormelin.help.dir"; //NOI18N
		private const System.String FILE_PROTOCOL = "file"; //NOI18N

		public override void  performDesktopAction(TormeLinDesktop desktop, ErrorHandler handler)
		{
			showHelp(handler);
			TormeLinLogger.getDefaultLogger().logMessage(getID());
		}

		public override bool isEnabled(TormeLinDesktop desktop, ErrorHandler handler)
		{
			// Help is not offered on Mac.
			return !RuntimeEnvironment.isMac();
		}
		
		public override System.String getID()
		{
			return "tormelin.help.topics"; //NOI18N
		}

		/// <summary>
		/// Display the javahelp via a wrap.
		/// An explicit property set via VM args is the first place we look
		/// to find the location of the tormelin "quabevex-help" folder.
		/// If this is not explicitly set, we look in the application directory.
		///
		/// IN both cases - after 'quabevex-help' folder is found, we look for the
		/// batch file/script that 'wraps' the actual java-specific command line, 
		/// then launch.
		/// </summary>
		private void  showHelp(ErrorHandler handler)
		{
			// A directory given as a JVM system property takes precedence over the application
			// directory; if it is set but invalid, there is no fallback to the application
			// directory.
			System.String infocenterDir = java.lang.System.getProperty(SYSTEM_PROP_TORMELIN_HELP_DIR);
			System.String launchBase;
			
			//on windows we use a batch file, elsewhere a shell script
			if (RuntimeEnvironment.isWindows())
			{
				launchBase = HELP_FILE_PRE + HELP_FILE_BATCH_EXT;
			}
			else
			{
				launchBase = HELP_FILE_PRE + HELP_FILE_SHELL_EXT;
			}
			
			if (infocenterDir != null)
			{
				File base_Renamed = new File(infocenterDir);
				if (base_Renamed.exists() && base_Renamed.isDirectory())
				{
					File launcher = new File(base_Renamed, launchBase);
					if (launcher.exists() && launcher.isFile())
					{
						try
						{
							RuntimeEnvironment.launchHelpFile(launcher, handler);
						}
						catch (IOException e)
						{
							m_context.showError(e);
						}
					}
					else
					{
						m_context.showWarning(Res.formatKey(ResIDs.HELP_FILE_NOT_FOUND_ERROR_MSG, new object[]{launchBase}));
					}
				}
				else
				{
					m_context.showWarning(Res.formatKey(ResIDs.HELP_DIRECTORY_NOT_FOUND_ERROR_MSG, new object[]{HELP_DIRECTORY}));
				}
			}
			else
			{
				infocenterDir = RuntimeEnvironment.getAppDirectory();
				if (infocenterDir != null)
				{
					File base_Renamed = new File(infocenterDir);
					if (base_Renamed != null && base_Renamed.exists() && base_Renamed.isDirectory())
					{
						File launcher = new File(base_Renamed, launchBase);
						if (launcher.exists() && launcher.isFile())
						{
							try
							{
								RuntimeEnvironment.launchHelpFile(launcher, handler);
							}
							catch (IOException e)
							{
								m_context.showError(e);
							}
						}
						else
						{
							m_context.showWarning(Res.formatKey(ResIDs.HELP_FILE_NOT_FOUND_ERROR_MSG, new object[]{launchBase}));
						}
					}
					else
					{
						m_context.showWarning(Res.formatKey(ResIDs.HELP_DIRECTORY_NOT_FOUND_ERROR_MSG, new object[]{HELP_DIRECTORY}));
					}
				}
				else
				{
					m_context.showWarning(Res.formatKey(ResIDs.HELP_DIRECTORY_NOT_FOUND_ERROR_MSG, new object[]{HELP_DIRECTORY}));
				}				
			}
		}
	}
}
