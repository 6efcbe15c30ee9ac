/*
 * A WinForms user control that builds a form for defining a new custom property or editing an
 * existing one, then checks the entries and passes them to CustomizePropertyModel to create or
 * update the property. Callers start with initByType for a new property, or with initByProperty
 * for an existing one; initByProperty stores the property and then runs initByType, which fills in
 * the fields and locks those that cannot change. m_property stays null while creating, and most
 * methods branch on that. The type combo drives fixEnablement and createDefaultPanel, which show
 * one default-value editor laid out by constraint strings. isValidInput, the InputValidator entry
 * point, validates, asks for confirmation when creating, and then applies the change.
 */
namespace com.elrevia.tormelin.gui
{
	using com.tormelin;
	using System;
	using System.ComponentModel;
	using java.text;
	using System.Windows.Forms;
	using System.Drawing;
	using com.elrevia.tormelin.gui.model;
	
	/// <summary>Used to create and edit custom properties. To edit an existing property, you must pass
	///           the property into initByProperty().
	/// </summary>
	public class CustomizePropertyComponent :UserControl, InputValidator, IButtonExtension
	{
		/// <summary>
		/// Put into the name label instead of the prefix when the property being edited is not user
		/// defined.
		/// </summary>
		private const System.String EMPTY = "";
		/// <summary>
		/// Shown in the name label for new and user-defined properties; initByType also drops the
		/// first four characters of a user-defined name, which is this prefix's length, before
		/// showing it.
		/// </summary>
		private const System.String CUSTOM_PROP_CUSTOM_FIELD_PREFIX = "Usr_";
		/// <summary>
		/// Property being edited; null means a new property is being created, which changes
		/// enablement, confirmation and what updateProperty receives.
		/// </summary>
		private com.tormelin.Property m_property = null;
		/// <summary>
		/// Owning type given to initByType; passed on to name validation and to updateProperty.
		/// </summary>
		private com.tormelin.ViewMember.Type m_typeObj = null;
		internal System.Windows.Forms.Button m_translateBtn;
		internal System.Windows.Forms.TextBox m_name;
		internal System.Windows.Forms.TextBox m_displayName;
		/// <summary>
		/// Working set of display-name translations; displayNameChanged keeps its default in step
		/// with m_displayName, and manageTranslations replaces it when its dialog is accepted.
		/// </summary>
		internal com.tormelin.Translations m_propertyTranslations;
		internal EnumComboBox m_type;
		internal System.Windows.Forms.NumericUpDown m_length;
		internal System.Windows.Forms.CheckBox m_inputRequired;
		internal PropertyEnumEditor m_enums;
		internal System.Windows.Forms.Label m_nameLbl;
		internal System.Windows.Forms.Label m_displayLbl;
		internal System.Windows.Forms.Label m_typeLbl;
		internal System.Windows.Forms.Label m_lengthLbl;
		internal System.Windows.Forms.Label m_defaultLbl;
		internal System.Windows.Forms.Label m_inputLbl;
		internal System.Windows.Forms.UserControl m_defaultValuePanel;
		/// <summary>
		/// Obtained from m_enums in InitializeComponent, so the default combo belongs to the enum
		/// editor and lists its values.
		/// </summary>
		internal EnumeratedValueComboBox m_defaultValueCombo;
		internal System.Windows.Forms.TextBox m_defaultValueField;
		internal System.Windows.Forms.NumericUpDown m_defaultIntField;
		internal System.Windows.Forms.NumericUpDown m_defaultRealField;
		internal System.Windows.Forms.DateTimePicker m_datePicker;
		internal System.Windows.Forms.DateTimePicker m_timePicker;
		/// <summary>
		/// Default date-time captured by validateFields for time properties and read later by
		/// performAction; 0 means no default.
		/// </summary>
		internal com.tormelin.util.DateTime m_date;
		internal System.Windows.Forms.CheckBox m_defaultTimeDefined;
		private ErrorHandler m_handler;
		/// <summary>
		/// Lays out the default-value panel; createDefaultPanel rewrites its constraints each time
		/// the shown editor changes.
		/// </summary>
		private FormLayoutEngine m_defLayout = new FormLayoutEngine();
		/// <summary>
		/// Lays out the main form; doLayout sets its constraints.
		/// </summary>
		private FormLayoutEngine m_layout = new FormLayoutEngine();
		
		/// <summary> Basic constructor.  You'll want to call initByProperty or initByType when using this constructor</summary>
		public CustomizePropertyComponent()
		{
			// The controls must exist before the error handler and the layout refer to them.
			InitializeComponent();
			m_handler = new ErrorHandlerImpl(this);
			doLayout();
		}
		
		/// <summary>Call this method before displaying a new dialog to
		///          initialize the dialog properly.
		///          Used when creating a new property
		/// </summary>
		public virtual void initByType(com.tormelin.ViewMember.Type type)
		{
			// For a new property the translations start empty; when editing, initByProperty has
			// already set them, so the null check keeps them.
			m_typeObj = type;
			if (m_property == null)
				m_propertyTranslations = new com.tormelin.Translations();
			System.String instext = EMPTY;
			// The label format gets the prefix for new or user-defined properties and the empty
			// string otherwise.
			if (m_property == null || m_property.isUserDefined())
				instext = CUSTOM_PROP_CUSTOM_FIELD_PREFIX;
			m_nameLbl.Text = java.text.MessageFormat.format(Res.getActionInfo(ResIDs.CUSTOM_PROP_FIELD_NAME_LABEL_ACTION).getText(), new System.Object[]{instext});
			if (m_property == null)
			{
				m_enums.setProperty(null);
			}
			else
			{
				// Shows the default editor that matches the property's class; a class with no code
				// gives -1, which falls to the plain text field.
				createDefaultPanel(getTempPropertyCode(m_property));
				m_enums.setProperty(null);
				// The required flag can be toggled only for text properties and for object
				// properties whose value type is a user type.
				bool inputRequired = false;
				if (m_property is com.tormelin.TextProperty)
					inputRequired = true;
				else if (m_property is com.tormelin.ObjectProperty)
				{
					com.tormelin.ObjectProperty objProp = (com.tormelin.ObjectProperty) m_property;
					com.tormelin.Type intype = objProp.getTypeOfValue();
					if (intype is com.tormelin.User.Type)
						inputRequired = true;
				}
				m_inputRequired.Enabled = inputRequired;

				//
				// default value
				//
				if (m_property is com.tormelin.DateTimeProperty)
				{
					com.tormelin.util.DateTime defDate = ((com.tormelin.DateTimeProperty) m_property).getDefaultValue();
					this.setDefaultDate(defDate);
				}
				else if (m_property is com.tormelin.DateProperty)
				{
					com.tormelin.util.Date defDate = ((com.tormelin.DateProperty) m_property).getDefaultValue();
					// Date-only defaults are converted and shown in the same date and time pickers
					// as date-time defaults.
					this.setDefaultDate(defDate.toDateTime());
				}
				else if (m_property is com.tormelin.IntegerProperty)
				{
					m_defaultIntField.Enabled = true;
					int defInt = ((com.tormelin.IntegerProperty) m_property).getDefaultValue();
					m_defaultIntField.Value = defInt;
				}
				else if (m_property is com.tormelin.DoubleProperty)
				{
					m_defaultRealField.Enabled = true;
					double defReal = ((com.tormelin.DoubleProperty) m_property).getDefaultValue();
					m_defaultRealField.Value = (decimal)defReal;
				}
				else
					m_defaultValueField.Enabled = false;
				//
				// user defined
				//
				if (m_property.isUserDefined())
				{
					m_displayName.Enabled = true;
					m_displayName.SelectAll();
				}
				else
					m_displayName.Enabled = false;
				
				//
				// enums
				//
				if (m_property is com.tormelin.EnumeratedProperty)
				{
					m_enums.setProperty(m_property);
					// A restricted enumerated property keeps its default combo disabled.
					m_defaultValueCombo.Enabled = !m_property.isRestricted();
					// Only the first default value is preselected in the combo.
					com.tormelin.EnumeratedValue defaultVal = ((com.tormelin.EnumeratedProperty) m_property).getDefaultValues()[0];
					if (defaultVal != null)
						m_defaultValueCombo.selectCode(defaultVal.getCode());
				}
				
				//
				// general properties
				//
				m_name.Enabled = false;
				// The type, name and length of an existing property are shown but cannot be
				// changed.
				m_type.selectCode(getTempPropertyCode(m_property));
				m_type.Enabled = false;
				m_length.Enabled = false;
				
				System.String propName = m_property.getName();
				// Names of four characters or fewer are shown whole; longer user-defined names
				// lose their first four, so "Usr_Cost" shows as "Cost".
				if (m_property.isUserDefined() && propName.Length > 4)
					// skip the USR_
					propName = propName.Substring(4);
				m_name.Text = propName;
				// Setting Text fires displayNameChanged, which writes the same value back as the
				// default translation.
				m_displayName.Text = m_propertyTranslations.getDefault();
				m_inputRequired.Checked = m_property.isRequired();
				
				//
				// text length
				//
				if (m_property is com.tormelin.TextProperty)
				{
					int length = ((com.tormelin.TextProperty) m_property).getMaxLength();
					// A stored length of 0 leaves the designer value of 255 in place.
					if (length != 0)
						m_length.Value = length;
				}
			}
			// The enum editor is usable for a new property or an enumerated one only.
			bool result = (m_property == null || m_property is com.tormelin.EnumeratedProperty);
			m_enums.Enabled = result;
			// Label text may have changed, so the widest-label offset is worked out again.
			doLayout();
		}
		
		/// <summary>Converts property type object to property type constant</summary>
		private int getTempPropertyCode(com.tormelin.Property prop)
		{
			// Maps a property's class to a type code; date-time and date properties both map to
			// TIME, and any other class, including object properties not of a user type, gives -1.
			if (prop is com.tormelin.TextProperty)
				return CustomizePropertyModel.Property_Types_TEXT;
			else if (prop is com.tormelin.DateTimeProperty)
				return CustomizePropertyModel.Property_Types_TIME;
			else if (prop is com.tormelin.DateProperty)
				return CustomizePropertyModel.Property_Types_TIME;
			else if (prop is com.tormelin.EnumeratedProperty)
				return CustomizePropertyModel.Property_Types_ENUMERATED;
			else if (prop is com.tormelin.IntegerProperty)
				return CustomizePropertyModel.Property_Types_INT32;
			else if (prop is com.tormelin.DoubleProperty)
				return CustomizePropertyModel.Property_Types_FLOAT64;
			else if (prop is com.tormelin.ObjectProperty)
			{
				com.tormelin.ObjectProperty objProp = (com.tormelin.ObjectProperty) prop;
				com.tormelin.Type intype = objProp.getTypeOfValue();
				if (intype is com.tormelin.User.Type)
					return CustomizePropertyModel.Property_Types_USER_ID;
			}
			return - 1;
		}
		
		/// <summary>Call this method before displaying a new dialog to
		///          initialize the dialog properly. DO NOT call any
		///          other init methods when using this method.
		///          Used when EDITING a property
		/// </summary>
		public virtual void  initByProperty(com.tormelin.Property property)
		{
			m_property = property;
			// Set before initByType so that its null check keeps these translations instead of
			// creating an empty set.
			m_propertyTranslations = (com.tormelin.Translations) property.getDisplayNameTranslations().copy();			
			initByType((com.tormelin.ViewMember.Type) property.getType());
		}
		
		private void  setDefaultDate(com.tormelin.util.DateTime d)
		{
			// An OLE Automation time of 0 means no default: the checkbox is cleared and both
			// pickers show today. Otherwise the stored value is converted with ToLocalTime, the
			// reverse of getDefaultDate storing universal time.
			bool noDefault = ((d.toOATime() == 0) != false);
			m_defaultTimeDefined.Enabled = true;
			m_defaultTimeDefined.Checked = !noDefault;

			System.DateTime today = System.DateTime.Today;
			m_datePicker.Value = noDefault ? today : System.DateTime.FromOADate(d.toOATime()).ToLocalTime();
			m_timePicker.Value = noDefault ? today : System.DateTime.FromOADate(d.toOATime()).ToLocalTime();
		}
		
		private com.tormelin.util.DateTime getDefaultDate()
		{
			if (m_defaultTimeDefined.Checked)
			{
				System.DateTime time = m_timePicker.Value;
				System.DateTime date = m_datePicker.Value;
				// Takes the calendar day from the date picker and the time of day from the time
				// picker.
				System.DateTime select = new System.DateTime(date.Year, date.Month, date.Day, time.Hour, time.Minute, time.Second, time.Millisecond);
                // life cycle requires default entered in GMT.
				System.DateTime universalSelect = select.ToUniversalTime();
				return new com.tormelin.util.DateTime(universalSelect.ToOADate());
			}
			// 0 encodes "no default", which setDefaultDate reads back as an unchecked box.
			return new com.tormelin.util.DateTime(0);
		}
		
		private void  fixEnablement()
		{
			// Only a new property is reconfigured by type; an edited one was set up by initByType.
			// Nothing happens while no type is selected.
			if (m_property != null || m_type.getSelectedCode() == null)
				return ;
			int type = m_type.getSelectedCode().intValue();
			bool viewDefault = false;
			
			// Time, integer and real types have no length and no required flag.
			if (type == CustomizePropertyModel.Property_Types_TIME || type == CustomizePropertyModel.Property_Types_INT32 || type == CustomizePropertyModel.Property_Types_FLOAT64)
			{
				m_length.Enabled = false;
				m_inputRequired.Enabled = false;
				if (type == CustomizePropertyModel.Property_Types_TIME)
				{
					// The pickers follow the "default defined" checkbox, as timeChanged does.
					bool useTime = m_defaultTimeDefined.Checked;
					m_datePicker.Enabled = useTime;
					m_timePicker.Enabled = useTime;
				}
				else if (type == CustomizePropertyModel.Property_Types_INT32)
					m_defaultIntField.Enabled = true;
				else if (type == CustomizePropertyModel.Property_Types_FLOAT64)
					m_defaultRealField.Enabled = true;
			}
			else if (type == CustomizePropertyModel.Property_Types_ENUMERATED)
			{
				m_length.Enabled = false;
				m_inputRequired.Enabled = false;
				m_defaultValueCombo.Enabled = true;
				viewDefault = true;
			}
			else if (type == CustomizePropertyModel.Property_Types_TEXT)
			{
				m_length.Enabled = true;
				m_inputRequired.Enabled = true;
				m_defaultValueField.Enabled = false;
			}
			else if (type == CustomizePropertyModel.Property_Types_USER_ID)
			{
				m_length.Enabled = false;
				m_inputRequired.Enabled = true;
				m_defaultValueField.Enabled = false;
			}
			
			// The enum editor is enabled only for the enumerated type.
			m_enums.Enabled = viewDefault;
			createDefaultPanel(type);
		}
		
		private void  createDefaultPanel(int code)
		{
			// Hides every editor, then shows just the one for the code; any code not listed, such
			// as TEXT, USER_ID or -1, gets the plain text field.
			m_defaultValueCombo.Visible = false;
			m_datePicker.Visible = false;
			m_timePicker.Visible = false;
			m_defaultIntField.Visible = false;
			m_defaultRealField.Visible = false;
			m_defaultValueField.Visible = false;
			m_defaultTimeDefined.Visible = false;
			// Each term reads control.edge=anchor.edge+offset; the label is pinned left, the
			// editor sits 6 to its right, and the label's top and bottom follow the editor so they
			// line up.
			System.String def = "m_defaultLbl.left=form.left,";
			
			if (code == CustomizePropertyModel.Property_Types_ENUMERATED)
			{
				m_defaultValueCombo.Visible = true;
				def += "m_defaultValueCombo.left=m_defaultLbl.right+6," + "m_defaultValueCombo.top=form.top," + "m_defaultValueCombo.right=form.right," + "m_defaultLbl.top=m_defaultValueCombo.top," + "m_defaultLbl.bottom=m_defaultValueCombo.bottom";
			}
			else if (code == CustomizePropertyModel.Property_Types_TIME)
			{
				m_defaultTimeDefined.Visible = true;
				m_datePicker.Visible = true;
				m_timePicker.Visible = true;
				
				// The checkbox, date picker and time picker sit in one row, each 6 right of the
				// one before.
				def += "m_defaultTimeDefined.left=m_defaultLbl.right+6," + "m_defaultTimeDefined.top=form.top," + "m_datePicker.left=m_defaultTimeDefined.right+6," + "m_datePicker.top=form.top," + "m_timePicker.top=form.top," + "m_timePicker.left=m_datePicker.right+6," + "m_defaultLbl.top=m_datePicker.top," + "m_defaultLbl.bottom=m_datePicker.bottom";
			}
			else if (code == CustomizePropertyModel.Property_Types_INT32)
			{
				m_defaultIntField.Visible = true;
				def += "m_defaultIntField.left=m_defaultLbl.right+6," + "m_defaultIntField.top=form.top," + "m_defaultIntField.right=form.right," + "m_defaultLbl.top=m_defaultIntField.top," + "m_defaultLbl.bottom=m_defaultIntField.bottom";
			}
			else if (code == CustomizePropertyModel.Property_Types_FLOAT64)
			{
				m_defaultRealField.Visible = true;
				def += "m_defaultRealField.left=m_defaultLbl.right+6," + "m_defaultRealField.top=form.top," + "m_defaultRealField.right=form.right," + "m_defaultLbl.top=m_defaultRealField.top," + "m_defaultLbl.bottom=m_defaultRealField.bottom";
			}
			else
			{
				m_defaultValueField.Visible = true;
				def += "m_defaultValueField.left=m_defaultLbl.right+6," + "m_defaultValueField.top=form.top," + "m_defaultValueField.right=form.right," + "m_defaultLbl.top=m_defaultValueField.top," + "m_defaultLbl.bottom=m_defaultValueField.bottom";
			}
			
			// The new constraints are applied to the panel, not to the whole control.
			m_defLayout.setConstraints(def);
			m_defLayout.SetEnabled(m_defaultValuePanel, true);
		}
		
		private void  doLayout()
		{
			// offset names the widest label, and every input column starts at its right edge so no
			// label is clipped.
			System.String offset = UIUtils.largestLength(new System.Windows.Forms.Control[]{m_nameLbl, m_displayLbl, m_typeLbl, m_lengthLbl, m_defaultLbl, m_inputLbl});
			// Stacks name, display name, type, length and required 6 apart; the enum editor fills
			// the space between the required checkbox and the default panel, which is pinned 9
			// above the bottom.
			m_layout.setConstraints("m_name.top=form.top," + "m_name.right=form.right," + "m_displayName.top=m_name.bottom+6," + "m_displayName.right=form.right," + "m_name.left=" + offset + ".right," + "m_displayName.left=m_name.left," + "m_type.left=m_name.left," + "m_type.top=m_displayName.bottom+6," + "m_length.left=m_name.left," + "m_length.top=m_type.bottom+6," + "m_length.right=m_type.right," + "m_inputRequired.left=m_name.left," + "m_inputRequired.top=m_length.bottom+6," + "m_nameLbl.left=form.left," + "m_nameLbl.top=m_name.top," + "m_nameLbl.bottom=m_name.bottom," + "m_displayLbl.left=form.left," + "m_displayLbl.top=m_displayName.top," + "m_displayLbl.bottom=m_displayName.bottom," + "m_typeLbl.left=form.left," + "m_typeLbl.top=m_type.top," + "m_typeLbl.bottom=m_type.bottom," + "m_lengthLbl.left=form.left," + "m_lengthLbl.top=m_length.top," + "m_lengthLbl.bottom=m_length.bottom," + "m_inputLbl.left=form.left," + "m_inputLbl.top=m_inputRequired.top," + "m_inputLbl.bottom=m_inputRequired.bottom," + "m_enums.left=form.left,m_enums.top=m_inputRequired.bottom+9,m_enums.right=form.right," + "m_defaultValuePanel.left=form.left,m_defaultValuePanel.right=form.right," + "m_defaultValuePanel.bottom=form.bottom-9," + "m_enums.bottom=m_defaultValuePanel.top-9");
			m_layout.SetEnabled(this, true);
			
			// The outer tab order runs label then field down the form; the second call sets the
			// order inside the default panel.
			TabOrder.setTabOrder("m_nameLbl,m_name,m_displayLbl,m_displayName,m_typeLbl,m_type,m_lengthLbl,m_length,m_inputLbl,m_inputRequired,m_enums,m_defaultValuePanel", this);
			TabOrder.setTabOrder("m_defaultLbl,m_defaultValueField,m_defaultRealField,m_defaultIntField,m_defaultTimeDefined,m_datePicker,m_timePicker,m_defaultValueCombo", m_defaultValuePanel);
		}
		
		private bool validateFields()
		{
			// Names are checked first; the model reports any failure through m_handler.
			if (!CustomizePropertyModel.validateNames(m_name.Text, m_displayName.Text, m_property, m_typeObj, m_type.getSelectedCode(), m_handler))
				return false;
			int propType = m_type.getSelectedCode().intValue();
			if (propType == CustomizePropertyModel.Property_Types_TIME)
			{
				// Time defaults need no check; the chosen value is kept in m_date for
				// performAction.
				m_date = this.getDefaultDate();
				return true;
			}
			else if (propType == CustomizePropertyModel.Property_Types_ENUMERATED)
			{
				// Passed as a flag, 1 if a default value is chosen and 0 if not, together with the
				// count of enumerated values.
				int selectedIndex = 0;
				if (m_defaultValueCombo.SelectedIndex >= 0)
					selectedIndex = 1;
				return CustomizePropertyModel.validateEnum(selectedIndex, m_enums.getEnumeratedValues().Length, m_handler);
			}
			else if (propType == CustomizePropertyModel.Property_Types_INT32)
				return CustomizePropertyModel.validateInt(new java.lang.Integer(Decimal.ToInt32(m_defaultIntField.Value)), m_handler);
			else if (propType == CustomizePropertyModel.Property_Types_FLOAT64)
				return CustomizePropertyModel.validateFloat(new java.lang.Double(Decimal.ToDouble(m_defaultRealField.Value)), m_handler);
			else if (propType == CustomizePropertyModel.Property_Types_TEXT)
				return CustomizePropertyModel.validateText(Decimal.ToInt32(m_length.Value), m_handler);
			else if (propType == CustomizePropertyModel.Property_Types_USER_ID)
				return true;
			// Any other type code fails validation.
			return false;
		}
		
		private void  performAction()
		{
			int propType = m_type.getSelectedCode().intValue();
			System.String name = m_name.Text;
			System.String displayName = m_displayName.Text;
			m_propertyTranslations.setDefault(displayName);
			
			System.Object defaultVal = null;
			bool defaultValSet = false;
			com.tormelin.EnumeratedValue[] enums = null;
			bool multi = false;
			// The meaning of defaultVal depends on the type: for TEXT it carries the maximum
			// length, and for enumerated types the editor's default values.
			if (propType == CustomizePropertyModel.Property_Types_TIME)
				defaultVal = m_date;
			else if (propType == CustomizePropertyModel.Property_Types_ENUMERATED)
			{
				defaultVal = m_enums.getModel().getDefaultValues();
				enums = m_enums.getEnumeratedValues();
				multi = m_enums.getModel().getisMulti();
			}
			else if (propType == CustomizePropertyModel.Property_Types_INT32)
				defaultVal = new java.lang.Integer(Decimal.ToInt32(m_defaultIntField.Value));
			else if (propType == CustomizePropertyModel.Property_Types_FLOAT64)
				defaultVal = new java.lang.Double(Decimal.ToDouble(m_defaultRealField.Value));
			else if (propType == CustomizePropertyModel.Property_Types_TEXT)
				defaultVal = new java.lang.Integer(Decimal.ToInt32(m_length.Value));
			else if (propType == CustomizePropertyModel.Property_Types_USER_ID)
				defaultVal = null;
			CustomizePropertyModel.updateProperty(m_typeObj, m_property, propType, name, displayName, m_propertyTranslations, defaultVal, defaultValSet, enums, m_inputRequired.Checked, multi);
		}
		
		private void  manageTranslations()
		{
			// The dialog edits the object returned by copy(), and m_propertyTranslations is
			// replaced only on OK, so Cancel leaves it as it was.
			com.tormelin.Translations defaultTranslations = (com.tormelin.Translations) m_propertyTranslations.copy();
			com.tormelin.EnumeratedValue[] enumValues = null;
			int type = m_type.getSelectedCode().intValue();
			if (type == CustomizePropertyModel.Property_Types_ENUMERATED)
				enumValues = m_enums.getEnumeratedValues();
			
			PropertyTranslationsComponent transComp = new PropertyTranslationsComponent();
			transComp.setTranslationsDisplay(defaultTranslations);
			if (enumValues != null)
				transComp.setEnumValues(enumValues);
			OkCancelDialog dlg = new OkCancelDialog(Res.getString(ResIDs.EDIT_TRANSLATIONS_DIALOG_TITLE));
			dlg.addCenterControl(transComp);
			dlg.setInputValidator(transComp);
			dlg.ShowDialog(this);
			if (dlg.getIsOK())
			{
				m_propertyTranslations = defaultTranslations;
				// The display name is refreshed from the new default; its TextChanged handler
				// writes the same text back.
				m_displayName.Text = m_propertyTranslations.getDefault();
				if (enumValues != null)
				{
					for (int i = 0; i < enumValues.Length; i++)
					{
						com.tormelin.EnumeratedValue enumVal = enumValues[i];
						// Each enum value takes the translations the dialog holds for its code.
						enumVal.setDisplayNameTranslations(transComp.getTranslationsForCode(enumVal.getCode()));
					}
				}
			}
			dlg.Dispose();
		}
		
		virtual public bool isValidInput()
		{
			try
			{
				// Order matters: validate, confirm (only asked for new properties), then apply; if
				// any step fails or throws, false is returned.
				if (validateFields() && confirmCreate())
				{
					performAction();
					return true;
				}
			}
			catch (System.Exception e)
			{
				java.lang.Throwable t;
				// Wraps the .NET exception as a Throwable so the handler can report it.
				t = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(e);
				m_handler.handleError(null, null, t, null, null, 0, 0, 1);
			}
			return false;
		}
		
		private bool confirmCreate()
		{
			if (m_property == null)
			{
				// Returns the user's answer to the create question; an edited property needs no
				// confirmation.
				return UserInput.okCancelQuestion(m_handler, Res.getString(ResIDs.CONFIRM_CREATE_CUSTOM_FIELD_MSG));
			}
			return true;
		}
		
		virtual public System.Object getButtonExtension()
		{
			// The translate button is supplied to the host, which adds it to its button row.
			return m_translateBtn;
		}
		
		virtual public int getExtensionLocation()
		{
			return 0;
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Builds the controls and fixes their limits: name up to 26 characters, display name up to
		/// 254, length from 1 to 20000 starting at 255, integer default within plus or minus
		/// 999999999, real default with 3 decimal places. The default panel starts with the text
		/// editor, and m_enums starts enabled because m_property is still null here.
		/// </summary>
		private void InitializeComponent()
		{
			this.m_enums = new PropertyEnumEditor();
			this.m_translateBtn = new System.Windows.Forms.Button();
			this.m_name = new System.Windows.Forms.TextBox();
			this.m_displayName = new System.Windows.Forms.TextBox();
			this.m_length = new System.Windows.Forms.NumericUpDown();
			this.m_inputRequired = new System.Windows.Forms.CheckBox();
			this.m_type = new EnumComboBox();
			this.m_nameLbl = new System.Windows.Forms.Label();
			this.m_displayLbl = new System.Windows.Forms.Label();
			this.m_typeLbl = new System.Windows.Forms.Label();
			this.m_lengthLbl = new System.Windows.Forms.Label();
			this.m_inputLbl = new System.Windows.Forms.Label();
			this.m_defaultLbl = new System.Windows.Forms.Label();
			this.m_defaultValueCombo = this.m_enums.getDefaultValueComboBox();
			this.m_defaultValueField = new System.Windows.Forms.TextBox();
			this.m_defaultIntField = new System.Windows.Forms.NumericUpDown();
			this.m_defaultIntField.Minimum = -999999999;
			this.m_defaultIntField.Maximum = 999999999;
			this.m_defaultRealField = new System.Windows.Forms.NumericUpDown();
			this.m_defaultRealField.DecimalPlaces = 3;
			this.m_defaultRealField.Minimum = System.Decimal.MinValue;
			this.m_defaultRealField.Maximum = System.Decimal.MaxValue;
			this.m_defaultRealField.ThousandsSeparator = false;
			this.m_datePicker = new System.Windows.Forms.DateTimePicker();
			this.m_timePicker = new System.Windows.Forms.DateTimePicker();
			this.m_defaultTimeDefined = new System.Windows.Forms.CheckBox();
			this.m_defaultValuePanel = new System.Windows.Forms.UserControl();
			this.SuspendLayout();			
			//
			// m_translateBtn
			//
			this.m_translateBtn.Name = "m_translateBtn";
			this.m_translateBtn.Text = Res.getActionInfo(ResIDs.TRANSLATE_BUTTON_ACTION).getText();
			this.m_translateBtn.Click += new System.EventHandler(this.translateClick);
			//
			// m_name
			//
			this.m_name.Name = "m_name";
			this.m_name.MaxLength = 26;
			//
			// m_displayName
			//
			this.m_displayName.Name = "m_displayName";
			this.m_displayName.MaxLength = 254;
			this.m_displayName.TextChanged += new System.EventHandler(this.displayNameChanged);
			//
			// m_length
			//
			this.m_length.Name = "m_length";
			this.m_length.Minimum = 1;
			this.m_length.Maximum = 20000;
			this.m_length.Value = 255;
			//
			// m_inputRequired
			//
			this.m_inputRequired.Name = "m_inputRequired";
			this.m_inputRequired.Text = Res.getActionInfo(ResIDs.CUSOTM_PROP_ITEM_REQUIRED_LABEL_ACTION).getText();
			//
			// m_type
			//
			this.m_type.Name = "m_type";
			this.m_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_type.addValue(CustomizePropertyModel.Property_Types_TIME, Res.getString(ResIDs.DATE_TIME_ENUM_BOX_TEXT));
			this.m_type.addValue(CustomizePropertyModel.Property_Types_ENUMERATED, Res.getString(ResIDs.ENUMERATED_ENUM_BOX_TEXT));
			this.m_type.addValue(CustomizePropertyModel.Property_Types_INT32, Res.getString(ResIDs.INTEGER_ENUM_BOX_TEXT));
			this.m_type.addValue(CustomizePropertyModel.Property_Types_FLOAT64, Res.getString(ResIDs.REAL_ENUM_BOX_TEXT));
			this.m_type.addValue(CustomizePropertyModel.Property_Types_TEXT, Res.getString(ResIDs.TEXT_ENUM_BOX_TEXT));
			this.m_type.addValue(CustomizePropertyModel.Property_Types_USER_ID, Res.getString(ResIDs.USERID_ENUM_BOX_TEXT));
			this.m_type.SelectedIndexChanged += new System.EventHandler(this.typeChanged);
			//
			// m_nameLbl
			//
			this.m_nameLbl.Name = "m_nameLbl";
			this.m_nameLbl.Text = java.text.MessageFormat.format(Res.getActionInfo(ResIDs.CUSTOM_PROP_FIELD_NAME_LABEL_ACTION).getText(), new System.Object[]{CustomizePropertyComponent.CUSTOM_PROP_CUSTOM_FIELD_PREFIX});
			this.m_nameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			//
			// m_displayLbl
			//
			this.m_displayLbl.Name = "m_displayLbl";
			this.m_displayLbl.Text = Res.getActionInfo(ResIDs.CUSTOM_PROP_DISPLAY_NAME_LABEL_ACTION).getText();
			this.m_displayLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			//
			// m_typeLbl
			//
			this.m_typeLbl.Name = "m_typeLbl";
			this.m_typeLbl.Text = Res.getActionInfo(ResIDs.CUSTOM_PROP_TYPE_LABEL_ACTION).getText();
			this.m_typeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			//
			// m_lengthLbl
			//
			this.m_lengthLbl.Name = "m_lengthLbl";
			this.m_lengthLbl.Text = Res.getActionInfo(ResIDs.CUSTOM_PROP_LENGTH_LABEL_ACTION).getText();
			this.m_lengthLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			//
			// m_inputLbl
			//
			this.m_inputLbl.Name = "m_inputLbl";
			this.m_inputLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;

			//
			// m_defaultLbl
			//
			this.m_defaultLbl.Name = "m_defaultLbl";
			this.m_defaultLbl.Text = Res.getActionInfo(ResIDs.CUSTOM_PROP_DEFAULT_VALUE_LABEL_ACTION).getText();
			this.m_defaultLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// m_defaultValueCombo
			//
			this.m_defaultValueCombo.Name = "m_defaultValueCombo";
			this.m_defaultValueCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			//
			// m_defaultValueField
			//
			this.m_defaultValueField.Name = "m_defaultValueField";
			//
			// m_defaultIntField
			//
			this.m_defaultIntField.Name = "m_defaultIntField";
			//
			// m_defaultRealField
			//
			this.m_defaultRealField.Name = "m_defaultRealField";
			//
			// m_defaultTimeDefined
			//
			this.m_defaultTimeDefined.Name = "m_defaultTimeDefined";
			this.m_defaultTimeDefined.Text = Res.getActionInfo(ResIDs.CUSTOM_PROP_DEFAULT_DATE_VALUE_ACTION).getText();
			this.m_defaultTimeDefined.Size = new System.Drawing.Size(10, m_defaultTimeDefined.Size.Height);
			this.m_defaultTimeDefined.CheckedChanged += new System.EventHandler(this.timeChanged);
			//
			// m_datePicker
			//
			this.m_datePicker.Name = "m_datePicker";
			this.m_datePicker.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.m_datePicker.Size = new System.Drawing.Size(100, m_datePicker.Size.Height);
			//
			// m_timePicker
			//
			this.m_timePicker.Name = "m_timePicker";
			this.m_timePicker.Format = System.Windows.Forms.DateTimePickerFormat.Time;
			this.m_timePicker.Size = new System.Drawing.Size(100, m_timePicker.Size.Height);
			//
			// m_defaultValuePanel
			//
			this.m_defaultValuePanel.Name = "m_defaultValuePanel";
			this.m_defaultValuePanel.Size = new System.Drawing.Size(250, m_defaultValueCombo.Size.Height + 10);
			this.m_defaultValuePanel.Controls.Add(this.m_defaultTimeDefined);
			this.m_defaultValuePanel.Controls.Add(this.m_defaultLbl);
			this.m_defaultValuePanel.Controls.Add(this.m_defaultValueCombo);
			this.m_defaultValuePanel.Controls.Add(this.m_defaultValueField);
			this.m_defaultValuePanel.Controls.Add(this.m_defaultIntField);
			this.m_defaultValuePanel.Controls.Add(this.m_defaultRealField);
			this.m_defaultValuePanel.Controls.Add(this.m_datePicker);
			this.m_defaultValuePanel.Controls.Add(this.m_timePicker);
			createDefaultPanel(CustomizePropertyModel.Property_Types_TEXT);
			//
			// m_enums
			//
			m_enums.Name = "m_enums";
			bool result = (m_property == null || m_property is com.tormelin.EnumeratedProperty);
			m_enums.Enabled = result;
			//
			// CustomizePropertyComponent
			//
			fixEnablement();
			this.Controls.Add(m_enums);
			this.Controls.Add(m_name);
			this.Controls.Add(m_displayName);
			this.Controls.Add(m_length);
			this.Controls.Add(m_inputRequired);
			this.Controls.Add(m_type);
			this.Controls.Add(m_nameLbl);
			this.Controls.Add(m_displayLbl);
			this.Controls.Add(m_typeLbl);
			this.Controls.Add(m_lengthLbl);
			this.Controls.Add(m_inputLbl);
			this.Controls.Add(m_defaultValuePanel);
			this.Name = "CustomizePropertyComponent";
			this.Size = new System.Drawing.Size(400, 400);
			this.ResumeLayout(false);
		}
		#endregion

		#region Events
		/// <summary>
		/// Opens the translations dialog for the display name and any enum values.
		/// </summary>
		private void  translateClick(System.Object sender, System.EventArgs e)
		{
			manageTranslations();
		}
		
		/// <summary>
		/// Keeps the default translation equal to the typed display name.
		/// </summary>
		private void  displayNameChanged(System.Object sender, System.EventArgs e)
		{
			m_propertyTranslations.setDefault(m_displayName.Text);
		}
		
		/// <summary>
		/// A new type choice re-enables fields and swaps the default editor.
		/// </summary>
		private void  typeChanged(System.Object sender, System.EventArgs e)
		{
			fixEnablement();
		}
		
		private void  timeChanged(System.Object sender, System.EventArgs e)
		{
			// The pickers are usable only while a default date is wanted.
			m_datePicker.Enabled = m_defaultTimeDefined.Checked;
			m_timePicker.Enabled = m_defaultTimeDefined.Checked;
		}
		#endregion Events
	}
}
