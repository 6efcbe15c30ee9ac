/*
 * Builds a user-name/password form on demand and shows it as a modal OK/Cancel dialog over the
 * control given to the constructor. A nested validator rejects an empty user name and reports it
 * through an error handler attached to the form panel. On OK the entered values are packaged into
 * an Authentication; on cancel the caller gets null.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using com.ms.vjsharp.cor;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.gantry.gui.model;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.lang;

namespace com.elrevia.gantry.gui
{
	public class GantryAuthenticator : UserControl, com.elrevia.gantry.gui.model.Authenticator
	{
		private const System.String EMPTY = "";
		private System.Windows.Forms.Control m_control;
		/// <summary>
		/// In the shown code the control serves only as the owner passed to showOKCancel.
		/// </summary>
		public GantryAuthenticator(System.Windows.Forms.Control control)
		{
			m_control = null;
			m_control = control;
		}
		virtual public com.elrevia.gantry.gui.model.Authentication getAuthentication(System.String title, System.String user, bool setCredentials)
		{
			// Prefills the logged-on account without its domain, so DOMAIN\name shows name. A
			// non-null user argument replaces it.
			System.String userName = GantryUtils.getSystemUserName();
			if (user != null)
				userName = user;
			
			TextBox userField = new TextBox();
			userField.Name = "userField";
			userField.Text = userName;
			userField.Size = new Size(184, 20);
			
			TextBox pwdField = new TextBox();
			pwdField.Name = "pwdField";
			pwdField.Text = EMPTY;
			// The password box always starts empty and masks input with asterisks.
			pwdField.PasswordChar = '*';
			pwdField.Size = new Size(184, 20);
			
			Label userLbl = new Label();
			userLbl.Name = "userLbl";
			userLbl.Text = Res.getActionInfo(ResIDs.GANTRY_AUTHENTICATOR_USER_LBL_ACTION).getText();
			userLbl.TextAlign = ContentAlignment.MiddleLeft;
			userLbl.Size = new Size(64, 16);
			
			Label pwdLbl = new Label();
			pwdLbl.Name = "pwdLbl";
			pwdLbl.Text = Res.getActionInfo(ResIDs.GANTRY_AUTHENTICATOR_PWD_LBL_ACTION).getText();
			pwdLbl.TextAlign = ContentAlignment.MiddleLeft;
			pwdLbl.Size = new Size(64, 16);
			
			CheckBox setCredentialsChk = new CheckBox();
			setCredentialsChk.Name = "setCredentialsChk";
			setCredentialsChk.Text = Res.getActionInfo(ResIDs.GANTRY_AUTHENTICATOR_SET_CREDENTIALS_CHK_ACTION).getText();
			setCredentialsChk.Checked = setCredentials;
			setCredentialsChk.Size = new Size(240, 16);
			
			ServerConnectionsModel scModel = ServerConnectionsModel.getDefault();
			// The checkbox is hidden unless the toolbar is installed. In that case its checked
			// state is ignored when building the result.
			setCredentialsChk.Visible = ServerConnectionsModel.isToolbarInstalled();
			
			FormLayoutControl panel = new FormLayoutControl();
			panel.Controls.Add(userField);
			panel.Controls.Add(pwdField);
			panel.Controls.Add(userLbl);
			panel.Controls.Add(pwdLbl);
			panel.Controls.Add(setCredentialsChk);
			panel.Name = "c";
			
			System.Windows.Forms.Control[] labels = new System.Windows.Forms.Control[]{userLbl, pwdLbl};
			// Returns the Name of the wider label. The constraint string uses it as a control
			// identifier, so both fields line up 3 px to the right of that label.
			System.String largestLabel = UIUtils.largestLength(labels);
			
			// Constraints refer to controls by Name, so the Name values set above must match these
			// identifiers exactly. The fields stretch to the form's right edge, each label takes
			// its field's top and bottom, and the checkbox sits 6 px below the password field.
			panel.setConstraints("userLbl.left=form.left," + "userField.left=" + largestLabel + ".right+3," + "userField.top=form.top," + "userField.right=form.right," + "userLbl.top=userField.top," + "userLbl.bottom=userField.bottom," + "pwdLbl.left=userLbl.left," + "pwdField.left=userField.left," + "pwdField.top=userField.bottom+6," + "pwdField.right=form.right," + "pwdLbl.top=pwdField.top," + "pwdLbl.bottom=pwdField.bottom," + "setCredentialsChk.left=form.left+6," + "setCredentialsChk.top=pwdField.bottom+6");

			// Set up error handler to check user name field
			ErrorHandlerImpl errorHandler = new ErrorHandlerImpl(panel);
			// The validator holds the text box itself rather than its text, so it checks whatever
			// is typed at the moment validation is requested.
			InputValidator validator = new AnonymousClassInputValidator(this, userField, errorHandler);
			if (DialogUtils.showOKCancel(panel, m_control, title, validator))
			{
				System.String userInput = userField.Text;
				System.String pwdInput = pwdField.Text;
				
				// A hidden checkbox counts as unchecked, so setCredentials is false whenever the
				// toolbar is not installed.
				bool setCredentialsInput = setCredentialsChk.Checked && setCredentialsChk.Visible;
				// An empty password is accepted; only the user name is validated.
				return new com.elrevia.gantry.gui.model.Authentication(userInput, pwdInput, setCredentialsInput);
			}
			else
				return null;
		}
		
		/// <summary>
		/// Validator for the authentication dialog, bound to that dialog's user field and error
		/// handler.
		/// </summary>
		private sealed class AnonymousClassInputValidator : com.elrevia.tormelin.gui.model.InputValidator
		{
			public bool isValidInput()
			{
				// Only an exactly empty string fails. A name made of spaces passes.
				if (this.userField.Text.Equals(""))
				{
					// The message is shown through the panel's error handler with no options.
					// Returning false marks the input as invalid.
					this.errorHandler.handleMessage(null, Res.getString(ResIDs.GANTRY_AUTHENTICATOR_BAD_USER_NAME_MSG), (com.elrevia.tormelin.gui.model.ErrorHandlerOption[]) null, 0, 0, 0);
					return false;
				}
				return true;
			}
			
			private readonly GantryAuthenticator enclosingInst;
			public readonly com.elrevia.tormelin.gui.ErrorHandlerImpl errorHandler;
			
			public readonly System.Windows.Forms.TextBox userField;
			
			public AnonymousClassInputValidator(GantryAuthenticator enclosingInstance, System.Windows.Forms.TextBox userField, com.elrevia.tormelin.gui.ErrorHandlerImpl errorHandler)
			{
				enclosingInst = enclosingInstance;
				this.userField = userField;
				this.errorHandler = errorHandler;
			}
		}
	}
}
