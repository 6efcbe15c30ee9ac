/*
 * Shows a modal "Change password" dialog that asks for a new password twice and returns it.
 * getPassword fills the three instruction boxes from resource strings, positions the controls on
 * chooserControl with a constraint string, sets the tab order, and places chooserControl in an
 * OkCancelDialog. The dialog uses this object as its InputValidator, so isValidInput decides
 * whether OK is accepted. The constructor runs InitializeComponent, which creates the controls
 * that getPassword writes to.
 */
namespace com.elrevia.tormelin.gui
{
	using com.elrevia.tormelin.gui.model;
	using System.Drawing;
	using IOException = System.IO.IOException;
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Label = System.Windows.Forms.Label;
	using TextBox = System.Windows.Forms.TextBox;

	public class TormeLinPasswordChooser : com.elrevia.tormelin.gui.model.PasswordChooser, com.elrevia.tormelin.gui.model.InputValidator
	{
		
		private const System.String EMPTY = "";
		
		/// <summary>
		/// Used both as the MaxLength of the two password boxes and as the maximum quoted in the
		/// length note, so changing it keeps the two in step.
		/// </summary>
		private const int MAX_LENGTH = 127;
		private System.Windows.Forms.TextBox txtInstructions1;
		private System.Windows.Forms.TextBox txtInstructions2;
		private System.Windows.Forms.TextBox txtInstructions3;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.Label lblConfirm;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.TextBox txtConfirm;
		private System.Windows.Forms.UserControl chooserControl;
		
		private System.Windows.Forms.Control m_control;
		private ErrorHandlerImpl m_handler;
		
		public TormeLinPasswordChooser(System.Object parent)
		{
			// A parent that is not a Control is ignored and m_control stays null, so the error
			// handler and the dialog both get a null owner.
			if ((System.Object) parent != null && parent is System.Windows.Forms.Control)
				this.m_control = (System.Windows.Forms.Control) parent;
			
			this.m_handler = new ErrorHandlerImpl(m_control);
			
			InitializeComponent();
		}
		
		public virtual System.String getPassword(com.tormelin.User account)
		{
			TormeLinPasswordChooser thisObj = this;
			System.String instText;
			// A null account gives a minimum of 0, which selects the blank-password message below.
			int minPasswordLength = (System.Object)
				account == null
				?
				0
				: account.getMinimumPasswordLength();
			
			// Both keys receive the minimum, so a minimum of 6 uses PASSWORD_MIN_LENGTH_STRING and
			// a minimum of 0 uses BLANK_PASSWORD_MIN_LENGTH_STRING. The chosen text then becomes
			// the first argument of PASSWORD_LENGTH_NOTE.
			if (minPasswordLength == 0)
				instText = com.elrevia.tormelin.gui.model.Res.formatKey(ResIDs.BLANK_PASSWORD_MIN_LENGTH_STRING,
					new System.Object[]{new java.lang.Integer(minPasswordLength)});
			else
				instText = com.elrevia.tormelin.gui.model.Res.formatKey(ResIDs.PASSWORD_MIN_LENGTH_STRING,
					new System.Object[]{new java.lang.Integer(minPasswordLength)});
			
			this.txtInstructions1.Text = com.elrevia.tormelin.gui.model.Res.getString(ResIDs.PASSWORDS_CASE_SENSITIVE_NOTE);
			this.txtInstructions2.Text = com.elrevia.tormelin.gui.model.Res.formatKey(ResIDs.PASSWORD_LENGTH_NOTE,
				new System.Object[]{instText, new java.lang.Integer(MAX_LENGTH)});
			this.txtInstructions3.Text = com.elrevia.tormelin.gui.model.Res.getString(ResIDs.PASSWORD_STRONG_PASSWORD_NOTE);
			
			// The returned string is inserted into the constraints as a control name, so both text
			// boxes start 6 pixels to the right of that label's right edge.
			System.String textAlignment = com.elrevia.tormelin.gui.UIUtils.
				largestLength(new System.Windows.Forms.Control[] {lblPassword, lblConfirm});
			
			// The three notes stack from the top at full width. Each text box is right-aligned,
			// and its label is matched to the box's top and bottom.
			thisObj.layoutControl(chooserControl,
				"txtInstructions1.left=form.left,txtInstructions1.top=form.top,txtInstructions1.right=form.right," +
					"txtInstructions2.left=form.left,txtInstructions2.top=txtInstructions1.bottom,txtInstructions2.right=form.right," +
					"txtInstructions3.left=form.left,txtInstructions3.top=txtInstructions2.bottom,txtInstructions3.right=form.right," +
					"txtPassword.right=form.right,txtPassword.top=txtInstructions3.bottom+12," +
					"lblPassword.left=form.left,lblPassword.top=txtPassword.top,lblPassword.bottom=txtPassword.bottom," +
					"txtPassword.left=" + textAlignment + ".right+6," +
					"txtConfirm.right=form.right,txtConfirm.top=txtPassword.bottom+6," +
					"lblConfirm.left=form.left,lblConfirm.top=txtConfirm.top," +
					"lblConfirm.bottom=txtConfirm.bottom," +
					"txtConfirm.left=txtPassword.left");
			
			com.elrevia.tormelin.gui.TabOrder.setTabOrder("txtInstructions1, txtInstructions2, txtInstructions3, lblPassword, txtPassword, lblConfirm, txtConfirm", this.chooserControl);
			
			OkCancelDialog dlg = new OkCancelDialog("Change password");
			dlg.addCenterControl(chooserControl);
			dlg.setInputValidator(this);
			dlg.ShowDialog(m_control);
			System.String pass = null;
			// Only OK returns the typed text. Cancelling returns null, which a caller can tell
			// apart from an empty password.
			if (dlg.getIsOK())
				pass = this.txtPassword.Text;
			dlg.Dispose();
			return pass;
		}
		
		public virtual bool isValidInput()
		{
			// Surrounding spaces are ignored in this comparison, so "abc " confirms "abc", but
			// getPassword returns the password box text untrimmed.
			if (!this.txtPassword.Text.Trim().Equals(this.txtConfirm.Text.Trim()))
				return false;
			return true;
		}
		
		private void  layoutControl(System.Windows.Forms.Control control, System.String constraints)
		{
			// A new engine is created on each call, so no layout state carries over from an
			// earlier call.
			FormLayoutEngine engine = new FormLayoutEngine();
			engine.setConstraints(constraints);
			engine.SetEnabled(control, true);
		}
		
		/* DESIGNER CODE BEGIN */
		private void  InitializeComponent()
		{
			this.chooserControl = new System.Windows.Forms.UserControl();
			this.txtInstructions1 = com.elrevia.tormelin.gui.ButtonFactory.createTextBoxNote(chooserControl);
			this.txtInstructions2 = com.elrevia.tormelin.gui.ButtonFactory.createTextBoxNote(chooserControl);
			this.txtInstructions3 = com.elrevia.tormelin.gui.ButtonFactory.createTextBoxNote(chooserControl);
			this.lblPassword = new System.Windows.Forms.Label();
			this.lblConfirm = new System.Windows.Forms.Label();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.txtConfirm = new System.Windows.Forms.TextBox();
			this.chooserControl.SuspendLayout();
			
			this.txtInstructions1.Location = new System.Drawing.Point(8, 8);
			this.txtInstructions1.Name = "txtInstructions1";
			this.txtInstructions1.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtInstructions1.ReadOnly = true;
			this.txtInstructions1.Multiline = true;
			this.txtInstructions1.Size = new System.Drawing.Size(268, 40);
			this.txtInstructions1.TabIndex = 0;
			
			this.txtInstructions2.Location = new System.Drawing.Point(8, 8);
			this.txtInstructions2.Name = "txtInstructions2";
			this.txtInstructions2.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtInstructions2.ReadOnly = true;
			this.txtInstructions2.Multiline = true;
			this.txtInstructions2.Size = new System.Drawing.Size(268, 28);
			this.txtInstructions2.TabIndex = 0;
			
			this.txtInstructions3.Location = new System.Drawing.Point(8, 8);
			this.txtInstructions3.Name = "txtInstructions3";
			this.txtInstructions3.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtInstructions3.ReadOnly = true;
			this.txtInstructions3.Multiline = true;
			this.txtInstructions3.Size = new System.Drawing.Size(268, 70);
			this.txtInstructions3.TabIndex = 0;
			
			this.lblPassword.Location = new System.Drawing.Point(8, 120);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(72, 16);
			this.lblPassword.TabIndex = 1;
			this.lblPassword.Text = com.elrevia.tormelin.gui.model.Res.getActionInfo(ResIDs.CHANGE_PASSWORD_DIALOG_PASSWORD_LABEL_ACTION).getText();
			this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			
			this.lblConfirm.Location = new System.Drawing.Point(8, 152);
			this.lblConfirm.Name = "lblConfirm";
			this.lblConfirm.Size = new System.Drawing.Size(72, 16);
			this.lblConfirm.TabIndex = 2;
			this.lblConfirm.Text = com.elrevia.tormelin.gui.model.Res.getActionInfo(ResIDs.CHANGE_PASSWORD_DIALOG_CONFIRM_LABEL_ACTION).getText();
			this.lblConfirm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			
			this.txtPassword.Location = new System.Drawing.Point(80, 120);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new System.Drawing.Size(152, 20);
			this.txtPassword.TabIndex = 3;
			this.txtPassword.Text = EMPTY;
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.MaxLength = MAX_LENGTH;
			
			this.txtConfirm.Location = new System.Drawing.Point(80, 152);
			this.txtConfirm.Name = "txtConfirm";
			this.txtConfirm.Size = new System.Drawing.Size(152, 20);
			this.txtConfirm.TabIndex = 4;
			this.txtConfirm.Text = EMPTY;
			this.txtConfirm.PasswordChar = '*';
			this.txtConfirm.MaxLength = MAX_LENGTH;
			
			chooserControl.Controls.Add(txtConfirm);
			chooserControl.Controls.Add(txtPassword);
			chooserControl.Controls.Add(lblConfirm);
			chooserControl.Controls.Add(lblPassword);
			chooserControl.Controls.Add(txtInstructions1);
			chooserControl.Controls.Add(txtInstructions2);
			chooserControl.Controls.Add(txtInstructions3);
			chooserControl.Name = "chooserControl";
			chooserControl.Size = new System.Drawing.Size(280, 230);
			chooserControl.ResumeLayout(false);
		}
		/* DESIGNER CODE END */
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			// The copy comes from Object.MemberwiseClone, which is shallow, so the copy shares its
			// controls and error handler with the original.
			return base.MemberwiseClone();
		}
		
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
