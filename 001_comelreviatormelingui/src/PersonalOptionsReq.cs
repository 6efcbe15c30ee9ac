/*
 * Fills in the requirement variant of PersonalOptionsItem: its tray icon, the lower-case display
 * name used for {0} in control texts, and the key prefix.
 */
using System;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.view;
using System.Drawing;


namespace com.elrevia.tormelin.gui
{
	
	/// <summary>
	/// Requirement settings; its option keys begin with "Requirement Component::".
	/// </summary>
	public class PersonalOptionsReq:PersonalOptionsItem
	{
        /// <summary>
        /// Runs during the base constructor; a null image leaves the icon box empty.
        /// </summary>
        public override Image getSysTrayImage()
        {
            return IconCache.getIcon(com.elrevia.tormelin.gui.view.ItemIcons.getReqSysTrayIcon());
        }

        public override System.String getTypeDisplayName()
        {
            return Res.getString(ResIDs.REQUIREMENT_DISPLAY_NAME_LOWER_CASE);
        }

        public override System.String getComponentOptionName()
        {
            return "Requirement";
        }
	}
}
