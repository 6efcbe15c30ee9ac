/*
 * Supplies the resolver base with the properties of a com.tormelin.Type as the candidates for one
 * path segment. A candidate matches either by its name against the segment's decoded text or by
 * its numeric ID, and resource texts describe the case where neither matches.
 */
using System;

namespace com.elrevia.tormelin.url
{
	[com.ms.vjsharp.cor.JavaFlags(32)]
	public class PropertyResolver:AbstractResolver
	{
		public PropertyResolver()
		{
		}
		
		public override System.Object[] getChoices(System.Object context)
		{
			// The context must be a com.tormelin.Type; any other object throws an invalid cast
			// exception.
			com.tormelin.PropertyCollection props = ((com.tormelin.Type) context).getProperties();
			return ((com.tormelin.TormeLinCollection) props).toArray(new com.tormelin.Property[0]);
		}

		public override bool sameName(System.Object choice, Segment segment)
		{
			// Compares against getSegment, the percent-decoded text, so a segment written as
			// Due%20Date matches a property named Due Date.
			return com.ms.vjsharp.lang.StringImpl.equals(((com.tormelin.Property) choice).getName(), (System.Object) segment.getSegment());
		}

		public override int getID(System.Object choice)
		{
			return ((com.tormelin.Property) choice).getID();
		}

		public override System.String nameNotFoundMessage()
		{
			// Looked up through Res, so a missing resource entry shows the key name itself.
			return com.elrevia.tormelin.url.Res.getString(com.elrevia.tormelin.url.ResIDs.PROPERTY_NOT_FOUND_MSG);
		}

		public override System.String idNotFoundMessage()
		{
			return com.elrevia.tormelin.url.Res.getString(com.elrevia.tormelin.url.ResIDs.PROPERTY_ID_NOT_FOUND_MSG);
		}
	}
}
