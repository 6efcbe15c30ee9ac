using System;
using System.Drawing;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.view;
namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// Used in the TormeLin environment to present ChangeRequest personal options.
	/// </summary>
	public class PersonalOptionsCR : PersonalOptionsItem
	{

		/// <summary>
		/// The single constructor for this class.
		/// </summary>
		public PersonalOptionsCR()
		{
		}

        /// <summary>
        /// This method provides the system tray image for the component.
        /// </summary>
        /// <returns>
        /// Returns the system tray image for change requests.
        /// </returns>
        public override Image getSysTrayImage()
        {
            // The icon comes through IconCache rather than directly from ItemIcons.
            return IconCache.getIcon(com.elrevia.tormelin.gui.view.ItemIcons.getCRSysTrayIcon());
        }

        /// <summary>
        /// Provides the display name for the programming construct.
        /// </summary>
        /// <returns>
        /// A localized display name for users.
        /// </returns>
        /// <pre>
        /// true
        /// </pre>
        public override String getTypeDisplayName()
        {
            // The name is a localized resource, so it can vary with the user's language.
            return Res.getString(ResIDs.CHANGE_REQUEST_LOWER_CASE);
        }

        /// <summary>
        /// This method provides the name used to allocate a component within the
        /// <c>OptionsManager</c>.
        /// </summary>
        /// <returns>
        /// Always returns "Change".
        /// </returns>
        public override String getComponentOptionName()
        {
            // This literal is the key the options manager uses to find this component's settings,
            // so it must match the name under which they are stored ("Change Component::...", as
            // ExtraPersonalOptions names the change request keys).
            return "Change";
        }
    }
}
