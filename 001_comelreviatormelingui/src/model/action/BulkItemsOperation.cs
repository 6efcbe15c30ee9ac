using System;
using ObjectMap = com.elrevia.tormelin.gui.util.ObjectMap;

namespace com.elrevia.tormelin.gui.model.action
{
	/// <summary>An operation that performs the same action on all selected items of the container in one command.<p>
	/// This class, rather than its parent, performs all the generic selection analysis, however the actual operation is performed
	/// by the client calling back on the controller's doBulkOperation method or subclass. </summary>
	/// <version>$Revision: 1$</version>
	/// <seealso cref="ItemOperation">
	/// </seealso>
	/// <seealso cref="DeleteItemsOp">
	/// </seealso>
	/// <seealso cref="DeleteNewItemsOp">
	/// </seealso>
	/// <seealso cref="PurgeItemsOp">
	/// </seealso>
	public abstract class BulkItemsOperation:ItemOperation
	{
		/// <summary>
		/// Subclasses return the items the operation can act on and add every rejected item to the
		/// skipped list.
		/// </summary>
		abstract public IViewMembers getValidItems(IViewMembers list, ViewMemberList skipped);
		
		abstract public bool isEnabled(IViewMembers list);
		
		/// <summary>
		/// Returning false means the whole chunk is counted as skipped, and that chunk receives no
		/// success notification.
		/// </summary>
		abstract public bool doBulkOperation(ItemContainer container, IViewMembers validItems, ErrorHandler h);
		
		/// <summary> Segregate the selection into multiple chunks, based on some criteria usually.  some subclasses
		/// may apply a no-op.
		///
		/// </summary>
		abstract public IViewMembers[] segregate(IViewMembers selection);
		
		/// <summary>
		/// Nothing to release.
		/// </summary>
		public override void  cleanup()
		{}
		
		/// <summary>Analyzes the selection in the supplied container to determine if this action is enabled.<p>
		/// This does not ask the container whether the item selected can support this operation as a request is for
		/// while it may be true that a particular folder does not support this action, qz. determine the enabled status
		/// in the content tree, that does not constitute a requirement for all visible containers. </summary>
		/// <param name="container">An implementation of ItemContainer</param>
		/// <param name="h"> An ErrorHandler, not used</param>
		public override bool isEnabled(ItemContainer container, ErrorHandler h)
		{
			// Segregate the selection, and see if it's enabled for any chunk.
			IViewMembers[] selections = segregate(container.getSelectedItems());
			// Enabled if any one chunk has a valid item; an empty selection gives false.
			for (int i = 0; i < selections.Length; i++)
			{
				if (isEnabled(selections[i]))
					return true;
			}
			return false;
		} //isEnabled
		
		/// <summary> Implementation of doItemsAction.  Because the subclasses use bulk operations, however, it does not
		/// defer to isEnabled for control in their implementation.  Also, selections that yield both valid
		/// and invalid items can be queried and checked out in a meaningful way, thus it tests for the
		/// validity of the selection.
		///
		/// </summary>
		/// <param name="container"></param>
		/// <param name="h"></param>
		public override void  performItemsAction(ItemContainer container, ErrorHandler h)
		{
			IViewMembers selection = container.getSelectedItems();
			// Send the pre-hook message for an operation on the whole selection.
			OperationListenerManager globalPrePost = OperationListenerManager.getManager();
			// Listeners receive one pre-hook covering the whole selection before any chunk runs,
			// and one post-hook after all chunks finish.
			globalPrePost.preHookItems(new PreItemsOpEvent(container, selection, this));
			
			ViewMemberList success = new ViewMemberList();
			ViewMemberList failed = new ViewMemberList();
			ViewMemberList skipped = new ViewMemberList();
			// Every chunk adds to the same success, failed and skipped lists, so the final
			// post-hook reports totals across all chunks.
			IViewMembers[] chunks = segregate(selection);
			for (int i = 0; i < chunks.Length; i++)
				doChunk(container, chunks[i], success, failed, skipped, h);
			// If a chunk throws, this final post-hook is not sent.
			globalPrePost.postHookItems(new PostItemsOpEvent(container, success, skipped, failed, this));
		} //performItemsAction
		
		/// <param name="success">If valid=&gt;bulkOp, bulkOp=&gt;success, success=&gt;post.succeeded, all=&gt;post.processed
		/// </param>
		/// <param name="failed">If valid, failed=&gt;post.failed, all=&gt;post.processed
		/// </param>
		/// <param name="skipped">If !valid=&gt;post.skipped, all=&gt;post.processed
		/// </param>
		virtual public void  doChunk(ItemContainer container, IViewMembers chunk, ViewMemberList success, ViewMemberList failed, ViewMemberList skipped, ErrorHandler h)
		{
			//create valid list and skipped list
			ViewMemberList nonvalid = new ViewMemberList();
			IViewMembers valid = getValidItems(chunk, nonvalid);
			// Members that were invalid from the start are marked skipped before the bulk
			// operation runs.
			skipped.addAll(nonvalid);
			
			// Send the pre-hook message for an operation on this container.
			OperationListenerManager chunkPrePost = OperationListenerManager.getManager();
			chunkPrePost.preSubHookItems(new PreItemsOpEvent(container, valid, this));
			// A chunk with no valid items still gets its pre- and post-sub-hooks, and
			// doBulkOperation is still called with the empty list.
			if (doBulkOperation(container, valid, h))
			{
				//Message to indicate success for these items.
				success.addAll(valid);
				chunkPrePost.postSubHookItems(new PostItemsOpEvent(container, valid, null, nonvalid, this));
			}
			else
			{
				// doBulkOperation vetoed the success, perhaps because of lack of locks or something.
				skipped.addAll(valid);
				// On a veto the valid items are also added to the skipped list, and the chunk's
				// post-sub-hook reports them as failed together with the invalid ones.
				nonvalid.addAll(valid);
				chunkPrePost.postSubHookItems(new PostItemsOpEvent(container, null, null, nonvalid, this));
			}
		} //doChunk
		
		/// <summary> Segregate the selection based on the view and type that it was found in.
		///
		/// </summary>
		public static IViewMembers[] segregateByViewAndType(IViewMembers all)
		{
			// Separate the selections based first on the View
			ObjectMap map = new ObjectMap();
			// Members are grouped by view and type; each member must be both a ViewMember and a
			// TypedResource, or the casts throw.
			int count = all.size();
			for (int i=0; i<count; i++)
			{
				System.Object temp = all.getAt(i);
				ViewTypePair vtp = new ViewTypePair(((com.tormelin.ViewMember) temp).getView(), ((com.tormelin.TypedResource) temp).getType());
				ViewMemberList al = (ViewMemberList) map.get(vtp);
				if (al == null)
				{
					al = new ViewMemberList();
					map.put(vtp, al);
				}
				al.add((com.tormelin.ViewMember) temp);
			}
			// The order of the groups follows the map's iteration order, not the order of the
			// selection.
			IViewMembers[] results = new IViewMembers[map.size()];
			com.elrevia.tormelin.gui.util.ObjectIterator iter = map.values();
			for (int j = 0;iter.hasNext();j++)
				results[j] = (ViewMemberList) iter.next();
			return results;
		} //segregateByViewAndType
		
		/// <summary>Finds and retains information on one type</summary>
		/// <version>$Revision: 1$</version>
		private class ViewTypePair
		{
			public ViewTypePair(com.tormelin.View v, com.tormelin.Type t):base()
			{
				// The fields are reset to null first and then set to the given type and view.
				m_view = null;
				m_type = null;
				m_type = t;
				m_view = v;
			} //ViewTypePair

			public  override bool Equals(System.Object o)
			{
				if (o == null)
					return false;
				if (!(o is ViewTypePair))
					return false;
				ViewTypePair vtp = (ViewTypePair) o;
				bool result;
				// Compares by reference, so the same view and type must be the same objects to
				// land in one group.
				if (((System.Object) m_view != (System.Object) vtp.m_view) || ((System.Object) m_type != (System.Object) vtp.m_type))
					result = false;
				else
					result = true;
				return result;
			} //Equals
			
			public override int  GetHashCode()
			{
				// Throws if the view or type is null.
				return m_type.GetHashCode() + m_view.GetHashCode();
			} //GetHashCode
			
			/// <summary>Return a String representation of this object. Overrides Object.toString().</summary>
			/// <returns>The String</returns>
			public override System.String ToString()
			{
				return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
			} //ToString

			private com.tormelin.View m_view;
			private com.tormelin.Type m_type;
		} //ViewTypePair
	} //BulkItemsOperation
} //namespace com.elrevia.tormelin.gui.model.action
