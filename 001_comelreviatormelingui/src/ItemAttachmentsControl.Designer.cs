using System;
using AttachmentModel = com.elrevia.tormelin.gui.model.AttachmentModel;
using RuntimeEnvironment = com.elrevia.tormelin.gui.util.RuntimeEnvironment;

namespace com.elrevia.tormelin.gui
{
    public partial class ItemAttachmentsControl
    {
        ///<summary>
        /// Adds a file chosen by the user as a new attachment and reports the new count, as
        /// removing one does.
        ///</summary>
        public virtual void  addButton_Click(System.Object sender, System.EventArgs ea)
        {
            System.Windows.Forms.OpenFileDialog dialog = new System.Windows.Forms.OpenFileDialog();
            if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    java.io.File file = new java.io.File(dialog.FileName);
                    m_model.addNewAttachment(file.getName(), -1, new com.tormelin.Content(file.getName(), file));
                    attList.Items.Clear();
                    attList.Items.AddRange(m_model.getAttachmentArray());
                    if (m_listener != null)
                        m_listener.propertyChanged(((com.tormelin.ViewMember) m_item).getType().getProperties().find("AttachmentCount"), new java.lang.Integer(m_model.getAttachmentData().size()));
                }
                catch (Exception e)
                {
                    m_handle.handleError(null, null, e, null, null, 0, 0, com.elrevia.tormelin.gui.model.ErrorHandler.ERROR);
                }
            }
            dialog.Dispose();
        }

        ///<summary>
        /// Saves the selected attachment to a file the user chooses.
        ///</summary>
        public virtual void  saveButton_Click(System.Object sender, System.EventArgs ea)
        {
            System.Object selected = attList.SelectedItem;
            if (selected == null)
                return;
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog();
            dialog.FileName = AttachmentModel.getAttachmentName(selected);
            if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    AttachmentModel.getContent(selected).toFile(new java.io.File(dialog.FileName));
                }
                catch (Exception e)
                {
                    m_handle.handleError(null, null, e, null, null, 0, 0, com.elrevia.tormelin.gui.model.ErrorHandler.ERROR);
                }
            }
            dialog.Dispose();
        }

        ///<summary>
        /// Writes the selected attachment to a temporary file with the attachment's extension and
        /// opens it with the program the system associates with that extension.
        ///</summary>
        public virtual void  launchSelectedFile()
        {
            System.Object selected = attList.SelectedItem;
            if (selected == null)
                return;
            try
            {
                string name = AttachmentModel.getAttachmentName(selected);
                int dot = name.LastIndexOf(DOT);
                string extension = (dot >= 0) ? name.Substring(dot) : EMPTY;
                java.io.File file = new java.io.File(RuntimeEnvironment.createTempFile(EMPTY, extension));
                AttachmentModel.getContent(selected).toFile(file);
                RuntimeEnvironment.launchFile(file, m_handle, this);
            }
            catch (Exception e)
            {
                m_handle.handleError(null, null, e, null, null, 0, 0, com.elrevia.tormelin.gui.model.ErrorHandler.ERROR);
            }
        }
    }
}
