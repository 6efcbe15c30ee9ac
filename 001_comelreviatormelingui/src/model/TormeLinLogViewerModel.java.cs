/*
 * Reads the default logger's current log file back as one string, with its lines joined by CRLF.
 */
#pragma warning disable 109
namespace com.elrevia.tormelin.gui.model {
    
    
    public class TormeLinLogViewerModel {
        
        private const string EOL = "\r\n";
        
        private TormeLinLogViewerModel() : 
                base() {
        }
        
        /// <summary>
        /// Returns an empty string when the logger has no log path, or when the path is missing or
        /// is a directory; open and read failures propagate as IOException. If no logger exists
        /// yet, getDefaultLogger creates one here, and that opens a new log file.
        /// </summary>
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/io/IOException;")]
        public static string getLog() {
            java.lang.StringBuffer logText = new java.lang.StringBuffer();
            TormeLinLogger tormelinLogger = TormeLinLogger.getDefaultLogger();
            string logPath = ((string)(tormelinLogger.getLogPath()));
            if ((logPath != null)) {
                java.io.File file = new java.io.File(logPath);
                if ((file.exists() 
                            && (!file.isDirectory()))) {
                    // Decodes the file as UTF-8 and puts CRLF after every line, including the
                    // last, whatever line endings the file used.
                    java.io.BufferedReader reader = new java.io.BufferedReader(new java.io.InputStreamReader(new java.io.FileInputStream(file), com.elrevia.tormelin.gui.util.EncodingSupport.getUTF8()));
                    for (string line = reader.readLine(); (line != null); line = reader.readLine()) {
                        logText.append(line);
                        logText.append(TormeLinLogViewerModel.EOL);
                    }
                    reader.close();
                }
            }
            return ((string)(logText.ToString()));
        }
    }
}


#pragma warning restore 109
