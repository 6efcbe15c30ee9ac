/*
 * Looks up a promotion state for one URL segment. The base resolve scans the states of the view's
 * promotion model and returns the first whose name equals the segment text or whose ID matches;
 * otherwise it throws with the messages below.
 */
using System;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;				

namespace com.elrevia.tormelin.url
{
	/// <summary>
	/// Resolves promotion states of a view by name or ID.
	/// </summary>
	[JavaFlags(32)]
	public class PromotionStateResolver : AbstractResolver
	{
		public PromotionStateResolver() : base()
		{
		}

		public override object[] getChoices(object context)
		{
			// The context must be a view.
			return ((com.tormelin.View)context).getPromotionModel().getPromotionStates();
		}

		public override bool sameName(object choice, Segment segment)
		{
			return ((com.tormelin.PromotionState)choice).getName().Equals(segment.getSegment());
		}

		public override int getID(object choice)
		{
			return ((com.tormelin.PromotionState)choice).getID();
		}

		public override string nameNotFoundMessage()
		{
			return Res.getString(ResIDs.PROMOTION_STATE_NOT_FOUND_MSG);
		}

		public override string idNotFoundMessage()
		{
			return Res.getString(ResIDs.PROMOTION_STATE_ID_NOT_FOUND_MSG);
		}
	}
}
