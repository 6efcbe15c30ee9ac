using System;
using System.Drawing;
using com.ms.vjsharp.lang;
using com.elrevia.tormelin.gui.model;
using com.tormelin;

namespace com.elrevia.tormelin.gui
{

	using InputValidator = com.elrevia.tormelin.gui.model.InputValidator;

	/// <summary>Finds a property by string search.</summary>
	public class FindComponent : FormLayoutPanel, InputValidator
	{
		private const string EMPTY = "";

		private TormeLinRichTextBox m_findField;
		private System.Windows.Forms.RadioButton m_forward;
		private System.Windows.Forms.RadioButton m_backward;
		private System.Windows.Forms.RadioButton m_current;
		private System.Windows.Forms.RadioButton m_firstLast;
		private System.Windows.Forms.RadioButton m_all;
		private System.Windows.Forms.RadioButton m_this;
		private System.Windows.Forms.ComboBox m_fields;
		private System.Windows.Forms.CheckBox m_match;
		private FormLayoutGroup m_searchBox;
		private FormLayoutGroup m_startingBox;
		private FormLayoutGroup m_lookBox;
		private FormLayoutGroup m_optionsBox;
		private System.Windows.Forms.Label m_searchLbl;

		/* These properties are used to determine if the FIND
		 * operation should allow all properties, or a specific
		 * used supplied property.
		 */
		private com.tormelin.Property[] m_props;

		private ErrorHandlerImpl m_handler;

		/// <summary>Builds the find UI
		/// </summary>
		public FindComponent()
		{
			// The handler is created before InitializeComponent so validation messages have an
			// owner from the start.
			m_handler = new ErrorHandlerImpl(this);

			InitializeComponent();

			// Each group lays out its own children relative to the group's edges, with 18 pixels
			// left at the top for the group caption.
			m_searchBox.setConstraints("m_forward.left=form.left+12,m_forward.top=form.top+18," + "m_backward.left=form.left+12,m_backward.top=m_forward.bottom+6");

			TabOrder.setTabOrder("m_forward, m_backward", m_searchBox);

			m_startingBox.setConstraints("m_current.left=form.left+12,m_current.top=form.top+18," + "m_firstLast.left=form.left+12,m_firstLast.top=m_current.bottom+6");

			TabOrder.setTabOrder("m_current, m_firstLast", m_startingBox);

			m_lookBox.setConstraints("m_all.left=form.left+12,m_all.top=form.top+18," + "m_this.left=form.left+12,m_this.top=m_all.bottom+6," + "m_fields.left=m_this.right+6,m_fields.top=m_this.top,m_fields.right=form.right-6");

			TabOrder.setTabOrder("m_all, m_this, m_fields", m_lookBox);

			m_optionsBox.setConstraints("m_match.left=form.left+12,m_match.top=form.top+18");

			// The starting box takes the search box's top and bottom so the two sit side by side
			// at equal height; the look and options boxes span the full width below them.
			this.setConstraints("m_searchLbl.left=form.left,m_findField.left=m_searchLbl.right+6,m_findField.right=" + "form.right,m_findField.top=form.top,m_searchLbl.top=m_findField.top,m_searchLbl.bottom=m_findField.bottom," + "m_searchBox.left=form.left,m_searchBox.top=m_findField.bottom+6,m_startingBox.left=m_searchBox.right+6,m_startingBox.top=m_searchBox.top," + "m_startingBox.right=form.right,m_startingBox.bottom=m_searchBox.bottom,m_lookBox.left=form.left,m_lookBox.right=form.right,m_lookBox.top=m_searchBox.bottom+6," + "m_optionsBox.left=form.left,m_optionsBox.right=form.right,m_optionsBox.top=m_lookBox.bottom+6");

			TabOrder.setTabOrder("m_searchLbl, m_findField, m_searchBox, m_startingBox, m_lookBox, m_optionsBox", this);
		}

		/// <summary>Sets the forward selection in the dialog </summary>
		/// <param name="forward">true if forward is checked, false if backward</param>
		public virtual void setForward(bool forward)
		{
			m_forward.Checked = forward;
		}

		/// <summary>Allows properties to be configured to the search field</summary>
		/// <param name="props">the list of properties to populate the search with.</param>
		public virtual void setProperties(com.tormelin.Property[] props)
		{
			m_props = props;
			// The combo box binds to the same array that getProperties returns when "all fields"
			// is checked.
			m_fields.DataSource = m_props;
		}

		/// <summary>Returns the string to find in the text box.
		/// </summary>
		public virtual string getFindText()
		{
			// Leading and trailing blanks are dropped, so input of only spaces reads as empty.
			return StringImpl.trim(m_findField.get_Text());
		}

		/// <summary>Sets the text to the value input by the user.
		/// </summary>
		/// <param name="text">the text to populate the text field</param>
		public virtual void setFindText(string text)
		{
			((System.Windows.Forms.RichTextBox)m_findField).Text = text;
			// Selects all of the new text so typing replaces it; length is that of the text passed
			// in.
			m_findField.SelectionStart = 0;
			m_findField.SelectionLength = StringImpl.length(text);
		}

		/// <summary>Allows a property to be populated when drop down box is presented.
		/// </summary>
		/// <param name="field">the property that is populated when the dialog is presented.</param>
		public virtual void setField(com.tormelin.Property field)
		{
			// Checking m_this fires thisChanged, which enables the combo box before the selection
			// is made.
			m_this.Checked = true;
			m_fields.SelectedItem = field;
		}

		/// <summary>Sets the matchCase flag to the value requested.
		/// </summary>
		/// <param name="value">true to match case, false otherwise.</param>
		public virtual void setMatchCase(bool value)
		{
			m_match.Checked = value;
		}

		/// <summary>Ensures that the find string is not empty
		/// </summary>
		/// <returns>true if the find string contains characters, false otherwise</returns>
		public virtual bool isValidInput()
		{
			// Compared after trimming, so "   " fails here just like "".
			if (StringImpl.equals(getFindText(), EMPTY))
			{
				m_handler.handleMessage(null, Res.getString(ResIDs.SEARCH_FIELD_EMPTY_WARNING_MSG), null, 0, 0, 0);
				// Focus goes back to the field so the user can correct it right away.
				m_findField.Focus();
				return false;
			}
			return true;
		}

		/// <summary>Tells whether or not the search direction should be forward
		/// </summary>
		/// <returns>true off the forward radio button is checked, false otherwise</returns>
		public virtual bool isForward()
		{
			return m_forward.Checked;
		}

		/// <summary>Returns whether or not the search is to begin at the current view member</summary>
		/// <returns>true if set to begin search from current row</returns>
		public virtual bool isCurrent()
		{
			return m_current.Checked;
		}

		/// <summary>getProperties returns the field(s) to search
		/// </summary>
		/// <returns>property to search</returns>
		public virtual com.tormelin.Property[] getProperties()
		{
			// With all fields checked this is the array from setProperties, which is null if that
			// was never called.
			if (m_all.Checked)
			{
				return m_props;
			}
			// A single-field search still returns an array, here of length one, so callers handle
			// both cases alike.
			com.tormelin.Property[] props = new com.tormelin.Property[1];
			props[0] = (com.tormelin.Property)m_fields.SelectedItem;
			return props;
		}

		/// <summary>Returns whether or not the matchCase button is checked.
		/// </summary>
		/// <returns>true if the user has selected match case, false otherwise.</returns>
		public virtual bool matchCase()
		{
			return m_match.Checked;
		}

		/// <summary>Initializes the GUI layout.
		/// </summary>
		private void InitializeComponent()
		{
			m_findField = new TormeLinRichTextBox();
			m_forward = new System.Windows.Forms.RadioButton();
			m_backward = new System.Windows.Forms.RadioButton();
			m_current = new System.Windows.Forms.RadioButton();
			m_firstLast = new System.Windows.Forms.RadioButton();
			m_all = new System.Windows.Forms.RadioButton();
			m_this = new System.Windows.Forms.RadioButton();
			m_fields = new System.Windows.Forms.ComboBox();
			m_match = new System.Windows.Forms.CheckBox();
			m_searchBox = new FormLayoutGroup();
			m_startingBox = new FormLayoutGroup();
			m_lookBox = new FormLayoutGroup();
			m_optionsBox = new FormLayoutGroup();
			m_searchLbl = new System.Windows.Forms.Label();

			this.SuspendLayout();
			m_searchBox.SuspendLayout();
			m_startingBox.SuspendLayout();
			m_lookBox.SuspendLayout();
			m_optionsBox.SuspendLayout();

			m_findField.Name = "m_findField";

			m_forward.Name = "m_forward";
			((System.Windows.Forms.ButtonBase)m_forward).Text = Res.getActionInfo(ResIDs.FIND_DIALOG_FORWARD_RADIO_ACTION).getText();
			m_forward.Checked = true;
			m_forward.CheckedChanged += new System.EventHandler(forwardChanged);

			m_backward.Name = "m_backward";
			((System.Windows.Forms.ButtonBase)m_backward).Text = Res.getActionInfo(ResIDs.FIND_DIALOG_BACKWARD_RADIO_ACTION).getText();

			m_current.Name = "m_current";
			((System.Windows.Forms.ButtonBase)m_current).Text = Res.getActionInfo(ResIDs.FIND_DIALOG_CURRENT_ITEM_RADIO_ACTION).getText();

			m_firstLast.Name = "m_firstLast";
			((System.Windows.Forms.ButtonBase)m_firstLast).Text = Res.getActionInfo(ResIDs.FIND_DIALOG_FIRST_ITEM_RADIO_ACTION).getText();
			m_firstLast.Checked = true;

			m_all.Name = "m_all";
			((System.Windows.Forms.ButtonBase)m_all).Text = Res.getActionInfo(ResIDs.FIND_DIALOG_ALL_FIELDS_RADIO_ACTION).getText();
			m_all.Checked = true;

			m_this.Name = "m_this";
			((System.Windows.Forms.ButtonBase)m_this).Text = Res.getActionInfo(ResIDs.FIND_DIALOG_THIS_FIELD_RADIO_ACTION).getText();
			m_this.CheckedChanged += new System.EventHandler(thisChanged);

			m_fields.Name = "m_fields";
			m_fields.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			m_fields.Enabled = false;

			m_match.Name = "m_match";
			((System.Windows.Forms.ButtonBase)m_match).Text = Res.getActionInfo(ResIDs.FIND_DIALOG_MATCH_CASE_CHECKBOX_ACTION).getText();

			m_searchBox.Name = "m_searchBox";
			((System.Windows.Forms.GroupBox)m_searchBox).Text = Res.getString(ResIDs.SEARCH_TITLE_BORDER);

			m_startingBox.Name = "m_startingBox";
			((System.Windows.Forms.GroupBox)m_startingBox).Text = Res.getString(ResIDs.STARTING_AT_TITLE_BORDER);

			m_lookBox.Name = "m_lookBox";
			((System.Windows.Forms.GroupBox)m_lookBox).Text = Res.getString(ResIDs.LOOK_IN_TITLE_BORDER);

			m_optionsBox.Name = "m_optionsBox";
			((System.Windows.Forms.GroupBox)m_optionsBox).Text = Res.getString(ResIDs.OPTIONS_TITLE_BORDER);

			m_searchLbl.Name = "m_searchLbl";
			m_searchLbl.Text = Res.getActionInfo(ResIDs.SEARCH_FOR_LABEL_ACTION).getText();
			m_searchLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			m_searchBox.Controls.Add(m_forward);
			m_searchBox.Controls.Add(m_backward);

			m_startingBox.Controls.Add(m_current);
			m_startingBox.Controls.Add(m_firstLast);

			m_lookBox.Controls.Add(m_all);
			m_lookBox.Controls.Add(m_this);
			m_lookBox.Controls.Add(m_fields);

			m_optionsBox.Controls.Add(m_match);

			this.Controls.Add(m_searchLbl);
			this.Controls.Add(m_findField);
			this.Controls.Add(m_searchBox);
			this.Controls.Add(m_startingBox);
			this.Controls.Add(m_lookBox);
			this.Controls.Add(m_optionsBox);

			this.Name = "FindComponent";
			this.Size = new System.Drawing.Size(330, 260);

			m_searchBox.ResumeLayout(false);
			m_startingBox.ResumeLayout(false);
			m_lookBox.ResumeLayout(false);
			m_optionsBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Updates the FIRST/LAST radio button to show FIRST if FORWARD is selected, LAST otherwise
		/// </summary>
		/// <param name="sender">object calling the event</param>
		/// <param name="e">the event</param>
		private void forwardChanged(object sender, System.EventArgs e)
		{
			// Backward searches start from the last item, so the label of the same radio switches
			// between first and last; only the text changes, not the meaning of isCurrent.
			if (m_forward.Checked)
			{
				m_firstLast.Text = Res.getActionInfo(ResIDs.FIND_DIALOG_FIRST_ITEM_RADIO_ACTION).getText();
			}
			else
			{
				m_firstLast.Text = Res.getActionInfo(ResIDs.FIND_DIALOG_LAST_ITEM_RADIO_ACTION).getText();
			}
		}

		/// <summary>
		/// Toggles the field box availability when the THIS field radio button is checked
		/// or unchecked
		/// </summary>
		/// <param name="sender">the object calling the event</param>
		/// <param name="e">the event</param>
		private void thisChanged(object sender, System.EventArgs e)
		{
			// The combo box is usable only while "this field" is checked; it starts disabled to
			// match the default "all fields".
			m_fields.Enabled = m_this.Checked;
		}
	} // end of class FindComponent
} // end of namespace com.elrevia.tormelin.gui
