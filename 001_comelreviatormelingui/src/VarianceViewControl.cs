using System;
using System.Drawing;
using System.Windows.Forms;

using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// Wizard page that chooses the item types a new child view shares with its parent view; the
	/// types left unchecked are not shared.
	/// </summary>
	public class VarianceViewControl : BannerWizardControl
	{
		private CheckedListBox m_types;
		private java.util.Vector m_typeList = new java.util.Vector();

		public VarianceViewControl()
			: base(Res.getString(ResIDs.VARIANCE_VIEW_TITLE), Res.getString(ResIDs.VARIANCE_VIEW_SUBTITLE))
		{
			InitializeComponent();
			centerEngine.SetEnabled(centerPanel, true);
			centerEngine.setConstraints("typesLabel.left=form.left+6, typesLabel.top=form.top+6, " +
				"m_types.left=form.left+6, m_types.top=typesLabel.bottom+1, " +
				"m_types.right=form.right-6, m_types.bottom=form.bottom-6");
			TabOrder.setTabOrder("typesLabel, m_types", centerPanel);
		}

		public virtual void InitializeComponent()
		{
			SuspendLayout();

			Label typesLabel = new Label();
			ActionInfo action = Res.getActionInfo(ResIDs.VARIANCE_VIEW_ITEM_TYPES_LABEL_ACTION);
			typesLabel.Text = action.getText();
			typesLabel.Name = "typesLabel";
			typesLabel.Location = new Point(0, 0);
			typesLabel.Size = new Size(80, 16);

			m_types = new CheckedListBox();
			m_types.Name = "m_types";
			m_types.CheckOnClick = true;
			m_types.Location = new Point(0, 0);
			m_types.Size = new Size(200, 150);

			centerPanel.Controls.AddRange(new Control[] { typesLabel, m_types });
			this.Size = new Size(500, 350);
			ResumeLayout(false);
		}

		/// <summary>
		/// Lists the item types of the parent view's server, folders excepted.
		/// </summary>
		public virtual void initializeView(com.tormelin.View view)
		{
			m_types.Items.Clear();
			m_typeList.removeAllElements();
			com.tormelin.TypeCollection types = view.getServer().getTypes();
			for (int i = 0; i < types.size(); i++)
			{
				com.tormelin.Type t = (com.tormelin.Type) types.get(i);
				if (SDKTypeUtils.isTabbedComponent(t) && !SDKTypeUtils.isFolder(t))
				{
					m_typeList.addElement(t);
					m_types.Items.Add(SDKDisplayNames.getTypeDisplayName(t));
				}
			}
		}

		public virtual com.tormelin.Type[] getSelectedTypes()
		{
			java.util.Vector selected = new java.util.Vector();
			for (int i = 0; i < m_types.Items.Count; i++)
			{
				if (m_types.GetItemChecked(i))
					selected.addElement(m_typeList.elementAt(i));
			}
			com.tormelin.Type[] result = new com.tormelin.Type[selected.size()];
			selected.copyInto(result);
			return result;
		}

		public override void initialize()
		{
			m_types.Focus();
		}

		/// <summary>
		/// Sharing no types is a valid choice, so the page never holds the wizard back.
		/// </summary>
		public override bool isSelectionEnabled()
		{
			return true;
		}

		public override bool canProceed()
		{
			return true;
		}
	}
}
