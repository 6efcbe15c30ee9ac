/*
 * Resolves a path segment to one of the queries defined on a com.tormelin.Type, in the same way as
 * the property resolver. Candidates come from the type, a match is by name against the decoded
 * segment text or by numeric ID, and failures are reported with query-specific resource texts.
 */
using System;

namespace com.elrevia.tormelin.url
{
	[com.ms.vjsharp.cor.JavaFlags(32)]
	public class QueryResolver:AbstractResolver
	{
        public QueryResolver()
        {
        }
        public override System.Object[] getChoices(System.Object context)
        {
            // The context must be a com.tormelin.Type. The queries array is returned as is, not
            // copied.
            return ((com.tormelin.Type)context).getQueries();
        }
        public override bool sameName(System.Object choice, Segment segment)
        {
            return com.ms.vjsharp.lang.StringImpl.equals(((com.tormelin.Query)choice).getName(), (System.Object)segment.getSegment());
        }
        public override int getID(System.Object choice)
        {
            // The value handed to the base resolver as this query's numeric identifier.
            return ((com.tormelin.Query)choice).getID();
        }
        public override System.String nameNotFoundMessage()
        {
            return com.elrevia.tormelin.url.Res.getString(com.elrevia.tormelin.url.ResIDs.QUERY_NOT_FOUND_MSG);
        }
        public override System.String idNotFoundMessage()
        {
            return com.elrevia.tormelin.url.Res.getString(com.elrevia.tormelin.url.ResIDs.QUERY_ID_NOT_FOUND_MSG);
        }
    }
}
