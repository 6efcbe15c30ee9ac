/*
 * Shows read-only labels describing what kind of view this is. For a view with a parent, it also
 * shows the branching default, the parent's full name and the parent configuration the view is
 * based on. setView is the entry point: it stores the view, clears the old children, rebuilds the
 * labels through InitializeComponent, and then lays them out with a constraint string. The layout
 * has four rows when a parent exists and a single type row otherwise. The private helpers turn
 * view and configuration flags into resource strings and look up label or promotion-state names by
 * ID in the parent view.
 */
namespace com.elrevia.tormelin.gui {
using System.Windows.Forms;
using System.ComponentModel;

using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;


using java.io;


public class ViewPropertiesTypeControl : FormLayoutPanel
{
	public ViewPropertiesTypeControl()
	{
	}

	public virtual void setView(com.tormelin.View view)
	{
		ViewPropertiesTypeControl control = this;
		// m_view must be set before InitializeComponent, which reads it to decide which labels to
		// create.
		m_view = view;
    	m_layout.SetEnabled(this, false);
		// Removing the existing children stops repeated setView calls from stacking a second set
		// of labels.
		control.Controls.Clear();
		InitializeComponent();
		if (m_view.getParentView() != null)
		{
			// Returns the name of the widest caption label, so every value label lines up 12
			// pixels right of it; for example, if parentLabel is widest, this gives
			// "type.left=parentLabel.right+12".
			System.String labels = UIUtils.largestLength(new System.Windows.Forms.Control[] {
				typeLabel, branchLabel, parentLabel, configLabel});
			setConstraints(
				"info.left=form.left+6, info.top=form.top+6, " +
				"typeLabel.left=form.left+6, typeLabel.top=info.bottom+12, " +
				"type.left=" + labels + ".right+12, type.top=info.bottom+12, " +
				"branchLabel.left=form.left+6, branchLabel.top=type.bottom+12, " +
				"branch.left=" + labels + ".right+12, branch.top=type.bottom+12, " +
				"parentLabel.left=form.left+6, parentLabel.top=branch.bottom+12, " +
				"parent.left=" + labels + ".right+12, parent.top=branch.bottom+12, " +
				"configLabel.left=form.left+6, configLabel.top=parent.bottom+12, " +
				"configType.left=" + labels + ".right+12, configType.top=parent.bottom+12, " +
				"config.left=configType.right+6, config.top=parent.bottom+12");
		}
		else
		{
			// Without a parent, only info, typeLabel and type exist, so the type value sits beside
			// its own label.
			setConstraints(
				"info.left=form.left+6, info.top=form.top+6, " +
				"typeLabel.left=form.left+6, typeLabel.top=info.bottom+12, " +
				"type.left=typeLabel.right+12, type.top=info.bottom+12");
		}
	}

	// <summary>
	// This method is called from the constructor to initialize the GUI.  Any changes to this
	// method use the Form Designer, so don't modify this method using the code editor.
	// </summary>

	public virtual void InitializeComponent()
	{
		ViewPropertiesTypeControl control = this;
		control.SuspendLayout();
		System.Windows.Forms.Label info = new System.Windows.Forms.Label();
		info.Text = Res.getActionInfo(ResIDs.VIEW_TYPE_INFO_LABEL_ACTION).getText();
		info.Name = "info";

		typeLabel = new System.Windows.Forms.Label();
		typeLabel.Text = Res.getActionInfo(ResIDs.VIEW_TYPE_TYPE_LABEL_ACTION).getText();
		typeLabel.Name = "typeLabel";

		System.Windows.Forms.Label type = new System.Windows.Forms.Label();
		type.Text = control.getViewType();
		type.Name = "type";

		if (m_view.getParentView() != null)
		{
			branchLabel = new System.Windows.Forms.Label();
			branchLabel.Text = Res.getActionInfo(ResIDs.VIEW_TYPE_BRANCH_LABEL_ACTION).getText();
			branchLabel.Name = "branchLabel";
			
			System.Windows.Forms.Label branch = new System.Windows.Forms.Label();
			branch.Text = control.getBranchDefault();
			branch.Name = "branch";
			
			parentLabel = new System.Windows.Forms.Label();
			parentLabel.Text = Res.getActionInfo(ResIDs.VIEW_TYPE_PARENT_LABEL_ACTION).getText();
			parentLabel.Name = "parentLabel";
			
			System.Windows.Forms.Label parent = new System.Windows.Forms.Label();
			parent.Text = m_view.getParentView().getFullName();
			parent.Name = "parent";
			
			configLabel = new System.Windows.Forms.Label();
			configLabel.Text = Res.getActionInfo(ResIDs.VIEW_TYPE_CONFIG_LABEL_ACTION).getText();
			configLabel.Name = "configLabel";
			
			System.Windows.Forms.Label configType = new System.Windows.Forms.Label();
			configType.Text = control.getParentConfigType();
			configType.Name = "configType";

			System.Windows.Forms.Label config = new System.Windows.Forms.Label();
			config.Text = control.getParentConfig();
			config.Name = "config";

			control.Controls.AddRange(new System.Windows.Forms.Control[] {branchLabel, branch, parentLabel, parent, configLabel, configType, config});
		}

		control.Controls.AddRange(new System.Windows.Forms.Control[] {info, typeLabel, type});
		control.Name = "ViewTypeControl";
		control.ResumeLayout(false);
	}

	private System.String getViewType()
	{
		// Order matters: a view with no parent reads as root even if it is not flagged root, and
		// branch is tested before reference and non-derived, with unknown as the fallback.
		if (m_view.isRoot() || m_view.getParentView() == null)
			return Res.getString(ResIDs.VIEW_TYPE_ROOT);
		else if (m_view.isBranch())
			return Res.getString(ResIDs.VIEW_TYPE_BRANCH);
		else if (m_view.isReference())
		{
			// Reference views are split into read-only and writable texts.
			if(m_view.isReadOnly())
				return Res.getString(ResIDs.VIEW_TYPE_RO_REFERENCE);
			else
				return Res.getString(ResIDs.VIEW_TYPE_REFERENCE);
		}
		else if (m_view.isNonDerived())
			return Res.getString(ResIDs.VIEW_TYPE_NON_DERIVED);
		else 
			return Res.getString(ResIDs.VIEW_TYPE_UNKNOWN);
	}

	private System.String getBranchDefault()
	{
		if (m_view.isBranchAll())
			return Res.getString(ResIDs.VIEW_TYPE_BRANCH_ALL);
		else if (m_view.isBranchNone())
			return Res.getString(ResIDs.VIEW_TYPE_BRANCH_NONE);
		else
			return Res.getString(ResIDs.VIEW_TYPE_BRANCH_UNKNOWN);
	}

	private System.String getParentConfigType()
	{
		com.tormelin.ViewConfiguration viewCfg = m_view.getBaseConfiguration();

		// The "none" text stays unless the view is a reference or branch-on-share whose base
		// configuration is non-null and is tip, label, promotion-state or time based, checked in
		// that order.
		System.String configType = Res.getString(ResIDs.VIEW_TYPE_CONFIG_NONE);
		if (m_view.isReference() || m_view.isBranchOnShare())
		{
			if (viewCfg != null)
			{
				if (viewCfg.isTip())
					configType = Res.getString(ResIDs.VIEW_TYPE_CONFIG_FLOATING);
				else if (viewCfg.isLabelBased())
					configType = Res.getString(ResIDs.VIEW_TYPE_CONFIG_LABEL);
				else if (viewCfg.isPromotionStateBased())
					configType = Res.getString(ResIDs.VIEW_TYPE_CONFIG_PROMOTION);
				else if (viewCfg.isTimeBased())
					configType = Res.getString(ResIDs.VIEW_TYPE_CONFIG_TIME);
			}
		}

		return configType;
	}

	private System.String getParentConfig()
	{
		com.tormelin.ViewConfiguration viewCfg = m_view.getBaseConfiguration();

		// This mirrors getParentConfigType, but a tip configuration has no detail text, so it
		// stays empty.
		System.String config = EMPTY_STRING;
		if (m_view.isReference() || m_view.isBranchOnShare())
		{
			if (viewCfg != null)
			{
				if (viewCfg.isLabelBased())
				{
					System.Int32 labelID = viewCfg.getLabel().getID();
					// The configuration holds only the label's ID, so the name is looked up among
					// the parent's labels.
					config = findLabelName(labelID);
				}
				else if (viewCfg.isPromotionStateBased())
				{
					System.Int32 promotionID = viewCfg.getPromotionState().getID();
					config = findPromotionName(promotionID);
				}
				else if (viewCfg.isTimeBased())
				{
					com.tormelin.util.DateTime date = viewCfg.getTime();
					config = SDKDisplayNames.getTimeDisplay(date);
				}
			}
		}

		return config;
	}

	private System.String findLabelName(System.Int32 labelID)
	{
		com.tormelin.View parent = m_view.getParentView();
		if(parent != null)
		{
			// Every label of the parent is fetched and scanned in order; the first ID match wins,
			// and an empty string is returned if there is no parent or no match.
			com.tormelin.Label[] labels = parent.fetchAllLabels();
	
			for (System.Int32 i = 0; i < labels.Length; i ++)
			{
				if (labels[i].getID() == labelID)
					return labels[i].getName();
			}
		}
		return EMPTY_STRING;
	}

	private System.String findPromotionName(System.Int32 promotionID)
	{
		com.tormelin.View parent = m_view.getParentView();
		if(parent != null)
		{
			com.tormelin.PromotionModel model = parent.getPromotionModel();
	
			// The same lookup as findLabelName, run over the parent's promotion model states.
			com.tormelin.PromotionState[] states = model.getPromotionStates();
			for (int i = 0; i < states.Length; i ++)
			{
				if (states[i].getID() == promotionID)
					return states[i].getName();
			}
		}
		return EMPTY_STRING;
	}

	private const System.String EMPTY_STRING = "";

	private System.Windows.Forms.Label typeLabel;
	private System.Windows.Forms.Label branchLabel;
	private System.Windows.Forms.Label parentLabel;
	private System.Windows.Forms.Label configLabel;

	private com.tormelin.View m_view;
} // ViewPropertiesTypeControl
} // namespace com.elrevia.tormelin.gui
