/*
 * A window that logs item operations as they run. It registers with the shared
 * OperationListenerManager when constructed and unregisters when disposed. Each hook appends to
 * the rich text box by rereading its whole text and writing it back. preHook stores the start time
 * that postHook subtracts to print the elapsed milliseconds, while the sub-operation hooks log
 * indented lines without timing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui
{
	public class OperationWatcher : Form, ItemsOperationListener
	{
	   private TormeLinRichTextBox textBox1;
		private Button button1;
		private Container components = null;
		/// <summary>
		/// The start time in milliseconds from the last preHook. One value is shared by all
		/// top-level operations, so postHook measures from the most recent preHook.
		/// </summary>
		private long m_laststart=0;

	public OperationWatcher()
	{
		   components = null;
		InitializeComponent();

		OperationListenerManager.getManager().addItemsOperationListener(this);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
			// Unregistering stops the manager from calling the hooks on a disposed form.
			OperationListenerManager.getManager().removeItemsOperationListener(this);
		}
		base.Dispose( disposing );
	}

	private void InitializeComponent()
	{
	  this.textBox1 = new TormeLinRichTextBox();
	  this.button1 = new System.Windows.Forms.Button();
	  this.SuspendLayout();
	  //
	  // textBox1
	  //
	  this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
	  this.textBox1.Location = new System.Drawing.Point(0, 0);
	  this.textBox1.set_Multiline(true);
	  this.textBox1.Name = "textBox1";
	  this.textBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Both;
	  this.textBox1.Size = new System.Drawing.Size(292, 266);
	  this.textBox1.TabIndex = 0;
	  ((RichTextBox)this.textBox1).Text = "";
	  //
	  // button1
	  //
	  this.button1.Dock = System.Windows.Forms.DockStyle.Bottom;
	  this.button1.Location = new System.Drawing.Point(0, 242);
	  this.button1.Name = "button1";
	  this.button1.Size = new System.Drawing.Size(292, 24);
	  this.button1.TabIndex = 1;
	  this.button1.Text = "Clear";
	  this.button1.Click += new System.EventHandler(this.button1_Click);
	  //
	  // OperationWatcher
	  //
	  this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
	  this.ClientSize = new System.Drawing.Size(292, 266);
	  this.Controls.Add(this.button1);
	  this.Controls.Add(this.textBox1);
	  this.Name = "OperationWatcher";
	  this.Text = "OperationWatcher";
	  this.ResumeLayout(false);
	}

	public virtual void postHook(PostItemsOpEvent ev)
	{
		String text=textBox1.get_Text();
		text+="Ended: "+ev.getOperation().getID()+
									" [success: "+ev.getSuccess().size()
									+", failed: "+ev.getFailed().size()
									+", skipped: "+ev.getSkipped().size()+"]\r\n";
		DateTime cal=DateTime.Now;
		// DateTime ticks are 100 ns each, so dividing by 10000 gives milliseconds; for example, a
		// start at 5000 ms and an end at 5250 ms prints 250ms.
		long t=cal.Ticks /10000 - m_laststart;
		text+="(elapsed time: "+t+"ms)\r\n";
		((RichTextBox)textBox1).Text=text;
	}

	public virtual void preHook(PreItemsOpEvent ev)
	{
		DateTime cal=DateTime.Now;
		m_laststart=cal.Ticks /10000;
		String text=textBox1.get_Text();
		text+="\r\n"+cal.ToLongDateString()+" "+cal.ToLongTimeString()+"\r\n";
		text+="Started: "+ev.getOperation().getID()+
									" ["+ev.getItems().size()+"]\r\n";
		((RichTextBox)textBox1).Text=text;
	}

	public virtual void preSubHook(PreItemsOpEvent ev)
	{
		String text=textBox1.get_Text();
		text+="    Started sub: "+ev.getOperation().getID()+
									" ["+ev.getItems().size()+"]\r\n";
		((RichTextBox)textBox1).Text=text;
	}

	public virtual void postSubHook(PostItemsOpEvent ev)
	{
		String text=textBox1.get_Text();
		IViewMembers success=ev.getSuccess();
		IViewMembers failed=ev.getFailed();
		IViewMembers skipped=ev.getSkipped();
		// Unlike postHook, this counts a null member set as 0.
		text+="    Ended sub: "+ev.getOperation().getID()+
									" [success: "+ (success==null ? 0 : success.size())
									+", failed: "+(failed==null ? 0 : failed.size())
									+", skipped: "+(skipped==null ? 0 : skipped.size())+"]\r\n";
		((RichTextBox)textBox1).Text=text;
	}

	private void button1_Click(Object sender, EventArgs e)
	{
		((RichTextBox)textBox1).Text = "";
	}
}
}
