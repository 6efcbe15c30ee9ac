
/*
 * Hosts an ItemReferenceTree and passes it the item only on non-init calls, and only when the item
 * is an Item. It never reports a change.
 */
using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.tormelin;

namespace com.elrevia.tormelin.gui {
	public class CustomReferencesControl : CustomControl {

		//METHODS
		public CustomReferencesControl(){
			this.setControl(new ItemReferenceTree());
		}

		//OVERRIDES
		public override void setControlValue(ViewMember it, bool init) {
			if (!init && it is com.tormelin.Item)
				((ItemReferenceTree)getControl()).setItem((com.tormelin.Item)it);
		}

		public override bool doUpdateOfValue(ViewMember it, bool doChange) {
			return false;
		}

	}
}
