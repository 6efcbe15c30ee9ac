/*
 * Deletes the active view after confirmation, by one of two paths. For a MergePreview the
 * confirmation also covers its session, which is closed before the view is closed. For an ordinary
 * view, a view without a parent or with derived views is refused with a warning. Otherwise a
 * second confirmation dialog must be accepted before the view is removed, the user is informed and
 * the view is closed. Errors from either path go to the handler.
 */
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;
using com.tormelin.viewcomparemerge;
using TormeLinDesktop = com.elrevia.tormelin.gui.model.TormeLinDesktop;

namespace com.elrevia.tormelin.gui.model.action {
	using ApplicationName = com.elrevia.tormelin.gui.view.ApplicationName;
	using MergePreview = com.tormelin.viewcomparemerge.MergePreview;
	
	using TormeLinDesktop = com.elrevia.tormelin.gui.model.TormeLinDesktop;
	using TormeLinLogger = com.elrevia.tormelin.gui.model.TormeLinLogger;
	
	using View = com.tormelin.View;
	using MergeType = com.tormelin.viewcomparemerge.MergeType;
	
	/// <summary>Operation that deletes a view.</summary>
	public class ViewDeleteOp:com.elrevia.tormelin.gui.model.action.DesktopOperation
	{
		/// <summary>Performs the action for this operation.</summary>
		/// <param name="desktop">the desktop.
		/// </param>
		public override void  performDesktopAction(TormeLinDesktop desktop, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			if (desktop.getActiveView() != null)
			{
				View view = desktop.getActiveView();
				OperationLoggingContext context = m_context;
                // The first yes/no text depends on whether the view is a MergePreview.
                string yesNoMsg = view is com.tormelin.viewcomparemerge.MergePreview? 
                    Res.getString(ResIDs.VCM_DELETE_VIEW_AND_SESSION): 
                    Res.formatKey(ResIDs.DELETE_ITEM_CONFIRMATION_MSG, new object[] { Res.getString(ResIDs.VIEW_ITEM_NAME) });
                bool yesNo = context.yesNoMessage(yesNoMsg, false, 0);
				
				if (yesNo)
				{
					
					if (view is com.tormelin.viewcomparemerge.MergePreview)
					{
						MergePreview mp = (MergePreview) view;
						
						// If closing the session throws, closeActiveView is skipped and the view
						// stays open.
						try
						{
							mp.getSession().close();
							desktop.closeActiveView();
						}
						catch (System.Exception e)
						{
							java.lang.Throwable t;
							t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
							handler.handleError(null, null, t, null, null, 0, 0, 1);
						}
					}
					else
					{
						// Only views that have a parent and no children can be deleted. Because of
						// the check order, a parentless view gets the default-view warning even if
						// it has children.
						if (view.getParentView() == null)
							m_context.showWarning(Res.getString(ResIDs.DEFAULT_VIEW_CANNOT_BE_DELETED_WARNING_MSG));
					    else if (view.getDerivedViews().Length != 0) 
							m_context.showWarning(Res.getString(ResIDs.VIEW_CANNOT_BE_DELETED_HAS_CHILD_VIEWS_WARNING_MSG));
						else
						{
						    System.String viewName = view.getName();
							// The name is captured before remove so the confirmation message can
							// still show it.
							DeleteConfirmComponent deleteConfirmComponent = new DeleteConfirmComponent(viewName, Res.getString(ResIDs.VIEW_ITEM_NAME), Res.getString(ResIDs.VIEW_ITEM_NAME_TITLE_CASE));
							
                            if (m_context.showOKCancel(deleteConfirmComponent, desktop, 
                                ApplicationName.getName(), deleteConfirmComponent))
							{
								try
								{
									// If remove throws, nothing after it runs: no message, no
									// close and no log entry.
									view.remove();
									OperationLoggingContext context1 = m_context;
                                    context1.showInformation(Res.formatKey(ResIDs.DELETE_ITEM_CONFIRM_ITEM_DELETED_MSG, new object[]
                                        {
                                            Res.getString(ResIDs.VIEW_ITEM_NAME_TITLE_CASE)
                                            , viewName
                                        }));

									desktop.closeActiveView();
									
									// Logged only after a successful delete; the MergePreview path
									// logs nothing.
									TormeLinLogger.getDefaultLogger().logMessage(new java.lang.StringBuffer().append(this.getID()).append(" ").append(((com.tormelin.TypedResource) view).getDisplayName()).ToString());
								}
								catch (System.Exception e)
								{
									java.lang.Throwable t;
									t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
									handler.handleError(null, null, t, null, null, 0, 0, 1);
								}
							}
						}
					}
				}
			}
		}
		
		/// <summary>Returns true if operation is enabled, false otherwise.</summary>
		public override bool isEnabled(TormeLinDesktop desktop, com.elrevia.tormelin.gui.model.ErrorHandler handler)
		{
			return desktop.getActiveView() != null;
		}
		
		/// <summary>Returns the id of this operation.</summary>
		public override System.String getID()
		{
			return "tormelin.view.delete";
		}
	}
}
