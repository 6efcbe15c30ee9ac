/*
 * Shows a modal logon dialog for one server and returns the entered user name and password as a
 * PasswordAuthentication, or null on cancel. getPasswordAuthentication rebuilds the controls on
 * each call, picks a default user name, and chooses between a combo box of known names and a plain
 * text box. setLayout then sets visibility, size, layout constraints and tab order for that
 * choice. While the combo is in use, selectionChanged consults ServerConnectionsModel for the
 * typed name, using the server info kept in m_info.
 */
using System;
using System.Windows.Forms;
using System.Security.Principal;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
	public class TormeLinAuthenticator : PasswordAuthenticator
	{
		private const String EMPTY = "";		
		private System.Windows.Forms.CheckBox toolbarCheck;
		private System.Windows.Forms.ComboBox userCombo;
		private TormeLinRichTextBox userText;
		private System.Windows.Forms.Label userLabel;
		private System.Windows.Forms.Label pwdLabel;
		private System.Windows.Forms.TextBox pwdText;
		private FormLayoutPanel logonControl;	
		public FormLayoutEngine m_engine;
		private Control m_control;
		/// <summary>
		/// Server of the current request; it is set before the combo handlers can fire, since
		/// selectionChanged reads it.
		/// </summary>
		private com.tormelin.ServerInfo m_info;

		public TormeLinAuthenticator(Object parent)
		{
			m_info = null;
			if (parent != null && parent is Control)
				m_control = (Control) parent;
			m_engine = new FormLayoutEngine();			
		}

		public virtual PasswordAuthentication getPasswordAuthentication(PasswordAuthenticatorContext context)
		{										
			// Controls are rebuilt on every call, so nothing typed in an earlier dialog carries
			// over.
			this.InitializeComponent();
			ServerConnectionsModel model = ServerConnectionsModel.getDefault();
			com.tormelin.ServerInfo info = context.getServerInfo();
			m_info = info;
	
			// Clear the password, if any.  If a password is cached for an entered
			// user name, it needs to be overwritten.
			pwdText.Text = EMPTY;

			// the form
			String title = ResIDs.LOG_ON_DIALOG_TITLE;
			OkCancelDialog ok = new OkCancelDialog(Res.formatKey(title,
				new String[] { info.getDescription(), info.getHost() }));

			// get user data
			String[] names = context.getAllNames();
			// The Windows account name without its domain is the default; a name supplied by the
			// context replaces it.
			String userName = this.getSystemUserName();
			if (context.getUserName() != null)
				userName = context.getUserName();

			// note that combo or text box is going to be visible not both
			if (names != null)
			{										
				foreach(String name in names) 
					userCombo.Items.Add(name);
				// Handlers are attached before the text is set, so setting a non-empty name can
				// already run selectionChanged and fill in a cached password.
				userCombo.SelectionChangeCommitted += new System.EventHandler(this.selectionChanged);
				userCombo.TextChanged += new System.EventHandler(this.selectionChanged);	
				userCombo.Text = userName;
			}
			else
				userText.Text = userName;
	
			// set UI layout
			this.setLayout(names != null, ServerConnectionsModel.isToolbarInstalled());

			// UI stuff
			if (names != null)
			{
				// Focus starts in the password box only when a user name is already filled in;
				// otherwise no focus control is set here.
				if (!userCombo.Text.Equals(""))
					ok.setFocusControl(pwdText);
			}
			else
			{
				if (!userText.Text.Equals(""))
					ok.setFocusControl(pwdText);
			}
			ok.addCenterControl(logonControl);
			ok.ShowDialog(m_control);	
			
			PasswordAuthentication authentication = null;
			// The user name is read from whichever control setLayout made visible; the checkbox
			// value is false whenever the toolbar is absent, since setLayout unchecks it.
			if (ok.getIsOK())
			{				
				String user = null;
				if (names != null)
					user = userCombo.Text;
				else
					user = userText.Text;
				authentication = new PasswordAuthentication(user, pwdText.Text,
					toolbarCheck.Checked);
			}			
			ok.Dispose();
			return authentication;			
		}

		// This method is called each time the authenticator is asked for a password
		// in order to build the controls of the logon dialog.
		private void InitializeComponent()
		{   
			this.logonControl = new com.elrevia.tormelin.gui.FormLayoutPanel();			
			this.userText = new TormeLinRichTextBox();
			this.pwdText = new System.Windows.Forms.TextBox();
			this.toolbarCheck = new System.Windows.Forms.CheckBox();
			this.userCombo = new System.Windows.Forms.ComboBox();
			this.userLabel = new System.Windows.Forms.Label();
			this.pwdLabel = new System.Windows.Forms.Label();
			logonControl.SuspendLayout();						
			// this.userText
			this.userText.Location = new System.Drawing.Point(16, 16);
			this.userText.Name = "userText";
			this.userText.Size = new System.Drawing.Size(184, 20);
			this.userText.TabIndex = 0;
			this.userText.MaxLength = 64;
			this.userText.GotFocus +=new EventHandler(userText_GotFocus);
			this.userText.LostFocus +=new EventHandler(userText_LostFocus);
			this.userText.Text = EMPTY;
			// this.pwdText
			this.pwdText.Location = new System.Drawing.Point(16, 48);
			this.pwdText.Name = "pwdText";
			this.pwdText.Size = new System.Drawing.Size(184, 20);
			this.pwdText.TabIndex = 1;
			this.pwdText.Text = EMPTY;
			this.pwdText.PasswordChar = '*';
			// this.toolbarCheck
			this.toolbarCheck.Location = new System.Drawing.Point(16, 80);
			this.toolbarCheck.Name = "toolbarCheck";
			this.toolbarCheck.Size = new System.Drawing.Size(240, 16);
			this.toolbarCheck.TabIndex = 4;
			this.toolbarCheck.Text = Res.getActionInfo(
				ResIDs.LOGON_AS_DIALOG_SAVE_AS_DEFAULT_CHECKBOX_ACTION).getText();
			// this.userCombo
			this.userCombo.Location = new System.Drawing.Point(24, 32);
			this.userCombo.Name = "userCombo";
			this.userCombo.Size = new System.Drawing.Size(168, 21);
			this.userCombo.MaxLength = 64;
			this.userCombo.GotFocus +=new EventHandler(userCombo_GotFocus);
			this.userCombo.LostFocus +=new EventHandler(userCombo_LostFocus);
			this.userCombo.TabIndex = 5;
			// this.userLabel
			this.userLabel.Location = new System.Drawing.Point(8, 16);
			this.userLabel.Name = "userLabel";
			this.userLabel.Size = new System.Drawing.Size(64, 16);
			this.userLabel.TabIndex = 6;
			this.userLabel.Text = Res.getActionInfo(ResIDs.LOGON_AS_USER_NAME_LABEL_ACTION).getText();
			this.userLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// this.pwdLabel
			this.pwdLabel.Location = new System.Drawing.Point(8, 40);
			this.pwdLabel.Name = "pwdLabel";
			this.pwdLabel.Size = new System.Drawing.Size(64, 16);
			this.pwdLabel.TabIndex = 7;
			this.pwdLabel.Text = Res.getActionInfo(ResIDs.LOGON_AS_PASSWORD_LABEL_ACTION).getText();
			this.pwdLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;											
			// this.logonControl
			this.logonControl.Size = new System.Drawing.Size(288, 118);
			this.logonControl.Controls.Add(this.pwdLabel);						
			this.logonControl.Controls.Add(this.userLabel);
			this.logonControl.Controls.Add(this.userCombo);
			this.logonControl.Controls.Add(this.toolbarCheck);
			this.logonControl.Controls.Add(this.pwdText);
			this.logonControl.Controls.Add(this.userText);
			this.logonControl.Name = "logonControl";
			this.logonControl.ResumeLayout(false);											
		}

		/// <summary>
		/// cached is true when the context supplied a list of names, which selects the combo box;
		/// with the toolbar available, the checkbox starts checked only when there is no such list.
		/// </summary>
		private void setLayout(Boolean cached, Boolean toolbarAvailable)
		{
			// Note that in order to side step the problem of trying to adjust the
			// size of the window before it is displayed, we don't expose the adjust size method used below.
			// Instead, we set the size manually to 288x60, unless the toolbar is available, in which
			// case we need to add 28 pixels to accomodate for the toolbar logon control.
			if (toolbarAvailable)
			{
				this.toolbarCheck.Checked = !cached;
				this.toolbarCheck.Visible = true;
				this.logonControl.ClientSize = new System.Drawing.Size(288, 88);
			}
			else
			{
				this.toolbarCheck.Checked = false;
				this.toolbarCheck.Visible = false;
				this.logonControl.ClientSize = new System.Drawing.Size(288, 60);
			}

			// now compute the layout engine constraints
			String squeeze = UIUtils.largestLength(new Control[] {this.userLabel, this.pwdLabel});
			if (cached)
			{ // hide text
				this.userCombo.Visible = true;
				this.userText.Visible = false;
				this.logonControl.setConstraints("userCombo.top=form.top,userCombo.right=form.right," +
					"userLabel.left=form.left,userLabel.top=userCombo.top,userLabel.bottom=userCombo.bottom," + 
					"userCombo.left=" + squeeze + ".right+6," +
					"pwdText.top=userCombo.bottom+6,pwdText.right=form.right," +
					"pwdLabel.left=form.left,pwdLabel.top=pwdText.top,pwdLabel.bottom=pwdText.bottom,"
					+ "pwdText.left=userCombo.left," +
					"toolbarCheck.left=form.left,toolbarCheck.top=pwdText.bottom+6");
				TabOrder.setTabOrder("userLabel, userCombo, pwdLabel, pwdText, toolbarCheck", 
					logonControl);
			}
			else
			{ // hide combo		
				this.userCombo.Visible = false;
				this.userText.Visible = true;
				this.logonControl.setConstraints("userText.top=form.top,userText.right=form.right," +
					"userLabel.left=form.left,userLabel.top=userText.top,userLabel.bottom=userText.bottom," +
					"userText.left=" + squeeze + ".right+6," + 
					"pwdText.top=userText.bottom+6,pwdText.right=form.right," +
					"pwdLabel.left=form.left,pwdLabel.top=pwdText.top,pwdLabel.bottom=pwdText.bottom,"
					+ "pwdText.left=userText.left," +
					"toolbarCheck.left=form.left,toolbarCheck.top=pwdText.bottom+6");
				TabOrder.setTabOrder("userLabel, userText, pwdLabel, pwdText, toolbarCheck",
					logonControl);
			}
		}
				
		/// <summary>
		/// Runs on combo commit and on every text change. Only an exact, case-sensitive match with
		/// a list item fills in a cached password. A typed name not in the list leaves the password
		/// untouched and the box enabled. A matched name whose server reports it connected disables
		/// the box and colours it like the panel.
		/// </summary>
		private void selectionChanged(System.Object sender, System.EventArgs e)
		{			
			ServerConnectionsModel sscm = ServerConnectionsModel.getDefault();
			String user = userCombo.Text;
			// only update the password if the user has selected from a list
			// and its in a cache ... otherwise give the user free reign ...
			Boolean found = false;
			foreach(Object item in userCombo.Items)
			{				
				if (user.Equals(item.ToString()))
				{
					found = true;
					break;
				}
			}
			if (found)
			{
				String password = sscm.getCachedPassword(m_info, user);
				if (password != null)
					pwdText.Text = password;
			}           
			Boolean connected = sscm.isServerConnected(m_info, user);
			pwdText.Enabled = (found && (connected == true)) ? false : true;
			pwdText.BackColor = (found && (connected == true)) ? logonControl.BackColor : userCombo.BackColor;
		}

		private String getSystemUserName()
		{
			// Only the part after the first backslash is kept, so DOMAIN\name gives name; a name
			// without a backslash is returned unchanged.
			String result = WindowsIdentity.GetCurrent().Name;
			int indexOf = result.IndexOf(@"\");
			if (indexOf >= 0)
				return result.Substring(indexOf+1);
			return result;
		}		

		/// <summary>
		/// Selecting the whole user name on focus lets typing replace it; the LostFocus handler
		/// clears the selection again.
		/// </summary>
		private void userText_GotFocus(Object sender, System.EventArgs e)
		{
			userText.Select(0, userText.Text.Length);
		}

		private void userText_LostFocus(Object sender, System.EventArgs e)
		{
			userText.Select(0, 0);
		}

		private void userCombo_GotFocus(Object sender, System.EventArgs e)
		{
			userCombo.Select(0, userCombo.Text.Length);
		}

		private void userCombo_LostFocus(Object sender, System.EventArgs e)
		{
			userCombo.Select(0, 0);
		}
	}
}
