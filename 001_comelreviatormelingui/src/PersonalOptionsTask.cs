/*
 * Supplies the task icon, display name and key prefix from which PersonalOptionsItem builds its
 * control texts and option keys.
 */
using System;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.view;
using System.Drawing;

namespace com.elrevia.tormelin.gui
{
	
	/// <summary>
	/// Task settings; its option keys begin with "Task Component::".
	/// </summary>
	public class PersonalOptionsTask:PersonalOptionsItem
	{
        public override Image getSysTrayImage()
        {
            return IconCache.getIcon(com.elrevia.tormelin.gui.view.ItemIcons.getTaskSysTrayIcon());
        }

        public override System.String getTypeDisplayName()
        {
            return Res.getString(ResIDs.TASK_DISPLAY_NAME_LOWER_CASE);
        }

        /// <summary>
        /// Feeds createKey for each stored control on the page and is the prefix handed to the URL
        /// group.
        /// </summary>
        public override System.String getComponentOptionName()
        {
            return "Task";
        }
	}
}
