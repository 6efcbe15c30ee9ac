/*
 * Lets the user browse the custom properties of an item type and add, edit, enable or disable
 * them. A CustomPropertyModel supplies the property list; initByType must run before the list
 * shows anything, and refresh reloads it after a change. The nested PropertyList calls back into
 * listChanged when a selection ends, which decides which buttons are on, and PropertyRenderer
 * supplies each row's name and icon. Button clicks open OkCancelDialog editors or ask for
 * confirmation, and every exception they raise is wrapped and sent to the ErrorHandlerImpl.
 */
using System;
using com.elrevia.tormelin.gui.view;

using System.Windows.Forms;
using System.Drawing;
using com.elrevia.tormelin.gui.model;
using com.tormelin;
using Label = System.Windows.Forms.Label;


namespace com.elrevia.tormelin.gui {

	public class CustomPropertyComponent : UserControl {

		private const String EMPTY = "";
		private Button   m_add;
		private Button   m_edit;
		private Button   m_enable;
		private Button   m_disable;
		private List     m_list;
		private Label    m_propLabel;

		private CustomPropertyModel m_model;
		private ErrorHandlerImpl m_handler;

		//METHODS
		public CustomPropertyComponent() : base() {
			InitializeComponent();
			m_handler = new ErrorHandlerImpl(this);
			this.setModel(new CustomPropertyModel());
			m_list.setListRenderer(new PropertyRenderer(this));

			//find width of widest button
			Control[] controls = new Control[] { m_add, m_edit, m_enable, m_disable };
			// The widest button's name becomes the anchor for the list's right edge, which the
			// constraint string below places 6 pixels left of that button.
			String largest = UIUtils.largestLength(controls);
			controls = new Control[] { m_add, m_edit, m_enable, m_disable };
			// lineUp yields a constraint fragment that left-aligns the four buttons, and it is
			// spliced into the constraint string.
			String lineUp = UIUtils.lineUp(controls, "left");

			//LAYOUT MANAGER
			FormLayoutEngine layout = new FormLayoutEngine();
			// Constraint names must match the Name values set in InitializeComponent, including
			// "text" for the note box. The list fills the space left of the buttons, down to the
			// form's bottom.
			layout.setConstraints("text.top=form.top, text.left=form.left, text.right=form.right, m_propLabel.top=text.bottom+12,m_propLabel.left=form.left,m_list.top=m_propLabel.bottom,m_list.left=form.left,m_list.bottom=form.bottom,m_add.top=m_list.top,m_add.right=form.right,m_edit.top=m_add.bottom+6,m_edit.right=form.right,m_enable.top=m_edit.bottom+12,m_enable.right=form.right,m_disable.top=m_enable.bottom+6,m_disable.right=form.right," + lineUp + ",m_list.right=" + largest + ".left-6");
			layout.SetEnabled(this, true);
			// The tab order is also keyed by control Name, so renaming a control means updating
			// this string too.
			TabOrder.setTabOrder("m_propLabel,m_list,m_add,m_edit,m_enable,m_disable", this);
		}

		//PUBLIC API
		public void setModel(CustomPropertyModel model) {
			m_model = model;
		}

		public CustomPropertyModel getModel() {
			return m_model;
		}

		public void initByType(ViewMember.Type type) {
			m_model.initByType(type);
			m_list.setListData((Object[])m_model.getProperties());
		}

		/// <summary>
		/// Saves the single selection before reloading and selects the same object again afterward,
		/// so the user keeps their place after an add, edit or enable.
		/// </summary>
		private void refresh() {
			Object selection = m_list.getSingleSelection();
			m_model.refresh();
			m_list.setListData((Object[])m_model.getProperties());
			if (selection!=null) {
				m_list.clearSelection();
				m_list.BeginSelection();
				m_list.selectObject(selection);
				m_list.EndSelection();
			}
		}

		private bool setPropertyEnabled(bool enabled) {
			bool success = false;
			Object selection = m_list.getSingleSelection();
			if (selection!=null) {
				Property prop = (Property)selection;
				// Only a user-defined property whose state differs from the request changes:
				// enabling needs a disabled property, and disabling needs an enabled one.
				// Otherwise false is returned with no prompt.
				if (prop.isUserDefined() && prop.isDisabled()==enabled) {
					String enableString;
					if (!enabled)
						enableString = Res.getString(ResIDs.DISABLE_TEXT);
					else
						enableString = Res.getString(ResIDs.ENABLE_TEXT);

					ErrorHandlerOption[] options = new ErrorHandlerOption[] { ErrorHandlerOption.YES, ErrorHandlerOption.NO };
					ErrorHandlerOption answer = m_handler.handleMessage(null, 
						Res.formatKey(ResIDs.ENABLING_CONFIRM_MSG, new Object[] { enableString, SDKDisplayNames.getPropertyDisplayName(prop), }),
						options, 0, 1, 3);

					// Any answer other than YES leaves the model untouched and returns false, so
					// the click handlers leave the buttons as they are.
					if (answer==ErrorHandlerOption.YES) {
						m_model.enableProperty(prop, enabled);

						//refresh list of custom properties
						refresh();
						success = true;
					}
				}
			}
			return success;
		}

		/// <summary>
		/// Edit, Enable and Disable start disabled until listChanged sees a selection. The Names
		/// set here are the ones the layout and tab-order strings refer to.
		/// </summary>
		private void InitializeComponent() {
			m_add = new Button();
			m_edit = new Button();
			m_enable = new Button();
			m_disable = new Button();
			m_list = new PropertyList(this);
			m_propLabel = new Label();
			this.SuspendLayout();
			// m_add
			m_add.Name = "m_add";
			m_add.Text = Res.getActionInfo(ResIDs.CUSTOM_PROP_DIALOG_ADD_BUTTON_ACTION).getText();
		
			//registering event listeners
			this.m_add.Click += new System.EventHandler(this.addClick);

			// m_edit
			m_edit.Name = "m_edit";
			m_edit.Text = Res.getActionInfo(ResIDs.CUSTOM_PROP_DIALOG_EDIT_BUTTON_ACTION).getText();
			m_edit.Enabled = false;
		
			//registering event listeners
			this.m_edit.Click += new System.EventHandler(this.editClick);

			// m_enable
			m_enable.Name = "m_enable";
			m_enable.Text = Res.getActionInfo(ResIDs.CUSTOM_PROP_DIALOG_ENABLE_BUTTON_ACTION).getText();
			m_enable.Enabled = false;
		
			//registering event listeners
			this.m_enable.Click += new System.EventHandler(this.enableClick);

			// m_disable
			m_disable.Name = "m_disable";
			m_disable.Text = Res.getActionInfo(ResIDs.CUSTOM_PROP_DIALOG_DISABLE_BUTTON_ACTION).getText();
			m_disable.Enabled = false;
		
			//registering event listeners
			this.m_disable.Click += new System.EventHandler(this.disableClick);

			// m_list
			m_list.Name = "m_list";
			m_list.setMultiSelect(false);
			// m_propLabel
			m_propLabel.Name = "m_propLabel";
			m_propLabel.Text = Res.getActionInfo(ResIDs.CUSTOM_PROP_PROPERTIES_LABEL_ACTION).getText();
			System.Windows.Forms.TextBox lockColumnDescription = ButtonFactory.createTextBoxNote(this);
			lockColumnDescription.Text = Res.getString(ResIDs.LOCK_FOR_CUSTOMIZE_MSG);
			lockColumnDescription.Size = new System.Drawing.Size(300, 50);
			lockColumnDescription.Name = "text";
			// CustomPropertyComponent

			this.Controls.Add(lockColumnDescription);
			this.Controls.Add(this.m_add);
			this.Controls.Add(this.m_edit);
			this.Controls.Add(this.m_enable);
			this.Controls.Add(this.m_disable);
			this.Controls.Add(this.m_list);
			this.Controls.Add(this.m_propLabel);
			this.Name = "CustomPropertyComponent";
			this.Size = new System.Drawing.Size(375, 275);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// A List subclass that reports the end of each selection to the owning component's
		/// listChanged.
		/// </summary>
		public class PropertyList : List {
			private CustomPropertyComponent m_component;

			public override void  endSelection()
			{
				m_component.listChanged();
			}
			public PropertyList(CustomPropertyComponent enclosing_instance) : base() {
				m_component = enclosing_instance;
			}
		}

		/**
		* Implements the ListRenderer interface to do custom rendering
		*/
		public class PropertyRenderer : ListRenderer {
			private CustomPropertyComponent m_component;
			/**
			* Returns the display string for the given item
			* @param item given item object
			* @return display string
			*
			*/
			public String getDisplayText(Object item) {
				// Null items and items that are not a Property show as an empty string.
				String name;
				if (item != null && item is Property) {
					name = SDKDisplayNames.getPropertyDisplayName((Property)item);
				}
				else {
					name = EMPTY;
				}
				return name;
			}

			/**
			*Returns the icon info for the given item
			*@param item given item object
			*@return display icon info
			*
			*/
			public IconInfo getIcon(Object item) {
				IconInfo icon;
				if (item!=null && item is Property) {
					Property prop = (Property)item; 
					// User-defined properties get an enabled or disabled icon by state. Other
					// properties are checked for restricted next and otherwise show as modifiable.
					if (prop.isUserDefined() && !prop.isDisabled()) {
						icon = CustomPropertyIcons.getUserPropertyEnabledIcon();
					}
					else if (prop.isUserDefined() && prop.isDisabled()) {
						icon = CustomPropertyIcons.getUserPropertyDisabledIcon();
					}
					else if (prop.isRestricted()) {
						icon = CustomPropertyIcons.getRestrictedPropertyIcon();
					}
					else {
						icon = CustomPropertyIcons.getModifiablePropertyIcon();
					}
				}
				else icon = null;
				return icon;
			}

			public PropertyRenderer(CustomPropertyComponent enclosing_instance) {
				this.m_component = enclosing_instance;
			}
		}



		private void addClick(System.Object sender, System.EventArgs e) {
			try {
				CustomizePropertyComponent addProperty = new CustomizePropertyComponent();
				addProperty.initByType(m_model.getType());
			
				OkCancelDialog dialog = new OkCancelDialog(Res.getString(ResIDs.ADD_PROPERTY_DIALOG_TITLE));
				dialog.addCenterControl(addProperty);
				dialog.setInputValidator(addProperty);
				dialog.ShowDialog(this);
				
				// The list reloads only on OK; cancelling leaves it as it was.
				if (dialog.getIsOK())
					refresh();
				
				dialog.Dispose();
			}
			catch (System.Exception ex) {
			java.lang.Throwable m_exception = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex);
				m_handler.handleError(null, null, m_exception, null, null, 0, 0, 1);
			}
		}
		private void editClick(System.Object sender, System.EventArgs e) {
			try {
				Object selection = m_list.getSingleSelection();
				// Does nothing when no row is selected.
				if (selection!=null) {
					CustomizePropertyComponent editProperty = new CustomizePropertyComponent();
					editProperty.initByProperty((Property)selection);
					
					OkCancelDialog dialog = new OkCancelDialog(Res.getString(ResIDs.MODIFY_PROPERTY_DIALOG_TITLE));
					dialog.addCenterControl(editProperty);
					dialog.setInputValidator(editProperty);
					dialog.ShowDialog(this);
				
					if (dialog.getIsOK())
						refresh();
					
					dialog.Dispose();
				}
			}
			catch (System.Exception ex) {
			java.lang.Throwable m_exception = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex);
				m_handler.handleError(null, null, m_exception, null, null, 0, 0, 1);
			}
		}

		private void enableClick(System.Object sender, System.EventArgs e) {
			try {
				// The button states flip only when the change was confirmed and applied.
				if (this.setPropertyEnabled(true)) {
					m_enable.Enabled = false;
					m_disable.Enabled = true;
				}
			}
			catch (System.Exception ex) {
			java.lang.Throwable m_exception = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex);
				m_handler.handleError(null, null, m_exception, null, null, 0, 0, 1);
			}
		}

		private void disableClick(System.Object sender, System.EventArgs e) {
			try {
				if (this.setPropertyEnabled(false)) {
					m_enable.Enabled = true;
					m_disable.Enabled = false;
				}
			}
			catch (System.Exception ex) {
			java.lang.Throwable m_exception = com.ms.vjsharp.lang.ThrowableWrapper.wrapThrowable(ex);
				m_handler.handleError(null, null, m_exception, null, null, 0, 0, 1);
			}
		}

		/// <summary>
		/// Turns all three buttons off first. With a selection, Edit turns on, and for a
		/// user-defined property exactly one of Enable and Disable turns on, matching its disabled
		/// state.
		/// </summary>
		private void listChanged() {
			Object selection = m_list.getSingleSelection();
			m_edit.Enabled = false;
			m_enable.Enabled = false;
			m_disable.Enabled = false;
			if (selection!=null) {
				Property prop = (Property)selection;
				m_edit.Enabled = true;
				if (prop.isUserDefined()) {
					m_enable.Enabled = prop.isDisabled();
					m_disable.Enabled = !prop.isDisabled();
				}
			}
		}
	}
}
