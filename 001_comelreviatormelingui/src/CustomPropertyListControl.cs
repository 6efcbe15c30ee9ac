using System.Windows.Forms;
using com.elrevia.tormelin.gui.model;
using com.tormelin;

namespace com.elrevia.tormelin.gui {
	/// <summary>
	/// Hosts the item's custom properties and passes updates and workflow listeners on to the inner
	/// control.
	/// </summary>
	public class CustomPropertyListControl : CustomControl	{


		//METHODS
		public CustomPropertyListControl(ViewMember item):base() {
			this.setControl(new ItemCustomControl());
			((ItemCustomControl)getControl()).setItem(item);
		}

		//OVERRIDES
		public override void setControlValue(ViewMember it, bool init) {
			// Only non-init calls reach this cast, which matches the type of the control created
			// in the constructor.
			if (!init)
				((ItemCustomControl)getControl()).setItem(it);
		}

		public override bool doUpdateOfValue(ViewMember it, bool doChange) {
			// The inner control decides whether anything changed and whether to write it.
			return ((ItemCustomControl)getControl()).updateCustomProps(doChange);
		}

		/// <summary>
		/// Registers the listener with the base and with the inner control so that both can notify
		/// it.
		/// </summary>
		public override void addWorkflowListener(ItemModelListener action) {
			base.addWorkflowListener(action);
			((ItemCustomControl)getControl()).addWorkflowListener(action);
		}
	}
}
