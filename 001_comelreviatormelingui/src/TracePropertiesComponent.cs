/*
 * A WinForms control that shows one trace and lets the user edit it: who created it and when, its
 * description and comment, an optional type selector, and a box each for the source and the
 * target. The constructor builds the controls, positions them with constraint strings and then
 * fills them from the trace. An end that is a linked item shows view, folder, type, name and
 * version with pin and float buttons. Any other end shows a description and a URL. The pin and
 * float handlers change m_srcPin and m_tgtPin, and updateTrace compares these against the versions
 * captured at construction before writing anything back to the trace.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using javalangobj = com.ms.vjsharp.lang.ObjectImpl;
namespace com.elrevia.tormelin.gui
{
/**
 * A component for displaying the properties of a trace.
 */
public class TracePropertiesComponent : UserControl
{
	/**
	 * The trace whose properties we are viewing.
	 */
	private com.tormelin.Trace m_trace;
	/// <summary>
	/// Spliced into the main layout string when there is no type combo, so that string gets no
	/// type-row constraints.
	/// </summary>
	private static System.String EMPTY = "";
	/// <summary>
	/// The version the source is pinned to, or null while it floats. The constructor sets it for a
	/// pinned source, pinSource replaces it and floatSource clears it; setEnablement and
	/// updateTrace read it.
	/// </summary>
	private com.tormelin.ViewMember m_srcPin;
	private com.tormelin.ViewMember m_tgtPin;
	/// <summary>
	/// Dot-notation version taken in InitializeComponent whenever the source is a linked item,
	/// pinned or not; it stays null for any other source. updateTrace compares the current pin
	/// against it.
	/// </summary>
	private System.String m_srcOrigVersion;
	private System.String m_tgtOrigVersion;
	/// <summary>
	/// The linked source item, or null when the source is not a link. The constructor replaces it
	/// for a pinned source, so it ends up as the view's member with the same type and VMID, which
	/// updateTrace uses when unpinning.
	/// </summary>
	private com.tormelin.ViewMember m_srcItem;
	private com.tormelin.ViewMember m_tgtItem;
	/// <summary>
	/// Built on the first pin click from the item's history and reused on later clicks.
	/// </summary>
	private com.elrevia.tormelin.gui.model.ViewMemberList m_srcHistory;
	private com.elrevia.tormelin.gui.model.ViewMemberList m_tgtHistory;
	private FormLayoutPanel m_descAndCmt;
	private FormLayoutPanel m_descAndCmtLabels;
	private GroupBox m_srcBox;
	private GroupBox m_tgtBox;
	private Label m_createdByLabel;
	private Label m_createdBy;
	private Label m_createdTimeLabel;
	private Label m_createdTime;
	private Label m_descriptionLabel;
	private TormeLinRichTextBox m_description;
	private Label m_commentLabel;
	private TormeLinRichTextBox m_comment;
	private Label m_traceTypeLabel;
	private CustomComboBoxControl m_traceTypeComboBox;
	/// <summary>
	/// The control supplied by m_traceTypeComboBox. It stays null when the trace type has no "Type"
	/// property, and every later use of the type row checks for that null.
	/// </summary>
	private Control m_traceTypeCombo;
	private Label m_srcDescriptionLabel;
	private Label m_srcDescription;
	private Label m_srcUrlLabel;
	private TextBox m_srcUrl;
	private Label m_tgtDescriptionLabel;
	private Label m_tgtDescription;
	private Label m_tgtUrlLabel;
	private TextBox m_tgtUrl;
	private Label m_srcViewLabel;
	private Label m_srcFolderLabel;
	private Label m_srcItemTypeLabel;
	private Label m_srcDisplayNameLabel;
	private Label m_srcVersionLabel;
	private Label m_srcView;
	private Label m_srcFolder;
	private Label m_srcItemType;
	private Label m_srcDisplayName;
	private TormeLinRichTextBox m_srcVersion;
	private Button m_srcPinBtn;
	private Button m_srcFloatBtn;
	private Label m_tgtViewLabel;
	private Label m_tgtFolderLabel;
	private Label m_tgtItemTypeLabel;
	private Label m_tgtDisplayNameLabel;
	private Label m_tgtVersionLabel;
	private Label m_tgtView;
	private Label m_tgtFolder;
	private Label m_tgtItemType;
	private Label m_tgtDisplayName;
	private TormeLinRichTextBox m_tgtVersion;
	private Button m_tgtPinBtn;
	private Button m_tgtFloatBtn;

	/// <summary>
	/// Reads the source and target first, because whether m_srcItem and m_tgtItem are set decides
	/// which controls each box gets. Controls from the branch not taken stay null. This must run
	/// before the layout calls, whose strings use the Name given to each control here.
	/// </summary>
	private void  InitializeComponent(com.tormelin.Trace trace)
	{
		this.SuspendLayout();
		
		if (trace.getSource().isTormeLinLink())
		{
			m_srcItem = trace.getSource().toTormeLinItem();
			m_srcOrigVersion = m_srcItem.getDotNotation().ToString();
		}
		if (trace.getTarget().isTormeLinLink())
		{
			m_tgtItem = trace.getTarget().toTormeLinItem();
			m_tgtOrigVersion = m_tgtItem.getDotNotation().ToString();
		}

		//
		//m_descAndCmt
		//
		m_descAndCmt = new FormLayoutPanel();
		m_descAndCmt.Name = "m_descAndCmt";

		//
		//m_descAndCmtLabels
		//
		m_descAndCmtLabels = new FormLayoutPanel();
		m_descAndCmtLabels.Name = "m_descAndCmtLabels";

		com.tormelin.Property traceTypeProperty = trace.getType().getProperties().find("Type");
		if (traceTypeProperty != null)
		{
			//
			//m_traceType
			//
			m_traceTypeLabel = new Label();
			m_traceTypeLabel.Name = "m_traceTypeLabel";
			m_traceTypeLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.TRACE_PROPS_TYPE_LABEL_ACTION).getText());
			m_traceTypeComboBox = new CustomComboBoxControl(trace, traceTypeProperty, UIUtils.getSafeText("No"));
			m_traceTypeCombo = m_traceTypeComboBox.getControl();
			m_traceTypeCombo.Name = "m_traceTypeCombo";
		}

		//
		//m_createdByLabel
		//
		m_createdByLabel = new Label();
		m_createdByLabel.Name = "m_createdByLabel";
		m_createdByLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.TRACE_PROPS_DIALOG_CREATED_BY_LABEL_ACTION).getText());
		//
		//m_createdBy
		//
		m_createdBy = new Label();
		m_createdBy.Name = "m_createdBy";
		//
		//m_createdTimeLabel
		//
		m_createdTimeLabel = new Label();
		m_createdTimeLabel.Name = "m_createdTimeLabel";
		m_createdTimeLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.TRACE_PROPS_DIALOG_CREATED_TIME_LABEL_ACTION).getText());
		//
		//m_createdTime
		//
		m_createdTime = new Label();
		m_createdTime.Name = "m_createdTime";
		//
		//m_descriptionLabel
		//
		m_descriptionLabel = new Label();
		m_descriptionLabel.Name = "m_descriptionLabel";
		m_descriptionLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.TRACE_PROPS_DESCRIPTION_LABEL_ACTION).getText());
		//
		//m_description
		//
		m_description = new TormeLinRichTextBox();
		m_description.Name = "m_description";
		m_description.Multiline = true;
		//
		//m_commentLabel
		//
		m_commentLabel = new Label();
		m_commentLabel.Name = "m_commentLabel";
		m_commentLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.TRACE_PROPS_COMMENT_LABEL_ACTION).getText());
		//
		//m_comment
		//
		m_comment = new TormeLinRichTextBox();
		m_comment.Name = "m_comment";
		m_comment.Multiline = true;
		//
		//m_srcBox
		//
		m_srcBox = new GroupBox();
		m_srcBox.Name = "m_srcBox";
		if (m_srcItem == null)
		{
			m_srcBox.Text = UIUtils.getSafeText(Res.getString(ResIDs.TRACE_SOURCE_TITLE_BORDER));
			//
			//m_srcDescriptionLabel
			//
			m_srcDescriptionLabel = new Label();
			m_srcDescriptionLabel.Name = "m_srcDescriptionLabel";
			m_srcDescriptionLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.TRACE_PROPS_DESCRIPTION_LABEL_ACTION).getText());
			//
			//m_srcDescription
			//
			m_srcDescription = new Label();
			m_srcDescription.Name = "m_srcDescription";
			m_srcDescription.BorderStyle = BorderStyle.None;
			//
			//m_srcUrlLabel
			//
			m_srcUrlLabel = new Label();
			m_srcUrlLabel.Name = "m_srcUrlLabel";
			m_srcUrlLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.TRACE_PROPS_URL_LABEL_ACTION).getText());
			//
			//m_srcUrl
			//
			m_srcUrl = new TextBox();
			m_srcUrl.WordWrap = true;
			m_srcUrl.ReadOnly = true;
			m_srcUrl.Name = "m_srcUrl";
			m_srcUrl.BorderStyle = BorderStyle.None;

			m_srcBox.Controls.Add(m_srcDescriptionLabel);
			m_srcBox.Controls.Add(m_srcDescription);
			m_srcBox.Controls.Add(m_srcUrlLabel);
			m_srcBox.Controls.Add(m_srcUrl);
		}
		else
		{
			m_srcBox.Text = UIUtils.getSafeText(Res.getString(ResIDs.SOURCE_ITEM_TITLE_BORDER));
			//
			//m_srcViewLabel
			//
			m_srcViewLabel = new Label();
			m_srcViewLabel.Name = "m_srcViewLabel";
			m_srcViewLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.LINK_PROPS_VIEW_LABEL_ACTION).getText());
			//
			//m_srcView
			//
			m_srcView = new Label();
			m_srcView.Name = "m_srcView";
			if (m_srcItem is com.tormelin.Item)
			{
				//
				//m_srcFolderLabel
				//
				m_srcFolderLabel = new Label();
				m_srcFolderLabel.Name = "m_srcFolderLabel";
				m_srcFolderLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.LINK_PROPS_FOLDER_LABEL_ACTION).getText());
				//
				//m_srcFolder
				//
				m_srcFolder = new Label();
				m_srcFolder.Name = "m_srcFolder";

				m_srcBox.Controls.Add(m_srcFolderLabel);
				m_srcBox.Controls.Add(m_srcFolder);
			}
			//
			//m_srcItemTypeLabel
			//
			m_srcItemTypeLabel = new Label();
			m_srcItemTypeLabel.Name = "m_srcItemTypeLabel";
			m_srcItemTypeLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.LINK_PROPS_ITEM_TYPE_LABEL_ACTION).getText());
			//
			//m_srcItemType
			//
			m_srcItemType = new Label();
			m_srcItemType.Name = "m_srcItemType";
			//
			//m_srcDisplayNameLabel
			//
			m_srcDisplayNameLabel = new Label();
			m_srcDisplayNameLabel.Name = "m_srcDisplayNameLabel";
			m_srcDisplayNameLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.LINK_PROPS_ITEM_LABEL_ACTION).getText());
			//
			//m_srcDisplayName
			//
			m_srcDisplayName = new Label();
			m_srcDisplayName.Name = "m_srcDisplayName";
			//
			//m_srcVersionLabel
			//
			m_srcVersionLabel = new Label();
			m_srcVersionLabel.Name = "m_srcVersionLabel";
			m_srcVersionLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.LINK_PROPS_VERSION_LABEL_ACTION).getText());
			//
			//m_srcVersion
			//
			m_srcVersion = new TormeLinRichTextBox();
			m_srcVersion.Name = "m_srcVersion";
			//
			//m_srcPinBtn
			//
			m_srcPinBtn = new Button();
			m_srcPinBtn.Name = "m_srcPinBtn";
			m_srcPinBtn.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.LINK_PROP_DIALOG_PIN_SOURCE_BUTTON_ACTION).getText());
			m_srcPinBtn.Click += new System.EventHandler(this.pinSource);
			//
			//m_srcFloatBtn
			//
			m_srcFloatBtn = new Button();
			m_srcFloatBtn.Name = "m_srcFloatBtn";
			m_srcFloatBtn.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.LINK_PROP_DIALOG_FLOAT_SOURCE_BUTTON_ACTION).getText());
			m_srcFloatBtn.Click += new System.EventHandler(this.floatSource);

			m_srcBox.Controls.Add(m_srcViewLabel);
			m_srcBox.Controls.Add(m_srcView);	
			m_srcBox.Controls.Add(m_srcItemTypeLabel);
			m_srcBox.Controls.Add(m_srcItemType);
			m_srcBox.Controls.Add(m_srcDisplayNameLabel);
			m_srcBox.Controls.Add(m_srcDisplayName);
			m_srcBox.Controls.Add(m_srcVersionLabel);
			m_srcBox.Controls.Add(m_srcVersion);
			m_srcBox.Controls.Add(m_srcPinBtn);
			m_srcBox.Controls.Add(m_srcFloatBtn);
		}
		
		//
		//m_tgtBox
		//
		m_tgtBox = new GroupBox();
		m_tgtBox.Name = "m_tgtBox";
		
		if (m_tgtItem == null)
		{
			m_tgtBox.Text = UIUtils.getSafeText(Res.getString(ResIDs.TRACE_TARGET_TITLE_BORDER));
			//
			//m_tgtDescriptionLabel
			//
			m_tgtDescriptionLabel = new Label();
			m_tgtDescriptionLabel.Name = "m_tgtDescriptionLabel";
			m_tgtDescriptionLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.TRACE_PROPS_DESCRIPTION_LABEL_ACTION).getText());
			//
			//m_tgtDescription
			//
			m_tgtDescription = new Label();
			m_tgtDescription.Name = "m_tgtDescription";
			m_tgtDescription.BorderStyle = BorderStyle.None;
			//
			//m_tgtUrlLabel
			//
			m_tgtUrlLabel = new Label();
			m_tgtUrlLabel.Name = "m_tgtUrlLabel";
			m_tgtUrlLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.TRACE_PROPS_URL_LABEL_ACTION).getText());
			//
			//m_tgtUrl
			//
			m_tgtUrl = new TextBox();
			m_tgtUrl.WordWrap = true;
			m_tgtUrl.ReadOnly = true;
			m_tgtUrl.Name = "m_tgtUrl";
			m_tgtUrl.BorderStyle = BorderStyle.None;

			m_tgtBox.Controls.Add(m_tgtDescriptionLabel);
			m_tgtBox.Controls.Add(m_tgtDescription);
			m_tgtBox.Controls.Add(m_tgtUrlLabel);
			m_tgtBox.Controls.Add(m_tgtUrl);
		}
		else
		{
			m_tgtBox.Text = UIUtils.getSafeText(Res.getString(ResIDs.LINKED_TO_TARGER_TITLE_BORDER));
			//
			//m_tgtViewLabel
			//
			m_tgtViewLabel = new Label();
			m_tgtViewLabel.Name = "m_tgtViewLabel";
			m_tgtViewLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.LINK_PROPS_VIEW_LABEL_ACTION).getText());
			//
			//m_tgtView
			//
			m_tgtView = new Label();
			m_tgtView.Name = "m_tgtView";

			if (m_tgtItem is com.tormelin.Item)
			{
				//
				//m_tgtFolderLabel
				//
				m_tgtFolderLabel = new Label();
				m_tgtFolderLabel.Name = "m_tgtFolderLabel";
				m_tgtFolderLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.LINK_PROPS_FOLDER_LABEL_ACTION).getText());
				//
				//m_tgtFolder
				//
				m_tgtFolder = new Label();
				m_tgtFolder.Name = "m_tgtFolder";

				m_tgtBox.Controls.Add(m_tgtFolderLabel);
				m_tgtBox.Controls.Add(m_tgtFolder);
			}
			//
			//m_tgtItemTypeLabel
			//
			m_tgtItemTypeLabel = new Label();
			m_tgtItemTypeLabel.Name = "m_tgtItemTypeLabel";
			m_tgtItemTypeLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.LINK_PROPS_ITEM_TYPE_LABEL_ACTION).getText());
			//
			//m_tgtItemType
			//
			m_tgtItemType = new Label();
			m_tgtItemType.Name = "m_tgtItemType";
			//
			//m_tgtDisplayNameLabel
			//
			m_tgtDisplayNameLabel = new Label();
			m_tgtDisplayNameLabel.Name = "m_tgtDisplayNameLabel";
			m_tgtDisplayNameLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.LINK_PROPS_ITEM_LABEL_ACTION).getText());
			//
			//m_tgtDisplayName
			//
			m_tgtDisplayName = new Label();
			m_tgtDisplayName.Name = "m_tgtDisplayName";
			//
			//m_tgtVersionLabel
			//
			m_tgtVersionLabel = new Label();
			m_tgtVersionLabel.Name = "m_tgtVersionLabel";
			m_tgtVersionLabel.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.LINK_PROPS_VERSION_LABEL_ACTION).getText());
			//
			//m_tgtVersion
			//
			m_tgtVersion = new TormeLinRichTextBox();
			m_tgtVersion.Name = "m_tgtVersion";
			//
			//m_tgtPinBtn
			//
			m_tgtPinBtn = new Button();
			m_tgtPinBtn.Name = "m_tgtPinBtn";
			m_tgtPinBtn.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.LINK_PROP_DIALOG_PIN_SOURCE_BUTTON_ACTION).getText());
			m_tgtPinBtn.Click += new System.EventHandler(this.pinTarget);
			//
			//m_tgtFloatBtn
			//
			m_tgtFloatBtn = new Button();
			m_tgtFloatBtn.Name = "m_tgtFloatBtn";
			m_tgtFloatBtn.Text = UIUtils.getSafeText(Res.getActionInfo(ResIDs.LINK_PROP_DIALOG_FLOAT_SOURCE_BUTTON_ACTION).getText());
			m_tgtFloatBtn.Click += new System.EventHandler(this.floatTarget);

			m_tgtBox.Controls.Add(m_tgtViewLabel);
			m_tgtBox.Controls.Add(m_tgtView);	
			m_tgtBox.Controls.Add(m_tgtItemTypeLabel);
			m_tgtBox.Controls.Add(m_tgtItemType);
			m_tgtBox.Controls.Add(m_tgtDisplayNameLabel);
			m_tgtBox.Controls.Add(m_tgtDisplayName);
			m_tgtBox.Controls.Add(m_tgtVersionLabel);
			m_tgtBox.Controls.Add(m_tgtVersion);
			m_tgtBox.Controls.Add(m_tgtPinBtn);
			m_tgtBox.Controls.Add(m_tgtFloatBtn);
		}

		m_srcBox.SuspendLayout();
		m_tgtBox.SuspendLayout();
		//
		//TracePropertiesComponent
		//
		this.Controls.Add(m_createdByLabel);
		this.Controls.Add(m_createdBy);
		this.Controls.Add(m_createdTimeLabel);
		this.Controls.Add(m_createdTime);
		m_descAndCmt.Controls.Add(m_description);
		m_descAndCmt.Controls.Add(m_comment);
		m_descAndCmtLabels.Controls.Add(m_descriptionLabel);
		m_descAndCmtLabels.Controls.Add(m_commentLabel);
		this.Controls.Add(m_descAndCmtLabels);
		this.Controls.Add(m_descAndCmt);
		if (m_traceTypeCombo != null)
		{
			this.Controls.Add(m_traceTypeLabel);
			this.Controls.Add(m_traceTypeCombo);
		}
		this.Controls.Add(m_srcBox);
		this.Controls.Add(m_tgtBox);
		this.Name = "TracePropertiesComponent";
		this.Size = new System.Drawing.Size(400, 550);
		m_srcBox.ResumeLayout(false);
		m_tgtBox.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	
	/// <summary>
	/// Makes a new FormLayoutEngine for each call, gives it the constraint string and calls
	/// SetEnabled(control, true). The names in the string match the Name values set in
	/// InitializeComponent.
	/// </summary>
	private void  layoutControl(System.Windows.Forms.Control control, System.String constraints)
	{
		FormLayoutEngine layout = new FormLayoutEngine();
		layout.setConstraints(constraints);
		layout.SetEnabled(control, true);
	}

	/// <summary>
	/// Order matters: build the controls, lay them out, set the tab order, then store the trace and
	/// fill in the values. m_trace must be set before isReadOnly is called, because isReadOnly
	/// returns true while m_trace is null.
	/// </summary>
	public TracePropertiesComponent(com.tormelin.Trace trace)
	{
		InitializeComponent(trace);
		
		layoutControl(m_descAndCmtLabels, "m_descriptionLabel.top=form.top, m_descriptionLabel.left=form.left,"
				+ "m_descriptionLabel.bottom=m_commentLabel.top-6,"
				+ "m_commentLabel.top=form.50%, m_commentLabel.left=form.left,"
				+ "m_commentLabel.bottom=form.bottom");
		
		layoutControl(m_descAndCmt, "m_description.top=form.top, "
				+ "m_description.left=form.left, m_description.right=form.right,"
				+ "m_description.bottom=m_comment.top-6,"
				+ "m_comment.top=form.50%, m_comment.left=form.left, m_comment.right=form.right,"
				+ "m_comment.bottom=form.bottom");
		if (m_srcItem == null)
		{
			// The result of largestLength is spliced in as the element whose right edge plus 3
			// starts the value column, so each value sits right of the label column.
			System.String len = UIUtils.largestLength(new System.Windows.Forms.Control[]{m_srcDescriptionLabel, m_srcUrlLabel});
			layoutControl(m_srcBox, "m_srcDescriptionLabel.top=form.top+18," +
				"m_srcDescriptionLabel.left=form.left+6,m_srcDescription.top=m_srcDescriptionLabel.top,"
				+ "m_srcDescription.left="+len+".right+3," 
				+ "m_srcUrlLabel.top=m_srcDescriptionLabel.bottom+6,m_srcUrlLabel.left=m_srcDescriptionLabel.left," 
				+ "m_srcUrl.top=m_srcUrlLabel.top,m_srcUrl.left="+len+".right+3,m_srcUrl.right=form.right-6,m_srcUrlLabel.bottom=m_srcUrl.bottom");
		}
		else
		{
			// m_srcFolderLabel is null here when the source is not an Item.
			System.String len = UIUtils.largestLength(new System.Windows.Forms.Control[]{m_srcViewLabel, 
				m_srcFolderLabel, m_srcItemTypeLabel, m_srcDisplayNameLabel, m_srcVersionLabel});
			// Stacks the rows 6 pixels apart, starting 18 below the box top. Pin and float sit on
			// the version row, each 6 to the right of the control before it. The folder
			// constraints are included even when no folder controls were created.
			layoutControl(m_srcBox, "m_srcViewLabel.top=form.top+18," +
				"m_srcViewLabel.left=form.left+6,m_srcView.top=m_srcViewLabel.top,"
				+ "m_srcView.left="+len+".right+3," 
				+ "m_srcFolderLabel.top=m_srcViewLabel.bottom+6,m_srcFolderLabel.left=m_srcViewLabel.left," 
				+ "m_srcFolder.top=m_srcFolderLabel.top,m_srcFolder.left="+len+".right+3," 
				+ "m_srcItemTypeLabel.top=m_srcFolderLabel.bottom+6,m_srcItemTypeLabel.left=m_srcViewLabel.left," 
				+ "m_srcItemType.top=m_srcItemTypeLabel.top,m_srcItemType.left="+len+".right+3," 
				+ "m_srcDisplayNameLabel.top=m_srcItemTypeLabel.bottom+6,m_srcDisplayNameLabel.left=m_srcViewLabel.left," 
				+ "m_srcDisplayName.top=m_srcDisplayNameLabel.top,m_srcDisplayName.left="+len+".right+3," 
				+ "m_srcVersionLabel.top=m_srcDisplayNameLabel.bottom+6,m_srcVersionLabel.left=m_srcViewLabel.left," 
				+ "m_srcVersion.top=m_srcVersionLabel.top,m_srcVersion.left="+len+".right+3," 
				+ "m_srcPinBtn.top=m_srcVersionLabel.top,m_srcPinBtn.left=m_srcVersion.right+6,m_srcPinBtn.bottom=m_srcVersion.bottom,"
				+ "m_srcFloatBtn.top=m_srcVersionLabel.top,m_srcFloatBtn.left=m_srcPinBtn.right+6,"
				+ "m_srcFloatBtn.bottom=m_srcPinBtn.bottom," 
				+ "m_srcVersionLabel.bottom=m_srcVersion.bottom");
		}

		if (m_tgtItem == null)
		{
			System.String len = UIUtils.largestLength(new System.Windows.Forms.Control[]{
				m_tgtDescriptionLabel, m_tgtUrlLabel});
			layoutControl(m_tgtBox, "m_tgtDescriptionLabel.top=form.top+18," +
				"m_tgtDescriptionLabel.left=form.left+6,m_tgtDescription.top=m_tgtDescriptionLabel.top,"
				+ "m_tgtDescription.left="+len+".right+3," 
				+ "m_tgtUrlLabel.top=m_tgtDescriptionLabel.bottom+6,m_tgtUrlLabel.left=m_tgtDescriptionLabel.left," 
				+ "m_tgtUrl.top=m_tgtUrlLabel.top,m_tgtUrl.left="+len+".right+3,m_tgtUrl.right=form.right-6,m_tgtUrlLabel.bottom=m_tgtUrl.bottom");
		}
		else
		{
			System.String len = UIUtils.largestLength(new System.Windows.Forms.Control[]{m_tgtViewLabel, m_tgtFolderLabel, m_tgtItemTypeLabel, m_tgtDisplayNameLabel, m_tgtVersionLabel});
			layoutControl(m_tgtBox, "m_tgtViewLabel.top=form.top+18," +
				"m_tgtViewLabel.left=form.left+6,m_tgtView.top=m_tgtViewLabel.top,"
				+ "m_tgtView.left="+len+".right+3," 
				+ "m_tgtFolderLabel.top=m_tgtViewLabel.bottom+6,m_tgtFolderLabel.left=m_tgtViewLabel.left," 
				+ "m_tgtFolder.top=m_tgtFolderLabel.top,m_tgtFolder.left="+len+".right+3," 
				+ "m_tgtItemTypeLabel.top=m_tgtFolderLabel.bottom+6,m_tgtItemTypeLabel.left=m_tgtViewLabel.left," 
				+ "m_tgtItemType.top=m_tgtItemTypeLabel.top,m_tgtItemType.left="+len+".right+3," 
				+ "m_tgtDisplayNameLabel.top=m_tgtItemTypeLabel.bottom+6,m_tgtDisplayNameLabel.left=m_tgtViewLabel.left," 
				+ "m_tgtDisplayName.top=m_tgtDisplayNameLabel.top,m_tgtDisplayName.left="+len+".right+3," 
				+ "m_tgtVersionLabel.top=m_tgtDisplayNameLabel.bottom+6,m_tgtVersionLabel.left=m_tgtViewLabel.left," 
				+ "m_tgtVersion.top=m_tgtVersionLabel.top,m_tgtVersion.left="+len+".right+3," 
				+ "m_tgtPinBtn.top=m_tgtVersionLabel.top,m_tgtPinBtn.left=m_tgtVersion.right+6,"
				+ "m_tgtPinBtn.bottom=m_tgtVersion.bottom,"
				+ "m_tgtFloatBtn.top=m_tgtVersionLabel.top,m_tgtFloatBtn.left=m_tgtPinBtn.right+6,m_tgtFloatBtn.bottom=m_tgtPinBtn.bottom," 
				+ "m_tgtVersionLabel.bottom=m_tgtVersion.bottom");
		}
		// m_traceTypeLabel is null when the trace type has no "Type" property.
		String len2 = UIUtils.largestLength(new System.Windows.Forms.Control[]{m_createdByLabel, m_createdTimeLabel, m_descriptionLabel, m_traceTypeLabel});
		// The description and comment panels end 6 above the type combo when it exists, and 6
		// above m_srcBox otherwise. For example, with no combo the string carries
		// "m_descAndCmt.bottom=m_srcBox.top-6". The source box sits 6 above the target box, and
		// the target box reaches the form bottom.
		layoutControl(this, "m_createdByLabel.left=form.left,m_createdByLabel.top=form.top,m_createdBy.left="+len2+".right+3,"
				+ "m_createdBy.top=m_createdByLabel.top," +
				"m_createdTimeLabel.left=form.left,m_createdTimeLabel.top=m_createdBy.bottom+6," +
				"m_createdTime.left="+len2+".right+3,m_createdTime.top=m_createdTimeLabel.top," +
				"m_descandCmtLabels.left=form.left,m_descAndCmtLabels.top=m_createdTime.bottom+6,"
				+ "m_descAndCmt.left="+len2+".right+3,m_descAndCmt.top=m_createdTime.bottom+6,"
				+ "m_descAndCmt.right=form.right," +
				((m_traceTypeCombo == null) ? TracePropertiesComponent.EMPTY : 
				"m_traceTypeLabel.left=form.left,m_traceTypeLabel.bottom=m_srcBox.top-6, "
				+ "m_traceTypeCombo.bottom=m_srcBox.top-6,m_traceTypeCombo.left="+len2+".right+3,") 
				+ "m_descAndCmt.bottom=" + ((m_traceTypeCombo == null) ? "m_srcBox" : "m_traceTypeCombo") + ".top-6," +
				"m_descAndCmtLabels.bottom=" + ((m_traceTypeCombo == null) ? "m_srcBox" : "m_traceTypeCombo") + ".top-6," +
				"m_srcBox.left=form.left,m_srcBox.right=form.right,m_srcBox.bottom=m_tgtBox.top-6," +
				"m_tgtBox.left=form.left,m_tgtBox.right=form.right,m_tgtBox.bottom=form.bottom");

		TabOrder.setTabOrder("m_createdByLabel, m_createdBy, m_createdTimeLabel, m_createdTime, m_descAndCmt, m_srcBox, m_tgtBox", this);
		
		m_trace = trace;
		

		m_createdBy.Text = m_trace.getCreatedBy().getName();
		m_createdTime.Text = com.elrevia.tormelin.gui.model.SDKDisplayNames.getTimeDisplay(m_trace.getCreatedTime());
		m_description.Text = m_trace.getDescription();
		m_comment.Text = m_trace.getComment();
		// Description and comment become editable only when isReadOnly finds nothing that blocks
		// editing.
		bool viewIsReadOnly = isReadOnly();
		m_description.ReadOnly = viewIsReadOnly;
		m_comment.ReadOnly = viewIsReadOnly;
		// The trace type can be changed only while the trace is new.
		if (m_traceTypeCombo != null)
			m_traceTypeCombo.Enabled = trace.isNew();

		com.tormelin.LinkValue source = m_trace.getSource();
		if (m_srcItem == null)
		{
			m_srcDescription.Text = source.getDescription();
			m_srcUrl.Text = source.getURL();
		}
		else
		{
			m_srcView.Text = m_srcItem.getView().getName();
			if (m_srcItem is com.tormelin.Item)
				m_srcFolder.Text = ((com.tormelin.Item)m_srcItem).getParentFolderName();
			m_srcItemType.Text = m_srcItem.getType().getDisplayName();
			String descriptor = (String)com.elrevia.tormelin.gui.model.SDKDisplayNames.getItemPrimaryDescriptor(m_srcItem);
			m_srcDisplayName.Text = descriptor;
			// For a pinned source, m_srcPin keeps the pinned version and the version box shows its
			// dot notation. m_srcItem is swapped for the view's member with the same type and
			// VMID.
			if (source.isPinned())
			{
				m_srcPin = m_srcItem;
				m_srcItem = m_srcItem.getView().findViewMember(m_srcItem.getType(), m_srcItem.getVMID());
				m_srcVersion.Text = m_srcPin.getDotNotation().ToString();
			}
			else
			{
				// A floating source shows the floating text instead of a version number.
				m_srcVersion.Text = com.elrevia.tormelin.gui.model.Res.getString(com.elrevia.tormelin.gui.model.ResIDs.LINK_PROPERTIES_FLOATING_VALUE);
			}
		}

		com.tormelin.LinkValue target = m_trace.getTarget();
		if (m_tgtItem == null)
		{
			m_tgtDescription.Text = target.getDescription();
			m_tgtUrl.Text = target.getURL();
		}
		else
		{
			m_tgtView.Text = m_tgtItem.getView().getName();
			if (m_tgtItem is com.tormelin.Item)
				m_tgtFolder.Text = ((com.tormelin.Item)m_tgtItem).getParentFolderName();
			m_tgtItemType.Text = m_tgtItem.getType().getDisplayName();
			String descriptor = (String)com.elrevia.tormelin.gui.model.SDKDisplayNames.getItemPrimaryDescriptor(m_tgtItem);
			m_tgtDisplayName.Text = descriptor;
			if (target.isPinned())
			{
				m_tgtPin = m_tgtItem;
				m_tgtItem = m_tgtItem.getView().findViewMember(m_tgtItem.getType(), m_tgtItem.getVMID());
				m_tgtVersion.Text = m_tgtPin.getDotNotation().ToString();
			}
			else
			{
				m_tgtVersion.Text = com.elrevia.tormelin.gui.model.Res.getString(com.elrevia.tormelin.gui.model.ResIDs.LINK_PROPERTIES_FLOATING_VALUE);
			}
		}
		// Runs layout again now that the labels hold their text.
		m_tgtBox.PerformLayout();
		m_srcBox.PerformLayout();
		this.PerformLayout();
		
		// Enables each float button only when that end is pinned.
		setEnablement();
	}

	/// <summary>
	/// Returns null for a null or empty list, on cancel, or when the user selects anything other
	/// than exactly one version. The history view is seeded with the list's first entry.
	/// </summary>
	private com.tormelin.ViewMember selectFromHistory(
		com.elrevia.tormelin.gui.model.ViewMemberList historyList)
	{
		if (historyList == null || (historyList.size() == 0))
			return null;

		HistoryComponent historyComponent = new HistoryComponent();
		historyComponent.setItem(historyList.getAt(0));
		OkCancelDialog dialog = new OkCancelDialog(Res.getString(ResIDs.SELECT_VERSION_DIALOG_TITLE));
		dialog.addCenterControl(historyComponent);
		dialog.ShowDialog(this);
		if (dialog.getIsOK())
		{
			com.elrevia.tormelin.gui.model.IViewMembers memberList = historyComponent.getSelectedItems();
			if (memberList.size() == 1)
			{
				return memberList.getAt(0);
			}
		}
		
		return null;
	}

	/// <summary>
	/// Only fires for a linked source, so m_srcItem is set here. A dialog that returns no version
	/// leaves the pin and text unchanged.
	/// </summary>
	private void  pinSource(System.Object sender, System.EventArgs e)
	{
		if (m_srcHistory == null)
			m_srcHistory = new com.elrevia.tormelin.gui.model.ViewMemberList(m_srcItem.getHistory());
		com.tormelin.ViewMember vm = selectFromHistory(m_srcHistory);
		if (vm != null)
		{
			m_srcPin = vm;
			m_srcVersion.Text = vm.getDotNotation().ToString();
			setEnablement();
		}
	}
	/// <summary>
	/// Same as pinSource, for the target end.
	/// </summary>
	private void  pinTarget(System.Object sender, System.EventArgs e)
	{
		if (m_tgtHistory == null)
			m_tgtHistory = new com.elrevia.tormelin.gui.model.ViewMemberList(m_tgtItem.getHistory());
		com.tormelin.ViewMember vm = selectFromHistory(m_tgtHistory);
		if (vm != null)
		{
			m_tgtPin = vm;
			m_tgtVersion.Text = vm.getDotNotation().ToString();
			setEnablement();
		}
	}
	/// <summary>
	/// Clearing the pin makes updateTrace unpin the source whenever m_srcOrigVersion is non-null.
	/// </summary>
	private void  floatSource(System.Object sender, System.EventArgs e)
	{
		m_srcPin = null;
		m_srcVersion.Text = com.elrevia.tormelin.gui.model.Res.getString(com.elrevia.tormelin.gui.model.ResIDs.LINK_PROPERTIES_FLOATING_VALUE);
		setEnablement();
	}
	private void  floatTarget(System.Object sender, System.EventArgs e)
	{
		m_tgtPin = null;
		m_tgtVersion.Text = com.elrevia.tormelin.gui.model.Res.getString(com.elrevia.tormelin.gui.model.ResIDs.LINK_PROPERTIES_FLOATING_VALUE);
		setEnablement();
	}

	/// <summary>
	/// The float buttons exist only for linked ends, hence the null checks.
	/// </summary>
	private void  setEnablement()
	{
		if (m_srcFloatBtn != null)
			m_srcFloatBtn.Enabled = (m_srcPin != null);
		if (m_tgtFloatBtn != null)
			m_tgtFloatBtn.Enabled = (m_tgtPin != null);
	}
	
	/**
	 * Saves the properties in this component to the trace.
	 * If any were modified, returns true.
	 */
	public virtual bool updateTrace()
	{
		System.String newDescription = m_description.Text;
		System.String newComment = m_comment.Text;
		bool changed = false;

		// isCRLFEqual decides whether the description counts as edited.
		if (!com.elrevia.tormelin.gui.model.SDKDisplayNames.isCRLFEqual(m_trace.getDescription(), newDescription))
		{
			m_trace.setDescription(newDescription);
			changed = true;
		}

		// A comment edit is tracked apart from the other edits and never sets changed by itself.
		bool commentChanged = false;
		if (!com.elrevia.tormelin.gui.model.SDKDisplayNames.isCRLFEqual(m_trace.getComment(), newComment))
			commentChanged = true;


		// Three cases against the captured version. If there was no original version and there is
		// now a pin, the new pin is set. If there was an original version and there is no pin now,
		// the end unpins to m_srcItem. If both exist but their dot notations differ, the end
		// re-pins to the new version.
		if (m_srcOrigVersion == null && m_srcPin != null)
		{
			m_trace.setSource(m_srcPin);
			m_trace.pinSource();
			changed = true;
		}
		if (m_srcOrigVersion != null && m_srcPin == null)
		{
			m_trace.setSource(m_srcItem);
			m_trace.unpinSource();
			changed = true;
		}
		if (m_srcOrigVersion != null && m_srcPin != null && !m_srcOrigVersion.Equals(m_srcPin.getDotNotation().ToString()))
		{
			m_trace.setSource(m_srcPin);
			m_trace.pinSource();
			changed = true;
		}

		// Same three cases as the source, for the target end.
		if (m_tgtOrigVersion == null && m_tgtPin != null)
		{
			m_trace.setTarget(m_tgtPin);
			m_trace.pinTarget();
			changed = true;
		}
		if (m_tgtOrigVersion != null && m_tgtPin == null)
		{
			m_trace.setTarget(m_tgtItem);
			m_trace.unpinTarget();
			changed = true;
		}
		if (m_tgtOrigVersion != null && m_tgtPin != null && !m_tgtOrigVersion.Equals(m_tgtPin.getDotNotation().ToString()))
		{
			m_trace.setTarget(m_tgtPin);
			m_trace.pinTarget();
			changed = true;
		}

		// If only the comment differs, this throws BasicClientException with the "comment not
		// saved" message before setComment runs, so the trace is left untouched.
		if (!changed)
		{
			if (commentChanged)
				throw new com.elrevia.tormelin.gui.model.BasicClientException(Res.getString(ResIDs.ITEM_EDITOR_COMMENT_NOT_SAVED_WARNING_MSG));
		}
		// The comment is written only together with another change, and update() is called only
		// when changed is true.
		if (commentChanged)
			m_trace.setComment(newComment);

		if (changed)
			m_trace.update();
		return changed;
	}

	public virtual bool isReadOnly()
	{
		// Read-only if there is no trace, the trace is read-only, it has no view, either end is a
		// restricted type, the view is read-only, or the view's configuration is not the tip.
		if (m_trace == null || m_trace.isReadOnly())
			return true;
		com.tormelin.View view = m_trace.getView();
		if (view == null)
			return true;
		if (com.elrevia.tormelin.gui.model.SDKTypeUtils.isRestrictedType(m_trace.getSource()))
			return true;
		if (com.elrevia.tormelin.gui.model.SDKTypeUtils.isRestrictedType(m_trace.getTarget()))
			return true;
		return view.isReadOnly() || !view.getConfiguration().isTip();
	}

	/// <summary>
	/// A null item counts as external. Otherwise the item is external when its server's repository
	/// ID differs from the trace's server's repository ID.
	/// </summary>
	private bool isExternal(com.tormelin.ViewMember item)
	{
		bool isExternal = true;
		if (item == null)
			return true;
		com.tormelin.util.GUID myRepoID = m_trace.getServer().getRepositoryID();
		return !(item.getServer().getRepositoryID().Equals(myRepoID)) == isExternal;
	}

	/**
	 * Gets the dialog title.
	 */
	public virtual System.String getDialogTitle()
	{
		// Uses the trace titles when either end is external, which includes any end that is not a
		// linked item, and the link titles otherwise. Each comes in a read-only and an editable
		// form.
		if (isExternal(m_srcItem) || isExternal(m_tgtItem))
		{
			if (isReadOnly())
			{
				return Res.getString(ResIDs.TRACE_PROPERTIES_READ_ONLY_DIALOG_TITLE);
			}
			else
			{
				return Res.getString(ResIDs.TRACE_PROPERTIES_DIALOG_TITLE);
			}
		}
		else
		{
			if (isReadOnly())
			{
				return Res.getString(ResIDs.LINK_PROPERTIES_READ_ONLY_DIALOG_TITLE);
			}
			else
			{
				return Res.getString(ResIDs.LINK_PROPERTIES_DIALOG_TITLE);
			}
		}
	}
}
}
