namespace com.elrevia.tormelin.gui
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using com.tormelin;
	using com.elrevia.tormelin.gui.model;
	using com.elrevia.tormelin.gui.model.action;
	using com.elrevia.tormelin.gui.view;
	using Label = com.tormelin.Label;
	using View = com.tormelin.View;

	public class ViewConfigComponent : FormLayoutGroup, ViewConfigModelListener
	{
		public ViewConfigComponent() : base()
		{
			InitializeComponent();
			setModel(new ViewConfigModel());
			System.String constraints = "tipButton.top=form.top+18,tipButton.left=form.left+12," +
				"labeledConfig.top=tipButton.bottom+6,labeledConfig.left=tipButton.left," +
				"labelCombo.top=labeledConfig.bottom+6,labelCombo.left=labeledConfig.left+16,labelCombo.right=form.right-12," +
				"promotionConfig.top=labelCombo.bottom+6,promotionConfig.left=tipButton.left," +
				"promotionCombo.top=promotionConfig.bottom+6,promotionCombo.left=labelCombo.left,promotionCombo.right=form.right-12," +
				"timeConfig.top=promotionCombo.bottom+6,timeConfig.left=tipButton.left," +
				"label1.left=timeConfig.left+16,label1.top=timeConfig.bottom+6," +
				"datePicker.left=label1.right+6,datePicker.right=form.50%-6,datePicker.top=label1.center," +
				"label2.left=form.50%+6,label2.top=label1.center," +
				"timePicker.left=label2.right+6,timePicker.right=labelCombo.right,timePicker.top=label1.center";
			setConstraints(constraints);
			TabOrder.setTabOrder("tipButton, labeledConfig, labelCombo, promotionConfig, timeConfig, label1, datePicker, label2, timePicker", this);
		}
		//Model methods
		public virtual void  setModel(ViewConfigModel model)
		{
			//Remove as a listener to the old model if it wasn't null
			if (m_model != null)
				m_model.removeViewConfigModelListener(this);
			m_model = model;
			//If the model is not null, set this object to be a view configuration listener
			if (m_model != null)
                m_model.addViewConfigModelListener(this);
			try
			{
				modelUpdating = true;
				//Update our radio buttons based on the number of labels and states
				fixRadioEnablement();
				//Update the promotion states
				updatePromotionStates();
				//Update the labels
				updateLabels();
			}
			finally
			{
				modelUpdating = false;
			}
			//Update the UI
			refreshFromModel();
		}
		public virtual ViewConfigModel getModel()
		{
			return m_model;
		}
		//Setting methods - these push values to the underlying model.
		public virtual void  setView(View view)
		{
			m_model.setView(view);
		}
		public virtual View getView()
		{
			return m_model.getView();
		}
		public virtual void  setViewConfiguration(ViewConfiguration cfg)
		{
			m_model.setViewConfiguration(cfg);
		}
		public virtual ViewConfiguration getViewConfiguration()
		{
			return m_model.getViewConfiguration();
		}
		//ViewConfigModelListener methods -
		public virtual void  configChanged(ViewConfiguration cfg)
		{
			refreshFromModel();
		}
		public virtual void  viewChanged(View cfg)
		{
			try
			{
				// The flag stops selectionChanged from writing back to the model while the lists
				// are rebuilt and their selection moves programmatically.
				modelUpdating = true;
				fixRadioEnablement();
				updateLabels();
				//Update the promotion states based on the new view
				updatePromotionStates();
			}
			finally
			{
				modelUpdating = false;
			}
		}
		/// <summary>
		/// Update the list of labels based upon the model
		/// </summary>
		private void  updateLabels()
		{
			// Clearing and refilling the items raises SelectedIndexChanged; BeginUpdate only
			// limits redraws, so modelUpdating is what keeps those events from reaching the model.
			labelCombo.BeginUpdate();
            //Get the currently selected label, if any
            Label currentLabel = getSelectedLabel();
			ComboDisplay foundLabel = null;
            labelCombo.Items.Clear();
			if (m_model != null)
			{
				//Get the list of allowable labels from the model
				Label[] allowedLabels = m_model.getAllowableLabels();
				for (int i = 0; i < allowedLabels.Length; i++)
				{
					//Add a label
					Label label = allowedLabels[i];
					ComboDisplay display = new ComboDisplay(label);
                    //See if this is the currently selected label
                    if (currentLabel == label)
						foundLabel = display;
                    labelCombo.Items.Add(display);
                }
				//If we found a previously-selected label, use that.  Otherwise, just select the first label
				if (foundLabel != null)
                    labelCombo.SelectedItem = foundLabel;
				else if (allowedLabels.Length > 0)
					labelCombo.SelectedIndex = 0;
			}
			labelCombo.EndUpdate();
        }

		/// <summary>
		/// Updates the list of promotion states based upon the model
		/// </summary>
		private void  updatePromotionStates()
		{
			promotionCombo.BeginUpdate();
            //Get the currently selected promotion state, if any
            PromotionState currentState = getSelectedPromotionState();
            ComboDisplay foundState = null;
            promotionCombo.Items.Clear();
			if (m_model != null)
			{
				//Get the list of allowable promotion states from the model
                PromotionState[] allowedStates = m_model.getAllowablePromotionStates();
				//Sort all the available states
				m_model.sortPromotionStates(allowedStates);
				for (int i = 0; i < allowedStates.Length; i++)
				{
					//Add a state
                    PromotionState state = allowedStates[i];
					ComboDisplay display = new ComboDisplay(state);
                    //See if this is the currently selected state
                    if (currentState == state)
                        foundState = display;
                    promotionCombo.Items.Add(display);
                }
				//If we found a previously-selected state, use that.  Otherwise, just select the first state
				if (foundState != null)
                    promotionCombo.SelectedItem = foundState;
				else if (allowedStates.Length > 0)
					promotionCombo.SelectedIndex = 0;
            }
			promotionCombo.EndUpdate();

        }
		
		/// <summary>
		/// Adjust the enabled/disabled state of the radio buttons based on whether we have any labels or
		/// promotion states
		/// </summary>
		private void  fixRadioEnablement()
		{
			// A radio button is enabled only when there is at least one entry to pick; an empty
			// list or a null model disables it.
			labeledConfig.Enabled = (m_model != null && (m_model.getAllowableLabels().Length > 0));
			promotionConfig.Enabled = (m_model != null && (m_model.getAllowablePromotionStates().Length > 0));
        }
		//Visibility methods
		public virtual void  set_Enabled(bool value)
		{
			//We have some special logic for Enabled
			if (value)
				fixRadioEnablement();
			else 
			{
				labeledConfig.Enabled = value;
				promotionConfig.Enabled = value;
			}
			tipButton.Enabled = value;
			timeConfig.Enabled = value;
			if (!value)
			{
				promotionCombo.Enabled = value;
				labelCombo.Enabled = value;
				datePicker.Enabled = value;
				timePicker.Enabled = value;
			}
			else
			{
				//If the tip button is active, we should disable the checkboxes
				if (tipButton.Checked)
				{
					promotionCombo.Enabled = false;
					labelCombo.Enabled = false;
					datePicker.Enabled = false;
					timePicker.Enabled = false;
				}
				else if (labeledConfig.Checked)
				{
					promotionCombo.Enabled = false;
					labelCombo.Enabled = (m_model != null && (m_model.getAllowableLabels().Length > 0));
					datePicker.Enabled = false;
					timePicker.Enabled = false;
				}
				else if (promotionConfig.Checked)
				{
					promotionCombo.Enabled = (m_model != null && (m_model.getAllowablePromotionStates().Length > 0));
					labelCombo.Enabled = false;
					datePicker.Enabled = false;
					timePicker.Enabled = false;
				}
				else if (timeConfig.Checked)
				{
					promotionCombo.Enabled = false;
					labelCombo.Enabled = false;
					datePicker.Enabled = true;
					timePicker.Enabled = true;
				}
			}
		}
		/// <summary>
		/// Does what it says on the tin, pushes values from the model 
		/// to the user interface!
		/// </summary>
		private void  refreshFromModel()
		{
            try
			{
				// Checking a radio button here raises CheckedChanged, and the flag stops that from
				// being pushed back into the model.
				modelUpdating = true;
                if (m_model == null)
				{
                    //Disable everything except for tip config
					labelCombo.Enabled = false;
                    promotionCombo.Enabled = false;
                    datePicker.Enabled = false;
                    timePicker.Enabled = false;
                }
                else
				{
                    ViewConfiguration cfg = m_model.getViewConfiguration();
					// This assumes the model always returns a configuration, because m_model is
					// not null in this branch.
					if (cfg.isTip())
					{
                        tipButton.Checked = true;
                        //Disable everything except for tip config
						labelCombo.Enabled = false;
                        promotionCombo.Enabled = false;
                        datePicker.Enabled = false;
                        timePicker.Enabled = false;
					}
					else if (cfg.isLabelBased())
					{
						labeledConfig.Checked = true;
                        //Disable everything except for label config
						labelCombo.Enabled = true;
                        promotionCombo.Enabled = false;
                        datePicker.Enabled = false;
                        timePicker.Enabled = false;
						int labelID = cfg.getLabel().getID();
						Label currentLabel = getSelectedLabel();
						// The combo is matched by label ID, so a different object with the same ID
						// counts as already selected.
						if (currentLabel == null || currentLabel.getID() != labelID)
						{
							//Select the label
							Label[] allowable = m_model.getAllowableLabels();
							int foundIndex = - 1;
							for (int i = 0; i < allowable.Length; i++)
							{
								Label label = allowable[i];
								if (label.getID() == labelID)
								{
									foundIndex = i;
									break;
								}
							}
							// The index found in the model list is used directly as a combo index,
							// which assumes the combo holds the same labels in the same order; the
							// bounds check guards against a stale combo.
							if (foundIndex >= 0 && foundIndex < labelCombo.Items.Count)
							{
								labelCombo.SelectedIndex = foundIndex;
							}
						}
					}
					else if (cfg.isPromotionStateBased())
					{
						promotionConfig.Checked = true;
						//Disable everything except for promotion state config
						labelCombo.Enabled = false;
                        promotionCombo.Enabled = true;
                        datePicker.Enabled = false;
                        timePicker.Enabled = false;
						// As with labels, the combo is matched to the configured state by ID.
						int stateID = cfg.getPromotionState().getID();
						for (int i = 0; i < promotionCombo.Items.Count; i++)
						{
							if (((PromotionState) ((ComboDisplay) promotionCombo.Items[i]).getObject()).getID() == stateID)
								promotionCombo.SelectedIndex = i;
						}
					}
					else if (cfg.isTimeBased())
					{
						datePicker.Enabled = true;
						timePicker.Enabled = true;
						labelCombo.Enabled = false;
						promotionCombo.Enabled = false;
						timeConfig.Checked = true;
						com.tormelin.util.DateTime time = cfg.getTime();
						double currentTime = getDateTime();
						// Both pickers get the same value. datePicker supplies only the date and
						// timePicker only the time when getDateTime recombines them.
						if (currentTime != time.toOATime())
						{
							// The model time is an OLE Automation date in UTC (getDateTime
							// converts to universal before ToOADate), so it is turned back into
							// local time for display.
							datePicker.Value = System.DateTime.FromOADate(time.toOATime()).ToLocalTime();
							timePicker.Value = System.DateTime.FromOADate(time.toOATime()).ToLocalTime();
						}
					}
				}
			}
			finally
			{
                modelUpdating = false;
            }
		}
		
		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tipButton = new System.Windows.Forms.RadioButton();
			this.labeledConfig = new System.Windows.Forms.RadioButton();
			this.promotionConfig = new System.Windows.Forms.RadioButton();
			this.timeConfig = new System.Windows.Forms.RadioButton();
			this.timePicker = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.datePicker = new System.Windows.Forms.DateTimePicker();
			this.labelCombo = new System.Windows.Forms.ComboBox();
			this.promotionCombo = new System.Windows.Forms.ComboBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// tipButton
			// 
			this.tipButton.Location = new System.Drawing.Point(32, 32);
			this.tipButton.Name = "tipButton";
			this.tipButton.Size = new System.Drawing.Size(200, 16);
			this.tipButton.TabIndex = 0;
			this.tipButton.Text = Res.getActionInfo(ResIDs.VIEW_CONFIG_CURRENT_CONFIGURATION_RADIO_ACTION).getText();
			this.tipButton.CheckedChanged += new System.EventHandler(this.selectionChanged);
			// 
			// labeledConfig
			// 
			this.labeledConfig.Location = new System.Drawing.Point(32, 54);
			this.labeledConfig.Name = "labeledConfig";
			this.labeledConfig.Size = new System.Drawing.Size(208, 16);
			this.labeledConfig.TabIndex = 1;
			this.labeledConfig.Text = Res.getActionInfo(ResIDs.VIEW_CONFIG_LABELED_CONFIGURATION_RADIO_ACTION).getText();
			this.labeledConfig.CheckedChanged += new System.EventHandler(this.selectionChanged);
			// 
			// promotionConfig
			// 
			this.promotionConfig.Location = new System.Drawing.Point(32, 103);
			this.promotionConfig.Name = "promotionConfig";
			this.promotionConfig.Size = new System.Drawing.Size(208, 16);
			this.promotionConfig.TabIndex = 2;
			this.promotionConfig.Text = Res.getActionInfo(ResIDs.VIEW_CONFIG_PROMOTION_STATE_CONFIG_RADIO_ACTION).getText();
			this.promotionConfig.CheckedChanged += new System.EventHandler(this.selectionChanged);
			// 
			// timeConfig
			// 
			this.timeConfig.Location = new System.Drawing.Point(32, 152);
			this.timeConfig.Name = "timeConfig";
			this.timeConfig.Size = new System.Drawing.Size(232, 16);
			this.timeConfig.TabIndex = 3;
			this.timeConfig.Text = Res.getActionInfo(ResIDs.VIEW_CONFIG_CONFIGURATION_AS_OF_RADIO_ACTION).getText();
			this.timeConfig.CheckedChanged += new System.EventHandler(this.selectionChanged);
			// 
			// timePicker
			// 
			this.timePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.timePicker.Location = new System.Drawing.Point(248, 174);
			this.timePicker.Name = "timePicker";
			this.timePicker.ShowUpDown = true;
			this.timePicker.Size = new System.Drawing.Size(96, 20);
			this.timePicker.TabIndex = 4;
			this.timePicker.ValueChanged += new System.EventHandler(this.selectionChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(200, 176);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(48, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = Res.getActionInfo(ResIDs.VIEW_CONFIG_TIME).getText();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(48, 176);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(40, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = Res.getActionInfo(ResIDs.VIEW_CONFIG_DATE).getText();
			// 
			// datePicker
			// 
			this.datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.datePicker.Location = new System.Drawing.Point(88, 174);
			this.datePicker.Name = "datePicker";
			this.datePicker.Size = new System.Drawing.Size(104, 20);
			this.datePicker.TabIndex = 2;
			this.datePicker.ValueChanged += new System.EventHandler(this.selectionChanged);
			// 
			// labelCombo
			// 
			this.labelCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.labelCombo.Location = new System.Drawing.Point(48, 76);
			this.labelCombo.Name = "labelCombo";
			this.labelCombo.Size = new System.Drawing.Size(296, 21);
			this.labelCombo.TabIndex = 1;
			this.labelCombo.SelectedIndexChanged += new System.EventHandler(this.selectionChanged);
			// 
			// promotionCombo
			// 
			this.promotionCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.promotionCombo.Location = new System.Drawing.Point(48, 125);
			this.promotionCombo.Name = "promotionCombo";
			this.promotionCombo.Size = new System.Drawing.Size(296, 21);
			this.promotionCombo.TabIndex = 0;
			this.promotionCombo.SelectedIndexChanged += new System.EventHandler(this.selectionChanged);
			// 
			// ViewConfigComponent
			// 
			this.Controls.Add(this.timeConfig);
			this.Controls.Add(this.promotionConfig);
			this.Controls.Add(this.labeledConfig);
			this.Controls.Add(this.tipButton);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.datePicker);
			this.Controls.Add(this.labelCombo);
			this.Controls.Add(this.promotionCombo);
			this.Controls.Add(this.timePicker);
			this.Name = "ViewConfigComponent";
			this.Size = new System.Drawing.Size(384, 224);
			this.Text = "Configuration";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Sets whether or not revisions should be included when retrieving labels
		/// </summary>
		/// <param name="include">indicating whether or not to show labels from outside
		/// the current hierarchy</param>
		public virtual void setIncludeRevisions(bool include)
		{
			m_model.setIncludeRevisions(include);
        }
		
		/// <summary>
		/// Sets the border title of the grouping container
		/// </summary>
		/// <param name="title">title for this grouping container</param>
		public virtual void  setBorderTitle(System.String title)
		{
			this.Text = title;
		}
		
		/// <summary>
		/// Sets the text of the top-most radio button - typically "Current configuration"
		/// </summary>
		/// <param name="text">for this radio button</param>
		public virtual void  setCurrentText(System.String text)
		{
			tipButton.Text = text;
		}
		
		/// <summary>
		/// Enables or disables the tip configuration button
		/// </summary>
		/// <param name="value">to enable or disable this if we can't go "current"</param>
		public virtual void  setTipConfigEnabled(bool value)
		{
			// The tip button is changed only while timeConfig is enabled. When tip is being
			// disabled and it was checked, the selection falls back to the time-based
			// configuration.
			if (timeConfig.Enabled == true)
			{
				tipButton.Enabled = value;
				if (tipButton.Checked == true && !value)
				{
					timeConfig.Checked = true;
				}
			}
		}
		
		/// <summary>
		/// Gets whether or not the current configuration button is currently enabled
		/// </summary>
		/// <returns>true if current configuration is currently enabled</returns>
		public virtual bool isTipConfigEnabled()
		{
			return tipButton.Enabled;
        }

		/// <summary>
		/// Gets the currently selected label
		/// </summary>
		private Label getSelectedLabel()
		{
			if (this.labelCombo.SelectedItem is ComboDisplay)
			{
				System.Object label = ((ComboDisplay) labelCombo.SelectedItem).getObject();
				if (label != null && label is Label)
				{
					return (Label) label;
                }
			}
			return null;
        }
		
		/// <summary>
		/// Gets the currently selected promotion state
		/// </summary>
		private PromotionState getSelectedPromotionState()
		{
            if (promotionCombo.SelectedItem is ComboDisplay)
			{
				System.Object state = ((ComboDisplay) promotionCombo.SelectedItem).getObject();
				if (state != null && state is PromotionState)
				{
					return (PromotionState) state;
                }
			}
			return null;
        }
		
		/// <summary>
		/// Gets the time selected by the user
		/// </summary>
		private double getDateTime()
		{
            System.DateTime time = timePicker.Value;
			System.DateTime date = datePicker.Value;
            //Combine the two into one
            System.DateTime combined = new System.DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second, time.Millisecond);
            // The local value is sent as UTC; refreshFromModel reverses this with ToLocalTime.
            System.DateTime universal = combined.ToUniversalTime();
            return universal.ToOADate();
		}

        //Event handling and model updates go here
		private void  selectionChanged(System.Object sender, System.EventArgs e)
		{
            // The listeners and refresh methods set this flag, so programmatic changes are not
            // written back.
            if (modelUpdating)
                return;
			if (m_model != null)
			{
				// Only the checked mode is written. A label or state mode with nothing selected
				// leaves the model unchanged.
				if (promotionConfig.Checked)
				{
                    PromotionState state = getSelectedPromotionState();
					if (state != null)
						m_model.setPromotionConfiguration(state);
				}
				else if (labeledConfig.Checked)
				{
					Label label = getSelectedLabel();
					if (label != null)
						m_model.setLabelConfiguration(label);
				}
				else if (tipButton.Checked)
				{
					m_model.setTipConfiguration();
				}
				else if (timeConfig.Checked)
				{
					m_model.setDateConfiguration(new com.tormelin.util.DateTime(getDateTime()));
				}
			}
		}
		
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;
		/// <summary>
		/// All model-backed setters and getters dereference this without a null check, although
		/// refreshFromModel tolerates null.
		/// </summary>
		private ViewConfigModel m_model;
		private bool modelUpdating;
		private System.Windows.Forms.RadioButton tipButton;
		private System.Windows.Forms.RadioButton labeledConfig;
		private System.Windows.Forms.RadioButton promotionConfig;
		private System.Windows.Forms.RadioButton timeConfig;
		private System.Windows.Forms.ComboBox promotionCombo;
		private System.Windows.Forms.ComboBox labelCombo;
		private System.Windows.Forms.DateTimePicker datePicker;
		private System.Windows.Forms.DateTimePicker timePicker;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ToolTip toolTip1;
		
		protected override void  Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}
}
