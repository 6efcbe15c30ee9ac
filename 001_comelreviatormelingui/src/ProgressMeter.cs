using System;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// The progress dialog of an operation on several items. start shows it and runs the work
	/// once it is on screen; next and updateProgress move the bar, and Cancel asks the work to
	/// stop. Warnings and parts not done are listed in the dialog, which then stays open after
	/// done until the user closes it.
	/// </summary>
	public class ProgressMeter : System.Windows.Forms.Form, OperationControl
	{
		private System.Windows.Forms.Label m_subTitle;
		private System.Windows.Forms.Label m_part;
		private System.Windows.Forms.ProgressBar m_bar;
		private System.Windows.Forms.ListBox m_messages;
		private System.Windows.Forms.Button m_cancelBtn;
		private FormLayoutEngine m_layout = new FormLayoutEngine();

		private IWin32Window m_owner;
		private ErrorHandlerImpl m_handler;
		private java.lang.Runnable m_runner;
		private bool m_canceled;
		private bool m_done;
		private bool m_disabledFiltering;

		public ProgressMeter()
		{
			InitializeComponent();
			m_handler = new ErrorHandlerImpl(this);
			m_layout.setConstraints("m_subTitle.left=form.left+6,m_subTitle.top=form.top+6,m_subTitle.right=form.right-6," +
				"m_part.left=form.left+6,m_part.top=m_subTitle.bottom+6,m_part.right=form.right-6," +
				"m_bar.left=form.left+6,m_bar.top=m_part.bottom+6,m_bar.right=form.right-6," +
				"m_cancelBtn.right=form.right-6,m_cancelBtn.bottom=form.bottom-6," +
				"m_messages.left=form.left+6,m_messages.top=m_bar.bottom+6,m_messages.right=form.right-6,m_messages.bottom=m_cancelBtn.top-6");
			m_layout.SetEnabled(this, true);
			UIDefaults.configureAsDialog(this);
		}

		private void InitializeComponent()
		{
			m_subTitle = new System.Windows.Forms.Label();
			m_part = new System.Windows.Forms.Label();
			m_bar = new System.Windows.Forms.ProgressBar();
			m_messages = new System.Windows.Forms.ListBox();
			m_cancelBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			m_subTitle.Name = "m_subTitle";
			m_subTitle.Size = new System.Drawing.Size(360, 16);
			m_part.Name = "m_part";
			m_part.Size = new System.Drawing.Size(360, 16);
			m_bar.Name = "m_bar";
			m_bar.Size = new System.Drawing.Size(360, 20);
			m_messages.Name = "m_messages";
			m_messages.Size = new System.Drawing.Size(360, 80);
			m_cancelBtn.Name = "m_cancelBtn";
			m_cancelBtn.Size = new System.Drawing.Size(75, 24);
			m_cancelBtn.Text = Res.getActionInfo(ResIDs.CANCEL_BUTTON_ACTION).getText();
			m_cancelBtn.Click += new EventHandler(cancel_Click);
			this.Controls.Add(m_subTitle);
			this.Controls.Add(m_part);
			this.Controls.Add(m_bar);
			this.Controls.Add(m_messages);
			this.Controls.Add(m_cancelBtn);
			this.Name = "ProgressMeter";
			this.ClientSize = new System.Drawing.Size(372, 200);
			this.Shown += new EventHandler(meter_Shown);
			this.Closing += new System.ComponentModel.CancelEventHandler(meter_Closing);
			this.ResumeLayout(false);
		}

		public virtual void setOwner(IWin32Window owner)
		{
			m_owner = owner;
		}

		/// <summary>
		/// Shows the meter modally; the runner starts once it is shown, and start returns when
		/// the meter has closed.
		/// </summary>
		public virtual void start(String caption, int total, java.lang.Runnable runner)
		{
			this.Text = caption;
			m_bar.Maximum = Math.Max(total, 1);
			m_bar.Value = 0;
			m_runner = runner;
			m_canceled = false;
			m_done = false;
			// Held-back input would keep Cancel from being pressed while the work runs.
			m_disabledFiltering = false;
			if (MessageFilterImpl.isFiltering())
			{
				MessageFilterImpl.getMessageFilter().setIsRunning(false);
				m_disabledFiltering = true;
			}
			try
			{
				this.ShowDialog(m_owner);
			}
			finally
			{
				if (m_disabledFiltering)
					MessageFilterImpl.getMessageFilter().setIsRunning(true);
			}
		}

		private void meter_Shown(object sender, EventArgs e)
		{
			try
			{
				m_runner.run();
			}
			catch (Exception ex)
			{
				m_handler.handleError(null, null, ex, null, null, 0, 0, ErrorHandler.ERROR);
			}
			finally
			{
				done();
			}
		}

		public virtual void next(String name)
		{
			if (m_bar.Value < m_bar.Maximum)
				m_bar.Value = m_bar.Value + 1;
			m_part.Text = name;
			Application.DoEvents();
		}

		public virtual void updateProgress(String name, int progress, int total)
		{
			m_bar.Maximum = Math.Max(total, 1);
			m_bar.Value = Math.Min(Math.Max(progress, 0), m_bar.Maximum);
			m_part.Text = name;
			Application.DoEvents();
		}

		public virtual void setSubTitle(String subtitle)
		{
			m_subTitle.Text = subtitle;
		}

		public virtual bool isCanceled()
		{
			return m_canceled;
		}

		public virtual void userCancled()
		{
			m_canceled = true;
		}

		public virtual void reportNotDone(String message)
		{
			m_messages.Items.Add(message);
		}

		public virtual void warn(String typeKey, String subject, String description)
		{
			m_messages.Items.Add(subject + " " + description);
		}

		public virtual ErrorHandler getErrorHandler()
		{
			return m_handler;
		}

		public virtual bool isVisible()
		{
			return this.Visible;
		}

		/// <summary>
		/// The work is started from the Shown event, so the meter is already on screen then.
		/// </summary>
		public virtual void waitForVisible()
		{
			while (m_runner != null && !m_done && !this.Visible)
				Application.DoEvents();
		}

		/// <summary>
		/// Ends the run. With messages listed the meter stays open, its button closing it;
		/// otherwise it closes now.
		/// </summary>
		public virtual void done()
		{
			if (m_done)
				return;
			m_done = true;
			if (m_messages.Items.Count > 0)
				m_cancelBtn.Text = Res.getActionInfo(ResIDs.CLOSE_BUTTON_ACTION).getText();
			else if (this.Visible)
				this.Close();
		}

		private void cancel_Click(object sender, EventArgs e)
		{
			if (m_done)
				this.Close();
			else
				userCancled();
		}

		/// <summary>
		/// Closing the window while the work runs asks it to stop instead.
		/// </summary>
		private void meter_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!m_done)
			{
				e.Cancel = true;
				userCancled();
			}
		}
	}
}
