using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using java.io;
using java.lang;

namespace com.elrevia.tormelin.gui
{

/// <summary> A simple panel for viewing a file.  This is meant to be used inside a SingleSelectionDialog
/// after files have been loaded into memory.
/// 
/// </summary>
    public class FileViewerComponent:System.Windows.Forms.UserControl
    {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]// 'FileViewerComponent.Size.set' is sealed and thus not overridable.  So this is not a real issue
        public FileViewerComponent()
        {
            components = null;
            InitializeComponent();

            // Size is set after InitializeComponent; the text box docks with Fill and resizes with
            // it.
            Size = new System.Drawing.Size(400, 600);
            
            textBox.set_Multiline(true); 
            
            // Raises the text limit to 10,000,000 characters so that large files are not cut short
            // on load.
            textBox.MaxLength = 10000000;
            
            textBox.set_ReadOnly(true, this);
            textBox.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Both;
        }


        protected  override void  Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void  InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            textBox = new TormeLinRichTextBox();

            //
            // textBox
            // 
            this.textBox.Dock = System.Windows.Forms.DockStyle.Fill;
                          
            this.Controls.Add(textBox);
        }


        /// <summary> Loads the file into the viewer using the given encoding.
        /// 
        /// </summary>
        /// <param name="file">
        /// </param>
        public virtual void  setFile(java.io.File file, System.String encoding)
        {
            // The whole file is read into memory before display, and read errors reach the caller.
            System.String fileText = readFileText(file, encoding);

            textBox.Text = fileText;

        }




        private System.ComponentModel.Container components;
        private TormeLinRichTextBox textBox;

        /// <summary> Returns the file text.
        /// 
        /// </summary>
        /// <param name="file">
        /// </param>
        private System.String readFileText(java.io.File file, System.String encoding)
        {
            // The file length is in bytes and is used only to size the buffer at first; a length
            // of zero or less, such as for an empty file, falls back to 10000.
            int length = (int) file.length();
            if (length <= 0)
                length = 10000;

            System.Text.StringBuilder fileText = new System.Text.StringBuilder(length);


            char[] buf = new char[1024];
            java.io.Reader reader = new java.io.InputStreamReader(new java.io.BufferedInputStream(new java.io.FileInputStream(file)), encoding);

            int pos = 0;
            // read returns -1 at end of stream; only the count of characters read is appended,
            // because the last chunk can be shorter than 1024.
            while ((pos = reader.read(buf)) != - 1)
            {
                fileText.Append(buf,0, pos);

            }

            // The reader is closed only on the normal path, so an exception during reading leaves
            // it open.
            reader.close();
            
            return fileText.ToString();
        }
    }
}
