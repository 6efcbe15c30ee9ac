/*
 * Collects the recipients, subject, body and send options for an email message, and tells
 * OkEnabler listeners whether OK may be enabled. The To and CC buttons open a modal OkCancelDialog
 * holding a UserListChooser, which is seeded with all users and the current list. On OK, the
 * chosen array replaces m_to or m_cc, and setUserList rewrites the matching read-only field and
 * calls fixEnablement. Listeners get true only while at least one To or CC recipient exists.
 * setSupportsAttachments shows or hides the attachment and HTML checkboxes and swaps the layout
 * constraints and tab order to match.
 */
using System;
namespace com.elrevia.tormelin.gui
{
	
	/// <summary>  Email items component.  Provide all the controls necessary to send an email message.</summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/OkEnabler;")]
	public class EmailItemsComponent:FormLayoutControl, com.elrevia.tormelin.gui.model.OkEnabler
	{
		/// <summary>
		/// Separates names in the recipient fields: users A, B and C are shown as "A; B; C".
		/// </summary>
		private const System.String DELIMITER = "; ";
		private const System.String EMPTY = "";
		
		/// <summary> Constructor.
		/// 
		/// </summary>
		/// <param name="allValidUsers">All valid users.
		/// </param>
		public EmailItemsComponent(com.tormelin.User[] allValidUsers)
		{
			m_supportsAttachments = false;
			m_users = allValidUsers;
			// Empty arrays rather than null, so fixEnablement can read Length before any pick and
			// reports OK as disabled.
			this.m_to = new com.tormelin.User[0];
			this.m_cc = new com.tormelin.User[0];
			components = null;
			// Must run before redisplayComponents, which sets Visible on checkboxes created here.
			InitializeComponent();
			m_listeners = new System.Collections.ArrayList();
			redisplayComponents();
		}
		
		private void  redisplayComponents()
		{
			// Both layouts share the recipient and subject rows. The attachment layout puts
			// attachmentsChk beside shortcutChk and adds an htmlChk row, and bodyLabel then sits
			// below htmlChk rather than sendCopyChk.
			if (m_supportsAttachments)
			{
				attachmentsChk.Visible = true;
				htmlChk.Visible = true;
				// toUsersTxt starts 6 past 12% of the form width, and the buttons end 6 before it.
				// Each row sits 6 below the previous one, and bodyTxt stretches to the form's
				// bottom.
				setConstraints("toBtn.left=form.left,toBtn.top=form.top," + "ccBtn.left=toBtn.left,ccBtn.top=toBtn.bottom+6,ccBtn.right=toBtn.right," + "toUsersTxt.left=form.12%+6,toUsersTxt.right=form.right,toUsersTxt.top=form.top,toBtn.bottom=toUsersTxt.bottom,toBtn.right=toUsersTxt.left-6," + "ccUsersTxt.left=toUsersTxt.left,ccUsersTxt.right=toUsersTxt.right,ccUsersTxt.top=toUsersTxt.bottom+6,ccBtn.bottom=ccUsersTxt.bottom," + "subjectLabel.left=toBtn.left,subjectLabel.right=toBtn.right,subjectLabel.top=ccBtn.bottom+6," + "subjectTxt.left=toUsersTxt.left,subjectTxt.right=toUsersTxt.right,subjectTxt.top=ccUsersTxt.bottom+6,subjectLabel.bottom=subjectTxt.bottom," + "sendCopyChk.left=form.left,sendCopyChk.top=subjectTxt.bottom+6," + "shortcutChk.left=sendCopyChk.right,shortcutChk.top=sendCopyChk.top," + "attachmentsChk.left=shortcutChk.right,attachmentsChk.top=sendCopyChk.top," + "htmlChk.left=form.left,htmlChk.top=sendCopyChk.bottom+6," + "bodyLabel.left=form.left,bodyLabel.top=htmlChk.bottom+6," + "bodyTxt.left=form.left,bodyTxt.right=form.right,bodyTxt.top=bodyLabel.bottom,bodyTxt.bottom=form.bottom");
				TabOrder.setTabOrder("toBtn, toUsersTxt, ccBtn, ccUsersTxt, subjectLabel, subjectTxt, sendCopyChk, shortcutChk, " + "attachmentsChk, htmlChk, bodyLabel, bodyTxt", this);
			}
			else
			{
				attachmentsChk.Visible = false;
				htmlChk.Visible = false;
				setConstraints("toBtn.left=form.left,toBtn.top=form.top," + "ccBtn.left=toBtn.left,ccBtn.top=toBtn.bottom+6,ccBtn.right=toBtn.right," + "toUsersTxt.left=form.12%+6,toUsersTxt.right=form.right,toUsersTxt.top=form.top,toBtn.bottom=toUsersTxt.bottom,toBtn.right=toUsersTxt.left-6," + "ccUsersTxt.left=toUsersTxt.left,ccUsersTxt.right=toUsersTxt.right,ccUsersTxt.top=toUsersTxt.bottom+6,ccBtn.bottom=ccUsersTxt.bottom," + "subjectLabel.left=toBtn.left,subjectLabel.right=toBtn.right,subjectLabel.top=ccBtn.bottom+6," + "subjectTxt.left=toUsersTxt.left,subjectTxt.right=toUsersTxt.right,subjectTxt.top=ccUsersTxt.bottom+6,subjectLabel.bottom=subjectTxt.bottom," + "sendCopyChk.left=form.left,sendCopyChk.top=subjectTxt.bottom+6," + "shortcutChk.left=sendCopyChk.right,shortcutChk.top=sendCopyChk.top," + "bodyLabel.left=form.left,bodyLabel.top=sendCopyChk.bottom+6," + "bodyTxt.left=form.left,bodyTxt.right=form.right,bodyTxt.top=bodyLabel.bottom,bodyTxt.bottom=form.bottom");
				TabOrder.setTabOrder("toBtn, toUsersTxt, ccBtn, ccUsersTxt, subjectLabel, subjectTxt, sendCopyChk, shortcutChk, " + "bodyLabel, bodyTxt", this);
			}
		}
		
		
		/// <summary> Add OkEnabler listener.</summary>
		public virtual void  addOkEnablerListener(com.elrevia.tormelin.gui.model.OkEnablerListener l)
		{
			m_listeners.Add(l);
			// Every registered listener, the new one included, is told the current state at once.
			fixEnablement();
		}
		
		/// <summary> Remove OkEnabler listener.</summary>
		public virtual void  removeOkEnablerListener(com.elrevia.tormelin.gui.model.OkEnablerListener l)
		{
			// No notification is sent on removal.
			m_listeners.Remove(l);
		}
		
		/// <summary> Set whether the component supports attachments.
		/// 
		/// </summary>
		/// <param name="value">
		/// </param>
		public virtual void  setSupportsAttachments(bool value)
		{
			EmailItemsComponent thisEIC = this;
			// The layout is rebuilt only when the value actually changes.
			if (value != m_supportsAttachments)
			{
				m_supportsAttachments = value;
				thisEIC.redisplayComponents();
			}
		}
		
		/// <summary> Set all available users.
		/// 
		/// </summary>
		/// <param name="value">
		/// </param>
		public virtual void  setAllUsers(com.tormelin.User[] value)
		{
			// Affects only later picker dialogs; the current To and CC selections are kept.
			m_users = value;
		}
		
		
		/// <summary>
		/// The stored array itself is returned, not a copy.
		/// </summary>
		public virtual com.tormelin.User[] getToUsers()
		{
			return m_to;
		}
		
		
		public virtual com.tormelin.User[] getCCUsers()
		{
			return m_cc;
		}
		
		
		
		public virtual bool isCopyMyself()
		{
			return sendCopyChk.Checked;
		}
		
		public virtual System.String getSubject()
		{
			return subjectTxt.Text;
		}
		
		public virtual void  setSubject(System.String value)
		{
			subjectTxt.Text = value;
		}
		
		
		public virtual System.String getBody()
		{
			return bodyTxt.Text;
		}
		
		
		public virtual bool isAttachShortcut()
		{
			return shortcutChk.Checked;
		}
		
		
		public virtual bool isSendAttachments()
		{
			return attachmentsChk.Checked;
		}
		
		public virtual bool isHTMLItems()
		{
			return htmlChk.Checked;
		}
		
		private void  toBtn_Click(System.Object sender, System.EventArgs e)
		{
			EmailItemsComponent thisEIC = this;
			UserListChooser userPicker = new UserListChooser();
			// The picker receives every valid user plus the current To list.
			userPicker.initializeUsers(m_users, m_to);
			OkCancelDialog okdlg = new OkCancelDialog(Res.getString(ResIDs.PRIMARY_MAIL_RECIPIENTS_DIALOG_TITLE));
			okdlg.addCenterControl(userPicker);
			okdlg.ShowDialog(this);
			
			// On cancel, or when the selection is null, m_to and its field stay unchanged; an
			// empty array from OK clears the To recipients.
			if (okdlg.getIsOK())
			{
				com.tormelin.User[] selUsrs = userPicker.getModel().getSelectedUsers();
				if (selUsrs != null)
				{
					m_to = selUsrs;
					thisEIC.setUserList(toUsersTxt, m_to);
				}
			}
			// Reached on both OK and cancel.
			okdlg.Dispose();
		}
		
		/// <summary>
		/// Mirrors toBtn_Click, but for m_cc and ccUsersTxt.
		/// </summary>
		private void  ccBtn_Click(System.Object sender, System.EventArgs e)
		{
			EmailItemsComponent thisEIC = this;
			UserListChooser userPicker = new UserListChooser();
			userPicker.initializeUsers(m_users, m_cc);
			OkCancelDialog okdlg = new OkCancelDialog(Res.getString(ResIDs.SECONDARY_MAIL_RECIPIENTS_DIALOG_TITLE));
			okdlg.addCenterControl(userPicker);
			okdlg.ShowDialog(this);
			
			if (okdlg.getIsOK())
			{
				com.tormelin.User[] selUsrs = userPicker.getModel().getSelectedUsers();
				if (selUsrs != null)
				{
					m_cc = selUsrs;
					thisEIC.setUserList(ccUsersTxt, m_cc);
				}
			}
			okdlg.Dispose();
		}
		
		private void  fixEnablement()
		{
			// For example, no To users and one CC user gives true.
			bool enable = m_to.Length > 0 || m_cc.Length > 0;
			
			System.Collections.IEnumerator iter = m_listeners.GetEnumerator();
			while (iter.MoveNext())
			{
				com.elrevia.tormelin.gui.model.OkEnablerListener listener = (com.elrevia.tormelin.gui.model.OkEnablerListener) iter.Current;
				listener.setOKEnabled(enable);
			}
		}
		
		private void  setUserList(TormeLinRichTextBox field, com.tormelin.User[] list)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// The delimiter goes before every name except the first; an empty list gives an empty
			// field.
			for (int i = 0; i < list.Length; ++i)
			{
				if (i != 0)
				{
					sb.Append(DELIMITER);
				}
				sb.Append(list[i].getName());
			}
			field.Text = sb.ToString();
			// Called here so that listeners follow every recipient change.
			fixEnablement();
		}
		
		/// <summary> Clean up any resources being used.</summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected override void  Dispose(bool disposing)
		{
			// Child components are released only when disposing is true; the base call always
			// runs.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// The Name values set here are the identifiers that the constraint and tab-order strings
		/// in redisplayComponents refer to.
		/// </summary>
		private void  InitializeComponent()
		{
			EmailItemsComponent thisEIC = this;
			toBtn = new System.Windows.Forms.Button();
			ccBtn = new System.Windows.Forms.Button();
			toUsersTxt = new TormeLinRichTextBox();
			ccUsersTxt = new TormeLinRichTextBox();
			subjectLabel = new System.Windows.Forms.Label();
			subjectTxt = new TormeLinRichTextBox();
			sendCopyChk = new System.Windows.Forms.CheckBox();
			bodyLabel = new System.Windows.Forms.Label();
			bodyTxt = new TormeLinRichTextBox();
			shortcutChk = new System.Windows.Forms.CheckBox();
			attachmentsChk = new System.Windows.Forms.CheckBox();
			htmlChk = new System.Windows.Forms.CheckBox();
			thisEIC.SuspendLayout();
			toBtn.Location = new System.Drawing.Point(8, 8);
			toBtn.Name = "toBtn";
			toBtn.Size = new System.Drawing.Size(40, 23);
			toBtn.TabIndex = 0;
			toBtn.Text = Res.getActionInfo(ResIDs.MAIL_DIALOG_TO_BUTTON_ACTION).getText();
			toBtn.Click += new System.EventHandler(toBtn_Click);
			ccBtn.Location = new System.Drawing.Point(8, 40);
			ccBtn.Name = "ccBtn";
			ccBtn.Size = new System.Drawing.Size(40, 23);
			ccBtn.TabIndex = 1;
			ccBtn.Text = Res.getActionInfo(ResIDs.MAIL_DIALOG_CC_BUTTON_ACTION).getText();
			ccBtn.Click += new System.EventHandler(ccBtn_Click);
			toUsersTxt.Enabled = false;
			toUsersTxt.Location = new System.Drawing.Point(56, 8);
			toUsersTxt.Name = "toUsersTxt";
			toUsersTxt.Size = new System.Drawing.Size(360, 20);
			toUsersTxt.TabIndex = 2;
			toUsersTxt.Text = "";
			ccUsersTxt.Enabled = false;
			ccUsersTxt.Location = new System.Drawing.Point(56, 40);
			ccUsersTxt.Name = "ccUsersTxt";
			ccUsersTxt.Size = new System.Drawing.Size(360, 20);
			ccUsersTxt.TabIndex = 3;
			ccUsersTxt.Text = "";
			subjectLabel.Location = new System.Drawing.Point(8, 72);
			subjectLabel.Name = "subjectLabel";
			subjectLabel.Size = new System.Drawing.Size(48, 16);
			subjectLabel.TabIndex = 4;
			subjectLabel.Text = Res.getActionInfo(ResIDs.SEND_MAIL_SUBJECT_LABEL_ACTION).getText();
			subjectLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			subjectTxt.Location = new System.Drawing.Point(56, 72);
			subjectTxt.Name = "subjectTxt";
			subjectTxt.Size = new System.Drawing.Size(360, 20);
			subjectTxt.TabIndex = 5;
			subjectTxt.Text = "";
			sendCopyChk.Location = new System.Drawing.Point(8, 104);
			sendCopyChk.Name = "sendCopyChk";
			sendCopyChk.Size = new System.Drawing.Size(136, 16);
			sendCopyChk.TabIndex = 6;
			sendCopyChk.Text = Res.getActionInfo(ResIDs.MAIL_DIALOG_SEND_COPY_TO_SELF_CHECKBOX_ACTION).getText();
			bodyLabel.Location = new System.Drawing.Point(8, 152);
			bodyLabel.Name = "bodyLabel";
			bodyLabel.Size = new System.Drawing.Size(160, 16);
			bodyLabel.TabIndex = 7;
			bodyLabel.Text = Res.getActionInfo(ResIDs.SEND_MAIL_ADD_TEXT_LABEL_ACTION).getText();
			bodyTxt.Location = new System.Drawing.Point(8, 176);
			bodyTxt.Multiline = true;
			bodyTxt.Name = "bodyTxt";
			bodyTxt.Size = new System.Drawing.Size(408, 392);
			bodyTxt.TabIndex = 8;
			bodyTxt.Text = "";
			shortcutChk.Location = new System.Drawing.Point(144, 104);
			shortcutChk.Name = "shortcutChk";
			shortcutChk.Size = new System.Drawing.Size(128, 16);
			shortcutChk.TabIndex = 9;
			shortcutChk.Text = Res.getActionInfo(ResIDs.MAIL_DIALOG_ATTACH_SHORTCUT_CHECKBOX_ACTION).getText();
			attachmentsChk.Location = new System.Drawing.Point(264, 104);
			attachmentsChk.Name = "attachmentsChk";
			attachmentsChk.Size = new System.Drawing.Size(152, 16);
			attachmentsChk.TabIndex = 10;
			attachmentsChk.Text = Res.getActionInfo(ResIDs.MAIL_DIALOG_INCLUDE_ATTACHMENTS_CHECKBOX_ACTION).getText();
			htmlChk.Location = new System.Drawing.Point(8, 128);
			htmlChk.Name = "htmlChk";
			htmlChk.Size = new System.Drawing.Size(200, 16);
			htmlChk.TabIndex = 11;
			htmlChk.Text = Res.getActionInfo(ResIDs.MAIL_DIALOG_SEND_AS_HTML_CHECKBOX_ACTION).getText();
			//{{INIT_CONTROLS
			thisEIC.Controls.Add(htmlChk);
			thisEIC.Controls.Add(attachmentsChk);
			thisEIC.Controls.Add(shortcutChk);
			thisEIC.Controls.Add(bodyTxt);
			thisEIC.Controls.Add(bodyLabel);
			thisEIC.Controls.Add(sendCopyChk);
			thisEIC.Controls.Add(subjectTxt);
			thisEIC.Controls.Add(subjectLabel);
			thisEIC.Controls.Add(ccUsersTxt);
			thisEIC.Controls.Add(toUsersTxt);
			thisEIC.Controls.Add(ccBtn);
			thisEIC.Controls.Add(toBtn);
			//}}
			thisEIC.Name = "EmailItemsComponent";
			thisEIC.Size = new System.Drawing.Size(424, 576);
			thisEIC.ResumeLayout(false);
		}
		
		//{{DECLARE_CONTROLS
		private System.Windows.Forms.Button toBtn;
		private System.Windows.Forms.Button ccBtn;
		/// <summary>
		/// Both recipient fields are disabled; they only show names written by setUserList.
		/// </summary>
		private TormeLinRichTextBox toUsersTxt;
		private TormeLinRichTextBox ccUsersTxt;
		private System.Windows.Forms.Label subjectLabel;
		private TormeLinRichTextBox subjectTxt;
		private System.Windows.Forms.CheckBox sendCopyChk;
		private System.Windows.Forms.Label bodyLabel;
		private TormeLinRichTextBox bodyTxt;
		private System.Windows.Forms.CheckBox shortcutChk;
		private System.Windows.Forms.CheckBox attachmentsChk;
		private System.Windows.Forms.CheckBox htmlChk;
		//}}
		
		private com.tormelin.User[] m_users;
		/// <summary>
		/// Never null: the constructor uses empty arrays, and the click handlers skip null
		/// selections.
		/// </summary>
		private com.tormelin.User[] m_to;
		private com.tormelin.User[] m_cc;
		/// <summary>
		/// Notified in insertion order; ArrayList allows duplicates, so a listener added twice is
		/// told twice.
		/// </summary>
		private System.Collections.ArrayList m_listeners;
		/// <summary>
		/// Starts false, so the attachment and HTML checkboxes are hidden until
		/// setSupportsAttachments(true).
		/// </summary>
		private bool m_supportsAttachments;
		
		private System.ComponentModel.Container components;
	}
}
