namespace com.elrevia.tormelin.gui {
    
    using com.tormelin;
    
    using System.Windows.Forms;

    public partial class CustomUserListControl {

        public partial class UserListControl {
            
            private void InitializeComponent() {
                this.userList = new ListBox();
                this.addButton = new Button();
                this.removeButton = new Button();
                this.SuspendLayout();
                // 
                // userList
                // 
                this.userList.Name = "userList";
                this.userList.Size = new System.Drawing.Size(200, 100);
                this.userList.KeyPress += new KeyPressEventHandler(this.userList_KeyPressed);
                // 
                // addButton
                // 
                this.addButton.Name = "addButton";
                this.addButton.Size = new System.Drawing.Size(75, 24);
                this.addButton.Text = Res.getActionInfo(ResIDs.CUSTOM_USER_LIST_ADD_ACTION).getText();
                // 
                // removeButton
                // 
                this.removeButton.Name = "removeButton";
                this.removeButton.Size = new System.Drawing.Size(75, 24);
                this.removeButton.Text = Res.getActionInfo(ResIDs.CUSTOM_USER_LIST_REMOVE_ACTION).getText();
                this.removeButton.Enabled = false;
                // 
                // UserListControl
                // 
                this.Controls.Add(this.userList);
                this.Controls.Add(this.addButton);
                this.Controls.Add(this.removeButton);
                this.Name = "UserListControl";
                this.Size = new System.Drawing.Size(300, 120);
                this.ResumeLayout(false);
            }
            
            // * Shows the users whose IDs the item holds in the control's
            // * property; they are the initial list updateUsers compares with.
            // *-
            public virtual void setNewItem(ViewMember it) {
                this.m_item = it;
                this.m_server = it.getServer();
                this.m_allUsers = this.m_server.getUsers();
                this.m_initial.removeAllElements();
                this.userList.Items.Clear();
                
                Property p = this.m_outer.getPropertyOrNull(it.getType(), this.m_outer.m_propertyName);
                if (p != null) {
                    int[] ids = it.getIntegerArrayValue(p);
                    for (int i = 0; ids != null && i < ids.Length; i++) {
                        User user = this.m_server.findUser(ids[i]);
                        if (user != null) {
                            Resource r = new Resource(this, user.getName(), user.getID());
                            this.m_initial.addElement(r);
                            this.userList.Items.Add(r);
                        }
                    }
                }
                this.removeButton.Enabled = false;
            }
        }
    }
}
