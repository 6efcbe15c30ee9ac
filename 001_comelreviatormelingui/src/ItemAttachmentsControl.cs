using System;
using Res = com.elrevia.tormelin.gui.Res;
using ResIDs = com.elrevia.tormelin.gui.ResIDs;
using AttachmentModel = com.elrevia.tormelin.gui.model.AttachmentModel;
using ItemModelListener = com.elrevia.tormelin.gui.model.ItemModelListener;
using ViewMember = com.tormelin.ViewMember;
using View = com.tormelin.View;
using Type = com.tormelin.Type;
using Property = com.tormelin.Property;
using ObjectImpl = com.ms.vjsharp.lang.ObjectImpl;
using NegativeArraySizeException = java.lang.NegativeArraySizeException;
using StringBuffer = java.lang.StringBuffer;
using ComponentModel = System.ComponentModel;
using Diagnostics = System.Diagnostics;
using Drawing = System.Drawing;
using Windows = System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
    public partial class ItemAttachmentsControl : System.Windows.Forms.UserControl
    {
        public ItemAttachmentsControl() : base()
        {
            {
                
                components = null;
                m_model = new AttachmentModel();
                m_item = null;
                m_listener = null;
                engine = new FormLayoutEngine();
                m_listDisabled = false;
            }
            
            //This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            
            //Setup the error handler.
            m_handle = new ErrorHandlerImpl(this);
            //Disable multi-selection for the attachments list
            attList.SelectionMode = System.Windows.Forms.SelectionMode.One;
            
            //Setup equal sizes for the buttons
            string largestLength;
            string lineUpConstraints;
            System.Windows.Forms.Control[] tempControlArray = new System.Windows.Forms.Control[3];
            
tempControlArray[0] = addButton;
tempControlArray[1] = removeButton;
tempControlArray[2] = saveButton;
largestLength = UIUtils.largestLength(tempControlArray);
System.Windows.Forms.Control[] tempControlArray2 = new System.Windows.Forms.Control[3];

tempControlArray2[0] = addButton;
tempControlArray2[1] = removeButton;
tempControlArray2[2] = saveButton;
// The button array is built a second time for this call, so lineUp and largestLength each get
// their own array.
lineUpConstraints = UIUtils.lineUp(tempControlArray2, "left");
// The engine is enabled on this control before its constraints are set; layoutControl in the
// comment panel does the same two steps in the opposite order.
engine.SetEnabled(this, true);
// The list's right edge is tied to the left edge of the control named by largestLength, six pixels
// off, so the list keeps clear of the button column whatever the button widths.
engine.setConstraints("attLabel.top=form.top, attLabel.left=form.left, " + "attList.top=attLabel.bottom+6, attList.left=form.left, " + "attList.bottom=form.bottom, " + "addButton.top=form.top, addButton.right=form.right, " + "saveButton.right=form.right, " + "removeButton.right=form.right, removeButton.top=addButton.bottom+6, " + lineUpConstraints + ", " + "saveButton.top=removeButton.bottom+6, " + "attList.right=" + largestLength + ".left-6");
TabOrder.setTabOrder("attLabel, attList, addButton, removeButton, saveButton", this);

//Add event handlers
attList.SelectedIndexChanged += new System.EventHandler(attList_SelectionChanged);
attList.DoubleClick += new System.EventHandler(attList_DoubleClick);
addButton.Click += new System.EventHandler(addButton_Click);
removeButton.Click += new System.EventHandler(removeButton_Click);
saveButton.Click += new System.EventHandler(saveButton_Click);
        }
        
        /// <summary>
        ///  Enables/disables the controls in the panel
        /// </summary>
        /// <param name="enabled"> true to enable controls, false to disable </param>
        public virtual void  enableControls(bool enabled)
        {
            bool tempBoolean;
            tempBoolean = true;
            // Stores the inverse of enabled, so disabling the panel marks the list read-only and
            // keeps the remove button off on later selection changes.
            m_listDisabled = enabled ^ tempBoolean;
            addButton.Enabled = enabled;
            removeButton.Enabled = enabled;
            saveButton.Enabled = enabled;
        }
        
        ///<summary>
        ///  Initializes the AttachmentsPanel.
        ///  Sets the item for the AttachmentModel and populates the
        ///  attachments list in the GUI.
        ///</summary>
        ///<param name="item"> the attachable item for which to show attachments </param>
        public virtual void  setItem(ViewMember value)
        {
            // A new item starts editable again; callers that want it read-only must call
            // enableControls(false) after setItem.
            m_listDisabled = false;
            m_item = value;
            m_model.setItem(m_item);
            // Clears before adding so that switching items never leaves the previous item's
            // attachments in the list.
            attList.Items.Clear();
            attList.Items.AddRange(m_model.getAttachmentArray());
        }
        
        
        
        ///<summary> Clean up any resources being used. </summary>
        ///<java-modifiers> protected </java-modifiers>
        protected override void  Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows.Forms Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void  InitializeComponent()
        {
            this.attLabel = new System.Windows.Forms.Label();
            this.attList = new System.Windows.Forms.ListBox();
            this.addButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            //
            // attLabel
            //
            this.attLabel.Location = new System.Drawing.Point(16, 16);
            this.attLabel.Name = "attLabel";
            this.attLabel.Size = new System.Drawing.Size(100, 16);
            this.attLabel.TabIndex = 0;
            this.attLabel.Text = Res.getActionInfo(ResIDs.ITEM_ATTACHMENTS_LABEL_ACTION).getText();
            //
            // attList
            //
            this.attList.Location = new System.Drawing.Point(16, 40);
            this.attList.Name = "attList";
            this.attList.Size = new System.Drawing.Size(312, 316);
            this.attList.TabIndex = 1;
            //
            // addButton
            //
            this.addButton.Location = new System.Drawing.Point(336, 16);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(80, 23);
            this.addButton.TabIndex = 2;
            this.addButton.Text = Res.getActionInfo(ResIDs.ITEM_ATTACHMENTS_ADD_BUTTON_ACTION).getText();
            //
            // removeButton
            //
            this.removeButton.Location = new System.Drawing.Point(336, 48);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(80, 23);
            this.removeButton.TabIndex = 3;
            this.removeButton.Text = Res.getActionInfo(ResIDs.ITEM_ATTACHMENTS_REMOVE_BUTTON_ACTION).getText();
            //
            // saveButton
            //
            this.saveButton.Location = new System.Drawing.Point(336, 80);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(80, 23);
            this.saveButton.TabIndex = 4;
            this.saveButton.Text = Res.getActionInfo(ResIDs.ITEM_ATTACHMENTS_SAVE_AS_BUTTON_ACTION).getText();
            //
            // ItemAttachmentPanel
            //
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.attList);
            this.Controls.Add(this.attLabel);
            this.Name = "ItemAttachmentPanel";
            this.Size = new System.Drawing.Size(432, 368);
            this.ResumeLayout(false);
        }
        #endregion
        
        /// <summary>
        ///  Terminates the editing of the attachment list.
        /// Returns true of the tree has changed.  if doChange is true
        /// then the changes are committed.
        ///</summary>
        ///<param name="doChange">  true to commit changes.</param>
        ///<returns>  true of the tree has changed</returns>
        public virtual bool  updateAttachments(bool doChange)
        {
            // Passing false only reports whether the attachments differ; passing true also commits
            // them through the model.
            return m_model.updateAttachments(doChange);
        }
        
        ///<summary>
        /// Adds a listener for attachment model events
        /// </summary>
        /// @since 2005.2
        public virtual void  addWorkflowListener(ItemModelListener listener)
        {
            // Keeps only one listener; a second call replaces the first rather than adding to it.
            m_listener = listener;
        }
        
        ///<summary>  Updates the state of the remove and save buttons </summary>
        ///<java-modifiers> protected </java-modifiers>
        public virtual void  attList_SelectionChanged(System.Object sender, System.EventArgs ea)
        {
            // SelectedIndex is -1 when nothing is selected, so neither remove nor save has a
            // target.
            if (attList.SelectedIndex == - 1)
            {
                removeButton.Enabled = false;
                saveButton.Enabled = false;
            }
            else
            {
                // Save stays available on a read-only list because saving does not change the
                // attachments, but remove does.
                if (!m_listDisabled)
                {
                    removeButton.Enabled = true;
                }
                else
                {
                    removeButton.Enabled = false;
                }
                saveButton.Enabled = true;
            }
        }
        
        /// <summary>
        ///  opens the attachment file for viewing
        /// </summary>
        ///<java-modifiers> protected </java-modifiers>
        public virtual void  attList_DoubleClick(System.Object sender, System.EventArgs ea)
        {
            ItemAttachmentsControl tempControl_3;
            tempControl_3 = this;
            tempControl_3.launchSelectedFile();
        }
        
        
        ///<summary>
        /// Removes the attachment that is selected in the attachment list.
        ///</summary>
        ///<java-modifiers> protected </java-modifiers>
        public virtual void  removeButton_Click(System.Object sender, System.EventArgs ea)
        {
            System.Object value_Renamed;
            value_Renamed = attList.SelectedItem;
            if (value_Renamed != null)
            {
                m_model.removeAttachment(value_Renamed);
                // Rebuilds the whole list from the model rather than removing one entry, so the
                // display always matches the model's current array.
                attList.Items.Clear();
                attList.Items.AddRange(m_model.getAttachmentArray());
                
                if (m_listener != null)
                {
                    // Reports the new count as the AttachmentCount property of the item's type;
                    // m_item must be set through setItem before any remove, since it is cast and
                    // dereferenced here.
                    m_listener.propertyChanged(((ViewMember) m_item).getType().getProperties().find("AttachmentCount"), new java.lang.Integer(m_model.getAttachmentData().size()));
                }
            }
        }
        
        /// <summary>
        /// Runs the J# object clone step before the shallow field copy, so clones keep the Java
        /// object semantics.
        /// </summary>
        public virtual object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        
        ///<summary>  The text label that is displayed over the attachments list. </summary>
        private System.Windows.Forms.Label attLabel;
        ///<summary>  The control that displays the list of attachments. </summary>
        private System.Windows.Forms.ListBox attList;
        ///<summary>  The button for adding attachments. </summary>
        private System.Windows.Forms.Button addButton;
        ///<summary>  The button for removing attachments. </summary>
        private System.Windows.Forms.Button removeButton;
        ///<summary>  The button for opening/saving attachments. </summary>
        private System.Windows.Forms.Button saveButton;
        
        //Class Private Fields
        private static string OS_NAME;
        private static string EMPTY = "";
        private static string DOT = ".";
        private static string ZERO = "0";
        ///<summary>  container that allows child controls to be created. </summary>
        private System.ComponentModel.Container components;
        ///<summary>
        ///  The AttachmentModel which allows manipulation of attachments.
        ///</summary>
        private AttachmentModel m_model;
        ///<summary>
        ///  The item whose attachments are sent in to this control.
        ///</summary>
        private ViewMember m_item;
        ///<summary>  a listener for active item model events </summary>
        private ItemModelListener m_listener;
        ///<summary>  Error handler for the panel. </summary>
        private ErrorHandlerImpl m_handle;
        ///<summary>  Engine class that overrides the JLGui layout engine. </summary>
        private FormLayoutEngine engine;
        ///<summary>  Disable atachments list if the attachments can't be modified</summary>
        private bool m_listDisabled;
    }
}
