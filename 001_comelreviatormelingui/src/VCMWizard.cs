using System;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using MergeType = com.tormelin.viewcomparemerge.MergeType;
using View = com.tormelin.View;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// The view compare/merge wizard: the first page picks the merge type among those the
	/// VCMValidator allows for the current view, the second the other view of the project (unless
	/// the options already name the source and targets). The validator's default side for the type
	/// makes the current view the source or the target. Finish fills the options' type, source and
	/// targets, and refuses a view the type can't pair the current view with.
	/// </summary>
	public class VCMWizard : WizardDialog
	{
		private View m_view;
		private VCMOptions m_options;
		private VCMValidator m_validator;
		private VCMTypeControl m_typePanel;
		private ViewSelectionControl m_viewPanel;

		public VCMWizard(object owner, View current, VCMOptions options) : base("", null)
		{
			m_owner = UIUtils.findControlWindow(owner);
			this.Text = com.elrevia.tormelin.gui.model.action.Res.getActionInfo(com.elrevia.tormelin.gui.model.action.ResIDs.VIEW_COMPARE_MERGE_ACTION).getDisplayText();
			m_view = current;
			m_options = options;
			m_validator = new VCMValidator(current, options, options.source != null && options.targets != null);

			m_typePanel = new VCMTypeControl(m_validator, options.type);
			addNextPanel(m_typePanel);
			if (options.source == null || options.targets == null)
			{
				View root = current;
				while (root.getParentView() != null)
					root = root.getParentView();
				m_viewPanel = new ViewSelectionControl();
				m_viewPanel.updateViewList(root);
				m_viewPanel.addTreeSelectionListener(new TreeViewEventHandler(view_Selected));
				addNextPanel(m_viewPanel);
			}
		}

		/// <summary>
		/// True when the validator allows at least one merge type for the current view.
		/// </summary>
		public virtual bool hasMergeTypes()
		{
			return m_typePanel.getMergeType() != null;
		}

		private void view_Selected(System.Object sender, TreeViewEventArgs e)
		{
			setButtonsEnabled();
		}

		/// <summary>
		/// Sets the options from the pages; false (the wizard stays open) when the type is not
		/// valid here or the chosen view can't be paired with the current one for it.
		/// </summary>
		public override bool validateAndOperate()
		{
			MergeType type = m_typePanel.getMergeType();
			if (type == null || !m_validator.isValidForType(type))
				return false;
			if (m_viewPanel != null)
			{
				View other = m_viewPanel.getSelectedView();
				int side = m_validator.getDefaultOptionSelection(type);
				if (other == null || other.getID() == m_view.getID() || !isPairable(type, side, other))
					return false;
				m_options.source = (side == VCMValidator.TARGET) ? other : m_view;
				m_options.targets = new View[]{ (side == VCMValidator.TARGET) ? m_view : other };
			}
			m_options.type = type;
			return true;
		}

		/// <summary>
		/// A promote goes from a child to its parent and a rebase from a parent to its child, so
		/// the other view must be the current one's parent or child as its side needs; a compare
		/// or replicate takes any other view.
		/// </summary>
		private bool isPairable(MergeType type, int side, View other)
		{
			bool otherIsParent = m_view.getParentView() != null && m_view.getParentView().getID() == other.getID();
			bool otherIsChild = other.getParentView() != null && other.getParentView().getID() == m_view.getID();
			if (type == MergeType.PROMOTE)
				return (side == VCMValidator.SOURCE) ? otherIsParent : otherIsChild;
			if (type == MergeType.REBASE)
				return (side == VCMValidator.TARGET) ? otherIsParent : otherIsChild;
			return true;
		}

		/// <summary>
		/// The wizard page of the merge types, one choice each, offered as the validator allows;
		/// the preset type (or the first allowed) is chosen.
		/// </summary>
		private class VCMTypeControl : WizardControl
		{
			private static readonly MergeType[] TYPES = new MergeType[]{ MergeType.COMPARE, MergeType.PROMOTE, MergeType.REBASE, MergeType.REPLICATE };
			private RadioButton[] m_buttons = new RadioButton[TYPES.Length];

			public VCMTypeControl(VCMValidator validator, MergeType preset)
			{
				this.Name = "VCMTypeControl";
				this.Size = new System.Drawing.Size(400, 300);
				RadioButton chosen = null;
				for (int i = 0; i < TYPES.Length; i++)
				{
					RadioButton button = new RadioButton();
					button.Name = TYPES[i].getName();
					button.Text = TYPES[i].getName();
					button.Location = new System.Drawing.Point(12, 12 + 28 * i);
					button.Size = new System.Drawing.Size(300, 24);
					button.TabIndex = i;
					button.Enabled = validator.isValidForType(TYPES[i]);
					if (button.Enabled && (chosen == null || TYPES[i] == preset))
						chosen = button;
					m_buttons[i] = button;
					this.Controls.Add(button);
				}
				if (chosen != null)
					chosen.Checked = true;
			}

			public virtual MergeType getMergeType()
			{
				for (int i = 0; i < TYPES.Length; i++)
				{
					if (m_buttons[i].Checked)
						return TYPES[i];
				}
				return null;
			}

			public override void initialize()
			{
			}

			public override bool isSelectionEnabled()
			{
				return getMergeType() != null;
			}

			public override bool canProceed()
			{
				return getMergeType() != null;
			}
		}
	}
}
