/*
 * Looks up a project of a server for one URL segment, by name or ID. The base resolve scans the
 * refreshed project list that getChoices returns.
 */
using System;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;				

namespace com.elrevia.tormelin.url
{
	/// <summary>
	/// Resolves projects of a server by name or ID.
	/// </summary>
	[JavaFlags(32)]
	public class ProjectResolver : AbstractResolver
	{
		//
		// Class Attributes
		//
		private static Resolver VIEW_RESOLVER = new ViewResolver();

		public ProjectResolver() : base()
		{
			// Registers the shared view resolver under the "View" namespace. As the first
			// registration, it also becomes the default that getResolver returns for a null
			// namespace.
			register("View", VIEW_RESOLVER);
		}

		public override object[] getChoices(object context)
		{
			return SDKTypedResourceUtils.getRefreshedProjects((com.tormelin.Server)context);
		}

		public override bool sameName(object choice, Segment segment)
		{
			return ((com.tormelin.Project)choice).getName().Equals(segment.getSegment());
		}

		public override int getID(object choice)
		{
			return ((com.tormelin.Project)choice).getID();
		}

		public override string nameNotFoundMessage()
		{
			return Res.getString(ResIDs.PROJECT_NOT_FOUND_MSG);
		}

		public override string idNotFoundMessage()
		{
			return Res.getString(ResIDs.PROJECT_ID_NOT_FOUND_MSG);
		}
	}
}
