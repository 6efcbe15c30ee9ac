/*
 * Lets the user keep a list of users that is stored on the item as an integer array property of
 * user IDs. CustomUserListControl wraps a nested UserControl holding a list box of Resource
 * entries plus Add and Remove buttons. Add opens a chooser dialog offering the user pool, and
 * Remove drops the selected entry. After either edit the workflow listener is told the new entry
 * count through the property named by setLengthPropertyAtt. updateUsers reports whether the list
 * differs from m_initial and, when asked to change, writes the IDs back through ItemModel.
 */
namespace com.elrevia.tormelin.gui {
    
    using com.tormelin;
    
    using java.util;
    
    using com.elrevia.tormelin.gui.model;
    
    
    using com.ms.vjsharp.cor;
    
    using System;
    
    using System.Windows.Forms;

    // * CustomUserListControl is a UI element for choosing users from a
    // * from all the users in a view (for example, assigning the
    // * intended recipients)
    // * <p>
    // * This implementation of the CustomUserListControl interacts with
    // * a ContextItemView by setting a property on the item that is currently
    // * being worked on
    // *-
    public partial class CustomUserListControl : CustomControl {
        private const string EMPTY = "";
        
        /// <summary>
        /// Name of the item property that receives the entry count after Add or Remove; it is
        /// looked up by name each time the count is reported.
        /// </summary>
        private string m_countProperty;
        
        public CustomUserListControl(ViewMember it)
            : base() {
            this.m_countProperty = EMPTY;
            this.setControl(new UserListControl(this, it));
        }
        
        /// <summary>
        /// Calls setNewItem on init calls and later calls alike.
        /// </summary>
        [JavaFlags(4)]
        public override void setControlValue(ViewMember it, bool init) {
            ((UserListControl)this.getControl()).setNewItem(it);
        }
        
        [JavaFlags(4)]
        public override bool doUpdateOfValue(ViewMember it, bool doChange) {
            // The nested control decides both whether the list changed and whether to write it.
            return ((UserListControl)this.getControl()).updateUsers(doChange);
        }
        
        [JavaFlags(4)]
        public override void setLengthPropertyAtt(string val) {
            this.m_countProperty = val;
        }

        [JavaFlags(33)]
        public partial class UserListControl : UserControl {
            
            /// <summary>
            /// Item whose type supplies both the user-ID property and the count property.
            /// </summary>
            private ViewMember m_item;
            /// <summary>
            /// m_server resolves list entries back to User objects, and m_allUsers is the pool
            /// offered by the chooser. addButton_Click reads both, so they must be set before the
            /// Add button is used.
            /// </summary>
            private Server m_server;
            private User[] m_allUsers;
            
            private FormLayoutEngine engine;
            
            /// <summary>
            /// Baseline entries that updateUsers compares the list against.
            /// </summary>
            private Vector m_initial;
            private Vector m_new;
            private Vector m_remove;
            
            private ListBox userList;
            private Button addButton;
            private Button removeButton;
            
            // for listbox search
            private string lastSearch;
            /// <summary>
            /// Time of the previous type-ahead key, in DateTime ticks of 100 ns.
            /// </summary>
            private long ticks_last;
            
            // the last selected string index
            private int curr_index;
            
            /// <summary>
            /// Enclosing CustomControl, read for its property name, count property and workflow
            /// listener.
            /// </summary>
            private CustomUserListControl m_outer;
            
            public UserListControl(CustomUserListControl owner, ViewMember it)
                : base() {
                this.m_outer = owner;
                
                this.engine = null;
                
                this.m_initial = new Vector();
                this.m_new = new Vector();
                this.m_remove = new Vector();
                
                this.lastSearch = "";
                this.ticks_last = DateTime.Now.Ticks;
                this.curr_index = -1;
                
                this.m_item = it;
                
                // Creates userList and the buttons, so the layout, tab order and event hookups
                // below must come after it.
                InitializeComponent();
                
                string m_w_control = UIUtils.largestLength(new Control[]{addButton, removeButton});
                string m_h_control = UIUtils.lineUp(new Control[]{addButton, removeButton}, "left");
                // The list fills the left side from top to bottom and Add sits at the top right.
                // Remove goes 6 below Add. The list's right edge stops 6 left of the control named
                // by the largestLength result, and m_h_control adds the lineUp left alignment of
                // the two buttons.
                this.engine = layoutControl(((Control)this), (("userList.top=form.top, userList.left=form.left, userList.bottom=form.bottom, addButton.top=form.top, addButton.right=form.right, " + m_h_control) + ", ") + ("removeButton.top=addButton.bottom+6, userList.right=" + m_w_control) + ".left-6");
                TabOrder.setTabOrder("userList, addButton, removeButton", this);
                
                userList.SelectedIndexChanged += new EventHandler(this.userList_SelectionChanged);
                addButton.Click += new EventHandler(this.addButton_Click);
                removeButton.Click += new EventHandler(this.removeButton_Click);
            }
            
            private FormLayoutEngine layoutControl(Control control, string constraints) {
                FormLayoutEngine _engine = new FormLayoutEngine();
                _engine.setConstraints(constraints);
                _engine.SetEnabled(control, true);
                return _engine;
            }
            
            // searching listbox items based on the 300msecs time
            // period
            [JavaFlags(4)]
            public virtual void userList_KeyPressed(object sender, KeyPressEventArgs kea) {
                char keyChar = kea.KeyChar;
                // Every key is marked handled, so the list box's own single-letter jump does not
                // also move the selection.
                kea.Handled = true;
                
                if (keyChar == '\r') {
                    return;
                }
                
                long ticks_current = DateTime.Now.Ticks;
                // Ticks are 100 ns each, so dividing by 10000 gives milliseconds.
                long millisdiff = (ticks_current - this.ticks_last) / 10000L;
                
                // Keys under 300 ms apart extend the search: "j" then "o" 150 ms later searches
                // "jo". A key after a longer pause starts a new search with just that key.
                if (millisdiff < 300L) {
                    this.lastSearch = (this.lastSearch + new string(keyChar, 1));
                } else {
                    this.lastSearch = new string(keyChar, 1);
                }
                int i = -1;
                
                if (this.curr_index < 0) {
                    i = this.userList.FindString(this.lastSearch);
                } else {
                    // FindString matches by prefix, searching on from the last hit; if nothing
                    // matches from there, the whole list is searched again.
                    i = this.userList.FindString(this.lastSearch, this.curr_index);
                    if (i < 0) {
                        i = this.userList.FindString(this.lastSearch);
                    }
                }
                if (i >= 0) {
                    this.userList.SelectedIndex = i;
                }
                this.ticks_last = ticks_current;
                // A miss stores -1, so the next search starts from the top.
                this.curr_index = i;
            }
            
            // * @return true, iff the values were updated and changed, false,
            // * iff they weren't changed or updated
            // *-
            public virtual bool updateUsers(bool doChange) {
                
                bool retVal = false;
                
                int i = 0;

                // Two passes make the comparison order-insensitive: a baseline entry missing from
                // the list, or a list entry not in the baseline, counts as a change. Matching goes
                // through Resource.Equals, so name and ID must both agree. How many times an entry
                // repeats is not compared.
                for (i = 0; i < m_initial.size(); i++) {
                    Resource r = (Resource) m_initial.elementAt(i);
                    if (!userList.Items.Contains(r)) {
                        retVal = true;
                    }
                }

                for (i = 0; i < userList.Items.Count; i++) {
                    Resource r = (Resource) userList.Items[i];
                    if (!m_initial.contains(r)) {
                        retVal = true;
                    }
                }

                // Writes happen whenever doChange is set, even with no change found, and the IDs
                // keep list order.
                if (doChange) {
                    int[] user_ids = new int[userList.Items.Count];
                    
                    for (int j = 0; j < userList.Items.Count; j++) {
                        Resource r = (Resource) userList.Items[j];
                        user_ids[j] = r.getID();
                    }
                    
                    Property p = this.m_outer.getPropertyOrNull(this.m_item.getType(), this.m_outer.m_propertyName);
                    
                    // With no such property on the item type nothing is written, but the change
                    // result is still returned.
                    if (p != null) {
                        ItemModel.setIntegerArrayValue(this.m_item, p.getName(), user_ids);
                    }
                }
                
                return retVal;
            }
            
            [JavaFlags(4)]
            public virtual void userList_SelectionChanged(object sender, System.EventArgs ea) {
                // Remove is enabled only while an entry is selected.
                if (userList.SelectedIndex == -1) {
                    removeButton.Enabled = false;
                } else {
                    removeButton.Enabled = true;
                }
            }

            [JavaFlags(4)]
            public virtual void addButton_Click(object sender, System.EventArgs ea) {
                User[] nonSelectedUsersArray;
                
                Vector temp = new Vector();
                
                // Starts from the full pool and takes away the current entries, so the chooser's
                // left side shows only users not yet listed.
                for (int i = 0; i < m_allUsers.Length; i++) {
                    temp.addElement(m_allUsers[i]);
                }
                
                Vector temp2 = new Vector();

                User[] selectedUsersArray = new User[userList.Items.Count];
                for (int i = 0; i < userList.Items.Count; i++) {
                    // Entries hold only a name and ID, so each one is resolved back to a User
                    // through the server before it is compared with the pool.
                    selectedUsersArray[i] = m_server.findUser(((Resource) userList.Items[i]).getID());
                }

                for (int i = 0; i < selectedUsersArray.Length; i++) {

                    temp2.addElement(selectedUsersArray[i]);
                    // removeElement drops the first equal element of the pool and does nothing
                    // when the user is not there.
                    temp.removeElement(selectedUsersArray[i]);
                    
                }

                nonSelectedUsersArray = new User[temp.size()];

                User[] selectedUsers = new User[temp2.size()];
                
                temp.copyInto(nonSelectedUsersArray);
                temp2.copyInto(selectedUsers);
                
                OkCancelDialog chooserDialog = new OkCancelDialog(Res.getString(ResIDs.CUSTOM_USER_LIST_SELECT_USERS_TITLE));
                UserListChooser userChooser = new UserListChooser();
                userChooser.initializeUsers(nonSelectedUsersArray, selectedUsers);
                
                userChooser.setAllText(Res.getActionInfo(ResIDs.CUSTOM_USER_LIST_ALL_USERS_LABEL_ACTION).getText());
                userChooser.setSelectedText(Res.getActionInfo(ResIDs.CUSTOM_USER_LIST_SELECTED_USERS_LABEL_ACTION).getText());
                userChooser.setAddText(Res.getActionInfo(ResIDs.CUSTOM_USER_LIST_ADD_USER_ACTION).getText());
                userChooser.setRemoveText(Res.getActionInfo(ResIDs.CUSTOM_USER_LIST_REMOVE_USER_ACTION).getText());
                
                chooserDialog.addCenterControl(userChooser);
                chooserDialog.ShowDialog(this);
                
                if (chooserDialog.getIsOK()) {
                    User[] chosenUsers = userChooser.getModel().getSelectedUsers();
                    // On OK the list is rebuilt from the chooser's selection, replacing every
                    // earlier entry; on cancel it is left untouched.
                    userList.Items.Clear();
                    for (int i = 0; i < chosenUsers.Length; i++) {
                        User user = chosenUsers[i];
                        Resource r = new Resource(this, user.getName(), user.getID());
                        userList.Items.Add(r);
                    }

                    // tell model that property was changed
                    if ((this.m_outer.m_workflowListener != null) && (this.m_item != null)) {
                        // Reports the new number of entries under the count property; the ID array
                        // itself is written only by updateUsers.
                        this.m_outer.m_workflowListener.propertyChanged(this.m_item.getType().getProperties().find(this.m_outer.m_countProperty), new java.lang.Integer(userList.Items.Count));
                    }
                }
                // Runs after OK or cancel and releases the dialog.
                chooserDialog.Dispose();
            }
            
            [JavaFlags(4)]
            public virtual void removeButton_Click(object sender, System.EventArgs ea) {
                Resource r = (Resource) userList.SelectedItem;
                
                if (r != null) {
                    userList.Items.Remove(r);
                    // The removed entry was the selection, so Remove stays disabled until another
                    // entry is picked.
                    removeButton.Enabled = false;

                    // tell model that property was changed
                    if ((this.m_outer.m_workflowListener != null) && (this.m_item != null)) {
                        // Same count notification as after Add, now one entry fewer.
                        this.m_outer.m_workflowListener.propertyChanged(this.m_item.getType().getProperties().find(this.m_outer.m_countProperty), new java.lang.Integer(userList.Items.Count));
                    }
                }
            }
            
            // * This private inner class holds resource names while storing mapping
            // * their numeric ids.
            // *-
            [JavaFlags(34)]
            private class Resource {
                
                private int m_id;
                private string m_name;
                
                private UserListControl m_outer;
                
                public Resource(UserListControl owner, string name, int id) {
                    this.m_outer = owner;
                    this.m_name = name;
                    this.m_id = id;
                }
            
                public virtual string getName() {
                    return this.m_name;
                }
            
                public virtual int getID() {
                    return this.m_id;
                }
            
                /// <summary>
                /// The list box displays this name for each entry.
                /// </summary>
                public override string ToString() {
                    return this.m_name;
                }
                
                public override bool Equals(object obj) {
                    if (obj is UserListControl.Resource) {
                        UserListControl.Resource r = (UserListControl.Resource)obj;
                        
                        // In C#, == on strings compares text, so entries built separately for the
                        // same user are equal; updateUsers relies on this in its Contains checks.
                        if (r.getName() == this.m_name && r.getID() == this.m_id) {
                            return true;
                        }
                    }

                    return false;
                }
            }
        }
    }
}
