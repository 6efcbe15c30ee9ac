/*
 * Shows an image in a Label, loaded from a file path, a Base64 string or a signed byte array. The
 * byte paths convert signed bytes to unsigned ones with convertData and decode them through a
 * MemoryStream, and every successful load replaces the Label image. The control only displays: it
 * ignores item values and never reports a change. createImageWidth and createImageHeight size one
 * dimension of the label to the loaded image.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

using com.tormelin;

using com.tormelin.util;

namespace com.elrevia.tormelin.gui
{
    public class CustomImageControl : CustomControl
    {
        private static System.String GIF_EXTENSION;
        private static System.String EMPTY;
        private static System.String CONTENT_GIF;
        private static System.String CONTENT_JPEG;

        private System.Drawing.Image m_image;
        private System.String m_contentType;
        private System.String m_imageString;
        private sbyte[] m_bytes;

        public CustomImageControl()
        {
            this.m_image = null;
            this.m_contentType = CustomImageControl.CONTENT_GIF;
            this.m_imageString = CustomImageControl.EMPTY;
            System.Windows.Forms.Label l = new System.Windows.Forms.Label();
            this.setControl(l);
            l.ImageAlign = System.Drawing.ContentAlignment.TopLeft;

        }

        public override void setControlValue(com.tormelin.ViewMember it, bool init)
        {
        }

        public override bool doUpdateOfValue(com.tormelin.ViewMember it, bool doChange)
        {
            return false;
        }

        public virtual void setImageFile(System.String value)
        {
            try
            {
                // If loading throws, the exception is swallowed and the previous image stays in
                // place, because m_image is assigned only on success.
                this.m_image = System.Drawing.Image.FromFile((System.String)value);
                ((System.Windows.Forms.Label)this.getControl()).Image = this.m_image;
            }
            catch (System.Exception)
            {

            }
        }

        public virtual void setImageDataAtt(System.String value)
        {
            this.m_imageString = value;
            sbyte[] imageData = Base64.decode(value);
            this.m_bytes = imageData;
            // The MemoryStream is left open, as Image.FromStream needs its stream for the image's
            // lifetime.
            this.m_image = System.Drawing.Image.FromStream(new System.IO.MemoryStream(CustomImageControl.convertData(this.m_bytes)));
            ((System.Windows.Forms.Label)this.getControl()).Image = this.m_image;
        }

        private static byte[] convertData(sbyte[] source)
        {
            int length = source.Length;
            byte[] target = new byte[length];
            for (int i = 0; i < length; i++)
            {
                // Masking keeps the bit pattern: -1 becomes 255 and -128 becomes 128, while 0 to
                // 127 are unchanged.
                target[i] = (byte)(source[i] & 0xFF);
            }
            return target;
        }

        public virtual void setImageDataBytes(sbyte[] value)
        {
            this.m_bytes = value;
            this.m_image = System.Drawing.Image.FromStream(new System.IO.MemoryStream(CustomImageControl.convertData(this.m_bytes)));
            ((System.Windows.Forms.Label)this.getControl()).Image = this.m_image;
        }

        public virtual void setContentTypeAtt(System.String value)
        {
            this.m_contentType = value;
        }

        /// <summary>
        /// Both resize methods do nothing before an image has loaded; each keeps the other
        /// dimension, so calling both makes the label exactly the image size.
        /// </summary>
        public virtual void createImageWidth()
        {
            if (this.m_image != null)
            {
                int y = this.getControl().Height;
                this.getControl().Size = new System.Drawing.Size(m_image.Width, y);
            }
        }

        public virtual void createImageHeight()
        {
            if (this.m_image != null)
            {
                int x = this.getControl().Width;
                this.getControl().Size = new System.Drawing.Size(x, m_image.Height);
            }
        }
    }
}
