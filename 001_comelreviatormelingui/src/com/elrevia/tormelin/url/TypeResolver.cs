/*
 * Resolves a URL segment to a Type among the types of a Server passed as context, matching on the
 * type's exact name, and registers shared static Property, Filter and Query resolvers under those
 * names; messages for failed lookups come from resource strings.
 */
using com.ms.vjsharp.lang;
using System;
using TormeLin = com.tormelin;

namespace com.elrevia.tormelin.url
{
    public class TypeResolver : AbstractResolver
    {
        private static Resolver PROPERTY_RESOLVER = new PropertyResolver();
        private static Resolver FILTER_RESOLVER = new FilterResolver();
        private static Resolver QUERY_RESOLVER = new QueryResolver();

        public TypeResolver()
        {
            register("Property", PROPERTY_RESOLVER);
            register("Filter", FILTER_RESOLVER);
            register("Query", QUERY_RESOLVER);
        }

        public override object[] getChoices(object context)
        {
            return ((TormeLin.TormeLinCollection)((TormeLin.Server)context).getTypes()).toArray();
        }

        public override bool sameName(object choice, Segment segment)
        {
            return StringImpl.equals(((TormeLin.Type)choice).getName(), segment.getSegment());
        }

        public override int getID(object choice)
        {
            // Every type reports -1, since no numeric ID is read from it.
            return -1;
        }

        public override string nameNotFoundMessage()
        {
            return Res.getString(ResIDs.TYPE_NOT_FOUND_MSG);
        }

        public override string idNotFoundMessage()
        {
            return Res.getString(ResIDs.TYPE_ID_NOT_FOUND_MSG);
        }
    }
}
