/*
 * Carries two flags, isText and isCase, which the constructor sets and the setters can change
 * later; the class only stores them and makes no decision from them.
 */
#pragma warning disable 109
namespace com.elrevia.tormelin.gui.model {
    
    
    public class SortOpts {
        
        private bool isText;
        
        private bool isCase;
        
        public SortOpts(bool text, bool cased) : 
                base() {
            this.isText = text;
            this.isCase = cased;
        }
        
        public virtual bool getIsText() {
            return this.isText;
        }
        
        public virtual bool getIsCase() {
            return this.isCase;
        }
        
        public virtual void setText(bool text) {
            this.isText = text;
        }
        
        public virtual void setCase(bool ca) {
            this.isCase = ca;
        }
    }
}


#pragma warning restore 109
