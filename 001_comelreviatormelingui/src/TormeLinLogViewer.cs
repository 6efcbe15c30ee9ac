/*
 * Shows a read-only, non-wrapping log with a label above it and a reload button to its right,
 * placed by FormLayoutEngine constraints enabled on this control. The log is read through
 * TormeLinLogViewerModel.getLog at construction and again on each reload click.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using com.tormelin;
using Label = System.Windows.Forms.Label;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
	public class TormeLinLogViewer : UserControl
	{
		private Label m_label;
		private Button m_reload;		
		private TormeLinRichTextBox m_text;
		private ErrorHandler m_handler;

		public TormeLinLogViewer()
		{		
			m_handler = new ErrorHandlerImpl(this);
			this.InitializeComponent();			

			// layout
			FormLayoutEngine layout = new FormLayoutEngine();
			layout.setConstraints("m_label.left=form.left,"
				+ "m_label.top=form.top,"
				+ "m_text.left=m_label.left," 
				+ "m_text.top=m_label.bottom," 
				+ "m_text.right=m_reload.left-6," 
				+ "m_text.bottom=form.bottom,"
				+ "m_reload.right=form.right,"
				+ "m_reload.top=m_text.top");
			layout.SetEnabled(this, true);

			// update text
			try
			{
				// A read failure here is ignored and leaves the box empty; the reload button
				// reports the same failure through the error handler instead.
				m_text.Text = TormeLinLogViewerModel.getLog();
			}
			catch (java.io.IOException ioe)
			{
			}			
		}

		private void InitializeComponent()
		{               						
			this.m_label = new System.Windows.Forms.Label();
			this.m_reload = new System.Windows.Forms.Button();			
			this.m_text = new TormeLinRichTextBox();
			this.SuspendLayout();			
			// this.m_label
			this.m_label.Name = "m_label";
			this.m_label.Text = Res.getActionInfo(
				ResIDs.TORMELIN_LOG_VIEWER_LOG_LABEL_ACTION).getText();
			// this.m_reload
			this.m_reload.Name = "m_reload";	
			this.m_reload.Text = Res.getActionInfo(
				ResIDs.TORMELIN_LOG_VIEWER_RELOAD_BUTTON_ACTION).getText();
			this.m_reload.Click +=new System.EventHandler(reloadClick);
			// this.m_text
			this.m_text.Name = "m_text";
			this.m_text.set_ReadOnly(true, this);
			this.m_text.set_Multiline(true);
			this.m_text.WordWrap = false;
			this.m_text.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Both;
			this.Controls.Add(this.m_label);
			this.Controls.Add(this.m_reload);
			this.Controls.Add(this.m_text);
			this.Name = "TormeLinLogViewer";
			this.Size = new System.Drawing.Size(500, 400);
			this.ResumeLayout(false);
		}

		private void reloadClick(System.Object sender, System.EventArgs e)
		{
			try
			{
				m_text.Text = TormeLinLogViewerModel.getLog();
			}
			catch (java.io.IOException ioe)
			{
				m_handler.handleError(null, null, ioe, null, null, 0, 0, 1);
			}
		}
	}
}
