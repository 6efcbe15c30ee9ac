namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// The start: one client a user, through the single-instance runner. A launch with -openurl or
	/// -shortcut while a client runs is handed to that client's window; any other launch opens
	/// its own.
	/// </summary>
	public class Program : com.elrevia.tormelin.gui.util.SingleInstanceApp
	{
		private const System.String OPEN_URL_OPTION = "openurl";
		private const System.String OPEN_SHORTCUT_OPTION = "shortcut";

		[System.STAThread]
		public static void Main(System.String[] args)
		{
			// Port files go beside the server list.
			java.io.File portDir = com.tormelin.ConfigFiles.getServerList().getParentFile();
			// A running client opens a forwarded shortcut from its own folder: hand on the full path.
			for (int i = 0; i + 1 < args.Length; i++)
				if (args[i] == "-" + OPEN_SHORTCUT_OPTION && !args[i + 1].StartsWith("-"))
					args[i + 1] = new java.io.File(args[i + 1]).getAbsolutePath();
			new com.elrevia.tormelin.gui.util.SingleInstanceAppRunner(new Program(), portDir, "tormelin", "com.elrevia.tormelin.gui").run(args);
		}

		public virtual void runMain(System.String[] args)
		{
			System.Windows.Forms.Application.Run(new TestMain(args));
		}

		public virtual bool allowedToRunRemotely(System.String[] args)
		{
			com.elrevia.tormelin.gui.util.CommandLineOptions options = new com.elrevia.tormelin.gui.util.CommandLineOptions();
			options.parseArgs(args);
			return options.getOptionValue(OPEN_URL_OPTION) != null || options.getOptionValue(OPEN_SHORTCUT_OPTION) != null;
		}

		/// <summary>
		/// Called on the runner's thread; the request runs later on the thread of the window,
		/// which is the desktop from the start of its construction.
		/// </summary>
		public virtual void executeRemoteRequest(System.String[] args)
		{
			com.elrevia.tormelin.gui.util.CommandLineOptions options = new com.elrevia.tormelin.gui.util.CommandLineOptions();
			options.parseArgs(args);
			TestMain main = (TestMain) com.elrevia.tormelin.gui.model.TormeLinDesktopContext.getDesktop();
			UIUtils.invokeLater(main, new RemoteRequest(main, options));
		}

		public virtual void showRemoteError(System.String message, System.String[] args)
		{
			new ErrorHandlerImpl(null).handleMessage(null, message, null, 0, 0, com.elrevia.tormelin.gui.model.ErrorHandler.ERROR);
		}

		/// <summary>
		/// Opens a forwarded shortcut, then a forwarded URL, as TestMain does at start-up; a
		/// shortcut that fails to open leaves the running client as it is.
		/// </summary>
		public class RemoteRequest : java.lang.Runnable
		{
			private TestMain m_main;
			private com.elrevia.tormelin.gui.util.CommandLineOptions m_options;

			public RemoteRequest(TestMain main, com.elrevia.tormelin.gui.util.CommandLineOptions options)
			{
				this.m_main = main;
				this.m_options = options;
			}

			public virtual void run()
			{
				System.String shortcut = this.m_options.getOptionValue(OPEN_SHORTCUT_OPTION);
				if (shortcut != null)
				{
					TestMain.ShortcutOpener opener = new TestMain.ShortcutOpener(this.m_main, this.m_options.getOptionValue("username"), this.m_options.getOptionValue("password"), new java.io.File(shortcut), !this.m_options.hasOption("noedit"));
					com.elrevia.tormelin.gui.model.action.ProjectOpenShortcutOp operate = new com.elrevia.tormelin.gui.model.action.ProjectOpenShortcutOp();
					operate.setShortcutFile(opener.shortcut);
					operate.setShortcutContext(new TestMain.ShortcutOpener.ShortcutServerContext(opener));
					operate.setEditItems(opener.editItems);
					operate.performAction(this.m_main, new ErrorHandlerImpl(this.m_main), new com.elrevia.tormelin.gui.model.action.DefaultOperationLoggingContext());
					if (this.m_options.hasOption("deleteshortcut"))
						opener.shortcut.delete();
				}
				System.String url = this.m_options.getOptionValue(OPEN_URL_OPTION);
				if (url != null)
					new TestMain.UrlOpener(this.m_main, url).run();
			}
		}
	}
}
