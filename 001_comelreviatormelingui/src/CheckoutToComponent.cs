/*
 * Lets the user choose where a checkout goes, either the default working path or a typed or
 * browsed path, and which end-of-line conversion to apply. The constructor builds the controls,
 * lays out the two group boxes with constraint strings and preselects an end-of-line option from
 * the client's automatic setting. A caller supplies the default path and file name with setPath,
 * then reads the result through getPath and getEOL. getPath turns a typed directory into a file
 * path by appending the working name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model.action;
using com.tormelin;

namespace com.elrevia.tormelin.gui
{
	public class CheckoutToComponent : UserControl
	{
		private const string EOL_CR = "\r";
		
		private const string EMPTY = "";
		
		private const string EOL_LF = "\n";
		
		private const string EOL_CRLF = "\r\n";
		
		private RadioButton m_to;
		
		private RadioButton m_default;
		
		private TormeLinRichTextBox m_pathField;
		
		private RadioButton m_none;
		
		private RadioButton m_crlf;
		
		private RadioButton m_lf;
		
		private RadioButton m_cr;
		
		private Button m_browseBtn;
		
		private GroupBox m_eolBox;
		
		private GroupBox m_locBox;
		
		private SaveFileDialog m_saveToDialog;
		
		private string m_workingPath;
		
		private string m_workingName;
		
		private string m_eol;
		
		public CheckoutToComponent()
		{
			InitializeComponent();
			// The constraints place controls relative to the group box ("form") and to each other;
			// the browse button starts at 92% of the box width and the path field stretches up to
			// 6 pixels before it.
			layoutControl(m_locBox, "m_default.left=form.left+6,m_default.top=form.top+18,m_to.left=form.left+6,m_to.top=m_default.bottom+12,m_browseBtn.right=form.right-6,m_browseBtn.left=form.92%,m_pathField.left=m_to.left+18,m_pathField.right=m_browseBtn.left-6,m_pathField.top=m_to.bottom+3,m_browseBtn.top=m_pathField.top,m_browseBtn.bottom=m_pathField.bottom");
			TabOrder.setTabOrder("m_default, m_to, m_pathField, m_browseBtn", m_locBox);
			
			layoutControl(m_eolBox, "m_none.left=form.left+6,m_none.top=form.top+18,m_crlf.left=form.left+6,m_crlf.top=m_none.bottom+6,m_lf.left=form.left+6,m_lf.top=m_crlf.bottom+6,m_cr.left=form.left+6,m_cr.top=m_lf.bottom+6");
			TabOrder.setTabOrder("m_none, m_crlf, m_lf, m_cr", m_eolBox);
			
			layoutControl(this, "m_locBox.left=form.left,m_locBox.right=form.right,m_locBox.top=form.top,m_eolBox.left=form.left,m_eolBox.right=form.right,m_eolBox.bottom=form.bottom,m_eolBox.top=m_locBox.bottom+12");
			TabOrder.setTabOrder("m_locBox, m_eolBox", this);
			
			m_workingPath = "";
			m_workingName = "";
			
			try
			{
				// If reading the client setting throws, m_eol becomes null and the None option is
				// chosen below.
				m_eol = FileUtils.getClientAutoEOL();
			}
			catch (java.io.IOException ioe)
			{
				m_eol = null;
			}
			
			m_default.Checked = true;
			// Default was just checked, so the path field and browse button start disabled;
			// toChanged keeps them in step afterwards.
			m_pathField.Enabled = m_to.Checked;
			m_browseBtn.Enabled = m_to.Checked;
			if (m_eol != null)
			{
				m_none.Enabled = true;
				m_crlf.Enabled = true;
				m_lf.Enabled = true;
				m_cr.Enabled = true;
				// Any detected value other than CRLF, CR or LF selects None.
				if (m_eol.Equals(EOL_CRLF))
					m_crlf.Checked = true;
				else if (m_eol.Equals(EOL_CR))
					m_cr.Checked = true;
				else if (m_eol.Equals(EOL_LF))
					m_lf.Checked = true;
				else
					m_none.Checked = true;
			}
			else
			{
				m_none.Checked = true;
				
				m_crlf.Enabled = true;
				m_lf.Enabled = true;
				m_cr.Enabled = true;
			}
		}
		
		/// <summary>
		/// The name is kept for getPath, which appends it when the typed path turns out to be a
		/// directory.
		/// </summary>
		public virtual void  setPath(System.String path, System.String name)
		{
			((RichTextBox) m_pathField).Text = path;
			m_workingPath = path;
			m_workingName = name;
		}
		
		/// <summary>
		/// Example: with the "to" option checked, a field holding an existing directory C:\out and
		/// a working name a.txt gives C:\out\a.txt. An empty field or the default option gives the
		/// working path, and a path that does not exist is returned as typed.
		/// </summary>
		public virtual System.String getPath()
		{
			if (!m_to.Checked)
				return m_workingPath;
			
			System.String path = m_pathField.Text;
			
			if (path == "")
				return m_workingPath;
			
			if (System.IO.File.Exists(path))
				return path;
			else if (System.IO.Directory.Exists(path))
				return path + "\\" + m_workingName;
			else
				return path;
		}
		
		/// <summary>
		/// None yields null, so a string comes back only for CR, LF or CRLF.
		/// </summary>
		public virtual System.String getEOL()
		{
			if (m_cr.Checked)
				return EOL_CR;
			if (m_lf.Checked)
				return EOL_LF;
			if (m_crlf.Checked)
				return EOL_CRLF;
			return null;
		}
		
		/// <summary>
		/// Each call makes its own FormLayoutEngine, gives it the constraints and enables it on the
		/// given control.
		/// </summary>
		private void  layoutControl(Control control, System.String constraints)
		{
			FormLayoutEngine engine = new FormLayoutEngine();
			engine.setConstraints(constraints);
			engine.SetEnabled(control, true);
		}
		
		private void  InitializeComponent()
		{
			this.m_to = new RadioButton();
			this.m_default = new RadioButton();
			this.m_pathField = new TormeLinRichTextBox();
			this.m_none = new RadioButton();
			this.m_crlf = new RadioButton();
			this.m_lf = new RadioButton();
			this.m_cr = new RadioButton();
			this.m_browseBtn = new Button();
			this.m_eolBox = new GroupBox();
			this.m_locBox = new GroupBox();
			this.m_saveToDialog = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			this.m_eolBox.SuspendLayout();
			this.m_locBox.SuspendLayout();
			this.m_to.Name = "m_to";
			this.m_to.Text = Res.getActionInfo(ResIDs.CHECKOUT_TO_TO_CHECKBOX_ACTION).getText();
			this.m_to.CheckedChanged += new System.EventHandler(this.toChanged);
			this.m_default.Name = "m_default";
			this.m_default.Text = Res.getActionInfo(ResIDs.CHECKOUT_DEFAULT_CHECKBOX_ACTION).getText();
			this.m_pathField.Name = "m_pathField";
			this.m_none.Name = "m_none";
			this.m_none.Text = Res.getActionInfo(ResIDs.CHECKOUT_TO_EOL_NONE_RADIO_ACTION).getText();
			this.m_crlf.Name = "m_crlf";
			this.m_crlf.Text = Res.getActionInfo(ResIDs.CHECKOUT_TO_EOL_CRLF_RADIO_ACTION).getText();
			this.m_lf.Name = "m_lf";
			this.m_lf.Text = Res.getActionInfo(ResIDs.CHECKOUT_TO_EOL_LF_RADIO_ACTION).getText();
			this.m_cr.Name = "m_cr";
			this.m_cr.Text = Res.getActionInfo(ResIDs.CHECKOUT_TO_EOL_CR_RADIO_ACTION).getText();
			this.m_browseBtn.Name = "m_browseBtn";
			this.m_browseBtn.Text = Res.getActionInfo(ResIDs.BROWSE_ABBREV_BUTTON_ACTION).getText();
			this.m_browseBtn.Click += new System.EventHandler(this.browseClicked);
			this.m_eolBox.Name = "m_eolBox";
			this.m_eolBox.Text = Res.getString(ResIDs.EOL_CONVERSION_TITLE_BORDER);
			this.m_locBox.Name = "m_locBox";
			this.m_locBox.Text = Res.getString(ResIDs.TO_LOCATION_TITLE_BORDER);
			this.m_locBox.Controls.Add(this.m_to);
			this.m_locBox.Controls.Add(this.m_default);
			this.m_locBox.Controls.Add(this.m_pathField);
			this.m_locBox.Controls.Add(this.m_browseBtn);
			this.m_eolBox.Controls.Add(this.m_none);
			this.m_eolBox.Controls.Add(this.m_crlf);
			this.m_eolBox.Controls.Add(this.m_lf);
			this.m_eolBox.Controls.Add(this.m_cr);
			this.Name = "CheckoutToComponent";
			this.Size = new System.Drawing.Size(430, 270);
			this.Controls.Add(this.m_eolBox);
			this.Controls.Add(this.m_locBox);
			this.m_eolBox.ResumeLayout(false);
			this.m_locBox.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		
		/// <summary>
		/// Wired to m_to.CheckedChanged, which also fires when the default option is chosen,
		/// because the two radios share a group box.
		/// </summary>
		private void  toChanged(System.Object sender, System.EventArgs e)
		{
			m_pathField.Enabled = m_to.Checked;
			m_browseBtn.Enabled = m_to.Checked;
		}
		
		private void  browseClicked(System.Object sender, System.EventArgs e)
		{
			m_saveToDialog.Title = Res.getString(ResIDs.FILE_CHOOSER_SELECT_FILE);
			m_saveToDialog.InitialDirectory = m_browseBtn.Text;
			System.Windows.Forms.DialogResult result = m_saveToDialog.ShowDialog(this);
			if (result.Equals(System.Windows.Forms.DialogResult.OK))
				((RichTextBox) m_pathField).Text = m_saveToDialog.FileName;
		}
		
		/// <summary>
		/// The save dialog is disposed once and then nulled, so a repeated call skips it.
		/// </summary>
		protected override void  Dispose(bool disposing)
		{
			if (disposing && m_saveToDialog != null)
			{
				m_saveToDialog.Dispose();
				m_saveToDialog = null;
			}
			base.Dispose(disposing);
		}
	}
}
