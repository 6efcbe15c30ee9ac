/*
 * Runs the client's main MDI window. The constructor wires up error handling and logging, parses
 * the command line, reads saved preferences, builds the menu bar, toolbar and status bar, and
 * positions the window. It then opens a shortcut or a URL, or else restores the saved workspace.
 * Each child window holds one ViewComponent as Controls[0], which is also kept in Tag. Most
 * methods reach the active view through ActiveMdiChild, and every change of active window goes
 * through activeFormChanged, which rebuilds menus, item toolbar, status bar and popup menus. The
 * nested Runnable and listener classes carry deferred startup work and route ViewComponent events
 * back to this form.
 */
namespace com.elrevia.tormelin.gui
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using com.tormelin;

	using java.util;
	using java.io;
	using ViewComponent = com.elrevia.tormelin.gui.model.ViewComponent;
	using View = com.tormelin.View;
	using File = java.io.File;

	/// <summary>
	/// Summary description for TestMain.
	/// </summary>
	public class TestMain : System.Windows.Forms.Form, com.elrevia.tormelin.gui.model.TormeLinDesktop, com.elrevia.tormelin.gui.model.IProcessItemContext
	{
		/// <summary>
		/// Application name format.
		/// </summary>
		private const System.String APP_NAME_FORMAT = "{0} {1}" ;

		/// <summary>
		/// Application name for DotNet client.
		/// </summary>
		private const System.String DOTNET_APP_NAME = ".NET Client" ;

		private const System.String EMPTY_STRING = "";

		/// <summary>
		/// Option values count as true only when, after trimming, they equal this exact string. It
		/// is also the default for the show-toolbar and show-status-bar options, so a missing
		/// option shows both bars.
		/// </summary>
		private const System.String WS_OPTION_TRUE = "1" ;

		/// <summary>
		/// Command-line option names passed to CommandLineOptions.hasOption and getOptionValue.
		/// When openurl or shortcut is present, the saved workspace is not restored at startup.
		/// </summary>
		private const System.String OPEN_URL_OPTION = "openurl" ;

		private const System.String OPEN_SHORTCUT_OPTION = "shortcut" ;

		/// <summary>
		/// The debug option's value is parsed as an integer debug level; see setDebugLevel.
		/// </summary>
		private const System.String DEBUG_ARG = "debug" ;

		private const System.String USERNAME_OPTION = "username" ;

		private const System.String PASSWORD_OPTION = "password" ;

		/// <summary>
		/// Read only by cleanupShortcut: when present, the shortcut file is deleted after an open
		/// attempt or after a bad username or password argument.
		/// </summary>
		private const System.String DELETE_SHORTCUT_OPTION = "deleteshortcut" ;

		/// <summary>
		/// When present, ShortcutOpener is built with editItems false, so items named in the
		/// shortcut are selected but not opened for editing.
		/// </summary>
		private const System.String NO_EDIT_OPTION = "noedit" ;

		private const System.String NOSPLASH_OPTION = "nosplash" ;

		private const System.String NETMON_ARG = "netmon" ;

		/// <summary>
		/// Workspace files are looked up as prefix + counter + suffix, e.g. Workspace1.stx,
		/// Workspace2.stx, counting up from 1 until a number has no file.
		/// </summary>
		private const String WORKSPACE_FILE_NAME_PREFIX = "Workspace";

		private const String WORKSPACE_FILE_NAME_SUFFIX = ".stx";

		/// <summary>
		/// Stays null until the first configureMenuBar call, and the null forces a full build.
		/// configureFolderMenu and configureItemMenu later edit this same instance in place.
		/// </summary>
		private System.Windows.Forms.MainMenu m_mainMenu = null ;

		/// <summary>
		/// Recent-projects submenu taken from the builder after each full menu build. showView,
		/// setActiveView and removeRecentProject edit it through a fresh DotNetMenuBuilder.
		/// </summary>
		private System.Windows.Forms.MenuItem m_recentProjectsMenu = null ;

		/// <summary>
		/// Replaced by a new toolbar on each configureToolbar call. The builder is created once and
		/// reused, so configureItemToolbar acts on whichever toolbar it last started.
		/// </summary>
		private TormeLinToolbar m_toolbar ;
		private DotNetToolbarBuilder m_toolbarBuilder ;

		private TormeLinStatusBar m_statusBar ;

		/// <summary>
		/// Created first in the constructor and shared with the logger, the application object, the
		/// toolbar builder and the shortcut opener.
		/// </summary>
		private ErrorHandlerImpl m_handler = null ;

		private com.elrevia.tormelin.gui.model.NotificationManager m_nman = null ;

		/// <summary>
		/// Receives the active view on every showView and null on every active-window change.
		/// Servers are removed from it when their windows close and the server is no longer
		/// connected.
		/// </summary>
		private com.elrevia.tormelin.gui.model.AutoRefresh m_autoRefresh ;

		// Command line options.
		private com.elrevia.tormelin.gui.util.CommandLineOptions m_options = new com.elrevia.tormelin.gui.util.CommandLineOptions() ;

		// Application name.
		private static com.elrevia.tormelin.gui.view.GUIApplication m_application ;

		/// <summary>
		/// When true, configureMenuBar clears it and activates the first child once the active
		/// child is the last entry in MdiChildren.
		/// </summary>
		private bool m_building = false;

		/// <summary>
		/// The order of steps matters. The logger needs the error handler, and options must be
		/// parsed before setDebugLevel and the netmon check. m_application must exist before
		/// InitializeComponent, and the status bar, notification manager and auto-refresh must
		/// exist before any view is opened.
		/// </summary>
		public TestMain(System.String[] args)
		{
			// Create error handler.
			this.m_handler = new ErrorHandlerImpl(this);

			// Create initial default logger.
			// Must be done before creating any com.tormelin or com.elrevia.tormelin objects.
			com.elrevia.tormelin.gui.model.TormeLinLogger.setErrorHandler(this.m_handler);
			com.elrevia.tormelin.gui.model.TormeLinLogger.reinitDefaultLogger();

			// Set the desktop context.
			com.elrevia.tormelin.gui.model.TormeLinDesktopContext.setDesktop(this);

			// Retrieve command line options.
			this.m_options.parseArgs(args);

			setDebugLevel() ;

			if (this.m_options.hasOption(NETMON_ARG))
			{
				com.tormelin.NetMonitor.onConsole() ;
			}

			// The title is built from the format, e.g. ".NET Client" followed by a space and
			// Build.fullName().
			m_application = new com.elrevia.tormelin.gui.view.GUIApplication(System.String.Format(APP_NAME_FORMAT, new System.String[]{DOTNET_APP_NAME, Build.fullName() }));
			com.elrevia.tormelin.gui.model.ServerConnectionsModel.getDefault().setApplication(m_application);

			// The permission cache must exist before hasNewProjectPermissionForServer can be
			// called.
			this.newProjectPermissions = new java.util.HashMap();
			KeyActionManager keyActionManager = KeyActionManager.getDefault();
			keyActionManager.registerControl(this);
			// With KeyPreview on, the form receives key events before the focused child control,
			// which lets the registered key actions act on them.
			this.KeyPreview = true;

			// The splash screen is shown before the window is built and is closed later by its own
			// thread.
			if (!this.m_options.hasOption(NOSPLASH_OPTION))
				this.showSplashScreen() ;

			// Creates m_statusBar and hands this form to m_application, so it must run before
			// showStatusBar below.
			this.InitializeComponent() ;

			// Set preferences.
			bool showToolbar = true ;
			bool showStatusBar = true ;

			try
			{
				com.tormelin.TormeLinClientOptions options = com.tormelin.TormeLinClientOptions.getDefault();
				options.reloadIfNeeded();

				// Only an exact "1" after trimming counts as shown: "0", "yes" or " 2 " all hide
				// the bar.
				String showToolbarString = options.getOption("Workspace::Show Toolbars", TestMain.WS_OPTION_TRUE).Trim() ;
				String showStatusBarString = options.getOption("Workspace::Show StatusBar", TestMain.WS_OPTION_TRUE).Trim() ;
			
				showToolbar = (showToolbarString.Equals (TestMain.WS_OPTION_TRUE)) ;
				showStatusBar = (showStatusBarString.Equals (TestMain.WS_OPTION_TRUE)) ;
				// The advanced menus come back as Exit left them; a missing option means plain menus.
				com.elrevia.tormelin.gui.model.action.DefaultMenus.m_showAdvancedMenus = options.getOption(com.elrevia.tormelin.gui.model.ExtraPersonalOptions.WORKSPACE_SHOW_ADVANCED_DISPLAY, "0").Trim().Equals(TestMain.WS_OPTION_TRUE) ;
			}
			catch (System.Exception e)
			{
				// this can occur if tcmenu.txt is missing
			}

			// Only the status bar can be placed this early; the toolbar does not exist until
			// configureToolbar runs.
			this.showStatusBar(showStatusBar);

			// Create the Notification Manager.
			this.m_nman = new com.elrevia.tormelin.gui.model.NotificationManager();
			this.m_nman.setNotificationUI(new SimpleNotificationUI());
			// Both managers are created before any view opens, because showView, cleanupForm and
			// activeFormChanged use them.
			this.m_autoRefresh = new com.elrevia.tormelin.gui.model.AutoRefresh(new TormeLinAutoRefresh(this)) ;

			// m_mainMenu is still null here, so this first call always builds the whole menu.
			this.configureMenuBar() ;
			// configureToolbar always adds the toolbar to Controls, so showToolbar(false) right
			// after removes it again when the preference says to hide it.
			this.configureToolbar() ;
			this.showToolbar(showToolbar);

			this.setWindowPosition();

			// launchShortcut can end the process with exit code 1 on a missing or bad shortcut
			// argument, before the URL or the workspace is handled.
			this.launchShortcut();
			this.launchURL();
			// The workspace is restored only when neither openurl nor shortcut was given on the
			// command line.
			if (!(this.m_options.hasOption(OPEN_URL_OPTION) || this.m_options.hasOption(OPEN_SHORTCUT_OPTION)))
				this.restoreWorkspace();
		}

		/// <summary>
		/// Changes the level only when the debug option carries a value: "7" gives level 7, while a
		/// value that does not parse, such as "abc", gives level 4. Without a value the current
		/// level is left unchanged.
		/// </summary>
		private void setDebugLevel()
		{
			if (this.m_options.hasOption(DEBUG_ARG))
			{
				String debugLevel = this.m_options.getOptionValue(DEBUG_ARG) ;
				if (debugLevel!=null)
				{
					int level = 4 ;
					try
					{
						level = System.Int32.Parse (debugLevel);
					}
					catch(System.Exception e)
					{
						// Ignore exceptions.
					}
					Debug.setDebugLevel(level) ;
				}
			}
		}

		/// <summary>
		/// Validates the shortcut arguments in order: option value, then file existence, then
		/// username, then password. Each failure shows a message and exits with status 1. Only the
		/// username and password failures also run cleanupShortcut, since only there is the file
		/// known to exist.
		/// </summary>
		private void launchShortcut()
		{
			if (this.m_options.hasOption(OPEN_SHORTCUT_OPTION))
			{
				String shortcutName = this.m_options.getOptionValue(OPEN_SHORTCUT_OPTION);
				if (shortcutName != null)
				{
					File shortcut = new File(shortcutName) ;
					if (shortcut.exists() && shortcut.isFile())
					{
						String username = null ;
						// A username option without a value is an error, but leaving the option
						// out entirely is allowed and passes null on to the log-on context.
						if (this.m_options.hasOption(USERNAME_OPTION))
						{
							username = this.m_options.getOptionValue(USERNAME_OPTION);
							if (username == null)
							{
								this.m_handler.handleMessage( null, Res.formatKey(
									ResIDs.SHORTCUT_BAD_USERNAME_PARAMETER_ERROR_MSG, new System.String[]{USERNAME_OPTION}),
									null, 0, 0, 1);
								cleanupShortcut(shortcut);
								java.lang.System.exit(1);
							}
						}
						String password = null ;
						if (this.m_options.hasOption(PASSWORD_OPTION))
						{
							password = this.m_options.getOptionValue(PASSWORD_OPTION);
							if (password == null)
							{
								this.m_handler.handleMessage( null, Res.formatKey(
									ResIDs.SHORTCUT_BAD_PASSWORD_PARAMETER_ERROR_MSG, new System.String[]{PASSWORD_OPTION}),
									null, 0, 0, 1);
								cleanupShortcut(shortcut);
								java.lang.System.exit(1);
							}
						}

						System.String f_username = username ;
						System.String f_password = password ;
						// Items named in the shortcut are opened for editing unless noedit was
						// given.
						bool f_editItems = !this.m_options.hasOption(NO_EDIT_OPTION) ;
						File f_shortcut = shortcut ;

						// The opener does its own cleanup and ends the process if the open does
						// not succeed.
						java.lang.Runnable waitWhile = new TestMain.ShortcutOpener(this, f_username, f_password, f_shortcut, f_editItems);
						UIUtils.waitAndRun(this, waitWhile, null, false);
					}
					else
					{
						this.m_handler.handleMessage( null, Res.formatKey(
							ResIDs.SHORTCUT_BAD_PARAMETER_ERROR_MSG, new System.String[]{shortcutName}),
							null, 0, 0, 1);
						java.lang.System.exit(1);
					}
				}
				else
				{
					this.m_handler.handleMessage( null, Res.formatKey(
						ResIDs.SHORTCUT_MISSING_PARAMETER_ERROR_MSG, new System.String[]{OPEN_SHORTCUT_OPTION}),
						null, 0, 0, 1);
					java.lang.System.exit(1);
				}
			}
		}

		/// <summary>
		/// Deletes the shortcut only when deleteshortcut was given. Any exception from the delete
		/// is swallowed, so the exit or error path that called it still runs.
		/// </summary>
		private void cleanupShortcut(File shortcut)
		{
			try
			{
				if (this.m_options.hasOption(DELETE_SHORTCUT_OPTION))
					shortcut.delete();
			}
			catch (System.Exception e)
			{
				// ignore exception on delete
			}
		}

		/// <summary>
		/// Unlike the shortcut option, an openurl option with no value is silently ignored. With a
		/// value, the URL is opened later through UIUtils.invokeLater rather than inside the
		/// constructor.
		/// </summary>
		private void launchURL()
		{
			if (this.m_options.hasOption(OPEN_URL_OPTION))
			{
				String url = this.m_options.getOptionValue(OPEN_URL_OPTION);
				if (url != null)
				{
					String f_url = url ;
					java.lang.Runnable runnable = new TestMain.UrlOpener(this, f_url);
					UIUtils.invokeLater(this, runnable);
				}
			}
		}

		/// <summary>
		/// Runs only when the client options enable workspace restore. The workspace files are
		/// searched for in the directory that holds the server list file. Any exception abandons
		/// the restore without a message, and the restorer reports through its own
		/// ErrorHandlerImpl.
		/// </summary>
		private void restoreWorkspace()
		{
			try
			{
				com.tormelin.TormeLinClientOptions options = com.tormelin.TormeLinClientOptions.getDefault();
				options.reloadIfNeeded();
				if (options.getWorkspaceRestoreShortcuts())
				{
					ErrorHandlerImpl errorHandler = new ErrorHandlerImpl(this) ;
					
					File path = this.getDefaultPath() ;
					if (path != null)
					{
						java.lang.Runnable waitWhile = new TestMain.WorkspaceRestorer(this, path, errorHandler);
						UIUtils.waitAndRun(this, waitWhile, null, false);
					}
				}
			}
			catch (System.Exception e)
			{
				// if this fails, just don't do anything
			}
		}

		/// <summary>
		/// With fewer than two children there is nothing to switch to. Otherwise
		/// FirstFrameActivator is queued to select MdiChildren[0].
		/// </summary>
		private void activateFirstFrame()
		{
			if (this.MdiChildren.Length < 2)
				return;

			java.lang.Runnable runnable = new TestMain.FirstFrameActivator(this);
			UIUtils.invokeLater(this, runnable);
		}

		/// <summary>
		/// Returns the parent directory of the server list file, e.g. a list at a/b/list gives a/b.
		/// Returns null when there is no such file or it has no parent.
		/// </summary>
		private File getDefaultPath()
		{
			File file = com.tormelin.ConfigFiles.getServerList() ;
			if (file != null)
			{
				System.String directoryPath = file.getParent();
				if (directoryPath != null)
					return new File(directoryPath);
			}
			return null;
		}

		/// <summary>
		/// The splash screen is shown at once, and a separate thread closes it after a delay; see
		/// SplashScreenCloser.
		/// </summary>
		private void showSplashScreen()
		{
			SplashScreen sc = new SplashScreen();
			sc.Show();


			java.lang.Thread t;
			try
			{
				t = new java.lang.Thread(new TestMain.SplashScreenCloser(this, sc));
				t.start();
			}
			catch (java.lang.IllegalThreadStateException itx)
			{
			}
		}

		private void layoutControl(System.Windows.Forms.Control control, System.String constraints)
		{
			FormLayoutEngine fe = new FormLayoutEngine();
			fe.setConstraints(constraints);
			fe.SetEnabled(control, true);
		}

		/// <summary>
		/// Makes this form the MDI container and hooks two events: MdiChildActivate drives
		/// activeFormChanged, and Closing runs the exit operation. It also creates the status bar,
		/// sets an 800x600 client size and the title, and hands this form and m_handler to
		/// m_application, which must already exist.
		/// </summary>
		private void InitializeComponent()
		{
			this.IsMdiContainer = true;
			this.MdiChildActivate += new System.EventHandler(this.mdi_activate) ;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.formClosing);

			this.m_statusBar = new TormeLinStatusBar() ;
			this.SuspendLayout() ;
			this.Icon = System.Drawing.Icon.FromHandle(new System.Drawing.Bitmap (IconCache.getIcon(com.elrevia.tormelin.gui.view.ApplicationIcon.getIcon())).GetHicon());
			this.ClientSize = new Size(800, 600);
			this.Name= "TestMain";
			this.Text = com.elrevia.tormelin.gui.view.ApplicationName.getName() ;
			this.ResumeLayout(false) ;

			m_application.setFrameParent(this) ;
			m_application.setErrorHandler(this.m_handler) ;
		}

		public virtual void mdi_activate(System.Object obj, System.EventArgs args)
		{
			this.activeFormChanged();
		}

		/// <summary>
		/// Runs after a child window has closed. It releases the window's view and server
		/// registration through cleanupForm, which reads Tag rather than Controls.
		/// </summary>
		public virtual void mdi_closed(System.Object sender, System.EventArgs e)
		{
			if(sender != null && sender is System.Windows.Forms.Form)
			this.cleanupForm((System.Windows.Forms.Form)sender);
			// As in closeActiveView: no MdiChildActivate comes when the last child goes.
			if (this.ActiveMdiChild == null)
				this.activeFormChanged();
		}

		// save user settings on close
		public virtual void mdi_closing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Runs while the child window is still open, so the component's settings are saved
			// before it goes.
			if(sender != null && sender is System.Windows.Forms.Form)
			{
				ViewComponent comp = (ViewComponent)((System.Windows.Forms.Form)sender).Controls[0] ;
				comp.saveUserSettings();
			}
		}

		/// <summary>
		/// Called on every change of active window. It rebuilds or updates the main menu, rebuilds
		/// the item toolbar for the selected type, refreshes the status bar and resets the
		/// auto-refresh type. It then recreates the popup menus of the logged-on views.
		/// </summary>
		private void activeFormChanged()
		{
			showD("Changing active form");
			this.configureMenuBar() ;
			this.configureItemToolbar();
			this.updateStatusBar();
			this.m_autoRefresh.changeRefreshType(null);

			this.recreatePopupMenus();
		}

		/// <summary>
		/// Uses Tag because Controls may already be empty at this point. It disposes the view's
		/// notifications and releases the server registration held for this form. The server stops
		/// being auto-refreshed only when it is no longer connected.
		/// </summary>
		private void cleanupForm(Form form)
		{
			if(form != null)
			{
				ViewComponent comp = (ViewComponent)form.Tag ;
				View view = comp.getView();
				this.m_nman.disposeView(view);
				com.elrevia.tormelin.gui.model.ServerConnectionsModel servers = com.elrevia.tormelin.gui.model.ServerConnectionsModel.getDefault();
				servers.release(view.getServer(), form);

				// remove server from auto refresh
				if(!view.getServer().isConnected())
					this.m_autoRefresh.removeMPXServerListener(view.getServer());
			}
		}

		/// <summary>
		/// The exit operation runs on every close of the main window, with a fresh error handler.
		/// </summary>
		private void formClosing(System.Object sender, System.ComponentModel.CancelEventArgs e)
		{
			new com.elrevia.tormelin.gui.model.action.ProjectExitOp().performDesktopAction(this, new ErrorHandlerImpl(this));
			// Reached only when the exit was declined: the window still closes, and the refresh
			// thread must not keep the process alive after it.
			this.m_autoRefresh.shutdown();
		}

		/// <summary>
		/// Adding and removing are guarded by Contains, so repeated calls with the same value
		/// change nothing.
		/// </summary>
		public virtual void showStatusBar(bool show)
		{
			if(show)
			{
				if(!this.Controls.Contains(this.m_statusBar))
					this.Controls.Add(this.m_statusBar);
			}
			else if(this.Controls.Contains(this.m_statusBar))
					this.Controls.Remove(this.m_statusBar);
		}

		/// <summary>
		/// Like showStatusBar, this is guarded by Contains, so repeated calls are harmless; it acts
		/// on whichever toolbar configureToolbar last built.
		/// </summary>
		public virtual void showToolbar(bool show)
		{
			if(show)
			{
				if(!this.Controls.Contains(this.m_toolbar))
					this.Controls.Add(this.m_toolbar);
			}
			else if(this.Controls.Contains(this.m_toolbar))
				this.Controls.Remove(this.m_toolbar);
		}

		/// <summary>
		/// Re-reads the same bar options as the constructor, then refreshes notification timers,
		/// resets auto-refresh counters (which also redraws the status bar) and reloads the logger.
		/// An exception at any step skips the steps after it.
		/// </summary>
		public virtual void refreshPersonalOptions()
		{
			try
			{
				com.tormelin.TormeLinClientOptions options = com.tormelin.TormeLinClientOptions.getDefault();
				options.reloadIfNeeded();
				
				String showToolbarString = options.getOption("Workspace::Show Toolbars", TestMain.WS_OPTION_TRUE).Trim() ;
				String showStatusBarString = options.getOption("Workspace::Show StatusBar", TestMain.WS_OPTION_TRUE).Trim() ;
			
				this.showStatusBar (showStatusBarString.Equals(TestMain.WS_OPTION_TRUE)) ;
				this.showToolbar (showToolbarString.Equals (TestMain.WS_OPTION_TRUE)) ;

				// this will refresh the notifications based on new personal options
				this.m_nman.refreshTimers() ;

				this.resetAutoRefresh();

				com.elrevia.tormelin.gui.model.TormeLinLogger.getDefaultLogger().reload();
			}
			catch (System.Exception e)
			{
				// this can occur if tcmenu.txt is missing
			}
		}

		private void configureMenuBar()
		{
			this.configureMenuBar(false);
		}
		/// <summary>
		/// Update menus in the current context.
		/// </summary>
		public virtual void configureMenuBar(bool forceReconfig)
		{
			bool doConfig = false;
			if(m_mainMenu == null || forceReconfig)
				doConfig = true;
			else
			{
				// force reconfiguration for shortcuts
				bool menuShortcut = com.elrevia.tormelin.gui.model.action.DefaultMenus.getMenuIndex(3) >= 0 ;
				bool hasMDIMenu = menuShortcut ? true : false ;
				bool activeView = (this.getActiveView() != null) ;
				doConfig = (hasMDIMenu != activeView) ;
				// The Session and Difference menus of a compare/merge window, and the menus of the
				// window after one, are built whole.
				if (com.elrevia.tormelin.gui.model.action.DefaultMenus.getMenuIndex(com.elrevia.tormelin.gui.model.action.DefaultMenus.SESSION) >= 0 || this.getActiveView() is com.tormelin.viewcomparemerge.MergePreview)
					doConfig = true;
			}

			if(doConfig)
			{
				com.elrevia.tormelin.gui.model.ItemContainer selectedType = null ;
				com.elrevia.tormelin.gui.model.ItemContainer folderTree = null ;

				// With no active child, both containers stay null, so the main menu is built
				// without folder or item context.
				Form form = this.ActiveMdiChild ;
				if(form != null)
				{
					ViewComponent comp = (ViewComponent)form.Controls[0] ;
					selectedType = comp.getSelectedTypeViewer();
					folderTree = comp.getFolderTree() ;
					showD("Start: Active form is " + form.Name);
				}
				DotNetMenuBuilder mb = new DotNetMenuBuilder(this, new ErrorHandlerImpl(this));
				m_mainMenu = mb.startMainMenu();
				com.elrevia.tormelin.gui.model.action.DefaultMenus.configureMainMenu(mb, this, folderTree, selectedType) ;
				m_recentProjectsMenu = mb.getRecentProjectsMenu();
				// Walks the top-level items to the position reported for menu 3 and sets MdiList
				// on it, so WinForms lists the open child windows in that menu.
				if(com.elrevia.tormelin.gui.model.action.DefaultMenus.getMenuIndex(3) >= 0)
				{
					int i = 0 ;
					System.Collections.IEnumerator menuItemEnumerator = m_mainMenu.MenuItems.GetEnumerator();
					while(menuItemEnumerator.MoveNext())
					{
						if(i == com.elrevia.tormelin.gui.model.action.DefaultMenus.getMenuIndex(3))
						{
							MenuItem mi = (MenuItem)menuItemEnumerator.Current;
							showD("Setting mdi list");
							mi.MdiList = true;
							break ;
						}
						i++ ;
					}
				}
				// The menu is assigned only after it is fully built; enablement is refreshed after
				// that.
				this.Menu = m_mainMenu ;
				this.refreshMenuEnablement();
			}
			else
			{
				this.configureFolderMenu() ;
				this.configureItemMenu();
			}

			// Compares against the last entry of MdiChildren, so the first frame is activated only
			// once the last child is active.
			Form activeChild = this.ActiveMdiChild ;
			if(m_building && activeChild != null)
			{
				Form[] indexedMdiChild = this.MdiChildren ;

				if(activeChild == indexedMdiChild[indexedMdiChild.Length - 1])	
				{
					m_building = false;
					activateFirstFrame();
				}
			}

			showD("End: Active mdi child is " + ((activeChild != null)? activeChild.Name:"NULL")) ;
			activeChild = Form.ActiveForm ;
			showD("End: Active form is " + ((activeChild != null)? activeChild.Name:"NULL")) ;
		}

		/// <summary>
		/// Does nothing without an active child. Otherwise the form gets an empty MainMenu while
		/// the folder part of m_mainMenu is rebuilt from the active folder tree, and m_mainMenu is
		/// assigned back afterwards.
		/// </summary>
		private void configureFolderMenu()
		{
			com.elrevia.tormelin.gui.model.ItemContainer folderTree = null ;
			Form form = this.ActiveMdiChild ;
			if(form != null)
			{
				this.Menu = new MainMenu() ;
				ViewComponent comp = (ViewComponent)form.Controls[0] ;
				folderTree = comp.getFolderTree();
				DotNetMenuBuilder mb = new DotNetMenuBuilder(folderTree, new ErrorHandlerImpl(this));
				mb.configureMainMenu(m_mainMenu);
				com.elrevia.tormelin.gui.model.action.DefaultMenus.configureFolderMenu(mb) ;
				this.Menu = m_mainMenu ;
			}
		}

		/// <summary>
		/// reconfigures entire menu
		/// </summary>
		public virtual void reconfigureMenus()
		{
			this.configureMenuBar(true);
			this.recreatePopupMenus();
		}

		/// <summary>
		/// A merge preview's menus are always rebuilt whole, and that path refreshes enablement
		/// itself. Otherwise the item part of m_mainMenu is rebuilt from the selected type of the
		/// active child, with the same empty-menu swap as configureFolderMenu.
		/// </summary>
		private void configureItemMenu()
		{
			// A compare/merge window's Difference menu follows the selected type: its menus are
			// built whole.
			if (this.getActiveView() is com.tormelin.viewcomparemerge.MergePreview)
			{
				this.configureMenuBar(true);
				return;
			}
			com.elrevia.tormelin.gui.model.ItemContainer selectedType = null ;
			Form form = this.ActiveMdiChild ;
			if(form != null)
			{
				this.Menu = new MainMenu() ;
				ViewComponent comp = (ViewComponent)form.Controls[0] ;
				selectedType = comp.getSelectedTypeViewer();

				// Configure the menu.
				DotNetMenuBuilder mb = new DotNetMenuBuilder(selectedType, new ErrorHandlerImpl(this));
				mb.configureMainMenu(m_mainMenu);
				com.elrevia.tormelin.gui.model.action.DefaultMenus.configureItemMenu(mb, selectedType) ;
				this.Menu = m_mainMenu ;
			}

			// Enablement is refreshed even when there is no active child.
			this.refreshMenuEnablement() ;
		}

		public virtual void refreshMenuEnablement()
		{
			OpMenuItem.fixEnablement(m_mainMenu);
		}

		/// <summary>
		/// Removes the old toolbar, lazily creates the one shared builder, and starts a new
		/// toolbar. It fills the project toolbar between setChanging(true) and setChanging(false),
		/// then adds the toolbar to Controls whatever the preference; showToolbar decides
		/// afterwards.
		/// </summary>
		private void configureToolbar()
		{
			if(m_toolbar != null && this.Controls.Contains(this.m_toolbar))
				this.Controls.Remove(this.m_toolbar);

			if(m_toolbarBuilder == null)
				m_toolbarBuilder = new DotNetToolbarBuilder(this, m_handler) ;

			m_toolbar = m_toolbarBuilder.startToolbar();
			m_toolbar.setChanging(true) ;

			com.elrevia.tormelin.gui.model.action.DefaultToolbars.configureProjectToolbar(m_toolbarBuilder, this);

			m_toolbar.setChanging(false) ;

			this.refreshToolbarEnablement() ;
			this.Controls.Add(this.m_toolbar) ;
		}

		/// <summary>
		/// Needs m_toolbar and m_toolbarBuilder from configureToolbar. The item toolbar is filled
		/// for the active child's selected type, or for null when no child is active.
		/// </summary>
		private void configureItemToolbar()
		{
			com.elrevia.tormelin.gui.model.ItemContainer type = null ;
			Form form = this.ActiveMdiChild ;
			if(form != null)
			{
				ViewComponent comp = (ViewComponent)form.Controls[0] ;
				type = comp.getSelectedTypeViewer() ;
			}
			m_toolbar.setChanging(true) ;
			com.elrevia.tormelin.gui.model.action.DefaultToolbars.configureItemToolbar(m_toolbarBuilder, type) ;
			m_toolbar.setChanging(false) ;
			this.refreshToolbarEnablement() ;
		}

		private void refreshToolbarEnablement()
		{
			if(m_toolbar != null)
				m_toolbar.fixEnablement();
		}


		/// <summary>
		/// With an active view, sets user, server release, MPX status, refresh type, view
		/// configuration, process item and selection. With none, the whole bar is cleared.
		/// </summary>
		public virtual void updateStatusBar()
		{
			View view = this.getActiveView() ;
			if(view != null)
			{
				System.String userName = com.elrevia.tormelin.gui.model.SDKDisplayNames.getLoggedInUserName(view.getServer()) ;
				m_statusBar.setCurrentUser(userName) ;

				m_statusBar.setServerRelease(view.getServer()) ;
				m_statusBar.setMPXStatus(view.getServer()) ;
				m_statusBar.setMPXRefresh(this.m_autoRefresh.getRefreshType()) ;

				m_statusBar.setViewConfig(view);

				m_statusBar.setProcessItem(view);
				this.updateStatusBarSelection() ;
			}
			else
				m_statusBar.clear() ;
		}

		public virtual void updateStatusBarProcessItem()
		{
			View view = this.getActiveView() ;
			m_statusBar.setProcessItem(view) ;
		}

		/// <summary>
		/// Fills the selection text from three numbers: with 120 items, of which 3 are selected,
		/// the resource format receives 120, the type's display name and 3. A filter whose query
		/// has ID 7 sets the query flag and the name for 7; a filter with no query gives -1 and a
		/// cleared flag; no filter clears the query.
		/// </summary>
		public virtual void updateStatusBarSelection()
		{
			Form form = this.ActiveMdiChild ;
			if(form != null)
			{
				ViewComponent comp = (ViewComponent)form.Controls[0] ;
				ItemsPane itemTypeTab = comp.getSelectedTypeViewer() ;
				if(itemTypeTab != null)
				{
					int total = itemTypeTab.getAllItems().size();
					int selected = itemTypeTab.getItemSelection().size();
					System.String itemType = com.elrevia.tormelin.gui.model.SDKDisplayNames.getTypeDisplayName(itemTypeTab.getType()) ;
					m_statusBar.setSelectionInfo(Res.formatKey(ResIDs.VIEW_COMPONENT_STATUS_BAR_SELECTION_INFO, new System.Object[]{new java.lang.Integer(total), itemType, new java.lang.Integer(selected)})) ;
					com.tormelin.Filter filter = itemTypeTab.getFilter() ;
					if(filter == null)
						m_statusBar.setQuery(false, null) ;
					else
					{
						int queryID = (filter.getQuery() != null)? filter.getQuery().getID():-1 ;
						m_statusBar.setQuery(queryID != -1, itemTypeTab.getQueryName(queryID));
					}
				}
			}
		}

		public virtual void resetAutoRefresh()
		{
			this.m_autoRefresh.resetCounters();
			this.updateStatusBar() ;
		}

		/// <summary>
		/// Int32.Parse throws on a missing edge option, since the default there is null, so any
		/// missing edge falls to the catch and the 800x600 centred default. The saved screen name
		/// must equal the DeviceName of a current screen. Otherwise the default is used as well.
		/// </summary>
		private void setWindowPosition()
		{
			bool userPosition = false ;
			try
			{
				com.tormelin.TormeLinClientOptions options = com.tormelin.TormeLinClientOptions.getDefault();
				options.reloadIfNeeded();
				int top = System.Int32.Parse (options.getOption("UIShell::Application\\Window State\\Top", null));
				int bottom = System.Int32.Parse (options.getOption("UIShell::Application\\Window State\\Bottom", null));
				int left = System.Int32.Parse (options.getOption("UIShell::Application\\Window State\\Left", null));
				int right = System.Int32.Parse (options.getOption("UIShell::Application\\Window State\\Right", null));
				bool maximized = options.getOption("UIShell::Application\\Window State\\Maximized", "0").Equals(TestMain.WS_OPTION_TRUE);
				System.String deviceName = options.getOption("UIShell::Application\\Window State\\Screen", TestMain.EMPTY_STRING);
				Screen[] screens = Screen.AllScreens ;
				bool foundDevice = false ;
				for(int i = 0; i < screens.Length; i++)
					if(screens[i].DeviceName.Equals(deviceName))
				{
					foundDevice = true ;
					break ;
				}

				if(foundDevice)	
				{
					// When maximized, only Top and Left are restored and the saved size is not
					// applied.
					if (maximized == true)
					{
						this.WindowState = FormWindowState.Maximized;
						this.StartPosition = FormStartPosition.Manual;
						this.Top = top ;
						this.Left = left ;
						userPosition = true ;
					}
					else
					{
						this.StartPosition = FormStartPosition.Manual;
						this.Top = top ;
						this.Left = left ;
						//size
						this.ClientSize = new System.Drawing.Size (right - left, bottom - top)  ;
						userPosition = true ;
					}
				}
			}
			catch (System.Exception e)
			{
				Debug.debug("problem reading window pos: " + e);
			}
			if(userPosition == false)
			{
				this.Size = new System.Drawing.Size(800, 600) ;
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen ;
			}
		}

		/// <summary>
		/// Matches by reference and returns the first child whose component holds this exact view
		/// object, or null.
		/// </summary>
		public virtual ViewComponent findViewComponent(com.tormelin.View view)
		{
			Form[] forms = this.MdiChildren ;
			if(forms != null)
			{
				for(int i = 0; i < forms.Length; i++)
				{
					ViewComponent vc = (ViewComponent)forms[i].Controls[0] ;
					if(vc.getView() == view)
						return vc ;
				}
			}
			return null ;
		}


		// Used to retrieve all views in the desktop context.
		public virtual com.tormelin.View[] getViews()
		{
			java.util.Vector views = new java.util.Vector() ;

			Form[] forms = this.MdiChildren ;
			if(forms != null)
			{
				for(int i = 0; i < forms.Length; i++)
				{
					ViewComponent vc = (ViewComponent)forms[i].Controls[0] ;
					views.addElement(vc.getView()) ;
				}
			}

			int size = views.size() ;
			com.tormelin.View[] returnView = new com.tormelin.View[size] ;
			views.copyInto(returnView) ;

			return returnView ;
		}

		// Used to retrieve all related views in the desktop context.
		public virtual com.tormelin.View[] getRelatedActiveViews(com.tormelin.View view)
		{
			java.util.Vector views = new java.util.Vector() ;

			if(view != null)
			{
				com.tormelin.Server viewSiteId = view.getServer() ;
				com.tormelin.View[] checkView = this.getViews() ;
				for(int i = 0; i < checkView.Length; i++)
					if(view.isEqualTo(checkView[i]) == false
						&& viewSiteId == checkView[i].getServer()
						&& this.isInList(checkView[i], views) == false)
					views.addElement(checkView[i]) ;
				
			}

			int size = views.size() ;
			com.tormelin.View[] returnView = new com.tormelin.View[size] ;
			views.copyInto(returnView) ;

			return returnView ;
		}

		/// <summary>
		/// Views whose server is not logged on keep their popup menus as they are.
		/// </summary>
		private void recreatePopupMenus()
		{
			Form[] forms = this.MdiChildren ;
			if(forms != null)
			{
				for (int i = 0 ; i < forms.Length ; i++)
				{
					ViewComponent comp = (ViewComponent)forms[i].Controls[0] ;
					View view = comp.getView() ;
					if (view.getServer().isLoggedOn() == false)
					{
						continue;
					}
					comp.recreatePopupMenus();
				}
			}
		}

		/// <summary>
		/// Linear search using isEqualTo; a null view is never found.
		/// </summary>
		private bool isInList(com.tormelin.View viewA, java.util.Vector views)
		{
			if(viewA != null)
			{
				for(int i = 0; i < views.size(); i++)
				{
					com.tormelin.View viewB = (com.tormelin.View)views.elementAt(i) ;
					if(viewA.isEqualTo(viewB))
						return true ;
				}
			}
			return false ;
		}

		/// <summary>
		/// The container reports only the view; type, folder, filter and selection are null.
		/// navigate on it therefore only shows the view.
		/// </summary>
		public virtual com.elrevia.tormelin.gui.model.ShortcutContainer getShortcutContainer(com.tormelin.View view)
		{
			ViewComponent comp = this.findViewComponent(view) ;
			return new TestMain.ViewShortcutContainer(this, comp);
		}

		/// <summary>
		/// The body is empty, so every debug trace passed here produces no output.
		/// </summary>
		private static void showD(String s) {
		}

		/// <summary>
		/// Each call creates a new maximized child window, even for a view that is already shown.
		/// The ViewComponent goes in Tag and as the only control, so Controls[0] lookups find it.
		/// The server registration is made against the form, and the view is added to the
		/// recent-projects menu after the window is shown.
		/// </summary>
		public virtual void showView(View view)
		{
			this.SuspendLayout() ;
			Form form = new Form() ;
			form.MdiParent = this;
			form.Size = new System.Drawing.Size(750, 550) ;
			form.Icon = System.Drawing.Icon.FromHandle(new System.Drawing.Bitmap (IconCache.getIcon(com.elrevia.tormelin.gui.view.ApplicationIcon.getMDIIcon())).GetHicon());
			form.Closed += new System.EventHandler(this.mdi_closed);
			form.FormClosing += new FormClosingEventHandler(this.mdi_closing);
			form.SuspendLayout();
			System.String viewTitle = com.elrevia.tormelin.gui.model.SDKDisplayNames.getViewTitle(view) ;
			form.Name = viewTitle;
			form.Text = viewTitle ;
			ViewComponent vc = new ViewComponent() ;
			// Mono disposes a closed MDI child, emptying its controls, before Closed runs
			// cleanupForm, so the form also keeps its component here.
			form.Tag = vc;
			vc.setView(view) ;
			vc.setProcessItemContext(this) ;
			vc.addDesktopOperationListener(new TestMain.DesktopOperationHandler(this));
			vc.addStatusBarListener(new TestMain.StatusBarHandler(this));
			vc.Dock = System.Windows.Forms.DockStyle.Fill ;
			// Clearing first makes the ViewComponent Controls[0], the position every other method
			// reads.
			form.Controls.Clear();
			form.Controls.Add(vc);
			// A compare/merge session knows the window that shows it.
			if (view is com.tormelin.viewcomparemerge.MergePreview)
				com.elrevia.tormelin.gui.model.action.VCMSessionData.getData(((com.tormelin.viewcomparemerge.MergePreview) view).getSession()).m_frame = form;
			form.WindowState = System.Windows.Forms.FormWindowState.Maximized ;
			com.elrevia.tormelin.gui.model.ServerConnectionsModel servers = com.elrevia.tormelin.gui.model.ServerConnectionsModel.getDefault();
			servers.register(view.getServer(), form);
			this.m_nman.notifyView(view) ;
			//needed refresh views here
			this.m_autoRefresh.changeRefreshType(view) ;
			form.ResumeLayout(true) ;
			form.Show() ;
			this.ResumeLayout(true) ;

			DotNetMenuBuilder mb = new DotNetMenuBuilder(this, new ErrorHandlerImpl(this));
			mb.configureMenu(m_recentProjectsMenu);
			com.elrevia.tormelin.gui.model.action.DefaultMenus.addRecentProject(mb, this, view) ;
		}

		/// <summary>
		/// Always opens a new window for the container's view through showView. When a type is
		/// given, it finds that view's window and applies the tab, view type, folder, scope, filter
		/// and item selection in that order.
		/// </summary>
		public virtual void navigate(com.elrevia.tormelin.gui.model.ShortcutContainer container, bool editItems)
		{
			this.showView(container.getView()) ;

			com.tormelin.Type type = container.getType() ;
			if(type != null)
			{
				Form form = null;
				if(container.getView() == this.getActiveView())
					form = this.ActiveMdiChild ;
				else
				{
					// Find the associated Form.
					Form[] forms = this.MdiChildren ;
					// Matches by view reference; when no child holds it, form stays null and no
					// scope is applied.
					for (int i = 0 ; i < forms.Length ; i++)
					{
						ViewComponent comp = (ViewComponent)forms[i].Controls[0] ;
						if(comp.getView() == container.getView())
						{
							form = forms[i] ;
							break ;
						}
					}
				}

				if(form != null)
				{
					// we have a form, try to set scope info
					ViewComponent comp_srch = (ViewComponent)form.Controls[0] ;
					
					comp_srch.selectComponentTab(type);
					comp_srch.setComponentViewType(type, container.getViewType());
					com.tormelin.Folder folder = container.getFolder() ;
					if(folder != null)
						comp_srch.setCurrentFolder(folder) ;
					comp_srch.setFullScope(type, container.isFullScope());
					com.tormelin.Filter filter = container.getFilter() ;
					if(filter != null)
						comp_srch.setCurrentFilter(type, filter) ;
					com.elrevia.tormelin.gui.model.IViewMembers items = container.getSelectedItems() ;
					if(items != null)
					{
						// select items in viewer
						comp_srch.selectItems(items);

						// show all the elements
						if(comp_srch.getSelectedItems(type).size() != items.size() && filter == null)
						{
							if(comp_srch.showAllItems(type))	// attempt to show items not visible in view
								comp_srch.selectItems(items) ;								
							else
								com.elrevia.tormelin.gui.model.UserInput.showWarning(this.m_handler, Res.getString(ResIDs.SHOW_ALL_FILTER_NOT_FOUND_MSG)) ;
						}

						// Audit items are selected but never opened for editing.
						if(type is com.tormelin.Audit.Type == false)
						{
							// edit items if requested
							if(editItems)
								com.elrevia.tormelin.gui.model.ItemEditorManager.editItems(this, items, 0, false);
						}
					}
				}
			}
		}

		/// <summary>
		/// Cleanup runs before Dispose because cleanupForm reads the form's Tag and view. The form
		/// is hidden and detached from the MDI parent before disposal.
		/// </summary>
		public virtual void closeActiveView()
		{
			this.SuspendLayout() ;
			Form form = this.ActiveMdiChild ;
			if(form != null)
			{
				// Cleanup.
				this.cleanupForm(form);

				// Hide the form until disposed.
				form.Visible = false ;
				form.MdiParent = null ;
				form.Dispose() ;
				// Mono raises no MdiChildActivate when the last child goes, so the menus and the
				// status bar are brought up to date here.
				if (this.ActiveMdiChild == null)
					this.activeFormChanged();
			}
			this.ResumeLayout(true) ;
		}

		/// <summary>
		/// Closes every child whose view uses this exact Server object. Each one is cleaned up,
		/// hidden, detached and disposed inside one Suspend/ResumeLayout pair, and afterwards the
		/// server is removed from auto-refresh in any case.
		/// </summary>
		public virtual void closeRelatedViews(com.tormelin.View view)
		{
			if(view != null)
			{
				com.tormelin.Server server = view.getServer() ;
				com.elrevia.tormelin.gui.model.ServerConnectionsModel servers = com.elrevia.tormelin.gui.model.ServerConnectionsModel.getDefault();
				// The server is dropped from the connection model, with its cached log-on, before
				// the windows close: releasing the last window replaces the server object, which
				// removeServer would then no longer find.
				servers.removeServer(server) ;

				Form[] forms = this.MdiChildren ;
				// Check if related viewer is in mdi children.
				if(forms != null)
				{
					// Because the mdi children automatically resize as the active form
					// is disposed we need to encapsulate all calls to form.Dispose in a 
					// SuspendLayout() and ResumeLayout().
					this.SuspendLayout() ;
					for(int i = 0; i < forms.Length; i++)
					{
						ViewComponent vc = (ViewComponent)forms[i].Controls[0] ;
						View viewA = vc.getView() ;
						if(viewA.getServer() == server)
						{
							// Cleanup.
							this.cleanupForm(forms[i]);

							// Hide the form until disposed.
							forms[i].Visible = false ;
							forms[i].MdiParent = null ;
							forms[i].Dispose() ;
						}
					}
					// As in closeActiveView: no MdiChildActivate comes when the last child goes.
					if (this.ActiveMdiChild == null)
						this.activeFormChanged();
					// Layout the form after child is disposed.
					this.ResumeLayout(false) ;
				}
				//Remove server from auto refresh
				m_autoRefresh.removeMPXServerListener(server);
			}
		}

		/// <summary>
		/// Acts only when both views are non-null and they differ by Equals or by configuration.
		/// The current window then switches to the new view. The selected type, its filter and view
		/// type, and the details pane are kept across the switch.
		/// </summary>
		public virtual void setActiveView(View view)
		{
			View activeView = this.getActiveView() ;
			if(activeView != null && view != null)
			if(activeView.Equals(view) == false
				|| activeView.getConfiguration().Equals(view.getConfiguration()) == false)
			{
				Form form = this.ActiveMdiChild ;
				if(form != null)
				{
					ViewComponent viewComponent = (ViewComponent)form.Controls[0] ;

					// Store the selected filter and type and pane before saving user settings.
					com.tormelin.Filter filter = null ;
					com.tormelin.Type selectedType = null ;
					System.String selectedDetailsPane = null ;
					int viewType = 0 ;
					if(viewComponent != null)
					{
						// select the type
						selectedType = viewComponent.getSelectedType();
						selectedDetailsPane = viewComponent.getSelectedDetailsPane() ;
						if(selectedType != null)
						{
							// select the filter
							filter = viewComponent.getCurrentFilter(selectedType) ;
							viewType = viewComponent.getComponentViewType(selectedType) ;
						}
					}

					// save user settings before switching projects
					viewComponent.saveUserSettings();

					viewComponent.setView(view) ;

					// Restore selected query filter.
					if(viewComponent != null)
					{
						if(selectedType != null)
						{
							viewComponent.selectComponentTab(selectedType);
							viewComponent.setComponentViewType(selectedType, viewType) ;
						}
						if(filter != null && selectedType != null)	// it will attempt to set the filter exactly as is
							viewComponent.setCurrentFilter(selectedType, filter);
						if(selectedDetailsPane != null)
							viewComponent.setSelectedDetailsPane(selectedDetailsPane);
					}
					
					System.String viewTitle = com.elrevia.tormelin.gui.model.SDKDisplayNames.getViewTitle(view) ;
					form.Name = viewTitle;
					form.Text = viewTitle ;
					// Notifications are attached to the new view before those of the old view are
					// disposed.
					this.m_nman.notifyView(view) ;
					this.m_nman.disposeView(activeView);

					DotNetMenuBuilder mb = new DotNetMenuBuilder(this, new ErrorHandlerImpl(this));
					mb.configureMenu(m_recentProjectsMenu);
					com.elrevia.tormelin.gui.model.action.DefaultMenus.replaceRecentProject(mb, this, activeView, view) ;

					// The active child is still the same form, so no MdiChildActivate fires; this
					// call brings the menus, toolbar and status bar up to date for the new view.
					this.activeFormChanged();
				}
			}
		}

		public virtual View getActiveView()
		{
			Form form = this.ActiveMdiChild ;
			if(form != null)
			{
				ViewComponent viewComponent = (ViewComponent)form.Controls[0] ;
				return viewComponent.getView() ;
			}

			return null ;
		}

		public virtual void removeRecentProject(com.tormelin.Project project)
		{
			DotNetMenuBuilder mb = new DotNetMenuBuilder(this, new ErrorHandlerImpl(this));
			mb.configureMenu(m_recentProjectsMenu) ;
			com.elrevia.tormelin.gui.model.action.DefaultMenus.removeRecentProject(mb, this, project) ;
		}

		public virtual void removeRecentProject(com.elrevia.tormelin.gui.model.RecentProjectItem recentProjectItem)
		{
			DotNetMenuBuilder mb = new DotNetMenuBuilder(this, new ErrorHandlerImpl(this));
			mb.configureMenu(m_recentProjectsMenu) ;
			com.elrevia.tormelin.gui.model.action.DefaultMenus.removeRecentProject(mb, this, recentProjectItem) ;
		}

		#region Implementation of TormeLinDesktopUI.Desktop

		/// <summary>
		/// Only the "Content" perspective is supported, and it gives the active component; any
		/// other ID gives null.
		/// </summary>
		public virtual ViewComponent selectViewComponent(String perspectiveID)
		{
			// NOTE: for now, we only return active viewcomponent
			if (!"Content".Equals(perspectiveID)) {
				// invalid for now
				return null;
			} 

			return getActiveViewComponent();
		}

		/// <summary>
		/// The ID is not used. The window holding this exact view object is selected, which
		/// activates it, and its component is returned, or null when no window holds the view.
		/// </summary>
		public virtual ViewComponent selectViewComponent(View view, String ID)
		{
			ViewComponent viewComponent = null;
			Form[] forms = this.MdiChildren ;
			if(forms != null)
			{
				for (int i = 0 ; i < forms.Length ; i++)
				{
					ViewComponent vc = (ViewComponent)forms[i].Controls[0] ;
					if(vc.getView() == view)
					{
						forms[i].Select() ;
						viewComponent = vc;
						break ;
					}
				}
			}

			return viewComponent;
		}
	
		/**
		 * Get the active view component.
		 * @return the current <code>ViewComponent</code> instance.
		 */
		public virtual ViewComponent getActiveViewComponent()
		{
			Form form = this.ActiveMdiChild ;
			if(form != null)
			{
				ViewComponent comp = (ViewComponent)form.Controls[0] ;
				return comp ;
			}
			return null ;
		}
	
		/**
		 * Return the ViewComponent associated with a <code>View</code>.
		 * @param view an <code>View</code> instance.
		 * @return the <code>ViewComponent</code> instance associated with <code>View</code>.
		 */
		public virtual ViewComponent getViewComponent(View view)
		{
			Form[] forms = this.MdiChildren ;
			if(forms != null)
			{
				for(int i = 0; i < forms.Length; i++)
				{
					ViewComponent comp = (ViewComponent)forms[i].Controls[0] ;
					if(comp.getView() == view)
						return comp ;
				}
			}
			return null ;
		}
	
		/**
		 * Refresh the current active <code>View</code>.
		 * @param fullRefresh flag to indicate a full refresh.
		 * @param collapse flag to indicate whether to collapse.
		 */
		public virtual void refreshActiveView(bool fullRefresh, bool collapse, bool scrollToItem)
		{
			Form form = this.ActiveMdiChild ;
			if(form != null)
			{
				ViewComponent comp = (ViewComponent)form.Controls[0] ;
	
				if(fullRefresh)
				{
					comp.fullRefresh() ;
					System.String viewTitle = com.elrevia.tormelin.gui.model.SDKDisplayNames.getViewTitle(comp.getView()) ;
					form.Name = viewTitle;
					form.Text = viewTitle ;
					this.updateStatusBar() ;
				}
				else
					comp.componentRefresh(collapse, scrollToItem) ;
			}
		}
	
		/// <summary>
		/// Scrolls to the item by default.
		/// </summary>
		public virtual void refreshActiveView(bool fullRefresh, bool collapse)
		{
			this.refreshActiveView(fullRefresh, collapse, true) ;
		}
	
		/**
		 * Arrange the desktop mdi forms.
		 * @param arrangement of the mdi forms.
		 */
		public virtual void arrangeDesktop(int arrangement)
		{
			switch(arrangement)
			{
				case 0:
					this.LayoutMdi(System.Windows.Forms.MdiLayout.Cascade) ;
					break ;
				case 1:
					this.LayoutMdi(System.Windows.Forms.MdiLayout.TileHorizontal) ;
					break ;
				case 2:
					this.LayoutMdi(System.Windows.Forms.MdiLayout.TileVertical) ;
					break ;
				case 3:
					this.LayoutMdi(System.Windows.Forms.MdiLayout.ArrangeIcons) ;
					break ;
			}
		}

		public virtual int getItemToolLocation()
		{
			return com.elrevia.tormelin.gui.model.ExtraPersonalOptions.getEmbeddedFileCompareLocation() ;
		}

		public virtual String getItemToolID()
		{
			return com.elrevia.tormelin.gui.model.ExtraPersonalOptions.getEmbeddedItemToolSelection() ;
		}

		/// <summary>
		/// Saves settings for every open child window, in MdiChildren order.
		/// </summary>
		public virtual void saveUserSettings()
		{
			Form[] forms = this.MdiChildren ;
			if(forms != null)
			{
				for(int i = 0; i < forms.Length; i++)
				{
					ViewComponent comp = (ViewComponent)forms[i].Controls[0] ;
					comp.saveUserSettings();
				}
			}
		}
	
		#endregion

		/// <summary>
		/// Caches one Boolean per Server object. The first query asks the server's administration
		/// for create-project permission, and later queries reuse the stored answer without asking
		/// again.
		/// </summary>
		private java.util.HashMap newProjectPermissions ;
		public virtual bool hasNewProjectPermissionForServer(com.tormelin.Server server)
		{
			if (newProjectPermissions.containsKey(server) == false)
			{
				com.tormelin.ServerAdministration sa = server.getAdministration() ;
				bool permission = sa.hasPermissions(new com.tormelin.PermissionCollection(com.tormelin.Permission.SERVER_CREATE_PROJECT)) ;
				newProjectPermissions.put(server, new java.lang.Boolean(permission));
			}
			return ((java.lang.Boolean)(System.Object)newProjectPermissions.get(server)).booleanValue();
		}

		/// <summary>
		/// Opens the command-line shortcut with the given credentials. After the operation, the
		/// shortcut is cleaned up, and the process exits with 1 if the open did not succeed. An
		/// exception is reported and cleaned up but does not end the process.
		/// </summary>
		public class ShortcutOpener : java.lang.Runnable{
			private com.elrevia.tormelin.gui.TestMain owner = null;
			public readonly bool editItems;
			public readonly System.String password;
			public readonly java.io.File shortcut;
			public readonly System.String username;
			public virtual void run()
			{
				try
				{
					com.elrevia.tormelin.gui.model.ShortcutContext shortcutStore = new TestMain.ShortcutOpener.ShortcutServerContext(this);
					com.elrevia.tormelin.gui.model.action.ProjectOpenShortcutOp operate = new com.elrevia.tormelin.gui.model.action.ProjectOpenShortcutOp();
					operate.setShortcutFile(this.shortcut);
					operate.setShortcutContext(shortcutStore);
					operate.setEditItems(this.editItems);
				
					operate.performAction( this.owner, this.owner.m_handler, new com.elrevia.tormelin.gui.model.action.DefaultOperationLoggingContext());
					this.owner.cleanupShortcut(this.shortcut);
					if (!operate.getSucceeded())
						java.lang.System.exit(1);
				}
				catch (System.Exception e)
				{
					this.owner.m_handler.handleError(null, null, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e), null, null, 0, 0, 1);
					this.owner.cleanupShortcut(this.shortcut);
				}
			}

			public ShortcutOpener(TestMain owner, System.String username, System.String password, java.io.File shortcut, bool editItems) : base()
			{
				this.owner = owner;
				this.username = username;
				this.password = password;
				this.shortcut = shortcut;
				this.editItems = editItems;
			}

			/// <summary>
			/// Logs on to each server named in the shortcut using the command-line username and
			/// password. The log-on dialog is always shown when more than one connection to that
			/// server already exists. It offers no multiple-open manager and is marked as not a
			/// workspace shortcut.
			/// </summary>
			public class ShortcutServerContext : com.elrevia.tormelin.gui.model.ShortcutContext{
				private TestMain.ShortcutOpener opener = null;
				public virtual com.tormelin.Server getServer(com.tormelin.ServerInfo info)
				{
					com.elrevia.tormelin.gui.model.ServerConnectionsModel models = com.elrevia.tormelin.gui.model.ServerConnectionsModel.getDefault();
					int connections = models.numConnections(info, false);
					com.elrevia.tormelin.gui.model.LogOnContext loc = new com.elrevia.tormelin.gui.model.LogOnContext();

					loc.setServerInfo(info);
					loc.setAuthenticator(new TormeLinAuthenticator(this.opener.owner));
					loc.setUserName(this.opener.username);
					loc.setPassword(this.opener.password);
					loc.setPasswordChooser(new TormeLinPasswordChooser(this.opener.owner));
					loc.setAlwaysShow(connections > 1);
					loc.setForceUserLogon(true);
					loc.setErrorHandler(this.opener.owner.m_handler);
					return models.logOn(loc);
				}
	
				public virtual com.elrevia.tormelin.gui.model.MultipleOpenMgr getMultipleOpenMgr()
				{
					return null;
				}
	
				public virtual bool isWorkspaceShortcut()
				{
					return false;
				}

				public ShortcutServerContext(TestMain.ShortcutOpener opener) : base()
				{
					this.opener = opener;
				}
			}
		}

		/// <summary>
		/// Runs the URL open operation on the owner with the owner's error handler.
		/// </summary>
		public class UrlOpener : java.lang.Runnable{
			private com.elrevia.tormelin.gui.TestMain owner = null;
			public readonly System.String url;
			public virtual void run()
			{
				com.elrevia.tormelin.gui.model.action.OpenURLOp operate = new com.elrevia.tormelin.gui.model.action.OpenURLOp(url, false);
				operate.performAction(this.owner, this.owner.m_handler, new com.elrevia.tormelin.gui.model.action.DefaultOperationLoggingContext());
			}

			public UrlOpener(TestMain owner, System.String url) : base()
			{
				this.owner = owner;
				this.url = url;
			}
		}

		/// <summary>
		/// Opens saved workspace files, numbered from 1. Each number tries the .stx file first and
		/// then the compare/merge session suffix, and stops at the first number with neither. With
		/// Workspace1.stx and Workspace2 as a session file present and 3 missing, two files open
		/// and 4 is never tried. A failure on one file is reported and the loop goes on.
		/// </summary>
		public class WorkspaceRestorer : java.lang.Runnable{
			private TestMain owner = null;
			public readonly ErrorHandlerImpl errorHandler;
			public readonly java.io.File directory;
			public virtual void run()
			{
				int wsCounter = 1;
				bool loadSuccess = true;
				// One manager is shared by every file in this restore through each
				// WorkspaceServerContext.
				com.elrevia.tormelin.gui.model.MultipleOpenMgr mgr = new com.elrevia.tormelin.gui.model.MultipleOpenMgr();
				while (loadSuccess)
				{
					java.io.File shortcut = new java.io.File(this.directory, TestMain.WORKSPACE_FILE_NAME_PREFIX + wsCounter + TestMain.WORKSPACE_FILE_NAME_SUFFIX);
					// Exit saves a compare/merge session's window under its number as a .vcms file.
					if (!shortcut.isFile())
						shortcut = new java.io.File(this.directory, TestMain.WORKSPACE_FILE_NAME_PREFIX + wsCounter + com.elrevia.tormelin.gui.model.Shortcut.VCM_LOCAL_SESSION_SUFFIX);
					if (shortcut.isFile())
					{
						try
						{
							com.elrevia.tormelin.gui.model.ShortcutContext shortcutStore = new TestMain.WorkspaceRestorer.WorkspaceServerContext(this, mgr);
							com.elrevia.tormelin.gui.model.action.ProjectOpenShortcutOp opShortcut = new com.elrevia.tormelin.gui.model.action.ProjectOpenShortcutOp();
							opShortcut.setShortcutFile(shortcut);
							opShortcut.setShortcutContext(shortcutStore);
							opShortcut.setEditItems(false);
							opShortcut.performAction(this.owner, this.errorHandler, new com.elrevia.tormelin.gui.model.action.DefaultOperationLoggingContext());
						}
						catch (System.Exception e)
						{
							this.errorHandler.handleError(null, null, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e), null, null, 0, 0, 1);
						}
					}
					else
					{
						loadSuccess = false;
					}
					wsCounter++;
				}

				TestMain.showD("Shortcuts opened");
			}

			public WorkspaceRestorer(TestMain owner, java.io.File directory, ErrorHandlerImpl errorHandler) : base()
			{
				this.owner = owner;
				this.directory = directory;
				this.errorHandler = errorHandler;
			}

			/// <summary>
			/// Like ShortcutServerContext, but it passes no username or password and reports
			/// through the restorer's handler. It returns the shared open manager and marks the
			/// shortcut as a workspace shortcut.
			/// </summary>
			public class WorkspaceServerContext : com.elrevia.tormelin.gui.model.ShortcutContext{
				private TestMain.WorkspaceRestorer restorer = null;
				public readonly com.elrevia.tormelin.gui.model.MultipleOpenMgr openManager;
				public virtual com.tormelin.Server getServer(com.tormelin.ServerInfo info)
				{
					com.elrevia.tormelin.gui.model.ServerConnectionsModel models = com.elrevia.tormelin.gui.model.ServerConnectionsModel.getDefault();
					int connections = models.numConnections(info, false);
					com.elrevia.tormelin.gui.model.LogOnContext loc = new com.elrevia.tormelin.gui.model.LogOnContext();

					loc.setServerInfo(info);
					loc.setAuthenticator(new TormeLinAuthenticator(this.restorer.owner));
					loc.setPasswordChooser(new TormeLinPasswordChooser(this.restorer.owner));
					loc.setAlwaysShow(connections > 1);
					loc.setForceUserLogon(true);
					loc.setErrorHandler(this.restorer.errorHandler);
					return models.logOn(loc);
				}
	
				public virtual com.elrevia.tormelin.gui.model.MultipleOpenMgr getMultipleOpenMgr()
				{
					return this.openManager;
				}
	
				public virtual bool isWorkspaceShortcut()
				{
					return true;
				}

				public WorkspaceServerContext(TestMain.WorkspaceRestorer restorer, com.elrevia.tormelin.gui.model.MultipleOpenMgr openManager) : base()
				{
					this.restorer = restorer;
					this.openManager = openManager;
				}
			}
		}

		/// <summary>
		/// Selects whatever is MdiChildren[0] when it runs; the check for at least two children was
		/// made when it was queued.
		/// </summary>
		public class FirstFrameActivator : java.lang.Runnable{
			private com.elrevia.tormelin.gui.TestMain owner = null;
			public virtual void run()
			{
				TestMain.showD("ActivateFirstFrame");
				Form form = this.owner.MdiChildren[0];
				TestMain.showD("Activating form " + form.Name);

				form.Select();
			}

			public FirstFrameActivator(TestMain owner) : base()
			{
				this.owner = owner;
			}
		}

		/// <summary>
		/// Sleeps 2000 ms on its own thread, and an interrupted sleep still goes on to close the
		/// splash screen.
		/// </summary>
		public class SplashScreenCloser : java.lang.Runnable{
			private com.elrevia.tormelin.gui.TestMain owner = null;
			public readonly com.elrevia.tormelin.gui.SplashScreen splashScreen;
			public virtual void run()
			{
				try
				{
					java.lang.Thread.sleep(2000L);
				}
				catch (System.Exception e)
				{
				}
				// The form belongs to the UI thread, so it is hidden and disposed there.
				this.splashScreen.BeginInvoke((System.Windows.Forms.MethodInvoker) delegate {
				this.splashScreen.Visible = false;
				this.splashScreen.Dispose();
				});
			}

			public SplashScreenCloser(TestMain owner, SplashScreen splashScreen) : base()
			{
				this.owner = owner;
				this.splashScreen = splashScreen;
			}
		}

		/// <summary>
		/// Wraps only a view; every other accessor returns null, false or 0, so navigation through
		/// it sets no scope.
		/// </summary>
		public class ViewShortcutContainer : com.elrevia.tormelin.gui.model.ShortcutContainer{
			private TestMain owner = null;
			public readonly ViewComponent viewComponent;
			public virtual com.tormelin.View getView()
			{
				return this.viewComponent.getView();
			}
	
			public virtual com.tormelin.Type getType()
			{
				return null;
			}
	
			public virtual com.tormelin.Folder getFolder()
			{
				return null;
			}
	
			public virtual bool isFullScope()
			{
				return false;
			}
	
			public virtual int getViewType()
			{
				return 0;
			}
	
			public virtual com.tormelin.Filter getFilter()
			{
				return null;
			}
	
			public virtual com.elrevia.tormelin.gui.model.IViewMembers getSelectedItems()
			{
				return null;
			}
	
			public virtual com.tormelin.Filter getCPFilter()
			{
				return null;
			}
	
			public virtual System.String getSelectedViewer()
			{
				return null;
			}

			public ViewShortcutContainer(TestMain owner, ViewComponent viewComponent) : base()
			{
				this.owner = owner;
				this.viewComponent = viewComponent;
			}
		}

		/// <summary>
		/// A type change updates the item menu, item toolbar and selection text. A view change runs
		/// the full activeFormChanged. An item change only refreshes menu and toolbar enablement
		/// and the selection text, without rebuilding anything.
		/// </summary>
		public class DesktopOperationHandler : com.elrevia.tormelin.gui.model.DesktopOperationListener{
			private TestMain owner = null;
			public virtual void activeTypeChanged()
			{
				owner.configureItemMenu() ;
				owner.configureItemToolbar() ;
				owner.updateStatusBarSelection();

			}
	
			public virtual void activeViewChanged()
			{
				owner.activeFormChanged() ;
			}
	
			public virtual void activeItemChanged()
			{
				owner.refreshMenuEnablement() ;
				owner.refreshToolbarEnablement() ;
				owner.updateStatusBarSelection();
			}

			public DesktopOperationHandler(TestMain owner) : base()
			{
				this.owner = owner;
			}
		}

		/// <summary>
		/// A data change redraws the whole status bar; a process-item change updates only that
		/// field.
		/// </summary>
		public class StatusBarHandler : com.elrevia.tormelin.gui.model.StatusBarListener{
			private TestMain owner = null;
			public virtual void statusBarDataChanged()
			{
				this.owner.updateStatusBar();
			}
	
			public virtual void statusBarProcessItemChanged()
			{
				this.owner.updateStatusBarProcessItem();
			}

			public StatusBarHandler(TestMain owner) : base()
			{
				this.owner = owner;
			}
		}
	} // end of class TestMain
} // end of namespace com.elrevia.tormelin.gui
