using System;
using com.elrevia.tormelin;
using ObjectImpl = com.ms.vjsharp.lang.ObjectImpl;
using StringBuffer = java.lang.StringBuffer;
using ViewMember = com.tormelin.ViewMember;
using ComponentModel = System.ComponentModel;
using Diagnostics = System.Diagnostics;
using Drawing = System.Drawing;
using Windows = System.Windows.Forms;

namespace com.elrevia.tormelin.gui
{
    public class ItemCommentControl : System.Windows.Forms.UserControl
    {
        public ItemCommentControl() : base()
        {
            {
                m_item = null;
                m_initComment = EMPTY;
                
                components = null;
            }
            
            //This call is required by the WinForm Designer.
            InitializeComponent();
            
            // newLabel starts at half the form height, so the two text boxes split the space
            // evenly; each box ends six pixels above the next edge below it.
            layoutControl(this, "thisLabel.top=form.top, thisLabel.left=form.left, " + "thisText.top=thisLabel.bottom+1, thisText.left=form.left, " + "newLabel.top=form.50%, newLabel.left=form.left, " + "newText.top=newLabel.bottom+1, newText.left=form.left, " + "thisText.right=form.right, thisText.bottom=newLabel.top-6," + "newText.right=form.right, newText.bottom=form.bottom-6");
            TabOrder.setTabOrder("thisLabel, thisText, newLabel, newText", this);
        }
        
        
        ///<summary>  Initializes the CommentPanel. Sets the Comment text fields. </summary>
        /// <param name="item">  the viewmember for which to show Comments
        /// </param>
        public virtual void  setItem(ViewMember value)
        {
            m_item = value;
            // Clears the new-comment baseline for each item, so updateComment reports no change
            // until the user types.
            m_initComment = EMPTY;
            
            // The current revision comment is shown read-only and disabled; only newText is
            // compared and committed.
            thisText.Text = m_item.getComment();
            newText.Text = m_initComment;
        }
        
        
        ///<summary>
        /// Returns the comment in the new comment text field.
        /// </summary>
        public virtual System.String getComment()
        {
            return newText.Text;
        }
        
        ///<summary>
        /// Sets the comment in the new comment text field.
        /// </summary>
        public virtual void  setComment(System.String value)
        {
            m_initComment = value;
            newText.Text = value;
        }
        
        ///<summary> 
        ///  Returns true if the comment text has changed. 
        ///  If doChange==true, then commit any changes. 
        ///</summary>
        public virtual bool  updateComment(bool doChange)
        {
            // The change check compares against the last value given to setItem or setComment, so
            // text set through setComment counts as unchanged.
            if (!newText.Text.Equals(m_initComment))
            {
                if (doChange)
                {
                    // Writes to the item only when doChange is true, yet returns true either way
                    // so callers can ask first and commit later.
                    m_item.setComment(newText.Text);
                }
                return true;
            }
            return false;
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
            this.thisLabel = new System.Windows.Forms.Label();
            this.thisText = new TormeLinRichTextBox();
            this.newLabel = new System.Windows.Forms.Label();
            this.newText = new TormeLinRichTextBox();
            this.SuspendLayout();
            //
            // thisLabel
            //
            this.thisLabel.Location = new System.Drawing.Point(8, 8);
            this.thisLabel.Name = "thisLabel";
            this.thisLabel.Size = new System.Drawing.Size(248, 16);
            this.thisLabel.TabIndex = 0;
            this.thisLabel.Text = Res.getActionInfo(ResIDs.ITEM_COMMENT_THIS_REVISION_LABEL_ACTION).getText();
            //
            // thisText
            //
            this.thisText.Enabled = false;
            this.thisText.Location = new System.Drawing.Point(8, 32);
            this.thisText.Multiline = true;
            this.thisText.Name = "thisText";
            this.thisText.ReadOnly = true;
            this.thisText.Size = new System.Drawing.Size(496, 176);
            this.thisText.TabIndex = 1;
            this.thisText.Text = "";
            //
            // newLabel
            //
            this.newLabel.Location = new System.Drawing.Point(8, 224);
            this.newLabel.Name = "newLabel";
            this.newLabel.Size = new System.Drawing.Size(248, 16);
            this.newLabel.TabIndex = 2;
            this.newLabel.Text = Res.getActionInfo(ResIDs.ITEM_COMMENT_NEW_REVISION_LABEL_ACTION).getText();
            //
            // newText
            //
            this.newText.Location = new System.Drawing.Point(8, 248);
            this.newText.Multiline = true;
            this.newText.Name = "newText";
            this.newText.Size = new System.Drawing.Size(496, 176);
            this.newText.TabIndex = 3;
            this.newText.Text = "";
            //
            // ItemCommentControl
            //
            this.Controls.Add(this.newText);
            this.Controls.Add(this.newLabel);
            this.Controls.Add(this.thisText);
            this.Controls.Add(this.thisLabel);
            this.Name = "ItemCommentControl";
            this.Size = new System.Drawing.Size(520, 432);
            this.ResumeLayout(false);
        }
        #endregion
        
        private void layoutControl(System.Windows.Forms.Control control, System.String constraints)
        {
            
            // A new engine is made for each call and not kept in a field.
            FormLayoutEngine engine = new FormLayoutEngine();
            engine.setConstraints(constraints);
            engine.SetEnabled(control, true);
        }
        
        public virtual object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        
        
        
        ///<summary>  the pre-change version of the comment </summary>
        private System.Windows.Forms.Label thisLabel;
        ///<summary>  the text field containing the pre-change version of the comment </summary>
        private TormeLinRichTextBox thisText;
        ///<summary>  the text label for the new comment.</summary>
        private System.Windows.Forms.Label newLabel;
        ///<summary>  the text field containing the post-change version of the comment</summary>
        private TormeLinRichTextBox newText;
        
        //Class Private Fields
        private static string EMPTY = "";
        
        //Private Fields
        
        ///<summary>  The viewmember whose comment is shown and edited </summary>
        private ViewMember m_item;
        
        ///<summary>  The initial text of the new comment </summary>
        private System.String m_initComment;
        
        
        ///<summary>
        /// container that allows child controls to be created.
        /// </summary>
        private System.ComponentModel.Container components;
    }
}
