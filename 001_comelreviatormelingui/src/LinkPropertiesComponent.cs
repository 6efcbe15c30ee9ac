/*
 * Shows a link's creator, creation time, comment and source and target endpoints, and lets the
 * user edit the comment and set each endpoint to float or to a version pinned from its history.
 * setLink loads a link and resets all pending choices, the pin and float handlers change the
 * per-endpoint state fields, and updateLink passes that state with the comment text to
 * LinkPropertiesModel. isReadOnly gates the dialog title and every editable control through
 * fixEnablement. The constructor must run its constraint layouts before setLink, whose
 * PerformLayout calls apply them.
 */
#pragma warning disable 1591

namespace com.elrevia.tormelin.gui
{
	using System;
	using com.elrevia.tormelin;
	using com.elrevia.tormelin.gui.model;
	using com.elrevia.tormelin.gui.model.action;
	using com.tormelin;
	using System.Drawing;
	using System.Windows.Forms;
	
	/// <summary> A UI component for viewing Link properties. That is, this class
	/// can used to view and modify the properties of a link.
	/// </summary>
	public class LinkPropertiesComponent : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Picks the read-only title whenever isReadOnly reports true, so callers should ask for
		/// the title after setLink.
		/// </summary>
		virtual public System.String getDialogTitle()
		{
			if (isReadOnly())
				return Res.getString(ResIDs.LINK_PROPERTIES_READ_ONLY_DIALOG_TITLE);

			return Res.getString(ResIDs.LINK_PROPERTIES_DIALOG_TITLE);
		}
		/// <summary> Returns 'true' if the link's information cannot be updated,
		/// otherwise returns 'false' (default).
		/// </summary>
		virtual public bool isReadOnly()
		{
			// With no link yet, the component counts as read-only.
			if (m_link == null)
				return true;
			
			com.tormelin.View view = m_link.getView();
			if (view == null)
				return true;
			
			// Equivalent to view.isReadOnly() || !isTip(): the link is editable only in a writable
			// view whose configuration is the tip.
			return !(!view.isReadOnly() && view.getConfiguration().isTip());
		}
		/// <summary>
		/// Initial text for labels that setLink fills in later.
		/// </summary>
		private const System.String EMPTY = "";
		
		private com.tormelin.Link m_link;
		
		private TormeLinRichTextBox m_comment;
		private TormeLinRichTextBox m_sourceInfo;
		private TormeLinRichTextBox m_targetInfo;
		
		private System.Windows.Forms.Button m_floatSourceBtn;
		private System.Windows.Forms.Button m_floatTargetBtn;
		private System.Windows.Forms.Button m_pinSourceBtn;
		private System.Windows.Forms.Button m_pinTargetBtn;
		
		private System.Windows.Forms.GroupBox m_srcBox;
		private System.Windows.Forms.GroupBox m_tgtBox;
		
		private System.Windows.Forms.Label m_createdByLabel;
		private System.Windows.Forms.Label m_createdTimeLabel;
		private System.Windows.Forms.Label m_commentLabel;
		private System.Windows.Forms.Label m_parentViewNameLabel;
		private System.Windows.Forms.Label m_parentFolderNameLabel;
		private System.Windows.Forms.Label m_parentTypeNameLabel;
		private System.Windows.Forms.Label m_parentDescriptorLabel;
		private System.Windows.Forms.Label m_childViewNameLabel;
		private System.Windows.Forms.Label m_childFolderNameLabel;
		private System.Windows.Forms.Label m_childTypeNameLabel;
		private System.Windows.Forms.Label m_childDescriptorLabel;
		private System.Windows.Forms.Label m_srcViewLabel;
		private System.Windows.Forms.Label m_srcFolderLabel;
		private System.Windows.Forms.Label m_srcItemTypeLabel;
		private System.Windows.Forms.Label m_srcItemLabel;
		private System.Windows.Forms.Label m_srcVersionLabel;
		private System.Windows.Forms.Label m_tgtViewLabel;
		private System.Windows.Forms.Label m_tgtFolderLabel;
	    private System.Windows.Forms.Label m_tgtItemTypeLabel;
        private System.Windows.Forms.Label m_tgtItemLabel;
		private System.Windows.Forms.Label m_tgtVersionLabel;
		
		/// <summary>
		/// True means the endpoint floats rather than being pinned; setLink seeds these from the
		/// link and the float and pin handlers overwrite them.
		/// </summary>
		private bool m_sourceFloat = false;
		private bool m_targetFloat = false;
		/// <summary>
		/// Version chosen by the user to pin the source endpoint to; null until a selection is
		/// made, and reset to null by setLink.
		/// </summary>
		private com.tormelin.ViewMember m_sourcePin = null;
		private com.tormelin.ViewMember m_targetPin = null;
		
		/// <summary>
		/// Source history, fetched on the first pin-source click and reused until setLink clears it
		/// for a new link.
		/// </summary>
		private com.elrevia.tormelin.gui.model.IViewMembers m_sourceHistory = null;
		
		/// <summary> Creates a new LinkPropertiesComponent.</summary>
		public LinkPropertiesComponent()
		{
			InitializeComponent();
			
			System.String maxWidth;
            // The returned string is spliced into the constraints below as a control name in
            // "<name>.right+3", so every value control starts 3 units right of the widest caption
            // label in the column.
            maxWidth = UIUtils.largestLength(new Control[] { this.m_srcViewLabel, this.m_srcFolderLabel, this.m_srcItemTypeLabel, this.m_srcItemLabel, this.m_srcVersionLabel, });

			// Each row's caption sits 6 below the previous row and its value aligns to the
			// caption's top; the pin and float buttons chain to the right of the version text and
			// take its top and bottom.
			layoutControl(m_srcBox, "m_srcViewLabel.top=form.top+18,m_srcViewLabel.left=form.left+6,m_parentViewNameLabel.top=m_srcViewLabel.top,m_parentViewNameLabel.left=" + maxWidth + ".right+3," +
				"m_srcFolderLabel.top=m_srcViewLabel.bottom+6,m_srcFolderLabel.left=m_srcViewLabel.left,m_parentFolderNameLabel.top=m_srcFolderLabel.top,m_parentFolderNameLabel.left=" + maxWidth + ".right+3," +
				"m_srcItemTypeLabel.top=m_srcFolderLabel.bottom+6,m_srcItemTypeLabel.left=m_srcViewLabel.left,m_parentTypeNameLabel.top=m_srcItemTypeLabel.top,m_parentTypeNameLabel.left=" + maxWidth + ".right+3," +
				"m_srcItemLabel.top=m_srcItemTypeLabel.bottom+6,m_srcItemLabel.left=m_srcViewLabel.left,m_parentDescriptorLabel.top=m_srcItemLabel.top,m_parentDescriptorLabel.left=" + maxWidth + ".right+3," +
				"m_srcVersionLabel.top=m_srcItemLabel.bottom+6,m_srcVersionLabel.left=m_srcViewLabel.left,m_sourceInfo.top=m_srcVersionLabel.top,m_sourceInfo.left=" + maxWidth + ".right+3," +
				"m_pinSourceBtn.top=m_sourceInfo.top,m_pinSourceBtn.left=m_sourceInfo.right+6,m_pinSourceBtn.bottom=m_sourceInfo.bottom," +
				"m_floatSourceBtn.top=m_pinSourceBtn.top,m_floatSourceBtn.left=m_pinSourceBtn.right+6,m_floatSourceBtn.bottom=m_pinSourceBtn.bottom," +
                "m_srcVersionLabel.bottom=m_sourceInfo.bottom");
			
            maxWidth = UIUtils.largestLength(new Control[] { this.m_tgtViewLabel, this.m_tgtFolderLabel, this.m_tgtItemTypeLabel, this.m_tgtItemLabel, this.m_tgtVersionLabel, });

			layoutControl(m_tgtBox, "m_tgtViewLabel.top=form.top+18,m_tgtViewLabel.left=form.left+6,m_childViewNameLabel.top=m_tgtViewLabel.top,m_childViewNameLabel.left=" + maxWidth + ".right+3," +
				"m_tgtFolderLabel.top=m_tgtViewLabel.bottom+6,m_tgtFolderLabel.left=m_tgtViewLabel.left,m_childFolderNameLabel.top=m_tgtFolderLabel.top,m_childFolderNameLabel.left=" + maxWidth + ".right+3," +
				"m_tgtItemTypeLabel.top=m_tgtFolderLabel.bottom+6,m_tgtItemTypeLabel.left=m_tgtViewLabel.left,m_childTypeNameLabel.top=m_tgtItemTypeLabel.top,m_childTypeNameLabel.left=" + maxWidth + ".right+3," +
				"m_tgtItemLabel.top=m_tgtItemTypeLabel.bottom+6,m_tgtItemLabel.left=m_tgtViewLabel.left,m_childDescriptorLabel.top=m_tgtItemLabel.top,m_childDescriptorLabel.left=" + maxWidth + ".right+3," +
				"m_tgtVersionLabel.top=m_tgtItemLabel.bottom+6,m_tgtVersionLabel.left=m_tgtViewLabel.left,m_targetInfo.top=m_tgtVersionLabel.top,m_targetInfo.left=" + maxWidth + ".right+3," +
				"m_pinTargetBtn.top=m_targetInfo.top,m_pinTargetBtn.left=m_targetInfo.right+6,m_pinTargetBtn.bottom=m_targetInfo.bottom," +
				"m_floatTargetBtn.top=m_pinTargetBtn.top,m_floatTargetBtn.left=m_pinTargetBtn.right+6,m_floatTargetBtn.bottom=m_pinTargetBtn.bottom," +
				"m_tgtVersionLabel.bottom=m_targetInfo.bottom");

			// The target box is anchored to the bottom of the form, the source box sits 6 above
			// it, and the comment box stretches from its label down to 6 above the source box, so
			// the comment absorbs spare height.
			layoutControl(this, "m_createdByLabel.left=form.left,m_createdByLabel.top=form.top,m_createdTimeLabel.left=form.left,m_createdTimeLabel.top=m_createdByLabel.bottom+6," +
				"m_commentLabel.left=form.left,m_commentLabel.top=m_createdTimeLabel.bottom+6,m_comment.left=m_commentLabel.right+3,m_comment.top=m_commentLabel.top,m_comment.right=form.right," +
				"m_tgtBox.left=form.left,m_tgtBox.right=form.right,m_tgtBox.bottom=form.bottom," +
				"m_srcBox.left=form.left,m_srcBox.right=form.right,m_srcBox.bottom=m_tgtBox.top-6,m_comment.bottom=m_srcBox.top-6");
			
			TabOrder.setTabOrder("m_createdByLabel, m_createdTimeLabel, m_commentLabel, m_comment, m_srcBox, m_tgtBox", this);

			// The endpoint info boxes are only written by code (setLink and the pin and float
			// handlers), never typed into.
			m_sourceInfo.set_ReadOnly(true, this);
			m_targetInfo.set_ReadOnly(true, this);
		}
		
		/// <summary> Updates the information for the specified link.</summary>
		/// <param name="link">the link to edit.
		/// </param>
		public virtual void  setLink(com.tormelin.Link link)
		{
			// link must not be null and must have a view, since its endpoints and view are
			// dereferenced below; pending pins and the cached history from any previous link are
			// discarded.
			m_link = link;
			m_sourcePin = null;
			m_targetPin = null;
			m_sourceHistory = null;
			
			m_sourceFloat = !m_link.getParentEndpoint().isPinned();
			m_targetFloat = !m_link.getChildEndpoint().isPinned();
			
			m_comment.Text = m_link.getComment();
			// With both pins null here, the info text reflects only the link's current pinned or
			// floating state.
			m_sourceInfo.Text = com.elrevia.tormelin.gui.model.LinkPropertiesModel.getSourceInfo(m_link, m_sourceFloat, m_sourcePin);
			m_targetInfo.Text = com.elrevia.tormelin.gui.model.LinkPropertiesModel.getTargetInfo(m_link, m_targetFloat, m_targetPin);
			
			com.tormelin.Server s = m_link.getView().getServer();
			ButtonFactory.configureLabel(m_createdByLabel, Res.getActionInfo(ResIDs.LINK_PROPS_DIALOG_CREATED_BY_FORMAT_LABEL_ACTION), new System.Object[] { m_link.getCreatedBy().getName() });
			ButtonFactory.configureLabel(m_createdTimeLabel, Res.getActionInfo(ResIDs.LINK_PROPS_DIALOG_CREATED_TIME_FORMAT_LABEL_ACTION), new System.Object[] { SDKDisplayNames.getTimeDisplay(m_link.getCreatedTime()) });
			
			m_parentViewNameLabel.Text = com.elrevia.tormelin.gui.model.LinkPropertiesModel.getViewName(m_link, m_link.getParentEndpoint(), false);
			m_parentFolderNameLabel.Text = com.elrevia.tormelin.gui.model.LinkPropertiesModel.getFolderName(m_link, m_link.getParentEndpoint(), false);
			m_parentTypeNameLabel.Text = com.elrevia.tormelin.gui.model.LinkPropertiesModel.getTypeName(m_link.getParentEndpoint());
			m_parentDescriptorLabel.Text = com.elrevia.tormelin.gui.model.LinkPropertiesModel.getItemDescriptor(m_link, m_link.getParentEndpoint());
			
			m_childViewNameLabel.Text = com.elrevia.tormelin.gui.model.LinkPropertiesModel.getViewName(m_link, m_link.getChildEndpoint(), false);
			m_childFolderNameLabel.Text = com.elrevia.tormelin.gui.model.LinkPropertiesModel.getFolderName(m_link, m_link.getChildEndpoint(), false);
			m_childTypeNameLabel.Text = com.elrevia.tormelin.gui.model.LinkPropertiesModel.getTypeName(m_link.getChildEndpoint());
			m_childDescriptorLabel.Text = com.elrevia.tormelin.gui.model.LinkPropertiesModel.getItemDescriptor(m_link, m_link.getChildEndpoint());

			// Runs after the float flags are set, because the float buttons' enablement depends on
			// them.
			fixEnablement();

			// The boxes are laid out before the outer control, whose constraints refer to the
			// boxes' edges.
			m_tgtBox.PerformLayout();
			m_srcBox.PerformLayout();
			this.PerformLayout();
		}
		
		public virtual com.tormelin.Link getLink()
		{
			return m_link;
		}
		public virtual System.String getComment()
		{
			return m_comment.Text;
		}
		public virtual bool isSourceFloating()
		{
			return m_sourceFloat;
		}
		public virtual bool isTargetFloating()
		{
			return m_targetFloat;
		}
		public virtual com.tormelin.ViewMember getSourcePin()
		{
			return m_sourcePin;
		}
		public virtual com.tormelin.ViewMember getTargetPin()
		{
			return m_targetPin;
		}
		
		
		/// <summary> Attempts to update the link with the current parameters.</summary>
		/// <returns> 'true' if the link was updated.
		/// </returns>
		public virtual bool updateLink()
		{
			// Hands over the edited comment and both endpoints' float flag and pin exactly as the
			// getters report them; nothing is sent to the model before this call.
			return com.elrevia.tormelin.gui.model.LinkPropertiesModel.updateLink(getLink(), getComment(), isSourceFloating(), getSourcePin(), isTargetFloating(), getTargetPin());
		}
		
		/// <summary> Fixes the enablement of the controls based on the link parameters (if the
		/// link is read-only, this method simple disables all connections).
		/// </summary>
		private void  fixEnablement()
		{
			System.Boolean readOnly = isReadOnly();

			// A float button is disabled once its endpoint floats, e.g. a floating source in an
			// editable view leaves the float-source button off and the pin-source button on.
			m_floatSourceBtn.Enabled = !(m_sourceFloat || readOnly);
			m_floatTargetBtn.Enabled = !(m_targetFloat || readOnly);
			
			// Pin buttons stay enabled whenever the link is editable, so a pinned endpoint can be
			// re-pinned to another version.
			m_pinSourceBtn.Enabled = !readOnly;
			m_pinTargetBtn.Enabled = !readOnly;

			m_comment.Enabled = !readOnly;
		}
		
		/// <summary> Pins the source link to the specific item.</summary>
		private void  pinSource(System.Object sender, System.EventArgs e)
		{
			if (m_sourceHistory == null)
				m_sourceHistory = com.elrevia.tormelin.gui.model.LinkPropertiesModel.getSourceHistory(m_link);
			
			// Cancelling or an empty history yields null and leaves the current float and pin
			// state untouched.
			com.tormelin.ViewMember selected = selectFromHistory(m_sourceHistory);
			if (null != selected)
			{
				// unpin the from item from the link
				m_sourceFloat = false;
				m_sourcePin = selected;
				// update the UI
				fixEnablement();
				m_sourceInfo.Text = com.elrevia.tormelin.gui.model.LinkPropertiesModel.getSourceInfo(m_link, m_sourceFloat, m_sourcePin);
			}
		}
		
		/// <summary> Pins the to target link to the specific item.</summary>
		private void  pinTarget(System.Object sender, System.EventArgs e)
		{
			// Unlike the source side, the target history is fetched again on every click.
			com.tormelin.ViewMember selected = selectFromHistory(com.elrevia.tormelin.gui.model.LinkPropertiesModel.getTargetHistory(m_link));
			if (null != selected)
			{
				// unpin the to item from the link
				m_targetFloat = false;
				m_targetPin = selected;
				// update the UI
				fixEnablement();
				m_targetInfo.Text = com.elrevia.tormelin.gui.model.LinkPropertiesModel.getTargetInfo(m_link, m_targetFloat, m_targetPin);
			}
		}
		
		/// <summary> Floats the source link to the tip.</summary> 
		private void  floatSource(System.Object sender, System.EventArgs e)
		{
			// m_sourcePin is left as it is; getSourceInfo and, later, updateLink receive it
			// together with the float flag.
			m_sourceFloat = true;
			// update the UI
			fixEnablement();
			m_sourceInfo.Text = com.elrevia.tormelin.gui.model.LinkPropertiesModel.getSourceInfo(m_link, m_sourceFloat, m_sourcePin);
		}
		
		/// <summary> Floats the target link to the tip. </summary>
		private void  floatTarget(System.Object sender, System.EventArgs e)
		{
			m_targetFloat = true;
			// update the UI
			fixEnablement();
			m_targetInfo.Text = com.elrevia.tormelin.gui.model.LinkPropertiesModel.getTargetInfo(m_link, m_targetFloat, m_targetPin);
		}
		
		/// <summary>
		/// Brings up a dialog asking the user to select a version from this history.
		/// Returns null if the user canceled the dialog for if there was no selection
		/// (generally should not happen.
		/// </summary>
		private com.tormelin.ViewMember selectFromHistory(com.elrevia.tormelin.gui.model.IViewMembers historyList)
		{
			// Returns without showing a dialog when there is nothing to choose from.
			if (historyList == null || historyList.size() == 0)
				return null;
			
			HistoryComponent historyComponent = new HistoryComponent();
			// The history view is seeded with the first entry of the list.
			historyComponent.setItem(historyList.getAt(0));
			
			OkCancelDialog dialog = new OkCancelDialog(Res.getString(ResIDs.SELECT_VERSION_DIALOG_TITLE));
			dialog.addCenterControl(historyComponent);
			dialog.ShowDialog(this);
			
			com.tormelin.ViewMember select = null;
			if (dialog.getIsOK())
			{
				com.elrevia.tormelin.gui.model.IViewMembers vms = historyComponent.getSelectedItems();
				// A result is returned only for OK with exactly one selected version; two or more
				// selections give null.
				if (vms.size() == 1) select = vms.getAt(0);
			}
			// Disposed on both the OK and the cancel path once the selection has been read.
			dialog.Dispose();
			
			return select;
		}
		
		/// <summary>
		/// Layout the specified control based on the specified constraints
		/// string.
		/// </summary>
		private void  layoutControl(System.Windows.Forms.Control control, System.String constraints)
		{
			// Each call builds its own engine, so the source box, target box and outer control
			// each keep separate constraints.
			FormLayoutEngine engine = new FormLayoutEngine();
			engine.setConstraints(constraints);
			engine.SetEnabled(control, true);
		}
		
		/// <summary>
		/// Creates every child control, gives caption labels right-aligned resource text and value
		/// labels left-aligned empty text, wires the four button click handlers, nests the endpoint
		/// controls in their group boxes, and sets a starting size of 400 by 430 with layout
		/// suspended throughout.
		/// </summary>
		private void  InitializeComponent()
		{
			this.m_createdByLabel = new System.Windows.Forms.Label();
			this.m_createdTimeLabel = new System.Windows.Forms.Label();
			this.m_commentLabel = new System.Windows.Forms.Label();
			
			this.m_parentViewNameLabel = new System.Windows.Forms.Label();
			this.m_parentFolderNameLabel = new System.Windows.Forms.Label();
			this.m_parentTypeNameLabel = new System.Windows.Forms.Label();
			this.m_parentDescriptorLabel = new System.Windows.Forms.Label();
			
			this.m_childViewNameLabel = new System.Windows.Forms.Label();
			this.m_childFolderNameLabel = new System.Windows.Forms.Label();
			this.m_childTypeNameLabel = new System.Windows.Forms.Label();
			this.m_childDescriptorLabel = new System.Windows.Forms.Label();
			
			this.m_srcViewLabel = new System.Windows.Forms.Label();
			this.m_srcFolderLabel = new System.Windows.Forms.Label();
			this.m_srcItemTypeLabel = new System.Windows.Forms.Label();
			this.m_srcItemLabel = new System.Windows.Forms.Label();
			this.m_srcVersionLabel = new System.Windows.Forms.Label();
			
			this.m_tgtViewLabel = new System.Windows.Forms.Label();
			this.m_tgtFolderLabel = new System.Windows.Forms.Label();
			this.m_tgtItemTypeLabel = new System.Windows.Forms.Label();
			this.m_tgtItemLabel = new System.Windows.Forms.Label();
			this.m_tgtVersionLabel = new System.Windows.Forms.Label();
			
			this.m_comment = new TormeLinRichTextBox();
			this.m_sourceInfo = new TormeLinRichTextBox();
			this.m_targetInfo = new TormeLinRichTextBox();
			
			this.m_floatSourceBtn = new System.Windows.Forms.Button();
			this.m_floatTargetBtn = new System.Windows.Forms.Button();
			this.m_pinSourceBtn = new System.Windows.Forms.Button();
			this.m_pinTargetBtn = new System.Windows.Forms.Button();
			
			this.m_srcBox = new System.Windows.Forms.GroupBox();
			this.m_tgtBox = new System.Windows.Forms.GroupBox();
			
			SuspendLayout();
			m_srcBox.SuspendLayout();
			m_tgtBox.SuspendLayout();
			
			// 
			// m_createdByLabel
			// 
			this.m_createdByLabel.Name = "m_createdByLabel";
			this.m_createdByLabel.Text = EMPTY;
			// 
			// m_createdTimeLabel
			// 
			this.m_createdTimeLabel.Name = "m_createdTimeLabel";
			this.m_createdTimeLabel.Text = EMPTY;
			// 
			// m_commentLabel
			// 
			this.m_commentLabel.Name = "m_commentLabel";
			this.m_commentLabel.Text = Res.getActionInfo(ResIDs.LINK_PROPS_COMMENT_LABEL_ACTION).getText();
			// 
			// m_parentViewNameLabel
			// 
			this.m_parentViewNameLabel.Name = "m_parentViewNameLabel";
			this.m_parentViewNameLabel.Text = EMPTY;
			this.m_parentViewNameLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// m_parentFolderNameLabel
			// 
			this.m_parentFolderNameLabel.Name = "m_parentFolderNameLabel";
			this.m_parentFolderNameLabel.Text = EMPTY;
			this.m_parentFolderNameLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// m_parentTypeNameLabel
			// 
			this.m_parentTypeNameLabel.Name = "m_parentTypeNameLabel";
			this.m_parentTypeNameLabel.Text = EMPTY;
			this.m_parentTypeNameLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// m_parentDescriptorLabel
			// 
			this.m_parentDescriptorLabel.Name = "m_parentDescriptorLabel";
			this.m_parentDescriptorLabel.Text = EMPTY;
			this.m_parentDescriptorLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// m_childViewNameLabel
			// 
			this.m_childViewNameLabel.Name = "m_childViewNameLabel";
			this.m_childViewNameLabel.Text = EMPTY;
			this.m_childViewNameLabel.TextAlign =ContentAlignment.MiddleLeft;
			// 
			// m_childFolderNameLabel
			// 
			this.m_childFolderNameLabel.Name = "m_childFolderNameLabel";
			this.m_childFolderNameLabel.Text = EMPTY;
			this.m_childFolderNameLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// m_childTypeNameLabel
			// 
			this.m_childTypeNameLabel.Name = "m_childTypeNameLabel";
			this.m_childTypeNameLabel.Text = EMPTY;
			this.m_childTypeNameLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// m_childDescriptorLabel
			// 
			this.m_childDescriptorLabel.Name = "m_childDescriptorLabel";
			this.m_childDescriptorLabel.Text = EMPTY;
			this.m_childDescriptorLabel.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// m_srcViewLabel
			// 
			this.m_srcViewLabel.Name = "m_srcViewLabel";
			this.m_srcViewLabel.Text = Res.getActionInfo(ResIDs.LINK_PROPS_VIEW_LABEL_ACTION).getText();
			this.m_srcViewLabel.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_srcFolderLabel
			// 
			this.m_srcFolderLabel.Name = "m_srcFolderLabel";
			this.m_srcFolderLabel.Text = Res.getActionInfo(ResIDs.LINK_PROPS_FOLDER_LABEL_ACTION).getText();
			this.m_srcFolderLabel.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_srcItemTypeLabel
			// 
			this.m_srcItemTypeLabel.Name = "m_srcItemTypeLabel";
			this.m_srcItemTypeLabel.Text = Res.getActionInfo(ResIDs.LINK_PROPS_ITEM_TYPE_LABEL_ACTION).getText();
			this.m_srcItemTypeLabel.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_srcItemLabel
			// 
			this.m_srcItemLabel.Name = "m_srcItemLabel";
			this.m_srcItemLabel.Text = Res.getActionInfo(ResIDs.LINK_PROPS_ITEM_LABEL_ACTION).getText();
			this.m_srcItemLabel.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_srcVersionLabel
			// 
			this.m_srcVersionLabel.Name = "m_srcVersionLabel";
			this.m_srcVersionLabel.Text = Res.getActionInfo(ResIDs.LINK_PROPS_VERSION_LABEL_ACTION).getText();
			this.m_srcVersionLabel.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_tgtViewLabel
			// 
			this.m_tgtViewLabel.Name = "m_tgtViewLabel";
			this.m_tgtViewLabel.Text = Res.getActionInfo(ResIDs.LINK_PROPS_VIEW_LABEL_ACTION).getText();
			this.m_tgtViewLabel.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_tgtFolderLabel
			// 
			this.m_tgtFolderLabel.Name = "m_tgtFolderLabel";
			this.m_tgtFolderLabel.Text = Res.getActionInfo(ResIDs.LINK_PROPS_FOLDER_LABEL_ACTION).getText();
			this.m_tgtFolderLabel.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_tgtItemTypeLabel
			// 
			this.m_tgtItemTypeLabel.Name = "m_tgtItemTypeLabel";
			this.m_tgtItemTypeLabel.Text = Res.getActionInfo(ResIDs.LINK_PROPS_ITEM_TYPE_LABEL_ACTION).getText();
			this.m_tgtItemTypeLabel.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_tgtItemLabel
			// 
			this.m_tgtItemLabel.Name = "m_tgtItemLabel";
			this.m_tgtItemLabel.Text = Res.getActionInfo(ResIDs.LINK_PROPS_ITEM_LABEL_ACTION).getText();
			this.m_tgtItemLabel.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_tgtVersionLabel
			// 
			this.m_tgtVersionLabel.Name = "m_tgtVersionLabel";
			this.m_tgtVersionLabel.Text = Res.getActionInfo(ResIDs.LINK_PROPS_VERSION_LABEL_ACTION).getText();
			this.m_tgtVersionLabel.TextAlign = ContentAlignment.MiddleRight;
			// 
			// m_comment
			// 
			this.m_comment.Name = "m_comment";
			this.m_comment.Multiline = true;
			// 
			// m_sourceInfo
			// 
			this.m_sourceInfo.Name = "m_sourceInfo";
			// 
			// m_targetInfo
			// 
			this.m_targetInfo.Name = "m_targetInfo";
			// 
			// m_floatSourceBtn
			// 
			this.m_floatSourceBtn.Name = "m_floatSourceBtn";
			this.m_floatSourceBtn.Text = Res.getActionInfo(ResIDs.LINK_PROP_DIALOG_FLOAT_SOURCE_BUTTON_ACTION).getText();
			this.m_floatSourceBtn.Click += new System.EventHandler(floatSource);
			// 
			// m_floatTargetBtn
			// 
			this.m_floatTargetBtn.Name = "m_floatTargetBtn";
			this.m_floatTargetBtn.Text = Res.getActionInfo(ResIDs.LINK_PROP_DIALOG_FLOAT_TARGET_BUTTON_ACTION).getText();
			this.m_floatTargetBtn.Click += new System.EventHandler(floatTarget);
			// 
			// m_pinSourceBtn
			// 
			this.m_pinSourceBtn.Name = "m_pinSourceBtn";
			this.m_pinSourceBtn.Text = Res.getActionInfo(ResIDs.LINK_PROP_DIALOG_PIN_SOURCE_BUTTON_ACTION).getText();
			this.m_pinSourceBtn.Click += new System.EventHandler(pinSource);
			// 
			// m_pinTargetBtn
			// 
			this.m_pinTargetBtn.Name = "m_pinTargetBtn";
			this.m_pinTargetBtn.Text = Res.getActionInfo(ResIDs.LINK_PROP_DIALOG_PIN_TARGET_BUTTON_ACTION).getText();
			this.m_pinTargetBtn.Click += new System.EventHandler(pinTarget);
			// 
			// m_srcBox
			// 
			this.m_srcBox.Name = "m_srcBox";
			this.m_srcBox.Text = Res.getString(ResIDs.SOURCE_ITEM_TITLE_BORDER);
			// 
			// m_tgtBox
			// 
			this.m_tgtBox.Name = "m_tgtBox";
			this.m_tgtBox.Text = Res.getString(ResIDs.LINKED_TO_TARGER_TITLE_BORDER);
			// 
			// m_srcBox
			// 
			m_srcBox.Controls.Add(this.m_parentViewNameLabel);
			m_srcBox.Controls.Add(this.m_parentFolderNameLabel);
			m_srcBox.Controls.Add(this.m_parentTypeNameLabel);
			m_srcBox.Controls.Add(this.m_parentDescriptorLabel);
			m_srcBox.Controls.Add(this.m_srcViewLabel);
			m_srcBox.Controls.Add(this.m_srcFolderLabel);
			m_srcBox.Controls.Add(this.m_srcItemTypeLabel);
			m_srcBox.Controls.Add(this.m_srcItemLabel);
			m_srcBox.Controls.Add(this.m_srcVersionLabel);
			m_srcBox.Controls.Add(this.m_sourceInfo);
			m_srcBox.Controls.Add(this.m_floatSourceBtn);
			m_srcBox.Controls.Add(this.m_pinSourceBtn);
			// 
			// m_tgtBox
			// 
			m_tgtBox.Controls.Add(this.m_childViewNameLabel);
			m_tgtBox.Controls.Add(this.m_childFolderNameLabel);
			m_tgtBox.Controls.Add(this.m_childTypeNameLabel);
			m_tgtBox.Controls.Add(this.m_childDescriptorLabel);
			m_tgtBox.Controls.Add(this.m_tgtViewLabel);
			m_tgtBox.Controls.Add(this.m_tgtFolderLabel);
			m_tgtBox.Controls.Add(this.m_tgtItemTypeLabel);
			m_tgtBox.Controls.Add(this.m_tgtItemLabel);
			m_tgtBox.Controls.Add(this.m_tgtVersionLabel);
			m_tgtBox.Controls.Add(this.m_targetInfo);
			m_tgtBox.Controls.Add(this.m_floatTargetBtn);
			m_tgtBox.Controls.Add(this.m_pinTargetBtn);
			// 
			// this
			// 
			Controls.Add(this.m_createdByLabel);
			Controls.Add(this.m_createdTimeLabel);
			Controls.Add(this.m_commentLabel);
			Controls.Add(this.m_comment);
			Controls.Add(this.m_srcBox);
			Controls.Add(this.m_tgtBox);
			this.Name = "LinkPropertiesComponent";
			this.Size = new Size(4*100, 5*86);
			m_srcBox.ResumeLayout(false);
			m_tgtBox.ResumeLayout(false);
			ResumeLayout(false);
		}

	}
}
