/*
 * Builds an options panel with a master checkbox, an automatic-refresh checkbox with minimum and
 * maximum delays in seconds, and a CacheAgentPanel below them. Controls are created in
 * initComponent before the constructor lays them out by name. setManager registers the four stored
 * controls with a manager. Click handlers call fixEnablement, so each control is enabled only when
 * the checkboxes above it are checked.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using com.elrevia.tormelin.gui.model.action;
using java.lang;

namespace com.elrevia.tormelin.gui
{
	
	public class PersonalOptionsMPX : FormLayoutPanel
	{
		private System.Windows.Forms.Label minLabel;
		private System.Windows.Forms.Label maxLabel;
		private System.Windows.Forms.Label minSec;
		private System.Windows.Forms.Label maxSec;
		private PersonalOptionCheckBox enableMPX;
		private PersonalOptionCheckBox refresh;
		private PersonalOptionIntegerField minTime;
		private PersonalOptionIntegerField maxTime;
		private CacheAgentPanel CAPanel;
		private com.elrevia.tormelin.gui.model.PersonalOptionsManager m_manager = null;
		private System.ComponentModel.Container components = null;
		
		public PersonalOptionsMPX() : base()
		{
			// Both calls must come before setConstraints, because the constraint string and
			// largestLength refer to controls that exist only after initComponent;
			// InitializeComponent itself does nothing.
			InitializeComponent();
			initComponent();
			// The result is spliced into the constraint where a control name goes, so minTime
			// starts 12 right of the named control, and maxTime copies minTime's left and right
			// edges to line up beneath it.
			System.String lengthStr = UIUtils.largestLength(new System.Windows.Forms.Control[]{minLabel, maxLabel});
			setConstraints("enableMPX.left=form.left+6," + "enableMPX.top=form.top+6," + "refresh.top=enableMPX.bottom," + "refresh.left=enableMPX.left+20," + "minLabel.left=refresh.left+20," + "minTime.left=" + lengthStr + ".right+12," + "minTime.top=refresh.bottom," + "minLabel.top=minTime.center," + "minSec.top=minTime.center," + "minSec.left=minTime.right+6," + "maxLabel.left=refresh.left+20," + "maxTime.left=minTime.left," + "maxTime.right=minTime.right," + "maxTime.top=minTime.bottom," + "maxLabel.top=maxTime.center," + "maxSec.top=maxTime.center," + "maxSec.left=maxTime.right+6," + "CAPanel.left=form.left+6, CAPanel.top=maxLabel.bottom+12, ");
			TabOrder.setTabOrder("enableMPX, refresh, minLabel, minTime, minSec, maxLabel, maxTime, maxSec, CAPanel", this);
		}

        /// <summary> Clean up all resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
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

        /// <summary> Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
		private void  InitializeComponent()
		{
		}
		
		private void  initComponent()
		{
			minLabel = new System.Windows.Forms.Label();
			maxLabel = new System.Windows.Forms.Label();
			minSec = new System.Windows.Forms.Label();
			maxSec = new System.Windows.Forms.Label();
			SuspendLayout();
			// Keys here are literal "Workspace::" strings, not built from a type prefix, so every
			// instance of this panel uses the same keys.
			enableMPX = new PersonalOptionCheckBox("enableMPX", Res.getActionInfo(ResIDs.MPX_ENABLE_MPX_CHECKBOX_ACTION), "Workspace::Falcon", true);
			enableMPX.TabIndex = 0;
			// Click, not CheckedChanged, drives enablement, so setting Checked in code leaves the
			// dependent controls unchanged until fixEnablement is called.
			enableMPX.Click += new System.EventHandler(this.fixEnablement);
			refresh = new PersonalOptionCheckBox("refresh", Res.getActionInfo(ResIDs.MPX_AUTOMATIC_REFRESH_CHECKBOX_ACTION), "Workspace::Instant Refresh", true);
			refresh.TabIndex = 1;
			refresh.Click += new System.EventHandler(this.fixEnablement);
			ButtonFactory.configureLabel(minLabel, Res.getActionInfo(ResIDs.MPX_MIN_DELAY_LABEL_ACTION));
			minLabel.Name = "minLabel";
			minLabel.TabIndex = 2;
			ButtonFactory.configureLabel(maxLabel, Res.getActionInfo(ResIDs.MPX_MAX_DELAY_LABEL_ACTION));
			maxLabel.Name = "maxLabel";
			maxLabel.TabIndex = 3;
			minTime = new PersonalOptionIntegerField("minTime", "Workspace::Instant Refresh Min Time", 5, 3600, 5, 1);
			minTime.TabIndex = 4;
			maxTime = new PersonalOptionIntegerField("maxTime", "Workspace::Instant Refresh Max Time", 5, 3600, 30, 1);
			maxTime.TabIndex = 5;
			ButtonFactory.configureLabel(minSec, Res.getActionInfo(ResIDs.MPX_SECONDS_LABEL_ACTION));
			minSec.Name = "minSec";
			minSec.TabIndex = 6;
			ButtonFactory.configureLabel(maxSec, Res.getActionInfo(ResIDs.MPX_SECONDS_LABEL_ACTION));
			maxSec.Name = "maxSec";
			maxSec.TabIndex = 7;
			// Not registered in setManager; callers reach it through getCAPanel.
			CAPanel = new CacheAgentPanel(true);
			Controls.Add(maxSec);
			Controls.Add(minSec);
			Controls.Add(maxTime);
			Controls.Add(minTime);
			Controls.Add(maxLabel);
			Controls.Add(minLabel);
			Controls.Add(refresh);
			Controls.Add(enableMPX);
			Controls.Add(CAPanel);
			Name = "PersonalOptionsMPX";
			Size = new System.Drawing.Size(400, 224);
			ResumeLayout(false);
		}
		
		/// <summary>
		/// A null manager is stored and nothing is registered.
		/// </summary>
		public  virtual void  setManager(com.elrevia.tormelin.gui.model.PersonalOptionsManager manager)
		{
			m_manager = manager;
			
			if (m_manager != null)
			{
				m_manager.addControl(enableMPX);
				m_manager.addControl(refresh);
				m_manager.addControl(minTime);
				m_manager.addControl(maxTime);
			}
		}

        private void fixEnablement(object source, System.EventArgs args)
		{
			fixEnablement();
		}
		
		/// <summary>
		/// refresh depends on enableMPX, and the delay fields need both; with enableMPX off and
		/// refresh checked, refresh keeps its check, but it and both fields are disabled.
		/// </summary>
		public  virtual void  fixEnablement()
		{
			bool refreshState = refresh.Checked;
			bool mpxState = enableMPX.Checked;
			refresh.Enabled = mpxState;
			minTime.Enabled = mpxState && refreshState;
			maxTime.Enabled = mpxState && refreshState;
		}
		
		public  virtual CacheAgentPanel getCAPanel()
		{
			return CAPanel;
		}
	}
}
