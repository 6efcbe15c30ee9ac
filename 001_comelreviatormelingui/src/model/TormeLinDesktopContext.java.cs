#pragma warning disable 109
namespace com.elrevia.tormelin.gui.model {
    
    
    #line 10 "TormeLinDesktopContext.java"
    /// <summary>
    /// Process-wide holder for the one desktop instance; getDesktop returns null until setDesktop
    /// is called.
    /// </summary>
    public class TormeLinDesktopContext {
        
        private static TormeLinDesktop m_desktop;
        
        public static TormeLinDesktop getDesktop() {
            return TormeLinDesktopContext.m_desktop;
        }
        
        #line 30 "TormeLinDesktopContext.java"
        public static void setDesktop(TormeLinDesktop desktop) {
            TormeLinDesktopContext.m_desktop = desktop;
        }
    }
}

#line 36 "TormeLinDesktopContext.java"

#pragma warning restore 109
