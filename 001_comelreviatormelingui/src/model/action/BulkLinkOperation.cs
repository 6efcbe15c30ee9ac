using System;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>A specialized link operation.
	/// This has several methods that are similar in implementation, but it can help to have the same
	/// pattern in performLinksAction for the link operation</summary>
	/// <version>$Revision: 1$</version>
	public abstract class BulkLinkOperation : LinkOperation
	{
		abstract public bool actionStarted(ILinkContainer container, LinkWrapper[] selected, ErrorHandler h);

		abstract public void actionEnded(ILinkContainer container, PostItemsOpEvent event_Renamed, ErrorHandler h);

		abstract public int doLinksAction(ILinkContainer container, LinkWrapper[] selected, ErrorHandler h);

		public override bool isEnabled(ILinkContainer container, ErrorHandler h)
		{
			return true;
		} //isEnabled

		public override void performLinksAction(ILinkContainer container, ErrorHandler h)
		{
			LinkWrapper[] selected = container.getSelectedWrappedLinks();

			// If actionStarted returns false, no hooks are sent at all.
			if (actionStarted(container, selected, h))
			{
				OperationListenerManager manager = OperationListenerManager.getManager();
				IViewMembers selectedIViewMembers = getSelectedLinkItems(selected);
				// Returns before the pre-hook when nothing resolves, so listeners never receive a
				// pre-hook without a matching post-hook.
				if (selectedIViewMembers == null || selectedIViewMembers.size() == 0)
					return;
				manager.preHookItems(new PreItemsOpEvent(container, selectedIViewMembers, this));
				// The result code is read as 0 for success, 2 for dependent items, and anything
				// else as a problem.
				int result = 1;
				IViewMembers successItems = null;
				IViewMembers dependentItems = null;
				IViewMembers problemItems = null;
				try
				{
					manager.preSubHookItems(new PreItemsOpEvent(container, selectedIViewMembers, this));
					result = doLinksAction(container, selected, h);
					switch (result)
					{
						case 0:
							successItems = selectedIViewMembers;
							break;
						case 2:
							dependentItems = selectedIViewMembers;
							break;
						default:
							problemItems = selectedIViewMembers;
							break;
					}
					// After a normal finish the same three lists are used for the sub-hook and the
					// final post-hook.
					manager.postSubHookItems(new PostItemsOpEvent(container, successItems, dependentItems, problemItems, this));
				}
				catch (System.Exception e)
				{
					java.lang.Throwable th = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
					m_context.showError(th);
					// After an exception the sub-hook reports every item as a problem, while the
					// final post-hook below still uses the lists from before the failure, which
					// are all null if doLinksAction threw.
					manager.postSubHookItems(new PostItemsOpEvent(container, null, null, selectedIViewMembers, this));
				}
				PostItemsOpEvent event_Renamed = new PostItemsOpEvent(container, successItems, dependentItems, problemItems, this);
				actionEnded(container, event_Renamed, h);
				manager.postHookItems(event_Renamed);
			}
		} //performLinksAction

		/// <summary>Determine whether all the traces are to restricted components such as Requirements and Use Cases</summary>
		/// <param name="wraps"></param>
		public virtual bool allTracesToRestrictedComponents(LinkWrapper[] wraps)
		{
			// An empty array gives true, since both loops pass without finding anything.
			bool allTraces = true;
			// make sure wraps are all Traces
			for (int i = 0; i < wraps.Length; i++)
			{
				LinkWrapper w = wraps[i];
				// Any standard link means the selection is not traces only.
				if (w.isStandardLink() == true)
				{
					allTraces = false;
					break;
				}
			}
			if (allTraces == true)
			{
				bool allRestricted = true;
				for (int i = 0; i < wraps.Length; i++)
				{
					LinkWrapper w = wraps[i];
					// The cast is safe here because the first loop showed that no link is a
					// standard link.
					com.tormelin.Trace t = (com.tormelin.Trace) w.getLinkObject();
					// Both ends of every trace must be restricted types.
					if (!(SDKTypeUtils.isRestrictedType(t.getSource()) && SDKTypeUtils.isRestrictedType(t.getTarget())))
					{
						allRestricted = false;
						break;
					}
				}
				if (allRestricted == true)
				{
					return true;
				}
			}
			return false;
		} //allTracesToRestrictedComponents

		public virtual ViewMemberList getSelectedLinkItems(LinkWrapper[] selected)
		{
			ViewMemberList selectedIChildren = new ViewMemberList();
			for (int i = 0; i < selected.Length; i++)
			{
				LinkWrapper wrap = selected[i];
				if (wrap.isStandardLink())
				{
					com.tormelin.Link l = (com.tormelin.Link) wrap.getLinkObject();
					// Both ends of a standard link are added; addValid is used for values that may
					// be invalid.
					selectedIChildren.addValid(l.getDisembodiedChild());
					selectedIChildren.addValid(l.getDisembodiedParent());
				}
				else if (wrap.isTrace())
				{
					com.tormelin.Trace t = (com.tormelin.Trace) wrap.getLinkObject();
					try
					{
						// The variable names are the reverse of the trace ends: srcValue holds the
						// target and destValue holds the source.
						com.tormelin.LinkValue srcValue = t.getTarget();
						System.Object resSource = null;
						if (srcValue != null && srcValue.isTormeLinLink())
							resSource = LinkOperation.resolve(srcValue.getURL());
						com.tormelin.LinkValue destValue = t.getSource();
						System.Object resDest = null;
						if (destValue != null && destValue.isTormeLinLink())
							resDest = LinkOperation.resolve(destValue.getURL());
						// A trace only adds items when both ends resolve, with the selected item's
						// side placed first.
						if (resSource != null && resDest != null)
						{
							if (wrap.isItemSourceOfLink())
							{
								selectedIChildren.addValid(resSource);
								selectedIChildren.addValid(resDest);
							}
							else
							{
								selectedIChildren.addValid(resDest);
								selectedIChildren.addValid(resSource);
							}
						}
					}
					catch (com.tormelin.exceptions.SDKRuntimeException e)
					{
						m_context.showError(e);
					}
				}
			}
			return selectedIChildren;
		} //getSelectedLinkItems

		/// <summary><b>Note</b>: This list may contain null values.</summary>
		/// <param name="selected">The selected links to resolve</param>
		/// <returns>The list of every child of every Link selected.</returns>
		public virtual ViewMemberList getResolvedLinkChildItems(LinkWrapper[] selected)
		{
			ViewMemberList selectedIChildren = new ViewMemberList();
			for (int i = 0; i < selected.Length; i++)
			{
				LinkWrapper wrap = selected[i];
				if (wrap.isStandardLink())
				{
					// Only the child end of a standard link is resolved.
					com.tormelin.Link.Endpoint endpoint = ((com.tormelin.Link) wrap.getLinkObject()).getChildEndpoint();
					selectedIChildren.addValid(endpoint.resolve());
				}
				else if (wrap.isTrace())
				{
					com.tormelin.Trace t = (com.tormelin.Trace) wrap.getLinkObject();
					try
					{
						// Takes the end of the trace opposite the selected item.
						com.tormelin.LinkValue lv = wrap.isItemSourceOfLink() ? t.getTarget() : t.getSource();
						selectedIChildren.addValid(LinkOperation.resolve(lv.getURL()));
					}
					catch (com.tormelin.exceptions.SDKRuntimeException e)
					{
						m_context.showError(e);
					}
				}
			}
			return selectedIChildren;
		} //getResolvedLinkChildItems

		/// <param name="inView">This child is part of a view-ssitem link.</param>
		public virtual bool containsFiles(ILinkContainer container, bool inView)
		{
			if (container == null)
				return false;

			LinkWrapper[] selected = container.getSelectedWrappedLinks();
			for (int i = 0; i < selected.Length; i++)
			{
				LinkWrapper wrap = selected[i];
				if (wrap.isStandardLink())
				{
					com.tormelin.Link l = (com.tormelin.Link) wrap.getLinkObject();
					if (isChildFile(l, inView))
						return true;
				}
				else if (wrap.isTrace())
				{
					com.tormelin.Trace t = (com.tormelin.Trace) wrap.getLinkObject();
					if (isTracedFile(t, wrap.isItemSourceOfLink(), inView))
						return true;
				}
			}
			return false;
		} //containsFiles

		public virtual bool isChildFile(com.tormelin.Link l, bool inView)
		{
			if (l != null)
			{
				// With inView set, the child and parent endpoints must share a view ID.
				if (!inView || (l.getChildEndpoint().getViewID() == l.getParentEndpoint().getViewID()))
				{
					com.tormelin.Link.Endpoint child = l.getChildEndpoint();
					if (SDKTypeUtils.isFile(child.getType()))
						return true;
				}
			}
			return false;
		} //isChildFile

		/// <returns>True if this trace is to a file in the history.</returns>
		/// <param name="itemIsSource">The orientation of the child item in the link.</param>
		public virtual bool isTracedFile(com.tormelin.Trace t, bool itemIsSource, bool inView)
		{
			if (t != null)
			{
				com.tormelin.LinkValue lv = LinkSupport.getOppositeLinkValue(t, itemIsSource);
				// The opposite end must be a TormeLin link and, when inView is set, must be
				// internal to the trace's view.
				if (lv != null && lv.isTormeLinLink() && (!inView || lv.isInternalTo(t.getView())))
					return LinkWrapper.isFileType(lv);
			}
			return false;
		} //isTracedFile

		/// <returns>The file traced to or from, as specified by its orientation in the selection, or null if not traced to a file in
		/// the view or the resolution of the string is not a file at all, or this connection is to the other server.</returns>
		/// <param name="itemIsSource">The child's orientation.</param>
		public virtual com.tormelin.File getTracedFile(com.tormelin.Trace t, bool itemIsSource, bool inView)
		{
			if (t != null)
			{
				com.tormelin.LinkValue lv = LinkSupport.getOppositeLinkValue(t, itemIsSource);
				if (lv != null)
					if (!inView || lv.isInternalTo(t.getView()))
					{
						System.String url = lv.getURL();
						ServerConnectionsModel.getDefault();
						// Returns null before resolving the URL when its server has no connection,
						// so no resolve is attempted against a disconnected server.
						if (!ServerConnectionsModel.isServerConnected(url))
							return null;

						System.Object resolved = LinkOperation.resolve(lv.getURL());
						if (resolved is com.tormelin.Item)
						{
							com.tormelin.Item item = (com.tormelin.Item) resolved;
							if (SDKTypeUtils.isFile(item.getType()))
								return (com.tormelin.File) item;
						}
					}
			}
			return null;
		} //getTracedFile
	} //BulkLinkOperation
} //namespace com.elrevia.tormelin.gui.model.action
