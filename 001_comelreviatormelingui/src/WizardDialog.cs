/*
 * Pages live in m_wizPanels, with m_currentPanel indexing the shown one and m_totalPanels
 * mirroring the count; every add, remove and button handler updates these and then calls
 * setButtonsEnabled. Pages should be added before showWizard, since it sizes the window from the
 * page area, which addWizardPanel grows to the largest page, and only then docks that area to
 * fill. Subclasses such as VCMWizard override validateAndOperate and call setButtonsEnabled when a
 * page's selection changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// Base of the wizards: shows one WizardControl page at a time above a note area and the
	/// Back, Next, Finish and Cancel buttons. Next moves on when the page's canProceed agrees and
	/// initializes the page it shows; Finish asks the page and then validateAndOperate, and ends
	/// the wizard with OK when that succeeds.
	/// </summary>
	public class WizardDialog : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.IWin32Window m_owner;
		protected System.Windows.Forms.Panel m_wizPanel;
		protected java.util.Vector m_wizPanels = new java.util.Vector();
		/// <summary>
		/// Index of the shown page; shifted by inserts and removals before it, and reset to 0 by
		/// showWizard.
		/// </summary>
		protected int m_currentPanel = 0;
		/// <summary>
		/// Count of m_wizPanels, refreshed after every insert and removal; the button logic reads
		/// it instead of the vector.
		/// </summary>
		protected int m_totalPanels = 0;
		protected System.Windows.Forms.Button m_back;
		protected System.Windows.Forms.Button m_next;
		protected System.Windows.Forms.Button m_finish;
		private System.Windows.Forms.Button m_cancel;
		/// <summary>
		/// Typed as Control, though it is built as a read-only RichTextBox.
		/// </summary>
		protected System.Windows.Forms.Control m_area;
		private System.Windows.Forms.Panel m_buttonPanel;

		public WizardDialog(System.String title, System.Windows.Forms.IWin32Window owner) : base()
		{
			m_owner = owner;
			InitializeComponent();
			this.Text = title;
		}

		private void InitializeComponent()
		{
			this.m_wizPanel = new System.Windows.Forms.Panel();
			this.m_buttonPanel = new System.Windows.Forms.Panel();
			this.m_area = new System.Windows.Forms.RichTextBox();
			this.m_back = new System.Windows.Forms.Button();
			this.m_next = new System.Windows.Forms.Button();
			this.m_finish = new System.Windows.Forms.Button();
			this.m_cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.m_buttonPanel.SuspendLayout();
			// 
			// m_wizPanel
			// 
			this.m_wizPanel.Name = "m_wizPanel";
			this.m_wizPanel.Location = new System.Drawing.Point(0, 0);
			this.m_wizPanel.Size = new System.Drawing.Size(480, 320);
			// 
			// m_area
			// 
			this.m_area.Name = "m_area";
			((System.Windows.Forms.RichTextBox)this.m_area).ReadOnly = true;
			((System.Windows.Forms.RichTextBox)this.m_area).BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.m_area.BackColor = System.Drawing.SystemColors.Control;
			this.m_area.TabStop = false;
			this.m_area.Location = new System.Drawing.Point(6, 4);
			this.m_area.Size = new System.Drawing.Size(468, 32);
			this.m_area.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			// 
			// buttons, right-aligned along the bottom: Back, Next, Finish, Cancel
			// 
			this.m_back.Name = "m_back";
			this.m_back.Text = Res.getActionInfo(ResIDs.BACK_WIZARD_BUTTON_ACTION).getText();
			this.m_back.Size = new System.Drawing.Size(75, 23);
			this.m_back.Location = new System.Drawing.Point(150, 42);
			this.m_back.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.m_back.Click += new System.EventHandler(this.back_Click);
			this.m_next.Name = "m_next";
			this.m_next.Text = Res.getActionInfo(ResIDs.NEXT_WIZARD_BUTTON_ACTION).getText();
			this.m_next.Size = new System.Drawing.Size(75, 23);
			this.m_next.Location = new System.Drawing.Point(231, 42);
			this.m_next.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.m_next.Click += new System.EventHandler(this.next_Click);
			this.m_finish.Name = "m_finish";
			this.m_finish.Text = Res.getActionInfo(ResIDs.FINISH_WIZARD_BUTTON_ACTION).getText();
			this.m_finish.Size = new System.Drawing.Size(75, 23);
			this.m_finish.Location = new System.Drawing.Point(318, 42);
			this.m_finish.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.m_finish.Click += new System.EventHandler(this.finish_Click);
			this.m_cancel.Name = "m_cancel";
			this.m_cancel.Text = Res.getActionInfo(ResIDs.CANCEL_BUTTON_ACTION).getText();
			this.m_cancel.Size = new System.Drawing.Size(75, 23);
			this.m_cancel.Location = new System.Drawing.Point(399, 42);
			this.m_cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			// 
			// m_buttonPanel
			// 
			this.m_buttonPanel.Name = "m_buttonPanel";
			this.m_buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.m_buttonPanel.Size = new System.Drawing.Size(480, 72);
			this.m_buttonPanel.Controls.Add(this.m_area);
			this.m_buttonPanel.Controls.Add(this.m_back);
			this.m_buttonPanel.Controls.Add(this.m_next);
			this.m_buttonPanel.Controls.Add(this.m_finish);
			this.m_buttonPanel.Controls.Add(this.m_cancel);
			// 
			// WizardDialog
			// 
			this.Controls.Add(this.m_wizPanel);
			this.Controls.Add(this.m_buttonPanel);
			this.CancelButton = this.m_cancel;
			this.AcceptButton = this.m_next;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Name = "WizardDialog";
			this.ClientSize = new System.Drawing.Size(480, 392);
			this.m_buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		public virtual System.Windows.Forms.Button getNextButton()
		{
			return m_next;
		}

		public virtual System.Windows.Forms.Button getFinishButton()
		{
			return m_finish;
		}

		/// <summary>
		/// Appends a page; the page area grows to hold the largest page.
		/// </summary>
		public virtual void addNextPanel(WizardControl panel)
		{
			addWizardPanel(panel, m_wizPanels.size());
		}

		/// <summary>
		/// Inserts a page at index. A page inserted at or before the current one keeps the
		/// current page shown.
		/// </summary>
		public virtual void addWizardPanel(WizardControl panel, int index)
		{
			// An index past the end appends, so it behaves like addNextPanel.
			if (index > m_wizPanels.size())
				index = m_wizPanels.size();
			m_wizPanels.insertElementAt(panel, index);
			m_totalPanels = m_wizPanels.size();
			// Example: with pages A and B showing B (index 1), inserting at 1 moves B to 2, so the
			// index follows it; the total check keeps the index at 0 when the first page is added.
			if (index <= m_currentPanel && m_totalPanels > 1)
				m_currentPanel++;
			m_wizPanel.Size = new System.Drawing.Size(Math.Max(m_wizPanel.Width, panel.Width), Math.Max(m_wizPanel.Height, panel.Height));
			if (this.Visible)
				setButtonsEnabled();
		}

		public virtual void removeWizPanel(WizardControl panel)
		{
			int index = m_wizPanels.indexOf(panel);
			if (index < 0)
				return;
			m_wizPanels.removeElementAt(index);
			m_totalPanels = m_wizPanels.size();
			// Example: with A, B and C showing C (index 2), removing A makes C index 1.
			if (index < m_currentPanel)
				m_currentPanel--;
			if (this.Visible)
				setButtonsEnabled();
		}

		public virtual bool wizardPanelContains(WizardControl panel)
		{
			return m_wizPanels.contains(panel);
		}

		/// <summary>
		/// Sets Back, Next and Finish for the current page; Finish is offered on the last page.
		/// </summary>
		public virtual void setButtonsEnabled()
		{
			m_back.Enabled = (m_currentPanel > 0);
			// With no pages, Next and Finish both stay off; otherwise the page's
			// isSelectionEnabled gates whichever one the position calls for.
			bool enabled = m_totalPanels > 0 && ((WizardControl)m_wizPanels.elementAt(m_currentPanel)).isSelectionEnabled();
			bool last = (m_currentPanel >= m_totalPanels - 1);
			m_next.Enabled = enabled && !last;
			m_finish.Enabled = enabled && last;
			// Enter presses Finish on the last page and Next elsewhere, matching the enabled
			// button.
			this.AcceptButton = last ? m_finish : m_next;
		}

		/// <summary>
		/// Does the wizard's work when Finish is pressed; returning false keeps the wizard open.
		/// </summary>
		public virtual bool validateAndOperate()
		{
			return true;
		}

		/// <summary>
		/// Shows the wizard modally from its first page; true when it ended through Finish.
		/// </summary>
		public virtual bool showWizard()
		{
			System.Drawing.Size size = m_wizPanel.Size;
			// Adds the button strip height (72) so the largest page fits fully above it.
			this.ClientSize = new System.Drawing.Size(size.Width, size.Height + m_buttonPanel.Height);
			m_wizPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			m_currentPanel = 0;
			if (m_totalPanels > 0)
			{
				showPanel();
				((WizardControl)m_wizPanels.elementAt(m_currentPanel)).initialize();
			}
			setButtonsEnabled();
			// Without an owner there is no parent to center on.
			if (m_owner == null)
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			// Input held back for the task that opens the wizard would keep it from being used.
			return DialogUtils.showTakingInput(delegate { return this.ShowDialog(m_owner); }) == System.Windows.Forms.DialogResult.OK;
		}

		private void showPanel()
		{
			WizardControl panel = (WizardControl)m_wizPanels.elementAt(m_currentPanel);
			m_wizPanel.SuspendLayout();
			// Only the current page stays in the page area; the others remain in m_wizPanels.
			m_wizPanel.Controls.Clear();
			panel.Dock = System.Windows.Forms.DockStyle.Fill;
			m_wizPanel.Controls.Add(panel);
			m_wizPanel.ResumeLayout(true);
		}

		private void back_Click(System.Object sender, System.EventArgs e)
		{
			if (m_currentPanel > 0)
			{
				m_currentPanel--;
				showPanel();
				setButtonsEnabled();
			}
		}

		private void next_Click(System.Object sender, System.EventArgs e)
		{
			// Initialize runs on the new page after it is shown, so it can focus its own controls.
			if (m_currentPanel < m_totalPanels - 1 && ((WizardControl)m_wizPanels.elementAt(m_currentPanel)).canProceed())
			{
				m_currentPanel++;
				showPanel();
				((WizardControl)m_wizPanels.elementAt(m_currentPanel)).initialize();
				setButtonsEnabled();
			}
		}

		private void finish_Click(System.Object sender, System.EventArgs e)
		{
			// The page's own check comes first, so invalid page input never reaches
			// validateAndOperate.
			if (m_totalPanels > 0 && !((WizardControl)m_wizPanels.elementAt(m_currentPanel)).canProceed())
				return;
			if (validateAndOperate())
			{
				this.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.Close();
			}
		}
	}
}
