
/*
 * Hosts a LinksComponent and passes it the item on every setControlValue call, init or not. It
 * never reports a changed value.
 */
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.tormelin;


namespace com.elrevia.tormelin.gui {
	public class CustomLinksControl : CustomControl {

		//METHODS
		public CustomLinksControl(){
			setControl(new LinksComponent());
		}

		//OVERRIDES
		public override void setControlValue(ViewMember it, bool init){
			((LinksComponent)getControl()).setItem(it);
		}

		public override bool doUpdateOfValue(ViewMember it, bool doChange){
			return false;
		}

	}
}
