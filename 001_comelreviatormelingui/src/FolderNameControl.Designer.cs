using System;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
	public partial class FolderNameControl
    {
        /// <summary>
        /// Builds the name block, with the visibility box as its extra row, and the working folder
        /// block for the model's folder.
        /// </summary>
        public virtual void InitializeComponent()
        {
            com.tormelin.Folder folder = m_model.getFolder();
            m_mainControl.SuspendLayout();

            visLabel = new System.Windows.Forms.Label();
            visLabel.Name = "visLabel";
            visLabel.Text = Res.getActionInfo(ResIDs.FOLDER_VISIBLE_LABEL_ACTION).getText();
            visLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            visLabel.Size = new System.Drawing.Size(80, 16);

            m_visBox = new PropertyCheckBox("m_visBox", EMPTY, folder.getUserVisible());

            m_nameControl = new NamePropertiesControl(visLabel, m_visBox);
            m_nameControl.Name = "m_nameControl";

            m_folderControl = new WorkingFolderControl(true, true);
            m_folderControl.Name = "m_folderControl";

            m_mainControl.Controls.AddRange(new System.Windows.Forms.Control[] { m_nameControl, m_folderControl });
            m_mainControl.Name = "FolderNameControl";
            m_mainControl.Size = new System.Drawing.Size(400, 400);
            m_mainControl.ResumeLayout(false);
        }

        /// <summary>
        /// Shows the folder's name, description, creation, visibility and working folder.
        /// </summary>
        public override void setControlValue(com.tormelin.ViewMember it, bool init)
        {
            com.tormelin.Folder folder = (com.tormelin.Folder)(object)it;
            m_model.setFolder(folder);
            com.tormelin.PropertyCollection pc = folder.getType().getProperties();
            m_nameControl.setSTName(pc.find("Name"), (String)folder.getValue(pc.find("Name")));
            m_nameControl.setSTDescription(pc.find("Description"), (String)folder.getValue(pc.find("Description")));
            m_nameControl.setCreated((pc.find("CreatedUserID") == null) ? EMPTY : SDKDisplayNames.getDisplayValue(folder, "CreatedUserID"),
                (pc.find("CreatedTime") == null) ? EMPTY : SDKDisplayNames.getDisplayValue(folder, "CreatedTime"));
            m_visBox.Checked = folder.getUserVisible();
            m_folderControl.setFolder(folder);
        }

        /// <summary>
        /// Tells whether the controls differ from the folder; with doChange the name and
        /// description are set on the folder and the working folders and visibility are saved
        /// through the model. The alternate path and visibility go to the client options, so only
        /// name, description and default path count as changes then.
        /// </summary>
        public override bool doUpdateOfValue(com.tormelin.ViewMember it, bool doChange)
        {
            com.tormelin.Folder folder = (com.tormelin.Folder)(object)it;
            com.tormelin.PropertyCollection pc = folder.getType().getProperties();
            bool changed = false;
            if (differs(getSTName(), folder.getValue(pc.find("Name"))))
            {
                changed = true;
                if (doChange)
                    folder.setValue(pc.find("Name"), getSTName());
            }
            if (differs(getSTDescription(), folder.getValue(pc.find("Description"))))
            {
                changed = true;
                if (doChange)
                    folder.setValue(pc.find("Description"), getSTDescription());
            }
            if (doChange)
            {
                if (m_model.updateWorkingDirs(isAlternateSelected(), getAlternate(), getDefaultPath()))
                    changed = true;
                m_model.updateUserVisible(getUserVisible());
            }
            else
            {
                String alternate = folder.getAlternatePathFragment();
                if (isAlternateSelected() != (alternate != null) || (isAlternateSelected() && !getAlternate().Equals(alternate)))
                    changed = true;
                else if (!isAlternateSelected() && differs(getDefaultPath(), folder.getDefaultPathFragment()))
                    changed = true;
                if (getUserVisible() != folder.getUserVisible())
                    changed = true;
            }
            return changed;
        }

        /// <summary>
        /// A null value counts as empty text.
        /// </summary>
        private static bool differs(String text, Object value)
        {
            return !text.Equals(value == null ? EMPTY : value.ToString());
        }
    }
}
