/*
 * Provides a GroupBox that holds CustomRadioControl buttons and forwards caption and
 * text-alignment attributes to them. It keeps no item value of its own: setControlValue does
 * nothing and doUpdateOfValue always returns false, so each child radio handles its own value.
 * setTextAlignAtt only affects children already added through addChild, so alignment must be set
 * after the children are added.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using com.elrevia.tormelin.gui.model;
using com.tormelin;

namespace com.elrevia.tormelin.gui {

	public class CustomRadioSetControl : CustomControl {
		/// <summary>
		/// Alignment and grid sizes are stored from attributes and default to Left, Top and 0 by 0.
		/// </summary>
		private String m_hAlign;
		private String m_vAlign;
		private int m_rows;
		private int m_cols;

		/*
		* Constructor
		*/
		public CustomRadioSetControl(){
			m_hAlign = "Left";
			m_vAlign = "Top";
			m_rows = 0;
			m_cols = 0;
			this.setControl(new GroupBox());
			((GroupBox)getControl()).FlatStyle = FlatStyle.System;
		}

		//OVERRIDES
		public override void setControlValue(ViewMember it, bool init) {
		}

		public override bool doUpdateOfValue(ViewMember it, bool doChange) {
			return false;
		}
		public  override void setHAlignAtt(String value) {
			// A null result keeps the previous value.
			String temp = com.ms.vjsharp.lang.StringImpl.toString(value);
			if (temp != null) {
				m_hAlign = temp;
			}
		}

		public  override void setVAlignAtt(String value) {
			String temp = com.ms.vjsharp.lang.StringImpl.toString(value);
			if (temp != null) {
				m_vAlign = temp;
			}
		}

		public override void setBorderAtt(String value) {
			String temp = com.ms.vjsharp.lang.StringImpl.toString(value);
			if (temp != null) {
				String constant = temp;
				if (constant.Equals("None")) {                 
					return;
				}
				else if (constant.Equals("Solid")) {
				}
			}
		}

		public override void setRowsAtt(int value) {
			m_rows = value;
		}

		public  override void setColumnsAtt(int value) {
			m_cols = value;
		}
	
		public override void setTextAlignAtt(Object value) {
			String constant = value.ToString();
			if (constant != null) {
				String c = constant;
				Control.ControlCollection controls = ((GroupBox)getControl()).Controls;
				int nControls = controls.Count;
				// Walks the group's direct children and changes only RadioButtons; other controls
				// are skipped.
				for (int i = 0; i < nControls; i++) {
					Control control = controls[i];
					if (control is RadioButton) {
						RadioButton label = (RadioButton)control;
						if (label != null) {
							if (c.Equals("Right"))
								label.TextAlign = ContentAlignment.BottomLeft;
							else if (c.Equals("Center"))
								label.TextAlign = ContentAlignment.BottomCenter;
							else
								label.TextAlign = ContentAlignment.BottomRight;
						}
					}
				}
			}
		}

		public override void setCaptionAtt(String value) {
			((GroupBox)getControl()).Text = value;
		}
	
		public override void setLabelPositionAtt(Object value) {
			String constant = value.ToString();
			if (constant != null) {
				String c = constant;
				if (c.Equals("Above")) {                 
					return;
				}
				else if (c.Equals("Below")) {
				}
			}
		}

		/// <summary>
		/// Controls that are not CustomRadioControl are ignored. For a radio, its WinForms control
		/// is added inside the group box.
		/// </summary>
		public void addChild(CustomControl control) {
			if (control is CustomRadioControl) {
				CustomRadioControl c = (CustomRadioControl)control;
				if (c != null) {
					((GroupBox)getControl()).Controls.Add(c.getControl());
				}
			}
		}

	}
}
