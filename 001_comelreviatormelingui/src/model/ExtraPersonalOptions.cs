/*
 * Reads and writes per-user client settings through TormeLinClientOptions, a string key/value
 * store, and turns them into booleans, integers, rectangles and name lists for the desktop UI.
 * Booleans are stored as "1" and "0", and lists as comma-separated text. Each key is built by one
 * of the private key helpers, so a getter and its setter agree only while they use the same
 * helper. Per-type settings pass the type name through makeServerSpecificKey and then getTypeKey,
 * which gives custom components on a connected server a key of their own per repository.
 * Workspace-wide settings take the default options object, call reloadIfNeeded, then read, or
 * write and save, logging any exception and falling back to a default. One value, the
 * deleted-file-status flag, is held in a static cache that is filled on first use or by an
 * explicit call.
 */
#pragma warning disable 108,162
using System;
namespace com.elrevia.tormelin.gui.model
{
	public partial class ExtraPersonalOptions
	{
		/// <summary>
		/// Sets the logger and the readonly key strings. cached starts false, so the first
		/// getShowDeletedFileStatuses call reads the options store instead of returning the initial
		/// false in cachedShowDeletedFileStatus.
		/// </summary>
		static ExtraPersonalOptions()
		{
			m_logger = com.elrevia.sequoia.LogFactory.getLogger(@"com.elrevia.tormelin.gui.model.ExtraPersonalOptions");
			FOLDER_SHOW_NIV_FOLDERS_BY_DEFAULT = "Folder::ShowNIVFoldersByDefault";
			LAUNCH_CMD_KEY = "UIShell::Application\\Open Using\\Command";
			LAUNCH_FILEMANAGER_KEY = "UIShell::Application\\Open Using\\FileManager";
			FILE_SHOW_DELETED_FILE_STATUSES = "File::Show Deleted File Statuses";
			cachedShowDeletedFileStatus = false;
			cached = false;
		}
		
		/// <summary>
		/// Returns typeName unchanged unless four conditions hold: the server is non-null, it is
		/// connected, its type collection finds the name, and SDKTypeUtils reports that type as a
		/// custom component. Only then are ":" and the repository ID's ToString appended. For
		/// example, a custom type "Widget" on repository R becomes "Widget:R", while a type that is
		/// not a custom component stays as it is. The result feeds getTypeKey, so settings for a
		/// custom type are kept apart per repository.
		/// </summary>
		private static string makeServerSpecificKey(string typeName, com.tormelin.Server s)
		{
			if (s == null || !s.isConnected())
				return typeName;
			com.tormelin.Type t = s.getTypes().find(typeName);
			if (t == null)
				return typeName;
			if (!SDKTypeUtils.isCustomComponent(t))
				return typeName;
			return new System.Text.StringBuilder().Append(typeName).Append(':').Append(s.getRepositoryID().ToString()).ToString();
		}
		
		/// <summary>
		/// Returns the server of the desktop's active view, or null when there is no desktop or no
		/// active view.
		/// </summary>
		public static com.tormelin.Server getCurrentServer()
		{
			com.elrevia.tormelin.gui.model.TormeLinDesktop desktop = com.elrevia.tormelin.gui.model.TormeLinDesktopContext.getDesktop();
			if (desktop != null)
			{
				com.tormelin.View view = desktop.getActiveView();
				if (view != null)
					return view.getServer();
			}
			return null;
		}
		
		/// <summary>
		/// Passes the default to getOption already encoded as "1" or "0". Only the exact string "1"
		/// reads as true, so a stored "true" or " 1" gives false. The workspace getters further
		/// down behave differently: they treat anything but "0" as true.
		/// </summary>
		public static bool getBooleanValue(com.tormelin.TormeLinClientOptions opts, string optionName, bool defaultValue)
		{
			string value_Renamed = opts.getOption(optionName, defaultValue ? "1" : "0");
			return (value_Renamed != null)?String.Equals(value_Renamed, "1"):defaultValue;
		}
		
		/// <summary>
		/// Asks for the per-type key with a null default, so that an absent key can be told apart
		/// from a stored value. An absent key gives def; otherwise only an exact "1" is true, and
		/// the value is not trimmed.
		/// </summary>
		private static bool getBooleanValue(string typeName, com.tormelin.Server s, com.tormelin.TormeLinClientOptions opts, string option, bool def)
		{
			string sOption = getTypeKey(makeServerSpecificKey(typeName, s), option);
			string value_Renamed = opts.getOption(sOption, (string) null);
			if (value_Renamed == null)
				return def;
			return String.Equals(value_Renamed, "1");
		}
		
		/// <summary>
		/// A missing option, or one that is not a number, returns def.
		/// </summary>
		private static int getIntegerValue(string typeName, com.tormelin.Server s, com.tormelin.TormeLinClientOptions opts, string option, int def)
		{
			string sOption = getTypeKey(makeServerSpecificKey(typeName, s), option);
			string value_Renamed = opts.getOption(sOption, (string) null);
			if (value_Renamed == null)
				return def;
			try
			{
				// Trims before parsing, so " 30 " reads as 30, while "30s" makes parseInt throw
				// and the catch returns def.
				return java.lang.Integer.parseInt(value_Renamed.Trim());
			}
			catch (System.Exception)
			{
				return def;
			}
		}
		
		/// <summary>
		/// The key builders return the full option name without reading it. For "ChangeRequest"
		/// with no custom-component suffix, the result is "Change Component::Check New Item
		/// Activated".
		/// </summary>
		public static string getCheckNewItemActivatedKey(string typeName, com.tormelin.Server s)
		{
			return getTypeKey(makeServerSpecificKey(typeName, s), CHECK_NEW_ITEM_ACTIVATED);
		}
		
		/// <summary>
		/// Builds the interval key the same way; for "Task" it is "Task Component::Check New Item
		/// Interval".
		/// </summary>
		public static string getCheckNewItemIntervalKey(string typeName, com.tormelin.Server s)
		{
			return getTypeKey(makeServerSpecificKey(typeName, s), CHECK_NEW_ITEM_INTERVAL);
		}
		
		/// <summary>
		/// Reads through the private getBooleanValue, so it uses the same key as
		/// getReadOnSelectChangeActivatedKey for the same type and server; a missing value yields
		/// def.
		/// </summary>
		public static bool getReadOnSelectChangeActivated(string typeName, com.tormelin.Server s, com.tormelin.TormeLinClientOptions opts, bool def)
		{
			return getBooleanValue(typeName, s, opts, READ_ON_SELECT_CHANGE_ACTIVATED, def);
		}
		
		public static string getReadOnSelectChangeActivatedKey(string typeName, com.tormelin.Server s)
		{
			return getTypeKey(makeServerSpecificKey(typeName, s), READ_ON_SELECT_CHANGE_ACTIVATED);
		}
		
		/// <summary>
		/// Same key scheme and rules as the read-on-select flag, with its own suffix.
		/// </summary>
		public static bool getSelectedItemTimerActivated(string typeName, com.tormelin.Server s, com.tormelin.TormeLinClientOptions opts, bool def)
		{
			return getBooleanValue(typeName, s, opts, SELECTED_ITEM_TIMER_ACTIVATED, def);
		}
		
		public static string getSelectedItemTimerActivatedKey(string typeName, com.tormelin.Server s)
		{
			return getTypeKey(makeServerSpecificKey(typeName, s), SELECTED_ITEM_TIMER_ACTIVATED);
		}
		
		/// <summary>
		/// Reads through getIntegerValue, so a missing or non-numeric value gives def; a negative
		/// number is returned as stored.
		/// </summary>
		public static int getSelectedItemTimerInterval(string typeName, com.tormelin.Server s, com.tormelin.TormeLinClientOptions opts, int def)
		{
			return getIntegerValue(typeName, s, opts, SELECTED_ITEM_TIMER_INTERVAL, def);
		}
		
		public static string getSelectedItemTimerIntervalKey(string typeName, com.tormelin.Server s)
		{
			return getTypeKey(makeServerSpecificKey(typeName, s), SELECTED_ITEM_TIMER_INTERVAL);
		}
		
		/// <summary>
		/// Only an exact stored "1" turns item locking on; any other stored text counts as off
		/// rather than as def.
		/// </summary>
		public static bool getLockItemOnEdit(string typeName, com.tormelin.Server s, com.tormelin.TormeLinClientOptions opts, bool def)
		{
			return getBooleanValue(typeName, s, opts, LOCK_ITEM_ON_EDIT, def);
		}
		
		public static string getLockItemOnEditKey(string typeName, com.tormelin.Server s)
		{
			return getTypeKey(makeServerSpecificKey(typeName, s), LOCK_ITEM_ON_EDIT);
		}
		
		/// <summary>
		/// Shares the key scheme with getClearItemLockAfterEditKey, so a value written under that
		/// key is what this reads.
		/// </summary>
		public static bool getClearItemLockAfterEdit(string typeName, com.tormelin.Server s, com.tormelin.TormeLinClientOptions opts, bool def)
		{
			return getBooleanValue(typeName, s, opts, CLEAR_ITEM_LOCK_AFTER_EDIT, def);
		}
		
		public static string getClearItemLockAfterEditKey(string typeName, com.tormelin.Server s)
		{
			return getTypeKey(makeServerSpecificKey(typeName, s), CLEAR_ITEM_LOCK_AFTER_EDIT);
		}
		
		public static string getUrlDisplayTemplateKey(string typeName, com.tormelin.Server s)
		{
			return getTypeKey(makeServerSpecificKey(typeName, s), URL_DISPLAY_TEMPLATE_KEY);
		}
		
		/// <summary>
		/// Returns null when no template is stored for the type. The key is built from the type's
		/// own server, so a custom type on a connected server gets its repository-specific key.
		/// </summary>
		public static string getItemURLDisplayTemplate(com.tormelin.TormeLinClientOptions opts, com.tormelin.Type t)
		{
			string sUrlDisplayTemplateKey = getUrlDisplayTemplateKey(t.getName(), t.getServer());
			return opts.getOption(sUrlDisplayTemplateKey, (string) null);
		}
		
		/// <summary>
		/// Writes the template under the same key that getItemURLDisplayTemplate reads. It only
		/// sets the value on the given opts and does not call save here.
		/// </summary>
		public static void  setItemURLDisplayTemplate(com.tormelin.TormeLinClientOptions opts, com.tormelin.Type t, string value)
		{
			string sUrlDisplayTemplateKey = getUrlDisplayTemplateKey(t.getName(), t.getServer());
			opts.setOption(sUrlDisplayTemplateKey, value);
		}
		
		public static string getUseIdBasedURLsKey(string typeName, com.tormelin.Server s)
		{
			return getTypeKey(makeServerSpecificKey(typeName, s), ID_BASED_URL_KEY);
		}
		
		/// <summary>
		/// Reads the same key that setUseIdBasedURLs writes, since both derive it from the type's
		/// name and server; only a stored "1" is true.
		/// </summary>
		public static bool getUseIdBasedURLs(com.tormelin.TormeLinClientOptions opts, com.tormelin.Type t, bool def)
		{
			return getBooleanValue(t.getName(), t.getServer(), opts, ID_BASED_URL_KEY, def);
		}
		
		/// <summary>
		/// Encodes the flag as "1" or "0" and, like setItemURLDisplayTemplate, only sets it on the
		/// given opts.
		/// </summary>
		public static void  setUseIdBasedURLs(com.tormelin.TormeLinClientOptions opts, com.tormelin.Type t, bool value)
		{
			string sUseIdBasedURLsKey = getUseIdBasedURLsKey(t.getName(), t.getServer());
			opts.setOption(sUseIdBasedURLsKey, value?"1":"0");
		}
		
		/// <summary>
		/// retval is never changed from true, so the ternary returns true for every stored value
		/// except exactly "0", including values such as "yes". The default is passed in as "1" or
		/// "0", so an absent key gives defaultValue. Any exception while loading or reading is
		/// logged, and defaultValue is returned.
		/// </summary>
		public static bool getPromptAppInstance(bool defaultValue)
		{
			bool retval = true;
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				string value_Renamed = opts.getOption(PROMPT_APP_INSTANCE, (defaultValue?"1":"0"));
				return !(String.Equals(value_Renamed, "0"))?retval:!retval;
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem getting prompt app instance: ", t);
				return defaultValue;
			}
		}
		
		/// <summary>
		/// Reloads the store before setting and saves straight after. A failure at any step is
		/// logged and not rethrown, so the caller cannot tell whether the value was stored.
		/// </summary>
		public static void  setPromptAppInstance(bool value)
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				opts.setOption(PROMPT_APP_INSTANCE, value?"1":"0");
				opts.save();
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem setting prompt app instance: ", t);
			}
		}
		
		/// <summary>
		/// The store is read only while cached is false. After the first successful read, later
		/// changes to the option are not seen until cacheShowDeletedFileStatuses is called again.
		/// </summary>
		public static bool getShowDeletedFileStatuses()
		{
			if (!cached)
				cacheShowDeletedFileStatuses();
			return cachedShowDeletedFileStatus;
		}
		
		/// <summary>
		/// Reads the option with "1" as the default, so an absent key means show. cached is set
		/// only after a successful read. On failure the flag becomes true but cached stays false,
		/// so the next getShowDeletedFileStatuses call tries the store again.
		/// </summary>
		public static void  cacheShowDeletedFileStatuses()
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				string value_Renamed = opts.getOption(FILE_SHOW_DELETED_FILE_STATUSES, "1");
				cachedShowDeletedFileStatus = (String.Equals(value_Renamed, "1"));
				cached = true;
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem getting always run app instance: ", t);
				cachedShowDeletedFileStatus = true;
			}
		}
		
		/// <summary>
		/// Follows the same rules as getPromptAppInstance: any value but exactly "0" is true, an
		/// absent key gives defaultValue, and an exception is logged and gives defaultValue.
		/// </summary>
		public static bool getShowChangePackagesInItemDetails(bool defaultValue)
		{
			bool retval = true;
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				string value_Renamed = opts.getOption(SHOW_CHANGE_PACKAGES_IN_ITEM_DETAILS, (defaultValue?"1":"0"));
				return !(String.Equals(value_Renamed, "0"))?retval:!retval;
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem getting show change packages in item details: ", t);
				return defaultValue;
			}
		}
		
		/// <summary>
		/// Uses the same reload, set and save sequence as the other workspace setters, writing the
		/// flag as "1" or "0".
		/// </summary>
		public static void  setShowChangePackagesInItemDetails(bool value)
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				opts.setOption(SHOW_CHANGE_PACKAGES_IN_ITEM_DETAILS, value?"1":"0");
				opts.save();
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem setting show change packages in item details: ", t);
			}
		}
		
		/// <summary>
		/// A stored "0" is the only value that gives false; a failure to load the store gives
		/// defaultValue.
		/// </summary>
		public static bool getAlwaysRunAppInstance(bool defaultValue)
		{
			bool retval = true;
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				string value_Renamed = opts.getOption(ALWAYS_RUN_APP_INSTANCE, (defaultValue?"1":"0"));
				return !(String.Equals(value_Renamed, "0"))?retval:!retval;
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem getting always run app instance: ", t);
				return defaultValue;
			}
		}
		
		/// <summary>
		/// Uses the same anything-but-"0" rule, under the OPEN_URL_IN_NEW_WINDOW key.
		/// </summary>
		public static bool getOpenURLinNewWindow(bool defaultValue)
		{
			bool retval = true;
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				string value_Renamed = opts.getOption(OPEN_URL_IN_NEW_WINDOW, (defaultValue?"1":"0"));
				return !(String.Equals(value_Renamed, "0"))?retval:!retval;
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem getting open url in new window: ", t);
				return defaultValue;
			}
		}
		
		/// <summary>
		/// Writes the key that getOpenURLinNewWindow reads; failures are logged only.
		/// </summary>
		public static void  setOpenURLinNewWindow(bool value)
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				opts.setOption(OPEN_URL_IN_NEW_WINDOW, value?"1":"0");
				opts.save();
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem setting always run app instance: ", t);
			}
		}
		
		/// <summary>
		/// A missing key gives defaultValue, and any stored text other than "0" disables the reset
		/// button.
		/// </summary>
		public static bool getDisableResetButton(bool defaultValue)
		{
			bool retval = true;
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				string value_Renamed = opts.getOption(DISABLE_RESET_BUTTON, (defaultValue?"1":"0"));
				return !(String.Equals(value_Renamed, "0"))?retval:!retval;
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem getting disable_reset_button: ", t);
				return defaultValue;
			}
		}
		
		/// <summary>
		/// Stores "1" or "0" under DISABLE_RESET_BUTTON and saves at once.
		/// </summary>
		public static void  setDisableResetButton(bool value)
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				opts.setOption(DISABLE_RESET_BUTTON, value?"1":"0");
				opts.save();
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem setting disable_reset_button: ", t);
			}
		}
		
		/// <summary>
		/// Writes the ALWAYS_RUN_APP_INSTANCE key read by getAlwaysRunAppInstance.
		/// </summary>
		public static void  setAlwaysRunAppInstance(bool value)
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				opts.setOption(ALWAYS_RUN_APP_INSTANCE, value?"1":"0");
				opts.save();
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem setting always run app instance: ", t);
			}
		}
		
		/// <summary>
		/// Joins the mapped component name and a suffix that already starts with a space. For
		/// example, "File" and " Component::Lock Item On Edit" give "File Component::Lock Item On
		/// Edit". A server-specific name such as "Widget:R" passes through the mapping unchanged
		/// and gives "Widget:R Component::Lock Item On Edit".
		/// </summary>
		private static string getTypeKey(string typeName, string key)
		{
			return new System.Text.StringBuilder().Append(getTypeComponentKey(typeName)).Append(key).ToString();
		}
		
		/// <summary>
		/// Returns null for a type that SDKTypeUtils does not report as a tabbed component.
		/// Otherwise it uses the type name without any server-specific suffix.
		/// </summary>
		private static string getTypeKey(com.tormelin.Type t, string key)
		{
			if (!SDKTypeUtils.isTabbedComponent(t))
				return null;
			return getTypeKey(t.getName(), key);
		}
		
		/// <summary>
		/// Only "ChangeRequest" maps to a different string, "Change". The other comparisons return
		/// the very name they matched, so every other name comes back unchanged.
		/// </summary>
		private static string getTypeComponentKey(string typeName)
		{
			if (String.Equals(typeName, FILE_COMPONENT))
				return FILE_COMPONENT;
			if (String.Equals(typeName, "ChangeRequest"))
				return CHANGE_COMPONENT;
			if (String.Equals(typeName, TOPIC_COMPONENT))
				return TOPIC_COMPONENT;
			if (String.Equals(typeName, TASK_COMPONENT))
				return TASK_COMPONENT;
			if (String.Equals(typeName, FOLDER_COMPONENT))
				return FOLDER_COMPONENT;
			if (String.Equals(typeName, REQ_COMPONENT))
				return REQ_COMPONENT;
			return typeName;
		}
		
		/* ------------------------------------------------------------------ */
		/* persistent window size state                                       */
		/* ------------------------------------------------------------------ */
		private static string getComparePropsTopKey(com.tormelin.Type t)
		{
			// Each of the four compare keys appends its part name to the common prefix built by
			// getComparePropsCommonKey.
			return new System.Text.StringBuilder().Append(getComparePropsCommonKey(t)).Append("Top").ToString();
		}
		
		private static string getComparePropsLeftKey(com.tormelin.Type t)
		{
			return new System.Text.StringBuilder().Append(getComparePropsCommonKey(t)).Append("Left").ToString();
		}
		
		private static string getComparePropsWidthKey(com.tormelin.Type t)
		{
			return new System.Text.StringBuilder().Append(getComparePropsCommonKey(t)).Append("Width").ToString();
		}
		
		private static string getComparePropsHeightKey(com.tormelin.Type t)
		{
			return new System.Text.StringBuilder().Append(getComparePropsCommonKey(t)).Append("Height").ToString();
		}
		
		/// <summary>
		/// For a type with class ID 42, the prefix is "Item UI Service::Class 42\Compare\", and the
		/// keys end in Top, Left, Width or Height.
		/// </summary>
		private static string getComparePropsCommonKey(com.tormelin.Type t)
		{
			return new System.Text.StringBuilder().Append("Item UI Service::Class ").Append(java.lang.Integer.toString(t.getClassID())).Append("\\Compare\\").ToString();
		}

		/// <summary>
		/// For window "TextEdit" and part "Left", this gives "UIShell::TextEdit\Window State\Left";
		/// the C# literal holds single backslashes.
		/// </summary>
		private static string getWindowPositionKey(string window, string part)
		{
			return new System.Text.StringBuilder().Append("UIShell::").Append(window).Append("\\Window State\\").Append(part).ToString();
		}
		
		/// <summary>
		/// The saved bounds of the named window, or def when none are saved or they cannot be read.
		/// </summary>
		private static java.awt.Rectangle getWindowPosition(string window, java.awt.Rectangle def)
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				// All four parts are read before any is parsed, so one missing part discards the
				// other three and def is returned.
				string left = opts.getOption(getWindowPositionKey(window, "Left"), (string) null);
				string top = opts.getOption(getWindowPositionKey(window, "Top"), (string) null);
				string width = opts.getOption(getWindowPositionKey(window, "Width"), (string) null);
				string height = opts.getOption(getWindowPositionKey(window, "Height"), (string) null);
				if (left == null || top == null || width == null || height == null)
					return def;
				// Java's parseInt does not accept surrounding spaces, so a stored " 200" fails
				// here and falls to the catch.
				return new java.awt.Rectangle(java.lang.Integer.parseInt(left), java.lang.Integer.parseInt(top), java.lang.Integer.parseInt(width), java.lang.Integer.parseInt(height));
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem getting window position: ", t);
				return def;
			}
		}
		
		/// <summary>
		/// Writes four separate keys and saves once at the end. If any setOption throws, the
		/// remaining parts are not set and save is not reached.
		/// </summary>
		private static void  saveWindowPosition(string window, java.awt.Rectangle rect)
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				opts.setOption(getWindowPositionKey(window, "Left"), java.lang.Integer.toString(rect.x));
				opts.setOption(getWindowPositionKey(window, "Top"), java.lang.Integer.toString(rect.y));
				opts.setOption(getWindowPositionKey(window, "Width"), java.lang.Integer.toString(rect.width));
				opts.setOption(getWindowPositionKey(window, "Height"), java.lang.Integer.toString(rect.height));
				opts.save();
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem saving window position: ", t);
			}
		}
		
		/// <summary>
		/// The diff and text-edit windows keep separate keys, under "VisDiff" and "TextEdit". Both
		/// getters fall back to an 800 by 600 window at 200,200.
		/// </summary>
		public static void  saveDiffWindowPosition(java.awt.Rectangle rect)
		{
			saveWindowPosition("VisDiff", rect);
		}
		
		public static java.awt.Rectangle getTextEditWindowPosition()
		{
			return getWindowPosition("TextEdit", new java.awt.Rectangle(200, 200, 800, 600));
		}
		
		public static void  saveTextEditWindowPosition(java.awt.Rectangle rect)
		{
			saveWindowPosition("TextEdit", rect);
		}
		
		public static java.awt.Rectangle getDiffWindowPosition()
		{
			return getWindowPosition("VisDiff", new java.awt.Rectangle(200, 200, 800, 600));
		}
		
		/* ------------------------------------------------------------------ */
		/* component order state                                              */
		/* ------------------------------------------------------------------ */
		public static string[] getDefaultComponentOrder()
		{
			string[] defaultComponentOrder = new string[7];
			defaultComponentOrder[0] = FILE_COMPONENT;
			defaultComponentOrder[1] = "ChangeRequest";
			defaultComponentOrder[2] = REQ_COMPONENT;
			defaultComponentOrder[3] = TASK_COMPONENT;
			defaultComponentOrder[4] = TOPIC_COMPONENT;
			defaultComponentOrder[5] = FOLDER_COMPONENT;
			defaultComponentOrder[6] = "Audit";
			return defaultComponentOrder;
		}
		
		/// <summary>
		/// With an active view, the key is "Workspace::ComponentOrder" followed directly by the
		/// repository ID; otherwise it is the global key. This is how saveComponentOrder picks
		/// between the two keys that getComponentOrder reads.
		/// </summary>
		public static string getComponentOrderKey()
		{
			com.tormelin.Server s = getCurrentServer();
			if (s != null)
				return getServerSpecificComponentOrderKey(s);
			else
				return COMPONENT_ORDER;
		}
		
		/// <summary>
		/// Returns nine names: the seven default ones plus "Sprint" and "Story".
		/// getAllTabbedComponents filters this list, and getComponentOrder uses it to hold back
		/// standard tabs that a saved order leaves out.
		/// </summary>
		public static string[] getDefaultAllTabbedComponents()
		{
			string[] defaultOrder = new string[9];
			defaultOrder[0] = FILE_COMPONENT;
			defaultOrder[1] = "ChangeRequest";
			defaultOrder[2] = REQ_COMPONENT;
			defaultOrder[3] = TASK_COMPONENT;
			defaultOrder[4] = TOPIC_COMPONENT;
			defaultOrder[5] = FOLDER_COMPONENT;
			defaultOrder[6] = "Audit";
			defaultOrder[7] = "Sprint";
			defaultOrder[8] = "Story";
			return defaultOrder;
		}
		
		/// <summary>
		/// With an active view, keeps the standard names that the server's type collection can
		/// find, in standard order. It then appends every other type the server marks as tabbed,
		/// skipping names already listed. For example, a server with File, Story and a tabbed
		/// Widget gives File, Story, Widget. Without a desktop or active view, all nine names are
		/// returned unfiltered.
		/// </summary>
		public static string[] getAllTabbedComponents()
		{
			string[] stdDefaultOrder = getDefaultAllTabbedComponents();
			com.elrevia.tormelin.gui.model.TormeLinDesktop desktop = com.elrevia.tormelin.gui.model.TormeLinDesktopContext.getDesktop();
			if (desktop != null)
			{
				com.tormelin.View view = desktop.getActiveView();
				if (view != null)
				{
					com.tormelin.Server s = view.getServer();
					System.Collections.ArrayList thoseInServer = new System.Collections.ArrayList();
					com.tormelin.TypeCollection types = s.getTypes();
					for (int i = 0; i < stdDefaultOrder.Length; i++)
					{
						string name = stdDefaultOrder[i];
						com.tormelin.Type t = types.find(name);
						if (t != null)
							thoseInServer.Add(stdDefaultOrder[i]);
					}
					for (int i = 0; i < types.size(); i++)
					{
						com.tormelin.Type t = (com.tormelin.Type) types.get(i);
						if (SDKTypeUtils.isTabbedComponent(t))
						{
							string name = t.getName();
							if (!thoseInServer.Contains(name))
								thoseInServer.Add(name);
						}
					}
					return (string[]) thoseInServer.ToArray(typeof(string));
				}
			}
			return stdDefaultOrder;
		}
		
		/// <summary>
		/// With no server, returns the parsed global order or the seven defaults. With a server, a
		/// stored server-specific order wins and is filtered to types the server can find. Without
		/// one, the global order or the defaults is extended with the server's tabbed types. Only
		/// IOException is caught, and it leads to the defaults.
		/// </summary>
		public static string[] getComponentOrder(com.tormelin.Server s)
		{
			string[] def = getDefaultComponentOrder();
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				string spec = opts.getOption(COMPONENT_ORDER, (string) null);
				if (s != null)
				{
					string serverSpec = opts.getOption(getServerSpecificComponentOrderKey(s), (string) null);
					if (serverSpec == null)
					{
						// Unlike the server-specific branch, names here are not checked against
						// the server, so a saved or default name that the server lacks stays in
						// the result.
						string[] tmp = (spec == null)?def:parseComponentOrder(spec);
						System.Collections.ArrayList retval = new System.Collections.ArrayList();
						// Our default starting order should be the first handful of defaults we always show, if they're
						// in the order > again, we dump them into this default order as we find them
						// Why? Because the Server may decide to add types not conforming to this last order
						// and we want to put (at least our core servies) on the top
						for (int i = 0; i < tmp.Length; i++)
						{
							retval.Add(tmp[i]);
						}
						// Collects the standard tab names that a saved global order leaves out, so
						// the loop below does not add them back. With no global spec, it stays
						// empty, and every tabbed server type missing from the defaults is
						// appended.
						System.Collections.Stack tabsSeenInDefault = new System.Collections.Stack();
						if (spec != null)
						{
							System.Collections.ArrayList seenInServerSpec = new System.Collections.ArrayList();
							for (int i = 0; i < tmp.Length; i++)
							{
								seenInServerSpec.Add(tmp[i]);
							}
							string[] stdDefaultOrder = getDefaultAllTabbedComponents();
							for (int i = 0; i < stdDefaultOrder.Length; i++)
							{
								string tabName = stdDefaultOrder[i];
								if (!seenInServerSpec.Contains(tabName))
									tabsSeenInDefault.Push(tabName);
							}
						}
						
						// For example, take the global spec "File,Task" and a server with tabbed
						// types File, ChangeRequest and Widget. The stack holds the other seven
						// standard names, so ChangeRequest is held back and the result is File,
						// Task, Widget.
						com.tormelin.TypeCollection types = s.getTypes();
						for (int i = 0; i < types.size(); i++)
						{
							com.tormelin.Type t = (com.tormelin.Type) types.get(i);
							if (SDKTypeUtils.isTabbedComponent(t))
							{
								string name = t.getName();
								if (!retval.Contains(name) && !tabsSeenInDefault.Contains(name))
									retval.Add(name);
							}
						}
						return (string[]) retval.ToArray(typeof(string));
					}
					else
					{
						// Names in the server-specific order that the server cannot find are
						// dropped, and tabbed types that the order omits are not added.
						string[] servers = parseComponentOrder(serverSpec);
						com.tormelin.TypeCollection typesInServer = s.getTypes();
						System.Collections.ArrayList thoseInServer = new System.Collections.ArrayList();
						for (int i = 0; i < servers.Length; i++)
						{
							string name = servers[i];
							com.tormelin.Type t = typesInServer.find(name);
							if (t != null)
								thoseInServer.Add(name);
						}
						return (string[]) thoseInServer.ToArray(typeof(string));
					}
				}
				else
				{
					if (spec == null)
						return def;
					else
						return parseComponentOrder(spec);
				}
			}
			catch (java.io.IOException)
			{
			}
			return def;
		}
		
		/// <summary>
		/// Resolves the active view's server as getCurrentServer does. When there is none it passes
		/// null, which selects the global order.
		/// </summary>
		public static string[] getComponentOrder()
		{
			com.tormelin.Server s = null;
			com.elrevia.tormelin.gui.model.TormeLinDesktop desktop = com.elrevia.tormelin.gui.model.TormeLinDesktopContext.getDesktop();
			if (desktop != null)
			{
				com.tormelin.View view = desktop.getActiveView();
				if (view != null)
					s = view.getServer();
			}
			return getComponentOrder(s);
		}
		
		/// <summary>
		/// The key comes from getComponentOrderKey, so the order is stored per repository whenever
		/// a view is active. Failures are logged only.
		/// </summary>
		public static void  saveComponentOrder(string[] names)
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				opts.setOption(getComponentOrderKey(), encodeComponentOrder(names));
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem saving component order: ", t);
			}
		}
		
		/// <summary>
		/// There is no separator between the key and the ID: repository R gives
		/// "Workspace::ComponentOrderR".
		/// </summary>
		private static string getServerSpecificComponentOrderKey(com.tormelin.Server s)
		{
			return new System.Text.StringBuilder().Append(COMPONENT_ORDER).Append(s.getRepositoryID().ToString()).ToString();
		}
		
		/// <summary>
		/// Splits on commas, spaces, tabs and line breaks. StringTokenizer skips runs of
		/// delimiters, so "File, Task,,Topic" gives File, Task, Topic, and a name containing a
		/// space comes back as two names. A null spec gives an empty array.
		/// </summary>
		public static string[] parseComponentOrder(string spec)
		{
			if (spec == null)
			{
				return new string[0];
			}
			java.util.Vector list = new java.util.Vector();
			java.util.StringTokenizer st = new java.util.StringTokenizer(spec, ", \t\r\n");
			while (st.hasMoreTokens())
			{
				string tok = st.nextToken().Trim();
				list.addElement(tok);
			}
			
			string[] order = new string[list.size()];
			list.copyInto(order);
			return order;
		}
		
		/// <summary>
		/// Joins the ToString of each element with bare commas, the inverse of parseComponentOrder.
		/// A null array gives "", and every element must be non-null. The method is also used for
		/// Integer column IDs: 3 and 17 become "3,17".
		/// </summary>
		public static string encodeComponentOrder(object[] order)
		{
			if (order == null)
				return "";
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for (int i = 0; i < order.Length; i++)
			{
				if (i != 0)
					sb.Append(",");
				sb.Append(order[i].ToString());
			}
			return sb.ToString();
		}
		
		/* ------------------------------------------------------------------ */
		/* Linked Item List Column state                                       */
		/* ------------------------------------------------------------------ */
		//used by LinkedItemList UI service
		public static void  saveLinkedItemListColumnOrder(com.tormelin.Type t, java.lang.Integer[] propertyIDs)
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				opts.setOption(getLinkedItemListColumnKey(t), encodeComponentOrder(propertyIDs));
				opts.save();
			}
			catch (System.Exception e)
			{
				java.lang.Throwable ex = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem saving LinkedItemListColumn order: ", ex);
			}
		}
		
		/// <summary>
		/// The saved column order for the type, or null when none is saved or it cannot be read.
		/// </summary>
		public static java.lang.Integer[] getLinkedItemListColumnOrder(com.tormelin.Type t)
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				string spec = opts.getOption(getLinkedItemListColumnKey(t), (string) null);
				if (spec == null)
					return null;
				return parseLinkedItemListColumnOrder(spec);
			}
			catch (System.Exception e)
			{
				java.lang.Throwable ex = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem getting LinkedItemListColumn order: ", ex);
				return null;
			}
		}
		
		/// <summary>
		/// Builds the key from the repository's canonical form and the class ID: canonical form C
		/// and class 42 give "LinkedItemList UI Service::Class C\42". The type's server must be
		/// non-null.
		/// </summary>
		private static string getLinkedItemListColumnKey(com.tormelin.Type t)
		{
			return new System.Text.StringBuilder().Append("LinkedItemList UI Service::Class ").Append(t.getServer().getRepositoryID().getCanonicalFormat()).Append("\\").Append(java.lang.Integer.toString(t.getClassID())).ToString();
		}
		
		/// <summary>
		/// Each token goes through Integer.valueOf, so one non-numeric entry makes the whole list
		/// fail; getLinkedItemListColumnOrder catches that and returns null. That caller returns
		/// before this method when spec is null.
		/// </summary>
		private static java.lang.Integer[] parseLinkedItemListColumnOrder(string spec)
		{
			if (spec == null)
			{
				return new java.lang.Integer[0];
			}
			java.util.Vector list = new java.util.Vector();
			java.util.StringTokenizer st = new java.util.StringTokenizer(spec, ", \t\r\n");
			while (st.hasMoreTokens())
			{
				string tok = st.nextToken().Trim();
				list.addElement(java.lang.Integer.valueOf(tok));
			}
			
			java.lang.Integer[] order = new java.lang.Integer[list.size()];
			list.copyInto(order);
			return order;
		}
		
		/* ------------------------------------------------------------------ */
		/* NIV folder state                                                   */
		/* ------------------------------------------------------------------ */
		private static string getShowNIVFoldersKey(com.tormelin.View v)
		{
			// Builds a per-view key: canonical repository C and view 12 give "Project
			// Component::ViewShowNIVFolders\C\12\Enable".
			return new System.Text.StringBuilder().Append("Project Component::ViewShowNIVFolders\\").Append(v.getServer().getRepositoryID().getCanonicalFormat()).Append("\\").Append(v.getViewID()).Append("\\Enable").ToString();
		}
		
		/// <summary>
		/// Writes only the per-view key; the global FOLDER_SHOW_NIV_FOLDERS_BY_DEFAULT option is
		/// left as it is.
		/// </summary>
		public static void  setShowNIVFolders(com.tormelin.View view, bool show)
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				opts.setOption(getShowNIVFoldersKey(view), show?"1":"0");
				opts.save();
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem saving show NIV folders option: ", t);
			}
		}
		
		/// <summary>
		/// The per-view value falls back to the global FOLDER_SHOW_NIV_FOLDERS_BY_DEFAULT option,
		/// which itself defaults to "0", so with nothing stored the result is false. After
		/// trimming, any value but "0" is true. An exception is logged and returns true, not the
		/// stored default.
		/// </summary>
		public static bool getShowNIVFolders(com.tormelin.View view)
		{
			bool retval = true;
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				string defValue = opts.getOption(FOLDER_SHOW_NIV_FOLDERS_BY_DEFAULT, "0");
				string value_Renamed = opts.getOption(getShowNIVFoldersKey(view), defValue);
				return !(String.Equals(value_Renamed.Trim(), "0"))?retval:!retval;
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem getting show NIV folders: ", t);
				return true;
			}
		}
		
		/* ------------------------------------------------------------------ */
		/* max recent projects state                                          */
		/* ------------------------------------------------------------------ */
		public static int getMaximumRecentProjects()
		{
			// An absent key reads as "10". A negative number is replaced by 10, while 0 is
			// returned as is. Text that does not parse after trimming is logged and also gives 10.
			int defaultValue = 10;
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				string value_Renamed = opts.getOption(MAX_RECENT_PROJECTS, "10");
				int max = java.lang.Integer.parseInt(value_Renamed.Trim());
				if (max < 0)
					max = defaultValue;
				return max;
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem getting max recent projects: ", t);
				return defaultValue;
			}
		}
		
		/* ------------------------------------------------------------------ */
		/* embedded file compare location                                     */
		/* ------------------------------------------------------------------ */
		
		public static void  saveEmbeddedFileCompareLocation(int loc)
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				
				opts.setOption(EMBEDDED_FILE_COMPARE_LOCATION, java.lang.Integer.toString(loc));
				opts.save();
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem saving embedded file compare location option: ", t);
			}
		}
		
		/// <summary>
		/// An absent key gives -1, and -1 is also returned after any failure, so callers cannot
		/// tell an unset location from a read error. The value is parsed without trimming.
		/// </summary>
		public static int getEmbeddedFileCompareLocation()
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				string value_Renamed = opts.getOption(EMBEDDED_FILE_COMPARE_LOCATION, "-1");
				return java.lang.Integer.parseInt(value_Renamed);
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem getting embedded file compare location: ", t);
				return - 1;
			}
		}
		
		/* ------------------------------------------------------------------ */
		/* embedded item tool selection                                       */
		/* ------------------------------------------------------------------ */
		
		public static void  saveEmbeddedItemToolSelection(string tool)
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				
				opts.setOption(EMBEDDED_ITEM_TOOL_SELECTION, tool);
				opts.save();
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem saving embedded item tool selection option: ", t);
			}
		}
		
		public static string getEmbeddedItemToolSelection()
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				string value_Renamed = opts.getOption(EMBEDDED_ITEM_TOOL_SELECTION, "");
				return value_Renamed;
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem getting embedded item tool selection: ", t);
				return "";
			}
		}
		
		// filter UI service
		public static java.lang.Integer getLastFilterID(com.tormelin.View view, com.tormelin.Type type, bool vcmOnly)
		{
			java.lang.Integer lastFilterID = null;
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				string key = getLastFilterKey(view, type, vcmOnly);
				string val = opts.getOption(key, (string) null);
				if (val != null)
					lastFilterID = new java.lang.Integer(java.lang.Integer.parseInt(val));
			}
			catch (java.io.IOException ex)
			{
				m_logger.error("problem getting last filter: ", ex);
			}
			return lastFilterID;
		}
		
		public static void  setLastFilter(com.tormelin.View view, com.tormelin.Type type, com.tormelin.Filter filter, bool vcmOnly)
		{
			// Does nothing when view, type or filter is null. Otherwise it stores the filter's ID
			// under the same key that getLastFilterID reads for the same view, type and flag.
			if (view == null || type == null || filter == null)
				return ;
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				string key = getLastFilterKey(view, type, vcmOnly);
				opts.setOption(key, java.lang.Integer.toString(filter.getID()));
				opts.save();
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem setting last filter: ", t);
			}
		}
		
		/// <summary>
		/// The key starts with "Filter UI Service::LastFilter\Class " and continues with the class
		/// ID, the repository canonical form and a view part, each followed by a backslash. A plain
		/// view 12 of class 7 on repository C gives "...Class 7\C\12\". A merge preview uses the
		/// source and target view IDs and a digit, so source 3 and target 5 give "...\C\3\5\1\"
		/// when vcmOnly is true.
		/// </summary>
		public static string getLastFilterKey(com.tormelin.View view, com.tormelin.Type type, bool vcmOnly)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder(100);
			sb.Append("Filter UI Service::");
			sb.Append("LastFilter\\Class ");
			sb.Append(type.getClassID());
			sb.Append("\\");
			sb.Append(view.getServer().getRepositoryID().getCanonicalFormat());
			sb.Append("\\");
			if (view is com.tormelin.viewcomparemerge.MergePreview)
			{
				com.tormelin.viewcomparemerge.Session vcmSession = ((com.tormelin.viewcomparemerge.MergePreview) view).getSession();
				sb.Append(vcmSession.getSourceView().getID());
				sb.Append("\\");
				sb.Append(vcmSession.getTargetView().getID());
				sb.Append("\\");
				// '2' minus one is '1', so the last part is '1' for vcmOnly and '2' otherwise,
				// giving the same merge preview two separate stored filters.
				sb.Append((char) ('2' + (vcmOnly?(- 1):0)));
			}
			else
				sb.Append(view.getID());
			sb.Append("\\");
			return sb.ToString();
		}
		
		/// <summary>
		/// An absent key reads as "1", so the checker is on by default. Any stored value other than
		/// exactly "1" is off, and a failure returns false.
		/// </summary>
		public static bool getSpellChecker()
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				string value_Renamed = opts.getOption(WORKSPACE_SPELLCHECKER, "1");
				bool res = String.Equals(value_Renamed, "1");
				return res;
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem getting embedded item tool selection: ", t);
				return false;
			}
		}
		
		/// <summary>
		/// Writes "1" or "0", matching the exact-"1" test in getSpellChecker.
		/// </summary>
		public static void  saveSpellChecker(bool spellcheck)
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				
				opts.setOption(WORKSPACE_SPELLCHECKER, spellcheck?"1":"0");
				opts.save();
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem saving embedded file compare location option: ", t);
			}
		}
		
		/// <summary>
		/// Follows the same rules as getSpellChecker: on by default, only "1" is true, and false on
		/// failure.
		/// </summary>
		public static bool getWindowNameSort()
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				string value_Renamed = opts.getOption(WORKSPACE_WINDOW_SORT, "1");
				bool res = String.Equals(value_Renamed, "1");
				return res;
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem getting embedded item tool selection: ", t);
				return false;
			}
		}
		
		/// <summary>
		/// Stores "1" or "0" under WORKSPACE_WINDOW_SORT and saves at once.
		/// </summary>
		public static void  saveWindowNameSort(bool nameSort)
		{
			try
			{
				com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
				opts.reloadIfNeeded();
				
				opts.setOption(WORKSPACE_WINDOW_SORT, nameSort?"1":"0");
				opts.save();
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_logger.error("problem saving embedded file compare location option: ", t);
			}
		}
		/// <summary>
		/// These constants encode booleans in the store; the methods above write the same "1" and
		/// "0" as literals.
		/// </summary>
		public const string WS_OPTION_TRUE = "1";
		public const string WS_OPTION_FALSE = "0";
		/// <summary>
		/// Set once in the static constructor; every catch block here logs through it.
		/// </summary>
		private static com.elrevia.sequoia.Log m_logger;
		private const string EMPTY = "";
		/// <summary>
		/// These type names are matched by getTypeComponentKey and listed in the default orders.
		/// </summary>
		private const string FILE_COMPONENT = "File";
		private const string CHANGE_COMPONENT = "Change";
		private const string TOPIC_COMPONENT = "Topic";
		private const string TASK_COMPONENT = "Task";
		private const string REQ_COMPONENT = "Requirement";
		private const string FOLDER_COMPONENT = "Folder";
		/// <summary>
		/// The per-type suffixes start with a space so that getTypeKey can append them directly to
		/// a component name.
		/// </summary>
		private const string CHECK_NEW_ITEM_ACTIVATED = " Component::Check New Item Activated";
		private const string CHECK_NEW_ITEM_INTERVAL = " Component::Check New Item Interval";
		private const string READ_ON_SELECT_CHANGE_ACTIVATED = " Component::Read On Select Change Activated";
		private const string SELECTED_ITEM_TIMER_ACTIVATED = " Component::Selected Item Timer Activated";
		private const string SELECTED_ITEM_TIMER_INTERVAL = " Component::Selected Item Timer Interval";
		private const string LOCK_ITEM_ON_EDIT = " Component::Lock Item On Edit";
		private const string CLEAR_ITEM_LOCK_AFTER_EDIT = " Component::Clear Item Lock After Edit";
		
		private const string URL_DISPLAY_TEMPLATE_KEY = " Component::URL Display Template";
		private const string ID_BASED_URL_KEY = " Component::ID Based URL";
		
		/// <summary>
		/// Readonly statics rather than constants, assigned in the static constructor.
		/// </summary>
		public static readonly string FOLDER_SHOW_NIV_FOLDERS_BY_DEFAULT;
		
		public static readonly string LAUNCH_CMD_KEY;
		public static readonly string LAUNCH_FILEMANAGER_KEY;
		public static readonly string FILE_SHOW_DELETED_FILE_STATUSES;
		
		public const string OPTION_LNF_CLASS = "Workspace::JavaLNFClass";
		public const string OPTION_FONT_ADJUST = "Workspace::FontAdjust";
		public const string PROMPT_APP_INSTANCE = "Workspace::PromptAppInstance";
		public const string ALWAYS_RUN_APP_INSTANCE = "Workspace::AlwaysRunAppInstance";
		public const string DISABLE_RESET_BUTTON = "Workspace::DisableItemsPaneReset";
		public const string OPEN_URL_IN_NEW_WINDOW = "Workspace::Open URL in New Window";
		/// <summary>
		/// The global component-order key; the server-specific key appends the repository ID to it.
		/// </summary>
		private const string COMPONENT_ORDER = "Workspace::ComponentOrder";
		public const string MAX_RECENT_PROJECTS = "Workspace::MaxRecentProjects";
		public const string CUSTOM_TOOLS = "Workspace::CustomTools";
		public const string WINDOW_TOP = "UIShell::Application\\Window State\\Top";
		public const string WINDOW_BOTTOM = "UIShell::Application\\Window State\\Bottom";
		public const string WINDOW_LEFT = "UIShell::Application\\Window State\\Left";
		public const string WINDOW_RIGHT = "UIShell::Application\\Window State\\Right";
		public const string WINDOW_SHOW = "UIShell::Application\\Window State\\Show";
		public const string WINDOW_SCREEN = "UIShell::Application\\Window State\\Screen";
		public const string WINDOW_MAXIMIZED = "UIShell::Application\\Window State\\Maximized";
		
		public const string LAST_SAVE_OPEN_FILEPATH = "UIShell::Application\\Last Save Open FilePath";
		
		private const string SHOW_CHANGE_PACKAGES_IN_ITEM_DETAILS = "UIShell::Application\\Details\\Changes\\Show Change Packages";
		
		public const string WORKSPACE_SHOW_ADVANCED_DISPLAY = "Workspace::Show Advanced Display";
		public const string WORKSPACE_SORT_LABELS_BY_NAME = "Workspace::Sort Labels By Name";
		public const string WORKSPACE_SPELLCHECKER = "Workspace::Enable Spell Checker";
		public const string WORKSPACE_WINDOW_SORT = "Workspace::Sort Windows By Name";

		public const string EMBEDDED_FILE_COMPARE_LOCATION = "UIShell::File Compare Tool Location";
		
		public const string EMBEDDED_ITEM_TOOL_SELECTION = "UIShell::Embedded Tool Selection";
		/// <summary>
		/// Holds the cached value of FILE_SHOW_DELETED_FILE_STATUSES; it is meaningful only while
		/// cached is true.
		/// </summary>
		private static bool cachedShowDeletedFileStatus;
		/// <summary>
		/// Set by cacheShowDeletedFileStatuses after a successful read; no method here sets it back
		/// to false.
		/// </summary>
		private static bool cached;
	}
}
#pragma warning restore 108,162
