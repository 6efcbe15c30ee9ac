using System;
using System.Windows.Forms;
using com.elrevia.tormelin.gui;

namespace com.elrevia.tormelin.gui
{
    public class ViewNameControl : FormLayoutPanel
    {
        private const String EMPTY = "";
        private const string UNEXPECTED_STATUS_METHOD_EXCEPTION = "Unexpected StatusMethod: ";

        private NamePropertiesControl m_namePanel;
        private WorkingFolderControl m_folderPanel;
        private PropertyCheckBox m_sharedBox;
        private bool m_isClientManaged = false;
        private Object m_initShared;

        private FormLayoutGroup m_statusBox;
        private PropertyRadioButton m_defaultStatus;
        private PropertyRadioButton m_centralStatus;
        private PropertyRadioButton m_perFolderStatus;

        public ErrorHandlerImpl m_handler;

        //<summary>Constructor that creates a view nameing control</summary>
        //<param> isClientManaged true when the view is client managed</param>
        public ViewNameControl(bool isClientManaged)
            : base()
        {
            m_handler = new ErrorHandlerImpl(this);
            m_isClientManaged = isClientManaged;
            // InitializeComponent reads m_isClientManaged, so it must be assigned before this
            // call.
            InitializeComponent();
            // The status-method group exists only for client-managed views, so its layout and tab
            // order are set only in that branch; the other branch must not name m_statusBox.
            if (m_isClientManaged)
            {
                TabOrder.setTabOrder("m_defaultStatus, m_centralStatus, m_perFolderStatus", m_statusBox);
                m_statusBox.setConstraints(
                        "m_defaultStatus.left=form.left+6, m_defaultStatus.top=form.top+24, " +
                        "m_centralStatus.left=m_defaultStatus.right+12, m_centralStatus.top=form.top+24, " +
                        "m_perFolderStatus.left=m_centralStatus.right+12, m_perFolderStatus.top=form.top+24");
                //Layout the name panel and the shared check box in ourself
                setConstraints(
                        "m_namePanel.left=form.left+6, m_namePanel.top=form.top+6, m_namePanel.right=form.right-6, " +
                        "m_sharedBox.left=form.left+6, m_sharedBox.top=m_namePanel.bottom+12, " +
                        "m_statusBox.left=form.left+6, m_statusBox.top=m_sharedBox.bottom+12, m_statusBox.right=form.right-6, " +
                        "m_folderPanel.left=form.left+6, m_folderPanel.top=m_statusBox.bottom+12, m_folderPanel.right=form.right-6");
                TabOrder.setTabOrder("m_namePanel, m_sharedBox, m_statusBox, m_folderPanel", this);
            }
            else
            {
                setConstraints(
                        "m_namePanel.left=form.left+6, m_namePanel.top=form.top+6, m_namePanel.right=form.right-6, " +
                        "m_sharedBox.left=form.left+6, m_sharedBox.top=m_namePanel.bottom+12, " +
                        "m_folderPanel.left=form.left+6, m_folderPanel.top=m_sharedBox.bottom+12, m_folderPanel.right=form.right-6");
                TabOrder.setTabOrder("m_namePanel, m_sharedBox, m_folderPanel", this);
            }
        } // end constructor

        //<summary>Initializes the components on the control</summary>
        public virtual void InitializeComponent()
        {
            this.SuspendLayout();
            //Create a status method area
            if (m_isClientManaged)
            {
                m_statusBox = new FormLayoutGroup();
                m_statusBox.SuspendLayout();
                string label = java.text.MessageFormat.format(
                        Res.getActionInfo(ResIDs.VIEW_NAME_DEFAULT_STATUS_METHOD_FORMAT_RADIO_ACTION).getText(),
                        new Object[]{ getStatusMethodName(com.tormelin.StatusMethod.getDefaultStatusMethod()) });
                m_defaultStatus = new PropertyRadioButton("m_defaultStatus", label, true);
                m_perFolderStatus = new PropertyRadioButton("m_perFolderStatus", Res.getActionInfo(ResIDs.VIEW_NAME_PER_FOLDER_RADIO_ACTION), false);
                m_centralStatus = new PropertyRadioButton("m_centralStatus", Res.getActionInfo(ResIDs.VIEW_NAME_CENTRAL_RADIO_ACTION), false);
                m_statusBox.Controls.AddRange(new System.Windows.Forms.Control[] { m_defaultStatus, m_perFolderStatus, m_centralStatus });
                m_statusBox.Name = "m_statusBox";
                m_statusBox.Text = Res.getString(ResIDs.FILE_STATUS_REPOSITORY_TITLE_BORDER);
                this.Controls.AddRange(new System.Windows.Forms.Control[] { m_statusBox });
                m_statusBox.ResumeLayout(false);
            }

            //Name panel for STName and STDescription
            m_namePanel = new NamePropertiesControl();
            m_namePanel.Name = "m_namePanel";

            //Is checked in on change
            m_sharedBox = new PropertyCheckBox("m_sharedBox", Res.getActionInfo(ResIDs.VIEW_BRANCH_ON_CHANGE_CHECKBOX_ACTION), false);

            //Need to bring in the working folder panel
            m_folderPanel = new WorkingFolderControl(false, true);
            m_folderPanel.Name = "m_folderPanel";

            Controls.AddRange(new System.Windows.Forms.Control[] { m_namePanel, m_sharedBox, m_folderPanel });

            this.Name = "ViewNameControl";
            this.ResumeLayout(false);
        }

        private String getStatusMethodName(com.tormelin.StatusMethod m)
        {
            // A null method and any method other than CENTRAL or PER_FOLDER both map to an empty
            // string.
            if (m == null)
                return EMPTY;
            if (m.Equals(com.tormelin.StatusMethod.CENTRAL))
                return Res.getActionInfo(ResIDs.VIEW_NAME_CENTRAL_RADIO_ACTION).getDisplayText();
            else if (m.Equals(com.tormelin.StatusMethod.PER_FOLDER))
                return Res.getActionInfo(ResIDs.VIEW_NAME_PER_FOLDER_RADIO_ACTION).getDisplayText();
            else
                return EMPTY;
        }

        //<summary>Returns the status method the user selected</summary>
        //<returns>status method the user selected</returns>
        public virtual com.tormelin.StatusMethod getStatusMethod()
        {
            // Returns null when the view is not client managed or no radio button is checked.
            if (m_isClientManaged)
            {
                if (m_defaultStatus.Checked == true)
                    return com.tormelin.StatusMethod.DEFAULT;
                else if (m_perFolderStatus.Checked == true)
                    return com.tormelin.StatusMethod.PER_FOLDER;
                else if (m_centralStatus.Checked == true)
                    return com.tormelin.StatusMethod.CENTRAL;
                else
                    return null;
            }
            else
            	return null;
        }

        //<summary>Sets the status method on the control</summary>
        //<param name="method">status method to be set</param>
        public virtual void setStatusMethod(com.tormelin.StatusMethod method)
        {
            if (m_isClientManaged)
            {
                // Reference comparison, unlike the Equals calls in getStatusMethodName; a method
                // matching none of the three leaves the radio buttons unchanged.
                if (method == com.tormelin.StatusMethod.DEFAULT)
                    m_defaultStatus.Checked = true;
                else if (method == com.tormelin.StatusMethod.PER_FOLDER)
                    m_perFolderStatus.Checked = true;
                else if (method == com.tormelin.StatusMethod.CENTRAL)
                    m_centralStatus.Checked = true;
            }
        }

        //<summary>Returns the name for the view</summary>
        //<returns> view's name</returns>
        public virtual String getSTName()
        {
            return m_namePanel.getSTName();
        }

        //<summary>Sets the name for the view</summary>
        //<param name="prop">property that owns this name</param>
        //<param name="name">name to use</param>
        public virtual void setSTName(com.tormelin.Property prop, String name)
        {
            m_namePanel.setSTName(prop, name);
        }

        //<summary>Returns the description for the view</summary>
        //<returns> view's description</returns>
        public virtual String getSTDescription()
        {
            return m_namePanel.getSTDescription();
        }

        //<summary>Sets the description for the view</summary>
        //<param name="desc">description to use</param>
        public virtual void setSTDescription(com.tormelin.Property prop, String desc)
        {
            m_namePanel.setSTDescription(prop, desc);
        }

        //<summary>Sets the created by user string for the view</summary>
        //<param name="user">user that created the view</param>
        //<param name="time">time that the view was created</param>
        public virtual void setCreated(String user, string time)
        {
            m_namePanel.setCreated(user, time);
        }

        //<summary>Returns the status of the shared check box</summary>
        //<returns>status of the shared box</returns>
        public virtual java.lang.Integer getShared()
        {
            return m_sharedBox.getPropertyValue();
        }

        //<summary>Sets the status of the shared box.  When not enabled the box is left alone</summary>
        //<param name="val">status of the shared box to be set.  true when the shared box is checked</param>
        public virtual void setShared(java.lang.Integer val)
        {
            // A disabled box keeps its value, so callers cannot override a shared state the
            // control has locked.
            if (m_sharedBox.Enabled == true)
                m_sharedBox.setPropertyValue(val);
        }

        public virtual void setWorkingFolder(com.tormelin.Folder f)
        {
            m_folderPanel.setFolder(f);
        }

        public virtual bool isAlternateSelected()
        {
            return m_folderPanel.isAlternateSelected();
        }

        public virtual String getAlternate()
        {
            return m_folderPanel.getAlternate();
        }

        public virtual String getDefaultPath()
        {
            return m_folderPanel.getDefaultPath();
        }

        //<summary>Ensures that the name field is valid and that a working folder is defined when necessary</summary>
        //<returns> true when the name and that the working folder is valid</returns>
        public virtual bool verifyNameAndFolder()
        {
            String n = getSTName();
            // Only an exactly empty name is rejected; a name of spaces passes this check.
            if (n.Equals(EMPTY))
            {
                com.elrevia.tormelin.gui.model.UserInput.showWarning(m_handler, Res.getString(ResIDs.VIEW_NAME_WARNING_MESSAGE));
                return false;
            }
            // The folder check runs only after the name passes, so at most one warning comes from
            // this method.
            return m_folderPanel.isValidInput();
        }

    }//end class ViewNameControl
}
