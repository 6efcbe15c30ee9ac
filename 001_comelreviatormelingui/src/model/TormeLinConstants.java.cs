/*
 * Groups integer codes for error-handler message kinds (0 to 4), the side of a button extension
 * (0, 1), desktop window arrangements (0 to 3) and list versus tree views (0, 1). The same numbers
 * repeat across groups, so an int alone does not say which group it belongs to.
 */
#pragma warning disable 109
namespace com.elrevia.tormelin.gui.model {
    
    
    public class TormeLinConstants {
        
        public const int ERROR_HANDLER_WARNING = 0;
        
        public const int ERROR_HANDLER_ERROR = 1;
        
        public const int ERROR_HANDLER_INFORMATION = 2;
        
        public const int ERROR_HANDLER_QUESTION = 3;
        
        public const int ERROR_HANDLER_PLAIN = 4;
        
        public const int BUTTON_EXTENSION_LEFT = 0;
        
        public const int BUTTON_EXTENSION_RIGHT = 1;
        
        public const int TORMELIN_DESKTOP_CASCADE = 0;
        
        public const int TORMELIN_DESKTOP_TILE_HORIZONTALLY = 1;
        
        public const int TORMELIN_DESKTOP_TILE_VERTICALLY = 2;
        
        public const int TORMELIN_DESKTOP_ARRANGE_ICONS = 3;
        
        public const int VIEW_TYPE_LIST_VIEW = 0;
        
        public const int VIEW_TYPE_TREE_VIEW = 1;
        
        public TormeLinConstants() : 
                base() {
        }
    }
}


#pragma warning restore 109
