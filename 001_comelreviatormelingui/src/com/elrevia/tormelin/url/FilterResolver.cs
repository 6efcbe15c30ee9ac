/*
 * Looks up a filter of a type for one URL segment. The base resolve scans the filters from
 * getChoices and returns the first whose name equals the segment text or whose ID matches;
 * otherwise it throws with one of the two messages below.
 */
using System;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;				

namespace com.elrevia.tormelin.url
{
	/// <summary>
	/// Resolves filters of a type by name or ID.
	/// </summary>
	[JavaFlags(32)]
	public class FilterResolver : AbstractResolver
	{
		public FilterResolver() : base()
		{
		}

		public override object[] getChoices(object context)
		{
			// The context must be a type; any other object fails this cast.
			return ((com.tormelin.Type)context).getFilters();
		}

		public override bool sameName(object choice, Segment segment)
		{
			return ((com.tormelin.Filter)choice).getName().Equals(segment.getSegment());
		}

		public override int getID(object choice)
		{
			return ((com.tormelin.Filter)choice).getID();
		}

		public override String nameNotFoundMessage()
		{
			return Res.getString(ResIDs.FILTER_NOT_FOUND_MSG);
		}

		public override string idNotFoundMessage()
		{
			return Res.getString(ResIDs.FILTER_ID_NOT_FOUND_MSG);
		}
	}
}
