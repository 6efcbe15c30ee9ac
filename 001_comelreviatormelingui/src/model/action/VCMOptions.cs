#region Using declarations
using System;
using System.Diagnostics;
using com.elrevia.tormelin.gui.util;
using com.tormelin;
using com.tormelin.viewcomparemerge;
#endregion Using declarations

namespace com.elrevia.tormelin.gui.model.action
{

	/// <summary>Options for VCM launch
	/// </summary>
	public class VCMOptions
	{
		/// <summary>Project, if any
		/// </summary>
		public Project project;
		/// <summary>Source view, or null if not known.
		/// </summary>
		public View source;
		/// <summary>Target views, or null if not known.
		/// </summary>
		public View[] targets;
		/// <summary>the merge or compare type or null if unknown
		/// </summary>
		public MergeType type;
		/// <summary>The user's current options, or null, if defaults are to be used.
		/// </summary>
		public com.tormelin.viewcomparemerge.Options sdkOptions;
		/// <summary>true if no selection, i.e. whole view
		/// </summary>
		public bool bFullScope;
		/// <summary>true if this is a targeted compare/merge
		/// </summary>
		public bool bTargetScope;
		/// <summary>List of types
		/// </summary>
		public VCMOptions.ItemType[] typeScope;
		/// <summary>Current label, if any
		/// </summary>
		public Label revisionLabelScope;
		/// <summary>Default process item, if any
		/// </summary>
		public Item defProcessItem;
		/// <summary>true indicates that we are in a custom PI object mode
		/// </summary>
		public bool bActivePIType;
		/// <summary>
		/// true if this comparison involves the compare of stories across projects
		/// </summary>
		public bool bCrossProjectStory;
		/// <summary>
		/// Indicate to the worker SDK object to launch the ST Clients Merge tool
		/// in the VCM perspective.
		/// </summary>
		public const System.String START_MERGE_PERSPECTIVE = "startMergePerspective";
		/// <summary>
		/// Indicate that property is true
		/// </summary>
		public const System.String YES = "yes";
		/// <summary>
		/// Indicate that propert is false
		/// </summary>
		public const System.String NO = "no";
		
		/// <summary>Construct a VCMOptions
		/// </summary>
		/// <param name="view">the view</param>
		public VCMOptions(View view) : this(view.getServer(), (IViewMembers[]) null, false)
		{
			// The chained constructor passes a null item list, which gives a full scope over the
			// whole view. The project is set only afterwards, because that path has no items to
			// take it from.
			this.project = view.getProject();
		}
		
		/// <summary>
		/// Construct a VCMOptions for a single process item
		/// </summary>
		/// <param name="server">the server</param>
		/// <param name="linkedProcessItems">the linked process item or null</param>
		/// <param name="selectedItemsByType">set of selected process items</param>
		public VCMOptions(Server server, IViewMembers linkedProcessItems, IViewMembers[] selectedItemsByType)
		{
			this.bActivePIType = false;
			this.bCrossProjectStory = false;
			
			ObjectMap typeMap = new ObjectMap();
			// Gather the linked items by type
			if (linkedProcessItems != null && linkedProcessItems.size() > 0)
			{
				for (int i = 0; i < linkedProcessItems.size(); i++)
				{
					ViewMember member = linkedProcessItems.getAt(i);
					if (member != null)
					{
						// The project comes from the first non-null linked member. It stays null
						// when there are no linked items, and the process item checks below then
						// receive a null project.
						if (this.project == null)
							this.project = member.getView().getProject();
						ViewMemberList items = (ViewMemberList) typeMap.get(member.getType());
						if (items == null)
						{
							items = new ViewMemberList();
							typeMap.put(member.getType(), items);
						}
						items.add(member);
					}
				}
			}
			// Linked process items are grouped by type into one list per type, and the scope is
			// built from those groups as if they had come from a file view link.
			if (typeMap.size() > 0)
			{
				// Get the types from both the linked process items & selected process items
				System.Collections.ArrayList itemsByTypeList = new System.Collections.ArrayList();
				ObjectIterator typeIter = typeMap.values();
				while (typeIter.hasNext())
				{
					IViewMembers items = ((IViewMembers) (typeIter.next()));
					if (items != null)
						itemsByTypeList.Add(items);
				}
				this.bFullScope = false;
				IViewMembers[] itemsByType = (IViewMembers[]) itemsByTypeList.ToArray(typeof(IViewMembers));
				this.typeScope = setupTypeScope(server, this.project, this, itemsByType, false, true);
			}
			// Each selection is appended after the scope built from the linked items. Its first
			// item decides whether it becomes a process item type or a plain type, and the
			// appended entries keep the inclusion the constructor gives them.
			if (selectedItemsByType.Length > 0)
			{
				if (this.typeScope == null)
					this.typeScope = new VCMOptions.ItemType[0];
				VCMOptions.ItemType[] destTypeScope = new VCMOptions.ItemType[this.typeScope.Length + selectedItemsByType.Length];
				for (int i = 0; i < this.typeScope.Length; i++)
					destTypeScope[i] = this.typeScope[i];
				int nOffset = this.typeScope.Length;
				for (int i = 0; i < selectedItemsByType.Length; i++)
				{
					IViewMembers piSelectedItems = selectedItemsByType[i];
					com.tormelin.Type pItemType = piSelectedItems.getAt(0).getType();
					VCMOptions.ItemType item;
					if (isPIScope(pItemType, this.project))
						item = new VCMOptions.ProcessItemType(pItemType, this, piSelectedItems, false);
					else
						item = new VCMOptions.ItemType(pItemType, piSelectedItems, false);
					destTypeScope[i + nOffset] = item;
				}
				this.typeScope = destTypeScope;
			}
		}
		
		/// <summary>Construct a VCM options based on a selection of items
		/// </summary>
		/// <param name="server">the server</param>
		/// <param name="itemsByType">The item types</param>
		/// <param name="singleType">in a comparisoon, whether both views have same single type</param>
		public VCMOptions(Server server, IViewMembers[] itemsByType, bool singleType) : this(server, itemsByType, singleType, false)
		{
		}
		
		/// <summary>Construct a VCM options based on a selection of items
		/// </summary>
		/// <param name="server">the server</param>
		/// <param name="itemsByType">The item types</param>
		/// <param name="singleType">in a comparisoon, whether both views have same single type</param>
		/// <param name="isActivePIType">whether this is a PI type</param>
		public VCMOptions(Server server, IViewMembers[] itemsByType, bool singleType, bool isActivePIType) : this(server, itemsByType, singleType, isActivePIType, (View[]) null)
		{
		}
		
		/// <summary>Construct a VCM options based on a selection of items
		/// </summary>
		/// <param name="server">the server</param>
		/// <param name="itemsByType">The item types</param>
		/// <param name="singleType">in a comparisoon, whether both views have same single type</param>
		/// <param name="isActivePIType">whether this is a PI type</param>
		/// <param name="targetViews"> Target views to compare</param>
		public VCMOptions(Server server, IViewMembers[] itemsByType, bool singleType, bool isActivePIType, View[] targetViews)
		{
			this.bActivePIType = false;
			this.bCrossProjectStory = false;
			// The project comes from the first target view if there is one, otherwise from the
			// view of the first non-empty selection.
			if (targetViews != null && targetViews.Length > 0)
				this.project = targetViews[0].getProject();
			else if (itemsByType != null)
			{
				for (int i = 0; i < itemsByType.Length; i++)
				{
					IViewMembers items = itemsByType[i];
					if (items.size() > 0)
					{
						this.project = items.getAt(0).getView().getProject();
						break;
					}
				}
			}
			if (itemsByType != null)
			{
				this.bFullScope = false;
				this.typeScope = setupTypeScope(server, this.project, this, itemsByType, singleType, false);
			}
			else
			{
				// No selection means the whole view, with its default type choice (File, or the
				// first type).
				this.bFullScope = true;
				this.typeScope = setupTypeScope(server, true);
			}
			if (targetViews != null && targetViews.Length > 0)
			{
				this.targets = targetViews;
				if (itemsByType != null)
				{
					// The source view is taken from the first item of the first selection, so that
					// selection must not be empty when targets are given.
					ViewMember member = itemsByType[0].getAt(0);
					this.source = member.getView();
				}
			}
			// The PI-type flag is cleared at the start and set only here, once the scope has been
			// built.
			this.bActivePIType = isActivePIType;
		}

		/// <summary>Create a scope in accordance with the options
		/// </summary>
		/// <param name="server">The server</param>
		/// <param name="session">The vcm session</param>
		public virtual void  createScope(Server server, Session session)
		{
			// defProcessItem is recomputed on every call. It stays set only when exactly one
			// process item type that includes items or associated items holds a single item. A
			// second such type clears it and stops the search.
			defProcessItem = null;
			if (bFullScope)
			{
				// The full-scope path replaces the session scope with a single scope that is not
				// an AnyScope. ItemType.addScope casts the current scope to AnyScope, so the
				// per-type path below relies on the session scope being null or an AnyScope.
				Scope scope;
				if (revisionLabelScope != null)
				{
					com.tormelin.Type[] types = getTypes(server, typeScope);
					com.tormelin.viewcomparemerge.Options options = session.getOptions();
					if (options != null)
					{
						// With a revision label, verbose differences are switched on for every
						// included type, and for the Folder type that getTypes always appends.
						for (int i = 0; i < types.Length; i++)
							options.setVerboseDifferences((Item.Type) types[i], true);
					}
					scope = new RevisionLabelScope(revisionLabelScope, new TypeCollection(types));
				}
				else
					scope = new ItemTypeScope(new TypeCollection(getTypes(server, typeScope)));
				session.setScope(scope);
				return ;
			}
			
			// Every type adds its scope before the default process item is picked. The pick reads
			// state only and does not affect the scope.
			for (int i = 0; i < typeScope.Length; i++)
				typeScope[i].addScope(session);
			for (int i = 0; i < typeScope.Length; i++)
			{
				if(typeScope[i] is VCMOptions.ProcessItemType)
				{
					VCMOptions.ProcessItemType processItemType = (ProcessItemType)typeScope[i];
					if (processItemType.m_bIncludeAssociatedItems
						|| processItemType.m_bIncludeItems)
					{
						if (processItemType.m_items != null
							&& processItemType.m_items.size() == 1)
						{
							if (defProcessItem == null)
							{
								ViewMember member = processItemType.m_items.getAt(0);
								if (member is Item)
									defProcessItem = (Item) member;
							}
							else
							{
								defProcessItem = null;
								break;
							}
						}
					}
				}
			}
		}

		/// <summary> Is this a target scope?
		/// </summary>
		/// <returns></returns>
		public virtual bool isTargetScope()
		{
			return bTargetScope;
		}
		
		/// <summary> Convert a target scope to a source scope
		/// </summary>
		/// <param name="session">the comparison</param>
		public virtual void  convertTargetToSourceScope(Session session)
		{
			// A target scope is converted to a source scope in three passes that must visit
			// typeScope in the same order and with the same filter: count the included items,
			// gather them into one flat array, then hand the matches back out type by type. The
			// handing-out step assumes the session returns matches in the same order as the
			// targets it was given. For example, with lists of 2 and 3 items and only 4 matches,
			// the first list gets matches 0–1 and the second gets matches 2–3, so it shrinks from
			// 3 items to 2.
			if (bTargetScope)
			{
				int capacity = 0;
				for (int i = 0; i < typeScope.Length; ++i)
				{
					if (typeScope[i].m_bIncludeItems && typeScope[i].m_items != null)
						capacity += typeScope[i].m_items.size();
				}
				Item[] targetItems = new Item[capacity];
				int index = 0;
				for (int i = 0; i < typeScope.Length; ++i)
				{
					if (typeScope[i].m_bIncludeItems && typeScope[i].m_items != null)
					{
						IViewMembers members = typeScope[i].m_items;
						int n = members.size();
						for (int j = 0; j < n; ++j)
						{
							ViewMember vm = members.getAt(j);
							// Only Item members can be matched. Any other view member aborts the
							// conversion before the session is queried, and the scope is left
							// unchanged.
							if (!(vm is Item))
								throw new System.ArgumentException();
							targetItems[index++] = (Item) vm;
						}
					}
				}
				ViewMemberCollection targetItemsCol = new ViewMemberCollection(targetItems);
				ViewMemberCollection matches = session.getSourceMatchesForTargetItems(targetItemsCol);
				Item[] matchedItems = (Item[]) matches.toArray(new Item[0]);
				index = 0;
				for (int i = 0; i < typeScope.Length; ++i)
				{
					if (typeScope[i].m_bIncludeItems && typeScope[i].m_items != null)
					{
						int n = typeScope[i].m_items.size();
						ObjectList destList = new ObjectList(n);
						for (int j = 0; j < n; j++)
						{
							int curIndex = index++;
							// When the session returns fewer matches than there were targets, the
							// lists are truncated rather than padded, so later types can end up
							// with fewer items or an empty list.
							if(matchedItems.Length > curIndex)
							{
								ViewMember newItem = matchedItems[curIndex];
								destList.add(newItem);
							}
							else
							{
								break;
							}
						}
						ViewMember[] items = new ViewMember[destList.size()];
						destList.toArray(items);
						typeScope[i].m_items = new ViewMemberList(items);
					}
				}
				// The conversion runs once. Clearing the flag makes any later call do nothing, so
				// the items already replaced are not matched a second time.
				bTargetScope = false;
			}
		}
		
		//-------------------------------------------------------------------------
		// Statics Methods
		
		/// <summary>Is this a pi scope type
		/// </summary>
		/// <param name="type">the type</param>
		/// <param name="project">the project</param>
		/// <returns>whether this is a pi scope type</returns>
		private static bool  isPIScope(com.tormelin.Type type, Project project)
		{
		
			return ProcessItem.isProcessItemType(project, type);
		}

		
		/// <summary>Setup the type scope for the entire view
		/// </summary>
		/// <param name="server">The server</param>
		/// <param name="bFullScope">Whether full scope is being used</param>
		/// <returns>the type scope</returns>
		private static VCMOptions.ItemType[] setupTypeScope(Server server, bool bFullScope)
		{

            // For a whole-view scope only the File type starts out included. If the server has no
            // File type, the first type in component order is included instead, so at least one
            // type is selected whenever any types are returned.
            bool hasFile = false;
			com.tormelin.Type[] itemTypes = getItemTypes(server, false);
			VCMOptions.ItemType[] typeScope = new VCMOptions.ItemType[itemTypes.Length];
			for (int i = 0; i < itemTypes.Length; i++)
			{
				com.tormelin.Type itemType = itemTypes[i];
				VCMOptions.ItemType type = new VCMOptions.ItemType(itemType, null, bFullScope);
				typeScope[i] = type;
				if (itemType is File.Type)
					hasFile = type.m_bIncludeItems = true;
			}
			if (!hasFile && typeScope.Length > 0)
				typeScope[0].m_bIncludeItems = true;
			return typeScope;
		}
		
		/// <summary>Setup the type scope for the whole view, or part thereof
		/// </summary>
		/// <param name="server">The server</param>
		/// <param name="project">The owning project</param>
		/// <param name="options">Options</param>
		/// <param name="itemsByType">List of lists of all selected items by type</param>
		/// <param name="singleType">true if comparison types are the same and single</param>
		/// <param name="fromLinkedFile">True if invoked from "View Process Items" from a File in a FileView window
		/// that has Linked Defect/Task/Story IP set on</param>
		/// <returns>structured lists of types in which there are one or more selected items</returns>
		private static VCMOptions.ItemType[] setupTypeScope(Server server, Project project, VCMOptions options, IViewMembers[] itemsByType, bool singleType, bool fromLinkedFile)
		{
			// An empty selection yields an empty scope. Each non-empty selection must hold at
			// least one member, because its first member decides its type.
			if (itemsByType.Length == 0)
				return new VCMOptions.ItemType[0];
			ViewMember member = itemsByType[0].getAt(0);
			com.tormelin.Type singleTypeChoice = member == null ? null : member.getType();
			com.tormelin.Type[] selectedTypes = new com.tormelin.Type[itemsByType.Length];
			com.tormelin.Type[] types;
			// In single-type mode the scope holds only the type of the first item of the first
			// selection. Otherwise it holds every item type plus Folder, and each selection is
			// matched to a type by the type of its first item.
			if (singleType && singleTypeChoice != null)
			{
				types = new com.tormelin.Type[]{singleTypeChoice};
				selectedTypes[0] = singleTypeChoice;
			}
			else
			{
				for (int i = 0; i < itemsByType.Length; i++)
				{
					member = itemsByType[i].getAt(0);
					selectedTypes[i] = member == null ? null : member.getType();
				}
				types = getItemTypes(server, true);
			}
			VCMOptions.ItemType[] itemTypes = new VCMOptions.ItemType[types.Length];
			for (int i = 0; i < types.Length; i++)
			{
				com.tormelin.Type type = types[i];
				// Only the first selection's type starts out included. Other selected types are
				// kept with their items but left unchecked, except for process item types opened
				// from a linked file.
				bool selected = singleTypeChoice == type;
				IViewMembers items = null;
				for (int j = 0; j < selectedTypes.Length; j++)
				{
					if (type == selectedTypes[j])
					{
						items = itemsByType[j];
						break;
					}
				}
				VCMOptions.ItemType t;
				if (type is Folder.Type)
				{
					t = new VCMOptions.FolderItemType(type, items);
				}
				else if (type is Story.Type || type is Sprint.Type)
				{
					t = new VCMOptions.ProcessItemType(type, options, items, fromLinkedFile);
					if (fromLinkedFile && items != null)
						selected = true;
				}
				else if (isPIScope(type, project))
				{
					t = new VCMOptions.ProcessItemType(type, options, items, fromLinkedFile);
					if (fromLinkedFile && items != null)
						selected = true;
				}
				else if (type is ChangePackage.Type)
				{
					t = new VCMOptions.ChangePackageItemType(type, items);
				}
				else
				{
					t = new VCMOptions.ItemType(type, items, false);
				}
				// This assignment replaces whatever inclusion the constructor chose, so the rule
				// above is the only one that sets m_bIncludeItems here.
				t.m_bIncludeItems = selected;
				itemTypes[i] = t;
			}
			// Types with no selected items are dropped. Change package types are always kept, even
			// when empty, and so are full-scope types.
			itemTypes = removeTypesWithNoItems(itemTypes);
			return itemTypes;
		}

		/// <summary>remove types without items
		/// </summary>
		/// <param name="itemTypes">The types</param>
		/// <returns> the types with at least one item
		/// </returns>
		private static VCMOptions.ItemType[] removeTypesWithNoItems(VCMOptions.ItemType[] itemTypes)
		{
			System.Collections.ArrayList v = new System.Collections.ArrayList();
			for (int i = 0; i < itemTypes.Length; i++)
			{
				VCMOptions.ItemType it = itemTypes[i];
				if (it is VCMOptions.ChangePackageItemType || it.m_bFullScope || (it.m_items != null && it.m_items.size() != 0))
				{
					v.Add(it);
				}
			}
			return (VCMOptions.ItemType[]) v.ToArray(typeof(VCMOptions.ItemType));
		}
		
		/// <summary>Get the item types
		/// Check connection state
		/// </summary>
		/// <param name="server">the server</param>
		/// <param name="bFolderToo">include Folder as well as items</param>
		/// <returns>an empty array if server is not connected otherwise an array of types</returns>
		private static com.tormelin.Type[] getItemTypes(Server server, bool bFolderToo)
		{
			// While the server is disconnected, no types are returned at all, and the scope built
			// from them is empty.
			if(!server.isConnected())
			{
				return new com.tormelin.Type[0];
			}
			ObjectList typeList = new ObjectList();
			TypeCollection types = server.getTypes();
			for (int i = 0; i < types.size(); i++)
			{
				com.tormelin.Type itemType = (com.tormelin.Type) types.get(i);
				// Restricted types and Audit are left out, so they can never appear in a scope.
				if(SDKTypeUtils.isRestrictedType(itemType))
				{
					continue;
				}
				if (itemType is Item.Type && !(itemType is Audit.Type))
					typeList.add(itemType);
			}
			// Add in the Folder type, if desired
			if (bFolderToo)
			{
				com.tormelin.Type folderType = server.getTypes().FOLDER;
				if (folderType != null)
					typeList.add(folderType);
			}
			com.tormelin.Type[] itemTypes = new com.tormelin.Type[typeList.size()];
			typeList.toArray(itemTypes);
			// The result follows the server's component order, and the default selection for the
			// whole view depends on that order.
			return ComponentOrderModel.getComponentOrder(server, itemTypes);
		}
		
		//-------------------------------------------------------------------------
		// Instance Methods
		
		/// <summary>Get the types from a list of item types
		/// </summary>
		/// <param name="server">The server</param>
		/// <param name="itemTypes">The item types used to create the types</param>
		/// <returns>An array of types</returns>
		public static com.tormelin.Type[] getTypes(Server server, VCMOptions.ItemType[] itemTypes)
		{
			ObjectList typeList = new ObjectList();
			for (int i = 0; i < itemTypes.Length; i++)
			{
				VCMOptions.ItemType item = itemTypes[i];
				com.tormelin.Type type = item.m_type;
				if (item.m_bIncludeItems)
					typeList.add(type);
			}
			// Folder is always appended, even when no type is included, so the result is never
			// empty.
			typeList.add(server.getTypes().FOLDER);
			com.tormelin.Type[] types = new com.tormelin.Type[typeList.size()];
			typeList.toArray(types);
			return types;
		}
		
		/// <summary>Get the item types
		/// </summary>
		/// <param name="bFolderToo">include Folder as well as items</param>
		/// <returns></returns>
		public virtual com.tormelin.Type[] getIncludedTypes(bool bFolderToo)
		{
			ObjectSet types = new ObjectSet();
			addIncludedTypes(typeScope, types);
			// Also add in the Folder type, if desired
			if (bFolderToo && source != null)
			{
				// Folder is added only when a source view is known, because that is where the
				// server is taken from.
				com.tormelin.Type folderType = source.getServer().getTypes().FOLDER;
				if (folderType != null)
					types.add(folderType);
			}
			com.tormelin.Type[] includedTypes = new com.tormelin.Type[types.size()];
			ObjectIterator typeIter = types.keys();
			// The order of the result follows the set's iteration order, not the order of
			// typeScope.
			for (int i = 0; typeIter.hasNext(); i++)
				includedTypes[i] = (com.tormelin.Type) typeIter.next();
			return includedTypes;
		}
		
		/// <summary>Add included item types to an ObjectSet
		/// </summary>
		/// <param name="itemTypes">the item types</param>
		/// <param name="typeSet">the set to add to</param>
		private static void  addIncludedTypes(VCMOptions.ItemType[] itemTypes, ObjectSet typeSet)
		{
			if (itemTypes != null)
			{
				for (int i = 0; i < itemTypes.Length; i++)
					itemTypes[i].addIncludedTypes(typeSet);
			}
		}
		
		/// <summary> Does this merge involve ChangePackage items
		/// </summary>
		/// <returns></returns>
		public virtual bool  hasChangePackageItemType()
		{
			if (typeScope != null)
			{
				for (int i = 0; i < typeScope.Length; i++)
				{
					if (typeScope[i] is ChangePackageItemType)
					{
						return true;
					}
				}
			}
			return false;
		}

		
		/// <summary>Is this a full scope (complete view)
		/// </summary>
		/// <returns></returns>
		public virtual bool  isFullScope()
		{
			return bFullScope;
		}
		
		/// <summary>Get the type scope
		/// </summary>
		/// <returns></returns>
		public virtual VCMOptions.ItemType[] getTypeScope()
		{
			return typeScope;
		}
		
		//-------------------------------------------------------------------------
		
		/// <summary>Base item info for an entry in the scope list
		/// </summary>
        public class ItemType
		{
			/// <summary> Whether to include item of this type in the comparison
			/// </summary>
			public bool m_bIncludeItems;
			/// <summary> The items included in the comparison
			/// </summary>
			public IViewMembers m_items;
			/// <summary> The Type
			/// </summary>
			public com.tormelin.Type m_type;
			/// <summary>
			/// Controls
			/// </summary>
			public System.Object m_controls;
			/// <summary>True if this is a full scope comparison
			/// </summary>
			public bool m_bFullScope;
            /// <summary> map to ProcessItem for associated Items
            /// </summary>
            public ObjectMap m_associatedItemMap;
			
			/// <summary>Construct the item type
			/// </summary>
			/// <param name="type">The type</param>
			/// <param name="items">A selection of items or null to include all</param>
			/// <param name="bFullScope">Indicates a full scope comparison</param>
			public ItemType(com.tormelin.Type type, IViewMembers items, bool bFullScope)
			{
                if (items != null)
                {
                    // Selected items are refreshed only when MPX is not enabled on the server.
                    if (!type.getServer().isMPXEnabled())
                        items.refresh(null);
                }
				this.m_type = type;
				this.m_items = items;
				this.m_bFullScope = bFullScope;
			}
			
			/// <summary>Add types to an item type set
			/// </summary>
			/// <param name="types">The set</param>
			public virtual void  addIncludedTypes(ObjectSet types)
			{
				if (m_bIncludeItems)
					types.add(m_type);
			}
			
            /// <summary> Get array of associated Items from an item
            /// </summary>
			public virtual Item[] getAssociatedItems(ViewMember item)
            {
                // Associated items are resolved once per item and cached. Later changes to the
                // links are not seen by this object.
                if(this.m_associatedItemMap == null)
                    this.m_associatedItemMap = new ObjectMap();
                Item[] associatedItems = (Item[])this.m_associatedItemMap.get(item);
                if(associatedItems == null)
                {
                    // get Associated Items
                    ViewMemberCollection core = new com.tormelin.ProcessItem(item).resolve();
                    associatedItems = (Item[]) core.toArray(new Item[0]);
                    this.m_associatedItemMap.put(item, associatedItems);
                }
                return associatedItems;
			}
			
			/// <summary>Add a scope for this item type
			/// </summary>
			/// <param name="session">the session</param>
            public virtual void addScope(Session session)
			{
				if (this.m_bIncludeItems && this.m_items != null)
				{
					ItemType.addScope(session, new ItemListScope(new ViewMemberCollection(m_items.toItemArray())));
					this.addVerbose(session);
				}
			}
			
			/// <summary>Are verbose comparisons enabled for this item type?
			/// </summary>
			/// <param name="session"></param>
            public virtual void addVerbose(Session session)
			{
				if (!this.m_bFullScope)
					VCMOptions.ItemType.addVerbose(session, this.m_type);
			}
			
			/// <summary>Are verbose comparisons enabled for an item type?
			/// </summary>
			/// <param name="session">The session</param>
			/// <param name="type">the item type</param>
            public static void addVerbose(Session session, com.tormelin.Type type)
			{
				com.tormelin.viewcomparemerge.Options options = session.getOptions();
				if (options != null)
					options.setVerboseDifferences((Item.Type) type, true);
			}
			
			/// <summary>Add to a scope
			/// </summary>
			/// <param name="session">The session</param>
			/// <param name="scope">the new scope</param>
            public static void addScope(Session session, Scope scope)
			{
				// The session scope must be null or an AnyScope, otherwise this cast throws. The
				// first call creates the AnyScope, and later calls add to it, so one session
				// collects the scopes of all types.
				AnyScope currentScope = (AnyScope) session.getScope();
				if (currentScope == null)
				{
					currentScope = new AnyScope();
					session.setScope(currentScope);
				}
				currentScope.add(scope);
			}
		}
		
		/// <summary>Process item specification
		/// </summary>
        public class ProcessItemType : VCMOptions.ItemType
		{
			/// <summary> Whether to include associated items
			/// </summary>
			public bool m_bIncludeAssociatedItems;
			/// <summary>
			/// Whether this type comparison was initiated from a link in a file view window
			/// </summary>
			public bool m_bFromLinkedFile;
			/// <summary>
			/// The VCM Options
			/// </summary>
			public VCMOptions m_options;
			
			/// <summary>Construct the type
			/// </summary>
			/// <param name="type"></param>
			/// <param name="options">the VCMOptions</param>
			/// <param name="items"></param>
			/// <param name="fromLinkedFile">true if initiated from a link in a file view</param>
            public ProcessItemType(com.tormelin.Type type, VCMOptions options, IViewMembers items, bool fromLinkedFile) : base(type, items, false)
			{
				this.m_bFromLinkedFile = fromLinkedFile;
				this.m_options = options;
			}
			
			/// <summary>override getAssociatedItems to only include stories and items of unrestricted types
			/// </summary>
			/// <param name="item">the process item to get Associated Items for</param>
			public override Item[] getAssociatedItems(ViewMember item)
            {
                if(this.m_associatedItemMap == null)
                    this.m_associatedItemMap = new ObjectMap();
                Item[] associatedItems = (Item[])this.m_associatedItemMap.get(item);
                if(associatedItems == null)
                {
                    // get Associated Items
					if(item is Item)
					{
						// Process items are resolved against the source view. Only stories and
						// items of unrestricted types are kept, so a restricted type never enters
						// the scope.
						ViewMemberCollection core = new com.tormelin.ProcessItem((Item) item, m_options.source).resolve();
						associatedItems = (Item[]) core.toArray(new Item[0]);
						// Keep only stories and items of unrestricted types from the Association List
						System.Collections.ArrayList v = new System.Collections.ArrayList();
						for (int i = 0; i < associatedItems.Length; i++)
						{
							Item vm = associatedItems[i];
							if (SDKTypeUtils.isStory(vm.getType()) || !SDKTypeUtils.isRestrictedType(vm.getType()))
								v.Add(vm);
						}
						associatedItems = (Item[]) v.ToArray(typeof(Item));
					}
					else
					{
						ViewMemberCollection core = new com.tormelin.ProcessItem(item).resolve();
						associatedItems = (Item[]) core.toArray(new Item[0]);
					}
					this.m_associatedItemMap.put(item, associatedItems);
                }
                return associatedItems;
			}
			
			/// <summary>Add included item types to an ObjectSet
			/// </summary>
			/// <param name="types">The types</param>
			public override void  addIncludedTypes(ObjectSet types)
			{
				base.addIncludedTypes(types);
				if (this.m_bIncludeAssociatedItems)
				{
					// Included types are extended with the types of every associated item of every
					// selected process item.
					for (int i = 0; i < m_items.size(); i++)
					{
						Item[] pItems = getAssociatedItems(m_items.getAt(i));
						for (int j = 0; j < pItems.Length; j++)
							types.add(pItems[j].getType());
					}
				}
			}
			
			/// <summary>Add a scope
			/// </summary>
			/// <param name="session">the session</param>
            public override void addScope(Session session)
			{
				if (this.m_bIncludeAssociatedItems && this.m_items != null)
				{
					for (int i = 0; i < this.m_items.size(); i++)
					{
						ProcessItemScope piScope = null;
						ViewMember member = this.m_items.getAt(i);
						// For a story compared across projects, the change packages of all its
						// tasks are gathered into a table keyed by package ID. A package shared by
						// two tasks is therefore added only once, and the last one seen for an ID
						// is kept.
						if(this.m_options.bCrossProjectStory && member is Story)
						{
							// Removing overlapping Change Packages
							Task[] tasks = ((Story) member).getTasks();
							java.util.Hashtable options = new java.util.Hashtable();
							for (int j = 0; j < tasks.Length; j++)
							{
								ChangePackage[] cpkgs = tasks[j].resolveAsCrossViewProcessItem();
								for (int z = 0; z < cpkgs.Length; z++)
								{
									options.put(new java.lang.Integer(cpkgs[z].getID()), cpkgs[z]);
								}
							}
							java.util.Collection col = options.values();
							ChangePackage[] pkgs = (ChangePackage[]) col.toArray(new ChangePackage[0]);
							for (int i2 = 0; i2 < pkgs.Length; i2++)
							{
								piScope = new ProcessItemScope(pkgs[i2]);
								// Each cross-project package is added to the session here, and
								// piScope is left pointing at the last one. The check below then
								// adds that last package a second time; any other package is added
								// once.
								ItemType.addScope(session, (Scope) piScope);
							}
						}
						else if (member is Item)
						{	
							// The second argument is true when the process item's own type is not
							// included, so the scope then covers the linked changes without the
							// process item itself.
							piScope = new ProcessItemScope((Item) member, !this.m_bIncludeItems);
							if(SDKTypeUtils.isSprint(member.getType()) || SDKTypeUtils.isStory(member.getType()))
								piScope.setRollup(true);
						}
						if (piScope != null)
							ItemType.addScope(session, (Scope) piScope);
					}
					this.addVerbose(session);
					// Associated items usually resolve to files, so verbose differences are turned
					// on for the File type as well as for this type.
					com.tormelin.Type type = session.getServer().getTypes().FILE;
					if (type != null)
						ItemType.addVerbose(session, type);
				}
				else if (this.m_bIncludeItems)
					base.addScope(session);
			}
		}
		
		/// <summary>Folder item specification
		/// </summary>
        public class FolderItemType : VCMOptions.ItemType
		{
			/// <summary> Indicate whether sub folders are included
			/// </summary>
			public bool m_bSubfolders;
			/// <summary>    The item types included, or null if all item types are included in the list of subfolders
			/// </summary>
			public VCMOptions.ItemType[] m_subTypes;
			
			/// <summary>Construct a folder item type
			/// </summary>
			/// <param name="type">the type</param>
			/// <param name="items">the items</param>
            public FolderItemType(com.tormelin.Type type, IViewMembers items) : base(type, items, false)
			{
				// Folders include subfolders by default. The item types inside them start from the
				// whole-view default, which is File, or the first type.
				this.m_bSubfolders = true;
				this.m_subTypes = VCMOptions.setupTypeScope(type.getServer(), false);
			}
			
			/// <summary>Add the included types to the type set
			/// </summary>
            /// <param name="types">the set</param>
			public override void  addIncludedTypes(ObjectSet types)
			{
				// A folder contributes the types of its contents, not the Folder type itself.
				if (this.m_bIncludeItems && this.m_bSubfolders)
					VCMOptions.addIncludedTypes(this.m_subTypes, types);
			}
			
			/// <summary>Add a scope
			/// </summary>
			/// <param name="session">the session</param>
            public override void addScope(Session session)
			{
				if (this.m_bIncludeItems && this.m_items != null && this.m_subTypes != null && this.m_subTypes.Length > 0)
				{
					// Every subtype comes from the same server, so the first one supplies it.
					Server server = this.m_subTypes[0].m_type.getServer();
					com.tormelin.Type[] types = VCMOptions.getTypes(server, this.m_subTypes);
					for (int i = 0; i < this.m_items.size(); i++)
					{
						// Every item in a folder list must be a Folder for this cast to succeed.
						FolderScope folderScope = new FolderScope((Folder) this.m_items.getAt(i), this.m_bSubfolders, new TypeCollection(types));
						ItemType.addScope(session, folderScope);
					}
					this.addVerbose(session);
					for (int j = 0; j < types.Length; j++)
						ItemType.addVerbose(session, types[j]);
				}
			}
		}
		
		/// <summary>Change package item specification
		/// </summary>
        public class ChangePackageItemType : VCMOptions.ItemType
		{
			/// <summary>Construct a Change Package item type
			/// </summary>
			/// <param name="type">the type</param>
			/// <param name="items">the items</param>
            public ChangePackageItemType(com.tormelin.Type type, IViewMembers items) : base(type, items, false)
			{
			}
			
            /// <summary>Add the included types to the type set
            /// </summary>
            /// <param name="types">the set</param>
            public override void addIncludedTypes(ObjectSet types)
			{
				// Change package types are added no matter what m_bIncludeItems is set to, and
				// m_items must not be null here.
				for (int i = 0; i < m_items.size(); i++)
				{
					Item[] pItems = getAssociatedItems(m_items.getAt(i));
					for (int j = 0; j < pItems.Length; j++)
						types.add(pItems[j].getType());
				}
			}
			
			/// <summary>Add a scope for this item type
			/// </summary>
			/// <param name="session">the session</param>
            public override void addScope(Session session)
			{
				if (this.m_bIncludeItems && this.m_items != null)
				{
					for (int i = 0; i < this.m_items.size(); i++)
					{
						// Each change package becomes its own process item scope, with no rollup.
						ProcessItemScope piScope = new ProcessItemScope(this.m_items.getAt(i));
						ItemType.addScope(session, piScope);
					}
				}
			}
		}
	}
}
