/*
 * Wraps a WinForms Label as a CustomControl. The constructor creates the label with mnemonics on
 * and middle-left alignment, and the attribute setters later change its caption, alignment and
 * stored control name. It holds no item value, so setting and updating values do nothing and
 * report no change.
 */
using System;

using System.Windows.Forms;
using System.Drawing;
using com.elrevia.tormelin.gui.model;
using com.tormelin;
using Label = System.Windows.Forms.Label;

namespace com.elrevia.tormelin.gui {

	public class CustomLabelControl : CustomControl {
		/// <summary>
		/// Holds the name from the control attribute. It stays empty until setControlAtt is called.
		/// </summary>
		public string m_controlName;
		static String EMPTY = "";

		public CustomLabelControl() {
			m_controlName = EMPTY;
			this.setControl(new Label());
			((Label)this.getControl()).UseMnemonic = true;
			((Label)this.getControl()).TextAlign = ContentAlignment.MiddleLeft;
		}

		//OVERRIDES
		public override void setControlValue(ViewMember it, bool init) {
		}

		public override bool doUpdateOfValue(ViewMember it, bool doChange) {
			return false;
		}

		public override void setCaptionAtt(String value) {
			((Label)this.getControl()).Text = value;
		}

		public override void setTextAlignAtt(System.Object value) {
			String constant = value.ToString();
			if (constant != null) {
				// "Right" and "Center" map to bottom placements, and any other string falls back
				// to BottomLeft.
				if (constant.Equals("Right"))
					((Label)this.getControl()).TextAlign = ContentAlignment.BottomRight;
				else if (constant.Equals("Center"))
					((Label)this.getControl()).TextAlign = ContentAlignment.BottomCenter;
				else
					((Label)this.getControl()).TextAlign = ContentAlignment.BottomLeft;
			}
		}

		public override void setAccessKeyAtt(System.Object value) {
		}

		public override void setLabelPositionAtt(System.Object value) {
		}

		public override void setControlAtt(System.Object value) {
			String constant = value.ToString();
			if (constant != null)
				m_controlName = constant;
		}

		public String getControlName() {
			return m_controlName;
		}
		public override void enableUI(bool enabled) {
		}
	}
}
