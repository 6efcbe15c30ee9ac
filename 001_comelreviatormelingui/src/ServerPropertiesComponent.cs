/*
 * A panel that edits one server entry: description, host, port, compression, encryption and, on a
 * second tab, cache agent settings. The caller passes the server list and, when editing, the
 * existing entry. setServerInfo copies the entry's values into the controls. Radio button handlers
 * and the MPX profile dialog update fields that isValidInput reads back. isValidInput builds a new
 * ServerInfo, adds it or replaces the edited one in the list, and keeps the result for
 * getSavedInfo.
 */
namespace com.elrevia.tormelin.gui
{
	using CacheAgentProperties = com.elrevia.tormelin.cacheagent.CacheAgentProperties;
	using IButtonExtension = com.elrevia.tormelin.gui.model.IButtonExtension;
	using InputValidator = com.elrevia.tormelin.gui.model.InputValidator;
	using StringImpl = com.ms.vjsharp.lang.StringImpl;
	using Server = com.tormelin.Server;
	using ServerInfo = com.tormelin.ServerInfo;
	using ServerInfoCollection = com.tormelin.ServerInfoCollection;
	using System;
	
	/// <summary> Dialog used for create/opening Portless Non-SSL connections.
	/// 
	/// This is not serializable because I don't know enough about the underlying
	/// ServerInfo object to determine how to serialize it.
	/// </summary>
	public partial class ServerPropertiesComponent:FormLayoutPanel, com.elrevia.tormelin.gui.model.InputValidator, com.elrevia.tormelin.gui.model.IButtonExtension
	{
		
		private const System.String EMPTY_STRING = "";
		private const int DEFAULT_ENDPOINT = 49201;
		
		private TormeLinRichTextBox m_description;
		private TormeLinRichTextBox m_host;
		private System.Windows.Forms.NumericUpDown m_port;
		/// <summary>
		/// Holds the chosen algorithm. The radio handlers and updateValues set it, and isValidInput
		/// copies it into the saved entry.
		/// </summary>
		private Server.EncryptionAlgorithm m_encryption;
		private System.Windows.Forms.RadioButton m_none;
		private System.Windows.Forms.RadioButton m_stream;
		private System.Windows.Forms.RadioButton m_codebook;
		private System.Windows.Forms.RadioButton m_chaining;
		private System.Windows.Forms.CheckBox m_compression;
		private System.Windows.Forms.Button m_mpx;
		private System.Windows.Forms.Label m_desclbl;
		private System.Windows.Forms.Label m_hostlbl;
		private System.Windows.Forms.Label m_portlbl;
		private System.Windows.Forms.Label m_enclbl;

		private System.Windows.Forms.TabControl allTabs;
		private FormLayoutTabPage serverTab;
		private FormLayoutTabPage CA_Tab;
		private FormLayoutPanel m_serverPanel;
		private CacheAgentPanel CAPanel;

		/// <summary>
		/// The MPX profile name. It starts empty, is taken from the edited entry and is replaced
		/// only when the profile dialog is confirmed with OK.
		/// </summary>
		private System.String m_profileName;
		/// <summary>
		/// The entry being edited. Null means isValidInput adds a new entry instead of replacing
		/// one.
		/// </summary>
		private ServerInfo m_info;
		private ServerInfoCollection m_list;
		/// <summary>
		/// Null until isValidInput saves successfully.
		/// </summary>
		private ServerInfo m_savedInfo;
		
		public ServerPropertiesComponent():base()
		{
			m_profileName = EMPTY_STRING;
			m_info = null;
			m_savedInfo = null;
			// The controls are created here, so the following assignments must come after this
			// call.
			InitializeComponent();
			m_encryption = Server.EncryptionAlgorithm.NULL;
			// Checking this button also raises noneChanged, which sets the same NULL value.
			m_none.Checked = true;
			
			// Gets the name of the widest of the four labels. The constraint below uses it as a
			// control reference, so every field's left edge sits 6 pixels right of that label and
			// all fields share one column.
			System.String largest = UIUtils.largestLength(new System.Windows.Forms.Control[]{ m_desclbl, m_hostlbl, m_portlbl, m_enclbl });
			m_serverPanel.setConstraints("m_desclbl.left=form.left," +
				"m_description.left=" + largest + ".right+6," +
				"m_description.right=form.right," +
				"m_description.top=form.top," +
				"m_desclbl.top=m_description.top," +
				"m_desclbl.bottom=m_description.bottom," +
				"m_hostlbl.left=form.left," +
				"m_host.left=m_description.left,m_host.right=m_description.right,m_host.top=m_description.bottom+6," +
				"m_hostlbl.top=m_host.top,"+
				"m_hostlbl.bottom=m_host.bottom,"+
				"m_portlbl.left=form.left," +
				"m_port.left=m_description.left,m_port.right=m_description.right,m_port.top=m_host.bottom+6," +
				"m_portlbl.top=m_port.top,"+
				"m_portlbl.bottom=m_port.bottom,"+
				"m_compression.left=m_description.left,m_compression.top=m_port.bottom+12," +
				"m_none.left=m_description.left,m_none.top=m_compression.bottom+12," +
				"m_enclbl.left=form.left,m_enclbl.top=m_none.top,m_enclbl.bottom=m_none.bottom,"+
				"m_stream.left=m_description.left,m_stream.top=m_none.bottom," +
				"m_codebook.left=m_description.left,m_codebook.top=m_stream.bottom," +
				"m_chaining.left=m_description.left,m_chaining.top=m_codebook.bottom");

			TabOrder.setTabOrder("m_desclbl, m_description, m_hostlbl, m_host, " + "m_portlbl, m_port, m_compression, m_none, m_enclbl, m_stream, m_codebook, " + "m_chaining", m_serverPanel);
			
			serverTab.setConstraints("serverPanel.left=form.left+6,serverPanel.top=form.top+12,");
			CA_Tab.setConstraints("CAPanel.left=form.left+6,CAPanel.top=form.top+6,");
		}
		
		public virtual void  setServerList(ServerInfoCollection list)
		{
			m_list = list;
		}
		
		/// <summary>
		/// A null entry leaves the controls at their defaults and m_info null, so the panel then
		/// adds a new entry. The profile name is left as it was.
		/// </summary>
		public virtual void  setServerInfo(ServerInfo info)
		{
			m_info = info;
			if (info != null)
			{
				// Fills in default cache agent properties on the passed entry itself before its
				// values are shown.
				CacheAgentProperties.applyDefaultCAProps(info);
				m_profileName = info.getMPXProfileName();
			}
			
			updateValues(m_info);
		}
		
		public virtual ServerInfo getSavedInfo()
		{
			return m_savedInfo;
		}
		
		public virtual System.String getHost()
		{
			return m_host.Text;
		}
		
		/// <summary>
		/// The control's range is 0 to 65535, so the conversion to int cannot overflow.
		/// </summary>
		public virtual int getPort()
		{
			return System.Decimal.ToInt32(m_port.Value);
		}

		private void setPort(int port)
		{
			m_port.Value = port;
		}
		
		/// <summary>
		/// Returns the text with surrounding whitespace removed.
		/// </summary>
		public virtual System.String getDescription()
		{
			System.String retVal = (System.String) m_description.Text;
			if (retVal != null)
				retVal = com.ms.vjsharp.lang.StringImpl.trim(retVal);
			return retVal;
		}
		
		public virtual Server.EncryptionAlgorithm getEncryption()
		{
			return m_encryption;
		}
		
		public virtual bool isCompression()
		{
			return m_compression.Checked;
		}
		
		public virtual System.String getProfileName()
		{
			return m_profileName;
		}
		
		/// <summary>
		/// The fixed connection type that isValidInput stores on every entry.
		/// </summary>
		public virtual int getConnectionType()
		{
			return 6;
		}
		
		/// <summary>
		/// The text fields and the port are read from m_info, and the rest from info. The only
		/// caller passes m_info, so both are the same object.
		/// </summary>
		private void  updateValues(com.tormelin.ServerInfo info)
		{
			if (info != null)
			{
				System.String s = m_info.getDescription();
				if (!StringImpl.equals(m_description.Text, s))
					((System.Windows.Forms.RichTextBox) m_description).Text = (System.String) s;
				s = m_info.getHost();
				if (!StringImpl.equals(getHost(), s))
					((System.Windows.Forms.RichTextBox) m_host).Text = (System.String) s;
				int ep = m_info.getPort();
				if (getPort() != ep)
					setPort(ep);
				
				Server.EncryptionAlgorithm encryption = info.getEncryption();
				// This is set even when the value matches none of the four buttons. In that case
				// the radio selection stays as it was, but m_encryption still holds the entry's
				// value.
				m_encryption = encryption;
				if (encryption.Equals(Server.EncryptionAlgorithm.NULL))
				{
					m_none.Checked = true;
				}
				else if (encryption.Equals(Server.EncryptionAlgorithm.RC4))
				{
					m_stream.Checked = true;
				}
				else if (encryption.Equals(Server.EncryptionAlgorithm.RC2_ECB))
				{
					m_codebook.Checked = true;
				}
				else if (encryption.Equals(Server.EncryptionAlgorithm.RC2_CBC))
				{
					m_chaining.Checked = true;
				}
				
				System.Boolean isCompression = info.isCompression();
				if (m_compression.Checked != isCompression)
					m_compression.Checked = isCompression;

				// Shows the entry's cache agent settings on the second tab.
				CAPanel.setProps(new CacheAgentProperties(info));
			}
		}
		
		private void  InitializeComponent()
		{
			this.SuspendLayout();
			this.allTabs = new System.Windows.Forms.TabControl();
			this.allTabs.Size = new System.Drawing.Size(462, 288);
			this.serverTab = new FormLayoutTabPage();
			this.CA_Tab = new FormLayoutTabPage();
			this.allTabs.Controls.AddRange(new System.Windows.Forms.Control[]{this.serverTab, this.CA_Tab});
			this.m_serverPanel = createServerPanel();
			this.CAPanel = new CacheAgentPanel(false);
			// 
			// ServerPropertiesComponent
			// 
			this.Name = "ServerPropertiesComponent";
			// 
			// serverTab
			// 
			this.serverTab.Controls.AddRange(new System.Windows.Forms.Control[]{m_serverPanel});
			this.serverTab.Location = new System.Drawing.Point(4, 22);
			this.serverTab.Name = "serverTab";
			this.serverTab.Size = new System.Drawing.Size(462, 288);
			this.serverTab.TabIndex = 0;
			this.serverTab.Text = Res.getString(ResIDs.SERVER_TAB);
			// 
			// CAProptab
			// 
			this.CA_Tab.Controls.AddRange(new System.Windows.Forms.Control[]{this.CAPanel});
			this.CA_Tab.Location = new System.Drawing.Point(4, 22);
			this.CA_Tab.Name = "CA_Tab";
			this.CA_Tab.Size = new System.Drawing.Size(462, 288);
			this.CA_Tab.TabIndex = 1;
			this.CA_Tab.Text = Res.getString(ResIDs.CACHE_AGENT_TAB);
			// 
			// Controls.Add
			// 
			this.Controls.Add(this.allTabs);
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// Creates the server tab's controls, sets their resource texts and tab indexes, and wires
		/// the radio and MPX handlers. m_mpx goes into the panel but has no layout constraint;
		/// getButtonExtension hands it to the dialog.
		/// </summary>
		private FormLayoutPanel createServerPanel()
		{
			m_description = new TormeLinRichTextBox();
			m_host = new TormeLinRichTextBox();
			m_port = new System.Windows.Forms.NumericUpDown();
			m_none = new System.Windows.Forms.RadioButton();
			m_stream = new System.Windows.Forms.RadioButton();
			m_codebook = new System.Windows.Forms.RadioButton();
			m_chaining = new System.Windows.Forms.RadioButton();
			m_compression = new System.Windows.Forms.CheckBox();
			m_mpx = new System.Windows.Forms.Button();
			m_desclbl = new System.Windows.Forms.Label();
			m_hostlbl = new System.Windows.Forms.Label();
			m_portlbl = new System.Windows.Forms.Label();
			m_enclbl = new System.Windows.Forms.Label();
			m_description.Name = "m_description";
			m_description.TabIndex = 1;
			m_host.Name = "m_host";
			m_host.TabIndex = 3;
			m_port.Name = "m_port";
			m_port.Minimum = 0;
			m_port.Maximum = 65535;
			// The port shown until setServerInfo supplies one.
			setPort(DEFAULT_ENDPOINT);
			m_port.TabIndex = 5;
			m_none.Name = "m_none";
			m_none.Text = Res.getActionInfo(ResIDs.NO_ENCRYPTION_RADIO_ACTION).getText();
			m_none.CheckedChanged += new System.EventHandler(noneChanged);
			m_none.TabIndex = 8;
			m_stream.Name = "m_stream";
			m_stream.Text = Res.getActionInfo(ResIDs.RSA_R4_STREAM_CIPHER_RADIO_ACTION).getText();
			m_stream.CheckedChanged += new System.EventHandler(this.streamChanged);
			m_stream.TabIndex = 9;
			m_codebook.Name = "m_codebook";
			m_codebook.Text = Res.getActionInfo(ResIDs.RSA_R2_CODEBOOK_RADIO_ACTION).getText();
			m_codebook.CheckedChanged += new System.EventHandler(codebookChanged);
			m_codebook.TabIndex = 10;
			m_chaining.Name = "m_chaining";
			m_chaining.Text = Res.getActionInfo(ResIDs.RSA_R2_CHAINING_RADIO_ACTION).getText();
			m_chaining.CheckedChanged += new System.EventHandler(chainingChanged);
			m_chaining.TabIndex = 11;
			m_compression.Name = "m_compression";
			m_compression.Text = Res.getActionInfo(ResIDs.SERVER_COMPRESSION).getText();
			m_compression.TabIndex = 6;
			m_mpx.Name = "m_mpx";
			m_mpx.Text = Res.getActionInfo(ResIDs.SERVER_PROP_DLG_MPX_PROFILES_BUTTON_ACTION).getText();
			m_mpx.Click += new System.EventHandler(mpxClicked);
			m_desclbl.Name = "m_desclbl";
			m_desclbl.Text = Res.getActionInfo(ResIDs.SERVER_DESCRIPTION_LABEL_ACTION).getText();
			m_desclbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_desclbl.TabIndex = 0;
			m_hostlbl.Name = "m_hostlbl";
			m_hostlbl.Text = Res.getActionInfo(ResIDs.SERVER_ADDRESS_LABEL_ACTION).getText();
			m_hostlbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_hostlbl.TabIndex = 2;
			m_portlbl.Name = "m_portlbl";
			m_portlbl.Text = Res.getActionInfo(ResIDs.ENDPOINT_LABEL_ACTION).getText();
			m_portlbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_portlbl.TabIndex = 4;
			m_enclbl.Name = "m_enclbl";
			m_enclbl.Text = Res.getString(ResIDs.ENCRYPTION);
			m_enclbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_enclbl.TabIndex = 7;
			FormLayoutPanel p = new FormLayoutPanel();
			p.Controls.Add(m_description);
			p.Controls.Add(m_host);
			p.Controls.Add(m_port);
			p.Controls.Add(m_none);
			p.Controls.Add(m_stream);
			p.Controls.Add(m_codebook);
			p.Controls.Add(m_chaining);
			p.Controls.Add(m_compression);
			p.Controls.Add(m_mpx);
			p.Controls.Add(m_desclbl);
			p.Controls.Add(m_hostlbl);
			p.Controls.Add(m_portlbl);
			p.Controls.Add(m_enclbl);
			p.Size = new System.Drawing.Size(375, 260);
			p.Name = "serverPanel";
			return p;
		}
		/* ButtonExtension interface */
		public virtual object getButtonExtension()
		{
			// The MPX profiles button, which the dialog shows among its own buttons.
			return m_mpx;
		}
		public virtual int getExtensionLocation()
		{
			// position the button on the left of the Dialog
			return 0;
		}
		/// <summary>
		/// Builds the server entry from the fields and the cache agent tab, then adds it to the
		/// list, or replaces the entry being edited; the list saves itself. Refused input is
		/// reported and keeps the dialog open.
		/// </summary>
		public virtual bool isValidInput()
		{
			// Cache agent input is checked first, so invalid values there stop the save before any
			// entry is built.
			if (!CAPanel.validateProps())
				return false;
			ErrorHandlerImpl handler = new ErrorHandlerImpl(this);
			try
			{
				ServerInfo info = new ServerInfo();
				info.setDescription(getDescription());
				info.setConnectionType(getConnectionType());
				// The host is trimmed here, while getHost returns the raw text.
				info.setHost(StringImpl.trim(getHost()));
				info.setPort(getPort());
				info.setCompression(isCompression());
				info.setEncryption(getEncryption());
				// Copies the cache agent tab's settings onto the new entry.
				CAPanel.getProps().updateServerInfo(info);
				bool saved;
				// Editing passes both the new entry and the old one, so the model can replace the
				// old entry in the list.
				if (m_info == null)
					saved = com.elrevia.tormelin.gui.model.ServerInfoModel.addServerInfo(m_list, info, handler);
				else
					saved = com.elrevia.tormelin.gui.model.ServerInfoModel.updateServerInfo(m_list, info, m_info, handler);
				// Only a successful add or update records the entry. After a failed attempt
				// getSavedInfo still returns the previous value.
				if (saved)
					m_savedInfo = info;
				return saved;
			}
			catch (System.Exception e)
			{
				// Exceptions from building or saving the entry are wrapped and shown through the
				// same handler the model uses.
				com.elrevia.tormelin.gui.model.UserInput.showError(handler, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e));
				return false;
			}
		}

		/// <summary>
		/// Lets the user choose the MPX profile used with this server.
		/// </summary>
		private void  mpxClicked(System.Object sender, System.EventArgs e)
		{
			MPXProfilesComponent profiles = new MPXProfilesComponent();
			profiles.setProfileName(m_profileName);
			// The name is taken only when the user confirms with OK. Cancel keeps the previous
			// name.
			if (DialogUtils.showOKCancel(profiles, this, Res.getString(ResIDs.MPX_PROFILES_DIALOG_TITLE)))
				m_profileName = profiles.getProfileName();
		}

		/// <summary>
		/// Sets the none choice without checking whether the button was checked or unchecked.
		/// </summary>
		private void  noneChanged(System.Object sender, System.EventArgs e)
		{
			m_encryption = Server.EncryptionAlgorithm.NULL;
		}
		
		/// <summary>
		/// Sets RC4 without checking the sender's state.
		/// </summary>
		private void  streamChanged(System.Object sender, System.EventArgs e)
		{
			m_encryption = Server.EncryptionAlgorithm.RC4;
		}
		
		/// <summary>
		/// Sets RC2_ECB without checking the sender's state.
		/// </summary>
		private void  codebookChanged(System.Object sender, System.EventArgs e)
		{
			m_encryption = Server.EncryptionAlgorithm.RC2_ECB;
		}
		
		/// <summary>
		/// Sets RC2_CBC without checking the sender's state.
		/// </summary>
		private void  chainingChanged(System.Object sender, System.EventArgs e)
		{
			m_encryption = Server.EncryptionAlgorithm.RC2_CBC;
		}
	}
}
