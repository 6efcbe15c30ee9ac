/*
 * Writes log lines to a file and listens to network events from NetMonitor; getDefaultLogger
 * returns one shared instance built on first use. Entries go through log(message, code), which
 * numbers each one, stamps it with the time and a one-letter code, and passes it to log(string).
 * That method appends the line separator and flushes. reload reads the client options and opens a
 * new UTF-8 file only when the output folder changes, then refreshes the switches that gate error,
 * UI-operation, event and detail logging. Listener callbacks and logOperation write through
 * logSimpleMessage, which adds no number or timestamp.
 */
#pragma warning disable 109
namespace com.elrevia.tormelin.gui.model {
    
    
    [com.ms.vjsharp.cor.JavaInterfaces("4;com/elrevia/tormelin/gui/model/ILogger;com/tormelin/events/ServerCommandLis" +
        "tener;com/tormelin/events/MPXMessageListener;com/tormelin/events/CacheAgentLis" +
        "tener;")]
    public class TormeLinLogger : ILogger, com.tormelin.events.ServerCommandListener, com.tormelin.events.MPXMessageListener, com.tormelin.events.CacheAgentListener {

        /// <summary>
        /// The file name is LOG_PREFIX, then a timestamp from m_fileDateFormat, then LOG_EXT.
        /// </summary>
        private const string LOG_PREFIX = "TormeLin ";

        private const string LOG_EXT = ".Log";

        /// <summary>
        /// LF is the fallback for EOL when the line.separator system property is not set.
        /// </summary>
        private const string LINE_SEPARATOR_PROP = "line.separator";

        private const string LF = "\n";

        /// <summary>
        /// One-letter codes placed in the third tab-separated column of each numbered entry.
        /// </summary>
        private const string MESSAGE_CODE = "M";

        private const string WARNING_CODE = "W";

        private const string ERROR_CODE = "E";

        private const string FATAL_CODE = "F";

        /// <summary>
        /// Shared instance, created lazily by getDefaultLogger under m_sync.
        /// </summary>
        private static TormeLinLogger m_logger;

        private static object m_sync = new object();

        /// <summary>
        /// Static, so every instance shares it; reload reports setup failures to it only when it
        /// has been set.
        /// </summary>
        private static ErrorHandler m_errorHandler;

        /// <summary>
        /// m_dateFormat stamps each numbered entry. m_fileDateFormat builds the file name and,
        /// unlike the entry format, uses no colons in the time part.
        /// </summary>
        private static java.text.SimpleDateFormat m_dateFormat = new java.text.SimpleDateFormat(DATE_FORMAT);

        private static java.text.SimpleDateFormat m_fileDateFormat = new java.text.SimpleDateFormat(FILE_DATE_FORMAT);

        private const string DATE_FORMAT = "yyyy\'-\'MM\'-\'dd\' \'HH\':\'mm\':\'ss";

        private const string FILE_DATE_FORMAT = "yyyy\'-\'MM\'-\'dd\'T\'HH\'-\'mm\'-\'ss\'Z\'";

        /// <summary>
        /// Appended after every line, so line endings follow the host's line.separator setting.
        /// </summary>
        private static string EOL = java.lang.System.getProperty(LINE_SEPARATOR_PROP, LF);

        /// <summary>
        /// Reset to 0 when a new file is opened and incremented before use, so the first entry in
        /// each file is numbered 1.
        /// </summary>
        private int m_messageCount;

        /// <summary>
        /// These switches are refreshed from the options on each successful reload; the
        /// constructor's values remain if reload fails before reaching them.
        /// </summary>
        private bool m_logErrors;

        private bool m_logUIOps;

        private bool m_logMPX;

        private bool m_logDetails;

        /// <summary>
        /// logOperation writes an operation only when its total time is at least this value.
        /// </summary>
        private int m_logThreshold;

        /// <summary>
        /// Absolute path of the open file, or null when none is open; getLogPath returns it.
        /// </summary>
        private string m_logFile;

        /// <summary>
        /// Folder of the open file; reload starts a new file only when the configured folder
        /// differs from this one.
        /// </summary>
        private java.io.File m_logDir;

        /// <summary>
        /// Null when no file is open, and then every logging call writes nothing.
        /// </summary>
        private java.io.Writer m_writer;

        /// <summary>
        /// Defaults to the folder that holds the server list file from ConfigFiles.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
        public static string getDefaultLogOutputPath() {
            return com.tormelin.ConfigFiles.getServerList().getAbsoluteFile().getParentFile().getPath();
        }
        
        /// <summary>
        /// A null or empty Workspace::Log Output Path option falls back to the default. If the
        /// option names an existing file called tormelin-servers.xml, in any letter case, the
        /// option is rewritten to that file's parent folder and saved, so later reads get the
        /// folder directly.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
        private static string getLogOutputPath(com.tormelin.TormeLinClientOptions opts) {
            string path = opts.getOption("Workspace::Log Output Path", ((string)(null)));
            if (((path == null) 
                        || (path.Length == 0))) {
                return TormeLinLogger.getDefaultLogOutputPath();
            }
            else {
                java.io.File f = new java.io.File(path);
                if (((f.exists() 
                            && (!f.isDirectory())) 
                            && f.getName().Equals("tormelin-servers.xml", System.StringComparison.OrdinalIgnoreCase))) {
                    f = new java.io.File(f.getParent());
                    opts.setOption("Workspace::Log Output Path", f.getPath());
                    opts.save();
                }
                return f.getPath();
            }
        }
        
        /// <summary>
        /// Reloads the existing logger, or else creates it; the constructor itself calls reload.
        /// </summary>
        public static void reinitDefaultLogger() {
            if ((TormeLinLogger.m_logger != null)) {
                TormeLinLogger.getDefaultLogger().reload();
            }
            else {
                TormeLinLogger.getDefaultLogger();
            }
        }
        
        /// <summary>
        /// Checks again inside the lock so that callers racing on first use build only one logger;
        /// construction runs reload and can open a file.
        /// </summary>
        public static TormeLinLogger getDefaultLogger() {
            if ((TormeLinLogger.m_logger == null)) {
                lock (TormeLinLogger.m_sync) {
                    if ((TormeLinLogger.m_logger == null)) {
                        TormeLinLogger.m_logger = new TormeLinLogger();
                    }
                }
            }
            return TormeLinLogger.m_logger;
        }
        
        /// <summary>
        /// Starts with errors logged, the other switches off and a threshold of 10, then calls
        /// reload, which replaces these values from the options when it succeeds.
        /// </summary>
        [com.ms.vjsharp.cor.JavaFlags(4)]
        public TormeLinLogger() : 
                base() {
            this.m_messageCount = 0;
            this.m_logErrors = true;
            this.m_logUIOps = false;
            this.m_logMPX = false;
            this.m_logDetails = false;
            this.m_logThreshold = 10;
            this.m_logFile = ((string)(null));
            this.m_logDir = ((java.io.File)(null));
            this.m_writer = ((java.io.Writer)(null));
            this.reload();
        }
        
        public virtual bool logUIOperations() {
            return this.m_logUIOps;
        }
        
        public virtual bool logDetails() {
            return this.m_logDetails;
        }
        
        /// <summary>
        /// Any exception while reading options or opening the file leaves the logger with no
        /// writer, so later calls write nothing. The exception is shown through the error handler
        /// when one is set.
        /// </summary>
        public virtual void reload() {
            try {
                com.tormelin.TormeLinClientOptions opts = com.tormelin.TormeLinClientOptions.getDefault();
                opts.reloadIfNeeded();
                string outputPath = TormeLinLogger.getLogOutputPath(opts);
                java.io.File dir = new java.io.File(outputPath);
                // Only a first call or a change of folder closes the current writer and starts a
                // new file; an unchanged folder keeps the file and its counter.
                if (((this.m_logDir == null) 
                            || (!dir.Equals(this.m_logDir)))) {
                    if ((this.m_writer != null)) {
                        this.m_writer.close();
                    }
                    this.m_writer = ((java.io.Writer)(null));
                    this.m_logFile = ((string)(null));
                    this.m_logDir = ((java.io.File)(null));
                    this.m_messageCount = 0;
                    // A folder that still cannot be created shows up as an exception when the file
                    // stream opens, and the catch below handles it.
                    if ((!dir.exists())) {
                        dir.mkdirs();
                    }
                    string logFileName = ((string)(new java.lang.StringBuffer().append(TormeLinLogger.LOG_PREFIX).append(TormeLinLogger.m_fileDateFormat.format(new java.util.Date())).append(TormeLinLogger.LOG_EXT).ToString()));
                    java.io.File file = new java.io.File(dir, logFileName);
                    this.m_writer = new java.io.BufferedWriter(new java.io.OutputStreamWriter(new java.io.FileOutputStream(file), com.elrevia.tormelin.gui.util.EncodingSupport.getUTF8()));
                    this.m_logFile = file.getAbsolutePath();
                    this.m_logDir = dir;
                    // The build header is the first entry of each new file and is numbered 1,
                    // because m_messageCount was just reset.
                    this.logMessage(((string)(new java.lang.StringBuffer().append("TormeLin Log. Build ").append(Build.fullName()).append(" SDK:").append(com.tormelin.BuildNumber.getBuildString()).ToString())));
                }
                this.m_logErrors = opts.getWorkspaceLogErrors();
                this.m_logUIOps = opts.getWorkspaceLogUIOperations();
                this.m_logThreshold = opts.getWorkspaceLogThreshold();
                this.m_logDetails = opts.getWorkspaceLogCommandDetails();
                this.m_logMPX = opts.getWorkspaceLogEvents();
            }
            catch (System.Exception throwable) {
                // The logger then has no file, and it writes nothing until a later reload
                // succeeds.
                this.m_writer = ((java.io.Writer)(null));
                this.m_logFile = ((string)(null));
                this.m_logDir = ((java.io.File)(null));
                if ((TormeLinLogger.m_errorHandler != null)) {
                    UserInput.showError(TormeLinLogger.m_errorHandler, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(throwable));
                }
            }
            // Registration runs on every reload, whether or not the file setup succeeded.
            com.tormelin.NetMonitor.addMPXMessageListener(this);
            com.tormelin.NetMonitor.addServerCommandListener(this);
            com.tormelin.NetMonitor.addCacheAgentListener(this);
        }
        
        public static void setErrorHandler(ErrorHandler handler) {
            TormeLinLogger.m_errorHandler = handler;
        }
        
        public static ErrorHandler getErrorHandler(ErrorHandler handler) {
            return TormeLinLogger.m_errorHandler;
        }
        
        public virtual string getLogPath() {
            return this.m_logFile;
        }
        
        public virtual void logMessage(string message) {
            this.log(message, TormeLinLogger.MESSAGE_CODE);
        }
        
        /// <summary>
        /// Writes only when event logging is on, and uses the plain message code.
        /// </summary>
        public virtual void logMPXEvent(string @event) {
            if (this.m_logMPX) {
                this.log(@event, TormeLinLogger.MESSAGE_CODE);
            }
        }
        
        /// <summary>
        /// Synchronized on this instance. Marks the statistics with state 3 if they are not already
        /// in it, then reads the time values with selector 2 as the total, 4 as client time and 3
        /// as server time. Nothing is written unless UI-operation logging is on, the statistics are
        /// non-null and the total reaches m_logThreshold.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void logOperation(string caller, string operationName, com.elrevia.tormelin.gui.model.action.IOperationStatistics operationStats) {
            if ((this.m_logUIOps 
                        && (operationStats != null))) {
                if ((operationStats.getOperationState() != 3)) {
                    operationStats.setOperationState(3);
                }
                long totalTime = operationStats.getTimeValue(2);
                if ((totalTime >= this.m_logThreshold)) {
                    this.logMessage(((string)(new java.lang.StringBuffer().append("Statistics for Operation: ").append(operationName).ToString())));
                    // Percentages show at most two decimals; with a total of 200 and a client time
                    // of 50, the client share prints as 25%.
                    java.text.NumberFormat percentFormat = ((java.text.NumberFormat)(java.text.NumberFormat.getPercentInstance()));
                    percentFormat.setMaximumFractionDigits(2);
                    this.logSimpleMessage(caller, ((string)(new java.lang.StringBuffer().append("\tTotal operation time: ").append(totalTime).append(" msec").ToString())));
                    long clientTime = operationStats.getTimeValue(4);
                    string clientPercentTimeStr = percentFormat.format(((double)(((double)(clientTime)) / ((double)(totalTime)))));
                    this.logSimpleMessage(caller, ((string)(new java.lang.StringBuffer().append("\tClient execution time: ").append(clientTime).append(" msec (").append(clientPercentTimeStr).append(")").ToString())));
                    long serverTime = operationStats.getTimeValue(3);
                    string serverPercentTimeStr = percentFormat.format(((double)(((double)(serverTime)) / ((double)(totalTime)))));
                    string serverExecTimeMessage = ((string)(new java.lang.StringBuffer().append("\tServer execution time: ").append(serverTime).append(" msec (").append(serverPercentTimeStr).append(")").ToString()));
                    // With details on, the server line also gives the number of recorded commands.
                    // Each command is listed here only while event logging is off, because when it
                    // is on, end writes a line for every command as it finishes.
                    if (this.m_logDetails) {
                        com.tormelin.events.ServerCommandEvent[] serverCommands = operationStats.getServerCommands();
                        int count = (int)(java.lang.reflect.Array.getLength(serverCommands));
                        if ((count > 0)) {
                            serverExecTimeMessage = ((string)(new java.lang.StringBuffer().append(serverExecTimeMessage).append(", which includes the ").append(count).append(" commands:").ToString()));
                            this.logSimpleMessage(caller, serverExecTimeMessage);
                            if ((!this.m_logMPX)) {
                                for (int i = 0; (i < serverCommands.Length); i++) {
                                    com.tormelin.events.ServerCommandEvent ce = serverCommands[i];
                                    // An empty type name adds nothing, while a non-empty one
                                    // becomes a ", type = name" suffix.
                                    string typeName = ((string)((ce.getType() == null)? "" : ce.getType().getName()));
                                    string serverMPXEnabledString = ((string)(" mpx:"));
                                    if ((ce.getServer() != null)) {
                                        serverMPXEnabledString = ((string)(new java.lang.StringBuffer().append(serverMPXEnabledString).append(ce.getServer().isMPXEnabled()? "on" : "off").ToString()));
                                    }
                                    else {
                                        serverMPXEnabledString = ((string)(new java.lang.StringBuffer().append(serverMPXEnabledString).append("off").ToString()));
                                    }
                                    if ((((typeName != null) 
                                                && (typeName.Length > 0)) 
                                                && (!typeName.Equals("")))) {
                                        typeName = ((string)(new java.lang.StringBuffer().append(", type = ").append(typeName).ToString()));
                                    }
                                    // Commands are numbered from 1 within the operation, and a
                                    // command's error message, if any, follows on its own line.
                                    string ceMessage = ((string)(new java.lang.StringBuffer().append("\t  ").append((i + 1)).append(": Server Command ").append(ce.getCommandName()).append("(").append(ce.getCommandID()).append("), bytes sent = ").append(ce.getBytesSent()).append(", bytes received = ").append(ce.getBytesReceived()).append(", time = ").append(ce.getCommandTime()).append(" msec, ServerThreadID = ").append(ce.getServerThreadID()).append(((string)(typeName))).append(((string)(serverMPXEnabledString))).ToString()));
                                    java.lang.Throwable ceError = ce.getError();
                                    this.logSimpleMessage(caller, ceMessage);
                                    if ((ceError != null)) {
                                        this.logSimpleMessage(caller, ((string)(new java.lang.StringBuffer().append("\t\t").append(ceError.getMessage()).ToString())));
                                    }
                                }
                            }
                        }
                        else {
                            serverExecTimeMessage = ((string)(new java.lang.StringBuffer().append(serverExecTimeMessage).append(" (no server commands)").ToString()));
                            this.logSimpleMessage(caller, serverExecTimeMessage);
                        }
                    }
                    else {
                        this.logSimpleMessage(caller, serverExecTimeMessage);
                    }
                }
            }
        }
        
        public virtual void logWarning(string message) {
            this.log(message, TormeLinLogger.WARNING_CODE);
        }
        
        /// <summary>
        /// Dropped completely when error logging is switched off in the options.
        /// </summary>
        public virtual void logError(string message) {
            if (this.m_logErrors) {
                this.log(message, TormeLinLogger.ERROR_CODE);
            }
        }
        
        public virtual void logFatal(string message) {
            this.log(message, TormeLinLogger.FATAL_CODE);
        }
        
        /// <summary>
        /// Joins the number, timestamp, code and message with tabs; for example, the third entry, a
        /// warning, reads 3, tab, time, tab, W, tab, message. With no open file the counter does
        /// not advance.
        /// </summary>
        private void log(string message, string code) {
            if ((this.m_writer != null)) {
                string timestamp = ((string)(TormeLinLogger.m_dateFormat.format(new java.util.Date())));
                string logLine = ((string)(new java.lang.StringBuffer().append(this.m_messageCount += 1).append("\t").append(timestamp).append("\t").append(code).append("\t").append(message).ToString()));
                this.log(logLine);
            }
        }
        
        /// <summary>
        /// Writes the message to the file without a number or timestamp. When caller is non-empty,
        /// it also sends the message to the LogFactory logger of that name; the listener callbacks
        /// pass null or an empty caller, so their lines go only to the file.
        /// </summary>
        private void logSimpleMessage(string caller, string message) {
            this.log(message);
            if (((caller != null) 
                        && (caller.Length != 0))) {
                com.elrevia.sequoia.LogFactory.getLogger(caller).info(message);
            }
        }
        
        /// <summary>
        /// Flushes after every line so readers of the file, such as getLog, see everything written
        /// so far; write failures are printed and otherwise dropped.
        /// </summary>
        private void log(string message) {
            try {
                if ((this.m_writer != null)) {
                    this.m_writer.write(((string)(new java.lang.StringBuffer().append(message).append(TormeLinLogger.EOL).ToString())));
                    this.m_writer.flush();
                }
            }
            catch (java.io.IOException e) {
                e.printStackTrace();
            }
        }
        
        /// <summary>
        /// The NetMonitor callbacks return without writing when event logging is off or the event
        /// is null.
        /// </summary>
        public virtual void received(com.tormelin.events.MPXMessageEvent e) {
            if ((!this.m_logMPX)) {
                return ;
            }
            if ((e == null)) {
                return ;
            }
            this.logSimpleMessage(null, ((string)(new java.lang.StringBuffer().append("MPXMessageEvent: ").append(e.getClassName()).append(" ").append(e.getEventSubtype()).append(" ").append(e.getEventType()).append(" ").append(e.getEventVerb()).append(" ").append(e.getServerGUID()).append(" ").append(e.getViewID()).ToString())));
        }
        
        public virtual void start(com.tormelin.events.ServerCommandEvent e) {
            if ((!this.m_logMPX)) {
                return ;
            }
            if ((e == null)) {
                return ;
            }
            string start = ((string)(new java.lang.StringBuffer().append("ServerCommand: ").append(e.getCommandName()).append("(").append(e.getCommandID()).append(")").append(com.tormelin.util.DateTime.now().toLocalString()).append(" start").ToString()));
            this.logSimpleMessage("", start);
        }
        
        public virtual void end(com.tormelin.events.ServerCommandEvent e) {
            if ((!this.m_logMPX)) {
                return ;
            }
            if ((e == null)) {
                return ;
            }
            // Uses the same type and mpx suffixes as logOperation and adds the fetched property
            // name when the command triggered a property fetch. With details on, the current stack
            // trace follows, closed by a dashed line.
            string typeName = ((string)((e.getType() == null)? "" : e.getType().getName()));
            string serverMPXEnabledString = ((string)(" mpx:"));
            if ((e.getServer() != null)) {
                serverMPXEnabledString = ((string)(new java.lang.StringBuffer().append(serverMPXEnabledString).append(e.getServer().isMPXEnabled()? "on" : "off").ToString()));
            }
            else {
                serverMPXEnabledString = ((string)(new java.lang.StringBuffer().append(serverMPXEnabledString).append("off").ToString()));
            }
            if ((((typeName != null) 
                        && (typeName.Length > 0)) 
                        && (!typeName.Equals("")))) {
                typeName = ((string)(new java.lang.StringBuffer().append(", type = ").append(typeName).ToString()));
            }
            string fetchString = "";
            if (e.isPropertyFetchTriggered()) {
                fetchString = ((string)(new java.lang.StringBuffer().append(fetchString).append(" Property Fetch Triggered ").append(e.getPropertyNameBeingFetched()).ToString()));
            }
            string end = ((string)(new java.lang.StringBuffer().append("ServerCommand: ").append(e.getCommandName()).append("(").append(e.getCommandID()).append("), bytes sent = ").append(e.getBytesSent()).append(", bytes received = ").append(e.getBytesReceived()).append(", time = ").append(e.getCommandTime()).append(" msec, ServerThreadID = ").append(e.getServerThreadID()).append(((string)(typeName))).append(((string)(serverMPXEnabledString))).append(((string)(fetchString))).append(" ").append(com.tormelin.util.DateTime.now().toLocalString()).append(" end").ToString()));
            this.logSimpleMessage("", end);
            if (this.m_logDetails) {
                string[] stack = com.elrevia.tormelin.gui.util.RuntimeEnvironment.getStackTrace();
                for (int i = 0; (i < stack.Length); i++) {
                    this.logSimpleMessage("", stack[i]);
                }
                this.logSimpleMessage("", "------------------------------------------------------------------------------------");
            }
        }
        
        /// <summary>
        /// The error line needs event logging on, a non-null event and error logging on. The stack
        /// trace dump depends only on the details switch, so it can appear with no error line
        /// before it.
        /// </summary>
        public virtual void error(com.tormelin.events.ServerCommandEvent e) {
            if (((this.m_logMPX 
                        && (e != null)) 
                        && this.m_logErrors)) {
                if ((e.getError() != null)) {
                    this.logSimpleMessage("", ((string)(new java.lang.StringBuffer().append("ServerCommandError: ").append(e.getCommandName()).append(" ").append(e.getError().getMessage()).append(" ").append(com.tormelin.util.DateTime.now().toLocalString()).append(" error").ToString())));
                }
                else {
                    this.logSimpleMessage("", ((string)(new java.lang.StringBuffer().append("ServerCommandError: ").append(e.getCommandName()).append(" ").append(com.tormelin.util.DateTime.now().toLocalString()).append(" error").ToString())));
                }
            }
            if (this.m_logDetails) {
                string[] stack = com.elrevia.tormelin.gui.util.RuntimeEnvironment.getStackTrace();
                for (int i = 0; (i < stack.Length); i++) {
                    this.logSimpleMessage("", stack[i]);
                }
                this.logSimpleMessage("", "------------------------------------------------------------------------------------");
            }
        }
        
        /// <summary>
        /// Both cache-agent callbacks write the event's debug string, and only when event logging
        /// is on.
        /// </summary>
        public virtual void itemReceived(com.tormelin.events.CacheAgentEvent e) {
            if ((this.m_logMPX 
                        && (e != null))) {
                this.logSimpleMessage("", ((string)(new java.lang.StringBuffer().append("CacheAgentEventReceived: ").append(e.getDebugString()).ToString())));
            }
        }
        
        public virtual void itemMissed(com.tormelin.events.CacheAgentEvent e) {
            if ((this.m_logMPX 
                        && (e != null))) {
                this.logSimpleMessage("", ((string)(new java.lang.StringBuffer().append("CacheAgentEventMissed: ").append(e.getDebugString()).ToString())));
            }
        }
    }
}


#pragma warning restore 109
