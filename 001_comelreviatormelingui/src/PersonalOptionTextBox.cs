using System;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// A rich text box that can be accessed as a PersonalOptionControl.
	/// </summary>
	public class PersonalOptionTextBox : TormeLinRichTextBox, com.elrevia.tormelin.gui.model.PersonalOptionControl
	{
		/// <summary>
		/// The personal option key associated with this control.
		/// </summary>
		private string m_optionKey = null;

		/// <summary>
		/// The default value of this control if the user has no stored value.
		/// </summary>
		private string m_default = null;

		#region Constructors/Initializers

		/// <summary>
		/// Construct a new PersonalOptionTextBox component.
		/// </summary>
		/// <param name="controlName">The name of this control.</param>
		/// <param name="optionKey">The personal option key to use with this control.</param>
		/// <param name="defaultValue">The default value to present in the text box.</param>
		public PersonalOptionTextBox(
			string controlName,
			string optionKey,
			string defaultValue)
		{
			configure(controlName, optionKey, defaultValue);
		}

		/// <summary>
		/// Public so an existing box can be rebound to another name, key or default.
		/// </summary>
		public virtual void configure(string controlName, string optionKey, string defaultValue)
		{
			Name = controlName;
			m_optionKey = optionKey;
			m_default = defaultValue;
		}

		#endregion

		/// <summary>
		/// Returns the personal option key that this control is bound to.
		/// </summary>
		public virtual string getOptionKey()
		{
			return m_optionKey;
		}

		/// <summary>
		/// Return the current value set in this control, which will be converted
		/// to a String before returning.
		/// </summary>
		public virtual string getOptionValue()
		{
			// Returns the raw text. A cleared box yields "", and loading "" back shows the default
			// again.
			return Text;
		}

		/// <summary>
		/// Set the control from the given string value.
		/// </summary>
		public virtual void setOptionValue(string val)
		{
			// null and "" are treated alike: both restore the default, or an empty box when the
			// default is null.
			if (val == null || val.Equals(""))
			{
				// set it back to the default, or to an empty string if there is no default
				if (m_default != null)
				{
					Text = m_default;
				}
				else
				{
					Text = "";
				}
			}
			else
			{
				Text = val;
			}
		}

		/// <summary>
		/// Give the control the keyboard focus, if possible.
		/// </summary>
		public virtual void requestFocus()
		{
			// Focus is skipped for a control that cannot take it, such as a hidden or disabled
			// box.
			if (CanFocus)
			{
				Focus();
			}
		}
	}
}
