/*
 * Orders types by the component order saved in the user's ExtraPersonalOptions for a server. The
 * first overload offers all of the server's types, and the second keeps only the names in the
 * option that resolve to a type found in the given array.
 */
using com.tormelin;

namespace com.elrevia.tormelin.gui.model
{
    public class ComponentOrderModel
    {
        public static Type[] getComponentOrder( Server server )
        {
            return getComponentOrder( server, (Type[])server.getTypes().toArray( new Type[server.getTypes().size()]) );
        }

        /// <summary>
        /// The result follows the saved order. A type in svrTypes whose name is not in the option
        /// is left out, and a name listed twice gives the type twice. An empty option gives an
        /// empty array.
        /// </summary>
        public static Type[] getComponentOrder( Server server, Type[] svrTypes )
        {
            string[] names = ExtraPersonalOptions.getComponentOrder( server );
            com.elrevia.tormelin.gui.util.ObjectList lst = new com.elrevia.tormelin.gui.util.ObjectList();
            com.elrevia.tormelin.gui.util.ObjectList types = new com.elrevia.tormelin.gui.util.ObjectList();
            types.addAll( svrTypes );
            TypeCollection allTypes = server.getTypes();
            for( int i=0; i<names.Length; i++ )
            {
                Type cur = allTypes.find( names[i] );
                // This test limits the result to the types the caller passed in, even when the
                // server has more.
                if( types.contains( cur ) )
                    lst.add( cur );
            }
            Type[] result = new Type[ lst.size() ]; lst.toArray( result );
            return result;
        }
    }
}
