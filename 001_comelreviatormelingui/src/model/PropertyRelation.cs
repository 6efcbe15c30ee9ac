namespace com.elrevia.tormelin.gui.model
{
    /// <summary>Information on how to specify a relation for a property</summary>
    /// <version>	   2.0 </version>
    public class PropertyRelation
    {
        /// <summary>
        /// The arguments are stored as given; no value is checked.
        /// </summary>
        public PropertyRelation(System.String propertyName, System.String relation, System.String value, JoinType joinType)
        {
            this.propertyName = propertyName;
            this.relation = relation;
            this.value = value;
            this.joinType = joinType;
        }
        
        /// <summary>
        /// The name may come from the UI or from resources, so it can be a localized label rather
        /// than an internal name.
        /// </summary>
        public virtual System.String getPropertyName()
        {
            return propertyName;
        }
        
        public virtual void  setPropertyName(System.String propertyName)
        {
            this.propertyName = propertyName;
        }
        
        /// <summary>
        /// The relation holds the operator's UI text or the filter operator, not a parsed
        /// comparison.
        /// </summary>
        public virtual System.String getRelation()
        {
            return relation;
        }
        
        public virtual void  setRelation(System.String relation)
        {
            this.relation = relation;
        }
        
        /// <summary>
        /// The value is kept as text; turning it into the property's type is left to the caller.
        /// </summary>
        public virtual System.String getValue()
        {
            return value;
        }
        
        public virtual void  setValue(System.String value)
        {
            this.value = value;
        }
        
        /// <summary>
        /// The join type of the first relation in a chain has no meaning; NONE exists for it.
        /// </summary>
        public virtual JoinType getJoinType()
        {
            return joinType;
        }
        
        public virtual void setJoinType(JoinType joinType)
        {
            this.joinType = joinType;
        }

        /// <summary>Defines how to join this relation with the previous relation</summary>
        public enum JoinType
        {
            /* This really shouldn't need to exist because a join type should not be 
            * specified for a first relation.  Unforunatly, when I tried to define 
            * the enum without NONE, the static init on forms wouldn't start until
            * you had clicked on a joinType, so NONE exists ONLY for a boring historical reason. */

            NONE,
            /// <summary>
            /// AND and OR join this relation with the one before it, never with the one after.
            /// </summary>
            AND, // Adjacent relations must both be true
            OR // Either adjacent relation must be true
        }

        /// <summary>Property or Field name (can be relationalized from UI or resources.rc file)</summary>
        private System.String propertyName;
        /// <summary>What comparititive operator should it use? (text in UI, operator from filter.rc)</summary>
        private System.String relation;
        /// <summary>Value used in relation specifier (can be unlocalized from UI)</summary>
        private System.String value;
        /// <summary>What join should be put between this relation and previous (text in UI, operator from filter.rc)</summary>
        private JoinType joinType;
    }
}
