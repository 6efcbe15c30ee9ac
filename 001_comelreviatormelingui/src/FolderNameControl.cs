/*
 * Edits a folder's basic properties by placing a name-properties control and a working-folder
 * control in a form layout. The constructor gives the folder to a FolderPropertiesModel, sets the
 * layout control as the hosted control, and then runs InitializeComponent. That call has to come
 * before the constraint string is built, because the string is made from the child controls' Name
 * values. The private getters pass reads through to the child controls and the visibility
 * checkbox.
 */
using System;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.model.action;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// A form-layout control that manages editing the basic properties of a folder:
	/// name, description, default path and alternate path (if a FolderPropertiesModel
	/// has been specified).
	/// </summary>
	public partial class FolderNameControl : CustomControl
    {
        private const String EMPTY = "";
        private const String EMPTY_SPACE = " ";

        public FolderNameControl(com.tormelin.Folder folder)
        {
            m_mainControl = new FormLayoutControl();
            m_model = new FolderPropertiesModel();
            m_model.setFolder(folder);
            setControl(m_mainControl);

            InitializeComponent();

            String name1 = m_nameControl.Name;
            String name2 = m_folderControl.Name;

            // For example, the name control sits 6 units in from the top, left and right edges,
            // and the folder control sits 12 units below it with the same side margins.
            m_mainControl.setConstraints(name1 + ".left=form.left+6, " + name1 + ".top=form.top+6, " + name1 + ".right=form.right-6, " + name2 + ".left=form.left+6, " + name2 + ".top=" + name1 + ".bottom+12, " + name2 + ".right=form.right-6");

            TabOrder.setTabOrder(name1 + ", " + name2, m_mainControl);
        }

        /// <summary>
        /// These getters pass straight through to the child controls.
        /// </summary>
        private String getSTName()
        {
            return m_nameControl.getSTName();
        }

        private String getSTDescription()
        {
            return m_nameControl.getSTDescription();
        }

        private bool isAlternateSelected()
        {
            return m_folderControl.isAlternateSelected();
        }

        private String getAlternate()
        {
            return m_folderControl.getAlternate();
        }

        private String getDefaultPath()
        {
            return m_folderControl.getDefaultPath();
        }

        private bool getUserVisible()
        {
            return m_visBox.Checked;
        }

        /// <summary>
        /// The visibility checkbox follows m_visEnabled, not the argument. Calling enableUI(false)
        /// therefore leaves the checkbox enabled as long as m_visEnabled is true.
        /// </summary>
        public override void enableUI(bool enabled)
        {
            m_nameControl.setControlsEnabled(enabled);
            m_visBox.Enabled = m_visEnabled;
            m_folderControl.enableChildren(enabled);
        }

        private NamePropertiesControl m_nameControl;
        private WorkingFolderControl m_folderControl;
        private PropertyCheckBox m_visBox;
        private System.Windows.Forms.Label visLabel;

        /// <summary>
        /// The default is true, so the checkbox stays enabled unless this flag is changed.
        /// </summary>
        private bool m_visEnabled = true;
        private FormLayoutControl m_mainControl;
        private FolderPropertiesModel m_model;
        private System.String namePropDisplay = EMPTY;

    }
}
