/*
 * Shows read-only details of one server connection as five label and text pairs: description,
 * address, port, logged-on user and log-on time. The constructor lays the pairs out with a single
 * constraint string passed to FormLayoutEngine. setServer then fills the text boxes from the
 * server and the default ServerConnectionsModel, or clears them when given null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// Summary description for ConnectionPropertiesComponent.
	/// </summary>
	public class ConnectionPropertiesComponent : System.Windows.Forms.UserControl
	{
		private const string EMPTY = "";

		private System.Windows.Forms.Label	m_descLbl;
		private System.Windows.Forms.Label	m_addrLbl;
		private System.Windows.Forms.Label	m_endpointLbl;
		private System.Windows.Forms.Label	m_userLbl;
		private System.Windows.Forms.Label	m_timeLbl;

		private TormeLinRichTextBox	m_descText;
		private TormeLinRichTextBox	m_addrText;
		private TormeLinRichTextBox	m_endpointText;
		private TormeLinRichTextBox	m_userText;
		private TormeLinRichTextBox	m_timeText;

		/// <summary>
		/// Server currently shown; null means all fields are blank.
		/// </summary>
		private com.tormelin.Server         m_server = null;

		public ConnectionPropertiesComponent()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// relayout components to be consistent
			System.String maxtextL = UIUtils.largestLength(new Control[]{
																			m_descLbl,m_addrLbl,
																			m_endpointLbl,
																			m_userLbl,
																			m_timeLbl});
			// Builds one comma-separated constraint string. Each text box sits 6 pixels below the
			// one above and reaches the form's right edge, and each label is pinned to the form's
			// left edge and spans its text box vertically.
			FormLayoutEngine layout=new FormLayoutEngine();
			java.lang.StringBuffer sb=new java.lang.StringBuffer();
			sb.append("m_descText.top=form.top,");
			sb.append("m_descText.right=form.right,");
			sb.append("m_descLbl.left=form.left,");
			sb.append("m_descLbl.top=m_descText.top,");
			sb.append("m_descLbl.bottom=m_descText.bottom,");

			sb.append("m_addrText.top=m_descText.bottom+6,");
			sb.append("m_addrText.right=form.right,");
			sb.append("m_addrLbl.left=form.left,");
			sb.append("m_addrLbl.top=m_addrText.top,");
			sb.append("m_addrLbl.bottom=m_addrText.bottom,");

			sb.append("m_endpointText.top=m_addrText.bottom+6,");
			sb.append("m_endpointText.right=form.right,");
			sb.append("m_endpointLbl.left=form.left,");
			sb.append("m_endpointLbl.top=m_endpointText.top,");
			sb.append("m_endpointLbl.bottom=m_endpointText.bottom,");

			sb.append("m_userText.top=m_endpointText.bottom+6,");
			sb.append("m_userText.right=form.right,");
			sb.append("m_userLbl.left=form.left,");
			sb.append("m_userLbl.top=m_userText.top,");
			sb.append("m_userLbl.bottom=m_userText.bottom,");

			sb.append("m_timeText.top=m_userText.bottom+6,");
			sb.append("m_timeText.right=form.right,");
			sb.append("m_timeLbl.left=form.left,");
			sb.append("m_timeLbl.top=m_timeText.top,");
			sb.append("m_timeLbl.bottom=m_timeText.bottom,");

			// All text boxes share a left edge 6 pixels right of the label whose name
			// largestLength returned, so the text column lines up past that label.
			sb.append("m_descText.left=");
			sb.append(maxtextL);
			sb.append(".right+6,");
			sb.append("m_addrText.left=m_descText.left,");
			sb.append("m_endpointText.left=m_descText.left,");
			sb.append("m_userText.left=m_descText.left,");
			sb.append("m_timeText.left=m_descText.left");
			layout.setConstraints(sb.ToString());
			layout.SetEnabled(this,true);
		}

		public virtual void setServer(com.tormelin.Server server)
		{
			m_server = server;
			// A null server blanks all five fields instead of leaving the previous server's values
			// on screen.
			if (m_server != null)
			{
				// set the description
				com.elrevia.tormelin.gui.model.ServerConnectionsModel model=
					com.elrevia.tormelin.gui.model.ServerConnectionsModel.getDefault();
				System.String value_Renamed = model.findDescriptionForServer(m_server);
				// Falls back to the address when the model holds no description for this server,
				// so the description field is never set to null.
				if (value_Renamed == null)
					value_Renamed = m_server.getAddress();
				((System.Windows.Forms.RichTextBox)m_descText).Text=value_Renamed;
				((System.Windows.Forms.RichTextBox)m_addrText).Text=m_server.getAddress();
				((System.Windows.Forms.RichTextBox)m_endpointText).Text=(new java.lang.Integer (server.getPort())).ToString();
				((System.Windows.Forms.RichTextBox)m_userText).Text=server.getLoggedInUser().getLogOnName();
				((System.Windows.Forms.RichTextBox)m_timeText).Text=com.elrevia.tormelin.gui.model.SDKDisplayNames.getTimeDisplay(model.findLogOnTimeForServer(server));
			}
			else
			{
				((System.Windows.Forms.RichTextBox)m_descText).Text=EMPTY;
				((System.Windows.Forms.RichTextBox)m_addrText).Text=EMPTY;
				((System.Windows.Forms.RichTextBox)m_endpointText).Text=EMPTY;
				((System.Windows.Forms.RichTextBox)m_userText).Text=EMPTY;
				((System.Windows.Forms.RichTextBox)m_timeText).Text=EMPTY;
			}
		}

		public virtual com.tormelin.Server getServer()
		{
			return m_server;
		}

		#region Component Designer generated code
		/// <summary>
		/// Only names, read-only flags and label texts are set here. Child positions and sizes come
		/// from the constraints applied in the constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_descText = new TormeLinRichTextBox();
			this.m_addrText = new TormeLinRichTextBox();
			this.m_endpointText = new TormeLinRichTextBox();
			this.m_userText = new TormeLinRichTextBox();
			this.m_timeText = new TormeLinRichTextBox();
			this.m_descLbl = new System.Windows.Forms.Label();
			this.m_addrLbl = new System.Windows.Forms.Label();
			this.m_endpointLbl = new System.Windows.Forms.Label();
			this.m_userLbl = new System.Windows.Forms.Label();
			this.m_timeLbl = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// m_descText
			//
			this.m_descText.Name = "m_descText";
			this.m_descText.set_ReadOnly(true, this);
			//
			// m_addrText
			//
			this.m_addrText.Name = "m_addrText";
			this.m_addrText.set_ReadOnly(true,this);
			//
			// m_endpointText
			//
			this.m_endpointText.Name = "m_endpointText";
			this.m_endpointText.set_ReadOnly(true,this);
			//
			// m_userText
			//
			this.m_userText.Name = "m_userText";
			this.m_userText.set_ReadOnly(true,this);
			//
			// m_timeText
			//
			this.m_timeText.Name = "m_timeText";
			this.m_timeText.set_ReadOnly(true,this);
			//
			// m_descLbl
			//
			this.m_descLbl.Name = "m_descLbl";
			this.m_descLbl.Text = Res.getActionInfo(ResIDs.CONNECTION_PROPERTIES_SERVER_DESCRIPTION_LABEL_ACTION).getText();
			this.m_descLbl.TextAlign = ContentAlignment.MiddleLeft;
			//
			// m_addrLbl
			//
			this.m_addrLbl.Name = "m_addrLbl";
			this.m_addrLbl.Text = Res.getActionInfo(ResIDs.CONNECTION_PROPERTIES_SERVER_ADDRESS_LABEL_ACTION).getText();
			this.m_addrLbl.TextAlign = ContentAlignment.MiddleLeft;
			//
			// m_endpointLbl
			//
			this.m_endpointLbl.Name = "m_endpointLbl";
			this.m_endpointLbl.Text = Res.getActionInfo(ResIDs.CONNECTION_PROPERTIES_ENDPOINT_LABEL_ACTION).getText();
			this.m_endpointLbl.TextAlign = ContentAlignment.MiddleLeft;
			//
			// m_userLbl
			//
			this.m_userLbl.Name = "m_userLbl";
			this.m_userLbl.Text = Res.getActionInfo(ResIDs.CONNECTION_PROPERTIES_USER_LABEL_ACTION).getText();
			this.m_userLbl.TextAlign = ContentAlignment.MiddleLeft;
			//
			// m_timeLbl
			//
			this.m_timeLbl.Name = "m_timeLbl";
			this.m_timeLbl.Text = Res.getActionInfo(ResIDs.CONNECTION_PROPERTIES_LOG_ON_TIME_LABEL_ACTION).getText();
			this.m_timeLbl.TextAlign = ContentAlignment.MiddleLeft;
			//
			// ConnectionPropertiesComponent
			//
			this.Controls.Add(m_descText);
			this.Controls.Add(m_addrText);
			this.Controls.Add(m_endpointText);
			this.Controls.Add(m_userText);
			this.Controls.Add(m_timeText);
			this.Controls.Add(m_descLbl);
			this.Controls.Add(m_addrLbl);
			this.Controls.Add(m_endpointLbl);
			this.Controls.Add(m_userLbl);
			this.Controls.Add(m_timeLbl);
			this.Name = "ConnectionPropertiesComponent";
			this.Size = new System.Drawing.Size(325, 125);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
