/*
 * A modal dialog that stands in for a message box and takes its own set of option buttons. show
 * places an icon chosen by message type, the caller's message control, and one button per
 * ErrorHandlerOption, then runs ShowDialog and returns the option the user clicked. If the user
 * closes the dialog another way, it returns the default option. The application's message filter
 * is paused while the dialog is shown, and Dispose restarts it only when this instance was the one
 * that paused it. show disposes the form before it returns, so each instance serves one call.
 */
using System;
using com.ms.vjsharp.cor;
using System.Text;
using System.Drawing;
using System.ComponentModel;
using com.tormelin;
using System.Windows.Forms;
using System.Runtime;
using com.ms.vjsharp.lang;
using System.Runtime.CompilerServices;
using com.elrevia.tormelin;
using com.elrevia.tormelin.gui;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;
using com.elrevia.tormelin.gui.model.action;
namespace com.elrevia.tormelin.gui
{
#region Use Directives

#endregion

/// 
/// A component used to display messages to the user, replaces the
/// MessageBox functionality in order to
/// provide custom option buttons.
/// 
public class MessageComponent : System.Windows.Forms.Form
{
	/// 
	/// buttonPanel  Description of Field
	/// 
	private FormLayoutPanel buttonPanel;
	/// 
	/// m_selectedOption  Description of Field
	/// 
	private ErrorHandlerOption m_selectedOption;
	
	private FormLayoutPanel topPanel;
	private System.Windows.Forms.PictureBox pictureBox1;
	private System.Windows.Forms.Button button1;
	/// <summary>
	/// Layout engine for the whole form, placing topPanel above buttonPanel; show sets its
	/// constraints.
	/// </summary>
	private FormLayoutEngine m_mainLayout;
	/// 
	/// m_disabledFiltering  Description of Field
	/// 
	private bool m_disabledFiltering;

	private System.ComponentModel.Container components;

	/// 
	/// MessageComponent  Constructor
	/// 
	public MessageComponent() : base()
	{
		m_mainLayout = new FormLayoutEngine();
		m_selectedOption = null;
		m_disabledFiltering = false;

		components = null;

		InitializeComponent();
		// Dialog styling is applied after InitializeComponent, so it acts on controls that already
		// exist.
		UIDefaults.configureAsDialog(this);
		this.Icon = UIDefaults.getDefaultTormeLinIcon();
	} //-- MessageComponent

	/// 
	/// ShowDialog  Description of Method
	/// 
	public new virtual System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner)
	{
		// The filter is paused before the modal loop starts, and the Dispose that follows show
		// turns it back on.
		disableFiltering();
		return base.ShowDialog(owner);
	} //-- ShowDialog

	/// 
	/// ShowDialog  Description of Method
	/// 
	public new virtual System.Windows.Forms.DialogResult ShowDialog()
	{
		disableFiltering();
		return base.ShowDialog();
	} //-- ShowDialog
	
	/// 
	/// disableFiltering  Description of Method
	/// 
	private void  disableFiltering()
	{
		// The flag is set only when this call stops a filter that was running, so enableFiltering
		// restarts only what this instance stopped.
		m_disabledFiltering = false;
		if (MessageFilterImpl.isFiltering())
		{
			MessageFilterImpl filter = MessageFilterImpl.getMessageFilter();
			filter.setIsRunning(false);
			m_disabledFiltering = true;
		}
	} //-- disableFiltering
	
	/// 
	/// enableFiltering  Description of Method
	/// 
	private void  enableFiltering()
	{
		if (m_disabledFiltering)
		{
			MessageFilterImpl filter = MessageFilterImpl.getMessageFilter();
			filter.setIsRunning(true);
			// Clearing the flag makes a second Dispose call leave the filter alone.
			m_disabledFiltering = false;
		}
	} //-- enableFiltering
	
	#region Utility Methods 
	[com.ms.vjsharp.cor.JavaFlags(4)]
	protected override void Dispose(bool disposing)
	{
		// The filter is restored before the form is torn down, whether or not disposing is true.
		enableFiltering();
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	} //-- Dispose
	#endregion

	#region Windows Form Designer generated code 
	/// <summary>
	/// button1 is a placeholder, because show clears buttonPanel and adds its own buttons.
	/// </summary>
	private void  InitializeComponent()
	{
		this.buttonPanel = new FormLayoutPanel();
		this.button1 = new System.Windows.Forms.Button();
		this.pictureBox1 = new System.Windows.Forms.PictureBox();
		this.topPanel = new FormLayoutPanel();
		this.buttonPanel.SuspendLayout();
		this.topPanel.SuspendLayout();
		this.SuspendLayout();
		// 
		// buttonPanel
		// 
		this.buttonPanel.Controls.Add(this.button1);
		this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.buttonPanel.Location = new System.Drawing.Point(0, 110);
		this.buttonPanel.Name = "buttonPanel";
		this.buttonPanel.Size = new System.Drawing.Size(440, 32);
		this.buttonPanel.TabIndex = 0;
		// 
		// button1
		// 
		this.button1.Location = new System.Drawing.Point(80, 8);
		this.button1.Name = "button1";
		this.button1.Size = new System.Drawing.Size(96, 16);
		this.button1.TabIndex = 0;
		this.button1.Text = "button1";
		// 
		// pictureBox1
		// 
		this.pictureBox1.Location = new System.Drawing.Point(0, 0);
		this.pictureBox1.Name = "pictureBox1";
		this.pictureBox1.Size = new System.Drawing.Size(0, 0);
		this.pictureBox1.TabIndex = 0;
		this.pictureBox1.TabStop = false;
		// 
		// topPanel
		// 
		this.topPanel.Controls.Add(this.pictureBox1);
		this.topPanel.Dock = System.Windows.Forms.DockStyle.Fill;
		this.topPanel.Location = new System.Drawing.Point(0, 0);
		this.topPanel.Name = "topPanel";
		this.topPanel.Size = new System.Drawing.Size(440, 110);
		this.topPanel.TabIndex = 2;
		// 
		// MessageComponent
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(440, 142);
		this.Controls.Add(this.topPanel);
		this.Controls.Add(this.buttonPanel);
		this.Name = "MessageComponent";
		this.buttonPanel.ResumeLayout(false);
		this.topPanel.ResumeLayout(false);
		this.ResumeLayout(false);
	} //-- InitializeComponent
	#endregion

	/// 
	/// show  Description of Method
	/// 
	public virtual ErrorHandlerOption show(System.Windows.Forms.IWin32Window parent, int messageType, System.String title, System.Windows.Forms.Control message, ErrorHandlerOption[] options, int selectedIndex, int defaultOptionIndex)
	{
		if (title == null)
		{
			// A null title falls back to the application name.
			title = ApplicationName.getName();
		}
		
		if (options == null)
		{
			// A null options array becomes a single OK button, and both indices are reset to 0 to
			// match it. A non-null array needs defaultOptionIndex to be a valid index into it.
			options = new ErrorHandlerOption[]{ErrorHandlerOption.OK};
			selectedIndex = 0;
			defaultOptionIndex = 0;
		}
		
		this.Text = title;
		// The default option is set before showing, so closing the dialog without an option button
		// returns it.
		m_selectedOption = options[defaultOptionIndex];
		
		// This name must be "message" because topPanel's constraint string refers to it.
		message.Name = "message";
		
		// determine message symbol
		System.Drawing.Bitmap image = this.getMessageImage(messageType);

		// setup icon
		pictureBox1.Image = (Image) image;
		if (image != null)
		{
			pictureBox1.Size = image.Size;
		}
		else
		{
			// With no icon the picture box takes no space, so the message starts 30 px from the
			// panel's left edge (20 + 0 + 10).
			pictureBox1.Size = new System.Drawing.Size(0, 0);
		}
		// setup buttons
		buttonPanel.Controls.Clear();
		
		System.Text.StringBuilder constraints = new System.Text.StringBuilder();
		
		int max = options.Length;

		for (int ii = 0; ii < max; ii++)
		{
			ErrorHandlerOption o = options[ii];
			Button b = this.createButton(o);
			System.String name = "b" + ii;
			b.Name = name;
			buttonPanel.Controls.Add(b);

			// Each button is chained to the next one, so the last option ends up rightmost. With
			// three options the constraints are b0.right=b1.left-6, b0.top=b1.center,
			// b1.right=b2.left-6, b1.top=b2.center, and then b2 gets right=form.right-10,
			// top=form.top+6 and bottom=form.bottom-6.
			if (ii == max - 1)
			{
				constraints.Append(name + ".right=form.right-10," + name + ".top=form.top+6," + name + ".bottom=form.bottom-6");
			}
			else
			{
				constraints.Append(name + ".right=b" + (ii + 1) + ".left-6,");
				constraints.Append(name + ".top=b" + (ii + 1) + ".center,");
			}
		}

		// A valid selectedIndex overrides the AcceptButton that createButton gave to the OK
		// option. An index out of range keeps that earlier choice.
		if (selectedIndex >= 0 && selectedIndex < buttonPanel.Controls.Count)
		{
			Button defaultButton = (Button) buttonPanel.Controls[selectedIndex];
			this.AcceptButton = defaultButton;
		}

		System.String c1 = constraints.ToString();
		
		buttonPanel.setConstraints(c1);
		// layout components

		topPanel.Controls.Clear();
		topPanel.Controls.Add(pictureBox1);
		topPanel.Controls.Add(message);
		topPanel.setConstraints("pictureBox1.left=form.left+20," +
								"pictureBox1.top=form.top+20," +
								"message.left=pictureBox1.right+10," +
								"message.right=form.right-6," +
								"message.top=pictureBox1.top+10," +
								"message.bottom=form.bottom");

		m_mainLayout.setConstraints("buttonPanel.left=form.left+6," +
		                            "buttonPanel.bottom=form.bottom-6," +
		                            "buttonPanel.right=form.right-6," +
		                            "topPanel.left=form.left+6," +
		                            "topPanel.right=form.right-6," +
		                            "topPanel.top=form.top+6," +
		                            "topPanel.bottom=buttonPanel.top-6");
		m_mainLayout.SetEnabled(this, true);
		m_mainLayout.setMargin(6);
		
		this.StartPosition = FormStartPosition.CenterParent;

		// The form is sized to the layout's preferred size, and that size also becomes the
		// minimum, so the dialog cannot be shrunk to clip its contents.
		System.Drawing.Size d = m_mainLayout.getPreferredSize(this);
		this.ClientSize = d;
		base.MinimumSize = this.Size;

		if (parent == null)
		{
			this.StartPosition = FormStartPosition.CenterScreen; 
		 
		}

		// This blocks until a button or a close ends the dialog, and the ShowDialog override here
		// pauses the message filter.
		this.ShowDialog(parent);
		ErrorHandlerOption ret = m_selectedOption;
		// Disposing restarts the message filter, and it means this instance cannot be shown again.
		this.Dispose();
		return ret;
	} //-- show
	
	/// 
	/// guessSize  Description of Method
	/// 
	private System.Drawing.Size guessSize(System.Windows.Forms.Control message, System.Windows.Forms.Control button, System.Drawing.Bitmap image)
	{
		System.Drawing.Size msgSize = UIUtils.getPreferredSize(message);
		System.Drawing.Size buttonSize = UIUtils.getPreferredSize(button);
		int iconHeight = 0;
		if (image != null)
		{
			iconHeight = image.Height;
		}
		
		// The width stays at the form's current width, and the height adds 50 px to the other
		// parts. For example, a 40 px message, a 23 px button and a 32 px icon give 145.
		System.Drawing.Size guessSize = new System.Drawing.Size(this.Width, msgSize.Height + buttonSize.Height + iconHeight + 50);
		return guessSize;
	} //-- guessSize
	
	/// 
	/// getMessageImage  Description of Method
	/// 
	private System.Drawing.Bitmap getMessageImage(int type)
	{
		// INFO and any unknown type return null, which the caller shows as a zero-size icon.
		switch (type)
		{
			case MessageType.ERROR:
				return System.Drawing.SystemIcons.Error.ToBitmap();
			
			case MessageType.INFORMATION:
				return System.Drawing.SystemIcons.Information.ToBitmap();

			case MessageType.QUESTION:
				return System.Drawing.SystemIcons.Question.ToBitmap();

			case MessageType.WARNING:
				return System.Drawing.SystemIcons.Warning.ToBitmap();

			case MessageType.INFO:
				return null;
		}
		return null;
	} //-- getMessageImage
	
	/// 
	/// createButton  Description of Method
	/// 
	private System.Windows.Forms.Button createButton(ErrorHandlerOption option)
	{
		System.Windows.Forms.Button b = new System.Windows.Forms.Button();
		// The Tag carries the option so that button_Clicked can report which one was pressed.
		b.Tag = option;
		b.Text = option.getActionInfo().getText();
		b.Click += new System.EventHandler(button_Clicked);

		// OK becomes the Enter-key button and CANCEL the Escape-key button, so both keys go
		// through button_Clicked like a mouse click.
		if (option.Equals(ErrorHandlerOption.OK))
		{
			this.AcceptButton = b;
		}

		if (option.Equals(ErrorHandlerOption.CANCEL))
		{
			this.CancelButton = b;
		}

		return b;
	} //-- createButton

	/// 
	/// button_Clicked  Description of Method
	/// 
	private void  button_Clicked(System.Object source, System.EventArgs e)
	{
		// Only a button whose Tag holds an ErrorHandlerOption records a choice and closes the
		// dialog.
		if (source is System.Windows.Forms.Button)
		{
			Object o = ((System.Windows.Forms.Button) source).Tag;
			if (o is ErrorHandlerOption)
			{
				m_selectedOption = (ErrorHandlerOption) o;
				this.Close();
			}
		}
	} //-- button_Clicked

} //-- MessageComponent
}
