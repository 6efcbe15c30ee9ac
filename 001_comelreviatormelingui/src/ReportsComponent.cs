namespace com.elrevia.tormelin.gui
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using java.io;
	using java.util;

	/** 
	* This component is used by the ReportsDialog to gather information about how to generate a report.
	* <p>
	* @see ReportsDialog
	*/
	public class ReportsComponent : FormLayoutControl, com.elrevia.tormelin.gui.model.action.ReportsContext, com.elrevia.tormelin.gui.model.OkEnabler, com.elrevia.tormelin.gui.model.InputValidator
	{
		private const string EMPTY = "";
		private const string REPORT_TEMP_FILE_NAME = "STReport";
		private const string REPORT_TEMP_FILE_EXTENSION = ".html";
		//-----CONTROLS_BEGIN------

		private FormLayoutGroup selectionGroupBox;
		private System.Windows.Forms.RadioButton curSelectionRadio;
		private System.Windows.Forms.RadioButton allSelectionRadio;
		private System.Windows.Forms.Label availableLabel;
		private System.Windows.Forms.ListBox reportsList;
		private System.Windows.Forms.Label outputLabel;
		private System.Windows.Forms.Label reportLabel;
		private TormeLinRichTextBox titleText;
		private System.Windows.Forms.Button browseBtn;
		private TormeLinRichTextBox outputText;
		private System.Windows.Forms.SaveFileDialog saveReportDialog;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		//-----CONTROLS_END------

		private com.elrevia.tormelin.gui.model.ReportsModel m_model = new com.elrevia.tormelin.gui.model.ReportsModel();

		private com.elrevia.tormelin.gui.model.IViewMembers m_items = null;
		private com.elrevia.tormelin.gui.model.IViewMembers m_selitems = null;
		private com.tormelin.Filter m_filter = null;
		private com.tormelin.Type m_type = null;
		private com.elrevia.tormelin.gui.model.GroupNode[] m_groupNodes = null;
		private System.Random m_random = null;
		private ErrorHandlerImpl m_handler = null;
		private java.util.Vector m_listeners = new java.util.Vector();
		private bool launch = false;

		/// <summary>
		/// Creates a launcher panel
		/// </summary>
		public ReportsComponent() : base()
		{
			m_handler = new ErrorHandlerImpl(this);
			//
			// Required for Win Form Designer support
			//
			InitializeComponent();

			// The output field stops 6 px left of the browse button, and the list stops 6 px above
			// the output label, so resizing keeps those gaps.
			setConstraints(
				"selectionGroupBox.top=form.top," +
				"selectionGroupBox.right=form.right," +
				"titleText.left=form.left," +
				"titleText.right=form.right," +
				"titleText.bottom=form.bottom," +
				"reportLabel.left=form.left," +
				"reportLabel.bottom=titleText.top," +
				"outputText.left=form.left," +
				"outputText.bottom=reportLabel.top-6," +
				"outputText.right=browseBtn.left-6," +
				"browseBtn.bottom=outputText.bottom," +
				"browseBtn.right=form.right," +
				"browseBtn.top=outputText.top," +
				"outputLabel.left=form.left," +
				"outputLabel.bottom=outputText.top," +
				"availableLabel.left=form.left, availableLabel.top=form.top," +
				"reportsList.left=form.left," +
				"reportsList.bottom=outputLabel.top-6," +
				"reportsList.right=selectionGroupBox.left-6, reportsList.top=availableLabel.bottom"
			);

			TabOrder.setTabOrder("availableLabel, reportsList, selectionGroupBox, outputLabel, outputText, browseBtn, reportLabel, titleText", this);

			selectionGroupBox.setConstraints(
				"curSelectionRadio.left=form.left+10," +
				"curSelectionRadio.top=form.top+20," +
				"allSelectionRadio.left=form.left+10," +
				"allSelectionRadio.top=curSelectionRadio.bottom"
			);
			reportsList.SelectionMode = SelectionMode.One; //seems more appropriate since you can only output one report at a time.

			m_random = new System.Random();
			String defaultDir = "";
			try
			{
				// Any failure reading the option is ignored. The empty default then falls through
				// to the temp directory below.
				defaultDir = com.tormelin.TormeLinClientOptions.getDefault().getOption("Workspace::Report Output Path", defaultDir);
			}
			catch (System.Exception)
			{
			}
			// We need a valid path or we get an exception
			if (defaultDir.Equals(""))
				defaultDir = System.IO.Path.GetTempPath();
			// Prefills a path that does not exist yet. This fires TextChanged before any OK
			// listener is registered, so addOkEnablerListener pushes the initial state itself.
			outputText.Text = createTempFile(REPORT_TEMP_FILE_NAME, REPORT_TEMP_FILE_EXTENSION, defaultDir);
			//disable the current selection radio - only want to use item selections.

			curSelectionRadio.Enabled = false;
			// Starts on all items until setSelectedItems supplies a non-empty selection.
			allSelectionRadio.Checked = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				// The save dialog is not added to components, so it has to be disposed separately.
				if(saveReportDialog != null)
				{
					saveReportDialog.Dispose();
				}
			}
			base.Dispose( disposing );
		}

	#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.selectionGroupBox = new FormLayoutGroup();
			this.curSelectionRadio = new System.Windows.Forms.RadioButton();
			this.allSelectionRadio = new System.Windows.Forms.RadioButton();
			this.availableLabel = new System.Windows.Forms.Label();
			this.reportsList = new System.Windows.Forms.ListBox();
			this.outputLabel = new System.Windows.Forms.Label();
			this.reportLabel = new System.Windows.Forms.Label();
			this.outputText = new TormeLinRichTextBox();
			this.titleText = new TormeLinRichTextBox();
			this.browseBtn = new System.Windows.Forms.Button();
			this.saveReportDialog = new System.Windows.Forms.SaveFileDialog();
			this.selectionGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// selectionGroupBox
			// 
			this.selectionGroupBox.Controls.Add(this.curSelectionRadio);
			this.selectionGroupBox.Controls.Add(this.allSelectionRadio);
			this.selectionGroupBox.Location = new System.Drawing.Point(176, 32);
			this.selectionGroupBox.Name = "selectionGroupBox";
			this.selectionGroupBox.Size = new System.Drawing.Size(160, 72);
			this.selectionGroupBox.TabIndex = 2;
			this.selectionGroupBox.TabStop = false;
			this.selectionGroupBox.Text = Res.getString(ResIDs.CREATE_REPORT_FOR_TITLE_BORDER);
			// 
			// curSelectionRadio
			// 
			this.curSelectionRadio.Location = new System.Drawing.Point(16, 24);
			this.curSelectionRadio.Name = "curSelectionRadio";
			this.curSelectionRadio.Size = new System.Drawing.Size(120, 16);
			this.curSelectionRadio.TabIndex = 0;
			this.curSelectionRadio.Text = Res.getActionInfo(ResIDs.REPORTS_DIALOG_CURRENT_SELECTION_RADIO_ACTION).getText();
			// 
			// allSelectionRadio
			// 
			this.allSelectionRadio.Location = new System.Drawing.Point(16, 48);
			this.allSelectionRadio.Name = "allSelectionRadio";
			this.allSelectionRadio.Size = new System.Drawing.Size(96, 16);
			this.allSelectionRadio.TabIndex = 1;
			this.allSelectionRadio.Text = Res.getActionInfo(ResIDs.REPORTS_DIALOG_SELECT_ALL_RADIO_ACTION).getText();
			// 
			// availableLabel
			// 
			this.availableLabel.Location = new System.Drawing.Point(16, 16);
			this.availableLabel.Name = "availableLabel";
			this.availableLabel.Size = new System.Drawing.Size(104, 16);
			this.availableLabel.TabIndex = 3;
			this.availableLabel.Text = Res.getActionInfo(ResIDs.REPORTS_AVAILABLE_REPORTS_LABEL_ACTION).getText();
			// 
			// reportsList
			// 
			this.reportsList.Location = new System.Drawing.Point(16, 40);
			this.reportsList.Name = "reportsList";
			this.reportsList.Size = new System.Drawing.Size(152, 134);
			this.reportsList.TabIndex = 4;
			// 
			// outputLabel
			// 
			this.outputLabel.Location = new System.Drawing.Point(16, 184);
			this.outputLabel.Name = "outputLabel";
			this.outputLabel.Size = new System.Drawing.Size(96, 24);
			this.outputLabel.TabIndex = 5;
			this.outputLabel.Text = Res.getActionInfo(ResIDs.REPORT_OUTPUT_FILE_NAME_LABEL_ACTION).getText();
			// 
			// reportLabel
			// 
			this.reportLabel.Location = new System.Drawing.Point(16, 232);
			this.reportLabel.Name = "reportLabel";
			this.reportLabel.Size = new System.Drawing.Size(72, 24);
			this.reportLabel.TabIndex = 6;
			this.reportLabel.Text = Res.getActionInfo(ResIDs.REPORT_TITLE_LABEL_ACTION).getText();
			// 
			// outputText
			// 
			this.outputText.Location = new System.Drawing.Point(16, 208);
			this.outputText.Name = "outputText";
			this.outputText.Size = new System.Drawing.Size(352, 20);
			this.outputText.TabIndex = 7;
			this.outputText.Text = "";
			this.outputText.TextChanged += new System.EventHandler(this.outputText_TextChanged);
			// 
			// titleText
			// 
			this.titleText.Location = new System.Drawing.Point(16, 256);
			this.titleText.Name = "titleText";
			this.titleText.Size = new System.Drawing.Size(392, 20);
			this.titleText.TabIndex = 8;
			this.titleText.Text = "";
			// 
			// browseBtn
			// 
			this.browseBtn.Location = new System.Drawing.Point(376, 208);
			this.browseBtn.Name = "browseBtn";
			this.browseBtn.Size = new System.Drawing.Size(32, 24);
			this.browseBtn.TabIndex = 9;
			this.browseBtn.Text = Res.getActionInfo(ResIDs.BROWSE_ABBREV_BUTTON_ACTION).getText();
			this.browseBtn.Click += new System.EventHandler(this.browseBtn_Click);
			// 
			// ReportsComponent
			// 
			this.Size = new System.Drawing.Size(448, 286);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.browseBtn,
																		  this.titleText,
																		  this.outputText,
																		  this.reportLabel,
																		  this.outputLabel,
																		  this.reportsList,
																		  this.availableLabel,
																		  this.selectionGroupBox});
			this.Name = "ReportsComponent";
			this.selectionGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
	#endregion

		/// <summary>
		/// Launches a save dialog and puts the chosen file path into the output field.
		/// </summary>
		/// <param name="sender">not used</param>
		/// <param name="e">not used</param>
		private void browseBtn_Click(System.Object sender, System.EventArgs e)
		{
		  
			//show a save dialog to return a file.
			saveReportDialog.Title = Res.getString(ResIDs.FILE_CHOOSER_SELECT_FILE);
			// Figure out what the current path looks like right now
			java.io.File outputFile = new java.io.File(outputText.Text);
			// The dialog opens on the folder and name currently typed. For example,
			// C:\Reports\a.html opens C:\Reports with a.html.
			saveReportDialog.InitialDirectory = outputFile.getParent();
			saveReportDialog.FileName = outputFile.getName();
			saveReportDialog.Filter = "*.html|*.html";
			DialogResult result = saveReportDialog.ShowDialog(this);
		   
			// Cancel leaves the field unchanged.
			if (result.Equals(DialogResult.OK))
				outputText.Text = saveReportDialog.FileName;
		}

		/// <summary>
		/// Called when the text is changed in the outputText so we can enable and disable the ok button.
		/// </summary>
		private void outputText_TextChanged(object sender, System.EventArgs e)
		{
			for (int i = 0; i < m_listeners.size(); i++)
			{
				com.elrevia.tormelin.gui.model.OkEnablerListener l = (com.elrevia.tormelin.gui.model.OkEnablerListener)m_listeners.elementAt(i);
				// OK is enabled exactly when the output path is non-empty, and every listener gets
				// the same state.
				l.setOKEnabled(!(outputText.Text.Equals(EMPTY)));
			}
		}

		/// <summary>
		/// Builds a path in the given directory that does not exist yet, using a timestamp between prefix and suffix.
		/// </summary>
		private String createTempFile(String prefix, String suffix, String dir)
		{
			String path = null;
			bool first = true;
			do
			{
				if (!first)
				{
					try
					{
						System.Threading.Thread.Sleep(1000);
					}
					catch (System.Threading.ThreadInterruptedException)
					{
					}
				}
				else
				{
					first = false;
				}
				path = dir;
				// Appends a separator only when one is missing, so "C:\Temp" and "C:\Temp\" both
				// give "C:\Temp\STReport<stamp>.html".
				if (!dir.EndsWith(System.IO.Path.DirectorySeparatorChar + ""))
				{
					path = path + System.IO.Path.DirectorySeparatorChar + "";
				}
				path = path + prefix + com.elrevia.tormelin.gui.model.SDKDisplayNames.getFileUTCDisplay(new java.util.Date()) + suffix;
			} while (System.IO.File.Exists(path));

			return path;
		}

		private void runGenerateReport()
		{
		    try
		    {
				launch = m_model.generateReport(this, m_handler, true);
		    }
		    catch (Exception e)
		    {
				// Clearing launch makes isValidInput return false. The error is already reported
				// here, so the caller shows no second message.
				launch = false;
				m_handler.handleError(null, null, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e), null, null, 0, 0, com.elrevia.tormelin.gui.model.ErrorHandler.ERROR);
		    }
		}

	#region Modal Dialog Functions

		/// <summary>
		/// Validates whether the current input is valid.
		/// </summary>
		/// <returns>boolean true if valid, false otherwise</returns>
		public virtual bool isValidInput()
		{
			if (reportsList.SelectedItem == null)
			{
				m_handler.handleMessage(null, Res.getString(ResIDs.NO_TEMPLATE_SELECTED_ERROR_MSG), null, 0, 0, com.elrevia.tormelin.gui.model.ErrorHandler.WARNING);
				return false;
			}
			// The placeholder entry shown when no templates exist is itself selectable, so it must
			// be rejected like an empty selection.
			if (reportsList.SelectedItem.Equals(Res.getString(ResIDs.NO_REPORTS_AVAILABLE_TEXT)))
			{
				m_handler.handleMessage(null, Res.getString(ResIDs.NO_REPORTS_AVAILABLE_ERROR_MSG), null, 0, 0, com.elrevia.tormelin.gui.model.ErrorHandler.WARNING);
				return false;
			}
			// Input counts as valid only if generation leaves launch set. Only then is the output
			// file opened and true returned.
			java.lang.Runnable executeThread = new GenerateReportTask(this);
		    try
		    {
				UIUtils.waitAndRun(this, executeThread, null, true);
				if (launch)
				{
					com.elrevia.tormelin.gui.util.RuntimeEnvironment.launchFile(new File(getOutputPath()), m_handler);
					return true;
				}
		    }
		    catch (Exception e)
		    {
				m_handler.handleError(null, null, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e), null, null, 0, 0, com.elrevia.tormelin.gui.model.ErrorHandler.ERROR);
		    }
		    return false;
		}

		/// <summary>
		/// Returns the report that was generated.
		/// </summary>
		/// <returns>@see com.elrevia.tormelin.gui.model.ReportLocation</returns>
		public virtual com.elrevia.tormelin.gui.model.ReportLocation getReportLocation()
		{
			return null;
		}

		public virtual bool useSelectedItems()
		{
			return false;
		}

		public virtual void setView(com.tormelin.View view)
		{
		}

		public virtual com.tormelin.View getView()
		{
			return null;
		}

		public virtual void setViewFromContainer(com.elrevia.tormelin.gui.model.ItemContainer container)
		{
		}

		public virtual string getFormat()
		{
			// The format is the extension including its dot, ".html".
			return REPORT_TEMP_FILE_EXTENSION;
		}

		/// <summary>
		/// Retrieves the ReportsModel that contains the data for this component
		/// </summary>
		public virtual com.elrevia.tormelin.gui.model.ReportsModel getModel()
		{
			return m_model;
		}

		/// <summary>
		/// Sets the ReportsModel of the ReportsComponent
		/// </summary>
		public virtual void setModel(com.elrevia.tormelin.gui.model.ReportsModel value)
		{
			m_model = value;
		}

		/// <summary>
		/// Adds an object that responds to ok button disable and enable requests from this class.
		/// @see com.elrevia.tormelin.gui.model.OkEnabler
		/// </summary>
		public virtual void addOkEnablerListener(com.elrevia.tormelin.gui.model.OkEnablerListener l)
		{
			m_listeners.addElement(l);
			// A new listener gets the current state at once instead of waiting for the next text
			// change.
			l.setOKEnabled(!(outputText.Text.Equals(EMPTY)));
		}

		/// <summary>
		/// Removes an object that responds to ok button disable and enable requests from this class.
		/// </summary>
		public virtual void removeOkEnablerListener(com.elrevia.tormelin.gui.model.OkEnablerListener l)
		{
			m_listeners.removeElement(l);
		}

		/// <summary>
		/// Sets all the items to report on.
		/// </summary>
		public virtual void setAllItems(com.elrevia.tormelin.gui.model.IViewMembers value)
		{
			m_items = value;
		}

		/// <summary>
		/// Sets the selected items to report on.
		/// </summary>
		public virtual void setSelectedItems(com.elrevia.tormelin.gui.model.IViewMembers value)
		{
			m_selitems = value;
			// The current-selection choice is offered only for a non-null, non-empty selection.
			// Otherwise it falls back to all items, so an empty selection cannot stay chosen.
			if (m_selitems != null && m_selitems.size() > 0)
			{
				this.curSelectionRadio.Enabled = true;
				this.curSelectionRadio.Checked = true;
			}
			else
			{
				this.curSelectionRadio.Enabled = false;
				this.allSelectionRadio.Checked = true;
			}
		}

		/// <summary>
		/// Sets the filter that was used to retrive the viewMembers for the report.
		/// </summary>
		public virtual void setFilter(com.tormelin.Filter value)
		{
			m_filter = value; //if null then reset
			// A null filter only clears it; the type and template list keep their previous values.
			if (value != null)
			{
				m_type = m_filter.getType();
				String[] reportTemplates = m_model.getLegacyReportTemplates(m_type, m_groupNodes != null);
				if (reportTemplates == null || reportTemplates.Length == 0)
				{
					reportTemplates = new String[] {Res.getString(ResIDs.NO_REPORTS_AVAILABLE_TEXT)};
				}
				this.reportsList.DataSource = reportTemplates;
			}
		}

		/// <summary>
		/// Gets the filter that was used to retrive the viewMembers for the report.
		/// </summary>
		public virtual com.tormelin.Filter getFilter()
		{
			return m_filter;
		}

		public virtual void setGroupNodes(com.elrevia.tormelin.gui.model.GroupNode[] value)
		{
			m_groupNodes = value;
		}

		/// <summary>
		/// Gets the group nodes for this report.
		/// </summary>
		public virtual com.elrevia.tormelin.gui.model.GroupNode[] getGroupNodes()
		{
			return m_groupNodes;
		}

		/// <summary>
		/// Gets the group nodes for this report.
		/// </summary>
		public virtual com.elrevia.tormelin.gui.model.GroupNode[] getGrouping()
		{
			return m_groupNodes;
		}

		/// <summary>
		/// Get the items in this report.
		/// </summary>
		public virtual com.elrevia.tormelin.gui.model.IViewMembers getAllItems()
		{
			return m_items;
		}

		/// <summary>
		/// Gets the selected items to report on.
		/// </summary>
		public virtual com.elrevia.tormelin.gui.model.IViewMembers getSelectedItems()
		{
			// Despite the name, this returns all items while the "all" radio is checked. Callers
			// wanting the raw selection need a different accessor.
			if (this.allSelectionRadio.Checked)
				return m_items;
			else
				return m_selitems;
		}

		/// <summary>
		/// Gets the output path of the report.
		/// </summary>
		public virtual String getOutputPath()
		{
			return outputText.Text;
		}

		public virtual String getTemplateName()
		{
			// Requires a selected template. With none, SelectedItem is null and this throws, so
			// call it only after isValidInput has passed.
			return reportsList.SelectedItem.ToString();
		}

		public virtual String getReportTitle()
		{
			return titleText.Text;
		}

		public virtual com.tormelin.Type getType()
		{
			return m_type;
		}

		public virtual com.tormelin.Filter getCurrentFilter()
		{
			return m_filter;
		}

		public static String getDialogTitle()
		{
			return Res.getString(ResIDs.REPORTS_DIALOG_TITLE);
		}

		public virtual bool getUseAllAsSelection()
		{
			return allSelectionRadio.Checked;
		}
	#endregion

		/// <summary>
		/// Runs the report generation of the owning component.
		/// </summary>
		public class GenerateReportTask : java.lang.Runnable
		{
			private ReportsComponent m_owner;

			public GenerateReportTask(ReportsComponent owner)
			{
				m_owner = owner;
			}

			public virtual void run()
			{
				m_owner.runGenerateReport();
			}
		}
	}
}
