/*
 * Copies an item into a folder, possibly on another server, and links items with traces, along
 * with the drag-and-drop checks that lead there. A copy drop runs canAcceptDropForCopy and then
 * completeDropForCopy, which calls copyItemAndCreateTrace. That method asks for confirmation,
 * builds the item with createNewItem, copies attachments, opens the item in an editor, and only
 * then updates it and optionally records a COPY trace. createNewItem maps values by property name
 * onto the same-named type on the target server, and it translates user references by user name
 * when the servers differ. A link drop is checked by canAcceptDropForLink, and createLinkOrTrace
 * asks the user before recording a MANUAL trace.
 */
namespace com.elrevia.tormelin.gui.model
{
	
	using System;
	public class TraceUtils
	{
		
		/// <summary>
		/// Returns null if the user cancels the copy dialog or leaves the editor without an edit on
		/// entry 0. dest.update() runs only after the editor reports that edit.
		/// </summary>
		public static com.tormelin.Item copyItemAndCreateTrace(object sourceParent, com.tormelin.Folder targetFolder, com.tormelin.Item source, ErrorHandler h)
		{
			bool checkForExisting = true;
			// isDiffServer is true when the target folder's server is a different object with a
			// different repository ID (see isSameServer). It is passed to both the dialog and
			// createNewItem.
			bool isDiffServer = !TraceUtils.isSameServer(((com.tormelin.TypedResource) targetFolder).getType().getServer(), source) && checkForExisting;
			CopyItemComponent mainComponent = new CopyItemComponent(source, isDiffServer);
			if (!UserInput.okCancelQuestion(h, mainComponent))
				return null;
			com.tormelin.Item dest = TraceUtils.createNewItem(targetFolder, source, isDiffServer);
			com.elrevia.tormelin.gui.model.AttachmentModel.copyAttachments(source, dest, h);
			com.elrevia.tormelin.gui.model.EditViewMembers editor = new com.elrevia.tormelin.gui.model.EditViewMembers(dest);
			ItemEditorManager.editItems(sourceParent, ((com.elrevia.tormelin.gui.model.IViewMembers) editor), 0, false, false, false, true);
			// The COPY trace from source to dest is recorded only after dest.update() and only
			// when the dialog's link selection is on.
			if (editor.getEdited(0))
			{
				dest.update();
				com.elrevia.tormelin.gui.view.ItemPropertyIcons.folderStates.clear();
				if (mainComponent.getLinkSelection())
					LinkSupport.getDefaultLinkSupport().createTrace(com.tormelin.Trace.TraceType.COPY, source, dest);
				return dest;
			}
			return null;
		}
		
		/// <summary>
		/// Creates an item of the target server's type that has the source type's name, then fills
		/// it property by property. It relies on that type existing, which canAcceptDropForCopy
		/// checks before a drop.
		/// </summary>
		public static com.tormelin.Item createNewItem(com.tormelin.Folder targetFolder, com.tormelin.Item source, bool isDifferentServer)
		{
			// Maps each active target-server user name to that user's ID, so users can be matched
			// by name across servers.
			com.elrevia.tormelin.gui.util.Hashtable users = new com.elrevia.tormelin.gui.util.Hashtable();
			com.tormelin.User[] allUsers = ((com.tormelin.TypedResource) targetFolder).getServer().getActiveUsers();
			for (int iu = 0; iu < allUsers.Length; iu++)
				users.put(allUsers[iu].getName(), new int?(allUsers[iu].getID()));
			// destType holds the source item's type and type the target's same-named type. Below,
			// p comes from the target type and destP is the same-named source property: values are
			// read through destP and written through p.
			com.tormelin.Type destType = ((com.tormelin.TypedResource) source).getType();
			System.String typeName = destType.getName();
			com.tormelin.Item.Type type = ((com.tormelin.Item.Type) ((com.tormelin.TypedResource) targetFolder).getServer().getTypes().find(typeName));
			com.tormelin.Item newItem = type.createItem(targetFolder);
			com.tormelin.PropertyCollection destProps = destType.getProperties();
			com.tormelin.PropertyCollection props = type.getProperties();
			com.tormelin.Property[] allProps = ((com.tormelin.Property[]) props.toArray(new com.tormelin.Property[props.size()]));
			for (int i = 0; i < allProps.Length; i++)
			{
				com.tormelin.Property p = allProps[i];
				System.String name = p.getName();
				com.tormelin.Property destP = destProps.find(name);
				if (destP == null)
				{
					// not relevant to target type.. just ignore it
					continue;
				}
				if (p.isServerCalculated() || p.isClientCalculated())
				{
					// skip computed fields
					continue;
				}
				// Enumerated values are matched by code and kept only when the display names are
				// equal too. For example, a source value with code 3 shown as High is copied only
				// if the target's code 3 is also High. If nothing matches, an empty array is still
				// set; a null source array sets nothing.
				if (p is com.tormelin.EnumeratedProperty)
				{
					com.tormelin.EnumeratedProperty etp = (com.tormelin.EnumeratedProperty) p;
					com.tormelin.EnumeratedValue[] vs = ((com.tormelin.TypedResource) source).getEnumeratedValues(destP);
					System.Collections.ArrayList valuesToSet = new System.Collections.ArrayList();
					if (vs != null)
					{
						for (int v = 0; v < vs.Length; v++)
						{
							com.tormelin.EnumeratedValue val = vs[v];
							com.tormelin.EnumeratedValue new_val = etp.findValue(val.getCode());
							if (new_val != null && new_val.getDisplayName().Equals(val.getDisplayName()))
								valuesToSet.Add(new_val);
						}
						com.tormelin.EnumeratedValue[] new_vals = new com.tormelin.EnumeratedValue[valuesToSet.Count];
						valuesToSet.CopyTo(new_vals, 0);
						newItem.setValue(p, new_vals);
					}
				}
				else if (p is com.tormelin.ObjectProperty && isDifferentServer)
				{
					com.tormelin.ObjectProperty objProp = (com.tormelin.ObjectProperty) p;
					com.tormelin.Type vType = objProp.getTypeOfValue();
					if (vType is com.tormelin.User.Type)
					{
						// user objects have to be mapped by name since users may not have same user ID in both server
						if (isDifferentServer)
						{
							// The source user's ID is resolved to a name on the source server, and
							// that name picks the target ID from users. If either lookup fails,
							// the property stays unset.
							System.Object vObject = source.getValue(destP);
							if (vObject != null)
							{
								int oldID = ((com.tormelin.User) vObject).getID();
								com.tormelin.User ru = ((com.tormelin.TypedResource) source).getServer().findUser(oldID);
								if (ru != null)
								{
									System.String userName = ru.getName();
									System.Object newUserObj = users.get(userName);
									if (newUserObj != null)
										newItem.setValue(p, newUserObj);
								}
							}
						}
						continue;
					}
					else if (vType is com.tormelin.Label.Type)
					{
						// labels are not copied
						continue;
					}
					// otherwise use default below
				}
				else
				{
					if (name.Equals("AttachmentCount") || name.Equals("AttachmentNames") || name.Equals("AttachmentIDs"))
					{
						// ignore attachments for now
						continue;
					}
					else if (name.Equals("StTaskResourceCount") || name.Equals("ResponsibleCount") || name.Equals("RecipientCount"))
					{
						// these are computed automatically by the code that sets the xxxIDs fields
						continue;
					}
					else if (isDifferentServer && (name.Equals("StTaskResourceIDs") || name.Equals("ResponsibleIDs") || name.Equals("RecipientIDs")))
					{
						// copy assignments
						int[] assignedIDs = source.getIntegerArrayValue(allProps[i]);
						// A null array leaves the field unset, and the continue below still skips
						// the default copy. On the same server these fields reach the default copy
						// instead.
						if (assignedIDs != null)
						{
							System.Collections.ArrayList userIDList = new System.Collections.ArrayList();
							int i2 = 0;
							// IDs unknown on the source server, or whose name has no active target
							// user, are dropped. For example, [5, 9], where 5 resolves to a name
							// with target ID 12 and 9 is unknown, gives [12].
							while (i2 < assignedIDs.Length)
							{
								int userID = assignedIDs[i2];
								com.tormelin.User ru = ((com.tormelin.TypedResource) source).getServer().findUser(userID);
								if (ru == null)
								{
									++i2;
									continue;
								}
								else
								{
									System.String userName = ru.getName();
									int? newUserID = (int?) users.get(userName);
									if (newUserID != null)
										userIDList.Add(newUserID);
									++i2;
								}
							}
							int[] newUserIDs = new int[userIDList.Count];
							for (int j = 0; j < new System.Collections.ArrayList(userIDList).Count; j++)
								newUserIDs[j] = ((int) userIDList[j]);
							ItemModel.setIntegerArrayValue(newItem, allProps[i].getName(), newUserIDs);
						}
						continue;
					}
				}
				// all other fields.. just copy them..
				System.Object value = source.getValue(destP);
				if (value != null)
					newItem.setValue(p, value);
			}
			return newItem;
		}
		
		/// <summary>
		/// True only if a trace link is possible between the two members and the user confirms. The
		/// question shows the source view's server name and both primary displays.
		/// </summary>
		public static bool createLinkOrTrace(com.tormelin.ViewMember source, com.tormelin.ViewMember target, ErrorHandler h)
		{
			bool supportsTrace = LinkSupport.getDefaultLinkSupport().canLinkWithTrace(source, target);
			if (!supportsTrace)
				return false;
			System.String sourceDisplay = SDKDisplayNames.getItemPrimaryDisplay(source);
			System.String targetDisplay = SDKDisplayNames.getItemPrimaryDisplay(target);
			System.String msgKey = ResIDs.CREATE_EXTERNAL_LINK_FORMAT;
			System.String msg = Res.formatKey(msgKey, new System.String[]{SDKDisplayNames.getServerName(source.getView()), sourceDisplay, targetDisplay});
			bool answer = UserInput.okCancelQuestion(h, msg);
			if (!answer)
				return false;
			LinkSupport.getDefaultLinkSupport().createTrace(com.tormelin.Trace.TraceType.MANUAL, source, target);
			return true;
		}

		
		/// <summary>
		/// File, folder and audit types cannot take traces; every other type can.
		/// </summary>
		public static bool isValidForTrace(com.tormelin.Type type)
		{
			return (SDKTypeUtils.isFile(type) || SDKTypeUtils.isFolder(type) || SDKTypeUtils.isAudit(type)) ? false : true;
		}

		
		/// <summary>
		/// Two servers count as the same when they are one object or share a repository ID.
		/// </summary>
		public static bool isSameServer(com.tormelin.Server server, com.tormelin.ViewMember vm)
		{
			com.tormelin.Server serv = ((com.tormelin.TypedResource) vm).getServer();
			return (server != serv && !server.getRepositoryID().Equals(serv.getRepositoryID())) ? false : true;
		}

		
		/// <summary>
		/// Accepts only one dragged member of a traceable type, a non-null targetView whose server
		/// has a type of the same name, and a different server by isSameServer. Same-server drops
		/// return false.
		/// </summary>
		public static bool canAcceptDropForCopy(com.tormelin.Type type, com.tormelin.View targetView, TransferableObject transfer)
		{
			object src = transfer.getSource();
			if (src == null)
				return false;
			if (src is IViewMembers)
			{
				IViewMembers selItems = (IViewMembers) src;
				if (selItems.size() == 1)
				{
					com.tormelin.ViewMember vm = selItems.getAt(0);
					if (!TraceUtils.isValidForTrace(((com.tormelin.TypedResource) vm).getType()))
						return false;
					if (targetView != null && targetView.getServer().getTypes().find(((com.tormelin.TypedResource) vm).getType().getName()) == null)
						return false;
					if (targetView != null && !TraceUtils.isSameServer(targetView.getServer(), vm))
						return true;
				}
			}
			return false;
		}

		
		/// <summary>
		/// Returns true once a single traceable Item has been handed to copyItemAndCreateTrace,
		/// whether or not the user then cancels. The active view is refreshed when a desktop is
		/// found.
		/// </summary>
		public static bool completeDropForCopy(java.awt.Component parent, com.tormelin.Folder folder, TransferableObject obj, java.awt.Point pt)
		{
			if (folder == null)
				return false;
			object src = obj.getSource();
			if (src == null)
				return false;
			if (src is IViewMembers)
			{
				IViewMembers selItems = (IViewMembers) src;
				com.tormelin.ViewMember vm = selItems.getAt(0);
				if (selItems.size() != 1 || !(vm is com.tormelin.Item))
					return false;
				com.tormelin.Item source = (com.tormelin.Item) vm;
				if (!TraceUtils.isValidForTrace(((com.tormelin.TypedResource) source).getType()))
					return false;
				ErrorHandler eh = com.elrevia.tormelin.gui.DialogUtils.createErrorHandler(parent);
				TraceUtils.copyItemAndCreateTrace(parent, folder, source, eh);
				TormeLinDesktop desktop = com.elrevia.tormelin.gui.DialogUtils.getDesktop(parent);
				if (desktop != null)
					desktop.refreshActiveView(false, false);
				return true;
			}
			return false;
		}

		
		/// <summary>
		/// Allows linking exactly one saved dragged member onto a different, saved src. Members on
		/// different server objects link only if src's server supports traces. Otherwise the pair
		/// is refused only when both repository ID and item ID match.
		/// </summary>
		public static bool canAcceptDropForLink(com.tormelin.ViewMember src, object from)
		{
			if (src == null || from == null)
				return false;
			bool linksSupported = LinkSupport.supportsTraces(((com.tormelin.TypedResource) src).getServer());
			if (from is IViewMembers)
			{
				IViewMembers itemsDragged = (IViewMembers) from;
				if (itemsDragged.size() != 1)
					return false;
				com.tormelin.ViewMember vm = itemsDragged.getAt(0);
				if (src == vm)
					return false;
				if (((com.tormelin.TypedResource) src).isNew() || ((com.tormelin.TypedResource) vm).isNew())
					return false;
				// items from different servers can be linked if the server supports traces
				if (((com.tormelin.TypedResource) src).getServer() != ((com.tormelin.TypedResource) vm).getServer())
					return linksSupported;
				// NO if they are in the same repository and have same ID
				if (((com.tormelin.TypedResource) src).getServer().getRepositoryID().Equals(((com.tormelin.TypedResource) vm).getServer().getRepositoryID()) && src.getID() == vm.getID())
					// Same ID
					return false;
				return true;
			}
			return false;
		}
	}
}
