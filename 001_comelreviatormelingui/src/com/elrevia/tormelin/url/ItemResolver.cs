using System;
using java.net;
using com.tormelin;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.url;
using com.elrevia.tormelin.gui.util;
using com.ms.vjsharp.cor;				

namespace com.elrevia.tormelin.url
{
	/// <summary>
	/// An DynamicResolver for resolving 'item' objects in the object mode resource hierarchy.
	/// </summary>
	[JavaFlags(32)]
	[JavaInterfaces("1;com/elrevia/tormelin/url/Resolver;")]
	public class ItemResolver : Resolver
	{

		public virtual Resolver getResolver(System.String @namespace)
		{
			return this;
		}

		/// <summary>
		/// Resolves an item starting from a view or a folder.
		/// </summary>
		/// <param name="context"> the view/folder on which to start searching
		/// @return the requested object, or null if it wasn't found
		/// </param>
		/// <throws>  java.net.MalformedURLException </throws>
		/// <thows>   com.elrevia.tormelin.url.ResourceNotFound </thows>
		[JavaThrownExceptions("2;java/net/MalformedURLException;com/elrevia/tormelin/url/ResourceNotFoundException;")]
		public virtual System.Object resolve(System.Object context, System.String name, int id, Segment segment, System.Boolean lastSegment, System.Boolean trailingSlash, java.util.Hashtable queryParams)
		{
			// Only views and folders can hold items; any other context is reported as not found.
			if (context is com.tormelin.View)
			{
				return resolveFromView((com.tormelin.View)context, name, id,
					segment, lastSegment, trailingSlash, queryParams);
			}
			else if (context is com.tormelin.Folder)
			{
				return resolveFromFolder((com.tormelin.Folder)context, name, id,
					segment, lastSegment, trailingSlash, queryParams);
			}
			else
			{
				throw new ResourceNotFoundException(
					"Resource not found: " + segment.ToString());
			}
		}


		[JavaThrownExceptions("2;java/net/MalformedURLException;com/elrevia/tormelin/url/ResourceNotFoundException;")]
		public virtual System.Object resolveFromFolder(com.tormelin.Folder context, System.String name, int id, Segment segment, System.Boolean lastSegment, System.Boolean trailingSlash, java.util.Hashtable queryParams)
		{
			// The type as defined in the URL, we use String since Type
			// objects are per-server, not global
			string nsType = segment.getParameter("ns");
			if (nsType == null)
			{
				// Without an ns parameter, a last segment with no trailing slash is taken as a
				// File, anything else as a Folder.
				nsType = ((lastSegment) && (!trailingSlash)) ? "File" : "Folder";
			}

			// Determines if we have a fullscope or localscope for negotiating the
			// depth of the tree when searching for the named item
			string scope = segment.getParameter("scope");
			if (scope == null)
				scope = "local";    // Default is local scope
			// Only "local" and "full" are accepted; any other scope is a malformed address.
			if (!scope.Equals("local") && !scope.Equals("full"))
			{
				throw new java.net.MalformedURLException(
					Res.formatKey(ResIDs.INVALID_SCOPE_ERROR, new object[] { scope }));
			}

			// fullScope == true means that we search the whole tree,
			// not just the folder specified
			bool fullScope = (scope.Equals("full"));

			// The ID for the fetch
			java.lang.Integer id2 = TormeLinURL.getSegmentID(segment);

			// If we are fetching using a full scope, attempt to fetch the entire tree
			if (fullScope)
			{
				// First, find the typed resource being requested....
				Item.Type type = (Item.Type)context.getServer().getTypes().find(nsType);

				// ..and fetch the entire tree of that type.  This is faster
				// than querying for items one folder at a time.
				context.getView().findItem(type, -1);
			}

			// Look for the requested item now.
			Item item = findItem(context, nsType,
				id2 != null ? null : name,
				id2 != null ? id2.intValue() : -1,
				fullScope);

			// Item not found
			if (item == null)
			{
				string msg = null;
				if (id2 == null)
				{
					msg = Res.formatKey(ResIDs.ITEM_NAME_NOT_FOUND, new object[] { nsType, name });
				}
				else
				{
					msg = Res.formatKey(ResIDs.ITEM_ID_NOT_FOUND, new object[] { nsType, id2.ToString() });
				}
				throw new ResourceNotFoundException(msg);
			}

			//
			// Query parameters handling
			//
			string tmpStr = null;
			// Only the first revision parameter present is used, checked in this order: asof, dot,
			// label, labelid, pstate, pstateid, ver.
			if ((tmpStr = queryParams.get("asof") as string) != null)
				return getHistoryAsOf(item, tmpStr);
			if ((tmpStr = queryParams.get("dot") as string) != null)
				return getHistoryDot(item, tmpStr);
			if ((tmpStr = queryParams.get("label") as string) != null)
				throw new java.lang.RuntimeException("REV_LABEL not implemented yet");
			if ((tmpStr = queryParams.get("labelid") as string) != null)
				throw new java.lang.RuntimeException("REV_LABEL_ID not implemented yet");
			if ((tmpStr = queryParams.get("pstate") as string) != null)
				throw new java.lang.RuntimeException("REV_PSTATE not implemented yet");
			if ((tmpStr = queryParams.get("pstateid") as string) != null)
				throw new java.lang.RuntimeException("REV_PSTATE_ID not implemented yet");
			if ((tmpStr = queryParams.get("ver") as string) != null)
				return getHistoryVersion(item, tmpStr);

			//
			// No revision information.  Just return
			// the requested item as is..
			//
			return item;
		}


		private Item getHistoryAsOf(Item item, string date)
		{
			// The date is parsed as ISO 8601.
			com.tormelin.util.DateTime t = new com.tormelin.util.DateTime(com.tormelin.util.ISO8601.parse(date));
			return (Item)((com.tormelin.ViewMember)item).getFromHistory(t);
		}


		private Item getHistoryVersion(Item item, string version)
		{
			// Parse throws on a non-numeric version string.
			return (Item)((com.tormelin.ViewMember)item).getFromHistory(System.Int32.Parse(version));
		}


		/// <summary>
		/// Returns null if no history entry has the given dot notation.
		/// </summary>
		private Item getHistoryDot(Item item, string dot)
		{
			ViewMemberCollection history = ((com.tormelin.ViewMember)item).getHistory();
			Item[] items = (Item[])history.toArray(new Item[0]);
			for (int i = 0; i < items.Length; ++i)
			{
				if (((com.tormelin.ViewMember)items[i]).getDotNotation().Equals((string)dot))
					return items[i];
			}
			return null;
		}


		/// <summary>
		/// Find a child object by search the given view for the given child.<br>
		/// </summary>
		/// <param name="context"> the view on which to start searching
		/// @return the requested object, or null if it wasn't found
		/// </param>
		/// <throws>  java.net.MalformedURLException </throws>
		/// <thows>   com.elrevia.tormelin.url.ResourceNotFound </thows>
		[JavaThrownExceptions("2;java/net/MalformedURLException;com/elrevia/tormelin/url/ResourceNotFoundException;")]
		public virtual System.Object resolveFromView(com.tormelin.View context, System.String name, int id, Segment segment, System.Boolean lastSegment, System.Boolean trailingSlash, java.util.Hashtable queryParams)
		{
			// A view is searched starting from its root folder.
			return resolveFromFolder(context.getRootFolder(), name, id, segment, lastSegment, trailingSlash, queryParams);
		}

		/// <summary>
		/// Finds an item of the given type below the parent folder, by name or by ID.
		/// </summary>
		/// <param name="parent">
		/// </param>
		/// <param name="namespace1">
		/// </param>
		/// <param name="name">
		/// </param>
		/// <param name="id">
		/// </param>
		/// <param name="isFullScope">
		/// </param>
		private Item findItem(com.tormelin.Folder parent, System.String namespace1, System.String name, int id, System.Boolean isFullScope)
		{
			Debug.debug("FindItem in: " + parent);
			Debug.debug("   ns=" + namespace1);
			Debug.debug("   nm=" + name);
			Debug.debug("   id=" + id);
			Debug.debug("   fs=" + isFullScope);

			// An item that is new has not been stored on the server, so it has no children to
			// search.
			if (((com.tormelin.TypedResource)parent).isNew())
				return null;

			Item[] items = null;
			bool subfoldersOnly = true;

			Item.Type type = (Item.Type)((com.tormelin.TypedResource)parent).getServer().getTypes().find(namespace1);

			// Folders come from getSubFolders, which already has them loaded, so the refresh
			// further down is skipped.
			if (namespace1.Equals("Folder"))
			{
				// Speed optimization.  Call getSubFolders, because that method
				// uses the fast path.
				subfoldersOnly = false;
				items = parent.getSubFolders();
			}
			else
			{
				items = (Item[])parent.getItems(type).toArray(new Item[0]);
			}

			if (items == null)
				return null;

			com.tormelin.Property primaryDescriptor = null;
			// The primary descriptor is needed only when matching by name, and only when there are
			// items to compare.
			if (name != null && items.Length > 0)
			{
				primaryDescriptor = type.getPrimaryDescriptor();

				//
				// Do a full refresh if we didn't do this earlier
				// 
				if (subfoldersOnly)
					parent.refreshItems(type,
						new com.tormelin.PropertyCollection(primaryDescriptor),
						0);
			}

			Item item = null;

			//
			// When looking for a folder from the root folder, the root
			// folder itself may be the one addressed.
			//
			if (parent.getParentFolder() == null && namespace1.Equals("Folder"))
			{
				if (name == null) // null implies id != -1
				{
					if (id == ((Item)parent).getItemID())
						item = parent;
				}
				else
				{
					String nameFromServer = TormeLinURLFormatter.getItemName(parent, primaryDescriptor);

					if (name.Equals(nameFromServer))
					{
						item = parent;
					}
				}
			}
			if (item == null)
			{
				for (int i = 0; i < items.Length; ++i)
				{
					Item x = items[i];
					if (name == null) // null implies id != -1
					{
						if (id == x.getItemID())
						{
							item = x;
							break;
						}
					}
					else
					{
						String nameFromServer = TormeLinURLFormatter.getItemName(x, primaryDescriptor);

						if (name.Equals(nameFromServer))
						{
							item = x;
							break;
						}
					}
				}
			}

			if (item != null)
				return item;

			// With full scope the search goes depth-first through subfolders and returns the first
			// match found.
			if (isFullScope)
			{
				com.tormelin.Folder[] folders = parent.getSubFolders();
				for (int i = 0; i < folders.Length; ++i)
				{
					Item found = findItem(folders[i], namespace1, name, id, isFullScope);
					if (found != null)
						return found;
				}
			}

			return null;
		}
	}
}
