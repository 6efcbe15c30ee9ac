using System;
using Locale = java.util.Locale;
using com.elrevia.tormelin.gui.model;
using EnumeratedValue = com.tormelin.EnumeratedValue;
using Translations = com.tormelin.Translations;
namespace com.elrevia.tormelin.gui
{
	
	/// <summary>  The PropertyTranslationsComponent allows the user to select a language from a set of
	/// available languages and then edit and view the proper translated text. After using the
	/// component the user can get the updated Translations object for the property that was
	/// being translated.
	/// 
	/// There are two uses of the component. 1) When the caller of the component provides a
	/// Translations object to set the display and then get the updated Translations object back
	/// when the translation is complete. 2) When the caller additionally provides a table of
	/// enumerated values that will be translated also. When this is provided the caller can
	/// then ask for the Translations object of an enum value after the translation is complete.
	/// </summary>
	public class PropertyTranslationsComponent : System.Windows.Forms.UserControl, InputValidator
	{
		
		private const System.String EMPTY = "";
		
		private PropertyTranslationsModel m_model = null;
		private System.Windows.Forms.TextBox m_defaultName;
		private System.Windows.Forms.TextBox m_localizedName;
		private EnumTranslationTable m_enumtable;
		private LocaleComboBox m_locales;
		private System.Windows.Forms.Button m_addLocale;
		private System.Windows.Forms.Button m_removeLocale;
		private System.Windows.Forms.Button m_edit;
		private System.Windows.Forms.Label m_dname;
		private System.Windows.Forms.Label m_lname;
		private System.Windows.Forms.Label m_enames;
		private System.Windows.Forms.GroupBox m_langBox;
		private bool m_nofire = false;
		private System.Windows.Forms.GroupBox m_transBox;
		private ErrorHandler m_handler;
		private FormLayoutEngine m_transEngine = new FormLayoutEngine();
		public PropertyTranslationsComponent() : base()
		{
			InitializeComponent();
			m_handler = new ErrorHandlerImpl(this);
			//
			// -> Set the model with an empty translations model.
			//
			setModel(new PropertyTranslationsModel());
			// Enablement is set before any layout runs, using the locales loaded by setModel.
			fixEnablement();
			
			//
			// -> Layout engine for language part
			//
			FormLayoutEngine langEngine = new FormLayoutEngine();
			langEngine.setConstraints("m_locales.left=form.left+9," + "m_locales.right=form.right-9," + "m_locales.top=form.top+18," + "m_removeLocale.top=m_locales.bottom+6," + "m_removeLocale.right=m_locales.right," + "m_addLocale.right=m_removeLocale.left-6," + "m_addLocale.top=m_removeLocale.top," + "m_addLocale.bottom=m_removeLocale.bottom");
			langEngine.SetEnabled(m_langBox, true);
			TabOrder.setTabOrder("m_locales,m_addLocale,m_removeLocale", m_langBox);
			
			//
			// -> Layout engine for entire GUI
			//
			FormLayoutEngine layout = new FormLayoutEngine();
			layout.setConstraints("m_langBox.left=form.left," + "m_langBox.top=form.top," + "m_langBox.right=form.right," + "m_transBox.top=m_langBox.bottom+6," + "m_transBox.left=form.left," + "m_transBox.right=form.right," + "m_transBox.bottom=form.bottom");
			layout.SetEnabled(this, true);
			TabOrder.setTabOrder("m_langBox,m_transBox", this);
			// The constructor lays out the translation box a second time after the language box
			// constraints are set. setModel has already done one layout.
			rebuildUI();
		}
		
		/// <summary>  Sets the translations model that drives this component. Note that
		/// the model's Translations object will be modified by this component
		/// so after using this component, the default property Translations can
		/// be acquired from the model itself.
		/// 
		/// </summary>
		/// <param name="model">      The translations model that will drive this component.
		///  </param>
		public virtual void  setModel(PropertyTranslationsModel model)
		{
			
			m_model = model;
			System.String dname = m_model.getDefaultName();
			// A null default name is shown as an empty string.
			m_defaultName.Text = (dname == null)?EMPTY:dname;
			
			Locale[] locales = m_model.getLocales();
			
			m_locales.setLocales(locales);
			// The first locale is preselected only when the model has any. Otherwise the combo box
			// keeps no selection.
			if (locales.Length > 0)
				m_locales.SelectedItem = locales[0];
			
			com.tormelin.EnumeratedValue[] enums = m_model.getEnumValues();
			m_enumtable.setEnumValues(enums);
			
			rebuildUI();
		}
		
		/// <summary>  Gets the translations model that translates the display of this control.
		/// 
		/// </summary>
		/// <returns>  The PropertyTranslationsModel that drives the display of this control.
		/// </returns>
		public virtual PropertyTranslationsModel getModel()
		{
			return m_model;
		}
		
		/// <summary>  This method enables the caller to provide a Translations object for
		/// the default display of a property such as a TormeLin view property
		/// or other default.
		/// 
		/// </summary>
		/// <param name="translations">    The Translations object that drives the translations display.
		/// </param>
		public virtual void  setTranslationsDisplay(Translations translations)
		{
			
			m_model.setTranslationsDisplay(translations);
			// Unlike setModel, this method neither maps a null default name to empty nor rebuilds
			// the layout. Enum visibility therefore stays as it was.
			m_defaultName.Text = m_model.getDefaultName();
			Locale[] locales = m_model.getLocales();
			m_locales.setLocales(locales);
			if (locales.Length > 0)
				m_locales.SelectedItem = locales[0];
		}
		
		/// <summary>  Gets the updated translations object from the model after a
		/// user has completed translaitng the default displayed name.
		/// 
		/// </summary>
		/// <returns>  Translations The Translations object.
		/// </returns>
		public virtual Translations getTranslationsDisplay()
		{
			return m_model.getTranslationsDisplay();
		}

		/// <summary>  Set the enumerated values for this component. After you call this method, the
		/// component will display a set of translations that translate the enumerated value
		/// in addition to the translation of the original translations object provided in
		/// the setTranslationsDisplay() method. If the user has already translated the enum
		/// for another locale, that translation will be what is displayed in the layout.
		/// 
		/// </summary>
		/// <param name="enums">       The set of enumerated values that this component will translate
		/// </param>
		public virtual void  setEnumValues(com.tormelin.EnumeratedValue[] enums)
		{
			// The model's locale list is reloaded because setting enum values may add locales to
			// it.
			m_model.setEnumValues(enums);
			Locale[] locales = m_model.getLocales();
			m_locales.setLocales(locales);
			if (locales.Length > 0)
				m_locales.SelectedItem = locales[0];
			m_enumtable.setEnumValues(enums);
			rebuildUI();
		}
		
		/// <summary>
		/// Returns null unless enum values are set. A code with no matching value is resolved by
		/// the table itself.
		/// </summary>
		public virtual Translations getTranslationsForCode(int code)
		{
			// The table answers only when the model holds enum values. Otherwise the lookup
			// returns null without asking it.
			if (m_model.getEnumValues() != null)
				return m_enumtable.getTranslationsForCode(code);
			return null;
		}
		
		/// <summary>  Builds the UI of the component depending on whether enum values have been specified
		/// or not.
		/// </summary>
		private void  rebuildUI()
		{
			
			// Enum values are shown only when the model holds a non-null array. An empty array
			// still shows the table.
			bool showEnums = (m_model.getEnumValues() != null);
			m_enumtable.Visible = showEnums;
			m_edit.Visible = showEnums;
			m_enames.Visible = showEnums;
			
			System.String constraints;
			constraints = "m_dname.left=form.left+9," + "m_dname.top=form.top+18," + "m_defaultName.left=m_dname.left," + "m_defaultName.top=m_dname.bottom," + "m_defaultName.right=form.right-9," + "m_lname.left=m_dname.left," + "m_lname.top=m_defaultName.bottom+3," + "m_localizedName.left=m_dname.left," + "m_localizedName.top=m_lname.bottom," + "m_localizedName.right=form.right-9";
			if (showEnums)
			{
				constraints = constraints + ",m_enames.left=m_dname.left," + "m_enames.top=m_localizedName.bottom+6," + "m_enumtable.left=m_dname.left," + "m_enumtable.top=m_enames.bottom," + "m_enumtable.right=form.right-9," + "m_edit.right=form.right-9," + "m_edit.bottom=form.bottom-9," + "m_enumtable.bottom=m_edit.top-6";
				// The enum rows need more height, so the control grows from 350x200 to 350x400
				// when they are shown.
				this.Size = new System.Drawing.Size(350, 400);
			}
			else
			{
				this.Size = new System.Drawing.Size(350, 200);
			}
			// m_transEngine is a field rather than a local because each rebuild replaces its
			// constraints. The constraint set differs depending on whether the enum rows are
			// shown.
			m_transEngine.setConstraints(constraints);
			m_transEngine.SetEnabled(m_transBox, true);
			TabOrder.setTabOrder("m_dname,m_defaultName,m_lname,m_localizedName,m_enames,m_enumtable,m_edit", m_transBox);
		}
		
		private void  addLocale()
		{
			LocalePicker locPicker = new LocalePicker();
			OkCancelDialog dialog = new OkCancelDialog(Res.getString(ResIDs.SELECT_LANGUAGE_TITLE));
			dialog.setInputValidator(new LocaleInputValidator(this, locPicker));
			dialog.addCenterControl(locPicker);
			dialog.ShowDialog(this);
			if (dialog.getIsOK())
			{
				Locale[] locales = locPicker.getSelectedLocales();
				if (locales != null)
				{
					for (int i = 0; i < locales.Length; i++)
						m_locales.addLocale(locales[i]);
					if (locales.Length > 0)
						m_locales.SelectedItem = locales[0];
					// localeChanged runs even when the picker returned no locales. This way the
					// fields and button states always match whatever the combo box now selects.
					localeChanged(m_locales.getSelectedLocale());
				}
			}
			dialog.Dispose();
		}
		
		private void  removeLocale()
		{
			
			Locale locale = m_locales.getSelectedLocale();
			if (locale != null)
			{
				ErrorHandlerOption[] options = new ErrorHandlerOption[]{ErrorHandlerOption.OK, ErrorHandlerOption.CANCEL};
				ErrorHandlerOption choice = m_handler.handleMessage(null, Res.formatKey(ResIDs.REMOVE_TRANSLATIONS_QUESTION, new System.Object[]{LocalePicker.localeDisplay(locale)}), options, 1, 1, 0);
				if (choice == ErrorHandlerOption.OK)
				{
					
					m_locales.removeLocale(locale);
					// The locale is removed from the combo box and from the model's translations,
					// so the model holds no translation for a language the user can no longer see.
					m_model.removeFromTranslations(locale);
					
					// After a removal the first remaining locale is selected. If the list is now
					// empty, localeChanged receives null, which clears the localized name and
					// makes it read-only.
					if (m_locales.Items.Count > 0)
						m_locales.SelectedIndex = 0;
					
					localeChanged(m_locales.getSelectedLocale());
				}
			}
		}
		
		/// <summary>  This handles the actual display of the translation dialog for enums.
		/// </summary>
		private void  editTranslation()
		{
			
			Locale locale = m_locales.getSelectedLocale();
			if (locale != null)
			{
				int code = m_enumtable.getSelectedEnumCode();
				// A null result (no enum values, or no match for the code) means no editor dialog
				// is opened.
				Translations trans = getTranslationsForCode(code);
				if (trans != null)
				{
					System.String def = trans.getDefault();
					System.String val = trans.getTranslation(locale);
					// A locale with no translation yet opens the editor with an empty box instead
					// of null.
					if (val == null)
						val = EMPTY;
					System.Windows.Forms.TextBox transBox = new System.Windows.Forms.TextBox();
					transBox.Name = "box";
					System.Windows.Forms.UserControl panel = new System.Windows.Forms.UserControl();
					panel.Name = "c";
					System.Windows.Forms.Label codeLbl = new System.Windows.Forms.Label();
					codeLbl.Name = "enumLbl";
					codeLbl.Text = Res.getActionInfo(ResIDs.ENUM_CODE_LABEL_ACTION).getText();
					System.Windows.Forms.Label codeValLbl = new System.Windows.Forms.Label();
					codeValLbl.Name = "codeLbl";
					codeValLbl.Text = System.Convert.ToString(code);
					System.Windows.Forms.Label defLbl = new System.Windows.Forms.Label();
					defLbl.Name = "defLbl";
					defLbl.Text = Res.getString(ResIDs.DEFAULT_DISPLAY_NAME_LABEL);
					System.Windows.Forms.TextBox defBox = new System.Windows.Forms.TextBox();
					defBox.Name = "tbox";
					defBox.Text = def;
					defBox.ReadOnly = true;
					System.String lstr = locale.ToString();
					System.Windows.Forms.Label transLbl = new System.Windows.Forms.Label();
					transLbl.Name = "transLbl";
					System.String transFormat = Res.getActionInfo(ResIDs.TRANSLATED_TEXT_LABEL).getText();
					transLbl.Text = java.text.MessageFormat.format(transFormat, new System.Object[]{lstr});
					transBox.Text = val;
					panel.Controls.Add(transBox);
					panel.Controls.Add(codeLbl);
					panel.Controls.Add(codeValLbl);
					panel.Controls.Add(defLbl);
					panel.Controls.Add(defBox);
					panel.Controls.Add(transLbl);
					panel.Size = new System.Drawing.Size(225, 110);
					FormLayoutEngine layout = new FormLayoutEngine();
					layout.setConstraints("enumLbl.left=form.left," + "enumLbl.top=form.top," + "codeLbl.left=enumLbl.right," + "codeLbl.top=form.top," + "defLbl.left=form.left," + "defLbl.top=enumLbl.bottom+9," + "tbox.left=form.left," + "tbox.right=form.right," + "tbox.top=defLbl.bottom," + "transLbl.left=form.left," + "transLbl.top=tbox.bottom+3," + "box.left=form.left," + "box.right=form.right," + "box.top=transLbl.bottom");
					layout.SetEnabled(panel, true);
					TabOrder.setTabOrder("defLbl,tbox,transLbl,box", panel);
					OkCancelDialog dialog = new OkCancelDialog(Res.getString(ResIDs.TRANSLATE_ENUM_TITLE));
					dialog.addCenterControl(panel);
					dialog.ShowDialog(this);
					if (dialog.getIsOK())
					{
						System.String enumtrans = transBox.Text;
						// Clearing the text and pressing OK removes this locale from the enum
						// value's translations, so no empty string is ever stored as a
						// translation.
						if (enumtrans.Length == 0)
							trans.removeLocale(locale);
						else
							trans.setTranslation(locale, enumtrans);
						// The table is redrawn because the changed translation is shown in it for
						// the current display locale.
						m_enumtable.fireStructureChanged();
					}
					dialog.Dispose();
				}
			}
		}
		
		/// <summary>  Ugly looking method.  This is the one place in the code where we determine the
		/// enablement of various components.  In order to change the rules of the enablement you
		/// only need to modify this method.  For any other class that might need to change the
		/// enablement state, call this method and it will call setEnabled on all of the controls
		/// with the appropriate value.
		/// </summary>
		private void  fixEnablement()
		{
			// Nothing may be typed as a localized name until at least one locale exists to store
			// it.
			bool localesPresent = (m_locales.Items.Count > 0)?true:false;
			m_addLocale.Enabled = true;
			// don't allow removing of the invariant locale
			Locale selLocale = m_locales.getSelectedLocale();
			// Remove stays disabled for the model's INVARIANT locale, when nothing is selected,
			// and when the list is empty.
			m_removeLocale.Enabled = (selLocale != null && (!selLocale.Equals(com.elrevia.tormelin.gui.model.PropertyTranslationsModel.INVARIANT)) && localesPresent);
			m_localizedName.ReadOnly = !localesPresent;
			
			// A selected enum code of -1 means no row is selected. Edit also needs at least one
			// locale, because the translation is stored per locale.
			bool hasSelCode = (localesPresent && m_enumtable != null && m_enumtable.getSelectedEnumCode() != - 1);
			
			m_edit.Enabled = hasSelCode;
		}
		
		private void  localeChanged(Locale locale)
		{
			
			try
			{
				// While this flag is set, updateLocalizedName ignores the TextChanged events
				// raised by the assignments below. Without it, showing a locale's stored text
				// would write that text straight back into the model. The finally block clears the
				// flag even when a model call throws.
				m_nofire = true;
				m_defaultName.Text = m_model.getDefaultName();
				
				if (locale == null)
				{
					m_localizedName.Text = EMPTY;
					m_localizedName.ReadOnly = true;
				}
				else
					m_localizedName.Text = m_model.getTranslatedName(locale);
				
				m_enumtable.setDisplayLocale(locale);
				
				fixEnablement();
			}
			finally
			{
				m_nofire = false;
			}
		}
		
		private void  updateLocalizedName()
		{
			
			// Text typed by the user reaches the model here. Text set programmatically by
			// localeChanged is skipped because m_nofire is true while it runs.
			if (!m_nofire)
			{
				Locale selected = m_locales.getSelectedLocale();
				m_model.updateTranslatedName(selected, m_localizedName.Text);
				
				// The default name is reread after every edit because updating a translation can
				// change the model's default name.
				m_defaultName.Text = m_model.getDefaultName();
			}
		}
		
		/// <summary>  This component translations are always valid they can be thought of as
		/// defaults and optional.
		/// </summary>
		public virtual bool isValidInput()
		{
			return true;
		}
		
		// ---------------------------------------------------------------
		// FORM CODE
		// ---------------------------------------------------------------
		// This is the GUI layout for the display.
		private void  InitializeComponent()
		{
			
			m_enumtable = new TranslationEnumTable(this);
			m_locales = new LocaleComboBox();
			m_edit = new System.Windows.Forms.Button();
			m_addLocale = new System.Windows.Forms.Button();
			m_removeLocale = new System.Windows.Forms.Button();
			m_defaultName = new System.Windows.Forms.TextBox();
			m_localizedName = new System.Windows.Forms.TextBox();
			m_dname = new System.Windows.Forms.Label();
			m_lname = new System.Windows.Forms.Label();
			m_enames = new System.Windows.Forms.Label();
			m_langBox = new System.Windows.Forms.GroupBox();
			m_transBox = new System.Windows.Forms.GroupBox();
			this.SuspendLayout();
			
			m_enumtable.Name = "m_enumtable";
			
			
			m_locales.Name = "m_locales";
			m_locales.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			m_locales.SelectedIndexChanged += new System.EventHandler(indexChanged);
			
			m_edit.Name = "m_edit";
			m_edit.Text = Res.getActionInfo(ResIDs.EDIT_TRANSLATION_ACTION).getText();
			m_edit.Click += new System.EventHandler(editClick);
			
			m_addLocale.Name = "m_addLocale";
			m_addLocale.Text = Res.getActionInfo(ResIDs.ADD_LANGUAGE_ACTION).getText();
			m_addLocale.Click += new System.EventHandler(addClick);
			
			m_removeLocale.Name = "m_removeLocale";
			m_removeLocale.Text = Res.getActionInfo(ResIDs.REMOVE_LANGUAGE_ACTION).getText();
			m_removeLocale.Click += new System.EventHandler(removeClick);
			
			
			
			
			m_defaultName.Name = "m_defaultName";
			m_defaultName.ReadOnly = true;
			
			
			m_localizedName.Name = "m_localizedName";
			m_localizedName.TextChanged += new System.EventHandler(textChanged);
			
			
			m_dname.Name = "m_dname";
			m_dname.Text = Res.getString(ResIDs.DEFAULT_DISPLAY_NAME_LABEL);
			
			m_lname.Name = "m_lname";
			m_lname.Text = Res.getActionInfo(ResIDs.LOCALIZED_NAME_LABEL).getText();
			
			m_enames.Name = "m_enames";
			m_enames.Text = Res.getString(ResIDs.POSSIBLE_VALUES_TITLE);
			
			m_langBox.Name = "m_langBox";
			m_langBox.Text = Res.getString(ResIDs.LANGUAGE_TITLE);
			m_langBox.Controls.AddRange(new System.Windows.Forms.Control[]{m_locales, m_addLocale, m_removeLocale});
			
			m_transBox.Name = "m_transBox";
			m_transBox.Text = Res.getString(ResIDs.TRANSLATION_TITLE_BORDER);
			m_transBox.Controls.AddRange(new System.Windows.Forms.Control[]{m_defaultName, m_localizedName, m_dname, m_lname, m_enumtable, m_edit, m_enames});
			
			this.Controls.AddRange(new System.Windows.Forms.Control[]{m_langBox, m_transBox});
			this.Name = "PropertyTranslationsComponent";
			this.Size = new System.Drawing.Size(350, 200);
			this.ResumeLayout();
			
		}
		private void  indexChanged(System.Object sender, System.EventArgs e)
		{
			localeChanged(m_locales.getSelectedLocale());
		}
		private void  editClick(System.Object sender, System.EventArgs e)
		{
			editTranslation();
		}
		private void  addClick(System.Object sender, System.EventArgs e)
		{
			addLocale();
		}
		private void  removeClick(System.Object sender, System.EventArgs e)
		{
			removeLocale();
		}
		private void  textChanged(System.Object sender, System.EventArgs e)
		{
			updateLocalizedName();
		}
		// Validates the user-defined locale entered in the locale picker before the dialog closes.
		public class LocaleInputValidator : InputValidator
		{
			public virtual bool isValidInput()
			{
				
				System.String s = picker.getUserDefined();
				// A valid user-defined locale lets the dialog close. Otherwise an error message is
				// shown and the dialog stays open.
				if (picker.isValidUserDefined()) return true;
				
				m_component.m_handler.handleMessage(null, Res.getString(ResIDs.INVALID_LOCALE_ERROR_MSG), null, 0, 0, 0);
				return false;
			}
			
			public LocaleInputValidator(PropertyTranslationsComponent enclosingInstance, LocalePicker localePicker)
			{
				InitBlock(enclosingInstance);
				picker = localePicker;
			}
			private void  InitBlock(PropertyTranslationsComponent enclosingInstance)
			{
				m_component = enclosingInstance;
			}
			private PropertyTranslationsComponent m_component;
			public readonly LocalePicker picker;
		}
		// Enum table that opens the translation editor on enter or double click.
		public class TranslationEnumTable : EnumTranslationTable
		{
			/// <summary>
			/// Pressing Enter opens the same editor as the Edit button. Returning true reports the
			/// key as handled.
			/// </summary>
			override public bool handleEnterPressed()
			{
				m_component.editTranslation();
				return true;
			}
			override public void  handleDoubleClick()
			{
				m_component.editTranslation();
			}
			/// <summary>
			/// Enablement is updated after each selection change, because the Edit button depends
			/// on which enum row is selected.
			/// </summary>
			override public void  endSelection()
			{
				m_component.fixEnablement();
			}
			public TranslationEnumTable(PropertyTranslationsComponent enclosingInstance)
			{
				InitBlock(enclosingInstance);
			}
			
			private void  InitBlock(PropertyTranslationsComponent enclosingInstance)
			{
				m_component = enclosingInstance;
			}
			private PropertyTranslationsComponent m_component;
		}
	}
}
