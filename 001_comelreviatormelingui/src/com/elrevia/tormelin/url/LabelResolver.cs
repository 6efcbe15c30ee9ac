/*
 * Looks up a label of a view for one URL segment. The base resolve scans the view's labels and
 * returns the first with an equal name or ID; otherwise it throws using the label messages below.
 */
using java.text;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;				

namespace com.elrevia.tormelin.url
{
	/// <summary>
	/// Resolves labels of a view by name or ID.
	/// </summary>
	[JavaFlags(32)]
	public class LabelResolver : AbstractResolver
	{
		public LabelResolver() : base()
		{
		}

		public override object[] getChoices(object context)
		{
			// The context must be a view.
			return ((com.tormelin.View)context).getLabels();
		}

		public override bool sameName(object choice, Segment segment)
		{
			return ((com.tormelin.Label)choice).getName().Equals(segment.getSegment());
		}

		public override int getID(object choice)
		{
			return ((com.tormelin.Label)choice).getID();
		}

		public override string nameNotFoundMessage()
		{
			return Res.getString(ResIDs.LABEL_NOT_FOUND_MSG);
		}

		public override string idNotFoundMessage()
		{
			return Res.getString(ResIDs.LABEL_ID_NOT_FOUND_MSG);
		}
	}
}
