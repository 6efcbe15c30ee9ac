/*
 * Shows notification items from a NotificationModel in a table that fills the form, with a View
 * menu to clear the list, refresh it or open an item's properties. Each setter or menu action
 * changes the model first and then fires a table change event so the table re-reads the model.
 * Opening an item's properties edits it and then removes it from the list. A flag set during a
 * double-click makes Dispose skip managed cleanup while that edit is in progress.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.elrevia.tormelin.gui.view;
using com.tormelin.util;

namespace com.elrevia.tormelin.gui
{
    public class NotificationFrame : Form
    {
        private NotificationModel m_model;

        private com.elrevia.tormelin.gui.Table m_table;
        private MainMenu m_mainMenu;
        private MenuItem m_viewMenu;
        private MenuItem m_clear;
        private MenuItem m_refresh;
        private MenuItem m_prop;

        /// <summary>
        /// Set only while a double-click opens properties; while it is true, Dispose passes false
        /// to the base form.
        /// </summary>
        private bool m_disposeLater;

        public NotificationFrame()
        {
            this.m_model = null;
            this.m_disposeLater = false;
            this.InitializeComponent();

            this.setNotificationModel(new NotificationModel());
            FormLayoutEngine layout = new FormLayoutEngine();
            // Pins all four edges of the table to the form's edges, so the table fills the window
            // and resizes with it.
            layout.setConstraints("m_table.left=form.left,m_table.top=form.top,m_table.right=form.right,m_table.bottom=form.bottom");
            layout.SetEnabled(this, true);
        }

        public virtual void setNotificationModel(NotificationModel model)
        {
            this.m_model = model;
            this.Text = m_model.getDisplayTitle();
            m_table.setModel(m_model);
            // A structure change is fired rather than a data change because the whole model has
            // been replaced.
            m_table.fireStructureChanged();
        }

        public virtual NotificationModel getNotificationModel()
        {
            return m_model;
        }

        public virtual void setNotificationItemsContext(NotificationItemsContext context)
        {
            m_model.setNotificationItemsContext(context);
            m_table.fireDataChanged();
        }

        public virtual void setComponentGUID(GUID componentGUID)
        {
            m_model.setComponentGUID(componentGUID);
            this.Text = m_model.getDisplayTitle();
            m_table.fireDataChanged();
        }

        public virtual void refresh(bool queryView)
        {
            m_model.refresh(queryView);
            m_table.fireDataChanged();
        }

        /// <summary>
        /// Acts only when exactly one row is selected and the model returns an item for it.
        /// </summary>
        private void showProperties()
        {
            int row = this.getSelectedRow();
            if (row >= 0)
            {
                com.tormelin.Item item = m_model.getItemAt(row);
                if (item != null)
                {
                    ItemEditorManager.editItem(this, item);
                    m_model.removeItem(item);
                    // The table is refreshed after every removal. Properties is re-evaluated
                    // because the removal can change the selection.
                    m_table.fireDataChanged();
                    m_prop.Enabled = this.getSelectedRow() >= 0;
                }
            }
        }

        /// <summary>
        /// Returns -1 when nothing or more than one row is selected; for example, rows {2, 5} give
        /// -1 and {4} gives 4.
        /// </summary>
        private int getSelectedRow()
        {
            int[] rows = m_table.getSelectedRows();
            if (rows == null || rows.Length != 1)
                return -1;
            return rows[0];
        }

        /// <summary>
        /// While m_disposeLater is set, disposing reaches the base form as false, so managed
        /// resources are not released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing && !this.m_disposeLater);
        }

        private void InitializeComponent()
        {
            this.m_table = new NewTable(this);
            this.m_mainMenu = new MainMenu();
            this.m_viewMenu = new MenuItem();
            this.m_clear = new MenuItem();
            this.m_refresh = new MenuItem();
            this.m_prop = new MenuItem();
            this.SuspendLayout();

            this.m_table.Name = "m_table";

            this.m_viewMenu.Text = Res.getActionInfo(ResIDs.NOTIFICATION_FRAME_VIEW_MENU_ACTION).getText();

            this.m_clear.Text = Res.getActionInfo(ResIDs.NOTIFICATION_FRAME_CLEAR_ALL_MENU_ACTION).getText();
            this.m_clear.Click += new EventHandler(clearClicked);

            this.m_refresh.Text = Res.getActionInfo(ResIDs.NOTIFICATION_FRAME_REFRESH_MENU_ACTION).getText();
            this.m_refresh.Click += new EventHandler(refreshClicked);

            this.m_prop.Text = Res.getActionInfo(ResIDs.NOTIFICATION_FRAME_PROPERTIES_MENU_ACTION).getText();
            this.m_prop.Click += new EventHandler(propClicked);

            this.m_mainMenu.MenuItems.Add(m_viewMenu);
            this.m_viewMenu.MenuItems.Add(m_clear);
            this.m_viewMenu.MenuItems.Add(m_refresh);
            this.m_viewMenu.MenuItems.Add(m_prop);

            this.Controls.Add(m_table);
            this.Menu = this.m_mainMenu;
            this.Icon = System.Drawing.Icon.FromHandle(new System.Drawing.Bitmap(IconCache.getIcon(ApplicationIcon.getIcon())).GetHicon());
            this.Name = "NotificationFrame";
            this.Size = new System.Drawing.Size(300, 350);
            this.ResumeLayout(false);
        }

        public class NewTable : Table
        {
            public NewTable(NotificationFrame outer)
            {
                m_outer = outer;
            }

            /// <summary>
            /// Starting and gathering a selection need no work; only endSelection updates the
            /// Properties item.
            /// </summary>
            public override void startSelection()
            {
            }

            public override void gatherSelection(object o)
            {
            }

            public override void endSelection()
            {
                m_outer.m_prop.Enabled = this.getSelectedRow() >= 0;
            }

            public override bool handleEnterPressed()
            {
                m_outer.showProperties();
                return true;
            }

            /// <summary>
            /// m_disposeLater is raised around showProperties so that a dispose during the edit
            /// keeps managed resources, and it is cleared afterwards.
            /// </summary>
            public override void handleDoubleClick()
            {
                m_outer.m_disposeLater = true;
                m_outer.showProperties();
                m_outer.m_disposeLater = false;
            }

            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            private NotificationFrame m_outer;
        }

        private void clearClicked(object sender, System.EventArgs e)
        {
            m_model.removeAllItems();
            m_table.fireDataChanged();
        }

        private void refreshClicked(object sender, System.EventArgs e)
        {
            this.refresh(true);
        }

        private void propClicked(object sender, System.EventArgs e)
        {
            this.showProperties();
        }
    }
}
