/*
 * Gives PersonalOptionsItem its topic-specific pieces; all layout, keys and behaviour live in the
 * base class.
 */
using System;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.view;
using System.Drawing;


namespace com.elrevia.tormelin.gui
{
	
	/// <summary>
	/// Topic settings; its option keys begin with "Topic Component::".
	/// </summary>
	public class PersonalOptionsTopic : PersonalOptionsItem
	{
		public override System.Drawing.Image getSysTrayImage()
		{
			return IconCache.getIcon(com.elrevia.tormelin.gui.view.ItemIcons.getTopicSysTrayIcon());
		}

        /// <summary>
        /// Fills the {0} placeholder in the base page's checkbox texts through formatAction.
        /// </summary>
        public override System.String getTypeDisplayName()
        {
            return Res.getString(ResIDs.TOPIC_DISPLAY_NAME_LOWER_CASE);
        }

        public override System.String getComponentOptionName()
        {
            return "Topic";
        }
	}
}
