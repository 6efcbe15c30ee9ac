/*
 * Records one way of naming a revision: by label, by promotion state, by date, by version number
 * or by a dot-notation string. Each constructor first resets every field to its empty value and
 * then sets only its own, so at most one of the is...Based tests is true. The getters for the
 * other kinds return null or -1. The ID flag is honoured only for the label and promotion kinds.
 */
using System;
using com.tormelin;

namespace com.elrevia.tormelin.url
{
    public class RevisionIdentifier
    {
        private com.tormelin.Label m_label;
        private PromotionState m_state;
        private com.tormelin.util.DateTime m_date;
        private bool m_useID;
        private System.String m_dotNotation;
        private int m_version;

        /// <summary>
        /// A null label leaves every is...Based test false, since the kind is detected from which
        /// field is non-null.
        /// </summary>
        public RevisionIdentifier(com.tormelin.Label label, bool useID)
        {
            m_label = null;
            m_state = null;
            m_date = null;
            m_useID = false;
            m_dotNotation = null;
            m_version = -1;
            this.m_label = label;
            this.m_useID = useID;
        }
        public RevisionIdentifier(PromotionState state, bool useID)
        {
            m_label = null;
            m_state = null;
            m_date = null;
            m_useID = false;
            m_dotNotation = null;
            m_version = -1;
            this.m_state = state;
            this.m_useID = useID;
        }
        public RevisionIdentifier(com.tormelin.util.DateTime date)
        {
            m_label = null;
            m_state = null;
            m_date = null;
            m_useID = false;
            m_dotNotation = null;
            m_version = -1;
            this.m_date = date;
            this.m_useID = false;
        }
        /// <summary>
        /// The value -1 marks no version, so new RevisionIdentifier(-1) is not version-based and
        /// matches no kind at all.
        /// </summary>
        public RevisionIdentifier(int version)
        {
            m_label = null;
            m_state = null;
            m_date = null;
            m_useID = false;
            m_dotNotation = null;
            m_version = -1;
            this.m_version = version;
            this.m_useID = false;
        }
        /// <summary>
        /// The string is stored as given, without parsing; a null string yields an identifier of no
        /// kind.
        /// </summary>
        public RevisionIdentifier(System.String dotNotation)
        {
            m_label = null;
            m_state = null;
            m_date = null;
            m_useID = false;
            m_dotNotation = null;
            m_version = -1;
            this.m_dotNotation = dotNotation;
            this.m_useID = false;
        }
        public virtual bool isLabelBased()
        {
            return ((object)m_label) != null;
        }
        public virtual bool isPromotionBased()
        {
            return ((object)m_state) != null;
        }
        public virtual bool isDateBased()
        {
            return ((object)m_date) != null;
        }
        public virtual bool isVersionBased()
        {
            return m_version != -1;
        }
        public virtual bool isDotNotationBased()
        {
            return ((object)m_dotNotation) != null;
        }
        public virtual com.tormelin.Label getLabel()
        {
            return m_label;
        }
        public virtual PromotionState getPromotionState()
        {
            return m_state;
        }
        public virtual com.tormelin.util.DateTime getDate()
        {
            return m_date;
        }
        public virtual int getVersion()
        {
            return m_version;
        }
        public virtual System.String getDotNotation()
        {
            return m_dotNotation;
        }
        public virtual bool useID()
        {
            // Returns the stored flag only for the label and promotion kinds; for date, version
            // and dot notation the result is always false.
            return (isLabelBased() || isPromotionBased()) && m_useID;
        }
        public virtual void setID(bool val)
        {
            // Calls on other kinds are ignored, so setID(true) on a version-based identifier still
            // leaves useID false.
            if (isLabelBased() || isPromotionBased())
                m_useID = val;
        }
        [com.ms.vjsharp.cor.JavaFlags(4227077)]
        [com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual System.Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        [com.ms.vjsharp.cor.JavaFlags(4227073)]
        public override System.String ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
