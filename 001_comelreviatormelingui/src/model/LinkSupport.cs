using System;
using com.tormelin;
using com.elrevia.tormelin.gui.util;
using com.tormelin.util;
using com.ms.vjsharp.lang;

namespace com.elrevia.tormelin.gui.model
{
    /// <summary>
    /// Provides support for linking items together a la TormeLin 4.
    /// </summary>
    public class LinkSupport /*extends Object*/
    {
        /// <summary>
        /// The start set and listener list begin empty, so isLinkStarted is false until startLinks
        /// adds at least one item.
        /// </summary>
        public LinkSupport()
            : base()
        {
            linkStarts = new ViewMemberList();
            listeners = new ObjectList();
        }

        /// <summary>
        /// Marked obsolete. Instead use <seealso cref="com.elrevia.tormelin.gui.view.ViewManager#getLinkSupport"/>.
        /// </summary>
        public static LinkSupport getDefaultLinkSupport()
        {
            // Shared instance created once in the static field; the static createTrace factory
            // routes through it.
            return singleton;
        }

        /// <summary>
        /// Determines if the specified server supports links.
        /// </summary>
        /// <returns> true if the server supports links. </returns>
        public static bool supportsTraces(Server server)
        {
            // Servers whose type table has no TRACE entry cannot hold traces at all, so this
            // reports false for them.
            return ((server.getTypes().TRACE != null) ? true : false);
        }

        /// <summary>
        /// Gets the source
        /// or target of the trace, based on the boolean passed in.
        /// Used for scenarios where you want to get the opposite link value of the
        /// one you already know about.
        /// </summary>
        /// <param name="t">Trace.</param>
        /// <param name="itemIsSource">Boolean to know which object the item belongs to.</param>
        /// <returns>Opposite link value.</returns>
        public static LinkValue getOppositeLinkValue(Trace t, bool itemIsSource)
        {
            if (t != null)
                return ((itemIsSource) ? t.getTarget() : t.getSource());
            return null;
        }

        /// <summary>
        /// Gets the source or target of the trace, based on the boolean passed in.
        /// Used for scenarios where you want to get knowledge about one end of
        /// the link. For example, if you select a trace and you know the item you
        /// clicked on when you checked the trace in or created the trace.
        /// </summary>
        /// <param name="t">Trace.</param>
        /// <param name="itemIsSource">Boolean to know which object the item belongs to.</param>
        /// <returns>Link value you are interested in.</returns>
        public static LinkValue getSourceLinkValue(Trace t, bool itemIsSource)
        {
            if (t != null)
                return ((itemIsSource) ? t.getSource() : t.getTarget());
            return null;
        }

        /// <summary>
        /// Gets an array of LinkWrapper objects of all the traces which are on the item. If an item exists
        /// on both ends of the same trace, we return two LinkWrappers back. If the item is new, <b>empty array</b> is returned.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <returns> Valid LinkWrapper array. </returns>
        public static LinkWrapper[] getTraces(ViewMember item, TraceFinder tf)
        {
            // Inefficiencies in the bulkList API forces us to split up the traces and populate
            // separately.
            //
            if (item == null || item.isNew())
                return new LinkWrapper[0];

            // One query for traces in any direction and pin state; it is then split by direction
            // so each half's cache can be populated separately.
            TraceCollection coll = tf.getTraces(item, TraceFinder.Direction.ANY,
                TraceFinder.PinType.ANY);

            TraceCollection incoming = coll.getTracesTo(item);
            // Populating only non-empty halves avoids a bulk cache call with nothing to fetch.
            if (incoming.size() > 0)
                incoming.getCache().populate();
            TraceCollection outgoing = coll.getTracesFrom(item);
            if (outgoing.size() > 0)
                outgoing.getCache().populate();

            System.Int32 itemID = item.getID();
            // Sized to hold both halves, so a trace with the item on both ends yields two
            // wrappers, one per direction.
            LinkWrapper[] retval = new LinkWrapper[incoming.size() + outgoing.size()];

            System.Int32 stopPoint = 0;
            for (System.Int32 i = 0; i < incoming.size(); i++)
                retval[stopPoint++] = new LinkWrapper(itemID, incoming.getAt(i), false);

            for (System.Int32 i = 0; i < outgoing.size(); i++)
                retval[stopPoint++] = new LinkWrapper(itemID, outgoing.getAt(i), true);
            return retval;
        }

        /// <summary>
        /// Gets an array of all 7.0 enhanced traces.
        ///
        /// Wrappers are not required for enhanced traces as we do not support traces in PTS as of this
        /// writing.
        /// </summary>
        public static Trace[] getEnhancedTraces(ViewMember item)
        {
            // Unlike getTraces, there is no null or new-item guard here; item must be a stored,
            // non-null member of a view.
            View v = item.getView();
            TraceCollection tc = v.getTraces();
            ObjectList l = new ObjectList();

            for (System.Int32 i = 0; i < tc.size(); i++)
            {
                Trace t = (Trace)tc.get(i);

                // Only PROCESS_ITEM traces count as enhanced traces; every other type is skipped.
                if (t.getTraceType() != Trace.TraceType.PROCESS_ITEM)
                    continue;

                // Either end matching the item's ID is enough, so the item may be the source or
                // the target.
                if (t.getSource().getVMID() == item.getID()
                    || t.getTarget().getVMID() == item.getID())
                    l.add(t);
            }

            Trace[] retval = new Trace[l.size()];
            l.toArray(retval);
            return retval;
        }

        /// <summary>
        /// Gets an array of LinkWrapper objects of all the standard links on the item. If the item is new, <b>empty array</b> is returned.
        /// </summary>
        /// <param name="item">Item.</param>
        /// <returns> Non-null, possibly empty LinkWrapper array. </returns>
        public static LinkWrapper[] getLinks(ViewMember item)
        {
            if (item == null || item.isNew())
                return new LinkWrapper[0];

            System.Int32 itemID = item.getID();

            Link[] links = item.findLinks();
            LinkWrapper[] retval = new LinkWrapper[links.Length];
            for (System.Int32 i = 0; i < links.Length; i++)
                retval[i] = new LinkWrapper(itemID, links[i], false);
            return retval;
        }

        /// <summary>
        /// Flushes the link and trace caches associated with the specified view.
        /// </summary>
        /// <param name="view">The relevant view.</param>
        /// <seealso cref="LinkCacheManager#clearCache"/>
        public static void flushLinkAndTraceCaches(View view)
        {
            LinkCacheManager.clearCache(view);
            // Both caches for the view are cleared together so links and traces stay consistent
            // after a flush.
            TraceCacheManager.clearCache(view);
        }

        public virtual void addLinkSupportListener(LinkSupportListener l)
        {
            // Duplicate registrations are ignored, so each listener is notified at most once per
            // event.
            if (!listeners.contains(l))
                listeners.add(l);
        }

        public virtual void removeLinkSupportListener(LinkSupportListener l)
        {
            if (listeners.contains(l))
                listeners.remove(l);
        }

        /// <summary>
        /// DEPRECATED: This method is not part of CGM 2.1 specification.
        /// Sets the link starts for the application using this Link Support instance.
        /// <P>If the selection parameter is not null but an empty array, it means nothing starts linking.</P>
        /// </summary>
        /// <param name="selection"> The new selection. </param>
        public virtual void setStartLinks(IViewMembers selection)
        {
            startLinks(selection);
        }

        public virtual ViewMemberList getStartLinks()
        {
            lock (this)
            {
                // Returns the live list, not a copy; callers see later replacements only by
                // calling again.
                return linkStarts;
            }
        }

        private void startLinks(IViewMembers selection)
        {
            lock (this)
            {
                if(selection == null)
                {
                    // A null selection means cancel; an empty but non-null selection instead
                    // starts an empty set and fires started.
                    this.cancelLinks(); 
                }
                else
                {
                    ViewMemberList old = linkStarts;
                    // A fresh list is built rather than cleared so the old one can be handed to
                    // listeners intact.
                    linkStarts = new ViewMemberList();
                    System.Int32 size = selection.size();
                    for(System.Int32 i=0; i < size; i++)
                    {
                        ViewMember item = selection.getAt(i);
                        // New, unsaved items are dropped because they cannot be endpoints of a
                        // link or trace.
                        if(!item.isNew())
                            linkStarts.add(item);
                    }
                    this.fireStarted(old, linkStarts);
                }
            }
        }

        public virtual bool isLinkStarted()
        {
            // Reads the list without the lock; a concurrent start or cancel may not be seen yet.
            return ((linkStarts.size()==0) ? false : true);
        }

        public virtual void cancelLinks()
        {
            lock (this)
            {
                // Listeners are notified while the lock is still held, so a callback must not wait
                // on another thread that needs this lock.
                linkStarts = new ViewMemberList();
                this.fireCanceled();
            }
        }

        /// <summary>
        /// Determines if completeLinks should be invoked with the specified selection.
        /// </summary>
        /// <param name="selection"> The specified selection, not null. </param>
        /// <returns>  True if completeLinks should be invoked with the specified selection. </returns>
        public virtual bool canComplete(IViewMembers selection)
        {
            lock (this)
            {
                if (!this.isLinkStarted())
                    return false;

                // Precondition: selection is not null; an empty selection can never complete.
                System.Int32 selCount = selection.size();
                if (selCount == 0) return false;

                System.Int32 sourceCount = linkStarts.size();
                for (System.Int32 i = 0; i < sourceCount; i++)
                {
                    ViewMember source = linkStarts.getAt(i);
                    for (System.Int32 j = 0; j < selCount; j++)
                    {
                        ViewMember tgt = selection.getAt(j);

                        // Any change package to change package pair rejects the whole selection,
                        // even if other pairs could link.
                        if (source is ChangePackage && tgt is ChangePackage)
                            return false;

                        // One linkable pair anywhere is enough to allow completion.
                        if (canLink(source, tgt) || canLinkWithTrace(source, tgt))
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Marked obsolete. Please use
        /// <seealso cref="com.elrevia.tormelin.gui.view.ViewManager#linkStartedOrCompleted"/> instead.
        /// Completes the current link started relationships for this view.
        /// </summary>
        public virtual void completeLinks(IViewMembers selection, ErrorHandler handler)
        {
            lock (this)
            {
                System.Int32 cnt = linkStarts.size();
                for (System.Int32 i = 0; i < cnt; i++)
                {
                    ViewMember vm = linkStarts.getAt(i);
                    // Stops at the first source for which the user cancelled; later sources are
                    // not linked, yet the start set is still cleared.
                    if (!linkSourceToSelectedTargets(vm, selection, handler))
                    {
                        break;
                    }
                }
                linkStarts = new ViewMemberList();
                this.fireCompleted();
            }
        }

        /// <summary>
        /// Create trace from link-start item(s) to link-end item(s), which are both on views from different
        /// repositories. A trace will be created from the source to the target.
        /// </summary>
        /// <param name="selection">The target ViewMembers.</param>
        /// <returns><b>true</b> if the trace creation is successful.</returns>
        public virtual bool createFederatedTrace(Server federatedServer, IViewMembers selection, ErrorHandler handler)
        {
            lock (this)
            {
                // Assumes both the start set and the selection hold at least one item; an empty
                // one fails here.
                System.String source_guid = ((ViewMember)linkStarts.getAt(0)).getServer().getAdministration().getConfiguration().getServerGUID();
                System.String target_guid = ((ViewMember)selection.getAt(0)).getServer().getAdministration().getConfiguration().getServerGUID();

                // The pairing project is named by the two server GUIDs in either order, so the
                // same project is found whichever side started.
                System.String pairName = source_guid + ":" + target_guid;
                System.String reversePairName = target_guid + ":" + source_guid;
                // Example: GUIDs A and B give "A:B" then "B:A"; only if neither exists is a
                // project named "A:B" created.
                Project srcProject = federatedServer.findProject(pairName);
                
                if (srcProject == null)
                {
                    srcProject = federatedServer.findProject(reversePairName);
                }

                if (srcProject == null)
                {
                    srcProject = new Project(federatedServer, pairName, null, null);
                    // The new project must be saved before its default view can hold traces.
                    srcProject.update();
                }

                for (System.Int32 i = 0; i < linkStarts.size(); i++)
                {
                    ViewMember source = linkStarts.getAt(i);

                    for (System.Int32 j = 0; j < selection.size(); j++)
                    {
                        ViewMember target = selection.getAt(j);

                        // Every source is traced to every target, so 2 starts and 3 targets create
                        // 6 traces.
                        Trace tr = new Trace(srcProject.getDefaultView());
                        tr.setSource(source);
                        tr.setTarget(target);
                        tr.setTraceType(Trace.TraceType.MANUAL);
                        // First update stores the trace; unpinning then needs a second update to
                        // persist the floating state.
                        tr.update();
                        tr.unpinSource();
                        tr.unpinTarget();
                        tr.update();
                    }
                }
                linkStarts = new ViewMemberList();
                this.fireCompleted();
                return true;
            }
        }

        /// <summary>
        /// Given and a source item and a collection of targets, this method
        /// creates a link from the source item to all of the eligible targets.
        /// </summary>
        /// <param name="source">The source ViewMember.</param>
        /// <param name="targets">The targets.</param>
        /// <param name="handler">An error handler.</param>
        /// <returns>
        /// <b>true</b> If the link(s) were created, <b>false</b> if the user cancels the operation.
        /// </returns>
        public virtual bool linkSourceToSelectedTargets(ViewMember source, IViewMembers targets, ErrorHandler handler)
        {
            System.Int32 size = targets.size();
            System.Boolean retval = true;

            for (System.Int32 i = 0; i < size; i++)
            {
                ViewMember tgt = targets.getAt(i);
                // Plain links are used only when the server cannot create check-in change
                // packages; otherwise a trace is tried first.
                if (canLink(source, tgt) && !source.getServer().canCreateCheckinChangePackages())
                {
                    // PM doesn't want y/n prompt here...
                    Link link = createFloatingLink(source, tgt);
                    continue;
                }
                else if (canLinkWithTrace(source, tgt))
                {
                    System.Boolean create_trace = true;
                    // Checks existing traces on the source to warn before creating a duplicate.
                    Trace[] tracesOnSelectedSource = (Trace[])source.getTraces(true).toArray(new Trace[0]);
                    for (System.Int32 j = 0; j < tracesOnSelectedSource.Length; j++)
                    {
                        LinkValue sourceLinkVal = tracesOnSelectedSource[j].getSource();
                        // If the trace's source end is this item, the opposite end is the target;
                        // compare that end against the selected target.
                        if ((sourceLinkVal.getVMID() == source.getVMID())
                            && (source.getType() != null) && (sourceLinkVal.getClassID() == source.getType().getClassID()))
                        {
                            sourceLinkVal = tracesOnSelectedSource[j].getTarget();
                        }

                        if ((sourceLinkVal.getVMID() == tgt.getVMID())
                            && (tgt.getType() != null) && (sourceLinkVal.getClassID() == tgt.getType().getClassID()))
                        {
                            System.String msg = Res.formatKey(ResIDs.LINK_EXISTS_WARNING_MSG_FORMAT,
                                                         new System.String[] {source.getDisplayName(), tgt.getDisplayName()});

                            // The user's OK or Cancel decides whether the duplicate trace is
                            // created; the scan stops at the first match.
                            create_trace = UserInput.okCancelWarn(handler, msg);
                            break;
                        }
                    }

                    if (create_trace)
                    {
                        createFloatingTrace(source, tgt);
                    }
                    continue;
                }
                else if (canLink(source, tgt)) // links to different revisions
                {
                    Link link = createFloatingLink(source, tgt);
                }
                else
                {
                    if (this.isSameItem(source, tgt))
                    {
                        // Cancelling a same-item link aborts the remaining targets and reports
                        // false to the caller.
                        if (!UserInput.okCancelWarn(handler, Res.getString(ResIDs.LINK_TO_SAME_ITEM_WARNING_MSG)))
                        {
                            // Stop looping. We're finished here.
                            retval = false;
                            break;
                        }
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Determines if the two specified items can be linked by Trace. The
        /// conditions for canLinkWithTrace(a,b) are:
        /// <ul>
        /// <li> both a and b are not new; </li>
        /// <li> both a and b have repositories;
        /// <li> the repository of a equals the repository of b; and
        /// <ul>
        ///   <li> the server supports traces; or </li>
        ///   <li> the revision of a does not equal the revision of b; or</li>
        /// </ul>
        /// </li>
        /// </ul>
        /// </summary>
        /// <param name="a"> The first item. </param>
        /// <param name="b"> The second item. </param>
        /// <returns>True if the two specified items can be linked. </returns>
        public virtual bool canLinkWithTrace(ViewMember a, ViewMember b)
        {
            // they both need to be non-new
            if (a.isNew() || b.isNew())
                return false;

            // a and b need to be ViewMembers.
            if (!(a is ViewMember) || !(b is ViewMember))
                return false;

            // a and b need to have repositories
            //
            // if they're from different servers, the obvious person to ask is a,
            // because the SDK promises to give a repository back here.
            if (!a.getServer().getRepositoryID().Equals(b.getServer().getRepositoryID()))
                return supportsTraces(a.getServer());
            else
            {
                // Within one repository a trace needs the newer feature set and two distinct item
                // IDs.
                if (a.getServer().getSupportedFeatures().supportsReleaseThirteenZeroFeatures())
                    return (a.getID() != b.getID());
            }
            return false;
        }

        /// <summary>
        /// Creates a trace from source to target in a floating state.
        /// Only does the actual linking for the traces, caller must set up
        /// server or project connections correctly prior to invoking.
        /// </summary>
        /// <param name="source">Not null.</param>
        /// <param name="target">Not null.</param>
        public virtual Trace createFloatingTrace(ViewMember source, ViewMember target)
        {
            Trace tr = createTrace(Trace.TraceType.MANUAL, source, target);
            // Unpinning both ends makes the trace float to current revisions; the extra update
            // persists that.
            tr.unpinSource();
            tr.unpinTarget();
            tr.update();
            return tr;
        }

        /// <summary>
        /// Creates a trace from source to target of the indicated type
        /// and pin flags. Only does the actual linking for the traces, caller
        /// must set up server or project connections correctly prior to invoking.
        /// </summary>
        /// <param name="type">Not null.</param>
        /// <param name="source">Not null.</param>
        /// <param name="target">Not null.</param>
        public virtual Trace createTrace(Trace.TraceType type, ViewMember source, ViewMember target)
        {
            // The trace lives in the source's view, so that view's server must hold the
            // connection.
            Trace trace = new Trace(source.getView());
            trace.setSource(source);
            trace.setTarget(target);
            trace.setTraceType(type);
            trace.update();
            return trace;
        }

        /// <summary>
        /// Static factory method to create traces.
        /// </summary>
        public static Trace createTrace(ViewMember source, ViewMember target, Trace.TraceType type)
        {
            return getDefaultLinkSupport().createTrace(type, source, target);
        }

        /// <summary>
        /// Determines if the two specified items can be linked. The conditions
        /// for canLink(a,b) are:
        /// <ul>
        /// <li> both a and b have repositories; and </li>
        /// <ul>
        /// <li> the same repository; and </li>
        /// <li> the item IDs are not the same; </li>
        /// </ul>
        /// </ul>
        /// </summary>
        /// <param name="a"> the new source endpoint.
        /// @param b the new destination endpoint. </param>
        /// <returns> true if a canLink b. </returns>
        public virtual bool canLink(ViewMember a, ViewMember b)
        {
            if (a.isNew() || b.isNew())
                return false;

            if (a.getServer().getRepositoryID().Equals(b.getServer().getRepositoryID())
                && (a.getID() != b.getID()))
                return true;
            return false;
        }

        /// <summary>
        /// Creates a new Link in a floating state from the specified
        /// endpoints.
        /// </summary>
        /// <param name="source"> The fixed link end point for the new link </param>
        /// <param name="target"> the pinned end point of the new link
        /// </param>
        /// <returns> the new link an already to commit floating link
        /// </returns>
        public virtual Link createFloatingLink(ViewMember source, ViewMember target)
        {
            Link link = createLink(source, target);
            // Both ends are unpinned and saved again so the link follows later revisions.
            link.unpinParent();
            link.unpinChild();
            link.update();
            return link;
        }

        /// <summary>
        /// Creates a new link from the specified endpoints.
        /// </summary>
        /// <param name="source">The source endpoint for the new link.</param>
        /// <param name="target">The target endpoint of the new link.
        /// </param>
        /// <returns>The new link.</returns>
        public virtual Link createLink(ViewMember source, ViewMember target)
        {
            Link link = new Link(source, target);
            link.update();
            return link;
        }

        /// <summary>
        /// Determines if the two specified items are the same item.
        /// </summary>
        /// <param name="source">The first item.</param>
        /// <param name="target">The second item.</param>
        /// <returns>True if the two specified items are the same item.</returns>
        public virtual bool isSameItem(ViewMember source, ViewMember target)
        {
            // Same item means same repository and same item ID, regardless of revision or view.
            return ((source.getServer().getRepositoryID().Equals(target.getServer().getRepositoryID())
                && (source.getID() == target.getID())) ? true : false);
        }

        private void fireStarted(IViewMembers old, IViewMembers items)
        {
            System.Int32 count = listeners.size();
            for (System.Int32 i = 0; i < count; i++)
            {
                // A failing listener is swallowed so later listeners still get notified.
                try
                {
                    LinkSupportListener callback = (LinkSupportListener) listeners.get(i);
                    callback.linksStarted(old, items);
                }
                catch (System.Exception)
                {
                }
            }
        }

        private void fireCanceled()
        {
            System.Int32 count = listeners.size();
            for (System.Int32 i = 0; i < count; i++)
            {
                try
                {
                    LinkSupportListener callback = (LinkSupportListener) listeners.get(i);
                    callback.linksCanceled();
                }
                catch (System.Exception)
                {
                }
            }
        }

        private void fireCompleted()
        {
            System.Int32 count = listeners.size();
            for (System.Int32 i = 0; i < count; i++)
            {
                try
                {
                    LinkSupportListener callback = (LinkSupportListener) listeners.get(i);
                    callback.linksCompleted();
                }
                catch (System.Exception)
                {
                }
            }
        }

        private ViewMemberList linkStarts;
        private ObjectList listeners;
        private static LinkSupport singleton = new LinkSupport();


        public virtual void setStartLinks(ViewMemberList startLinks)
        {
            // Replaces the start set directly without filtering new items, without locking and
            // without firing started.
            linkStarts = startLinks;
        }
        //------------------------------------------------------------------------------------------
        // JavaDoc Comment Copied From Super.
        // Please see the corresponding super-type implementation for more details.
        //------------------------------------------------------------------------------------------
        public virtual Object MemberwiseClone()
        {
            ObjectImpl.clone((Object) this);
            return base.MemberwiseClone();
        }
        //------------------------------------------------------------------------------------------
        // JavaDoc Comment Copied From Super.
        // Please see the corresponding super-type implementation for more details.
        //------------------------------------------------------------------------------------------
        public override System.String ToString()
        {
            return ObjectImpl.jloToString((Object) this);
        }
    }
}
