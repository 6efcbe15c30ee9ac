/*
 * Edits a User's contact details and password on three tabs, with a third tab listing the groups
 * it belongs to. The constructor wraps the account in a MyAccountModel, InitializeComponent fills
 * the controls from it, and per-tab constraint strings then place the controls. When isValidInput
 * is called, the password is checked against its confirmation and length limits, the field values
 * are copied into the model, and the model updates the account. Any failure is shown through
 * m_handler and makes the call return false.
 */
namespace com.elrevia.tormelin.gui
{
	using MyAccountModel = com.elrevia.tormelin.gui.model.MyAccountModel;
	using UserInput = com.elrevia.tormelin.gui.model.UserInput;
	using User = com.tormelin.User;
	public partial class MyAccountComponent : System.Windows.Forms.UserControl, com.elrevia.tormelin.gui.model.InputValidator
	{
		private const string EMPTY = "";
		private MyAccountModel m_model;
		private System.Windows.Forms.TabPage generalTab;
		private System.Windows.Forms.TabPage logonTab;
		private System.Windows.Forms.TabPage membershipTab;
		private System.Windows.Forms.TabControl tabs;
		private System.Windows.Forms.TextBox nameBox;
		private System.Windows.Forms.TextBox emailBox;
		private System.Windows.Forms.TextBox faxBox;
		private System.Windows.Forms.TextBox voiceBox;
		private System.Windows.Forms.TextBox phoneBox;
		private System.Windows.Forms.TextBox pagerBox;
		private System.Windows.Forms.TextBox addressBox;
		private System.Windows.Forms.TextBox passwordBox;
		private System.Windows.Forms.TextBox confirmBox;
		private System.Windows.Forms.Label logonLabel;
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.Label confirmLabel;
		private System.Windows.Forms.CheckBox blank;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label emailLabel;
		private System.Windows.Forms.Label phoneLabel;
		private System.Windows.Forms.Label voiceLabel;
		private System.Windows.Forms.Label pagerLabel;
		private System.Windows.Forms.Label faxLabel;
		private System.Windows.Forms.Label addressLabel;
		private System.Windows.Forms.ListBox groupList;
		private FormLayoutEngine generalEngine;
		private FormLayoutEngine logonEngine;
		private FormLayoutEngine membershipEngine;
		/// <summary>
		/// Owner passed with every warning, error and information message this control shows.
		/// </summary>
		private ErrorHandlerImpl m_handler;
		public MyAccountComponent(User account)
		{
			generalEngine = new FormLayoutEngine();
			logonEngine = new FormLayoutEngine();
			membershipEngine = new FormLayoutEngine();
			m_handler = new ErrorHandlerImpl(this);

			// The model must hold the account before InitializeComponent runs, because the text
			// boxes are filled from m_model.getMyAccount().
			m_model = new MyAccountModel();
			m_model.setMyAccount(account);

			Size = new System.Drawing.Size(400, 400);
			InitializeComponent();
			Name = "MyAccountComponent";

			// len is spliced into the constraints as a control reference, so every box starts 6
			// pixels past that label. For example, if it is "addressLabel", the name box gets
			// "nameBox.left=addressLabel.right+6".
			string len;

			/*
			* layout for the general page
			*/

			/*
			* calculate the largest label width so that the fields always
			* line up on the same margin
			*/
			len = UIUtils.largestLength(new System.Windows.Forms.Control[] {nameLabel, emailLabel, phoneLabel, voiceLabel, pagerLabel, faxLabel, addressLabel});

			/*
			* setup the layout components for the general tab
			*/
			generalEngine.SetEnabled(generalTab, true);
            // In each row the label and box share a top 6 pixels under the previous box, so rows
            // stack down the page. Only the address box is tied to the form bottom, so it takes
            // the spare height.
            generalEngine.setConstraints(new System.Text.StringBuilder().
                Append("nameLabel.left=form.left+6, nameLabel.top=form.top+6, ").
                Append("nameBox.top=form.top+6, emailLabel.left=form.left+6, ").
                Append("emailLabel.top=nameBox.bottom+6, emailBox.top=nameBox.bottom+6, ").
                Append("phoneLabel.left=form.left+6, phoneLabel.top=emailBox.bottom+6, ").
                Append("phoneBox.top=emailBox.bottom+6, ").
                Append("voiceLabel.left=form.left+6, voiceLabel.top=phoneBox.bottom+6, ").
                Append("voiceBox.top=phoneBox.bottom+6, ").
                Append("pagerLabel.left=form.left+6, pagerLabel.top=voiceBox.bottom+6, ").
                Append("pagerBox.top=voiceBox.bottom+6, ").
                Append("faxLabel.left=form.left+6, faxLabel.top=pagerBox.bottom+6, ").
                Append("faxBox.top=pagerBox.bottom+6, ").
                Append("addressLabel.left=form.left+6, addressLabel.top=faxBox.bottom+6, ").
                Append("addressBox.top=faxBox.bottom+6, addressBox.bottom=form.bottom-6, ").
                Append("nameBox.left=").Append(len).Append(".right+6, nameBox.right=form.right-6, ").
                Append("emailBox.left=").Append(len).Append(".right+6, emailBox.right=form.right-6, ").
                Append("phoneBox.left=").Append(len).Append(".right+6, phoneBox.right=form.right-6, ").
                Append("voiceBox.left=").Append(len).Append(".right+6, voiceBox.right=form.right-6, ").
                Append("pagerBox.left=").Append(len).Append(".right+6, pagerBox.right=form.right-6, ").
                Append("faxBox.left=").Append(len).Append(".right+6, faxBox.right=form.right-6, ").
                Append("addressBox.left=").Append(len).Append(".right+6, addressBox.right=form.right-6").ToString());
            TabOrder.setTabOrder("nameLabel, nameBox, emailLabel, emailBox, phoneLabel, phoneBox, voiceLabel, voiceBox, pagerLabel, pagerBox, faxLabel, faxBox, addressLabel, addressBox", generalTab);

			/*
			* layout for logon page
			*/

			/*
			* calculate the largest label width so that the fields always
			* line up on the same margin
			*/
			len = UIUtils.largestLength(new System.Windows.Forms.Control[] {logonLabel, passwordLabel, confirmLabel});

			/*
			* setup the layout components for the logon tab
			*/
			logonEngine.SetEnabled(logonTab, true);
            // sensitive, length, note and logonBox are local controls in InitializeComponent,
            // reached here only through the Name values given there. The logon rows are indented
            // 24 pixels, and the blank-password box sits under the confirmation box, aligned with
            // the fields.
            logonEngine.setConstraints(new System.Text.StringBuilder().
                Append("sensitive.left=form.left+6, sensitive.top=form.top+6, sensitive.right=form.right-6, ").
                Append("length.left=form.left+6, length.top=sensitive.bottom+1, length.right=form.right-6, ").
                Append("note.left=form.left+6, note.top=length.bottom+6, note.right=form.right-6, ").
                Append("logonLabel.left=form.left+24, logonLabel.top=note.bottom+12, logonBox.top=note.bottom+12, ").
                Append("passwordLabel.left=form.left+24, passwordLabel.top=logonBox.bottom+6, passwordBox.top=logonBox.bottom+6, ").
                Append("confirmLabel.left=form.left+24, confirmLabel.top=passwordBox.bottom+6, confirmBox.top=passwordBox.bottom+6, ").
                Append("logonBox.left=").Append(len).Append(".right+6, logonBox.right=form.right-24, ").
                Append("passwordBox.left=").Append(len).Append(".right+6, passwordBox.right=form.right-24, ").
                Append("confirmBox.left=").Append(len).Append(".right+6, confirmBox.right=form.right-24, ").
                Append("blank.left=").Append(len).Append(".right+6, blank.top=confirmBox.bottom+6").ToString());

            TabOrder.setTabOrder("sensitive, length, note, logonLabel, logonBox, passwordLabel, passwordBox, confirmLabel, confirmBox, blank", logonTab);

			/*
			* layout for the membership page
			*/
			membershipEngine.SetEnabled(membershipTab, true);
            membershipEngine.setConstraints(
                "groupLabel.left=form.left+6, groupLabel.top=form.top+6, " +
                "groupList.left=form.left+6, groupList.top=groupLabel.bottom+1, " +
                "groupList.right=form.right-6, groupList.bottom=form.bottom-6");
            TabOrder.setTabOrder("groupLabel, groupList", membershipTab);

			/*
			* layout the main page
			*/
			FormLayoutEngine engine = new FormLayoutEngine();
			// A separate engine for this control keeps the tab control 6 pixels inside every edge.
			engine.SetEnabled(this, true);
            engine.setConstraints("tabs.left=form.left+6, tabs.top=form.top+6, tabs.bottom=form.bottom-6, " + 
                "tabs.right=form.right-6");
		} //MyAccountComponent

		/// <summary>
		/// Creates every control with layout suspended and fills the contact boxes and logon name
		/// from the model's account, so m_model must already be set. Password boxes start empty and
		/// the logon name is read-only. The blank-password box is enabled only when the model
		/// allows blank passwords, and the group list is bound to the model's membership groups.
		/// The logon tab is the second page, which showPasswordTab selects by index 1.
		/// </summary>
		virtual public void  InitializeComponent()
		{
			tabs = new System.Windows.Forms.TabControl();
			generalTab = new System.Windows.Forms.TabPage();
			logonTab = new System.Windows.Forms.TabPage();
			membershipTab = new System.Windows.Forms.TabPage();
			tabs.Size = new System.Drawing.Size(400, 400);
			tabs.SuspendLayout();
			generalTab.SuspendLayout();
			logonTab.SuspendLayout();
			membershipTab.SuspendLayout();
			this.SuspendLayout();
			tabs.Controls.AddRange(new System.Windows.Forms.Control[]{generalTab, logonTab, membershipTab});

			nameLabel = new System.Windows.Forms.Label();
			nameLabel.Text = Res.getActionInfo(ResIDs.FULL_NAME_LABEL).getText();
			nameLabel.Name = "nameLabel";
			nameLabel.Size = new System.Drawing.Size(80, 16);

			nameBox = new System.Windows.Forms.TextBox();
			nameBox.MaxLength = 254;
			nameBox.Size = new System.Drawing.Size(350, 20);
			nameBox.Name = "nameBox";
			nameBox.Text = m_model.getMyAccount().getName();

			emailLabel = new System.Windows.Forms.Label();
			emailLabel.Text = Res.getActionInfo(ResIDs.EMAIL_LABEL).getText();
			emailLabel.Name = "emailLabel";
			emailLabel.Size = new System.Drawing.Size(80, 16);

			emailBox = new System.Windows.Forms.TextBox();
			emailBox.MaxLength = 254;
			emailBox.Size = new System.Drawing.Size(350, 20);
			emailBox.Name = "emailBox";
			emailBox.Text = m_model.getMyAccount().getEmailAddress();

			phoneLabel = new System.Windows.Forms.Label();
			phoneLabel.Text = Res.getActionInfo(ResIDs.PHONE_LABEL).getText();
			phoneLabel.Name = "phoneLabel";
			phoneLabel.Size = new System.Drawing.Size(80, 16);

			phoneBox = new System.Windows.Forms.TextBox();
			phoneBox.MaxLength = 64;
			phoneBox.Size = new System.Drawing.Size(350, 20);
			phoneBox.Name = "phoneBox";
			phoneBox.Text = m_model.getMyAccount().getPhoneNumber();

			voiceLabel = new System.Windows.Forms.Label();
			voiceLabel.Text = Res.getActionInfo(ResIDs.VOICE_MAIL_LABEL).getText();
			voiceLabel.Name = "voiceLabel";
			voiceLabel.Size = new System.Drawing.Size(80, 16);

			voiceBox = new System.Windows.Forms.TextBox();
			voiceBox.MaxLength = 64;
			voiceBox.Size = new System.Drawing.Size(350, 20);
			voiceBox.Name = "voiceBox";
			voiceBox.Text = m_model.getMyAccount().getVoiceMailNumber();

			pagerLabel = new System.Windows.Forms.Label();
			pagerLabel.Text = Res.getActionInfo(ResIDs.PAGER_LABEL).getText();
			pagerLabel.Name = "pagerLabel";
			pagerLabel.Size = new System.Drawing.Size(80, 16);

			pagerBox = new System.Windows.Forms.TextBox();
			pagerBox.MaxLength = 64;
			pagerBox.Size = new System.Drawing.Size(350, 20);
			pagerBox.Name = "pagerBox";
			pagerBox.Text = m_model.getMyAccount().getPagerNumber();

			faxLabel = new System.Windows.Forms.Label();
			faxLabel.Text = Res.getActionInfo(ResIDs.FAX_LABEL).getText();
			faxLabel.Name = "faxLabel";
			faxLabel.Size = new System.Drawing.Size(80, 16);

			faxBox = new System.Windows.Forms.TextBox();
			faxBox.MaxLength = 64;
			faxBox.Size = new System.Drawing.Size(350, 20);
			faxBox.Name = "faxBox";
			faxBox.Text = m_model.getMyAccount().getFaxNumber();

			addressLabel = new System.Windows.Forms.Label();
			addressLabel.Text = Res.getActionInfo(ResIDs.ADDRESS_LABEL).getText();
			addressLabel.Name = "addressLabel";
			addressLabel.Size = new System.Drawing.Size(80, 16);

			addressBox = new System.Windows.Forms.TextBox();
			addressBox.Multiline = true;
			addressBox.AcceptsReturn = true;
			addressBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			addressBox.AcceptsTab = false;
			addressBox.WordWrap = true;
			addressBox.MaxLength = 254;
			addressBox.Size = new System.Drawing.Size(350, 80);
			addressBox.Name = "addressBox";
			addressBox.Text = m_model.getMyAccount().getPostalAddress();

			generalTab.Controls.AddRange(new System.Windows.Forms.Control[]{nameLabel, nameBox, emailLabel, emailBox, phoneLabel, phoneBox, voiceLabel, voiceBox, pagerLabel, pagerBox, faxLabel, faxBox, addressLabel, addressBox});
			generalTab.Location = new System.Drawing.Point(0, 0);
			generalTab.Name = "generalTab";
			generalTab.TabIndex = 0;
			generalTab.Size = new System.Drawing.Size(400, 400);
			generalTab.Text = Res.getString(ResIDs.GENERAL_TAB_NAME);

			logonLabel = new System.Windows.Forms.Label();
			logonLabel.Text = Res.getActionInfo(ResIDs.USER_NAME_LABEL).getText();
			logonLabel.Name = "logonLabel";
			logonLabel.Size = new System.Drawing.Size(80, 16);

			System.Windows.Forms.TextBox logonBox = new System.Windows.Forms.TextBox();
			logonBox.MaxLength = 254;
			logonBox.Size = new System.Drawing.Size(350, 20);
			logonBox.Name = "logonBox";
			logonBox.ReadOnly = true;
			logonBox.Text = m_model.getMyAccount().getLogOnName();

			passwordLabel = new System.Windows.Forms.Label();
			passwordLabel.Text = Res.getActionInfo(ResIDs.PASSWORD_LABEL).getText();
			passwordLabel.Name = "passwordLabel";
			passwordLabel.Size = new System.Drawing.Size(80, 16);

			passwordBox = new System.Windows.Forms.TextBox();
			passwordBox.PasswordChar = '*';
			passwordBox.MaxLength = 254;
			passwordBox.Size = new System.Drawing.Size(350, 20);
			passwordBox.Name = "passwordBox";
			passwordBox.ReadOnly = false;
			passwordBox.Text = EMPTY;

			confirmLabel = new System.Windows.Forms.Label();
			confirmLabel.Text = Res.getActionInfo(ResIDs.CONFIRM_LABEL).getText();
			confirmLabel.Name = "confirmLabel";
			confirmLabel.Size = new System.Drawing.Size(80, 16);

			confirmBox = new System.Windows.Forms.TextBox();
			confirmBox.PasswordChar = '*';
			confirmBox.MaxLength = 254;
			confirmBox.Size = new System.Drawing.Size(350, 20);
			confirmBox.Name = "confirmBox";
			confirmBox.ReadOnly = false;
			confirmBox.Text = EMPTY;

			blank = new System.Windows.Forms.CheckBox();
			blank.Text = Res.getActionInfo(ResIDs.SET_BLANK_PASSWORD_CHECKBOX).getText();
			blank.Enabled = m_model.isBlankAllowed();
            blank.Click += new System.EventHandler(this.checkbox_Click);
			blank.Name = "blank";
			blank.Size = new System.Drawing.Size(80, 16);

			System.Windows.Forms.TextBox noteText = ButtonFactory.createTextBoxNote(this);
			noteText.Text = Res.getString(ResIDs.PASSWORD_STRONG_PASSWORD_NOTE);
			noteText.Name = "note";
			noteText.BorderStyle = System.Windows.Forms.BorderStyle.None;
			noteText.ReadOnly = true;
			noteText.Multiline = true;
			noteText.Size = new System.Drawing.Size(350, 60);

			System.Windows.Forms.Label caseLabel = new System.Windows.Forms.Label();
			caseLabel.Text = Res.getString(ResIDs.PASSWORD_CASE_SENSITIVE_LABEL);
			caseLabel.Name = "sensitive";
			caseLabel.Size = new System.Drawing.Size(80, 16);

			System.Windows.Forms.Label lengthLabel = new System.Windows.Forms.Label();
			lengthLabel.Text = Res.formatKey(ResIDs.PASSWORD_LENGTH_LABEL, new object[]{m_model.getMinimumPasswordLength(), MyAccountModel.MAX_PASSWORD_LENGTH});
			lengthLabel.Name = "length";
			lengthLabel.Size = new System.Drawing.Size(80, 16);

			logonTab.Controls.AddRange(new System.Windows.Forms.Control[]{caseLabel, lengthLabel, noteText, logonLabel, logonBox, passwordLabel, passwordBox, confirmLabel, confirmBox, blank});
			logonTab.Location = new System.Drawing.Point(0, 0);
			logonTab.Name = "logonTab";
			logonTab.TabIndex = 1;
			logonTab.Size = new System.Drawing.Size(400, 400);
			logonTab.Text = Res.getString(ResIDs.TAB_LOGON);

			System.Windows.Forms.Label groupLabel = new System.Windows.Forms.Label();
			groupLabel.Text = Res.getActionInfo(ResIDs.MY_ACCOUNT_GROUPS_LABEL).getText();
			groupLabel.Name = "groupLabel";
			groupLabel.Size = new System.Drawing.Size(80, 16);

			groupList = new System.Windows.Forms.ListBox();
			groupList.Name = "groupList";
			groupList.Size = new System.Drawing.Size(200, 200);
			groupList.DataSource = m_model.getMembershipGroups();

			membershipTab.Controls.AddRange(new System.Windows.Forms.Control[]{groupLabel, groupList});
			membershipTab.Location = new System.Drawing.Point(0, 0);
			membershipTab.Name = "membershipTab";
			membershipTab.TabIndex = 2;
			membershipTab.Size = new System.Drawing.Size(400, 400);
			membershipTab.Text = Res.getString(ResIDs.MY_ACCOUNT_TAB_MEMBERSHIP);

			Controls.AddRange(new System.Windows.Forms.Control[]{tabs});
			tabs.Dock = System.Windows.Forms.DockStyle.Fill;
			tabs.ResumeLayout(false);
			generalTab.ResumeLayout(false);
			logonTab.ResumeLayout(false);
			membershipTab.ResumeLayout(false);
			this.ResumeLayout(false);
	
		} //InitializeComponent

		public virtual void  checkbox_Click(object sender, System.EventArgs ea)
		{
			// Checking blank empties and disables both password boxes, so the match check passes
			// and transferUserAccountData sends an empty password. Unchecking re-enables them
			// without restoring earlier text.
			if (blank.Checked)
			{
				passwordBox.Text = EMPTY;
				confirmBox.Text = EMPTY;
				passwordBox.Enabled = false;
				confirmBox.Enabled = false;
			}
			else
			{
				passwordBox.Enabled = true;
				confirmBox.Enabled = true;
			}
		}

		public virtual bool isPasswordConfirmed()
		{
			return passwordBox.Text.Equals(confirmBox.Text);
		}

		public virtual void showPasswordTab()
		{
			// Index 1 is the logon tab; selecting the text lets the user type straight over it.
			tabs.SelectedIndex = 1;
			passwordBox.SelectAll();
			passwordBox.Focus();
		}

		public virtual void clearPasswords()
		{
			passwordBox.Text = EMPTY;
			confirmBox.Text = EMPTY;
		}

		public virtual bool isModified()
		{
			return m_model.wasAccountModified();
		}

		public virtual void transferUserAccountData()
		{
			m_model.setName(nameBox.Text);
			m_model.setEmailAddress(emailBox.Text);
			m_model.setPhoneNumber(phoneBox.Text);
			m_model.setVoiceMailNumber(voiceBox.Text);
			m_model.setPagerNumber(pagerBox.Text);
			m_model.setFaxNumber(faxBox.Text);
			m_model.setPostalAddress(addressBox.Text);
			// The password is sent only when blank is checked (as an empty string) or something
			// was typed. With an empty box and blank unchecked, the model's password is left as it
			// is.
			if (blank.Checked || passwordBox.Text.Length > 0) m_model.setPassword(passwordBox.Text);
		}

		/// <summary>
		/// A typed password must match its confirmation and fit the server's length limits; the
		/// values are then written to the account on the server. A refusal or a failed update is
		/// shown and leaves the dialog open.
		/// </summary>
		private bool validFieldValues()
		{
			string password = passwordBox.Text;
			// The match check runs first, so mismatched boxes are reported before any length
			// problem. Each failure warns, switches to the password tab and stops.
			if (!isPasswordConfirmed())
			{
				UserInput.showWarning(m_handler, Res.getString(ResIDs.ERR_PASSWORDS_DONOT_MATCH));
				showPasswordTab();
				return false;
			}
			// Empty and blank passwords are exempt from the minimum. With a minimum of 6, "abc"
			// fails, while "" passes and leaves the password unchanged.
			if (!blank.Checked && password.Length > 0 && password.Length < m_model.getMinimumPasswordLength())
			{
				UserInput.showWarning(m_handler, Res.formatKey(ResIDs.ERR_MINIMUM_PASSWORD_LENGTH, new object[]{m_model.getMinimumPasswordLength()}));
				showPasswordTab();
				return false;
			}
			// The maximum applies in every case; a blank password is empty and passes.
			if (password.Length > MyAccountModel.MAX_PASSWORD_LENGTH)
			{
				UserInput.showWarning(m_handler, Res.formatKey(ResIDs.ERR_PASSWORD_TOO_LONG, new object[]{MyAccountModel.MAX_PASSWORD_LENGTH}));
				showPasswordTab();
				return false;
			}
			// Fields are copied into the model before updateAccount, so if the update throws, the
			// model already holds the new values. Either failure is shown as an error and returns
			// false.
			try
			{
				transferUserAccountData();
				m_model.updateAccount();
			}
			catch (System.Exception e)
			{
				UserInput.showError(m_handler, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e));
				return false;
			}
			return true;
		}

		public virtual bool isValidInput()
		{
			bool isValid = validFieldValues();
			// The information message appears only after a successful update that the model
			// reports as a change.
			if (isValid && isModified()) UserInput.showInformation(m_handler, Res.getString(ResIDs.MSG_NEW_SETTINGS_FOR_USER));
			return isValid;
		}
	}
}
