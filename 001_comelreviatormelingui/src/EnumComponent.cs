using System;
using com.elrevia.tormelin.gui.model;
namespace com.elrevia.tormelin.gui
{
	
	/// <summary>  Enum component.  Provide the controls needed for creating an enumerated type and a string
	/// to be validated.  Provides a method to verify the input.
	/// 
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/elrevia/tormelin/gui/model/InputValidator;")]
	public class EnumComponent:System.Windows.Forms.UserControl, InputValidator
	{
		private const System.String EMPTY = "";
			
		/// <summary> Constructor.</summary>
		public EnumComponent() : base()
		{

			EnumComponent comp = this;
			//{{INIT_CONTROLS
			InitializeComponent();
			//}}
			setModel(new EnumModel());
			// The handler is made after the model, so isValidInput has both ready.
			m_handler = new ErrorHandlerImpl(this);
			
			System.String labl;
			
			System.Windows.Forms.Control[] labels = new System.Windows.Forms.Control[2];
			{
				labels[0] = m_codeLbl;
				labels[1] = m_nameLbl;
			}
			// The wider of the two labels sets where the fields start, so both fields line up
			// right of the longer label.
			labl = UIUtils.largestLength(labels);
			
			FormLayoutEngine fle = new FormLayoutEngine();
			// The code field keeps its designer width; only the name field stretches to the right
			// edge.
			fle.setConstraints("m_codeLbl.left=form.left,m_nameLbl.left=form.left," + "m_codeField.left=" + labl + ".right+6,m_codeField.top=form.top," + "m_codeLbl.top=m_codeField.top,m_codeLbl.bottom=m_codeField.bottom," + "m_nameField.left=m_codeField.left,m_nameField.top=m_codeField.bottom+6,m_nameField.right=form.right," + "m_nameLbl.top=m_nameField.top,m_nameLbl.bottom=m_nameField.bottom");
			fle.SetEnabled(this, true);
			TabOrder.setTabOrder("m_codeLbl,m_codeField,m_nameLbl,m_nameField", this);
		}
		
		/// <summary> Sets the model for this view.</summary>
		public virtual void  setModel(EnumModel model)
		{
			m_model = model;
		}
		
		/// <summary> Returns the model for this view.</summary>
		public virtual EnumModel getModel()
		{
			return m_model;
		}
		
		/// <summary> Sets the list of available name and code values for this component.
		/// 
		/// </summary>
		/// <param name="values">the array of new selectable value/code pairs.
		/// 
		/// </param>
		public virtual void  setEnumeratedValues(com.tormelin.EnumeratedValue[] values)
		{
			m_model.setEnumeratedValues(values);
			// With no current value, the code field shows the model's start value as a suggested
			// new code.
			if (m_model.getEnumValue() == null)
				m_codeField.Value = new decimal(m_model.getStartVal());
		}
		
		/// <summary> Returns the list of available name and code values defined for this component.
		/// 
		/// </summary>
		/// <returns> values the array of code/name pairs.
		/// 
		/// </returns>
		public virtual com.tormelin.EnumeratedValue[] getEnumeratedValues()
		{
			return m_model.getEnumeratedValues();
		}
		
		/// <summary> Sets the enumerated value for this view.
		/// 
		/// </summary>
		/// <param name="value">
		/// </param>
		public virtual void  setEnumValue(com.tormelin.EnumeratedValue value)
		{
			m_model.setEnumValue(value);
			// A null value resets the fields to a blank entry with the start code.
			if ((System.Object) value == null)
			{
				m_codeField.Value = new decimal(m_model.getStartVal());
				m_nameField.Text = EMPTY;
			}
			else
			{
				m_codeField.Value = new decimal(value.getCode());
				// The default translation is shown; SelectAll lets typing replace the whole name.
				m_nameField.Text = value.getDisplayNameTranslations().getDefault();
				m_nameField.SelectAll();
			}
		}
		
		/// <summary> Returns the currently selected enum value for this view.
		/// 
		/// </summary>
		/// <returns> value the currently selected enum value.
		/// 
		/// </returns>
		public virtual com.tormelin.EnumeratedValue getEnumValue()
		{
			return m_model.getEnumValue();
		}
		
		/// <summary> Sets whether the values in the enum are editable.
		/// 
		/// </summary>
		/// <param name="editable">true, if they are editable.
		/// </param>
		public virtual void  setEditable(bool editable)
		{
			EnumComponent comp = this;
			// The model flag and the enabled state of the code field change together; the name
			// field stays enabled either way.
			m_model.setEditable(editable);
			if (editable)
				m_codeField.Enabled = true;
			else
				m_codeField.Enabled = false;
			return ;
		}
		
		/// <summary> Checks whether the values in the enum are editable.
		/// 
		/// </summary>
		/// <returns> true if current values are  editable.
		/// </returns>
		public virtual bool isEditable()
		{
			return m_model.isEditable();
		}
		
		/// <summary> Verifies if the name text and the code (in the case that it is editable)
		/// are valid inputs.
		/// 
		/// </summary>
		/// <returns> true if they are valid inputs.
		/// </returns>
		public virtual bool isValidInput()
		{
			// The code is read as a whole number from the up-down box, which is limited to 0
			// through 1000000. An edited value keeps its parent.
			return m_model.verifyEnum(m_nameField.Text, decimal.ToInt32(m_codeField.Value), m_model.getEnumValue() == null ? null : m_model.getEnumValue().getParentValue(), m_handler);
		}
		
		/// <summary> Required method for Designer support -
		/// do not modify the contents of this method with the code editor.
		/// </summary>
		private void  InitializeComponent()
		{
			EnumComponent comp = this;
			m_codeField = new System.Windows.Forms.NumericUpDown();
			m_nameField = new System.Windows.Forms.TextBox();
			m_codeLbl = new System.Windows.Forms.Label();
			m_nameLbl = new System.Windows.Forms.Label();
			comp.SuspendLayout();
			m_codeField.Name = "m_codeField";
			m_codeField.Size = new System.Drawing.Size(75, m_codeField.Size.Height);
			m_codeField.Minimum = new decimal(0);
			m_codeField.Maximum = new decimal(1000000);
			m_nameField.Name = "m_nameField";
			m_codeLbl.Name = "m_codeLbl";
			m_codeLbl.Text = Res.getActionInfo(ResIDs.ENUM_CODE_LABEL_ACTION).getText();
			m_codeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			m_nameLbl.Name = "m_nameLbl";
			m_nameLbl.Text = Res.getActionInfo(ResIDs.ENUM_NAME_LABEL_ACTION).getText();
			m_nameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//{{INIT_CONTROLS
			comp.Controls.Add(m_codeField);
			comp.Controls.Add(m_nameField);
			comp.Controls.Add(m_codeLbl);
			comp.Controls.Add(m_nameLbl);
			//}}
			comp.Name = "EnumComponent";
			comp.Size = new System.Drawing.Size(200, 50);
			comp.ResumeLayout(false);
		}
		
		//{{DECLARE_CONTROLS
		private System.Windows.Forms.NumericUpDown m_codeField;
		private System.Windows.Forms.TextBox m_nameField;
		private System.Windows.Forms.Label m_codeLbl;
		private System.Windows.Forms.Label m_nameLbl;
		//}}
		
		private EnumModel m_model;
		private ErrorHandler m_handler;
		
		
		
		
		[com.ms.vjsharp.cor.JavaFlags(4227077)]
		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
