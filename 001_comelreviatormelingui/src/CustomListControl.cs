/*
 * Shows an integer-valued property of an item as a single-selection list box backed by a
 * ComboPropertyEditor. The constructor picks the editor model by property kind (enumerated, user,
 * label or other) and makes the editor's list box the control. The first setControlValue call with
 * init set caches the property and hooks selection changes, which are then forwarded to the
 * workflow listener. Later calls reselect the item's current value. doUpdateOfValue compares the
 * editor's initial and selected values and, when doChange is set, writes the selection back to the
 * item.
 */
using System;

using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.tormelin;
using com.elrevia.tormelin.gui.view;

namespace com.elrevia.tormelin.gui {
	public class CustomListControl : CustomControl	{
		private String m_sort;
		private ComboPropertyEditor m_editor;
		private Property m_currentProp;

		//METHODS
		public CustomListControl(ViewMember it, Property prop, String sort) {
			m_sort = "No";
			m_editor = null;
			m_currentProp = null;
			// Only the exact string "Yes" turns on alphabetical order. Equals is called on sort,
			// so sort must not be null.
			bool displayAlphabetically = sort.Equals("Yes");
			//Set the list component to be the control
			if (prop is EnumeratedProperty) {
				int initialValue = ((TypedResource)it).getIntegerValue(prop);
				m_editor = new ComboPropertyEditor();
				m_editor.setIsCombo(false);
				m_editor.setModel(new EnumPropertyEditorModel(prop, initialValue, displayAlphabetically));
				setControl(m_editor.getListBox());
			}
			else if (this.isUserProperty(prop)) {
				int initialValue = ((TypedResource)it).getIntegerValue(prop);
				m_editor = new ComboPropertyEditor();
				m_editor.setIsCombo(false);
				m_editor.setModel(new UserPropertyEditorModel(((TypedResource)it).getServer(), initialValue, displayAlphabetically));
				setControl(m_editor.getListBox());
			}
			else if (this.isLabelProperty(prop)) {
				int initialValue = ((TypedResource)it).getIntegerValue(prop);
				m_editor = new ComboPropertyEditor();
				m_editor.setIsCombo(false);
				m_editor.setModel(new LabelPropertyEditorModel(((TypedResource)it).getServer(), SDKDisplayNames.getSortedViewLabels(it.getView(), 2), initialValue, true, displayAlphabetically));
				setControl(m_editor.getListBox());
			}
			else {
				int initialValue = ((TypedResource)it).getIntegerValue(prop);
				m_editor = new ComboPropertyEditor();
				m_editor.setIsCombo(false);
				m_editor.setModel(new BasicPropertyEditorModel(it, prop, initialValue, displayAlphabetically));
				setControl(m_editor.getListBox());
			}
			getControl().Dock = DockStyle.None;
		}

		private bool isUserProperty(Property prop) {
			if (prop is ObjectProperty) {
				ObjectProperty objProp = (ObjectProperty)prop;
				// Returns true only when an object property's value type is the user type.
				// Properties that are not object properties never match.
				if (objProp.getTypeOfValue() is User.Type)
					return true;
			}
			return false;
		}

		private bool isLabelProperty(Property prop) {
			if (prop is ObjectProperty) {
				ObjectProperty objProp = (ObjectProperty)prop;
				if (objProp.getTypeOfValue() is com.tormelin.Label.Type)
					return true;
			}
			return false;
		}


		//OVERRIDES
		public override void updateControlValue(ViewMember it, Object val) {
			// Values that are not a java.lang.Integer are ignored, leaving the selection
			// unchanged.
			if (isPropertyControl() && val is java.lang.Integer) {
				java.lang.Integer intVal = (java.lang.Integer)val;
				if (intVal!=null) {
					int iVal = intVal.intValue();
					m_editor.setSelectedValue(iVal);
				}
			}
		}

		public override void setControlValue(ViewMember it, bool init){
			if (init) {
				if (isPropertyControl()) {
					// m_currentProp stays null when the type has no property by that name, and
					// list_SelectionChanged then reports nothing.
					m_currentProp= getPropertyOrNull(((TypedResource)it).getType(), m_propertyName);
					//Note: this is set here and not in doUpdateValue, because we need to give the workflow a chance to see this new value
					((ListBox)getControl()).SelectedIndexChanged += new EventHandler(this.list_SelectionChanged);
				}
			}
			else {
				if (isPropertyControl()) {
					Property prop= getPropertyOrNull(((TypedResource)it).getType(), m_propertyName);
					if (prop!=null)
						m_editor.setSelectedValue(((TypedResource)it).getIntegerValue(prop));
				}
			}
		}

		public override bool doUpdateOfValue(ViewMember it, bool doChange) {
			int initValue = m_editor.getInitialValue();
			int selectedValue = m_editor.getSelectedValue();
			// Example: with an initial value of 3 and a selected value of 5, this returns true
			// and, with doChange, writes 5. Selecting 3 again returns false, because the
			// comparison is against the initial value.
			if (initValue!=selectedValue) {
				if (doChange && isPropertyControl()) {
					Property currentProp = getPropertyOrNull(((TypedResource)it).getType(), m_propertyName);
					if (currentProp!=null)
						((TypedResource)it).setIntegerValue(currentProp, selectedValue);
				}
				// Returns true even when doChange is false, so callers can ask whether anything
				// changed without writing it.
				return true;
			}
			return false;
		}

		//PUBLIC API

		public void limitValues(Object[] values) {
			// A null entry becomes -1 in its own slot, so the result keeps the length and order of
			// values.
			int[] limited= new int[values.Length];
			int counter= 0;
			for(int i= 0; i<values.Length; i++) {
				Object val= values[i];
				java.lang.Integer integerVal= (java.lang.Integer)val;
				if (integerVal!=null) {
					limited[counter]= integerVal.intValue();
				}
				else {
					limited[counter]= -1;
				}
				counter++;
			}
			m_editor.restrictValues(limited);
		}


		public override void setSortAtt(Object value) {
			if (value is String)
				m_sort = (String)value;
		}

		/// <summary>
		/// Runs on each selection change after init and sends the selected integer as a
		/// java.lang.Integer.
		/// </summary>
		protected void list_SelectionChanged(Object sender, EventArgs ea){
			if (m_workflowListener != null && m_currentProp != null) {
				int value = m_editor.getSelectedValue();
				m_workflowListener.propertyChanged(m_currentProp, new java.lang.Integer(value));
			}
		}
	}
}
