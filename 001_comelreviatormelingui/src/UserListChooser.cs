/*
 * Shows two multi-select user lists bound to a UserListChooserModel that owns the choice.
 * initializeUsers seeds the model and then both lists. Each add or remove first changes the model
 * for every selected entry and then rebuilds both lists, so the lists keep no state of their own.
 * The layout is given as constraints on control names, so the names set in InitializeComponent
 * must match the constraint string.
 */
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;

namespace com.elrevia.tormelin.gui
{
	/// <summary>
	/// Picks users: the users that can be chosen on the left, the chosen ones on the right, moved
	/// across with the Add and Remove buttons or a double click. The choice is read from the model.
	/// </summary>
	public class UserListChooser : FormLayoutPanel
	{
		private UserListChooserModel m_model;

		private System.Windows.Forms.Label m_allLabel;
		private System.Windows.Forms.Label m_selectedLabel;
		private System.Windows.Forms.ListBox m_allList;
		private System.Windows.Forms.ListBox m_selectedList;
		private System.Windows.Forms.Button m_addBtn;
		private System.Windows.Forms.Button m_removeBtn;

		public UserListChooser()
		{
			m_model = new UserListChooserModel();
			InitializeComponent();
			// Runs after InitializeComponent because the constraints find controls by Name. Both
			// buttons are right-aligned to the wider one, and the chosen list starts 6 pixels
			// right of it. For example, if Remove's text measures 70 pixels, its preferred width
			// is max(75, 70 + 16) = 86, so Add's right edge follows Remove's.
			setConstraints("m_allLabel.left=form.left,m_allLabel.top=form.top," +
				"m_allList.left=form.left,m_allList.top=m_allLabel.bottom+1,m_allList.right=form.40%,m_allList.bottom=form.bottom," +
				"m_addBtn.left=m_allList.right+6,m_addBtn.top=m_allList.center," +
				"m_removeBtn.left=m_addBtn.left,m_removeBtn.top=m_addBtn.bottom+12," +
				UIUtils.lineUp(new Control[] {m_addBtn, m_removeBtn}, "right") + "," +
				"m_selectedList.left=" + UIUtils.largestLength(new Control[] {m_addBtn, m_removeBtn}) + ".right+6," +
				"m_selectedList.top=m_allList.top,m_selectedList.right=form.right,m_selectedList.bottom=form.bottom," +
				"m_selectedLabel.left=m_selectedList.left,m_selectedLabel.top=form.top");
			TabOrder.setTabOrder("m_allLabel, m_allList, m_addBtn, m_removeBtn, m_selectedLabel, m_selectedList", this);
		}

		private void InitializeComponent()
		{
			m_allLabel = new System.Windows.Forms.Label();
			m_selectedLabel = new System.Windows.Forms.Label();
			m_allList = new System.Windows.Forms.ListBox();
			m_selectedList = new System.Windows.Forms.ListBox();
			m_addBtn = new System.Windows.Forms.Button();
			m_removeBtn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			m_allLabel.Name = "m_allLabel";
			m_allLabel.Text = Res.getActionInfo(ResIDs.USER_PICKER_AVAILABLE_USERS_LABEL_ACTION).getText();
			m_selectedLabel.Name = "m_selectedLabel";
			m_selectedLabel.Text = Res.getActionInfo(ResIDs.USER_PICKER_SELECTED_USERS_LABEL_ACTION).getText();
			m_allList.Name = "m_allList";
			m_allList.SelectionMode = SelectionMode.MultiExtended;
			m_allList.DoubleClick += new System.EventHandler(addClick);
			m_selectedList.Name = "m_selectedList";
			m_selectedList.SelectionMode = SelectionMode.MultiExtended;
			m_selectedList.DoubleClick += new System.EventHandler(removeClick);
			m_addBtn.Name = "m_addBtn";
			m_addBtn.Size = new System.Drawing.Size(75, 24);
			m_addBtn.Text = Res.getActionInfo(ResIDs.USER_LIST_PICKER_ADD_BUTTON_ACTION).getText();
			m_addBtn.Click += new System.EventHandler(addClick);
			m_removeBtn.Name = "m_removeBtn";
			m_removeBtn.Size = new System.Drawing.Size(75, 24);
			m_removeBtn.Text = Res.getActionInfo(ResIDs.USER_LIST_PICKER_REMOVE_BUTTON_ACTION).getText();
			m_removeBtn.Click += new System.EventHandler(removeClick);
			this.Controls.Add(m_allLabel);
			this.Controls.Add(m_allList);
			this.Controls.Add(m_addBtn);
			this.Controls.Add(m_removeBtn);
			this.Controls.Add(m_selectedLabel);
			this.Controls.Add(m_selectedList);
			this.Name = "UserListChooser";
			this.Size = new System.Drawing.Size(480, 260);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Changes made straight through the model are not shown until the next add, remove or
		/// initializeUsers rebuilds the lists.
		/// </summary>
		public virtual UserListChooserModel getModel()
		{
			return m_model;
		}

		public virtual void initializeUsers(com.tormelin.User[] all, com.tormelin.User[] selected)
		{
			m_model.initializeUsers(all, selected);
			fillLists();
		}

		public virtual void setAllText(string text)
		{
			m_allLabel.Text = text;
		}

		public virtual void setSelectedText(string text)
		{
			m_selectedLabel.Text = text;
		}

		public virtual void setAddText(string text)
		{
			m_addBtn.Text = text;
		}

		public virtual void setRemoveText(string text)
		{
			m_removeBtn.Text = text;
		}

		private void addClick(object sender, System.EventArgs e)
		{
			// A double click also ends up here; with nothing selected the loop adds nothing, but
			// the lists are still rebuilt.
			foreach (UserItem item in m_allList.SelectedItems)
				m_model.addSelectedUser(item.getUser());
			fillLists();
		}

		private void removeClick(object sender, System.EventArgs e)
		{
			foreach (UserItem item in m_selectedList.SelectedItems)
				m_model.removeSelectedUser(item.getUser());
			fillLists();
		}

		/// <summary>
		/// Both lists are rebuilt from the model after every change.
		/// </summary>
		private void fillLists()
		{
			m_allList.Items.Clear();
			// Rebuilding clears any selection the user had in either list.
			m_allList.Items.AddRange(toItems(m_model.getUnusedUsers()));
			m_selectedList.Items.Clear();
			m_selectedList.Items.AddRange(toItems(m_model.getSelectedUsers()));
		}

		private object[] toItems(com.tormelin.User[] users)
		{
			// Each entry keeps the model so that its text comes from the model's getUserName.
			object[] items = new object[users.Length];
			for (int i = 0; i < users.Length; i++)
				items[i] = new UserItem(m_model, users[i]);
			return items;
		}

		/// <summary>
		/// A list entry showing the user's name as the model gives it.
		/// </summary>
		private class UserItem
		{
			private UserListChooserModel m_model;
			private com.tormelin.User m_user;

			public UserItem(UserListChooserModel model, com.tormelin.User user)
			{
				m_model = model;
				m_user = user;
			}

			public com.tormelin.User getUser()
			{
				return m_user;
			}

			public override string ToString()
			{
				return m_model.getUserName(m_user);
			}
		}
	}
}
