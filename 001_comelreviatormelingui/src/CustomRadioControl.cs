/*
 * Represents one radio button in a CustomRadioSetControl group, tied to the parent's property
 * attribute and to the integer string in m_value. setParent must be called first, because every
 * value method does nothing without a parent. setControlValue checks the button when the item's
 * value, as text, equals m_value, and on init it records that state and hooks Click.
 * doUpdateOfValue writes m_value parsed as an integer when the button became checked.
 */
using System;

using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.tormelin;

namespace com.elrevia.tormelin.gui {
	public class CustomRadioControl : CustomControl {
		private String m_value;

		private CustomRadioSetControl m_parent;
		/// <summary>
		/// Holds the checked state recorded on the init call, which doUpdateOfValue compares
		/// against.
		/// </summary>
		private bool m_initSelected;
		private Property m_currentProp;

		static String EMPTY = "";
		
		public CustomRadioControl() {
			m_value = EMPTY;
			m_currentProp = null;
			this.setControl(new RadioButton());
		}


		public override void updateControlValue(ViewMember it, Object val) {
			if (m_parent != null && val != null) {
				((RadioButton)getControl()).Checked = val.ToString().Equals(m_value);
			}
		}

		public override void setControlValue(ViewMember it, bool init){
			//sets the item
			if (m_parent != null) {
				Property prop= getPropertyOrNull(((TypedResource)it).getType(), m_parent.getPropertyAtt());
				m_currentProp = prop;
				if (prop!=null) {
					Object val = it.getValue(prop);
					if (val != null) {
						((RadioButton)getControl()).Checked= val.ToString().Equals(m_value);
						if (init) {
							m_initSelected= ((RadioButton)getControl()).Checked;
							((RadioButton)getControl()).Click += new EventHandler(this.radio_Click);
						}
					}
				}
			}
		}

		public override bool doUpdateOfValue(ViewMember it, bool doChange){
			//sets the item back
			if (m_parent != null) {
				// Example: with m_value "2", a button that was unchecked at init and is checked
				// now writes 2. A button that went from checked to unchecked returns false,
				// leaving the write to the newly checked sibling.
				Property prop= getPropertyOrNull(((TypedResource)it).getType(), m_parent.getPropertyAtt());
				// A change is reported only when the button is checked and its state differs from its initial value.
				if (prop!=null && m_initSelected!=((RadioButton)getControl()).Checked && ((RadioButton)getControl()).Checked) {
					if (doChange)
						((TypedResource)it).setIntegerValue(prop, java.lang.Integer.parseInt(m_value));
					return true;
				}
			}
			return false;
		}



		public void setParent(CustomRadioSetControl value) {
			m_parent = value;
		}

		public override void setCaptionAtt(String value) {
			((RadioButton)getControl()).Text = value;
		}

		public override void setAccessKeyAtt(Object value) {
		}

		public override void setValueAtt(String value) {
			m_value = value;
		}

		protected void radio_Click(Object sender, EventArgs ea){
			if (m_workflowListener != null && m_currentProp != null && ((RadioButton)this.getControl()).Checked) {
				m_workflowListener.propertyChanged(m_currentProp, new java.lang.Integer(this.m_value));
			}
		}

	}
}
