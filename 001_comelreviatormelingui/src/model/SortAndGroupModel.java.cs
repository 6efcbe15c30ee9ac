/*
 * Holds one type's sortable properties in two ordered lists, all properties and the non-advanced
 * subset, and showAdvanced chooses which list getProperties returns. initFromType records the type
 * and passes its properties to initFromProperties. That method sorts them, drops MapProperty
 * entries and rebuilds both lists. Calling initFromProperties directly leaves any earlier type in
 * place.
 */
#pragma warning disable 109
namespace com.elrevia.tormelin.gui.model {
    
    
    public class SortAndGroupModel {
        
        private java.util.Vector m_allProps;
        
        private java.util.Vector m_notAdvancedProps;
        
        private bool m_advanced;
        
        private com.tormelin.Type m_type;
        
        public SortAndGroupModel() : base() {
            this.m_advanced = false;
            this.m_type = ((com.tormelin.Type)(null));
            this.m_allProps = new java.util.Vector();
            this.m_notAdvancedProps = new java.util.Vector();
        }
        
        public virtual void initFromType(com.tormelin.Type type) {
            this.m_type = type;
            this.initFromProperties(((com.tormelin.Property[])(((com.tormelin.TormeLinCollection)(type.getProperties())).toArray(new com.tormelin.Property[0]))));
        }
        
        public virtual void initFromProperties(com.tormelin.Property[] props) {
            this.m_allProps = new java.util.Vector();
            this.m_notAdvancedProps = new java.util.Vector();
            // The loop reads props after this call, so both lists follow whatever order the sort
            // leaves in the caller's array.
            com.tormelin.util.QuickSort.sortArray(((object[])(props)), new PropertySortCompare());
            for (int i = 0; (i < props.Length); i++) {
                com.tormelin.Property p = props[i];
                if ((p is com.tormelin.MapProperty)) {
                    continue;
                }
                this.m_allProps.addElement(p);
                if ((!p.isAdvanced())) {
                    this.m_notAdvancedProps.addElement(p);
                }
            }
        }
        
        public virtual com.tormelin.Property[] getProperties() {
            // Copies the chosen list into a new array, so callers cannot change the stored lists
            // through the result.
            java.util.Vector v = ((java.util.Vector)(this.m_advanced? this.m_allProps: this.m_notAdvancedProps));
            com.tormelin.Property[] props = new com.tormelin.Property[v.size()];
            v.copyInto(props);
            return props;
        }
        
        /// <summary>
        /// Searches the type's own property collection rather than the filtered lists, and returns
        /// null until initFromType has set a type.
        /// </summary>
        public virtual com.tormelin.Property getPropertyForID(int id) {
            if ((this.m_type != null)) {
                return this.m_type.getProperties().find(id);
            }
            return ((com.tormelin.Property)(null));
        }
        
        public virtual void showAdvanced(bool adv) {
            this.m_advanced = adv;
        }
    }
}


#pragma warning restore 109
