using System;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model
{
	/// <summary>
	/// Static helpers that apply the Link Properties dialog values to a Link and format its
	/// endpoint details.
	/// </summary>
	public class LinkPropertiesModel
	{
		
		/// <param name="link">Link to update
		/// </param>
		/// <param name="comment">Comment string
		/// </param>
		/// <param name="sourceFloat">Whether Link source is floating
		/// </param>
		/// <param name="sourcePin">The ViewMember pinned by Link source or null
		/// </param>
		/// <param name="targetFloat">Whether Link target is floating
		/// </param>
		/// <param name="targetPin">The ViewMember pinned by Link target or null
		/// </param>
		/// <returns> true if update is required and false otherwise
		/// </returns>
		public static bool  updateLink(com.tormelin.Link link, System.String comment, bool sourceFloat, com.tormelin.ViewMember sourcePin, bool targetFloat, com.tormelin.ViewMember targetPin)
		{
			// Changes are collected and sent with a single link.update() call; when nothing
			// differs, no server call is made.
			bool update_needed = false;
			// update source float or pin
			if (endpointChanged(sourceFloat, sourcePin, link.getParentEndpoint()))
			{
				if (sourceFloat)
				{
					link.unpinParent();
					update_needed = true;
				}
				else
				{
					// If float is cleared but no pin is given, the endpoint is left unchanged even
					// though endpointChanged reported a change.
					if (sourcePin != null)
					{
						link.pinParent(sourcePin);
						update_needed = true;
					}
				}
			}
			// update target float or pin
			if (endpointChanged(targetFloat, targetPin, link.getChildEndpoint()))
			{
				if (targetFloat)
				{
					link.unpinChild();
					update_needed = true;
				}
				else
				{
					if (targetPin != null)
					{
						link.pinChild(targetPin);
						update_needed = true;
					}
				}
			}
			// update comment if necessary
			if (!SDKDisplayNames.isCRLFEqual(link.getComment(), comment))
			{
				link.setComment(comment);
				update_needed = true;
			}
			// perform server update if necessary
			if (update_needed)
			{
				link.update();
			}
			return update_needed;
		}
		
		/// <param name="floating">Whether float checkbox is checked
		/// </param>
		/// <param name="pin">The ViewMember to pin or null
		/// </param>
		/// <param name="endPoint">The Link.Endpoint being checked
		/// </param>
		/// <returns> true if change has occurred and false otherwise
		/// </returns>
		private static bool  endpointChanged(bool floating, com.tormelin.ViewMember pin, com.tormelin.Link.Endpoint endPoint)
		{
			// check for generic change or float change if generic unchanged
			if (floating)
			{
				// Floating was asked for, so a change exists only if the endpoint is pinned now.
				if (endPoint.isPinned())
					return true;
			}
			else
			{
				// A pin was asked for on a floating endpoint, which is always a change.
				if (!endPoint.isPinned())
					return true;
				// check for pin change
				if (pin != null)
				{
					// Same object but a different dot notation still counts as a change, so
					// pinning to another revision is detected.
					if (((com.tormelin.TypedResource) pin).getObjectID() != endPoint.getObjectID() || !pin.getDotNotation().Equals(endPoint.getDotNotation()))
						return true;
				}
			}
			return false;
		}
		
		/// <param name="link">Link for which to get source history
		/// </param>
		/// <returns> source history
		/// </returns>
		public static IViewMembers getSourceHistory(com.tormelin.Link link)
		{
			com.tormelin.ViewMemberCollection historyCollection = link.getParentEndpoint().getDisembodiedViewMember().getHistory();
			// The empty array only gives toArray the element type.
			return new ViewMemberList(((com.tormelin.ViewMember[]) historyCollection.toArray(new com.tormelin.ViewMember[0])));
		}
		
		/// <param name="link">Link for which to get target history
		/// </param>
		/// <returns> target history
		/// </returns>
		public static IViewMembers getTargetHistory(com.tormelin.Link link)
		{
			com.tormelin.ViewMemberCollection historyCollection = link.getChildEndpoint().getDisembodiedViewMember().getHistory();
			return new ViewMemberList(((com.tormelin.ViewMember[]) historyCollection.toArray(new com.tormelin.ViewMember[0])));
		}
		
		/// <param name="link">Link for which to get source information
		/// </param>
		/// <param name="sourceFloat">Whether source is floating
		/// </param>
		/// <param name="sourcePin">ViewMember pinned by source or null
		/// </param>
		/// <returns> source information String (dot notation of source or floating comment
		/// </returns>
		public static System.String getSourceInfo(com.tormelin.Link link, bool sourceFloat, com.tormelin.ViewMember sourcePin)
		{
			// The checkbox value comes first, then a newly chosen pin, then the pin the link
			// stores now.
			if (sourceFloat)
				return Res.getString(ResIDs.LINK_PROPERTIES_FLOATING_VALUE);
			else if (sourcePin != null)
				return sourcePin.getDotNotation().ToString();
			return link.getParentEndpoint().getDotNotation().ToString();
		}
		
		/// <param name="link">Link for which to get target information
		/// </param>
		/// <param name="targetFloat">Whether target is floating
		/// </param>
		/// <param name="targetPin">ViewMember pinned by target or null
		/// </param>
		/// <returns> target information String (dot notation of target or floating comment
		/// </returns>
		public static System.String getTargetInfo(com.tormelin.Link link, bool targetFloat, com.tormelin.ViewMember targetPin)
		{
			if (targetFloat)
				return Res.getString(ResIDs.LINK_PROPERTIES_FLOATING_VALUE);
			else if (targetPin != null)
				return targetPin.getDotNotation().ToString();
			return link.getChildEndpoint().getDotNotation().ToString();
		}
		
		/// <param name="link">Link for which to get view name
		/// </param>
		/// <param name="point">Endpoint for which to get view name
		/// </param>
		/// <param name="refresh">whether to refresh the view information
		/// </param>
		/// <returns> view name
		/// </returns>
		public static System.String getViewName(com.tormelin.Link link, com.tormelin.Link.Endpoint point, bool refresh)
		{
			com.tormelin.Server server = link.getServer();
			return SDKDisplayNames.getViewName(server, point.getViewID(), refresh);
		}
		
		/// <param name="link">Link for which to get folder name
		/// </param>
		/// <param name="point">Endpoint for which to get folder name
		/// </param>
		/// <param name="refresh">whether to refresh the folder catalog
		/// </param>
		/// <returns> folder name
		/// </returns>
		public static System.String getFolderName(com.tormelin.Link link, com.tormelin.Link.Endpoint point, bool refresh)
		{
			com.tormelin.Server server = link.getServer();
			com.tormelin.Type folderType = server.getTypes().FOLDER;
			// The folder name comes from the catalog by object ID, using the server's FOLDER type.
			return SDKDisplayNames.getFromCatalog(point.getFolderObjectID(), folderType, refresh);
		}
		
		/// <param name="point">Endpoint for which to get item type
		/// </param>
		/// <returns> item type name
		/// </returns>
		public static System.String getTypeName(com.tormelin.Link.Endpoint point)
		{
			return SDKDisplayNames.getTypeDisplayName(point.getType());
		}
		
		/// <param name="link">Link for which to get item descriptor
		/// </param>
		/// <param name="point">Endpoint for which to get item descriptor
		/// </param>
		/// <returns> item descriptor
		/// </returns>
		public static System.String getItemDescriptor(com.tormelin.Link link, com.tormelin.Link.Endpoint point)
		{
			// Builds a detached item in the link's own view from the endpoint's type and VMID,
			// only so it can be described.
			return SDKDisplayNames.getItemPrimaryDescriptor(link.getView().getDisembodiedItem((com.tormelin.Item.Type) point.getType(), point.getVMID()));
		}
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		[com.ms.vjsharp.cor.JavaFlags(4227073)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
