using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using com.ms.vjsharp.cor;
namespace com.elrevia.tormelin.gui
{
    using com.elrevia.tormelin.gui.model;
    /// <summary>
    /// <code>OpToolbarButton</code> <p>
    /// An Operation-based medium for invoking TormeLin menu commands from the
    /// toolbar.
    /// </summary>
    [JavaInterfaces("3;com/elrevia/tormelin/gui/IToolbarButton;com/elrevia/tormelin/gui/Action;com/elrevia/tormelin/gui/SizableComponent;")]
    public class OpToolbarButton : System.Windows.Forms.Button, com.elrevia.tormelin.gui.IToolbarButton, com.elrevia.tormelin.gui.Action, com.elrevia.tormelin.gui.SizableComponent
    {
        //==========================================================================
        // Constructors
        //==========================================================================

        public OpToolbarButton(com.elrevia.tormelin.gui.model.action.ActionInfo info, com.elrevia.tormelin.gui.model.action.Shortcut shortcut, com.elrevia.tormelin.gui.view.IconInfo icon, com.elrevia.tormelin.gui.model.action.Operation op, System.Object context, com.elrevia.tormelin.gui.model.ErrorHandler h)
        {
            this.Image = IconCache.getIcon(icon);
            m_op = op;
            m_context = context;
            m_handler = h;
            m_toolTip = info.getToolTip();
            if (shortcut != null)
            {
                m_keyStroke = ButtonFactory.getKeyStroke(shortcut);
                // The key text goes after the tooltip, separated by four spaces. For example,
                // "Check In" with display text "Ctrl+I" gives "Check In    Ctrl+I".
                if (m_keyStroke != null) m_toolTip = new java.lang.StringBuffer().append(m_toolTip).append(WHITE_SPACE_STRING).append(m_keyStroke.getDisplayText()).ToString();
            }
            // Each button owns its own ToolTip. ShowAlways makes it appear even when the form is
            // not active.
            ToolTip tip = new ToolTip();
            tip.SetToolTip(this, m_toolTip);
            tip.ShowAlways = true;
            this.Click += new EventHandler(clicked);
            this.FlatStyle = FlatStyle.Popup;
            this.TabStop = false;
            // With Selectable and TabStop both off, clicking the button does not take focus from
            // the view it acts on.
            this.SetStyle(ControlStyles.Selectable, false);
        }

        /// <summary>
        ///  Return the tool tip text.
        /// </summary>
        /// <returns> tool tip string or <code>null</code> </returns>
        public virtual System.String getToolTip()
        {
            return m_toolTip;
        }

        /// <summary>
        ///  Return a <code>KeyStroke</code> that when entered causes this component
        ///  to perform its action. If no such <code>KeyStroke</code> is assigned, <code>null</code>
        ///  is returned.
        /// </summary>
        public virtual com.elrevia.tormelin.gui.KeyStroke getKeyStroke()
        {
            return m_keyStroke;
        }

        /// <summary>
        ///  Return the <code>Action</code> that is related to this
        ///  component.
        ///  <em>Note: this action may be disabled.</em> </summary>
        public virtual com.elrevia.tormelin.gui.Action getAction()
        {
            // The button is its own Action.
            return this;
        }

        private void clicked(Object sender, EventArgs e)
        {
            // disableAction only blocks clicks here. It does not change Enabled, and code that
            // calls buttonClicked directly bypasses this check.
            if (!isActionDisabled()) this.buttonClicked();
        }

        /// <summary>
        ///  Disable the action associated with this component or
        ///  enable it.
        /// </summary>
        /// <seealso cref= #isActionDisabled() </seealso>
        public virtual void disableAction(bool disable)
        {
            m_actionDisabled = disable;
        }

        /// <summary>
        ///  Return whether or not the action associated with this component
        ///  is disabled.
        /// </summary>
        /// <seealso cref= #disableAction(boolean) </seealso>
        public virtual bool isActionDisabled()
        {
            return m_actionDisabled;
        }

        /// <summary>
        ///  Always called when the button is pressed. </summary>
        [JavaFlags(4)]
        public virtual void  buttonClicked()
        {
            if (m_op != null)
            {
                java.lang.Runnable r = new ActionRunner(this);
                System.Windows.Forms.Control initiatorComponent = null;
                // An initiating control is passed only when the context is itself a Control. Any
                // other context passes null.
                if (m_context is System.Windows.Forms.Control) initiatorComponent = ((System.Windows.Forms.Control)m_context);
                // The operation runs through ActionRunner inside waitAndRun, not directly on the
                // click.
                com.elrevia.tormelin.gui.UIUtils.waitAndRun(initiatorComponent, r, ((System.Windows.Forms.Control)null), false);
            }
        }

        /// <summary>
        /// Perform the toolbar action
        /// </summary>
        /// <param name="sender"><code>Object</code>. </param>
        /// <seealso cref= com.elrevia.tormelin.gui.Action#actionPerformed(Object) </seealso>
        public virtual void actionPerformed(System.Object sender)
        {
            // Enabled is read when the runner executes, not when the click happened. A
            // fixEnablement call in between can still cancel the operation.
            if ((m_op != null) && this.Enabled) m_op.performAction(m_context, m_handler, new com.elrevia.tormelin.gui.model.action.DefaultOperationLoggingContext());
        }

        public virtual void fixEnablement()
        {
            bool ok = false;
            try
            {
                if (m_op != null) ok = m_op.isEnabled(m_context, m_handler);
            }
            catch (System.Exception)
            {
                // A failing check leaves the button disabled.
            }
            // ok starts false, so a null operation or a throwing isEnabled check both leave the
            // button disabled.
            this.Enabled = ok;
        }

        public virtual System.Drawing.Size getPreferredSize()
        {
            return new System.Drawing.Size(25, 25);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (!m_hovering)
            {
                // Painting the client edge in BackColor hides the outline, so the border shows
                // only while the mouse is over the button.
                System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, ClientRectangle, this.BackColor, System.Windows.Forms.ButtonBorderStyle.Solid);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            // The flag is set before the base call, so the repaint that follows sees the new hover
            // state.
            m_hovering = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            // Cleared before the base call so the next paint hides the border again.
            m_hovering = false;
            base.OnMouseLeave(e);
        }

        //==========================================================================
        // Fields
        //==========================================================================

        //--------------------------------------------------------------------------
        // Public
        //--------------------------------------------------------------------------

        [JavaFlags(4)]
        public System.Object m_context;
        [JavaFlags(4)]
        public com.elrevia.tormelin.gui.model.ErrorHandler m_handler;

        //--------------------------------------------------------------------------
        // Private
        //--------------------------------------------------------------------------

        /// <summary>
        /// <code>WHITE_SPACE_STRING</code>
        /// </summary>
        private const System.String WHITE_SPACE_STRING = "    ";
        private com.elrevia.tormelin.gui.model.action.Operation m_op;
        private System.String m_toolTip;
        private com.elrevia.tormelin.gui.KeyStroke m_keyStroke;
        private bool m_actionDisabled = false;
        private bool m_hovering = false;

        [JavaFlags(32)][InnerAttribute()]
        [JavaInterfaces("1;java/lang/Runnable;")]
        public class ActionRunner : java.lang.Runnable
        {
            [EditorBrowsable(EditorBrowsableState.Never)]
            [JavaFlags(32770)]
            private com.elrevia.tormelin.gui.OpToolbarButton m_button;
            public virtual void run()
            {
                // The runner itself is passed as the sender.
                this.m_button.actionPerformed(this);
            }

            public ActionRunner(com.elrevia.tormelin.gui.OpToolbarButton button)
            {
                this.m_button = button;
            }

        }

    }

    /// <summary>
    /// <code>ParentFolderControl</code> <p>
    ///  A control that allows user to select an existing Folder in the project.
    /// </summary>
    public class ParentFolderControl : com.elrevia.tormelin.gui.WizardControl
    {
        public ParentFolderControl(com.tormelin.Folder root) : base()
        {
            firstPaint = true;
            // m_root must be set before InitializeComponent, because that method passes it to the
            // new tree's setRootFolder.
            m_root = root;
            InitializeComponent();
            m_tree.removeContextMenu();

            engine.SetEnabled(this, true);
            // The constraint names must match the Name values set in InitializeComponent ("use",
            // "select", "label", "m_tree"). The notes and the tree keep a 6 px margin from the
            // form, with 24 px gaps between the notes and the label, and the tree 1 px below the
            // label.
            engine.setConstraints("use.left=form.left+6, use.top=form.top+6, use.right=form.right-6, select.left=form.left+6, select.top=use.bottom+24, select.right=form.right-6, label.left=form.left+6, label.top=select.bottom+24, m_tree.left=form.left+6, m_tree.top=label.bottom+1, m_tree.right=form.right-6, m_tree.bottom=form.bottom-6");

            // The tab order uses the same control names, so renaming a control breaks both this
            // call and the layout.
            TabOrder.setTabOrder("use, select, label, m_tree", this);
        }

        [JavaFlags(4)]
        public virtual void InitializeComponent()
        {
            this.SuspendLayout();
            m_tree = new FolderTree();
            m_tree.setRootFolder(m_root);
            m_tree.Location = new System.Drawing.Point(0, 0);
            m_tree.Name = "m_tree";
            m_tree.Size = new System.Drawing.Size(300, 200);
            m_tree.ContextMenu = null;
            TextBox useExistingLabel = com.elrevia.tormelin.gui.ButtonFactory.createTextBoxNote(this);
            useExistingLabel.Multiline = true;
            useExistingLabel.AcceptsTab = false;
            useExistingLabel.WordWrap = true;
            useExistingLabel.Text = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.WELCOME_TO_FOLDER_WIZARD_NOTE);
            useExistingLabel.Location = new System.Drawing.Point(0, 0);
            useExistingLabel.Name = "use";
            useExistingLabel.Size = new System.Drawing.Size(300, 20);
            useExistingLabel.BackColor = background;
            useExistingLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            useExistingLabel.ReadOnly = true;
            TextBox selectLabel = com.elrevia.tormelin.gui.ButtonFactory.createTextBoxNote(this);
            selectLabel.Multiline = true;
            selectLabel.AcceptsTab = false;
            selectLabel.WordWrap = true;
            selectLabel.Text = com.elrevia.tormelin.gui.Res.getString(com.elrevia.tormelin.gui.ResIDs.CHILD_FOLDER_CREATE_NOTE);
            selectLabel.Location = new System.Drawing.Point(0, 0);
            selectLabel.Name = "select";
            selectLabel.Size = new System.Drawing.Size(300, 20);
            selectLabel.BackColor = background;
            selectLabel.BorderStyle = System.Windows.Forms.BorderStyle.None;
            selectLabel.ReadOnly = true;
            Label curViewFolders = new Label();
            com.elrevia.tormelin.gui.model.action.ActionInfo info = com.elrevia.tormelin.gui.Res.getActionInfo(com.elrevia.tormelin.gui.ResIDs.CURRENT_VIEW_FOLDERS_LABEL_ACTION);
            curViewFolders.Text = info.getText();
            curViewFolders.Location = new System.Drawing.Point(0, 0);
            curViewFolders.Name = "label";
            curViewFolders.BackColor = background;
            curViewFolders.Size = new System.Drawing.Size(80, 16);
            this.Controls.AddRange(new System.Windows.Forms.Control[] { m_tree, useExistingLabel, selectLabel, curViewFolders });
            this.Size = new System.Drawing.Size(500, 350);
            this.Name = "ParentFolderControl";
            this.ResumeLayout(false);
        }


        public virtual com.tormelin.Folder getSelectedFolder()
        {
            return m_tree.getSelectedFolder();
        }
        public virtual void setSelectedFolder(com.tormelin.Folder folder)
        {
            m_tree.setSelectedFolder(folder);
        }

        public virtual void setRootFolder(com.tormelin.Folder folder)
        {
            m_tree.setRootFolder(folder);
        }

        /// <summary>
        /// Called when the control is activated in its wizard.
        /// </summary>
        public override void initialize()
        {
            // Focusing the tree on activation lets the user pick a folder with the keyboard
            // straight away.
            m_tree.Focus();
        }

        /// <summary>
        /// Called during each state transition after validatePanel,
        /// but before any listeners are notified. The control should
        /// return true if the wizard should be allowed to proceed if
        /// the Next or Finish button is pressed. This may be determined
        /// by calling some type of isFoo() method that is widely used
        /// by other parts of your code. The main purpose of this method
        /// is to disable the Next or Finish buttons.
        /// </summary>
        public override bool isSelectionEnabled()
        {
            com.tormelin.Folder folder = this.getSelectedFolder();
            // Next and Finish stay available only while a folder is selected in the tree.
            if (folder != null) return true;
            else return false;
        }

        /// <summary>
        /// Called during each state transition just before any listeners
        /// are notified. The control should return true if the wizard
        /// should be allowed to proceed, or false if not. This method
        /// may validate an entered value, or prompt the user for
        /// confirmation if something bad will happen if they proceed.
        /// </summary>
        public override bool canProceed()
        {
            // No further check is made, so selection alone decides whether the wizard can proceed.
            return true;
        }

        public virtual void addTreeSelectionListener(System.Windows.Forms.TreeViewEventHandler listener)
        {
            // The listener fires after each selection change in the tree, including ones made
            // through setSelectedFolder.
            m_tree.AfterSelect += listener;
        }

        public virtual System.Windows.Forms.TreeView getTree()
        {
            return m_tree;
        }

        private FolderTree m_tree;
        private com.tormelin.Folder m_root;

        private bool firstPaint;

    }
}
