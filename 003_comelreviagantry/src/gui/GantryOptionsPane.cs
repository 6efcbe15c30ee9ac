/*
 * Personal-options page with two option text boxes, server name and user name, each bound to its
 * own option key. The pane lays the boxes out beside their labels. Once a non-null manager is set,
 * it registers both boxes with that manager.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using com.ms.vjsharp.cor;
using System.Runtime.CompilerServices;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.ms.vjsharp.lang;

namespace com.elrevia.gantry.gui
{
	public class GantryOptionsPane : UserControl, com.elrevia.tormelin.gui.model.PersonalOptionContainerControl
	{
		private const System.String EMPTY = "";
		/// <summary>
		/// Layout and tab order use the Name values set in InitializeComponent, so both must run
		/// after it. The boxes span from beside the wider label to the middle of the pane.
		/// </summary>
		public GantryOptionsPane() : base()
		{
			m_manager = null;
			InitializeComponent();
			System.Windows.Forms.Control[] labels = new System.Windows.Forms.Control[]{m_serverLbl, m_userLbl};
			System.String largestLabel = UIUtils.largestLength(labels);
			com.elrevia.tormelin.gui.FormLayoutEngine layoutEngine = new FormLayoutEngine();
			layoutEngine.setConstraints("" + "m_serverLbl.left=form.left+6," + "m_userLbl.left=m_serverLbl.left," + "m_serverBox.left=" + largestLabel + ".right+6," + "m_serverBox.top=form.top+12," + "m_serverBox.right=form.50%," + "m_serverLbl.top=m_serverBox.top," + "m_serverLbl.bottom=m_serverBox.bottom," + "m_userBox.left=m_serverBox.left," + "m_userBox.right=m_serverBox.right," + "m_userBox.top=m_serverBox.bottom+6," + "m_userLbl.top=m_userBox.top," + "m_userLbl.bottom=m_userBox.bottom");
			layoutEngine.SetEnabled(this, true);
			TabOrder.setTabOrder("m_serverBox, m_userBox", this);
		}
		/// <summary>
		/// A null manager is stored, but no box is registered.
		/// </summary>
		virtual public void  setManager(com.elrevia.tormelin.gui.model.PersonalOptionsManager manager)
		{
			m_manager = manager;
			if (m_manager != null)
			{
				m_manager.addControl(m_serverBox);
				m_manager.addControl(m_userBox);
			}
		}
		/// <summary>
		/// The second argument of each box is its option key. The server box defaults to an empty
		/// string, and the user box defaults to the Windows account name without its domain.
		/// </summary>
		private void  InitializeComponent()
		{
			m_serverLbl = new System.Windows.Forms.Label();
			m_userLbl = new System.Windows.Forms.Label();
			m_serverBox = new com.elrevia.tormelin.gui.PersonalOptionTextBox("m_serverBox", "Gantry Component::Server Name", GantryOptionsPane.EMPTY);
			m_userBox = new com.elrevia.tormelin.gui.PersonalOptionTextBox("m_userBox", "Gantry Component::User Name", GantryUtils.getSystemUserName());
			this.SuspendLayout();
			
			m_serverLbl.Name = "m_serverLbl";
			m_serverLbl.Text = Res.getActionInfo(ResIDs.GANTRY_OPTIONS_PANE_SERVER_LBL_ACTION).getText();
			m_serverLbl.TextAlign = ContentAlignment.MiddleLeft;
			
			m_userLbl.Name = "m_userLbl";
			m_userLbl.Text = Res.getActionInfo(ResIDs.GANTRY_OPTIONS_PANE_USER_LBL_ACTION).getText();
			m_userLbl.TextAlign = ContentAlignment.MiddleLeft;
			
			this.Controls.Add(m_serverLbl);
			this.Controls.Add(m_userLbl);
			this.Controls.Add(m_serverBox);
			this.Controls.Add(m_userBox);
			
			this.Name = "GantryOptionsPane";
			this.ResumeLayout(false);
		}
		private System.Windows.Forms.Label m_serverLbl;
		private System.Windows.Forms.Label m_userLbl;
		private com.elrevia.tormelin.gui.PersonalOptionTextBox m_serverBox;
		private com.elrevia.tormelin.gui.PersonalOptionTextBox m_userBox;
		private com.elrevia.tormelin.gui.model.PersonalOptionsManager m_manager;
	}
}
