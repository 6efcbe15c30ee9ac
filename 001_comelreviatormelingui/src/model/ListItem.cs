using System;
using com.ms.vjsharp.lang;

namespace com.elrevia.tormelin.gui.model
{
    /// <summary>
    /// Container for device combo box items.
    /// </summary>
    public class ListItem //extends Object
        {
        /// <summary> Default constructor is not supported.
        /// </summary>
        private ListItem()
            : base()
        {
        }

        /// <summary>
        /// Constructs a ListItem.
        /// </summary>
        public ListItem(System.String text, System.Int32 code)
            : base()
        {
            m_text = text;
            m_code = code;
        }

        /// <summary>
        /// Returns the text for this items.
        /// </summary>
        public virtual System.String getText()
        {
            return this.m_text;
        }

        /// <summary>
        /// Sets the text for this item.
        /// </summary>
        public virtual void setText(System.String text)
        {
            this.m_text = text;
        }

        /// <summary>
        /// Returns the code value for this item.
        /// </summary>
        public virtual System.Int32 getCode()
        {
            return m_code;
        }

        /// <summary>
        /// Returns the data for this item. This method overrides implementation in Object.
        /// </summary>
        /// <returns>Data for this item.</returns>
        public override System.String ToString()
        {
            return m_text;
        }

        /// <summary>
        /// Determines whether two ListItems are equal.  <p>
        /// This method overrides implementation in Object.
        /// </summary>
        /// <param name="obj">The object to compare with.</param>
        /// <returns>The result of an object comparison.</returns>
        public override bool Equals(Object obj)
        {
            if (obj == null)
                return false;
            else if (obj is ListItem)
            {
                ListItem comp = (ListItem)obj;
                // Equality needs both code and text to match; text is compared by value.
                return ((m_code == comp.m_code) && (this.m_text == comp.m_text) ? true : false);
            }
            return false;
        }

        /// <summary>
        /// Returns the hash code for this ListItem.
        /// </summary>
        /// <returns>This ListItem's hash code.</returns>
        public override Int32 GetHashCode()
        {
            // Hash uses only the code, which stays consistent with Equals since equal items share
            // a code.
            return this.m_code;
        }

        //------------------------------------------------------------------------------------------
        // JavaDoc Comment Copied From Super.
        // Please see the corresponding super-type implementation for more details.
        //------------------------------------------------------------------------------------------
        public virtual Object MemberwiseClone()
        {
            ObjectImpl.clone((Object) this);
            return base.MemberwiseClone();
        }

        private System.String m_text;
        private System.Int32 m_code;
    }
}
