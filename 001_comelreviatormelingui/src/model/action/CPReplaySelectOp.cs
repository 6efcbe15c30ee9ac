/*
 * Selects the replay selection in the desktop: a change package is selected within its view, and a
 * view is brought up in the Change perspective. The view-switching logic sits in the public static
 * selectView, which takes the desktop and logging context as arguments.
 */
using System;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class CPReplaySelectOp : CPReplayOp 
	{
		public override string getID() 
		{
			return "tormelin.cp.replay.select";
		}

		public override bool isEnabled(object source, ErrorHandler handler)
		{
			View view;
			if (((view = getSelectedView(source)) != null))
			{
				TormeLinDesktop desktop = DialogUtils.getDesktop(source);
				if (desktop != null)
				{
					ViewComponent viewComponent = desktop.getActiveViewComponent();
					// Enabled only when the selected view differs from the one in the active view
					// component; with no active component it stays disabled.
					return viewComponent != null && !view.Equals(viewComponent.getView());
				}
			}
			return false;
		}

		public override void performAction(object source, ErrorHandler handler)
		{
			ChangePackage changePackage;
			if (((changePackage = getSelectedChangePackage(source)) != null))
			{
				LinkSelectItemOp.selectInView(changePackage, DialogUtils.getDesktop(source), m_context);
				TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + ((TypedResource) changePackage).getDisplayName());
			}
			else
			{
				selectView(getSelectedView(source), true, DialogUtils.getDesktop(source), m_context);
			}
		}

		public static void  selectView(View view, bool bChangePerspective, TormeLinDesktop desktop, OperationLoggingContext context)
		{
			if (desktop != null && view != null)
			{
				// The flag picks the perspective ID: true gives "Change" and false gives
				// "Content".
				System.String perspectiveID = (bChangePerspective ? "Change" : "Content");
				ViewComponent currentViewComponent = desktop.getActiveViewComponent();
				if (currentViewComponent == null || !view.Equals(currentViewComponent.getView()))
				{
					currentViewComponent = null;
					// An existing component for the view is selected directly. Only when none
					// exists, or that selection returns null, is the view opened by navigating to
					// its shortcut.
					if (desktop.getViewComponent(view) != null)
					{
						currentViewComponent = desktop.selectViewComponent(view, perspectiveID);
					}
					if (currentViewComponent == null)
					{
						ShortcutContainer shortcut = OpenURLOp.getShortcut(view);
						if (shortcut != null)
						{
                            desktop.navigate(shortcut, false);
							// With the flag false, no selection call follows navigation.
							if (bChangePerspective)
							{
								desktop.selectViewComponent(view, perspectiveID);
							}
						}
					}
				}
				else if (!String.Equals(perspectiveID, currentViewComponent.getID()))
				{
					// The view is already active, so only its perspective is switched, and only
					// when the component's ID differs.
					desktop.selectViewComponent(view, perspectiveID);
				}
			}
		}
	}
}
