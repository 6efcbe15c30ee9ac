/*
 * Looks up a group of a server for one URL segment, by ID or by the group's hierarchy path. The
 * base resolve scans every group of the server's administration and calls sameName or getID on
 * each until one matches.
 */
using java.net;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;				

namespace com.elrevia.tormelin.url
{
	/// <summary>
	/// Resolves groups of a server by their encoded hierarchy or ID.
	/// </summary>
	[JavaFlags(32)]
	public class GroupResolver : AbstractResolver
	{
		public GroupResolver() : base()
		{
		}

		public override object[] getChoices(object context)
		{
			return ((com.tormelin.Server)context).getAdministration().getGroups();
		}

		public override bool sameName(object choice, Segment segment)
		{
			// The formatter returns the hierarchy in encoded URL form, so it is decoded before
			// being compared with the segment text; a decode failure is rethrown wrapped in
			// NestedException.
			string name = TormeLinURLFormatter.getEncodedGroupHierarchy((com.tormelin.Group)choice);
			try
			{
				string groupHierarchy = Segment.decode(name);
				return groupHierarchy.Equals(segment.getSegment());
			}
			catch (MalformedURLException e)
			{
				throw new NestedException(e);
			}
		}

		public override int getID(object choice)
		{
			return ((com.tormelin.Group)choice).getID();
		}

		public override string nameNotFoundMessage()
		{
			return Res.getString(ResIDs.GROUP_NOT_FOUND_MSG);
		}

		public override string idNotFoundMessage()
		{
			return Res.getString(ResIDs.GROUP_ID_NOT_FOUND_MSG);
		}
	}
}
