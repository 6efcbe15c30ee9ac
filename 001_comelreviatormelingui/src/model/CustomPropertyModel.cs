/*
 * Picks which properties of a type can be customised, and whether the user may change them.
 * initByType stores the type, checks for SERVER_MODIFY_SCHEMA permission, reloads the server's
 * types and calls refresh. refresh fetches the type again by name, filters its properties and
 * sorts them by display name. getProperties returns that last filtered list. When no type is set,
 * the list is empty and enableProperty does nothing.
 */
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
    /**
     * This class returns the custom properties relative to the Type being viewed
     */
    public class CustomPropertyModel
    {
        private ViewMember.Type m_type;
        private Property[] m_props;
        /// <summary>
        /// Public and also returned by isEnabled. It is false when no type is set, and otherwise
        /// true only if the server grants the user SERVER_MODIFY_SCHEMA.
        /// </summary>
        public bool m_enabled;

        public CustomPropertyModel()
        {
            m_type = null;        
            m_props = new Property[0];
        }

        public virtual void initByType( ViewMember.Type type )
        {
            m_type = type;
            if( m_type != null )
            {
                Server s = m_type.getServer();
                ServerAdministration sa = s.getAdministration();            
                PermissionCollection pc = new PermissionCollection( Permission.SERVER_MODIFY_SCHEMA );
                m_enabled = sa.hasPermissions(pc);
            }
            else
                m_enabled = false;

            // Reloading the server's types first lets the lookup by name in refresh return fresh
            // data.
            if( m_type != null )
                m_type.getServer().getTypes().refresh();
            refresh();
        }

        public virtual ViewMember.Type getType()
        {
            return m_type;
        }

        public virtual bool isEnabled()
        {
            return m_enabled;
        }

        /// <summary>
        /// Swaps m_type for the server's current copy only while the server is connected, and
        /// otherwise keeps the object it holds.
        /// </summary>
        public virtual void refresh()
        {
            if( m_type != null )
            {
            Server ss = m_type.getServer();
            if( ss != null && ss.isConnected() )
                m_type = (ViewMember.Type)ss.getTypes().find( m_type.getName() );
            com.elrevia.tormelin.gui.util.ObjectList lst = new com.elrevia.tormelin.gui.util.ObjectList();
            foreach( Property p in (Property[]) m_type.getProperties().toArray(new Property[ m_type.getProperties().size()])  )
            {
                bool add = false;
                // A property is kept if it is user-defined, or if it is enumerated, restricted or
                // user-modifiable, and SDKTypeUtils.isCustomComponent reports false for its own
                // type.
                bool isCustomComp = SDKTypeUtils.isCustomComponent( p.getType() );
                if( p.isUserDefined() )
                    add = true;
                else if( p is EnumeratedProperty && !isCustomComp )
                {
                    if( p.isRestricted() || p.isUserModifiable() )
                        add = true;
                }
                if( !add )
                {
                    // On a custom component type, system-defined properties are also kept, except
                    // advanced, calculated and header ones. Those are skipped with continue.
                    if( SDKTypeUtils.isCustomComponent( m_type ) )
                    {
                        if( p.isSysDefined() )
                        {
                            if( p.isAdvanced() || p.isCalculated() || p.isHeader() )
                                continue;
                            else
                                add = true;
                        }
                    }
                }
                if( add )
                    lst.add( p );
            }
            m_props = new Property[ lst.size() ];
            lst.toArray( m_props );
            // Sorted by the localized display name that PropertyDisplayNameView supplies.
            L10N.sort( m_props, new PropertyDisplayNameView() );
            }
            else
                m_props = new Property[0];
        }

        public virtual Property[] getProperties()
        {
            return m_props;
        }

        public virtual void enableProperty( Property p, bool enabled )
        {
            if( m_type != null )
            {
                // The change is applied at once with update, not on a later save.
                p.setEnabled( enabled );
                p.update();
            }
        }

        /// <summary>
        /// Supplies each property's display name as the text the sort compares. It expects every
        /// object passed to be a Property.
        /// </summary>
        public class PropertyDisplayNameView : StringView
        {
            public virtual string getText( object o )
            {
                Property p = (Property)o;
                return SDKDisplayNames.getPropertyDisplayName( p );
            }
        }
    }
}
