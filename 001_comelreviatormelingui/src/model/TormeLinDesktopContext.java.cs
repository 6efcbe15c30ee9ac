/*
 * Holds one process-wide TormeLinDesktop in a static field; getDesktop returns null until
 * setDesktop is called, and each setDesktop call replaces the earlier value.
 */
#pragma warning disable 109
namespace com.elrevia.tormelin.gui.model {
    
    
    public class TormeLinDesktopContext {
        
        private static TormeLinDesktop m_desktop;
        
        public static TormeLinDesktop getDesktop() {
            return TormeLinDesktopContext.m_desktop;
        }
        
        public static void setDesktop(TormeLinDesktop desktop) {
            TormeLinDesktopContext.m_desktop = desktop;
        }
    }
}


#pragma warning restore 109
