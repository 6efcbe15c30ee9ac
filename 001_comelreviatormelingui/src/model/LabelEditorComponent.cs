using System;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui.model
{
	using GuiRes = com.elrevia.tormelin.gui.Res;
	using GuiResIDs = com.elrevia.tormelin.gui.ResIDs;

	/// <summary>
	/// Panel that creates or edits one label: its name, description and frozen flag, the build
	/// flag of a view label, and for a new label either the configuration a view label is made
	/// from or the revision label a revision label copies. setLabel switches it to editing that
	/// label; otherwise a label is created in the view given to setView.
	/// </summary>
	public class LabelEditorComponent : UserControl
	{
		private com.tormelin.View m_view = null;
		private com.tormelin.Label m_label = null;
		private bool m_isRevision = false;
		private ErrorHandler m_handler = null;

		private System.Windows.Forms.Label m_nameLabel;
		private TextBox m_nameTxt;
		private System.Windows.Forms.Label m_descLabel;
		private TextBox m_descriptionTxt;
		private CheckBox m_buildChk;
		private CheckBox m_frozenChk;
		private CheckBox m_copyChk;
		private ComboBox m_sourceCombo;
		private com.elrevia.tormelin.gui.ViewConfigComponent m_config;

		public LabelEditorComponent()
		{
			InitializeComponent();
			m_handler = new com.elrevia.tormelin.gui.ErrorHandlerImpl(this);
			redisplayContents();
		}

		/// <summary>
		/// The view a new label is created in. The configuration starts at the view's own, and
		/// the view's revision labels are offered as sources to copy.
		/// </summary>
		public virtual void setView(com.tormelin.View view)
		{
			m_view = view;
			m_config.setView(view);
			m_config.setViewConfiguration(view.getConfiguration());
			m_sourceCombo.Items.Clear();
			com.tormelin.Label[] labels = view.getLabels();
			for (int i = 0; i < labels.Length; i++)
			{
				if (labels[i].isRevisionLabel() && !labels[i].isDeleted())
					m_sourceCombo.Items.Add(new com.elrevia.tormelin.gui.view.ComboDisplay(labels[i]));
			}
			updateEnablement();
		}

		public virtual com.tormelin.View getView()
		{
			return m_view;
		}

		public virtual void setIsRevisionLabel(bool value)
		{
			m_isRevision = value;
			redisplayContents();
		}

		public virtual bool isRevisionLabel()
		{
			return m_isRevision;
		}

		/// <summary>
		/// Edits this label: its values fill the fields, and only the name, description and
		/// frozen flag can be changed.
		/// </summary>
		public virtual void setLabel(com.tormelin.Label label)
		{
			m_isRevision = label.isRevisionLabel();
			setView(label.getView());
			m_label = label;
			m_nameTxt.Text = label.getName();
			m_descriptionTxt.Text = label.getDescription();
			m_buildChk.Checked = label.isBuildLabel();
			m_frozenChk.Checked = label.isLocked();
			redisplayContents();
		}

		/// <summary>
		/// The label being edited, or the one created by the last successful save.
		/// </summary>
		public virtual com.tormelin.Label getLabel()
		{
			return m_label;
		}

		public virtual void enableConfig(bool value)
		{
			m_config.set_Enabled(value);
		}

		/// <summary>
		/// Shows the label read-only; nothing in the panel can be changed.
		/// </summary>
		public virtual void disable()
		{
			m_nameTxt.ReadOnly = true;
			m_descriptionTxt.ReadOnly = true;
			m_buildChk.Enabled = false;
			m_frozenChk.Enabled = false;
			m_copyChk.Enabled = false;
			m_sourceCombo.Enabled = false;
			m_config.set_Enabled(false);
		}

		/// <summary>
		/// True when another label of the same kind in the view already has the entered name,
		/// ignoring case.
		/// </summary>
		public virtual bool isNameInUse()
		{
			com.tormelin.Label[] labels = m_view.getLabels();
			for (int i = 0; i < labels.Length; i++)
			{
				if (labels[i].isRevisionLabel() == m_isRevision && !labels[i].isDeleted() && labels[i] != m_label && m_nameTxt.Text.Equals(labels[i].getName(), StringComparison.OrdinalIgnoreCase))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Refuses a name another label of the same kind already has, then saves.
		/// </summary>
		public virtual bool trySave()
		{
			if (isNameInUse())
			{
				UserInput.showError(m_handler, Res.getString(ResIDs.DUPLICATE_NAME_ERROR_MSG));
				return false;
			}
			return save();
		}

		/// <summary>
		/// Creates the new label, or writes the changes to the edited one. A failure is shown to
		/// the user and gives false.
		/// </summary>
		public virtual bool save()
		{
			try
			{
				if (m_label == null)
				{
					com.tormelin.Label source = null;
					if (m_isRevision && m_copyChk.Checked)
					{
						if (m_sourceCombo.SelectedItem == null)
						{
							UserInput.showError(m_handler, GuiRes.getString(GuiResIDs.SELECT_REVISION_LABEL_CLONE_ERROR_MSG));
							return false;
						}
						source = (com.tormelin.Label) ((com.elrevia.tormelin.gui.view.ComboDisplay) m_sourceCombo.SelectedItem).getObject();
					}
					m_label = LabelEditorModel.createNewLabel(m_view, source, m_config.getViewConfiguration(), m_isRevision, m_nameTxt.Text, m_descriptionTxt.Text, !m_isRevision && m_buildChk.Checked, m_frozenChk.Checked);
				}
				else
				{
					m_label.setName(m_nameTxt.Text);
					m_label.setDescription(m_descriptionTxt.Text);
					m_label.setLocked(m_frozenChk.Checked);
					m_label.update();
				}
				return true;
			}
			catch (System.Exception e)
			{
				UserInput.showError(m_handler, com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e));
				return false;
			}
		}

		private void copyChk_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			updateEnablement();
		}

		private void updateEnablement()
		{
			m_sourceCombo.Enabled = m_copyChk.Checked && m_sourceCombo.Items.Count > 0;
			if (m_sourceCombo.Enabled && m_sourceCombo.SelectedIndex < 0)
				m_sourceCombo.SelectedIndex = 0;
		}

		/// <summary>
		/// A view label shows the build flag and, when new, the configuration it is made from; a
		/// new revision label shows the copy choice instead. The configuration fills the space
		/// below the check boxes.
		/// </summary>
		private void redisplayContents()
		{
			bool isNew = m_label == null;
			m_buildChk.Visible = !m_isRevision;
			m_buildChk.Enabled = isNew;
			m_copyChk.Visible = m_isRevision && isNew;
			m_sourceCombo.Visible = m_isRevision && isNew;
			m_config.Visible = !m_isRevision;
			System.String constraints = "m_nameLabel.left=form.left,m_nameLabel.top=form.top,m_nameTxt.left=form.left,m_nameTxt.top=m_nameLabel.bottom,m_nameTxt.right=form.right," + "m_descLabel.left=form.left,m_descLabel.top=m_nameTxt.bottom+6,m_descriptionTxt.left=form.left,m_descriptionTxt.top=m_descLabel.bottom,m_descriptionTxt.right=form.right," + "m_frozenChk.left=form.left,m_frozenChk.top=m_descriptionTxt.bottom+6,";
			if (m_isRevision)
				constraints = constraints + "m_copyChk.left=form.left,m_copyChk.top=m_frozenChk.bottom+6,m_sourceCombo.left=form.left+16,m_sourceCombo.top=m_copyChk.bottom+6,m_sourceCombo.right=form.right,m_descriptionTxt.bottom=form.bottom-96";
			else
				constraints = constraints + "m_buildChk.left=form.left,m_buildChk.top=m_frozenChk.bottom+6,m_config.left=form.left,m_config.top=m_buildChk.bottom+6,m_config.right=form.right,m_config.bottom=form.bottom,m_descriptionTxt.bottom=form.50%";
			com.elrevia.tormelin.gui.FormLayoutEngine engine = new com.elrevia.tormelin.gui.FormLayoutEngine();
			engine.setConstraints(constraints);
			engine.SetEnabled(this, true);
			com.elrevia.tormelin.gui.TabOrder.setTabOrder(m_isRevision ? "m_nameLabel, m_nameTxt, m_descLabel, m_descriptionTxt, m_frozenChk, m_copyChk, m_sourceCombo" : "m_nameLabel, m_nameTxt, m_descLabel, m_descriptionTxt, m_frozenChk, m_buildChk, m_config", this);
		}

		private void InitializeComponent()
		{
			this.m_nameLabel = new System.Windows.Forms.Label();
			this.m_nameTxt = new TextBox();
			this.m_descLabel = new System.Windows.Forms.Label();
			this.m_descriptionTxt = new TextBox();
			this.m_buildChk = new CheckBox();
			this.m_frozenChk = new CheckBox();
			this.m_copyChk = new CheckBox();
			this.m_sourceCombo = new ComboBox();
			this.m_config = new com.elrevia.tormelin.gui.ViewConfigComponent();
			this.SuspendLayout();

			this.m_nameLabel.Name = "m_nameLabel";
			this.m_nameLabel.Size = new System.Drawing.Size(200, 16);
			this.m_nameLabel.Text = GuiRes.getActionInfo(GuiResIDs.LABEL_EDITOR_LABEL_NAME_LABEL_ACTION).getText();

			this.m_nameTxt.Name = "m_nameTxt";
			this.m_nameTxt.Size = new System.Drawing.Size(340, 20);

			this.m_descLabel.Name = "m_descLabel";
			this.m_descLabel.Size = new System.Drawing.Size(200, 16);
			this.m_descLabel.Text = GuiRes.getActionInfo(GuiResIDs.LABEL_EDITOR_LABEL_DESCRIPTION_LABEL_ACTION).getText();

			this.m_descriptionTxt.Name = "m_descriptionTxt";
			this.m_descriptionTxt.Multiline = true;
			this.m_descriptionTxt.ScrollBars = ScrollBars.Vertical;
			this.m_descriptionTxt.Size = new System.Drawing.Size(340, 80);

			this.m_frozenChk.Name = "m_frozenChk";
			this.m_frozenChk.Size = new System.Drawing.Size(300, 20);
			this.m_frozenChk.Text = GuiRes.getActionInfo(GuiResIDs.LABEL_EDITOR_FROZEN_CHECK_BOX_ACTION).getText();

			this.m_buildChk.Name = "m_buildChk";
			this.m_buildChk.Size = new System.Drawing.Size(300, 20);
			this.m_buildChk.Text = GuiRes.getActionInfo(GuiResIDs.LABEL_EDITOR_BUILD_LABEL_CHECK_BOX_ACTION).getText();

			this.m_copyChk.Name = "m_copyChk";
			this.m_copyChk.Size = new System.Drawing.Size(300, 20);
			this.m_copyChk.Text = GuiRes.getActionInfo(GuiResIDs.LABEL_EDITOR_COPY_FROM_REVISION_LABEL_CHECK_BOX_ACTION).getText();
			this.m_copyChk.CheckedChanged += new System.EventHandler(this.copyChk_CheckedChanged);

			this.m_sourceCombo.Name = "m_sourceCombo";
			this.m_sourceCombo.DropDownStyle = ComboBoxStyle.DropDownList;
			this.m_sourceCombo.Size = new System.Drawing.Size(324, 21);

			this.m_config.Name = "m_config";
			this.m_config.Size = new System.Drawing.Size(340, 190);

			this.Controls.Add(this.m_nameLabel);
			this.Controls.Add(this.m_nameTxt);
			this.Controls.Add(this.m_descLabel);
			this.Controls.Add(this.m_descriptionTxt);
			this.Controls.Add(this.m_frozenChk);
			this.Controls.Add(this.m_buildChk);
			this.Controls.Add(this.m_copyChk);
			this.Controls.Add(this.m_sourceCombo);
			this.Controls.Add(this.m_config);
			this.Name = "LabelEditorComponent";
			this.Size = new System.Drawing.Size(340, 400);
			this.ResumeLayout(false);
		}
	}
}
