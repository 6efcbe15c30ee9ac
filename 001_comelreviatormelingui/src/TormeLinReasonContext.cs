/*
 * Asks the user for a check-in comment or a file description and returns the text typed. getReason
 * creates a new TormeLinReasonContext for the same owner window and runs getReasonImpl on it.
 * getReasonImpl shows the file name, sets the label and length limit for the chosen mode, and
 * hosts the control in an OkCancelDialog. The nested ReasonValidator reads the text field when its
 * isValidInput is called, and refuses an empty entry with a warning when the project requires a
 * comment. The constructor lays out the four controls and sets their tab order once, after
 * InitializeComponent has created them.
 */
namespace com.elrevia.tormelin.gui
{
	using com.elrevia.tormelin.gui.model.action;
	using com.elrevia.tormelin.gui.model;
	using System;
	using System.Windows.Forms;
	using Container = System.ComponentModel.Container;
	using Label = System.Windows.Forms.Label;
	using TextBox = System.Windows.Forms.TextBox;

	/// <summary> A modal dialog box that provides input for file comments and descriptions.
	/// 
	/// 
	/// </summary>
	public class TormeLinReasonContext:UserControl, com.elrevia.tormelin.gui.model.action.ReasonContext
	{
		
		private const System.String EMPTY = "";
		private System.Windows.Forms.Label labelField;
		private TormeLinRichTextBox labelValue;
		private System.Windows.Forms.Label descriptionField;
		private TormeLinRichTextBox textField;
		/// <summary>
		/// Created with this control as its owner, and also used by ReasonValidator to show its
		/// warning.
		/// </summary>
		private com.elrevia.tormelin.gui.model.ErrorHandler m_handler = null;
		/// <summary>
		/// Taken from the constructor's parent; getReason passes it to each new context, which uses
		/// it as the dialog owner.
		/// </summary>
		private System.Windows.Forms.IWin32Window m_owner = null;
		
		public TormeLinReasonContext():this(null)
		{
		}
		
		public TormeLinReasonContext(System.Object parent)
		{
			TormeLinReasonContext thisObj = this;
			this.m_handler = new ErrorHandlerImpl(this);
			
			this.m_owner = com.elrevia.tormelin.gui.UIUtils.findControlWindow(parent);
			
			InitializeComponent();
			
			// The file-name label and its value share the top row, and the text field fills the
			// rest of the control down to 6 pixels from the bottom and right edges.
			System.String layoutConstraints =
				"labelField.top=form.top+6," +
					"labelField.left=form.left+6," +
					"labelValue.top=form.top+6, " +
					"labelValue.left=labelField.right+6, " +
					"labelValue.right=form.right-6, " +
					"descriptionField.top=labelField.bottom+12," +
					"descriptionField.left=labelField.left," +
					"textField.top=descriptionField.bottom," +
					"textField.left=descriptionField.left," +
					"textField.bottom=form.bottom-6," +
					"textField.right=form.right-6," ;
			
			com.elrevia.tormelin.gui.FormLayoutEngine.layoutControl(this, layoutConstraints);
			com.elrevia.tormelin.gui.TabOrder.setTabOrder("labelField, labelValue, descriptionField, textField", this);
		}
		
		/* DESIGNER CODE BEGIN */
		private void  InitializeComponent()
		{
			this.labelField = new System.Windows.Forms.Label();
			this.descriptionField = new System.Windows.Forms.Label();
			this.labelValue = new com.elrevia.tormelin.gui.TormeLinRichTextBox();
			this.textField = new com.elrevia.tormelin.gui.TormeLinRichTextBox();
			this.SuspendLayout();
			
			this.labelField.Location = new System.Drawing.Point(8, 8);
			this.labelField.Name = "labelField";
			this.labelField.Size = new System.Drawing.Size(216, 24);
			this.labelField.TabIndex = 0;
			com.elrevia.tormelin.gui.ButtonFactory.configureLabel(labelField, com.elrevia.tormelin.gui.model.Res.getActionInfo(ResIDs.FILE_METHOD_FILE_NAME_LABEL_ACTION), new System.Object[]{EMPTY});
			
			this.labelValue.Location = new System.Drawing.Point(0, 0);
			this.labelValue.Name = "labelValue";
			this.labelValue.Size = new System.Drawing.Size(216, 24);
			this.labelValue.TabIndex = 1;
			this.labelValue.set_ReadOnly(true, this);
			this.labelValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
			
			this.descriptionField.Location = new System.Drawing.Point(8, 56);
			this.descriptionField.Name = "descriptionField";
			this.descriptionField.Size = new System.Drawing.Size(216, 24);
			this.descriptionField.TabIndex = 2;
			this.descriptionField.Text = "decription";
			
			this.textField.Location = new System.Drawing.Point(8, 96);
			this.textField.set_Multiline(true);
			this.textField.Name = "textField";
			this.textField.Size = new System.Drawing.Size(400, 80);
			this.textField.TabIndex = 3;
			this.textField.Text = EMPTY;
			
			this.Controls.Add(textField);
			this.Controls.Add(descriptionField);
			this.Controls.Add(labelField);
			this.Controls.Add(labelValue);
			this.Name = "TormeLinReasonContext";
			this.Size = new System.Drawing.Size(416, 184);
			this.ResumeLayout(false);
		}
		/* DESIGNER CODE END */
		
		public virtual System.String getReason(com.tormelin.File file, bool description, System.String defaultReason)
		{
			// Each call works on a new instance, so text and limits from an earlier dialog do not
			// carry into the next one.
			TormeLinReasonContext context = new TormeLinReasonContext(this.m_owner);
			return context.getReasonImpl(file, description);
		}
		
		private System.String getReasonImpl(com.tormelin.File file, bool description)
		{
			System.String name = file.getFullName();
			// Read from the file's project and passed to ReasonValidator below, which enforces it.
			bool requiresDescription = com.elrevia.tormelin.gui.model.action.FileUtils.requiresCheckinComment(file.getView().getProject());
			
			labelValue.Text = name;
			
			// The description flag picks the word placed in the label: FILE_METHOD_DESCRIPTION
			// when true, FILE_METHOD_COMMENT when false. The dialog title below follows the same
			// choice.
			com.elrevia.tormelin.gui.ButtonFactory.configureLabel(descriptionField, com.elrevia.tormelin.gui.model.Res.getActionInfo(ResIDs.FILE_METHOD_DESCRIPTION_LABEL_ACTION), new System.Object[]{(!description)?com.elrevia.tormelin.gui.model.Res.getString(ResIDs.FILE_METHOD_COMMENT):com.elrevia.tormelin.gui.model.Res.getString(ResIDs.FILE_METHOD_DESCRIPTION)});
			
			// Comments are limited to 65535 characters; descriptions use the limit of the server's
			// "Description" property instead.
			int maxLength = 65535;
			if (description)
			{
				// The property is looked up by name on the server's file type, and the cast
				// requires it to be a TextProperty.
				com.tormelin.TextProperty textProp = (com.tormelin.TextProperty) ((com.tormelin.Item.Type) file.getServer().getTypes().FILE).getProperties().find("Description");
				maxLength = textProp.getMaxLength();
			}
			textField.MaxLength = maxLength;
			
			// Clear the textField before use.
			textField.Text = EMPTY;
			
			OkCancelDialog dialog = new OkCancelDialog((!description)?com.elrevia.tormelin.gui.model.Res.getString(ResIDs.FILE_METHOD_FILE_COMMENT_TITLE):com.elrevia.tormelin.gui.model.Res.getString(ResIDs.FILE_METHOD_FILE_DESCRIPTION_TITLE));
			dialog.setInputValidator(new ReasonValidator(this, requiresDescription));
			dialog.addCenterControl(this);
			
			dialog.ShowDialog(m_owner);
			System.String reason = null;
			// get_Text returns the CR,LF form of the text; cancelling returns null.
			if (dialog.getIsOK())
				reason = textField.get_Text();
			dialog.Dispose();
			return reason;
		}
		
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

        public class ReasonValidator : com.elrevia.tormelin.gui.model.InputValidator
        {
            [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
            private TormeLinReasonContext m_context;
            public readonly bool m_requiresReason;
            public virtual bool isValidInput()
            {
                // Applies only when a reason is required. The test is on length alone, so a field
                // holding only spaces passes, while an empty field shows a warning and returns
                // false.
                if (m_requiresReason && (m_context.textField.get_Text().Length == 0))
                {
                    com.elrevia.tormelin.gui.model.UserInput.showWarning(m_context.m_handler, com.elrevia.tormelin.gui.model.Res.getString(ResIDs.FILE_METHOD_REASON_REQUIRED_WARNING_MSG));
                    return false;
                }
                return true;
            }

            public ReasonValidator(TormeLinReasonContext context, bool requiresReason)
            {
                this.m_context = context;
                if (context == null) com.ms.vjsharp.lang.ObjectImpl.getClass(context);
                this.m_requiresReason = requiresReason;
            }
            
            public virtual System.Object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }
            
            public override System.String ToString()
            {
                return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
            }
        }
	}
}
