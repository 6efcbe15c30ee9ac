/*
 * Edits cache agent settings. Two check boxes choose what the agent is used for, two radio buttons
 * choose between a given address and port or locating an agent, and a numeric box sets the thread
 * count. setProps loads a CacheAgentProperties into the controls, validateProps reports the first
 * bad entry through ErrorHandlerImpl, and getProps builds a new CacheAgentProperties from the
 * controls. Each check change goes through check_Changed to enableControls.
 */
namespace com.elrevia.tormelin.gui
{
	
	using CacheAgentManager = com.elrevia.tormelin.cacheagent.CacheAgentManager;
	using CacheAgentProperties = com.elrevia.tormelin.cacheagent.CacheAgentProperties;
	public class CacheAgentPanel:FormLayoutPanel
	{
		private System.Windows.Forms.CheckBox m_useCAforFileContent;
		private System.Windows.Forms.CheckBox m_useCAforItemProperties;
		private System.Windows.Forms.RadioButton m_knownCA;
		private System.Windows.Forms.RadioButton m_findCA;
		private TormeLinRichTextBox m_address;
		private System.Windows.Forms.NumericUpDown m_port;
		private System.Windows.Forms.NumericUpDown m_threads;
		
		private System.Windows.Forms.Label addressLabel;
		private System.Windows.Forms.Label portLabel;
		private System.Windows.Forms.Label useCAForLabel;
		
		public CacheAgentPanel(bool isDefault)
		{
			// initComponent must run first, because the constraint and tab-order strings below
			// name the controls it creates.
			initComponent(isDefault);
			System.String maxWidth;
			System.Windows.Forms.Control[] controls = new System.Windows.Forms.Control[]
				{
					addressLabel, portLabel
				};
			// The returned string is spliced into the constraints as a control reference, so
			// m_address and m_port line up right of the label it names.
			maxWidth = UIUtils.largestLength(controls);
			// Rows stack downward 6 pixels apart, each top tied to the bottom of the row above.
			// Check boxes indent 12 from the form edge, radio buttons 24, and the address and port
			// labels a further 24 from m_knownCA. threadLabel and instLabel have no fields, so
			// only the Name strings set in initComponent tie them to these constraints.
			setConstraints(("useCAForLabel.left=form.left, useCAForLabel.top=form.top+6, " + "m_useCAforFileContent.left=form.left+12, m_useCAforFileContent.top=useCAForLabel.bottom+6, " + "m_useCAforItemProperties.left=form.left+12, m_useCAforItemProperties.top=m_useCAforFileContent.bottom+6, " + "m_knownCA.left=form.left+24, m_knownCA.top=m_useCAforItemProperties.bottom+6, " + "addressLabel.left=m_knownCA.left+24, addressLabel.top=m_knownCA.bottom+6, " + "m_address.left=" + maxWidth + ".right+6, m_address.top=m_knownCA.bottom+6, " + "portLabel.left=m_knownCA.left+24, portLabel.top=m_address.bottom+6, " + "m_port.left=" + maxWidth + ".right+6, m_port.top=m_address.bottom+6, " + "m_findCA.left=form.left+24, m_findCA.top=m_port.bottom+6, " + "threadLabel.left=m_findCA.left, threadLabel.top=m_findCA.bottom+6, " + "m_threads.left=threadLabel.right+6, m_threads.top=m_findCA.bottom+6, " + "instLabel.left=m_threads.left, instLabel.top=m_threads.bottom+1, " + ""));
			// Labels are left out, so tabbing visits only the seven input controls, in this order.
			TabOrder.setTabOrder("m_useCAforFileContent, m_useCAforItemProperties, m_knownCA, m_address, m_port, m_findCA, m_threads", this);
		}
		
		private void  initComponent(bool isDefault)
		{
			useCAForLabel = new System.Windows.Forms.Label();
			useCAForLabel.Location = new System.Drawing.Point(0, 0);
			useCAForLabel.Name = "useCAForLabel";
			useCAForLabel.Size = new System.Drawing.Size(80, 16);
			useCAForLabel.Text = Res.getString(isDefault ? ResIDs.CA_USE_FOR_DEFAULT : ResIDs.CA_USE_FOR_SERVER);
			
			m_useCAforFileContent = new System.Windows.Forms.CheckBox();
			m_useCAforFileContent.Location = new System.Drawing.Point(0, 0);
			m_useCAforFileContent.Name = "m_useCAforFileContent";
			m_useCAforFileContent.Size = new System.Drawing.Size(80, 16);
			m_useCAforFileContent.TabIndex = 14;
			m_useCAforFileContent.Text = Res.getActionInfo(ResIDs.CA_USE_FOR_FILE_CONTENT).getText();
			
			m_useCAforItemProperties = new System.Windows.Forms.CheckBox();
			m_useCAforItemProperties.Location = new System.Drawing.Point(0, 0);
			m_useCAforItemProperties.Name = "m_useCAforItemProperties";
			m_useCAforItemProperties.Size = new System.Drawing.Size(80, 16);
			m_useCAforItemProperties.TabIndex = 15;
			m_useCAforItemProperties.Text = Res.getActionInfo(ResIDs.CA_USE_FOR_ITEM_PROPERTIES).getText();
			
			m_knownCA = new System.Windows.Forms.RadioButton();
			m_knownCA.Location = new System.Drawing.Point(0, 0);
			m_knownCA.Name = "m_knownCA";
			m_knownCA.Size = new System.Drawing.Size(80, 16);
			m_knownCA.TabIndex = 9;
			m_knownCA.Text = Res.getActionInfo(ResIDs.KNOWN_CACHE_AGENT_RADIO).getText();
			
			m_findCA = new System.Windows.Forms.RadioButton();
			m_findCA.Location = new System.Drawing.Point(0, 0);
			m_findCA.Name = "m_findCA";
			m_findCA.Size = new System.Drawing.Size(80, 16);
			m_findCA.TabIndex = 10;
			m_findCA.Text = Res.getActionInfo(ResIDs.LOCATE_CACHE_AGENT_RADIO).getText();
			// enableControls is not called during construction. Until setProps runs or a box is
			// toggled, only m_findCA starts disabled, even though no use box is ticked.
			m_findCA.Enabled = false;
			
			m_address = new TormeLinRichTextBox();
			m_address.Multiline = false;
			m_address.Location = new System.Drawing.Point(0, 0);
			m_address.Name = "m_address";
			m_address.Size = new System.Drawing.Size(300, 20);
			m_address.TabIndex = 11;
			
			m_port = createNumericUpDown("m_port", 0, 65536, CacheAgentManager.DEFAULT_CA_PORT);
			m_port.TabIndex = 12;
			m_port.Size = new System.Drawing.Size(300, 16);
			
			// Threads range from 1 to 9 and start at 2, the same bounds that setProps clamps to
			// and validateProps checks.
			m_threads = createNumericUpDown("m_threads", 1, 9, 2);
			m_threads.TabIndex = 13;
			m_threads.Size = new System.Drawing.Size(235, 16);
			
			addressLabel = new System.Windows.Forms.Label();
			addressLabel.Location = new System.Drawing.Point(0, 0);
			addressLabel.Name = "addressLabel";
			addressLabel.Size = new System.Drawing.Size(80, 16);
			addressLabel.Text = Res.getActionInfo(ResIDs.CACHE_AGENT_ADDRESS_LABEL).getText();
			
			portLabel = new System.Windows.Forms.Label();
			portLabel.Location = new System.Drawing.Point(0, 0);
			portLabel.Name = "portLabel";
			portLabel.Size = new System.Drawing.Size(80, 16);
			portLabel.Text = Res.getActionInfo(ResIDs.CACHE_AGENT_PORT_LABEL).getText();
			
			System.Windows.Forms.Label threadLabel = new System.Windows.Forms.Label();
			threadLabel.Location = new System.Drawing.Point(0, 0);
			threadLabel.Name = "threadLabel";
			threadLabel.Size = new System.Drawing.Size(80, 16);
			threadLabel.Text = Res.getActionInfo(ResIDs.CACHE_AGENT_THREADS_LABEL).getText();
			
			System.Windows.Forms.Label instLabel = new System.Windows.Forms.Label();
			instLabel.Location = new System.Drawing.Point(0, 0);
			instLabel.Name = "instLabel";
			instLabel.Size = new System.Drawing.Size(80, 16);
			instLabel.Text = Res.getString(ResIDs.CA_RECOMMENDED_THREADS);
			
			// m_knownCA has no handler. Both radio buttons share this panel as their parent, so
			// checking either one unchecks the other, and m_findCA's event fires on every switch
			// between them.
			m_findCA.CheckedChanged += new System.EventHandler(this.check_Changed);
			m_useCAforFileContent.CheckedChanged += new System.EventHandler(this.check_Changed);
			m_useCAforItemProperties.CheckedChanged += new System.EventHandler(this.check_Changed);
			
			m_knownCA.Checked = true;
			m_findCA.Checked = false;
			
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "CAPanel";
			this.Size = new System.Drawing.Size(500, 200);
			// Layout is suspended while the twelve controls are added, and ResumeLayout(false)
			// releases it without forcing an immediate layout pass.
			this.SuspendLayout();
			this.Controls.Add(useCAForLabel);
			this.Controls.Add(m_useCAforFileContent);
			this.Controls.Add(m_useCAforItemProperties);
			this.Controls.Add(m_knownCA);
			this.Controls.Add(m_findCA);
			this.Controls.Add(m_port);
			this.Controls.Add(m_address);
			this.Controls.Add(addressLabel);
			this.Controls.Add(portLabel);
			this.Controls.Add(m_threads);
			this.Controls.Add(threadLabel);
			this.Controls.Add(instLabel);
			this.ResumeLayout(false);
		}
		
		private System.Windows.Forms.NumericUpDown createNumericUpDown(System.String controlName, int min, int max, int defaultValue)
		{
			System.Windows.Forms.NumericUpDown box = new System.Windows.Forms.NumericUpDown();
			box.Name = controlName;
			box.Minimum = new decimal(min);
			box.Maximum = new decimal(max);
			// Value is set after Minimum and Maximum because NumericUpDown throws
			// ArgumentOutOfRangeException for a value outside its current range, which defaults to
			// 0 to 100.
			box.Value = new decimal(defaultValue);
			return box;
		}
		
		private int getPort()
		{
			return decimal.ToInt32(m_port.Value);
		}
		private int getThreads()
		{
			return decimal.ToInt32(m_threads.Value);
		}
		
		public virtual CacheAgentProperties getProps()
		{
			CacheAgentProperties caProperties = new CacheAgentProperties();
			// When neither use box is ticked, only the two use flags are written; find, address,
			// port and thread count keep what a new CacheAgentProperties holds. In find mode the
			// address and port are also left unset, while the thread count is written in both
			// modes.
			if (isUseCAEnabled())
			{
				if (m_findCA.Checked)
				{
					caProperties.setFind(true);
				}
				else if (m_knownCA.Checked)
				{
					caProperties.setFind(false);
					caProperties.setAddress(m_address.Text.Trim());
					caProperties.setPort(getPort());
				}
				caProperties.setNumThreads(getThreads());
			}
			
			caProperties.setUseForContent(m_useCAforFileContent.Checked);
			caProperties.setUseForProperties(m_useCAforItemProperties.Checked);
			
			return caProperties;
		}
		
		public virtual bool validateProps()
		{
			ErrorHandlerImpl errHandler = new ErrorHandlerImpl(this);
			// Nothing is checked while the agent is unused, so an empty address passes then.
			// Checks stop at the first failure, which is shown as a message before false is
			// returned.
			if (isUseCAEnabled())
			{
				if (!m_useCAforFileContent.Checked && !m_useCAforItemProperties.Checked)
				{
					errHandler.handleMessage(null, Res.getString(ResIDs.CA_IS_UNUSED_MSG), null, 0, 0, 1);
					return false;
				}
				
				if (m_knownCA.Checked)
				{
					System.String address = m_address.Text.Trim();
					if (address.Equals(""))
					{
						errHandler.handleMessage(null, Res.getString(ResIDs.ENTER_VALID_CA_ADDRESS), null, 0, 0, 1);
						return false;
					}
				}
				else
				{
					// This branch covers find mode and also the case where neither radio button is
					// checked.
					int numThreads = getThreads();
					if (numThreads < 1 || numThreads > 9)
					{
						errHandler.handleMessage(null, Res.getString(ResIDs.ENTER_VALID_CA_THREADS), null, 0, 0, 1);
						return false;
					}
				}
			}
			return true;
		}
		
		public virtual void  setProps(CacheAgentProperties caProps)
		{
			m_findCA.Checked = caProps.isFind();
			m_knownCA.Checked = !caProps.isFind();
			m_address.Text = caProps.getAddress();
			// The port is not clamped, so a stored port outside 0 to 65536 makes the Value setter
			// throw.
			m_port.Value = new decimal(caProps.getPort());
			// The thread count is clamped first because Value would throw outside 1 to 9; for
			// example, 0 becomes 1 and 12 becomes 9.
			int threads = System.Math.Max(1, System.Math.Min(9, caProps.getNumThreads()));
			m_threads.Value = new decimal(threads);
			m_useCAforFileContent.Checked = caProps.getUseForContent();
			m_useCAforItemProperties.Checked = caProps.getUseForProperties();
			// This call is needed because the assignments above raise CheckedChanged only when a
			// value actually changes, so enabled states could otherwise lag behind the loaded
			// settings.
			enableControls();
		}
		
		private bool isUseCAEnabled()
		{
			return m_useCAforFileContent.Checked || m_useCAforItemProperties.Checked;
		}
		
		private void  enableControls()
		{
			bool useCA = isUseCAEnabled();
			m_knownCA.Enabled = useCA;
			m_findCA.Enabled = useCA;
			m_threads.Enabled = useCA;
			// The thread count stays usable in both modes, while address and port follow the
			// known-agent choice. The address is also made read-only while disabled.
			useCA = useCA && m_knownCA.Checked;
			m_address.Enabled = useCA;
			m_address.ReadOnly = !useCA;
			m_port.Enabled = useCA;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  check_Changed(System.Object sender, System.EventArgs ea)
		{
			enableControls();
		}
	}
}
