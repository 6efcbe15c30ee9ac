/*
 * Static logging to standard output with numeric priorities, where a lower number means more
 * severe. Each level has three overloads: one without an exception, one taking a
 * java.lang.Throwable and one taking a System.Exception. All of them funnel into one of two report
 * methods. A message prints only when its priority is at most the level set by setDebugLevel;
 * until that is called the level is 0, so only FATAL appears. Output is a level name, a
 * java.util.Date timestamp and the message, and any failure while printing is swallowed.
 */
namespace com.elrevia.tormelin.gui {
    
    using java.util;
    
    using System;

    // * Simple logging facility for the TormeLin GUI.
    // *-
    public class Debug {
        
        // * Priority levels; number values don't have to be consecutive.
        // *-
        public const int NONE = System.Int32.MaxValue;
        /// <summary>
        /// Ordered by severity: a level of N prints priorities 0 through N.
        /// </summary>
        public const int DEBUG = 4;
        public const int INFO = 3;
        public const int WARN = 2;
        public const int ERROR = 1;
        public const int FATAL = 0;
        
        // * The debug output level.
        // *-
        private static int m_level;
        
        /// <summary>
        /// Private, so the class is used only through its static members.
        /// </summary>
        private Debug() {
        }
        
        // * Sets the debug level.
        // *-
        public static void setDebugLevel(int priority) {
            Debug.m_level = priority;
        }
        
        // * Registers a resource ID with its default pattern; returns the ID, the key Res looks up.
        // *-
        public static string register(string key, string defaultPattern) {
            return key;
        }
        
        // fatal
        public static void fatal(object message) {
            // The cast picks the Throwable overload of report; a bare null would match both
            // overloads and not compile.
            report(FATAL, message, ((java.lang.Throwable) null));
        }
        
        public static void fatal(object message, java.lang.Throwable t) {
            report(FATAL, message, t);
        }
        
        public static void fatal(object message, System.Exception t) {
            report(FATAL, message, t);
        }
        
        // error
        public static void error(object message) {
            report(ERROR, message, ((java.lang.Throwable) null));
        }
        
        public static void error(object message, java.lang.Throwable t) {
            report(ERROR, message, t);
        }
        
        public static void error(object message, System.Exception t) {
            report(ERROR, message, t);
        }
        
        // warn
        public static void warn(object message) {
            report(WARN, message, ((java.lang.Throwable) null));
        }
        
        public static void warn(object message, java.lang.Throwable t) {
            report(WARN, message, t);
        }
        
        public static void warn(object message, System.Exception t) {
            report(WARN, message, t);
        }
        
        // info
        public static void info(object message) {
            report(INFO, message, ((java.lang.Throwable) null));
        }
        
        public static void info(object message, java.lang.Throwable t) {
            report(INFO, message, t);
        }
        
        public static void info(object message, System.Exception t) {
            report(INFO, message, t);
        }
        
        // debug
        public static void debug(object message) {
            report(DEBUG, message, ((java.lang.Throwable) null));
        }
        
        public static void debug(object message, java.lang.Throwable t) {
            report(DEBUG, message, t);
        }
        
        public static void debug(object message, System.Exception t) {
            report(DEBUG, message, t);
        }
        
        // * Returns true when the current debug level is at least DEBUG.
        // *-
        public static bool isDebugEnabled() {
            // True only for levels of 4 or more.
            if (Debug.m_level < DEBUG) {
                return false;
            } else {
                return true;
            }
        }
        
        // * Returns true when the current debug level is at least INFO.
        // *-
        public static bool isInfoEnabled() {
            // True only for levels of 3 or more.
            if (Debug.m_level < INFO) {
                return false;
            } else {
                return true;
            }
        }
        
        // * @param priority  - a priority of the event
        // * @param message   - an event to be reported
        // * @param t         - a Throwable to be reported
        // *-
        private static void report(int priority, object message, java.lang.Throwable t) {
            // Any exception from formatting or printing is swallowed, so logging never fails the
            // caller.
            try {
                // With the level at INFO (3), a DEBUG (4) call is dropped while a WARN (2) call
                // prints.
                if (priority <= Debug.m_level) {
                    if (message != null) {
                        java.lang.System.@out.println(new java.lang.StringBuffer().append(levelName(priority)).append(" [").append(timestamp()).append("]: ").append(message).ToString());
                    }
                    if (t != null) {
                        if (message == null) {
                            // Header line used when only an exception is given; with both
                            // arguments null nothing prints.
                            java.lang.System.@out.println(new java.lang.StringBuffer().append(levelName(priority)).append("  [").append(timestamp()).append("]").ToString());
                        }
                        // Java prints the trace itself to its error stream, whereas the
                        // System.Exception overload below prints the StackTrace text on standard
                        // output.
                        t.printStackTrace();
                    }
                }
            } catch (System.Exception) {
            }
        }
        
        private static void report(int priority, object message, System.Exception t) {
            try {
                if (priority <= Debug.m_level) {
                    if (message != null) {
                        java.lang.System.@out.println(new java.lang.StringBuffer().append(levelName(priority)).append(" [").append(timestamp()).append("]: ").append(message).ToString());
                    }
                    if (t != null) {
                        if (message == null) {
                            java.lang.System.@out.println(new java.lang.StringBuffer().append(levelName(priority)).append("  [").append(timestamp()).append("]").ToString());
                        }
                        java.lang.System.@out.println(t.StackTrace);
                    }
                }
            } catch (System.Exception) {
            }
        }
        
        private static string timestamp() {
            // The timestamp uses java.util.Date's string form.
            return (new Date()).ToString();
        }
        
        // * Converts the integral level into a string name.
        // *-
        private static string levelName(int level) {
            // Clamping keeps out-of-range values on known names: 7 prints as DEBUG and -2 as
            // FATAL.
            int clamped = level;
            if (clamped > DEBUG) {
                clamped = DEBUG;
            }
            if (clamped < FATAL) {
                clamped = FATAL;
            }
            
            switch (clamped) {
                case NONE:
                    return "NONE";
                case DEBUG:
                    return "DEBUG";
                case INFO:
                    return "INFO";
                case WARN:
                    return "WARN";
                case ERROR:
                    return "ERROR";
                case FATAL:
                    return "FATAL";
            }
            return "????";
        }
    }
}
