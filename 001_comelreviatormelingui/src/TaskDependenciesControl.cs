/*
 * Shows a task's dependency links in a table inside a group box, with two radio buttons that
 * switch the table between predecessor and successor links. The task's links are copied into two
 * vectors. One table model is shared by both lists: it is pointed at one vector or the other, and
 * its pre flag records which vector it holds. The constructor builds the controls, then lays them
 * out with constraint strings and sets the tab order. setNewItem reloads everything for a
 * different task.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;
using java.util;

namespace com.elrevia.tormelin.gui
{
	public class TaskDependenciesControl : UserControl
	{
		
		private const System.String EMPTY = "";
		
		com.tormelin.Task m_task;
		
		com.tormelin.Server m_server;
		
		java.util.Vector m_preVector;
		
		java.util.Vector m_sucVector;
		
		DepTable m_table;
		
		com.elrevia.tormelin.gui.model.TaskDependencyTableModel m_model;
		
		System.Windows.Forms.GroupBox group;
		
		System.Windows.Forms.RadioButton m_pre;
		
		System.Windows.Forms.RadioButton m_suc;

		FormLayoutEngine engine = new FormLayoutEngine();
		FormLayoutEngine groupEngine = new FormLayoutEngine();

		/// <summary>
		/// The task and both vectors must be set before InitializeComponent, because it reads
		/// m_task and appends the task's links to these vectors; the constraint strings find
		/// controls by the Name values given there.
		/// </summary>
		public TaskDependenciesControl(com.tormelin.Task task) : base()
		{
			m_preVector = new java.util.Vector();
			m_sucVector = new java.util.Vector();
			m_task = task;
			InitializeComponent();

			// Build the layout for the group
			groupEngine.SetEnabled(group, true);
			groupEngine.setConstraints("m_pre.left=form.left+6, " +
						   "m_pre.top=form.top+6, " +
						   "m_suc.left=m_pre.right+6, " +
						   "m_suc.top=form.top+6, " +
						   "m_table.left=form.left+6, " +
						   "m_table.top=m_pre.bottom+6, " +
						   "m_table.right=form.right-6, " +
						   "m_table.bottom=form.bottom-6");

			// Gives m_pre, m_suc and m_table tab indices 0, 1 and 2 within the group.
			TabOrder.setTabOrder("m_pre, m_suc, m_table", group);


			// Build the layout for the control itself
			engine.SetEnabled(this, true);
			engine.setConstraints("group.left=form.left+6, " +
					          "group.top=form.top+6, " +
						  "group.right=form.right-6, " +
					          "group.bottom=form.bottom-6");
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  InitializeComponent()
		{
			group = new System.Windows.Forms.GroupBox();
			group.SuspendLayout();
			this.SuspendLayout();
			
			// Initialize the fields
			m_server = m_task.getServer();
			com.tormelin.TaskDependency[] preLinks = m_task.getPredecessorLinks();
			com.tormelin.TaskDependency[] sucLinks = m_task.getSuccessorLinks();
			
			int i;
			for (i = 0; i < preLinks.Length; i++)
				m_preVector.addElement(preLinks[i]);
			for (i = 0; i < sucLinks.Length; i++)
				m_sucVector.addElement(sucLinks[i]);

			m_model = new com.elrevia.tormelin.gui.model.TaskDependencyTableModel();
			m_model.setIsPre(true);
			m_model.setData(m_task, m_preVector);

			m_table = new DepTable(this);
			m_table.setModel(m_model);
			m_table.Location = new System.Drawing.Point(0, 0);
			m_table.Name = "m_table";
			m_table.Size = new System.Drawing.Size(150, 100);
			
			m_pre = new System.Windows.Forms.RadioButton();
			ActionInfo ai = Res.getActionInfo(ResIDs.TASK_DEPENDENCIES_PREDECESSOR_RADIO_ACTION);
			m_pre.Text = ai.getText();
			m_pre.Location = new System.Drawing.Point(0, 0);
			m_pre.Name = "m_pre";
			m_pre.Size = new System.Drawing.Size(50, 16);
			m_pre.Click += new System.EventHandler(pre_Click);
			m_pre.Checked = true;
			
			m_suc = new System.Windows.Forms.RadioButton();
			ai = Res.getActionInfo(ResIDs.TASK_DEPENDENCIES_SUCCESSOR_RADIO_ACTION);
			m_suc.Text = ai.getText();
			m_suc.Location = new System.Drawing.Point(0, 0);
			m_suc.Name = "m_suc";
			m_suc.Size = new System.Drawing.Size(50, 16);
			m_suc.Click += new System.EventHandler(suc_Click);
			
			group.Controls.AddRange(new System.Windows.Forms.Control[]{m_pre, m_suc, m_table});
			group.Location = new System.Drawing.Point(40, 40);
			group.Name = "group";
			group.Size = new System.Drawing.Size(200, 75);

			// Build the hierarchy
			this.Controls.AddRange(new System.Windows.Forms.Control[]{group});
			this.Name = "TaskDependenciesControl";
			group.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Builds fresh vectors instead of clearing the old ones, puts the shared model back into
		/// predecessor mode and checks the predecessor button, so the view and the model agree for
		/// the new task.
		/// </summary>
		public virtual void  setNewItem(com.tormelin.Task task)
		{
			m_task = task;
			
			m_preVector = new java.util.Vector();
			m_sucVector = new java.util.Vector();
			m_server = m_task.getServer();
			com.tormelin.TaskDependency[] preLinks = m_task.getPredecessorLinks();
			com.tormelin.TaskDependency[] sucLinks = m_task.getSuccessorLinks();
			
			int i;
			for (i = 0; i < preLinks.Length; i++)
				m_preVector.addElement(preLinks[i]);
			for (i = 0; i < sucLinks.Length; i++)
				m_sucVector.addElement(sucLinks[i]);
			
			m_model.setIsPre(true);
			m_model.setData(m_task, m_preVector);
			m_table.setModel(m_model);
			m_pre.Checked = true;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  pre_Click(System.Object sender, System.EventArgs ea)
		{
			// Acts only on a switch away from successors; clicking the already selected button
			// leaves the model and table untouched.
			if (m_pre.Checked && (!m_model.getIsPre()))
			{
				m_model.setIsPre(true);
				m_model.setData(m_task, m_preVector);
				m_table.fireStructureChanged();
			}
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void  suc_Click(System.Object sender, System.EventArgs ea)
		{
			if (m_suc.Checked && (m_model.getIsPre()))
			{
				m_model.setIsPre(false);
				m_model.setData(m_task, m_sucVector);
				m_table.fireStructureChanged();
			}
		}
		
		[com.ms.vjsharp.cor.JavaFlags(34)]
		[com.ms.vjsharp.cor.InnerAttribute]
		private class DepTable : Table
		{
			public DepTable(TaskDependenciesControl enclosing) : base()
			{
			}

			[com.ms.vjsharp.cor.JavaFlags(4)]
			public override void  startSelection()
			{
			}

			[com.ms.vjsharp.cor.JavaFlags(4)]
			public override void  gatherSelection(System.Object o)
			{
			}

			[com.ms.vjsharp.cor.JavaFlags(4)]
			public override void  endSelection()
			{
			}
		}
	}
}
