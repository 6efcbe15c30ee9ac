using System.Drawing;
using com.elrevia.tormelin.gui.model;
using com.ms.vjsharp.cor;

namespace com.elrevia.tormelin.gui
{
    /// <summary>
    /// SessionEditor is the editor for sessions.
    /// </summary>
    [JavaInterfaces("1;com/elrevia/tormelin/gui/model/ISessionEditor;")]
    public class SessionEditor : ChangePackageEditor, ISessionEditor
    {
        /// <summary>
        /// Returns a new editor typed as ISessionEditor, so callers only see the interface members.
        /// </summary>
        public static ISessionEditor createSessionEditor()
        {
            return new SessionEditor();
        }

        public static ISessionEditor createSessionEditor(bool commit)
        {
            return new SessionEditor();
        }

        public SessionEditor()
        {
            Name = "SessionEditor";
            // Default size is 600 by 500 pixels; the editor opens at this size unless a caller
            // resizes it.
            Size = new Size(600, 500);
        }

        [JavaFlags(4)]
        public override void layoutTabs()
        {
        }

        [JavaFlags(4)]
        public override void InitializeComponent()
        {
        }

        private com.tormelin.viewcomparemerge.Session m_session;
        private ViewModel m_viewModel;
        private System.Windows.Forms.Label m_nameLabel;
        private System.Windows.Forms.TextBox m_name;

        /// <summary>
        /// Shows the session's name, the name of the change package it is kept as; the view model
        /// is the session's target view.
        /// </summary>
        public virtual void setSession(com.tormelin.viewcomparemerge.Session session)
        {
            m_session = session;
            m_viewModel = new ViewModel();
            m_viewModel.setView(session.getTargetView());
            Controls.Clear();
            m_nameLabel = new System.Windows.Forms.Label();
            m_nameLabel.Name = "m_nameLabel";
            m_nameLabel.Text = session.getServer().getTypes().CHANGE_PACKAGE.getProperties().find("Name").getDisplayName();
            m_nameLabel.Location = new Point(8, 12);
            m_nameLabel.Size = new Size(120, 20);
            m_name = new System.Windows.Forms.TextBox();
            m_name.Name = "m_name";
            m_name.Text = session.getName();
            m_name.ReadOnly = session.isReadOnly();
            m_name.Location = new Point(136, 8);
            m_name.Size = new Size(Width - 148, 24);
            m_name.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            Controls.Add(m_nameLabel);
            Controls.Add(m_name);
        }

        public virtual ViewModel getViewModel()
        {
            return m_viewModel;
        }

        /// <summary>
        /// The session needs a name.
        /// </summary>
        public override bool isValidInput()
        {
            return m_session != null && m_name.Text.Trim().Length > 0;
        }

        /// <summary>
        /// Names the session as the dialog says when asked to change it.
        /// </summary>
        public override bool doSetValues(bool change)
        {
            if (change && !m_session.isReadOnly())
                m_session.setName(m_name.Text.Trim());
            return true;
        }

        /// <summary>
        /// Names the session and keeps it on the server as its change package.
        /// </summary>
        public override bool apply()
        {
            doSetValues(true);
            m_session.update();
            return true;
        }
    }
}
