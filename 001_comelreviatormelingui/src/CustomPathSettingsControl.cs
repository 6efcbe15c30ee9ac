
/*
 * Hosts an empty UserControl, ignores item values and always reports that nothing changed, so a
 * save never writes anything through it.
 */
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.tormelin;
using com.elrevia.tormelin.gui.view;


namespace com.elrevia.tormelin.gui
{
	public class CustomPathSettingsControl : CustomControl
	{

		//METHODS
		public CustomPathSettingsControl(){
			this.setControl(new UserControl());
		}


		//OVERRIDES
		public override void setControlValue(ViewMember it, bool init){
		}

		public override bool doUpdateOfValue(ViewMember it, bool doChange){
			bool retValue = false;
			return retValue;
		}

	}
}
