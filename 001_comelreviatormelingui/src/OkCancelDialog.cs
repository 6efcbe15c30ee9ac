/*
 * Provides a modal dialog with OK and Cancel buttons anchored at the bottom right, around one
 * caller-supplied center control that a FormLayoutEngine stretches to fill the rest. Layout comes
 * from text constraints: pack sizes the form to the engine's preferred size, and ShowDialog fixes
 * that as the minimum size. The center control may offer an extra button-row control that sits
 * left or right of the buttons. Pressing OK runs the optional InputValidator, and the dialog
 * closes only if it passes, with getIsOK telling callers how it ended. While the dialog is shown,
 * the shared MessageFilterImpl is paused if it was running and restarted afterwards.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;
using com.elrevia.tormelin.gui.view;
using System.Drawing.Printing;
using System.Drawing.Design;
using System.ComponentModel.Design;
namespace com.elrevia.tormelin.gui
{
	[com.ms.vjsharp.cor.JavaInterfaces("2;com/elrevia/tormelin/gui/model/OkEnablerListener;com/elrevia/tormelin/gui/SizableComponent;")]
	public class OkCancelDialog : System.Windows.Forms.Form, com.elrevia.tormelin.gui.model.OkEnablerListener, SizableComponent
	{
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set true only by a validated OK click or setIsOK; Cancel clears it.
		/// </summary>
		private bool m_isOK = false;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public System.Windows.Forms.Button okBtn;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public System.Windows.Forms.Button cancelBtn;
		private com.elrevia.tormelin.gui.model.InputValidator m_validator = null;
		private System.Windows.Forms.Control m_focusControl = null;
		/// <summary>
		/// The first time something is painted, set the focus
		/// to the control that I was told to focus
		/// </summary>
		private bool m_bFirstUpdate = true;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public ErrorHandlerImpl m_handler;
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public FormLayoutEngine m_layout = new FormLayoutEngine();
		/// <summary>
		/// The control placed by addCenterControl, removed again if another one replaces it.
		/// </summary>
		private System.Windows.Forms.Control m_centerControl = null;
		private System.Windows.Forms.Control m_extension = null;
		/// <summary>
		/// Where the extension goes: 1 puts it at the right with Cancel to its left, 0 puts it at
		/// the bottom left, and any other value adds it without a layout constraint.
		/// </summary>
		private int m_extLoc = 0;
		/// <summary>
		/// True only when this dialog stopped a running filter, so it restarts only the filtering
		/// it stopped itself.
		/// </summary>
		private bool m_disabledFiltering;

		public OkCancelDialog(System.String title) : base()
		{
			// Created before InitializeComponent, which creates the buttons that setConstraints
			// and the Cancel/Accept assignments below refer to by name.
			m_handler = new ErrorHandlerImpl(this);
			InitializeComponent();
			SetStyle(System.Windows.Forms.ControlStyles.DoubleBuffer, true);
			SetStyle(System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(System.Windows.Forms.ControlStyles.UserPaint, true);
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.Windows.Forms.Form)this).Text = title;
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.OkCancelDialog_Paint);
			// Places Cancel 6 pixels from the right and bottom edges, with OK 6 pixels to its left
			// on the same baseline.
			setConstraints("cancelBtn.right=form.right-6,cancelBtn.bottom=form.bottom-6,okBtn.right=cancelBtn.left-6,okBtn.bottom=form.bottom-6");
			com.elrevia.tormelin.gui.TabOrder.setTabOrder("okBtn, cancelBtn", this);
			// Escape triggers Cancel and Enter triggers OK, until setOkDefault(false) removes the
			// Enter binding.
			this.CancelButton = cancelBtn;
			this.AcceptButton = okBtn;
			// Turns the cached application image into a bitmap and wraps its icon handle for the
			// title bar.
			this.Icon = System.Drawing.Icon.FromHandle(new System.Drawing.Bitmap(IconCache.getIcon(ApplicationIcon.getIcon())).GetHicon());
			UIDefaults.configureAsDialog(this);
		}

		public virtual void  setConstraints(System.String c)
		{
			// Replaces any earlier constraint set, so each caller must pass the full layout,
			// buttons included.
			m_layout.setConstraints(c);
			m_layout.SetEnabled(this, true);
		}

		public virtual System.Drawing.Size getPreferredSize()
		{
			// The engine derives this from the constraints and the current child controls.
			return m_layout.getPreferredSize(this);
		}

		public virtual void  pack()
		{
			OkCancelDialog dlg = this;
			// Sets the client area, not the outer size, so borders and the title bar come on top
			// of the preferred size.
			System.Drawing.Size size = getPreferredSize();
			dlg.ClientSize = size;
		}

		public  virtual System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner)
		{
			OkCancelDialog thisDlg = this;
			// Filtering is paused before the modal loop starts and resumed once it ends, however the
			// dialog closed (OK, Cancel, Escape, the close box).
			thisDlg.disableFiltering();
			pack();
			// Taken after pack, so the user cannot shrink the window below the preferred layout.
			MinimumSize = thisDlg.Size;
			// With no owner there is no parent to center on, so the dialog centers on the screen.
			if (owner == null)
				thisDlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			System.Windows.Forms.DialogResult result = base.ShowDialog(owner);
			thisDlg.enableFiltering();
			return result;
		}

		public virtual System.Windows.Forms.DialogResult ShowDialog()
		{
			OkCancelDialog thisDlg = this;
			// Unlike the owner overload, this always centers on the screen.
			thisDlg.disableFiltering();
			pack();
			MinimumSize = thisDlg.Size;
			thisDlg.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			System.Windows.Forms.DialogResult result = base.ShowDialog();
			thisDlg.enableFiltering();
			return result;
		}

		public virtual void  Hide()
		{
			OkCancelDialog thisDlg = this;
			// A later enableFiltering at the end of ShowDialog does nothing, because this call has
			// already cleared the flag.
			thisDlg.enableFiltering();
			base.Hide();
		}

		public virtual void  set_Visible(bool value)
		{
			OkCancelDialog thisDlg = this;
			thisDlg.enableFiltering();
			base.Visible = value;
		}

		public virtual com.elrevia.tormelin.gui.model.InputValidator getInputValidator()
		{
			return m_validator;
		}

		public virtual void  setInputValidator(com.elrevia.tormelin.gui.model.InputValidator value)
		{
			m_validator = value;
		}

		public virtual void  addCenterControl(System.Windows.Forms.Control control)
		{
			OkCancelDialog dlg = this;
			System.String centername = control.Name;
			dlg.SuspendLayout();
			if (m_centerControl != null)
				dlg.Controls.Remove(m_centerControl);
			if (m_extension != null)
				dlg.Controls.Remove(m_extension);
			System.Windows.Forms.Control extboth = null;
			if (control is IButtonExtension)
			{
				System.Object @object = ((IButtonExtension) control).getButtonExtension();
				// m_extLoc changes only here; for other controls m_extension stays null, so a
				// value left from an earlier control does not matter.
				m_extLoc = ((IButtonExtension) control).getExtensionLocation();
				if (@object != null && @object is System.Windows.Forms.Control)
				{
					extboth = (System.Windows.Forms.Control) @object;
				}
			}
			// The buttons are re-added along with the new control so that all names used in the
			// constraints are children of the form.
			dlg.Controls.Add(okBtn);
			dlg.Controls.Add(cancelBtn);
			dlg.Controls.Add(control);
			if (extboth != null)
				dlg.Controls.Add(extboth);
			m_extension = extboth;
			m_centerControl = control;
			int centheight = control.ClientSize.Height;
			int centwidth = control.ClientSize.Width;
			dlg.ClientSize = new System.Drawing.Size(centwidth, centheight + 30);
			// Layout is not forced here; the positions come from the constraints set below.
			dlg.ResumeLayout(false);
			System.String tmpConstraints = null;
			System.String lConstraints = null;
			System.String rextboth = null;
			if (m_extension != null && m_extLoc == 1)
			{
				rextboth = m_extension.Name;
				lConstraints = rextboth + ".right=form.right-6," + rextboth + ".bottom=form.bottom-6,cancelBtn.right=" + rextboth + ".left-6,";
			}
			else
				lConstraints = "cancelBtn.right=form.right-6,";
			tmpConstraints = lConstraints + "cancelBtn.bottom=form.bottom-6,okBtn.right=cancelBtn.left-6,okBtn.bottom=form.bottom-6," + centername + ".top=form.top+6," + centername + ".left=form.left+6," + centername + ".right=form.right-6," + centername + ".bottom=cancelBtn.top-6";
			System.String lextboth = null;
			if (m_extension != null && m_extLoc == 0)
			{
				lextboth = m_extension.Name;
				tmpConstraints = tmpConstraints + "," + lextboth + ".left=form.left+6," + lextboth + ".bottom=form.bottom-6";
			}
			this.setConstraints(tmpConstraints);
			com.elrevia.tormelin.gui.TabOrder.setTabOrder("okBtn, cancelBtn, " + centername, this);
		}

		public virtual void  addCenterControlWithoutSuspending(System.Windows.Forms.Control control)
		{
			OkCancelDialog dlg = this;
			System.String centername = control.Name;
			if (m_centerControl != null)
				dlg.Controls.Remove(m_centerControl);
			if (m_extension != null)
				dlg.Controls.Remove(m_extension);
			System.Windows.Forms.Control extboth = null;
			if (control is IButtonExtension)
			{
				System.Object @object = ((IButtonExtension) control).getButtonExtension();
				m_extLoc = ((IButtonExtension) control).getExtensionLocation();
				if (@object != null && @object is System.Windows.Forms.Control)
				{
					extboth = (System.Windows.Forms.Control) @object;
				}
			}
			dlg.Controls.Add(okBtn);
			dlg.Controls.Add(cancelBtn);
			dlg.Controls.Add(control);
			if (extboth != null)
				dlg.Controls.Add(extboth);
			m_extension = extboth;
			m_centerControl = control;
			int centheight = control.ClientSize.Height;
			int centwidth = control.ClientSize.Width;
			dlg.ClientSize = new System.Drawing.Size(centwidth, centheight + 30);
			System.String tmpConstraints = null;
			System.String lConstraints = null;
			System.String rextboth = null;
			if (m_extension != null && m_extLoc == 1)
			{
				rextboth = m_extension.Name;
				lConstraints = rextboth + ".right=form.right-6," + rextboth + ".bottom=form.bottom-6,cancelBtn.right=" + rextboth + ".left-6,";
			}
			else
				lConstraints = "cancelBtn.right=form.right-6,";
			tmpConstraints = lConstraints + "cancelBtn.bottom=form.bottom-6,okBtn.right=cancelBtn.left-6,okBtn.bottom=form.bottom-6," + centername + ".top=form.top+6," + centername + ".left=form.left+6," + centername + ".right=form.right-6," + centername + ".bottom=cancelBtn.top-6";
			System.String lextboth = null;
			if (m_extension != null && m_extLoc == 0)
			{
				lextboth = m_extension.Name;
				tmpConstraints = tmpConstraints + "," + lextboth + ".left=form.left+6," + lextboth + ".bottom=form.bottom-6";
			}
			this.setConstraints(tmpConstraints);
			com.elrevia.tormelin.gui.TabOrder.setTabOrder("okBtn, cancelBtn, " + centername, this);
		}

		public virtual void  setOkInvisible(com.elrevia.tormelin.gui.model.action.ActionInfo info)
		{
			okBtn.Visible = false;
			cancelBtn.Text = info.getText();
		}

		public virtual void  setOkText(com.elrevia.tormelin.gui.model.action.ActionInfo info)
		{
			okBtn.Text = info.getText();
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		virtual public bool isValidInput()
		{
			// With no validator set, any input is valid.
			if (m_validator == null)
				return true;
			try
			{
				return m_validator.isValidInput();
			}
			catch (System.Exception e_)
			{
				// A validator exception is reported through the error handler and counts as
				// invalid input, so the dialog stays open.
				m_handler.handleError(null, null, e_, null, null, 0, 0, 1);
				return false;
			}
		}

		public virtual void  setOKEnabled(bool enable)
		{
			okBtn.Enabled = enable;
		}

		public virtual void  setOkDefault(bool setDefault)
		{
			OkCancelDialog thisDlg = this;
			// Passing false removes the Enter key's binding to OK; passing true restores it.
			thisDlg.AcceptButton = !setDefault?null:okBtn;
		}

		public virtual void  setFocusControl(System.Windows.Forms.Control control)
		{
			m_focusControl = control;
		}

		public virtual bool getIsOK()
		{
			return this.m_isOK;
		}

		public virtual void  setIsOK(bool ok)
		{
			this.m_isOK = ok;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		override protected void Dispose(bool disposing)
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

		private void  disableFiltering()
		{
			// Cleared first so that a filter already stopped by someone else is not restarted by
			// this dialog.
			m_disabledFiltering = false;
			if (MessageFilterImpl.isFiltering())
			{
				MessageFilterImpl filter = MessageFilterImpl.getMessageFilter();
				filter.setIsRunning(false);
				m_disabledFiltering = true;
			}
		}

		private void  enableFiltering()
		{
			if (m_disabledFiltering)
			{
				MessageFilterImpl filter = MessageFilterImpl.getMessageFilter();
				filter.setIsRunning(true);
				m_disabledFiltering = false;
			}
		}

		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void  InitializeComponent()
		{
			OkCancelDialog thisDlg = this;
			this.okBtn = new System.Windows.Forms.Button();
			this.cancelBtn = new System.Windows.Forms.Button();
			thisDlg.SuspendLayout();
			this.okBtn.Location = new System.Drawing.Point(160, 232);
			this.okBtn.Name = "okBtn";
			this.okBtn.Size = new System.Drawing.Size(72, 24);
			this.okBtn.TabIndex = 0;
			this.okBtn.Text = Res.getActionInfo(ResIDs.OK_BUTTON_ACTION).getText();
			this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
			this.cancelBtn.Location = new System.Drawing.Point(240, 232);
			this.cancelBtn.Name = "cancelBtn";
			this.cancelBtn.Size = new System.Drawing.Size(72, 24);
			this.cancelBtn.TabIndex = 1;
			this.cancelBtn.Text = Res.getActionInfo(ResIDs.CANCEL_BUTTON_ACTION).getText();
			this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
			this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(328, 270);
			thisDlg.Controls.Add(cancelBtn);
			thisDlg.Controls.Add(okBtn);
			this.Name = "OkCancelDialog";
			thisDlg.ResumeLayout(false);
		}

		/// <summary> Paint event: on the first paint, focus the requested control.
		/// </summary>
		private void  OkCancelDialog_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Focus is set at paint time because the target control cannot take focus until the
			// dialog is shown.
			if (m_bFirstUpdate)
			{
				m_bFirstUpdate = false;
				if (m_focusControl != null)
					m_focusControl.Focus();
			}
		}

		private void  okBtn_Click(System.Object sender, System.EventArgs e)
		{
			OkCancelDialog thisDlg = this;
			// On invalid input the handler only clears the flag, so the dialog stays open for
			// correction.
			if (isValidInput())
			{
				this.m_isOK = true;
				// Setting DialogResult ends a modal ShowDialog, and set_Visible(false) below also
				// restarts any filtering this dialog paused.
				thisDlg.DialogResult = System.Windows.Forms.DialogResult.OK;
				this.set_Visible(false);
			}
			else
				this.m_isOK = false;
		}

		private void  cancelBtn_Click(System.Object sender, System.EventArgs e)
		{
			// The button's DialogResult of Cancel closes the form; this handler only records that
			// the dialog was not accepted.
			this.m_isOK = false;
		}
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		virtual public System.Object MemberwiseClone()
		{
			// Calls the runtime's clone hook on this object before returning a shallow member copy
			// from the base class.
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
