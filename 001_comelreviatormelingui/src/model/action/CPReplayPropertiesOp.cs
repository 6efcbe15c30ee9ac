/*
 * Shows properties for the replay selection. A selected change package opens the item editor on
 * it; otherwise a selected view opens a view-properties dialog on the source's desktop.
 */
using System;
using com.tormelin;
namespace com.elrevia.tormelin.gui.model.action
{
	public class CPReplayPropertiesOp : CPReplayOp 
	{
		public override string getID() 
		{
			return "tormelin.cp.replay.properties";
		}

		public override bool isEnabled(object source, ErrorHandler handler)
		{
			return getSelectedView(source) != null;
		}

		public override void performAction(object source, ErrorHandler handler)
		{
			ChangePackage pkg;
			// The package is checked first, because getSelectedView also resolves a package to its
			// view and would otherwise open the view dialog.
			if (((pkg = getSelectedChangePackage(source)) != null))
			{
				m_context.editItems(source, new ViewMemberList((ViewMember) pkg), 0, false, false);
				TormeLinLogger.getDefaultLogger().logMessage(getID() + " " + ((TypedResource) pkg).getDisplayName());
			}
			else
			{
				View view;
				if (((view = getSelectedView(source)) != null))
				{
					TormeLinDesktop desktop = DialogUtils.getDesktop(source);
					if (desktop != null)
					{
						ViewPropertiesComponent viewPropertiesComponent = new ViewPropertiesComponent(view);
						// viewUpdated is asked only after OK, and the active view is refreshed
						// only when the edited view is the one shown.
						if (m_context.showOKCancel(viewPropertiesComponent, desktop, Res.getString(ResIDs.VIEW_PROPERTIES_TITLE), viewPropertiesComponent) && viewPropertiesComponent.viewUpdated())
						{
							if (view.Equals(desktop.getActiveView()))
							{
								desktop.refreshActiveView(true, false);
							}
						}
					}
				}
			}
		}
	}
}
