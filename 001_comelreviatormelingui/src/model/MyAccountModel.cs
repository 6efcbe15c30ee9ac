using System;

namespace com.elrevia.tormelin.gui.model
{
    using Group = com.tormelin.Group;
    using User = com.tormelin.User;
    using QuickSort = com.tormelin.util.QuickSort;
    using SortCompare = com.tormelin.util.SortCompare;
    using Locale = java.util.Locale;
    using Vector = java.util.Vector;

    /// <summary>
    /// The model for the MyAccount settings dialogs.  Currently does not need to
    /// implement PropertyChangeSupport because it reloads all on show.
    /// </summary>
    /// <version>  	1.0
    /// </version>
    public class MyAccountModel
    {
        /// <summary>  The account being worked on.</summary>
        private User m_account = null;

        /// <summary>  Flag indicating if the account has been modified.</summary>
        private bool m_modified = false;

        /// <summary>  The groups this member belongs to.</summary>
        private Group[] m_membership = null;

        /// <summary>  max password length</summary>
        public const int MAX_PASSWORD_LENGTH = 127;

        /// <summary>
        /// The account is left null here; getMembershipGroups handles that, but the setters and
        /// password getters need setMyAccount to be called first.
        /// </summary>
        public MyAccountModel()
        {
            this.m_modified = false;
            this.m_membership = null;
        }

        /// <summary>  Sets the account to be modified.  Clears out any old information as well.</summary>
        public virtual void  setMyAccount(User account)
        {
            this.m_account = account;
            // Changing the account drops the cached groups and the modified flag, so nothing is
            // carried over from the account before.
            this.m_membership = null;
            this.m_modified = false;
        }

        /// <summary>  Used by all gui properties sheets, etc to get user object.</summary>
        public virtual User getMyAccount()
        {
            return this.m_account;
        }

        /// <summary>  Return the minimum size of the password for this server.</summary>
        public virtual int getMinimumPasswordLength()
        {
            return this.m_account.getMinimumPasswordLength();
        }

        /// <summary>  Return if an empty string is allowed for the password.</summary>
        public virtual bool isBlankAllowed()
        {
            // A minimum length of zero is what lets an empty password through.
            return (this.m_account.getMinimumPasswordLength() == 0);
        }

        /// <summary>  Sets the name of the account and notes that it was modified.</summary>
        public virtual void  setName(System.String name)
        {
            // Each setter marks the account modified only when the value really changes, so saving
            // with nothing changed is not flagged; the current value must not be null.
            if (!this.m_account.getName().Equals(name))
            {
                this.m_account.setName(name);
                this.m_modified = true;
            }
        }

        /// <summary>  Sets the email of the account and notes that it was modified.</summary>
        public virtual void  setEmailAddress(System.String address)
        {
            if (!this.m_account.getEmailAddress().Equals(address))
            {
                this.m_account.setEmailAddress(address);
                this.m_modified = true;
            }
        }

        /// <summary>  Sets the phone number of the account and notes that it was modified.</summary>
        public virtual void  setPhoneNumber(System.String number)
        {
            if (!this.m_account.getPhoneNumber().Equals(number))
            {
                this.m_account.setPhoneNumber(number);
                this.m_modified = true;
            }
        }

        /// <summary>  Sets the voice mail number of the account and notes that it was modified.</summary>
        public virtual void  setVoiceMailNumber(System.String number)
        {
            if (!this.m_account.getVoiceMailNumber().Equals(number))
            {
                this.m_account.setVoiceMailNumber(number);
                this.m_modified = true;
            }
        }

        /// <summary>  Sets the pager number of the account and notes that it was modified.</summary>
        public virtual void  setPagerNumber(System.String number)
        {
            if (!this.m_account.getPagerNumber().Equals(number))
            {
                this.m_account.setPagerNumber(number);
                this.m_modified = true;
            }
        }

        /// <summary>  Sets the fax number of the account and notes that it was modified.</summary>
        public virtual void  setFaxNumber(System.String number)
        {
            if (!this.m_account.getFaxNumber().Equals(number))
            {
                this.m_account.setFaxNumber(number);
                this.m_modified = true;
            }
        }

        /// <summary>  Sets the address of the account and notes that it was modified.</summary>
        public virtual void  setPostalAddress(System.String address)
        {
            // Addresses are compared with CRLF handled, so a change only in line endings does not
            // count as a change.
            if (!SDKDisplayNames.isCRLFEqual(this.m_account.getPostalAddress(), address))
            {
                this.m_account.setPostalAddress(address);
                this.m_modified = true;
            }
        }

        /// <summary>  Sets the password of the account and notes that it was modified.</summary>
        public virtual void  setPassword(System.String password)
        {
            // A password is always marked modified, because it cannot be compared with the current
            // one.
            this.m_account.setPassword(password);
            this.m_modified = true;
        }

        /// <summary>  Updates the account on the host.</summary>
        public virtual void  updateAccount()
        {
            // This sends the changes to the host but leaves the modified flag as it is.
            this.m_account.update();
        }

        /// <summary>  Returns whether the account was modified.</summary>
        public virtual bool wasAccountModified()
        {
            return this.m_modified;
        }

        /// <summary>  Returns the groups this account belongs to.</summary>
        public virtual Group[] getMembershipGroups()
        {
            // With no account there are no groups; with one, the list is built once and then
            // reused until the account changes.
            if (this.m_account == null)
                return null;
            if (this.m_membership == null)
            {
                Group[] allGroups = this.m_account.getServer().getActiveGroups();
                Vector v = new Vector();
                for (int i = 0; i < allGroups.Length; i++)
                {
                    Group group = allGroups[i];
                    if (this.m_account.isMemberOf(group))
                        v.addElement(group);
                }
                this.m_membership = new Group[v.size()];
                v.copyInto(this.m_membership);
                // Groups are sorted by name in the current culture's lower case, then compared
                // ordinally; for example "beta" sorts before "Gamma".
                QuickSort.sortArray(this.m_membership, new GroupNameCompare(this));
            }
            return this.m_membership;
        }

        public class GroupNameCompare : SortCompare
        {
            private MyAccountModel m_model;

            public GroupNameCompare(MyAccountModel model)
            {
                m_model = model;
            }
        
            public virtual int compare(System.Object a, System.Object b)
            {
                return System.String.CompareOrdinal(((Group) a).ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture), ((Group) b).ToString().ToLower(System.Globalization.CultureInfo.CurrentCulture));
            }
        }
    }
}
